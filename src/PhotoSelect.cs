/*
 * Lets the player pick two photos from the device camera or gallery, one for themselves and one
 * for a partner, then plays a timed reveal that starts the meter in RPB. A photo button opens its
 * panel and sets either urphotobool or partnerbool. The camera or gallery call closes both panels
 * and, after 0.3 s, asks the Android activity to open its picker. The activity later calls
 * GetCropImgPath with a file path, which loads the image into the side urphotobool selects. test
 * runs the reveal only once isurphotoLoad and ispartnerimageloaded are both true.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System.IO;
using System.Collections;
using System;


public class PhotoSelect : MonoBehaviour {

	public Image urImage;
	public Image partnerImage;
	public Image urresultImage;
	public Image parterresultImage;
	public Button CameraPickerButton;
	public Button ImagePickerButton;
	public Button partnerCameraPickerButton;
	public Button partnerImagePickerButton;
	public Button urphotobtn;
	public Button partnerphotobtn;
	public Button testButton;
	public GameObject resultpanel;
	public GameObject hearttouchparticle;
	public GameObject yourphotoPanel;
	public GameObject partnerresultPanel;
	public Text photoname;
	public Text partnerphotoname;
	public Text YourName;
	public Text PartnerName;
	public Text msgtext;
	public Text testbuttontext;
	public Animator msganim;
	public Animator panelanim;
	public Animator partnerpanelanim;
	public Animator YourResultAnim;
	public Animator PartnarImageAnim;
	public Animator yourtextAnim;
	public Animator partnertextimage;
	public Animator YourResultPendulum;
	public Animator PartnerresultPendulum;
	public Animator TestTextAnim;
	private string releasedItem;
	private string clickedItem;
	public GameObject YourPhototext;
	public GameObject partnerphototext;
	public GameObject yourloading ;
	public GameObject partnerloading;
	public GameObject crushparticle;

	/// <summary>
	/// Selects which side the next cropped image fills. GetCropImgPath checks only urphotobool, so
	/// any path that arrives while it is false goes to the partner side.
	/// </summary>
	public bool urphotobool = false;
	public bool partnerbool = false;
	/// <summary>
	/// Each is set once a sprite has been built for its side. They gate test, and they tell
	/// GetCropImgPath that old sprites and a texture must be destroyed first.
	/// </summary>
	public bool isurphotoLoad = false;
	public bool ispartnerimageloaded = false;

	// Use this for initialization
	void Start () {
		// The captions come from the two name fields on Menu.instance and are read once, at start.
		photoname.text = Menu.instance.mainInputField.text;
		partnerphotoname.text = Menu.instance.mainInputField2.text;
	}

	public void closecamerapanel(){

		if(GameController.instance.GetSound() == 1){
			SoundManager.instance.Sounds[2].Play();
		}

		// Both captions and both loaders are reset, not just those of the open side, so whichever
		// panel was open shows its caption again.
		if (yourphotoPanel.activeSelf || partnerresultPanel.activeSelf) {
			YourPhototext.SetActive (true);
			yourloading.SetActive (false);
			partnerphototext.SetActive (true);
			partnerloading.SetActive (false);
			panelanim.Play ("Close");
			partnerpanelanim.Play ("Close");
		}
	}

	public void urphotobtnclicked(){
		// The two flags are set as a pair, so only this side is the target when a picture comes
		// back.
		urphotobool = true;
		partnerbool = false;
		panelanim.Play ("Open");
		SoundManager.instance.Sounds[0].Play ();
		yourphotoPanel.SetActive (true);
		msgtext.gameObject.SetActive (false);
		YourPhototext.SetActive (false);
		yourloading.SetActive (true);
	}
	public void urpartnerphotobtnclicked(){
		urphotobool = false;
		partnerbool = true;
		partnerpanelanim.Play ("Open");
		SoundManager.instance.Sounds[0].Play ();
		msgtext.gameObject.SetActive (false);
		partnerresultPanel.SetActive (true);
		partnerphototext.SetActive (false);
		partnerloading.SetActive (true);
	}



	public void urcameraOpen () {
		// Both panels are closed before the picker opens, and the 0.3 s wait in the coroutine lets
		// the close animation play.
		panelanim.Play ("Close");
		partnerpanelanim.Play ("Close");

		StartCoroutine (WaitForCameraPanelOff());
	}

	IEnumerator WaitForCameraPanelOff(){
		yield return new WaitForSeconds (0.3f);

		// Finds the running Android activity through UnityPlayer and calls a static Java method on
		// it, passing the activity. The result arrives later through GetCropImgPath, not here.
		AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
		currentActivity.CallStatic ("OpenCameraAct", currentActivity);
	}

	public void urGallaryOpen () {
		panelanim.Play ("Close");
		partnerpanelanim.Play ("Close");

		StartCoroutine (WaitForGallryPanelOff());
	}

	IEnumerator WaitForGallryPanelOff(){
		yield return new WaitForSeconds (0.3f);
		AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
		currentActivity.CallStatic ("OpenGellaryAct", currentActivity);
	}

	/// <summary>
	/// Called with the cropped file path from the native side. An empty path restores the captions,
	/// and so does a path that can't be read.
	/// </summary>
	public void GetCropImgPath (string path) {

		if (path == string.Empty) {
			YourPhototext.SetActive (true);
			yourloading.SetActive (false);
			partnerphototext.SetActive (true);
			partnerloading.SetActive (false);
		}

		try {
			// The 2x2 size is only a placeholder, because LoadImage resizes the texture to the
			// decoded image.
			Texture2D texture = new Texture2D (2, 2, TextureFormat.RGBA32, false);
			// An empty or unreadable path throws here, which skips every sprite change below.
			byte[] pngbytes = System.IO.File.ReadAllBytes (path);
			texture.LoadImage (pngbytes);
			texture.Apply ();

			if (urphotobool) {
				if (isurphotoLoad) {
					// Both sprites of a side share one texture, so a single Destroy frees it for
					// both before the two sprites themselves are destroyed.
					Destroy (urImage.sprite.texture);
					Destroy (urImage.sprite);
					Destroy (urresultImage.sprite);
				}
				isurphotoLoad = true;
				// Two sprites are built over the one texture, each covering the whole image with
				// its pivot at the centre: one for the picking panel and one for the result panel.
				urImage.sprite = Sprite.Create (texture , new Rect (0, 0, texture.width, texture.height), new Vector2 (0.5f, 0.5f));
				urresultImage.sprite = Sprite.Create (texture , new Rect (0, 0, texture.width, texture.height), new Vector2 (0.5f, 0.5f));
			} else {
				if (ispartnerimageloaded) {
					Destroy (partnerImage.sprite.texture);
					Destroy (partnerImage.sprite);
					Destroy (parterresultImage.sprite);
				}
				ispartnerimageloaded = true;
				partnerImage.sprite= Sprite.Create (texture , new Rect (0, 0, texture.width, texture.height), new Vector2 (0.5f, 0.5f));
				parterresultImage.sprite = Sprite.Create (texture , new Rect (0, 0, texture.width, texture.height), new Vector2 (0.5f, 0.5f));
			}

		} catch (Exception) {
			YourPhototext.SetActive (true);
			yourloading.SetActive (false);
			partnerphototext.SetActive (true);
			partnerloading.SetActive (false);
		}
	}

	private void disableButtons() {
		CameraPickerButton.enabled = false;
		ImagePickerButton.enabled = false;
	}

	private void partnerdisableButtons() {
		partnerCameraPickerButton.enabled = false;
		partnerImagePickerButton.enabled = false;
	}

	private void enableButtons() {
		CameraPickerButton.enabled = true;
		ImagePickerButton.enabled = true;
	}

	private void partnerenableButtons() {
		partnerCameraPickerButton.enabled = true;
		partnerImagePickerButton.enabled = true;
	}

	IEnumerator WaitForphotopanel(){
		// The button is disabled first, so a second tap cannot start the reveal twice.
		testButton.interactable = false;
		yield return new WaitForSeconds (0f);
		crushparticle.SetActive (true);
		// The button's Text child is moved under the Canvas, so it stays on screen and keeps
		// animating after the button itself is deactivated below.
		testButton.transform.FindChild ("Text").transform.parent = GameObject.Find ("Canvas").transform;
		yield return new WaitForSeconds (0.2f);
		TestTextAnim.Play ("SelectLoveanim");
		testButton.gameObject.SetActive (false);
		yield return new WaitForSeconds (1f);
		testbuttontext.gameObject.SetActive (false);
		yield return new WaitForSeconds (1f);
		YourName.text = Menu.instance.mainInputField.text;
		PartnerName.text = Menu.instance.mainInputField2.text;
		resultpanel.SetActive (true);

		// With music on, the first background track is muted and the second is started for the
		// result screen.
		if(GameController.instance.GetMusic() == 1){
			SoundManager.instance.Bgmusic[0].mute = true;
			SoundManager.instance.Bgmusic[1].mute = false;
			SoundManager.instance.Bgmusic[1].Play ();
		}

		yield return new WaitForSeconds (1f);

		// Each reveal step plays an animation and, about 0.5 to 0.6 s later, plays sound 11 if
		// sound is on, then waits before the next step.
		YourResultAnim.Play ("YourPhoto");

		yield return new WaitForSeconds (0.6f);

		if(GameController.instance.GetSound() == 1){
			SoundManager.instance.Sounds [11].Play ();
		}

		yield return new WaitForSeconds (0.5f);

		PartnarImageAnim.Play ("PrartnerImage");

		yield return new WaitForSeconds (0.6f);

		if(GameController.instance.GetSound() == 1){
			SoundManager.instance.Sounds [11].Play ();
		}

		yield return new WaitForSeconds (0.5f);

		yourtextAnim.Play ("yourtextanim");

		yield return new WaitForSeconds (0.6f);

		if(GameController.instance.GetSound() == 1){
			SoundManager.instance.Sounds [11].Play ();
		}

		yield return new WaitForSeconds (0.5f);

		partnertextimage.Play ("PartnertextAnim");

		yield return new WaitForSeconds (0.5f);

		if(GameController.instance.GetSound() == 1){
			SoundManager.instance.Sounds [11].Play ();
		}

		yield return new WaitForSeconds (1f);

		YourResultPendulum.Play ("YourPendulum");
		PartnerresultPendulum.Play ("PartnerPendulum");

		// Putting the meter back in its first phase and raising iscameratest makes RPB.Update
		// start filling the bar.
		RPB.instance.abc = 1;
		RPB.instance.iscameratest = true;
	}

	public void test () {
		// Both photos are needed. Otherwise the message text is shown with its animation, and
		// sound 10 plays if sound is on.
		if (isurphotoLoad && ispartnerimageloaded) {
			SoundManager.instance.Sounds[0].Play ();
			StartCoroutine (WaitForphotopanel());
			
		} else  {
			msgtext.gameObject.SetActive (true);
			msganim.Play ("text");
			if(GameController.instance.GetSound() == 1){
				SoundManager.instance.Sounds [10].Play ();
			}
		} 
	}

	// Update is called once per frame
	void Update () {

		// Only single-finger touches count, and they are ignored while the save panel is up. Each
		// new touch spawns a heart particle at the touched world point.
		if (Input.touchCount == 1 && !SaveScreenShort.instance.savedmgspanel.activeSelf) {
			Touch myTouch = Input.GetTouch (0);
			Vector2 touchPos = Camera.main.ScreenToWorldPoint (myTouch.position);
			if (myTouch.phase == TouchPhase.Began) {
				Instantiate (hearttouchparticle, touchPos, Quaternion.identity);
				Debug.Log ("touchdebug");
			}
		}

		// The back key loads the scene at build index 2.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			SceneManager.LoadScene(2);
		}
	}


	public void OnPointerUp(BaseEventData eventData) {
		SoundManager.instance.Sounds[0].Play ();
	}
}
