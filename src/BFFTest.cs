/*
 * Collects two names and two photos, animates placeholder hints on the name fields, validates the
 * input, then plays the result panel sequence. A photo button sets a slot flag and opens that
 * slot's panel. The camera or gallery button closes both panels, and after 0.3 s it calls a static
 * Java method on the Android activity. GetCropImgPath later receives a file path, loads it into
 * the slot whose flag is set, then clears that flag. test checks the inputs in a fixed order. When
 * all are present, WaitForresult staggers the result animations and finally sets
 * BFFResultPrograss.instance.loadingprogress to start the score bar.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using System.IO;
using System;

public class BFFTest : MonoBehaviour
{
    public InputField mainInputField;
    public InputField mainInputField2;
    public Text Message;

    public Text yourresultText;
    public Text partnerResultText;

    public Image BFFYourPhoto;
    public Image BFFPartnerPhoto;
    public Image BFFPartnerresultPhoto;
    public Image BFFYourresultPhoto;

    public Animator yourPanel;
    public Animator partnerPanel;

	public Animator  placeholder1anim;
	public Animator  placeholder2anim;
	public Animator  inputheartimg1anim;
	public Animator  inputheartimg2anim;
	public Animator  inputheartimg3anim;
	public Animator  inputheartimg4anim;

	public Animator MessageAnim;
	public Animator YourResultAnim;
	public Animator PartnarImageAnim;
	public Animator yourtextAnim;
	public Animator partnertextimage;

	public Animator YourPendulum;
	public Animator PartnerPendulum;
   

   public   GameObject YourPanel;
    public   GameObject partnerpanel;
    public GameObject resultpanel;


    /// <summary>
    /// Marks which slot the next image from GetCropImgPath fills; if both are set, urphotobool is
    /// served first.
    /// </summary>
    public bool urphotobool;
    public bool partnerbool;
    /// <summary>
    /// Set to true when GetCropImgPath fills that slot.
    /// </summary>
    public bool isurphotoLoad;
    public bool ispartnerimageloaded;


   

  

    // Use this for initialization
    void Start()
    {
        Message = Message.GetComponent<Text>();
    }
	/// <summary>
	/// Chooses hint animations every frame from which field has focus and which fields hold text;
	/// the block after the branches overrides them.
	/// </summary>
	void Update(){

		if (Input.GetKeyDown (KeyCode.Escape)) {
			SceneManager.LoadScene (1);
		}
		if (mainInputField.isFocused) {
			if (mainInputField2.text != string.Empty && mainInputField2.text == string.Empty) {
				placeholder1anim.Play ("placeholderidle");
				inputheartimg1anim.Play ("inputheartidle");
				inputheartimg2anim.Play ("inputheartidle");
			}                                          
			else if (mainInputField2.text == string.Empty) {
				placeholder1anim.Play ("placeholderidle");
				inputheartimg1anim.Play ("inputheartidle");
				inputheartimg2anim.Play ("inputheartidle");
				placeholder2anim.Play ("placeholder2"); 
				inputheartimg3anim.Play ("placeholderHeart");
				inputheartimg4anim.Play ("placeholderHeart");
			}else if (mainInputField2.text != string.Empty) {
				placeholder1anim.Play ("placeholderidle");
				inputheartimg1anim.Play ("inputheartidle");
				inputheartimg2anim.Play ("inputheartidle");	
				placeholder2anim.Play ("placeholderidle"); 
				inputheartimg3anim.Play ("inputheartidle");
				inputheartimg4anim.Play ("inputheartidle");
			}
		} else if (mainInputField2.isFocused) {

			if(mainInputField.text == string.Empty && mainInputField.text != string.Empty){
				placeholder2anim.Play ("placeholderidle");
				inputheartimg3anim.Play ("inputheartidle");
				inputheartimg4anim.Play ("inputheartidle");
			}
			else if (mainInputField.text == string.Empty) {
				placeholder1anim.Play ("placeholder2");
				inputheartimg1anim.Play ("placeholderHeart");
				inputheartimg2anim.Play ("placeholderHeart");
				placeholder2anim.Play ("placeholderidle"); 
				inputheartimg3anim.Play ("inputheartidle");
				inputheartimg4anim.Play ("inputheartidle");

			}
			else if (mainInputField.text != string.Empty) {
				placeholder1anim.Play ("placeholderidle");
				inputheartimg1anim.Play ("inputheartidle");
				inputheartimg2anim.Play ("inputheartidle");
				placeholder2anim.Play ("placeholderidle"); 
				inputheartimg3anim.Play ("inputheartidle");
				inputheartimg4anim.Play ("inputheartidle");
			}
		}else if (!mainInputField.isFocused && !mainInputField.isFocused) {
			// When no field is focused, an empty first field is prompted; once it holds text, the
			// prompt moves to the second field.
			if (mainInputField.text == string.Empty) {
				placeholder1anim.Play ("placeholder2");
				inputheartimg1anim.Play ("placeholderHeart");
				inputheartimg2anim.Play ("placeholderHeart");
				placeholder2anim.Play ("placeholderidle"); 
				inputheartimg3anim.Play ("inputheartidle");
				inputheartimg4anim.Play ("inputheartidle");

			}else if (mainInputField.text != string.Empty) {


				placeholder1anim.Play ("placeholderidle");
				inputheartimg1anim.Play ("inputheartidle");
				inputheartimg2anim.Play ("inputheartidle");
				placeholder2anim.Play ("placeholder2"); 
				inputheartimg3anim.Play ("placeholderHeart");
				inputheartimg4anim.Play ("placeholderHeart");
			} 
		}

		// Runs after the branches above, so when both fields hold text all six animators are set
		// to idle whatever the focus.
		if (mainInputField.text != string.Empty && mainInputField2.text != string.Empty) {
			placeholder1anim.Play ("placeholderidle");
			inputheartimg1anim.Play ("inputheartidle");
			inputheartimg2anim.Play ("inputheartidle");
			placeholder2anim.Play ("placeholderidle"); 
			inputheartimg3anim.Play ("inputheartidle");
			inputheartimg4anim.Play ("inputheartidle");
		}
	}

			
    /// <summary>
    /// Plays Close on both panel animators if either panel object is active; it does not deactivate
    /// the GameObjects.
    /// </summary>
    public void closecamerapanel()
    {
        if(YourPanel.activeSelf || partnerpanel.activeSelf)
        {
            yourPanel.Play("Close");
            partnerPanel.Play("Close");

        }

    }

    public void BFFurphotobtn()
    {

		// The flag stays set until an image arrives in GetCropImgPath, even if the user then
		// closes the panel.
		urphotobool = true;
        yourPanel.Play("Open");
        YourPanel.SetActive(true);


    }
    public void BFFpartnerphotobtn()
    {
		partnerbool = true;
        partnerPanel.Play("Open");
        partnerpanel.SetActive(true);

    }

    public void urcameraOpen()
    {
        yourPanel.Play("Close");
        partnerPanel.Play("Close");
        StartCoroutine(WaitForCameraPanelOff());
    }
    IEnumerator WaitForCameraPanelOff()
    {
        // Gives the Close animations 0.3 s before the Android activity is called. The call works
        // only in an Android build, where it invokes a static OpenCameraAct on the current
        // activity and passes the activity itself.
        yield return new WaitForSeconds(0.3f);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.CallStatic("OpenCameraAct",currentActivity );

    }

    public void urGallaryOpen()
    {
        yourPanel.Play("Close");
        partnerPanel.Play("Close");
        StartCoroutine(WaitForGallryPanelOff());
    }
    IEnumerator WaitForGallryPanelOff()
    {

        // Same delay and call pattern as the camera path, but the static method invoked is
        // OpenGellaryAct.
        yield return new WaitForSeconds(0.3f);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.CallStatic("OpenGellaryAct",currentActivity );
       

    }



    /// <summary>
    /// LoadImage replaces the 2×2 placeholder size with the image's own size, so each sprite covers
    /// the whole texture with a centred pivot. Each slot gets two sprites, one for the input screen
    /// and one for the result panel. An exception from reading the file is caught and ignored; a
    /// bad path therefore leaves the flags and sprites unchanged. If neither flag is set, the
    /// texture is loaded and then dropped.
    /// </summary>
    public void GetCropImgPath(string path)
    {
        try
        {
            Texture2D tex = new Texture2D(2, 2, TextureFormat.ARGB32, false);
            byte[] FileData = File.ReadAllBytes(path);

            tex.LoadImage(FileData);
            tex.Apply();
            if (urphotobool)
            {
                urphotobool = false;
                isurphotoLoad = true;
                BFFYourPhoto.sprite = Sprite.Create(tex, new Rect(0, 0,tex.width,tex.height), new Vector2(0.5f, 0.5f));
                BFFYourresultPhoto.sprite = Sprite.Create(tex, new Rect(0, 0,tex.width,tex.height), new Vector2(0.5f, 0.5f));
            
			}
            else if (partnerbool)
            {
                partnerbool = false;
                ispartnerimageloaded = true;
                BFFPartnerPhoto.sprite = Sprite.Create(tex, new Rect(0, 0,tex.width,tex.height), new Vector2(0.5f, 0.5f));
                BFFPartnerresultPhoto.sprite = Sprite.Create(tex, new Rect(0, 0,tex.width,tex.height), new Vector2(0.5f, 0.5f));
            }
        }
        catch (Exception)
        { }

    }







    /// <summary>
    /// Checks your name, BFF name, your photo and BFF photo in that order, and only the first
    /// missing item is reported. A photo counts as missing while its sprite is still named
    /// "default". Each failed press starts another WaitForMessageDisable, and earlier ones keep
    /// running.
    /// </summary>
    public void test()
    {
        if (mainInputField.text == string.Empty)
        {
            Message.gameObject.SetActive(true);
            Message.text = ("Enter Your Name");
			StartCoroutine (WaitForMessageDisable ());
        }
        else if (mainInputField2.text == string.Empty)
        {
            Debug.Log("dfg");
            Message.gameObject.SetActive(true);
            Message.text = ("Enter BFF Name.");
			StartCoroutine (WaitForMessageDisable ());
        }
        else if (BFFYourPhoto.GetComponent<Image>().sprite.name == "default")
        {
            Message.gameObject.SetActive(true);
            Message.text = ("Select Your Photo.");
			StartCoroutine (WaitForMessageDisable ());
       	 }
        else if (BFFPartnerPhoto.GetComponent<Image>().sprite.name == "default")
        {
            Message.gameObject.SetActive(true);
            Message.text = ("Select BFF Photo.");
			StartCoroutine (WaitForMessageDisable ());
        }
        else
        {
            // Copies the names to the result labels before the result panel opens.
            yourresultText.text = mainInputField.text;
            partnerResultText.text = mainInputField2.text;
			StartCoroutine (WaitForresult ());
		
        }
    }
   	/// <summary>
   	/// Keeps the message up for 1.5 s, plays its exit animation, then hides it 2.5 s after the
   	/// start.
   	/// </summary>
   	IEnumerator WaitForMessageDisable(){

		yield return new WaitForSeconds (1.5f);
		MessageAnim.Play ("BFFMessgeOver");
		yield return new WaitForSeconds (1.0f);
		Message.gameObject.SetActive(false);
			
	}
	/// <summary>
	/// Opens the result panel first. It then plays your photo at 1 s, the partner photo at 2 s,
	/// your text at 3 s and the partner text at 4 s. The pendulums and the score bar start at 5 s.
	/// </summary>
	IEnumerator WaitForresult(){
		yield return new WaitForSeconds(0f);
		resultpanel.SetActive(true);
		yield return new WaitForSeconds(1f);
		YourResultAnim.Play ("YourPhoto");
		yield return new WaitForSeconds(1f);
		PartnarImageAnim.Play ("PrartnerImage");
		yield return new WaitForSeconds(1f);
		yourtextAnim.Play ("yourtextanim");
		yield return new WaitForSeconds(1f);
		partnertextimage.Play ("PartnertextAnim");
		yield return new WaitForSeconds(1f);

		YourPendulum.Play ("YourPendulum");
		PartnerPendulum.Play ("PartnerPendulum");

		// Needs BFFResultPrograss.instance to have been assigned by that class's Start; setting
		// this flag is the only thing that starts the bar.
		BFFResultPrograss.instance.loadingprogress = true;

	}
}
