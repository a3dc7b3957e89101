/*
 * Animates a result percentage on two fill bars and a text label, then reveals the retry, save and
 * share buttons. Start picks the random dip and final values and starts a delayed sound, but the
 * bar stays still until another script sets loadingprogress; BFFTest does this through instance at
 * the end of its result sequence. Each frame Update moves currentAmount by speed per second
 * through the phases. Once the final value is reached it starts showtext a single time. retry
 * plays a click sound and returns to scene 1, waiting first when the share screen has been
 * clicked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
/// Drives the result bar in three phases: it fills to 100, falls back to a random low value
/// dipAmount, then rises to the final score. The phase number is kept in abc.
/// </summary>
public class BFFResultPrograss : MonoBehaviour
{
    /// <summary>
    /// Assigned by the first component whose Start runs; later copies leave it pointing at the
    /// first. BFFTest reads it, so this Start must have run before that access.
    /// </summary>
    public static BFFResultPrograss instance;
    public Transform LoadingBar;

    public Transform outerLoadingBar;

    public Transform TextIndicator;

    /// <summary>
    /// Bar value in percent units; both fill amounts are this divided by 100, so 50 gives a
    /// half-filled bar.
    /// </summary>
    public float currentAmount;

    [SerializeField]
   private  float speed;
   private int dipAmount;
    private int maxAmount = 100;
    public int result;
    /// <summary>
    /// Only the values 1, 2 and 3 are handled; any other value leaves the bar untouched in Update.
    /// </summary>
    public int abc = 1;
    public Animator textindicatoranim;
    public bool loadingprogress;
    /// <summary>
    /// Stays 1 until showtext has been started, then becomes 2 so the coroutine is not started
    /// again.
    /// </summary>
    public int corotuineCount = 1;
    public bool msgdisplay;

    public Text textarea;
    public string fullText;

    public float charspeed = 0.1f;
    public float delay = 0.1f;

    public int emojiactive;

    private string currentText = string.Empty;
    public Button retrybtn;
    public Button sharebtn;
    public Button savebtn;
    void Start()
    {
        if(instance == null)
        {
            instance = this;
        }
        // dipAmount is a value from 20 to 54 and result is from 70 to 99, because Random.Range with
        // ints excludes the upper bound. So the third phase always climbs upward from dipAmount.
        dipAmount = Random.Range(20,55);
        result = Random.Range(70,100);

        StartCoroutine(soundplay());
    }
   /// <summary>
   /// Waits 2 s for the name test, or 3.8 s for the picture or thumb test, then plays Sounds[3] if
   /// sound is on. The two music checks together leave Bgmusic[1] muted only when both music and
   /// sound are 1. If no mode flag is set, nothing happens.
   /// </summary>
   IEnumerator soundplay()
    {
        if (MenuController.instance.isname)
        {
            yield return new WaitForSeconds(2.0f);
            if (GameController.instance.GetSound() == 1)
            {
                SoundManager.instance.Sounds[3].Play();
            }
            if (GameController.instance.GetMusic() == 1)
            {
                SoundManager.instance.Bgmusic[1].mute = true;
            }
            if (GameController.instance.GetMusic() == 1 && GameController.instance.GetSound() == 0)
            {
                SoundManager.instance.Bgmusic[1].mute = false;

            }
        }
        else if(MenuController.instance.ispicture || MenuController.instance.isthumb)
        {
            yield return new WaitForSeconds(3.8f);
            if (GameController.instance.GetSound() == 1)
            {
                SoundManager.instance.Sounds[3].Play();
            }
            if (GameController.instance.GetMusic() == 1)
            {
                SoundManager.instance.Bgmusic[1].mute = true;
            }
            if (GameController.instance.GetMusic() == 1 && GameController.instance.GetSound() == 0)
            {
                SoundManager.instance.Bgmusic[1].mute = false;

            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Escape returns to scene 1 in any phase, even while the bar is still moving.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene(1);
        }

        if (loadingprogress)
        {
            if (abc == 1)
            {
                if (currentAmount < maxAmount)
                {
                    // A frame can overshoot, e.g. 99 + 50 × 0.05 = 101.5; the next frame then
                    // takes the else branch, and the label shows exactly 100%.
                    currentAmount += speed * Time.deltaTime;
                    TextIndicator.GetComponent<Text>().text = ((int)currentAmount) + "%";
                }
                else
                {
                    Debug.Log("helo " + result);
                    TextIndicator.GetComponent<Text>().text = maxAmount + "%";
                    abc = 2;
                }
                LoadingBar.GetComponent<Image>().fillAmount = currentAmount / 100;
                // The outer bar is written only in this phase, so it keeps its full fill while the
                // inner bar dips and rises.
                outerLoadingBar.GetComponent<Image>().fillAmount = currentAmount / 100;
            }

            else if (abc == 2)
            {
                if (currentAmount > dipAmount)
                {
                    // May stop slightly below dipAmount, e.g. at 19.6 when dipAmount is 20; the
                    // label shows dipAmount, but the fill keeps the actual value.
                    currentAmount -= speed * Time.deltaTime;
                    TextIndicator.GetComponent<Text>().text = ((int)currentAmount) + "%";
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

                if (currentAmount < result)
                {
                    currentAmount += speed * Time.deltaTime;
                    TextIndicator.GetComponent<Text>().text = ((int)currentAmount) + "%";
                   
                }
                else
                {

                    // This branch runs on every frame once the score is reached; corotuineCount
                    // makes showtext start only once.
                    TextIndicator.GetComponent<Text>().text = result + "%";
                    // Called on every frame that reaches this branch, not only on the first one.
                    textindicatoranim.Play("popup");
                    if (corotuineCount == 1)
                    {
                        StartCoroutine(showtext());
                        corotuineCount = 2;
                    }
                }
                LoadingBar.GetComponent<Image>().fillAmount = currentAmount / 100;
            }


        }

    }
    /// <summary>
    /// Activates the buttons 0.7 s, 0.9 s and 1.1 s after it starts.
    /// </summary>
    IEnumerator showtext()
    {
        yield return new WaitForSeconds(0.7f);
        retrybtn.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        savebtn.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        sharebtn.gameObject.SetActive(true);

    }

    public void retry()
    {
        if (GameController.instance.GetSound() == 1)
        {
            SoundManager.instance.Sounds[2].Play();
        }

        // A ClickCount of 0 reloads scene 1 at once. Otherwise it plays the share icon's return
        // animation, resets ClickCount and reloads after 1.2 s so the animation can be seen.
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
