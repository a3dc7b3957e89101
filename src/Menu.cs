/*
 * Runs the name-entry screen that compares two names. Start restores the saved username and
 * focuses the first empty field. Update swaps placeholder and heart animations according to focus
 * and emptiness, and spawns a heart particle on each new single touch. lv_calculate checks the
 * names when the test button is pressed, and the mode flag that MenuController set earlier decides
 * what follows. Name mode opens the result panel here and starts RPB's progress, while picture and
 * thumb modes load the "photo" and "ThumbLevel" scenes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
	/// <summary>
	/// Score picked in nametestbtnpress, from 70 to 99. The int overload of Random.Range is used,
	/// so the value is always whole.
	/// </summary>
	public float result;
	public float offset;
	public InputField mainInputField;
	public InputField mainInputField2;
	[SerializeField]
	private GameObject resultpanel;
	[SerializeField]
	private GameObject hearttouchparticle;
	[SerializeField]
	private GameObject crushparticle;
	[SerializeField]
	private Text YourName;
	[SerializeField]
	private Text PartnerName;
	[SerializeField]
	private Text titleText;
	[SerializeField]
	private Animator textfieldanim;
	[SerializeField]
	private Animator textfield2anim;
	[SerializeField]
	private Animator resultnameanim;
	[SerializeField]
	private Animator resultpartnernameanim;
	[SerializeField]
	private Animator loadinganim;
	[SerializeField]
	private Animator placeholder1anim;
	[SerializeField]
	private Animator placeholder2anim;
	[SerializeField]
	private Animator testbtnanim;
	[SerializeField]
	private Animator inputheartimg1anim;
	[SerializeField]
	private Animator inputheartimg2anim;
	[SerializeField]
	private Animator inputheartimg3anim;
	[SerializeField]
	private Animator inputheartimg4anim;
	[SerializeField]
	private Animator TestTextAnim;
	public Button testButton;
	public static Menu instance;

	// Use this for initialization
	void Start()
	{

		// Pre-fills the first name. If it is empty that field gets focus; otherwise focus goes
		// straight to the partner field.
		mainInputField.text = GameController.instance.GetUsername();
		if (mainInputField.text == string.Empty)
			mainInputField.ActivateInputField();
		else
			mainInputField2.ActivateInputField();
		// The title is built from the category label that MenuController copied into imagetext, so
		// MenuController.instance must already be set when this Start runs.
		titleText.text = MenuController.instance.imagetext.text + " match";
		if (instance == null)
			instance = this;
				if (GameController.instance.GetMusic() == 1)
		{
			// With music on, background track 1 starts muted. Name mode unmutes it when a valid
			// pair is tested.
			SoundManager.instance.Bgmusic[1].mute = true;
		}


		// Finishing an edit of the first field hands focus on through LockInput.
		mainInputField.onEndEdit.AddListener(delegate { LockInput(mainInputField); });
	}

	void LockInput(InputField input)
	{
		// Focus moves only when the first field has text and the second is still empty, so editing
		// an already filled form does not jump fields.
		if (mainInputField.text != string.Empty && mainInputField2.text == string.Empty)
			mainInputField2.ActivateInputField();

	}

    public void Updatefield()
    {
        // Opens the on-screen keyboard, then strips every space from the field. "Ann Lee" becomes
        // "AnnLee", so the names are stored and compared without spaces.
        TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default, false, false, true,true);
        mainInputField.text = mainInputField.text.Replace(" ", string.Empty);
    }
    public void Updatefield2()
    {
        TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default, false, false, true, true);
        mainInputField2.text = mainInputField2.text.Replace(" ", string.Empty);
    }
    // Update is called once per frame
    void Update()
    {
        
        if (Input.GetKeyDown(KeyCode.Escape))
        {
           

            // The Back key goes to build scene 2.
            SceneManager.LoadScene(2);
        }

		// Hearts are suppressed while the save panel is open. Only a single finger in its Began
		// phase spawns one, at the touch point converted to world space.
		if(Input.touchCount == 1 && SaveScreenShort.instance.savedmgspanel.activeSelf == false){
			Touch myTouch = Input.GetTouch(0);
			Vector2 touchPos = Camera.main.ScreenToWorldPoint(myTouch.position);
			if(myTouch.phase == TouchPhase.Began){
				Instantiate(hearttouchparticle, touchPos, Quaternion.identity);			
			}
		}
		
		// The field being edited goes idle, and the other field pulses its placeholder and hearts
		// while it is empty.
		if (mainInputField.isFocused)
        {
            if (mainInputField2.text != string.Empty && mainInputField2.text == string.Empty)
            {
                placeholder1anim.Play("placeholderidle");
                inputheartimg1anim.Play("inputheartidle");
                inputheartimg2anim.Play("inputheartidle");
            }
            else if (mainInputField2.text == string.Empty)
            {
                // While typing in the first field with the second still empty, the second field's
                // placeholder and hearts pulse.
                placeholder1anim.Play("placeholderidle");
                inputheartimg1anim.Play("inputheartidle");
                inputheartimg2anim.Play("inputheartidle");
                placeholder2anim.Play("placeholder2");
                inputheartimg3anim.Play("placeholderHeart");
                inputheartimg4anim.Play("placeholderHeart");
            }
            else if (mainInputField2.text != string.Empty)
            {
                placeholder1anim.Play("placeholderidle");
                inputheartimg1anim.Play("inputheartidle");
                inputheartimg2anim.Play("inputheartidle");
                placeholder2anim.Play("placeholderidle");
                inputheartimg3anim.Play("inputheartidle");
                inputheartimg4anim.Play("inputheartidle");
            }
            
            
        }
        else if (mainInputField2.isFocused)
        {
            if (mainInputField.text == string.Empty && mainInputField.text != string.Empty)
            {
                placeholder2anim.Play("placeholderidle");   
                inputheartimg3anim.Play("inputheartidle");
                inputheartimg4anim.Play("inputheartidle");
            }
            else if (mainInputField.text == string.Empty)
            {
                // While typing in the second field with the first still empty, the first field's
                // placeholder and hearts pulse.
                placeholder1anim.Play("placeholder2");
                inputheartimg1anim.Play("placeholderHeart");
                inputheartimg2anim.Play("placeholderHeart");
                placeholder2anim.Play("placeholderidle");
                inputheartimg3anim.Play("inputheartidle");
                inputheartimg4anim.Play("inputheartidle");
            }
            else if (mainInputField.text != string.Empty)
            {
                placeholder1anim.Play("placeholderidle");
                inputheartimg1anim.Play("inputheartidle");
                inputheartimg2anim.Play("inputheartidle");
                placeholder2anim.Play("placeholderidle");
                inputheartimg3anim.Play("inputheartidle");
                inputheartimg4anim.Play("inputheartidle");
            }
            
            
        }
        else if(!mainInputField.isFocused && !mainInputField.isFocused)
        {
            // With neither field focused, the first field pulses while it is empty. Once it has
            // text, the second field pulses instead, whatever it holds, until the check below
            // overrides it.
            if (mainInputField.text == string.Empty)
            {
                placeholder1anim.Play("placeholder2");
                inputheartimg1anim.Play("placeholderHeart");
                inputheartimg2anim.Play("placeholderHeart");
                placeholder2anim.Play("placeholderidle");
                inputheartimg3anim.Play("inputheartidle");
                inputheartimg4anim.Play("inputheartidle");
            }
            else if (mainInputField.text != string.Empty)
            {
                placeholder1anim.Play("placeholderidle");
                inputheartimg1anim.Play("inputheartidle");
                inputheartimg2anim.Play("inputheartidle");
                placeholder2anim.Play("placeholder2");
                inputheartimg3anim.Play("placeholderHeart");
                inputheartimg4anim.Play("placeholderHeart");
            }
        }
        // This check runs last, so when both fields hold text it overrides anything played above
        // in the same frame and leaves every placeholder idle.
        if (mainInputField.text != string.Empty && mainInputField2.text != string.Empty)
            {

                placeholder1anim.Play("placeholderidle");
                inputheartimg1anim.Play("inputheartidle");
                inputheartimg2anim.Play("inputheartidle");
                placeholder2anim.Play("placeholderidle");
                inputheartimg3anim.Play("inputheartidle");
                inputheartimg4anim.Play("inputheartidle");
          
            }

		



    }

	public void lv_calculate()
	{

		// The username is saved before validation, so an empty or rejected name is stored too.
		GameController.instance.SetUsername(mainInputField.text);
		// The mode is read from MenuController flags in the order name, picture, thumb, and the
		// first true flag wins. With none set, the press only saves the username.
		if (MenuController.instance.isname == true)
		{
			// Each mode rejects the same four cases with sound 10 and the field animations: both
			// fields empty, first empty, second empty, or identical names. The equality check is
			// case-sensitive, so "Ann" and "ann" pass.
			if (mainInputField.text == string.Empty && mainInputField2.text == string.Empty)
			{
                if (GameController.instance.GetSound() == 1)
                {
                    SoundManager.instance.Sounds[10].Play();
                }
				textfieldanim.Play("text");
				textfield2anim.Play("text");
				textfieldanim.Play("idle");
				textfield2anim.Play("idle");
			}
			else if (mainInputField.text == string.Empty)
			{
                if (GameController.instance.GetSound() == 1)
                {
                    SoundManager.instance.Sounds[10].Play();
                }
				textfieldanim.Play("text");
				textfieldanim.Play("idle");
			}
			else if (mainInputField2.text == string.Empty)
			{
                if (GameController.instance.GetSound() == 1)
                {
                    SoundManager.instance.Sounds[10].Play();
                }
				textfield2anim.Play("text");
				textfield2anim.Play("idle");
			}
			else if (mainInputField.text == mainInputField2.text)
			{
                if (GameController.instance.GetSound() == 1)
                {
                    SoundManager.instance.Sounds[10].Play();
                }
				textfieldanim.Play("text");
				textfield2anim.Play("text");
				textfieldanim.Play("idle");
				textfield2anim.Play("idle");
					
			}
			else
			{
                if (GameController.instance.GetSound() == 1)
                {
                    // For a valid pair, music switches from track 0 to track 1. Two coroutines
                    // then run side by side: one hides the button and opens the result panel, the
                    // other reveals the names and raises the progress flag.
                    SoundManager.instance.Sounds[0].Play();
                }
				if (GameController.instance.GetMusic() == 1)
				{
					SoundManager.instance.Bgmusic[1].mute = false;
					SoundManager.instance.Bgmusic[0].mute = true;
				}
				StartCoroutine(nametestbtnpress());
                StartCoroutine(nameTextDisplay());
			

			}
		}
		else if (MenuController.instance.ispicture == true)
		{
			if (mainInputField.text == string.Empty && mainInputField2.text == string.Empty)
			{
                if (GameController.instance.GetSound() == 1)
                {
                    SoundManager.instance.Sounds[10].Play();
                }
				textfieldanim.Play("text");
				textfield2anim.Play("text");
				textfieldanim.Play("idle");
				textfield2anim.Play("idle");
			}
			else if (mainInputField.text == string.Empty)
			{
                textfieldanim.Play("text");
                textfieldanim.Play("idle");
                if (GameController.instance.GetSound() == 1)
                {
                    SoundManager.instance.Sounds[10].Play();
                }
			}
			else if (mainInputField2.text == string.Empty)
			{
                textfield2anim.Play("text");
                textfield2anim.Play("idle");
                if (GameController.instance.GetSound() == 1)
                {
                    SoundManager.instance.Sounds[10].Play();
                }
			}
			else if (mainInputField.text == mainInputField2.text)
			{
                if (GameController.instance.GetSound() == 1)
                {
                    SoundManager.instance.Sounds[10].Play();
                }
				textfieldanim.Play("text");
				textfield2anim.Play("text");
				textfieldanim.Play("idle");
				textfield2anim.Play("idle");
			}
			else
			{
                if (GameController.instance.GetSound() == 1)
                {
                    SoundManager.instance.Sounds[0].Play();
                }
				// Picture mode changes no music and requests no ad here. It only runs the button
				// sequence that loads the photo scene.
				StartCoroutine(phototestbtnpress());
				
			}
		}

		else if (MenuController.instance.isthumb == true)
		{
			if (mainInputField.text == string.Empty && mainInputField2.text == string.Empty)
			{
				textfieldanim.Play("text");
				textfield2anim.Play("text");
				textfieldanim.Play("idle");
				textfield2anim.Play("idle");
                if (GameController.instance.GetSound() == 1)
                {
                    SoundManager.instance.Sounds[10].Play();
                }
			}
			else if (mainInputField.text == string.Empty)
			{
                textfieldanim.Play("text");
                textfieldanim.Play("idle");
                if (GameController.instance.GetSound() == 1)
                {
                    SoundManager.instance.Sounds[10].Play();
                }
			}
			else if (mainInputField2.text == string.Empty)
			{
                textfield2anim.Play("text");
                textfield2anim.Play("idle");
                if (GameController.instance.GetSound() == 1)
                {
                    SoundManager.instance.Sounds[10].Play();
                }
			}
			else if (mainInputField.text == mainInputField2.text)
			{
                if (GameController.instance.GetSound() == 1)
                {
                    SoundManager.instance.Sounds[10].Play();
                }
				textfieldanim.Play("text");
				textfield2anim.Play("text");
				textfieldanim.Play("idle");
				textfield2anim.Play("idle");
			}
			else
			{
                if (GameController.instance.GetSound() == 1)
                {
                    SoundManager.instance.Sounds[0].Play();
                }
                StartCoroutine(thumbtestbtnpress());
				// Thumb mode requests an interstitial 1.1 s later through Invoke by method name,
				// so LoadAds must keep that name. Music moves back from track 1 to track 0.
				Invoke("LoadAds",1.1f);
				
				if (GameController.instance.GetMusic() == 1)
				{
					SoundManager.instance.Bgmusic[0].mute = false;
					SoundManager.instance.Bgmusic[1].mute = true;
				}
			}
		}

	}

	IEnumerator nametestbtnpress()
	{
		// Timeline after a valid press: the button is disabled at 0 s, then hidden at 0.2 s, and
		// the result panel opens at 1.2 s.
		testButton.interactable = false;
        crushparticle.SetActive(true);
		// The button's label is moved under the Canvas so it stays visible after the button is
		// hidden. Both lookups go by name, so the button needs a child called Text and the scene
		// an object called Canvas.
		testButton.transform.FindChild("Text").transform.parent = GameObject.Find("Canvas").transform;
		yield return new WaitForSeconds(0.2f);
		TestTextAnim.Play("SelectLoveanim");
		testButton.gameObject.SetActive(false);
		yield return new WaitForSeconds(1f);
		result = Random.Range(70,100);
		resultpanel.SetActive(true);
	}
    
	IEnumerator thumbtestbtnpress()
	{
		// Same button sequence as nametestbtnpress, ending with a load of ThumbLevel 1.2 s after
		// the press.
		testButton.interactable = false;
       crushparticle.SetActive(true);
		testButton.transform.FindChild("Text").transform.parent = GameObject.Find("Canvas").transform;
		yield return new WaitForSeconds(0.2f);
		TestTextAnim.Play("SelectLoveanim");
		testButton.gameObject.SetActive(false);
		yield return new WaitForSeconds(1f);
		Application.LoadLevel("ThumbLevel");
	}

	IEnumerator phototestbtnpress()
	{
		// Same button sequence again, ending with a load of the photo scene 1.2 s after the press.
		testButton.interactable = false;
      crushparticle.SetActive(true);
		testButton.transform.FindChild("Text").transform.parent = GameObject.Find("Canvas").transform;
		yield return new WaitForSeconds(0.2f);
		TestTextAnim.Play("SelectLoveanim");
		testButton.gameObject.SetActive(false);
		yield return new WaitForSeconds(1f);
		Application.LoadLevel("photo");
	
	}

	public void LoadAds()
	{
		
		// Called only through Invoke by name, from the thumb branch of lv_calculate.
		InterstitialAdForNextLevel.instance.ShowInterstitial(0);
	}

    IEnumerator nameTextDisplay()
    {
        // Runs alongside nametestbtnpress. Your name appears at 1.7 s, which is 0.5 s after the
        // panel opens, and the partner's name at 2.7 s, each with sound 11.
        yield return new WaitForSeconds(1.7f);
        YourName.text = mainInputField.text;
        PartnerName.text = mainInputField2.text;
        resultnameanim.Play("play");
        if (GameController.instance.GetSound() == 1)
        {
            SoundManager.instance.Sounds[11].Play();
        }

        yield return new WaitForSeconds(1f);

        resultpartnernameanim.Play("partnerplay");
        if (GameController.instance.GetSound() == 1)
        {
            SoundManager.instance.Sounds[11].Play();
        }

        // abc is reset to 1 before loadingprogress is raised, 2.7 s after the press, so the RPB
        // instance starts from phase 1.
        RPB.instance.abc = 1;
        RPB.instance.loadingprogress = true;
    }
}
