/*
 * Saves the result screen as a PNG on Android. save opens a confirm panel and hides the result
 * buttons, and cancelsave undoes that. OnSaveScreenshotPress renders MainCamera into a
 * screen-sized image and writes it to a folder the Android activity supplies. A second later it
 * passes the file to the activity's gallery refresh and restores the buttons. PhotoSelect reads
 * savedmgspanel to ignore touches while the panel is up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class SaveScreenShort : MonoBehaviour {
	public static SaveScreenShort instance;
	public Button savebtn;
	public Button sharebtn;
	public Button retrybtn;
	public Animator savepanelanim;
	public GameObject savedmgspanel;
	public GameObject yourparticle;
	public GameObject partnerParticle;
	public Camera MainCamera;
	private string imagePath = string.Empty;

	// Use this for initialization
	void Start () {
		// The first instance to start is kept as the shared instance.
		if (instance == null) {
			instance = this;
		}
	}

	public void save(){
		if(GameController.instance.GetSound() == 1){
			SoundManager.instance.Sounds [2].Play ();
		}

		// If the share ClickCount is nonzero, the share icon is sent back and the count reset
		// first, and waitforSavepanelOpen opens the panel 1.3 s later.
		if (ShareScreenShort.instance.ClickCount == 0) {
			// In the thumb level only, both particles are hidden while the panel is up. cancelsave
			// or waitforRefresh shows them again.
			if (Application.loadedLevelName == "ThumbLevel") {
				yourparticle.SetActive (false);
				partnerParticle.SetActive (false);
			}
			savepanelanim.Play ("Open");
			savedmgspanel.SetActive (true);
			savebtn.gameObject.SetActive (false);
			sharebtn.gameObject.SetActive (false);
			retrybtn.gameObject.SetActive (false);

		} else {
			ShareScreenShort.instance.ShareIconAnim.Play ("shareiconRetun");
			ShareScreenShort.instance.ClickCount = 0;
			StartCoroutine (waitforSavepanelOpen ());
		}
	}

	IEnumerator waitforSavepanelOpen(){
		yield return new WaitForSeconds (1.3f);
		if (Application.loadedLevelName == "ThumbLevel") {
			yourparticle.SetActive (false);
			partnerParticle.SetActive (false);
		}
		savepanelanim.Play ("Open");
		savedmgspanel.SetActive (true);
		savebtn.gameObject.SetActive (false);
		sharebtn.gameObject.SetActive (false);
		retrybtn.gameObject.SetActive (false);
	}

	public void cancelsave(){
		
		if(GameController.instance.GetSound() == 1){
			SoundManager.instance.Sounds [2].Play ();
		}

		if (Application.loadedLevelName == "ThumbLevel") {
			yourparticle.SetActive (true);
			partnerParticle.SetActive (true);
		}
		savepanelanim.Play ("Close");
		savebtn.gameObject.SetActive (true);
		sharebtn.gameObject.SetActive (true);
		retrybtn.gameObject.SetActive (true);
	}

	public void OnSaveScreenshotPress() {
		if(GameController.instance.GetSound() == 1){
			SoundManager.instance.Sounds [2].Play ();
		}
		savepanelanim.Play ("Close");
		savedmgspanel.SetActive (false);
		// The buttons are switched off before the render below and come back in waitforRefresh.
		savebtn.gameObject.SetActive (false);
		sharebtn.gameObject.SetActive (false);
		retrybtn.gameObject.SetActive (false);
		// The camera renders into a temporary screen-sized RenderTexture. ReadPixels copies from
		// the active RenderTexture, so it is made active before the read, and both links are
		// cleared before it is destroyed.
		RenderTexture rt = new RenderTexture(Screen.width, Screen.height, 24);
		MainCamera.targetTexture = rt; 
		Texture2D screenShot = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);
		MainCamera.Render ();
		RenderTexture.active = rt;
		screenShot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height),0,0);
		MainCamera.targetTexture = null;
		RenderTexture.active = null;
		Destroy(rt); 
		byte[] bytes = screenShot.EncodeToPNG ();
		Destroy (screenShot);

		AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
		// The folder is joined to the file name with no separator, so the returned path must end
		// in one.
		string ss = currentActivity.CallStatic<string> ("MakeDirectoryFolder");

		string extension = ".png";
		// 24-hour time, so saves at the same clock time twelve hours apart get different names.
		string filename = System.DateTime.Now.ToString ("HH-mm-ss_dd-MM-yy");

		// Names resolve to the second, and WriteAllBytes overwrites, so a second save within the
		// same second replaces the earlier file.
		System.IO.File.WriteAllBytes (ss + "LoveScreenShot_" + filename + extension, bytes);

		imagePath = ss + "LoveScreenShot_" + filename + extension;

			StartCoroutine (waitforRefresh ());
	}

	IEnumerator waitforRefresh(){
		// After a one-second wait, the activity is handed imagePath, and then the particles and
		// buttons return.
		yield return new WaitForSeconds (1);
		AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
		currentActivity.CallStatic ("RefressGellary",currentActivity,imagePath);
		if (Application.loadedLevelName == "ThumbLevel") {
			yourparticle.SetActive (true);
			partnerParticle.SetActive (true);
		}
		savebtn.gameObject.SetActive (true);
		sharebtn.gameObject.SetActive (true);
		retrybtn.gameObject.SetActive (true);
	}


	public void retryName(){
		if(GameController.instance.GetSound() == 1){
			SoundManager.instance.Sounds [2].Play ();
		}
		// This uses the same share-icon check as save. The immediate branch loads build index 2,
		// while the delayed branch loads the scene named Select Menu asynchronously.
		if (ShareScreenShort.instance.ClickCount == 0) {
			SceneManager.LoadScene (2);
		} else {
			Debug.Log ("else" + ShareScreenShort.instance.ClickCount);
			ShareScreenShort.instance.ShareIconAnim.Play ("shareiconRetun");
			ShareScreenShort.instance.ClickCount = 0;

			StartCoroutine (WaitForSceneload());
		}
	}

	IEnumerator WaitForSceneload(){
		yield return new WaitForSeconds (1.2f);
		Application.LoadLevelAsync ("Select Menu");
	}

}
