/*
 * Drives the love/crush selection screen: a random background, touch particles, the Escape exit
 * panel, share and other-app links, and a rating prompt that interrupts some picks. LoveOrCrush is
 * the entry point for a pick. It either runs Love or Crush at once or opens the rate dialog, whose
 * two buttons then resume the stored choice. Love and Crush lock the buttons, animate the chosen
 * physics button, queue an interstitial after 2.2 s and load the next scene from a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Selectmenu : MonoBehaviour {

    public Animator exitpanelanim;
    public GameObject exitpanel;

    public GameObject hearttouchparticle;

    public Button lovebutton;
    public Button crushbutton;
    public Button myCreationbtn;

    public Rigidbody2D loveRigi;
    public Rigidbody2D crushrigi;

    public Sprite[] BG;
    /// <summary>
    /// Chosen once in Start in the range 0 to BG.Length - 1, because the int overload of
    /// Random.Range excludes its upper bound; BG must not be empty.
    /// </summary>
    public int randomno;
    public Image changeimage;

    public GameObject loveparticle;
    public GameObject crushparticle;

    public Animator lovetextanimation;
    public Animator crushtestanimation;

    /// <summary>
    /// Set by Love or Crush and never cleared in this class; while either is true, Escape no longer
    /// opens the exit panel.
    /// </summary>
    public bool loveclickbool;
    public bool crushclickbool;

    public GameObject rateUsDialog;




    //new update for rate us dialog

    int tempFlag;


    //new update for more game redirection

    public GameObject BottleShootBtn;
    public GameObject AutoRickshawBtn;

    /// <summary>
    /// Overwritten by each Start, so it points at the most recently started menu.
    /// </summary>
    public static Selectmenu instance;

    void Start()
    {

        
        //new update for more game redirection

        if(!PlayerPrefs.HasKey("MoreGameFlag"))
        {
            // Seeds the value the Escape handler alternates, so the first exit panel shows
            // BottleShootBtn.
            PlayerPrefs.SetInt("MoreGameFlag",0);
        }

        instance = this;

        randomno = Random.Range(0, BG.Length);
        changeimage.sprite = BG[randomno];

        BannerAdScript.instance.HideBanner();
    }

    public void Love()
    {
        // Disabling the buttons and setting loveclickbool blocks a second pick and the Escape
        // exit panel while the transition runs.
        lovebutton.interactable = false;
        crushbutton.interactable = false;
        loveclickbool = true;
        Debug.Log(loveclickbool);
        SoundManager.instance.Sounds[0].Play();
        myCreationbtn.interactable = false;

        // A kinematic body ignores gravity and forces, so the velocities set here and in the
        // coroutine move it directly.
        loveRigi.isKinematic = true;
        loveparticle.SetActive(true);
        loveRigi.velocity = new Vector2(0, -4);
        StartCoroutine(waitforloveload());

        // The ad timer runs apart from the coroutine; at 2.2 s it fires just before the scene load
        // at about 2.6 s (0.15 + 0.05 + 0.4 + 2).
        Invoke("LoadAdsForLove", 2.2f);


    }

    IEnumerator waitforloveload()
    {
        yield return new WaitForSeconds(0.15f);

        // The hinge is removed and the button hidden before the lvText child is moved under the
        // object named Canvas, so the label stays visible while the freed body moves.
        Destroy(lovebutton.gameObject.GetComponent<HingeJoint2D>());
        lovebutton.gameObject.SetActive(false);
        lovebutton.transform.FindChild("lvText").transform.parent = GameObject.Find("Canvas").transform;

        yield return new WaitForSeconds(0.05f);
        loveRigi.velocity = new Vector2(0, 2);
        yield return new WaitForSeconds(0.4f);

        lovetextanimation.Play("SelectLoveanim");



        yield return new WaitForSeconds(2f);

        Application.LoadLevelAsync("Main Menu");
              


    }

    public void LoadAdsForLove()
    {
        InterstitialAdForLoveCrush.instance.ShowInterstitial(0);
    }

    /// <summary>
    /// A flag of 0 picks Love and any other value picks Crush; it is kept in tempFlag so the rate
    /// dialog buttons can resume the same choice.
    /// </summary>
    public void LoveOrCrush(int flag)
    {
        tempFlag = flag;

        // On the first pick ever, the countdown is seeded at 3 and the pick always goes ahead.
        if (!PlayerPrefs.HasKey("IsRateUs"))
        {
            PlayerPrefs.SetInt("IsRateUs", 3);

            if (flag == 0)
            {
                Love();
            }
            else
            {
                Crush();
            }
        }
        else
        {

            // Worked trace after the first pick: stored 3 gives picksLeft 2, stored 2 gives 1,
            // stored 1 gives 0. So the fourth pick overall resets the countdown to 3 and may
            // prompt, and so does every third pick after that.
            int picksLeft = PlayerPrefs.GetInt("IsRateUs") - 1;
            Debug.Log("Rate Index : " + PlayerPrefs.GetInt("IsRateUs"));
            if (picksLeft != 0)
            {
                PlayerPrefs.SetInt("IsRateUs", picksLeft);

                if (flag == 0)
                {
                    Love();
                }
                else
                {
                    Crush();
                }
            }
            else
            {

                PlayerPrefs.SetInt("IsRateUs", 3);
                // Once RateUsPerform exists, the countdown still resets but the pick goes ahead
                // without a prompt.
                if (!PlayerPrefs.HasKey("RateUsPerform"))
                {
                    OpenRateUsDialog();
                }
                else
                {
                    if (flag == 0)
                    {
                        Love();
                    }
                    else
                    {
                        Crush();
                    }
                }

            }


        }
    }

    public void RateUsfromDialog()
    {
        rateUsDialog.SetActive(false);
        // Storing RateUsPerform stops the dialog on every later countdown, whereas
        // CloseRateUsDialog leaves it to appear again.
        PlayerPrefs.SetInt("RateUsPerform", 1);
        Application.OpenURL("market://details?id=com.example.lovetest");

        if (tempFlag == 0)
        {
            Love();
        }
        else
        {
            Crush();
        }
    }

    public void CloseRateUsDialog()
    {
        rateUsDialog.SetActive(false);

        if (tempFlag == 0)
        {
            Love();
        }
        else
        {
            Crush();
        }
    }

    public void OpenRateUsDialog()
    {
        rateUsDialog.SetActive(true);
    }


    public void Crush()
    {
        crushbutton.interactable = false;
        lovebutton.interactable = false;
        crushclickbool = true;

        SoundManager.instance.Sounds[0].Play();
        myCreationbtn.interactable = false;

        crushrigi.isKinematic = true;
        crushparticle.SetActive(true);
        crushrigi.velocity = new Vector2(0, -4);
        StartCoroutine(waitforCrushload());

        // Here the coroutine reaches its load call at about 2.1 s (0.15 + 0.05 + 0.4 + 1.5), so
        // this ad request comes after the async load has started.
        Invoke("LoadAdsForCrush", 2.2f);
    }

    public void LoadAdsForCrush()
    {
        InterstitialAdForLoveCrush.instance.ShowInterstitial(1);
    }

    IEnumerator waitforCrushload()
    {
        yield return new WaitForSeconds(0.15f);
        // Crush moves its CrushText label out before hiding the button and removing the hinge, the
        // reverse of the order in Love.
        crushbutton.transform.FindChild("CrushText").transform.parent = GameObject.Find("Canvas").transform;
        crushbutton.gameObject.SetActive(false);
        Destroy(crushbutton.gameObject.GetComponent<HingeJoint2D>());
        yield return new WaitForSeconds(0.05f);
        crushrigi.velocity = new Vector2(0, 2);
        yield return new WaitForSeconds(0.4f);

        crushtestanimation.Play("SelectLoveanim");

        yield return new WaitForSeconds(1.5f);

        Application.LoadLevelAsync("Crush");
    }




    public void yes()
    {
        // The click plays only while the sound preference is 1.
        if (GameController.instance.GetSound() == 1)
        {
            SoundManager.instance.Sounds[2].Play();
        }

        exitpanelanim.Play("Close");
        Application.Quit();
    }
    public void no()
    {
        if (GameController.instance.GetSound() == 1)
        {
            SoundManager.instance.Sounds[2].Play();
        }
        exitpanelanim.Play("Close");
        // The coroutine hides the panel 0.15 s later so the Close animation can start first, then
        // opens the same market URL used after rating.
        StartCoroutine(waitforexitpanel());
    }
    IEnumerator waitforexitpanel()
    {
        yield return new WaitForSeconds(0.15f);
        exitpanel.SetActive(false);
        Application.OpenURL("market://details?id=com.example.lovetest");
    }


    public void MyCreation()
    {
        InterstitialAdForMyCreation.instance.ShowInterstitial(0);
    }

    public void ShowMyCreation()
    {
        try
        {
            // Calls the static Java method OpenMyCreation on the current Unity activity's class,
            // passing the activity; any JNI exception is reported through ShowToast instead of
            // being thrown.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.CallStatic("OpenMyCreation", currentActivity);
        }
        catch (System.Exception ex)
        {
            ShowToast.instance.ToAndroidClipBoard("E1 : " + ex.Message);
        }
    }

    public void OpenGameLink(string link)
    {
        Application.OpenURL(link);
    }


    public void GeneralShare()
    {
        // Skipped in the editor, where there is no Android activity to call.
        if (!Application.isEditor)
        {
            try
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
                currentActivity.CallStatic("ShareGame", currentActivity);
            }
            catch (System.Exception ex)
            {
                ShowToast.instance.ToAndroidClipBoard("E : " + ex.Message);
            }
        }
    }


    void Update()
    {
        // Runs every frame, so the banner stays hidden for as long as this menu is active, on top
        // of the call in Start.
        BannerAdScript.instance.HideBanner();
        // Only single-finger touches spawn a heart, and only on the frame the touch begins; frames
        // with two or more touches spawn nothing.
        if (Input.touchCount == 1)
        {
            Touch myTouch = Input.GetTouch(0);
            // Assigning to a Vector2 drops z, so the particle is instantiated at z = 0.
            Vector2 touchPos = Camera.main.ScreenToWorldPoint(myTouch.position);
            if (myTouch.phase == TouchPhase.Began)
            {
                Instantiate(hearttouchparticle, touchPos, Quaternion.identity);
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!loveclickbool && !crushclickbool)
            {

                //new update for more game redirection

                if(PlayerPrefs.GetInt("MoreGameFlag")==0)
                {
                    BottleShootBtn.SetActive(true);
                    AutoRickshawBtn.SetActive(false);
                    PlayerPrefs.SetInt("MoreGameFlag",1);
                }
                else
                {
                    AutoRickshawBtn.SetActive(true);
                    BottleShootBtn.SetActive(false);
                    PlayerPrefs.SetInt("MoreGameFlag",0);
                }

                exitpanel.SetActive(true);
            }

        }
    }
}
