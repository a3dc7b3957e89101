/*
 * Animates a compatibility score on a results screen. Once an outside script sets loadingprogress,
 * Update moves a bar and a percent label through three phases: up to 100, down to a random dip,
 * then up to the random result. On reaching the result it starts waitformsgdisplay, which picks a
 * random message and an emoji tier. showtext then types the message, shows the emoji, reveals the
 * retry, save and share buttons and requests an interstitial. Sounds and music play only when the
 * matching GameController setting is 1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CrushresultProgress : MonoBehaviour
{
	/// <summary>
	/// Phase of the bar animation in Update. 1 rises to maxAmount, 2 falls to dipAmount and 3 rises
	/// to result. Any other value leaves the bar untouched.
	/// </summary>
	public int abc=1;
 [SerializeField]
    private float speed;
	/// <summary>
	/// One-shot gate for phase 3. At 1 it lets the finishing sound, heart particle and
	/// waitformsgdisplay start, then it is bumped to 2 so they never start again.
	/// </summary>
	public int corotuineCount = 1;
	public static CrushresultProgress instance;
	public Transform LoadingBar;
	public Transform outerLoadingBar;
	public Transform TextIndicator;
	/// <summary>
	/// Bar value on a 0–100 scale. It can overshoot a target by one frame's step, because the
	/// comparison happens before the step is added.
	/// </summary>
	public float currentAmount;
    private int maxAmount=100;
    /// <summary>
    /// Low point for phase 2, drawn in Start from 20 to 54. The int overload of Random.Range
    /// excludes its upper bound.
    /// </summary>
    private int dipAmount;
	public int result;
    public float charspeed = 0.1f;
    private string currentText = string.Empty;
	public float delay = 0.1f;
	public Animator textindicatoranim;
	public bool loadingprogress;
	public bool msgdisplay;
    public Text lovemsgtext;
    public GameObject[] emojis;
    public Text textarea;
    public string fullText;
    public int emojiactive;
    public Button retrybtn, sharebtn, savebtn;
    public GameObject heartparticle;
       
    Color[] colors = new Color[]{new Color32(255,197,210,255),
        new Color32(255, 194, 246, 255),new Color32(194, 250, 255, 255),new Color32(227, 255, 194, 255), new Color32(255, 194, 200, 255), new Color32(255, 243, 194, 255)             
    }; 
        
    string[] lovemsg = new string[] { "You are at the begining of a wondeful journey." ,
    "No one can stand in your way. Fight for your crush.",
    "Trush your instinct. Go for it.",
    "If you want a strong relationship, start with a friendship.",
    "Your crush is the reason why you look forward to next day.",
    "It looks like you have good chances in love.",
                    };


    // Use this for initialization
    void Start()
    {
		if (instance == null)
			instance = this;

        // Worked case: a dip of 30 and a result of 85 make the label run 0→100, back down to 30,
        // then up to 85.
        dipAmount = Random.Range(20, 55);
        result = Random.Range(70, 100);
        StartCoroutine(soundplay());
        lovemsgtext.color = colors[Random.Range(0, colors.Length)];
        // With music on, background tracks 2 and 3 start muted. Track 3 is unmuted again when
        // phase 3 reaches the result.
        if (GameController.instance.GetMusic() == 1)
        {
            SoundManager.instance.Bgmusic[2].mute = true;
        }
        if (GameController.instance.GetMusic() == 1)
        {
            SoundManager.instance.Bgmusic[3].mute = true;
        }
    }
  
  /// <summary>
  /// Sound 3 starts 2.5 s after Start if sound is on. Phase 3 pauses that same source when the
  /// score is reached.
  /// </summary>
  IEnumerator soundplay()
	{
		yield return new WaitForSeconds(2.5f);
        if (GameController.instance.GetSound() == 1)
        {
            SoundManager.instance.Sounds[3].Play();
        }
       
	}


    // Update is called once per frame
    void Update()
    {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			
			SceneManager.LoadScene(1);
			
			
		}
		// Nothing moves until this flag is set from outside. abc should be 1 at that moment for
		// the full three-phase run.
		if (loadingprogress)
        {

            if (abc == 1)
            {
              
                if (currentAmount < maxAmount)
                {
                    currentAmount += speed * Time.deltaTime;
                    // The label truncates to an int, so 99.8 reads as 99% until the else branch
                    // snaps it to the target.
                    TextIndicator.GetComponent<Text>().text = ((int)currentAmount).ToString() + "%";
                }
                else
                {
                    TextIndicator.GetComponent<Text>().text = maxAmount + "%";
                    abc = 2;
                }
                LoadingBar.GetComponent<Image>().fillAmount = currentAmount / 100;
                // Only phase 1 writes the outer bar, so it keeps its full level while the inner
                // bar dips and climbs again.
                outerLoadingBar.GetComponent<Image>().fillAmount = currentAmount / 100;
            }
            else if (abc == 2)
            {
                // Phase 2 drains the inner bar from about 100 down to dipAmount. With speed 40 and
                // a dip of 30, that takes roughly 1.75 s.
                if (currentAmount > dipAmount)
                {
                    currentAmount -= speed * Time.deltaTime;
                    TextIndicator.GetComponent<Text>().text = ((int)currentAmount).ToString() + "%";
                }
                else
                {
                    TextIndicator.GetComponent<Text>().text = dipAmount + "%";
                    abc = 3;

                }
                LoadingBar.GetComponent<Image>().fillAmount = currentAmount / 100;
            }
            else if (abc == 3)
            {
               
                // Phase 3 climbs from the dip to result. Once the result is reached the phase
                // never changes, so the else branch runs every frame from then on.
                if (currentAmount < result)
                {
                    currentAmount += speed * Time.deltaTime;
                    TextIndicator.GetComponent<Text>().text = ((int)currentAmount).ToString() + "%";
                }
                else
                {
                    TextIndicator.GetComponent<Text>().text = result + "%";
                    // The popup, the pause of sound 3 and the unmute of music track 3 repeat each
                    // frame while the bar sits at the result. Only the block gated by
                    // corotuineCount runs once.
                    textindicatoranim.Play("popup");
                    if (GameController.instance.GetSound() == 1)
                    {
                        SoundManager.instance.Sounds[3].Pause();
                    }
                    if (GameController.instance.GetMusic() == 1)
                    {
                        SoundManager.instance.Bgmusic[3].mute = false;
                    }
                    if(corotuineCount==1)
                    {
                        SoundManager.instance.Sounds[13].Play();
                        heartparticle.SetActive(true);
                        corotuineCount++;
                    StartCoroutine(waitformsgdisplay());
                    }

                  
                }
                LoadingBar.GetComponent<Image>().fillAmount = currentAmount / 100;
            }
        }
    }
    
	IEnumerator waitformsgdisplay()
	{
		yield return new WaitForSeconds(1f);
        fullText = lovemsg[Random.Range(0, lovemsg.Length)];
        // Tiers: 70–79 gives 1, 80–89 gives 2, 90–94 gives 3, and 95 or more gives 4. For example,
        // result 92 later shows emojis[2] with sound 6. A result below 70 matches no branch, so no
        // text is typed.
        if (result >= 70 && result < 80)
        {

            

            StartCoroutine(showtext());
            emojiactive = 1;
        }
        else if (result >= 80 && result < 90)
        {

            StartCoroutine(showtext());
            emojiactive = 2;
        }
        else if (result >= 90 && result < 95)
        {
         
            StartCoroutine(showtext());
            emojiactive = 3;
        }
        else if (result >= 95)
        {

          


            // The top tier turns emojis[3] on at once, before typing starts. showtext activates it
            // again after typing.
            emojis[3].SetActive(true);
            StartCoroutine(showtext());
            emojiactive = 4;
        }
	}
   
    IEnumerator showtext()
    {
       
        // The loop runs Length + 1 times, so i goes from 0 (empty label) to Length (full text). A
        // 40-letter message with a delay of 0.1 takes about 4.1 s.
        for (int i = 0; i < fullText.Length + 1; i++)
        {
            if (GameController.instance.GetSound() == 1)
            {
                // Each letter restarts sound 9 and pauses it after the delay, which gives one tick
                // per letter.
                SoundManager.instance.Sounds[9].Play();
            }
            currentText = fullText.Substring(0, i);
            textarea.text = currentText;
           
            yield return new WaitForSeconds(delay);
            if (GameController.instance.GetSound() == 1)
            {
                SoundManager.instance.Sounds[9].Pause();
            }
            

        }
        BannerAdScript.instance.HideBanner();

        yield return new WaitForSeconds(0.5f);
     
        
          // emojiactive selects emojis[emojiactive - 1] and sound emojiactive + 3. A value of 0
          // shows nothing.
          if (emojiactive == 1)
          {
           
            emojis[0].SetActive(true);
            if (GameController.instance.GetSound() == 1)
            {
                SoundManager.instance.Sounds[4].Play();
            }
          }

          else if (emojiactive == 2)
          {
              emojis[1].SetActive(true);
              if (GameController.instance.GetSound() == 1)
              {
                  SoundManager.instance.Sounds[5].Play();
              }

          }

          else if (emojiactive == 3)
          {
              emojis[2].SetActive(true);
              if (GameController.instance.GetSound() == 1)
              {
                  SoundManager.instance.Sounds[6].Play();
              }
          }
          else if (emojiactive == 4)
          {
              emojis[3].SetActive(true);
              if (GameController.instance.GetSound() == 1)
              {
                  SoundManager.instance.Sounds[7].Play();
              }
          }
        
        yield return new WaitForSeconds(0.6f);
        BannerAdScript.instance.HideBanner();
        yield return new WaitForSeconds(.7f);
        
        // The buttons appear in the order retry, save, share, 0.2 s apart, starting 1.3 s after
        // the emoji.
        retrybtn.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        savebtn.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        sharebtn.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.5f);
        BannerAdScript.instance.HideBanner();
        InterstitialAdForNextLevel.instance.ShowInterstitial(0);
    }

	public void retry()
	{
        if (GameController.instance.GetSound() == 1)
        {
            SoundManager.instance.Sounds[2].Play();
        }
		// With ClickCount at 0 the scene reloads at once. Otherwise the share icon plays its
		// return animation, the count resets and WaitForSceneload delays the load by 1.2 s.
		if (ShareScreenShort.instance.ClickCount == 0)
		{
			SceneManager.LoadScene(1);
		}
		else
		{
			ShareScreenShort.instance.ShareIconAnim.Play("shareiconRetun");
			ShareScreenShort.instance.ClickCount = 0;
			StartCoroutine(WaitForSceneload());
		}
		
		

	}

	IEnumerator WaitForSceneload()
	{
		yield return new WaitForSeconds(1.2f);
		SceneManager.LoadScene(1);
	}
}
