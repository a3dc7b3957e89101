/*
 * Drives the player's side of a thumb-scan screen. Holding the thumb button starts a scan
 * animation and a coroutine; if the press lasts 5.71 s without release, a random sprite from
 * thumbs becomes the active one, is tinted green and copied to the result image, and the phone
 * vibrates. Once abcimg shows thumbs[activethumb], that equality serves as the scan-done state
 * read by Update, the pointer handlers and test(). test() also requires Thumb2's partner scan to
 * be done, then plays the result sequence and sets fields on RPB. Touch starts spawn heart
 * particles, and a press held past durationThreshold fires onLongPress once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Collections;
using UnityEngine.SceneManagement;

public class Thumb : UIBehaviour
{
    public Button thumbbtn;
    public Sprite[] thumbs;
    /// <summary>
    /// Index into thumbs; abcimg showing thumbs[activethumb] is how the methods here tell that the
    /// scan is done.
    /// </summary>
    public int activethumb = 0;

    public bool isPointerDown;
    /// <summary>
    /// Set when a release ends the scan animation; the coroutine skips picking a result when it is
    /// true.
    /// </summary>
    public bool ispointerup;
    bool longPressTriggered;
    float timePressStarted;
    public Animator yourthumb;
    public Animator resultnameanim;
    public Animator resultpartnernameanim;
    public Animator msganim;
    public Animator resultthumbanim;
    public Animator resultpartnerthumbanim;
    public Animator TestTextAnim;
    Coroutine lastroutine;
    public Text msgtext;
    [SerializeField]
    Text YourthumbName;
    [SerializeField]
    Text PartnerthumbName;
    [SerializeField]
    Text YourName;
    [SerializeField]
    Text PartnerName;
    public float result;
    [SerializeField]
    GameObject resultpanel;
    [SerializeField]
    GameObject hearttouchparticle;
    [SerializeField]
    GameObject thumbligth;

    /// <summary>
    /// Set only when still null in Start, so the first Thumb started keeps it.
    /// </summary>
    public static Thumb instance;

    public Image resultthumbimg;



    public Image abcimg;
    int thumbnumber;

    public Button testButton;
    public GameObject crushparticle;

    /// <summary>
    /// Seconds a press must last before onLongPress fires; a value set in the inspector replaces
    /// this default.
    /// </summary>
    public float durationThreshold = 2.0f;

    public UnityEvent onLongPress = new UnityEvent();

    // Use this for initialization
    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }

        // Reads both names from Menu.instance, so a Menu must exist when this starts.
        YourthumbName.text = Menu.instance.mainInputField.text;
        PartnerthumbName.text = Menu.instance.mainInputField2.text;
    }

    // Update is called once per frame
    void Update()
    {
        // Escape returns to scene 2 only while MenuController.instance.isthumb is true.
        if (Input.GetKeyDown(KeyCode.Escape) && MenuController.instance.isthumb == true)
        {
            SceneManager.LoadScene(2);
        }
        // Once the scan is done, this forces the idle state and pauses sound 8 on every frame.
        if (abcimg.sprite == thumbs[activethumb])
        {
            yourthumb.Play("idle");
            if (GameController.instance.GetSound() == 1)
            {
                SoundManager.instance.Sounds[8].Pause();
            }

        }

        // Only a single-finger touch that has just begun spawns a heart, and only while the save
        // panel is closed.
        if (Input.touchCount == 1 && (!SaveScreenShort.instance.savedmgspanel.activeSelf))
        {
            Touch touch = Input.GetTouch(0);
            Vector2 pos = Camera.main.ScreenToWorldPoint(touch.position);
            if (touch.phase == TouchPhase.Began)
            {
                Instantiate(hearttouchparticle, pos, Quaternion.identity);
            }
        }
        // longPressTriggered limits the event to one call per press; OnPointerDown clears it.
        if (isPointerDown && !longPressTriggered && Time.time - timePressStarted > this.durationThreshold)
        {
            longPressTriggered = true;
            this.onLongPress.Invoke();
        }
    }

    

   
    /// <summary>
    /// Records the press time for the long-press check in Update, hides the hint message and turns
    /// on the thumb light.
    /// </summary>
    public void OnPointerDown(BaseEventData eventData)
    {
        timePressStarted = Time.time;
        isPointerDown = true;
        longPressTriggered = false;
        ispointerup = false;
        msgtext.gameObject.SetActive(false);
        thumbligth.SetActive(true);

        // The scan animation and sound start only before the scan is done, but the coroutine below
        // starts on every press.
        if (abcimg.sprite != thumbs[activethumb])
        {
            yourthumb.Play("ThumbOne");
            if (GameController.instance.GetSound() == 1)
            {
                SoundManager.instance.Sounds[8].Play();
            }
            

        }
        lastroutine=StartCoroutine(ShowCurrentClipLength());
    }

    public void OnPointerUp(BaseEventData eventData)
    {
        isPointerDown = false;
        SoundManager.instance.Sounds[8].Pause();
        thumbligth.SetActive(false);
        // Stopping the coroutine on release is what cancels a scan held for less than 5.71 s.
        StopCoroutine(lastroutine);
        // The idle reset applies only while the current state's clip is at least 5.71 s long,
        // matching the coroutine's wait.
        if (yourthumb.GetCurrentAnimatorStateInfo(0).length >= 5.71f)
        {

            yourthumb.Play("idle");
            ispointerup = true;

        }
        // Releasing before the scan is done shows the hint message with sound 10.
        if (abcimg.sprite != thumbs[activethumb])
        {
            msgtext.gameObject.SetActive(true);
            msganim.Play("text");
            if (GameController.instance.GetSound() == 1)
            {
                SoundManager.instance.Sounds[10].Play();
            }
        }
       
       
    }
    /// <summary>
    /// Leaving the button acts like a release, but the coroutine is stopped only inside the
    /// clip-length check, and isPointerDown keeps its value.
    /// </summary>
    public void OnPointerExit(BaseEventData eventData)
    {
        thumbligth.SetActive(false);
        SoundManager.instance.Sounds[8].Pause();
        if (yourthumb.GetCurrentAnimatorStateInfo(0).length >= 5.71f)
        {

            yourthumb.Play("idle");
            StopCoroutine(lastroutine);
            ispointerup = true;
        }
        if (abcimg.sprite != thumbs[activethumb])
        {
            msgtext.gameObject.SetActive(true);
            msganim.Play("text");
            if (GameController.instance.GetSound() == 1)
            {
                SoundManager.instance.Sounds[10].Play();
            }

        }
       
        


    }
    /// <summary>
    /// Example: press at t = 0 and hold; at t = 5.71 s, if ispointerup is still false and no scan
    /// is done, a result is picked.
    /// </summary>
    IEnumerator ShowCurrentClipLength()
    {
        yield return new WaitForSeconds(5.71f);

        if (!ispointerup && abcimg.sprite != thumbs[activethumb])
        {
            abcimg.GetComponent<Image>().color = new Color(255, 255, 255, 255);
            // Integer Random.Range excludes the upper bound, so any index of thumbs can be picked.
            activethumb = Random.Range(0, thumbs.Length);
            abcimg.sprite = thumbs[activethumb];
            abcimg.color =  Color.green;
            resultthumbimg.sprite = abcimg.sprite;
            resultthumbimg.color = Color.green;
            Handheld.Vibrate();
        }
    }

    /// <summary>
    /// Moves the button's Text child under the object named Canvas before hiding the button, so the
    /// text stays visible and can play its animation.
    /// </summary>
    IEnumerator testanimplay()
    {
        testButton.interactable = false;
        crushparticle.SetActive(true);
        testButton.transform.FindChild("Text").transform.parent = GameObject.Find("Canvas").transform;
        yield return new WaitForSeconds(0.2f);
        TestTextAnim.Play("SelectLoveanim");
        testButton.gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);
        resultpanel.SetActive(true);
        // Swaps background music 0 for music 1 only when the music setting is 1.
        if (GameController.instance.GetMusic() == 1)
        {
            SoundManager.instance.Bgmusic[0].mute = true;
            SoundManager.instance.Bgmusic[1].mute = false;
            SoundManager.instance.Bgmusic[1].Play();
        }
        StartCoroutine(nameTextDisplay());


    }

    /// <summary>
    /// Proceeds only when both this scan and Thumb2's partner scan are done; otherwise it shows the
    /// hint message.
    /// </summary>
    public void test()
    {
        if (abcimg.sprite == thumbs[activethumb] && Thumb2.instance.xyzimg.sprite == Thumb2.instance.partnerthumbs[Thumb2.instance.activepartnerthumb])
        {
            SoundManager.instance.Sounds[0].Play();
            StartCoroutine(testanimplay());

        }
        else
        {
            msgtext.gameObject.SetActive(true);
            msganim.Play("text");
            if (GameController.instance.GetSound() == 1)
            {
                SoundManager.instance.Sounds[10].Play();
            }
        }

    }

    /// <summary>
    /// Reveals your name, your thumb, the partner thumb and the partner name at 1 s intervals, then
    /// sets RPB.instance.abc to 1 and isthumbtest to true.
    /// </summary>
    IEnumerator nameTextDisplay()
    {
        yield return new WaitForSeconds(0f);
        YourName.text = Menu.instance.mainInputField.text;
        PartnerName.text = Menu.instance.mainInputField2.text;
        resultnameanim.Play("play");
        if (GameController.instance.GetSound() == 1)
        {
            SoundManager.instance.Sounds[11].Play();
        }
        yield return new WaitForSeconds(1f);
        resultthumbanim.Play("play");
        if (GameController.instance.GetSound() == 1)
        {
            SoundManager.instance.Sounds[11].Play();
        }
        yield return new WaitForSeconds(1f);
        resultpartnerthumbanim.Play("partnerplay");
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
        RPB.instance.abc = 1;
        RPB.instance.isthumbtest = true;
    }



    /// <summary>
    /// Loads scene 1 by build index.
    /// </summary>
    public void close()
    {
        SceneManager.LoadScene(1);

    }

}
