/*
 * Drives an animated percentage meter on a result screen, then reveals a message, an emoji and the
 * result buttons. Start picks a random dip and a final result. Once loadingprogress, isthumbtest
 * or iscameratest is true, Update moves currentAmount through three phases kept in abc: up to 100,
 * down to dipAmount, then up to result. Reaching result starts waitformsgdisplay once; it picks a
 * message and an emoji band and runs showtext, which types the text, shows the emoji, staggers in
 * the buttons and requests an interstitial. Other scripts reach it through the static instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class RPB : MonoBehaviour {

	public Transform LoadingBar;
	public Transform outerLoadingBar;
	public Transform TextIndicator;
	/// <summary>
	/// The meter value in percent. The bar's fillAmount is this value divided by 100.
	/// </summary>
	public float currentAmount;
	/// <summary>
	/// Percent per second, since each step is scaled by Time.deltaTime. At a speed of 50, the first
	/// phase takes about 2 s from 0.
	/// </summary>
	[SerializeField]
	private float speed;
	[SerializeField]
	public static	RPB instance;

	/// <summary>
	/// The meter first fills to maxAmount (100%), drops to dipAmount, then rises to result.
	/// </summary>
	private int maxAmount = 100;
	private int dipAmount;
	public int result;
	/// <summary>
	/// The meter phase: 1 rises to maxAmount, 2 falls to dipAmount and 3 rises to result. Any other
	/// value stops the meter.
	/// </summary>
	public int abc = 1;
	public Animator textindicatoranim;
	public bool loadingprogress = false;
	public bool isthumbtest = false;
	public bool msgdisplay = false;
	public bool iscameratest = false;
	/// <summary>
	/// The phase 3 finish branch runs every frame once result is reached. This guard lets the heart
	/// particle, the sound and waitformsgdisplay start only once.
	/// </summary>
	public int corotuineCount = 1;
	public Text lovemsgtext;
	public GameObject[] emojis;
	public Text textarea;
	public string fullText;
	public float charspeed = 0.1f;
	public float delay = 0.1f;
	private string currentText = string.Empty;
	/// <summary>
	/// Tints for lovemsgtext; Start picks one at random.
	/// </summary>
	private Color[] colors = {new Color32(255,197,210,255),new Color32(255,194,246,255),
		new Color32(194,250,255,255),new Color32(227,255,194,255),new Color32(255,194,200,255),
		new Color32(255,243,194,255)};
	/// <summary>
	/// The emoji band, 1 to 4. waitformsgdisplay sets it from result and showtext reads it.
	/// </summary>
	public int emojiactive;
	public Button retrybtn;
	public Button sharebtn;
	public Button savebtn;
	public GameObject heartparticle;

	string[] lovemsg = {
		"What a cute couple. Keep it up.",
		"This relationship is going the way you planned it.",
		"Cool! This looks like perfect love.",
		"What a cute couple. Keep it up.",
		"Wow! It's a perfect casting.",
		"You perfectly belong with each other.",
		"You are getting along well.",
		"You are meant for each other.",
		"Wonderful! This is real love.",
		"You are like true soul mates!",
		"Made for each other!",
		"Match made in heaven!",
		"You are like true soul mates!",
		"Born to love each other.",
		"This relationship is going the way you planned it."
	};

	string[] photomsg = {
		"You are getting along well",
		"You perfectly belong with each other.",
		"Hey,you two are looking cute.",
		"You both look so pretty in this frame.",
		"You guys complete each other.",
		"You both together are inmcomparable.",
		"What a cute couple. Keep it up.",
		"This relationship is going the way you planned it.",
		"Cool! This looks like perfect love.",
		"What a cute couple. Keep it up.",
		"Wow! It's a perfect casting.",
		"You perfectly belong with each other.",
		"You are getting along well.",
		"You are meant for each other.",
		"Wonderful! This is real love.",
		"You are like true soul mates!",
		"Made for each other!",
		"Match made in heaven!",
		"You are like true soul mates!"
	};

	// Use this for initialization
	void Start () {
		// The first instance to start becomes the shared instance, and a later one leaves it
		// unchanged.
		if(instance == null)	{
			instance = this;
		}
		// dipAmount is in 20..54 and result in 70..99, as the int Random.Range excludes its upper
		// bound; so result always lands in one of the four emoji bands below.
		dipAmount = Random.Range(20, 55);
		result = Random.Range(70,100);

		StartCoroutine (soundplay());

		lovemsgtext.color = colors [Random.Range (0, colors.Length)];
	}

	IEnumerator soundplay(){
		// The wait before sound 3 depends on the mode, with flags checked in the order isname,
		// ispicture, isthumb, and the first true one wins. With music on, the second background
		// track is muted, but if sound is off it is unmuted again, so the music only stops while
		// the meter sound actually plays.
		if (MenuController.instance.isname) {
			yield return new WaitForSeconds (1.5f);
			if(GameController.instance.GetSound() == 1){
				SoundManager.instance.Sounds [3].Play();
			}
			if(GameController.instance.GetMusic() == 1){
				SoundManager.instance.Bgmusic[1].mute = true;
			}
			if(GameController.instance.GetMusic() == 1 && GameController.instance.GetSound() == 0){
				SoundManager.instance.Bgmusic[1].mute = false;
			}
		} else if (MenuController.instance.ispicture) {
			yield return new WaitForSeconds (5.8f);
			if(GameController.instance.GetSound() == 1){
				SoundManager.instance.Sounds [3].Play();
			}
			if(GameController.instance.GetMusic() == 1){
				SoundManager.instance.Bgmusic[1].mute = true;
			}
			if(GameController.instance.GetMusic() == 1 && GameController.instance.GetSound() == 0){
				SoundManager.instance.Bgmusic[1].mute = false;
			}
		} else if (MenuController.instance.isthumb) {
			yield return new WaitForSeconds (3.8f);
			if(GameController.instance.GetSound() == 1){
				SoundManager.instance.Sounds [3].Play();
			}
			if(GameController.instance.GetMusic() == 1){
				SoundManager.instance.Bgmusic[1].mute = true;
			}
			if(GameController.instance.GetMusic() == 1 && GameController.instance.GetSound() == 0){
				SoundManager.instance.Bgmusic[1].mute = false;
			}
		}
	}
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.Escape)){
			SceneManager.LoadScene (2);
		}

		if (loadingprogress || isthumbtest || iscameratest){
			if(abc == 1){
				if(currentAmount < maxAmount){
					// A single step can pass maxAmount, so the branch that ends the phase writes
					// exactly 100 to the label.
					currentAmount += speed * Time.deltaTime;
					TextIndicator.GetComponent <Text> ().text = ((int)currentAmount).ToString () + "%";
				} else {
					TextIndicator.GetComponent <Text> ().text = maxAmount + "%";
					abc = 2;
				}
				LoadingBar.GetComponent<Image>().fillAmount = currentAmount/100;
				// The outer ring is filled only in the level named NameLevel, and only during the
				// first phase.
				if(Application.loadedLevelName == "NameLevel"){
					outerLoadingBar.GetComponent<Image>().fillAmount = currentAmount/100;
				}
			} else if (abc == 2) {
				if(currentAmount > dipAmount){
					currentAmount -= speed * Time.deltaTime;
					TextIndicator.GetComponent <Text> ().text = ((int)currentAmount).ToString () + "%";
				} else {
					TextIndicator.GetComponent <Text> ().text = dipAmount + "%";
					abc = 3;
				}
				LoadingBar.GetComponent<Image>().fillAmount = currentAmount/100;
			} else if (abc == 3) {
				if(currentAmount < result){
					currentAmount += speed * Time.deltaTime;
					TextIndicator.GetComponent <Text> ().text = ((int)currentAmount).ToString () + "%";
				} else {
					// This branch runs every frame after result is reached, so the label, the
					// popup animation, the sound 3 pause and the music unmute repeat each frame.
					// corotuineCount keeps the rest to one run.
					TextIndicator.GetComponent <Text> ().text = result + "%";
					textindicatoranim.Play ("popup");
					if(GameController.instance.GetSound() == 1){
						SoundManager.instance.Sounds [3].Pause();
					}
					if(GameController.instance.GetMusic() == 1){
						SoundManager.instance.Bgmusic[1].mute = false;
					}
					if (corotuineCount == 1) {
						heartparticle.SetActive (true);
						if(Application.loadedLevelName == "NameLevel"){
							// NameLevel plays sound 12, while photo and ThumbLevel play sound 13.
							SoundManager.instance.Sounds [12].Play();
						} else if(Application.loadedLevelName == "photo" || Application.loadedLevelName == "ThumbLevel"){
							SoundManager.instance.Sounds [13].Play();
						}
						Debug.Log ("waitformsgdisplay.....................");
						StartCoroutine (waitformsgdisplay ());
						corotuineCount = 2;
					}
				}
				LoadingBar.GetComponent<Image>().fillAmount = currentAmount/100;
			}
		} 
	}
				
		IEnumerator waitformsgdisplay(){
		
			yield return new WaitForSeconds (1f);
		Debug.Log("level"+MenuController.instance.ispicture);
			// Photo mode draws its text from photomsg, and every other mode from lovemsg.
			if(MenuController.instance.ispicture){
			fullText = photomsg [UnityEngine.Random.Range (0, photomsg.Length)];
			} else {
			fullText = lovemsg [UnityEngine.Random.Range (0, lovemsg.Length)];
			}

			// The bands are 70–79 for 1, 80–89 for 2, 90–94 for 3, and 95 and above for 4. For
			// example, a result of 92 gives band 3, which shows emojis[2] with sound 6.
			if (result >= 70 && result < 80) {
			// StartCoroutine runs showtext up to its first wait right away, but emojiactive is
			// read only after the typing ends, so setting it after the call still takes effect.
			StartCoroutine (showtext ());
			emojiactive = 1;
			} else if (result >= 80 && result < 90) {
			StartCoroutine (showtext ());
			emojiactive = 2;
			} else if(result >= 90 && result < 95){
			StartCoroutine (showtext ());
			emojiactive = 3;
			} else if (result >= 95){
			StartCoroutine (showtext ());
			emojiactive = 4;
			}
		}

	IEnumerator showtext() {
		// The bound is Length + 1, so i runs from 0, an empty string, to Length, the whole text. A
		// 20-character message takes 21 steps, about 2.1 s at a delay of 0.1.
		for (int i = 0; i < fullText.Length + 1; i++) {
			if(GameController.instance.GetSound() == 1){
				// Sound 9 plays for each character and is paused after that character's wait.
				SoundManager.instance.Sounds[9].Play ();
			}
			currentText = fullText.Substring (0, i);
			textarea.text = currentText;
			yield return new WaitForSeconds (delay);
			if(GameController.instance.GetSound() == 1){
				SoundManager.instance.Sounds[9].Pause ();
			}
		}
		BannerAdScript.instance.HideBanner ();
		yield return new WaitForSeconds (0.5f);
		if (emojiactive == 1) {
			emojis [0].SetActive (true);
			if(GameController.instance.GetSound() == 1){
				SoundManager.instance.Sounds [4].Play ();
			}
		}
		else if (emojiactive == 2){
			emojis [1].SetActive (true);
			if(GameController.instance.GetSound() == 1){
				SoundManager.instance.Sounds [5].Play ();
			}
		}
		else if (emojiactive == 3){
			emojis [2].SetActive (true);
			if(GameController.instance.GetSound() == 1){
				SoundManager.instance.Sounds [6].Play ();
			}
		}
		else if (emojiactive == 4){
			emojis [3].SetActive (true);
			if(GameController.instance.GetSound() == 1){
				SoundManager.instance.Sounds [7].Play ();
			}
		}
		BannerAdScript.instance.HideBanner ();
		yield return new WaitForSeconds (0.7f);
		// The buttons appear at 0.2 s intervals, and the interstitial is requested half a second
		// after the last one.
		retrybtn.gameObject.SetActive (true);
		yield return new WaitForSeconds (0.2f);
		savebtn.gameObject.SetActive (true);
		yield return new WaitForSeconds (0.2f);
		sharebtn.gameObject.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		InterstitialAdForNextLevel.instance.ShowInterstitial (0);
		BannerAdScript.instance.HideBanner ();
	}
	public void retry(){
		if(GameController.instance.GetSound() == 1){
			SoundManager.instance.Sounds [2].Play();
		}
		// With a nonzero share ClickCount, the share icon's return animation plays and the count
		// is reset, and the scene loads 1.2 s later instead of at once.
		if (ShareScreenShort.instance.ClickCount == 0) {
			Debug.Log ("if" + ShareScreenShort.instance.ClickCount);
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
		SceneManager.LoadScene (2);
	}
}
