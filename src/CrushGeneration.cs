/*
 * Drives the crush-name screen. EnterName stores the player's name, then a coroutine swaps the
 * name panel for a bubble panel and spawns four bubbles into saveGameObjects. Each frame, Update
 * recolours every bubble by whether its input is filled and shows each bubble's second child only
 * beyond four bubbles. add() grows the list to at most eight. next() needs four filled names, pads
 * the list to eight slots, copies each slot's input into Crushnamefield, and hides the bubbles.
 * GenerateRandomList then deals those names into SpinTextField in random order before the banner
 * and an interstitial are shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CrushGeneration : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start rather than Awake, so other scripts can use it only after this object's
    /// Start has run.
    /// </summary>
    public static CrushGeneration instance;
    public GameObject Crush, MsgPanel;
    [SerializeField]
    private Button Addbtn, nextbtn, closebtn, testButton;
    private int filledCount;
    private GameObject Cru;
    public Text Dialogetext, testbuttontext;
    [SerializeField]
    public Animator placeholder1anim, inputheartimg1anim, inputheartimg2anim, UrNameFieldAnim, bubbleanim;
    public InputField Yourname;
    /// <summary>
    /// Each entry's child 0 must hold an InputField, child 1 a Button, and the root an Image;
    /// Update, next and ValueChangedCheck index them that way.
    /// </summary>
    public List<GameObject> saveGameObjects = new List<GameObject>();

    /// <summary>
    /// Filled by next() from the eight padded slots and indexed by GenerateRandomList's draws, so
    /// it needs at least Length + 1 elements.
    /// </summary>
    public GameObject[] Crushnamefield;
    public Text[] SpinTextField;
    public GameObject EnterNamePanel, instructionPanel, BubblePanel, SpinPanel;
    /// <summary>
    /// GenerateRandomList draws the numbers 0..Length; with 7 that is 0..7, one per padded slot.
    /// </summary>
    public int Length = 7;
    private List<int> uniqueNumbers;
    /// <summary>
    /// uniqueNumbers is emptied by each full draw; finishedList keeps the drawn order and grows
    /// with each call.
    /// </summary>
    private List<int> finishedList;

    public Animator Instructionpenalanim, TestTextAnim;
    public GameObject hearttouchparticle, crushparticle;
    /// <summary>
    /// BannerAdScript.instance must already exist here, since ShowBanner is called on it directly.
    /// </summary>
    void Start()
    {
        Yourname.text = GameController.instance.GetUsername();

        instance = this;
        uniqueNumbers = new List<int>();
        finishedList = new List<int>();
        // Keeps the display from dimming while this screen runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        BannerAdScript.instance.ShowBanner();
    }
    public void Updatefield()
    {
        // Removes every space, inner ones too: "Ann Lee" becomes "AnnLee".
        Yourname.text = Yourname.text.Replace(" ", string.Empty);
    }
    public void ValueChangedCheck()
    {
        // Strips spaces from each bubble's child-0 input the same way Updatefield does for the
        // player's name.
        for (int i = 0; i < saveGameObjects.Count; i++)
        {
            string s = saveGameObjects[i].transform.GetChild(0).GetComponent<InputField>().text;
            s = s.Replace(" ", string.Empty);
            saveGameObjects[i].transform.GetChild(0).GetComponent<InputField>().text = s;
        }
    }
    public void EnterName()
    {
        // The name is stored before the empty check, so an empty name is stored too.
        GameController.instance.SetUsername(Yourname.text);
        if (Yourname.text == string.Empty)
        {
            SoundManager.instance.Sounds[10].Play();
            placeholder1anim.Play("placeholderidle");
            inputheartimg1anim.Play("inputheartidle");
            inputheartimg2anim.Play("inputheartidle");
            UrNameFieldAnim.Play("text");
        }
        else
        {
            SoundManager.instance.Sounds[0].Play();
            BannerAdScript.instance.HideBanner();
            StartCoroutine(WaitforTestButton());
        }
    }
    IEnumerator WaitforTestButton()
    {
        // Disabling the button first prevents a second tap from starting the sequence again.
        testButton.interactable = false;
        yield return new WaitForSeconds(0.0f);
        crushparticle.SetActive(true);
        // Moving the label under the object named Canvas keeps it visible and animating after the
        // button itself is deactivated.
        testButton.transform.FindChild("Text").transform.parent = GameObject.Find("Canvas").transform;
        yield return new WaitForSeconds(0.2f);
        TestTextAnim.Play("SelectLoveanim");
        testButton.gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);
        testbuttontext.gameObject.SetActive(false);
        EnterNamePanel.SetActive(false);
        BubblePanel.SetActive(true);
        if (BubblePanel.activeSelf)
        {
            // With music setting 1, the first background track is muted and the second one starts
            // for the bubble stage.
            if (GameController.instance.GetMusic() == 1)
            {
                SoundManager.instance.Bgmusic[0].mute = true;
            }
            if (GameController.instance.GetMusic() == 1)
            {
                SoundManager.instance.Bgmusic[1].Play();
            }
        }
        closebtn.gameObject.SetActive(false);
        // With worldPositionStays false, each given vector becomes the bubble's local position
        // under the tagged Canvas, for example (246, 350, 0).
        Cru = Instantiate(Crush, new Vector3(0, 0, 0), Quaternion.identity);
        Cru.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
        saveGameObjects.Add(Cru);
        Cru = Instantiate(Crush, new Vector3(2, 3, 0), Quaternion.identity);
        Cru.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
        saveGameObjects.Add(Cru);
        Cru = Instantiate(Crush, new Vector3(-10, 3, 0), Quaternion.identity);
        Cru.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
        saveGameObjects.Add(Cru);
        Cru = Instantiate(Crush, new Vector3(246, 350, 0), Quaternion.identity);
        Cru.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
        saveGameObjects.Add(Cru);
        // The instruction panel opens half a second after the four bubbles appear.
        StartCoroutine(WaitforBubbleInstruction());
    }
    IEnumerator WaitforBubbleInstruction()
    {
        yield return new WaitForSeconds(0.5f);
        instructionPanel.SetActive(true);
    }
    public void InstructionClose()
    {
        SoundManager.instance.Sounds[0].Play();
        Instructionpenalanim.Play("Close");
        // Deactivation waits 0.1 s so the Close animation can start before the panel disappears.
        StartCoroutine(WaitforBubbleInstructionFalse());
    }
    IEnumerator WaitforBubbleInstructionFalse()
    {
        yield return new WaitForSeconds(0.1f);
        instructionPanel.SetActive(false);
    }
    public void retry()
    {
        if (GameController.instance.GetSound() == 1)
        {
            SoundManager.instance.Sounds[2].Play();
        }
        // With no share clicks the scene reloads at once; otherwise the share icon animates back
        // first and the count is reset, and the load waits 1.2 s.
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
    void Update()
    {
        // Only a single touch, and only while the save-message panel is hidden, spawns a heart;
        // checking the Began phase gives one heart per tap rather than per frame.
        if (Input.touchCount == 1 && !SaveScreenShort.instance.savedmgspanel.activeSelf)
        {
            Touch t = Input.GetTouch(0);

            Vector2 pos = Camera.main.ScreenToWorldPoint(t.position);

            if (t.phase == TouchPhase.Began)
            {
                Instantiate(hearttouchparticle, pos, Quaternion.identity);
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape loads scene 1 whichever panel is open.
            if (SpinPanel.activeSelf || instructionPanel.activeSelf || BubblePanel.activeSelf)
            {
                SceneManager.LoadScene(1);
            }
            else
            {
                SceneManager.LoadScene(1);
            }
        }
        for (int a = 0; a < saveGameObjects.Count; a++)
        {
            // With four bubbles each second child is hidden; adding a fifth shows it on all five.
            if (saveGameObjects.Count > 4)
            {
                saveGameObjects[a].transform.GetChild(1).GetComponent<Button>().gameObject.SetActive(true);
            }
            else
            {
                saveGameObjects[a].transform.GetChild(1).GetComponent<Button>().gameObject.SetActive(false);
            }
        }
        for (int n = 0; n < saveGameObjects.Count; n++)
        {
            if (saveGameObjects[n].transform.GetChild(0).GetComponent<InputField>().text != string.Empty)
            {
                // Filled bubbles get colour (52,165,100) and empty ones get (251,142,144),
                // refreshed every frame.
                saveGameObjects[n].GetComponent<Image>().color = new Color32(52, 165, 100, 255);
            }
            else
            {
                saveGameObjects[n].GetComponent<Image>().color = new Color32(251, 142, 144, 255);
            }
        }
        for (int i = 0; i < saveGameObjects.Count; i++)
        {
            if (saveGameObjects[i].transform.GetChild(0).GetComponent<InputField>().isFocused)
            {
                // Sets the world position, unlike the local positions used at spawn, so a focused
                // bubble jumps to (0,3,0).
                saveGameObjects[i].transform.position = new Vector3(0, 3, 0);
            }
        }
    }
    public void panel_OK()
    {
        MsgPanel.SetActive(false);
    }

    /// <summary>
    /// Called through Invoke by its string name from next(), so renaming it breaks that call.
    /// </summary>
    public void AfterLoadAdsNext()
    {
        InterstitialAdForCrushNext.instance.ShowInterstitial(0);
    }

    /// <summary>
    /// Counts filled bubbles into filledCount, which is not reset after a successful pass, so the
    /// check is against the running total.
    /// </summary>
    public void next()
    {
        for (int i = 0; i < saveGameObjects.Count; i++)
        {
            if (saveGameObjects[i].transform.GetChild(0).GetComponent<InputField>().text != string.Empty)
            {
                filledCount++;
            }
        }
        // Example: three filled bubbles give 3 and fail, and the else branch resets the count;
        // four or more pass.
        if (filledCount >= 4)
        {
            SoundManager.instance.Sounds[0].Play();
            for (int b = 0; b < saveGameObjects.Count; b++)
            {
                string s = saveGameObjects[b].transform.GetChild(0).GetComponent<InputField>().text;
                s = s.Replace(" ", string.Empty);
                saveGameObjects[b].transform.GetChild(0).GetComponent<InputField>().text = s;
            }
            if (GameController.instance.GetMusic() == 1)
            {
                SoundManager.instance.Bgmusic[1].mute = true;
            }
            if (GameController.instance.GetMusic() == 1)
            {
                SoundManager.instance.Bgmusic[2].Play();
            }
            EnterNamePanel.SetActive(false);
            BubblePanel.SetActive(false);
            SpinPanel.SetActive(true);
            // One new bubble is inserted into every missing slot, so the added slots share a
            // single object and its input. After padding, Count is 8, so the later checks skip and
            // the final branch repeats the same assignments.
            if (saveGameObjects.Count == 4)
            {
                Cru = Instantiate(Crush, new Vector3(0, 0, 0), Quaternion.identity);
                Cru.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
                saveGameObjects.Insert(4, Cru);
                saveGameObjects.Insert(5, Cru);
                saveGameObjects.Insert(6, Cru);
                saveGameObjects.Insert(7, Cru);
                for (int i = 0; i < saveGameObjects.Count; i++)
                {
                    // Crushnamefield needs at least eight elements here; every bubble is hidden
                    // once its input is captured.
                    Crushnamefield[i] = saveGameObjects[i].transform.GetChild(0).gameObject;
                    saveGameObjects[i].gameObject.SetActive(false);
                }
            }
            if (saveGameObjects.Count == 5)
            {
                Cru = Instantiate(Crush, new Vector3(0, 0, 0), Quaternion.identity);
                Cru.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
                saveGameObjects.Insert(5, Cru);
                saveGameObjects.Insert(6, Cru);
                saveGameObjects.Insert(7, Cru);
                for (int i = 0; i < saveGameObjects.Count; i++)
                {
                    Crushnamefield[i] = saveGameObjects[i].transform.GetChild(0).gameObject;
                    saveGameObjects[i].gameObject.SetActive(false);
                }
            }
            if (saveGameObjects.Count == 6)
            {
                Cru = Instantiate(Crush, new Vector3(0, 0, 0), Quaternion.identity);
                Cru.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
                saveGameObjects.Insert(6, Cru);
                saveGameObjects.Insert(7, Cru);
                for (int i = 0; i < saveGameObjects.Count; i++)
                {
                    Crushnamefield[i] = saveGameObjects[i].transform.GetChild(0).gameObject;
                    saveGameObjects[i].gameObject.SetActive(false);
                }
            }
            if (saveGameObjects.Count == 7)
            {
                Cru = Instantiate(Crush, new Vector3(0, 0, 0), Quaternion.identity);
                Cru.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
                saveGameObjects.Insert(7, Cru);
                for (int i = 0; i < saveGameObjects.Count; i++)
                {
                    Crushnamefield[i] = saveGameObjects[i].transform.GetChild(0).gameObject;
                    saveGameObjects[i].gameObject.SetActive(false);
                }
            }
            if (saveGameObjects.Count == 8)
            {
                for (int i = 0; i < saveGameObjects.Count; i++)
                {
                    Crushnamefield[i] = saveGameObjects[i].transform.GetChild(0).gameObject;
                    saveGameObjects[i].gameObject.SetActive(false);
                }
            }
            // Must follow the fill above, since the draw reads Crushnamefield.
            GenerateRandomList();
            BannerAdScript.instance.ShowBanner();
            // The interstitial request runs 0.1 s later through AfterLoadAdsNext with tag 0.
            Invoke("AfterLoadAdsNext", 0.1f);
        }
        else
        {
            MsgPanel.SetActive(true);
            Dialogetext.text = "to proceed further enter at least four crushes' names";
            // Resetting here makes the next attempt count from zero.
            filledCount = 0;
        }
    }
    public void add()
    {
        SoundManager.instance.Sounds[0].Play();
        // Capped at eight to match the eight slots next() pads to and the eight numbers drawn.
        if (saveGameObjects.Count < 8)
        {
            GameObject obj = Instantiate(Crush, new Vector3(2, 0, 0), Quaternion.identity);
            obj.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
            saveGameObjects.Add(obj);
        }
        else
        {
            MsgPanel.SetActive(true);
            Dialogetext.text = "you can add upto 8 crushes maximum.";
        }
    }
    /// <summary>
    /// Draws without replacement from a pool of 0..Length. Random.Range with int bounds excludes
    /// the upper bound, so any remaining number can be picked. Example: the pool holds 0..7 and
    /// Random.Range(0,8) returns 3, so SpinTextField[0] gets slot 3's name and the pool becomes
    /// {0,1,2,4,5,6,7}. The pool is emptied by the draw and refilled on the next call.
    /// </summary>
    public void GenerateRandomList()
    {
        // generate Length + 1 unique numbers
        for (int i = 0; i < Length + 1; i++)
        {
            uniqueNumbers.Add(i);
        }

        // randomly pick numbers
        for (int i = 0; i < Length + 1; i++)
        {
            int random = uniqueNumbers[Random.Range(0, uniqueNumbers.Count)];
            finishedList.Add(random);
            for (int j = 0; j < Crushnamefield.Length; j++)
            {
                SpinTextField[i].text = Crushnamefield[random].GetComponent<InputField>().text;
            }
            // remove each number from the list, so that we never pick it again
            uniqueNumbers.Remove(random);
        }
    }
}
