/*
 * Runs a prize wheel: a spin, started by the button or the Space key, picks a random prize slot
 * and a number of full turns, then a coroutine rotates the transform along a randomly chosen
 * animation curve. The shared spinning flag blocks new spins and switches the button label; it
 * stays true until the result dialog opens 1.5 s after the wheel stops. The dialog branches on
 * DialogCrushText: the string "Badluck", which Start writes into empty CrushGeneration name
 * fields, opens the bad-luck panel, while any other text opens the agree panel and later requests
 * an interstitial ad. Accepting copies the names into the result panel and plays a timed reveal.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class SpinWheel : MonoBehaviour
{
    /// <summary>
    /// Assigned unconditionally in Start, so the most recently started wheel is the one other code
    /// reaches.
    /// </summary>
    public static SpinWheel instance;

    /// <summary>
    /// Only the count is read here: it sets the number of slots and so the angle per slot.
    /// </summary>
    public List<int> prize;
    /// <summary>
    /// One curve is picked at random for each spin to shape how the rotation eases over time.
    /// </summary>
    public List<AnimationCurve> animationCurves;

    public Animator SpinButtonAnim;
    public Animator SpinTextButtonAnim;
    public Animator DialogPanal;
    public Animator BadluckDialogPanal;
    public Animator ResultYourTextAnim;
    public Animator hascrushonAnim;
    public Animator ResultcrushTextAnim;
    [HideInInspector]
    public bool spinning;
    float anglePerItem;
    int randomTime;
    int itemNumber;

    public Text SpinButtonText;
    public Text YourText;
    public Text PartnerText;

    public Text DialogYourText;

    public Text DialogCrushText;
    public Text DialogCrushTextSecond;

    public Text badluckDialogYourText;

    public Text badluckDialogCrushText;

    public Text CurshResultYourname;
    public Text CurshResultCrushname;

    public GameObject Arrow;

    public GameObject AgreeMsgPanle;
    public GameObject BadluckMsgPanle;
    public GameObject spinResultPanle;
    public GameObject WinParticle;
    // Use this for initialization
    void Start()
    {
        instance = this;
        spinning = false;
        // Degrees per slot, computed with integer division before being stored in the float; eight
        // prizes give 45.
        anglePerItem = 360 / prize.Count;
        YourText.text = CrushGeneration.instance.Yourname.text;
        // Empty name fields become "Badluck", so a slot without a name leads to the bad-luck
        // dialog.
        for (int i = 0; i < CrushGeneration.instance.Length + 1; i++)
        {
            if (CrushGeneration.instance.SpinTextField[i].text == string.Empty)
            {
                Debug.Log(CrushGeneration.instance.SpinTextField[i].text);
                CrushGeneration.instance.SpinTextField[i].text = "Badluck";
            }

        }
    }

    void Update()
    {
        // Runs every frame: the label shows "spinning" during a spin and the player's name from
        // CrushGeneration otherwise.
        if (spinning)
        {
            SpinButtonText.text = "spinning";
            SpinTextButtonAnim.Play("SpininngButtonText");


        }
        else
        {

            SpinButtonText.text = CrushGeneration.instance.Yourname.text;
            SpinTextButtonAnim.Play("SpinButtonTextIdel");
        }
        // Space starts a spin the same way Spin() does but without the click sound; the spinning
        // check stops coroutines from overlapping.
        if (Input.GetKeyDown(KeyCode.Space) && !spinning)
        {
            SpinButtonAnim.Play("SpinButtonIdel");
            Arrow.GetComponent<BoxCollider2D>().isTrigger = false;
            // Integer Random.Range excludes the upper bound, so this gives 3 or 4 full turns.
            randomTime = Random.Range(3, 5);
            Debug.Log("random time.. :" + randomTime);
            itemNumber = Random.Range(0, prize.Count);
            // Example: 4 turns, slot 2 and 45 degrees per slot give 1440 + 90 = 1530 degrees over
            // 5 * 4 = 20 seconds.
            var maxAngle = 360 * randomTime + (itemNumber * anglePerItem);
            StartCoroutine(SpinTheWheel(5 * randomTime, maxAngle));


        }
    }
    //Starts the rotation
    IEnumerator SpinTheWheel(float time, float maxAngle)
    {
        spinning = true;
        float timer = 0;

        float startAngle = transform.eulerAngles.z;
        // Turns the target into an offset below the start angle, so z decreases during the spin;
        // from a start of 0, a target of 1530 ends at -1530.
        maxAngle = startAngle - maxAngle;
        int animationCurveNumber = Random.Range(0, animationCurves.Count);
        while (timer < time)
        {
            // The offset is scaled by the chosen curve's value at the elapsed fraction of the
            // duration, then added back to the start angle.
            float angle = maxAngle * animationCurves[animationCurveNumber].Evaluate(timer / time);
            transform.eulerAngles = new Vector3(0.0f, 0.0f, angle + startAngle);
            timer += Time.deltaTime;
            yield return 0;
        }

        // Snaps to the exact end angle, because the last loop frame is evaluated with timer still
        // below time.
        transform.eulerAngles = new Vector3(0.0f, 0.0f, maxAngle + startAngle);

        SoundManager.instance.Sounds[13].Play();
        WinParticle.SetActive(true);
        SpinButtonAnim.Play("SpinButton");
        // The arrow's collider stays solid during the spin and turns back into a trigger only once
        // the wheel has stopped.
        Arrow.GetComponent<BoxCollider2D>().isTrigger = true;

        DialogYourText.text = CrushGeneration.instance.Yourname.text;
        badluckDialogYourText.text = CrushGeneration.instance.Yourname.text;

        // spinning remains true until this coroutine resets it, so no new spin can start while the
        // result is pending.
        StartCoroutine(WaitToForActivedialogue());





    }
    public void Spin()
    {
        // The click sound plays even when a spin is already running.
        SoundManager.instance.Sounds[0].Play();
        if (!spinning)
        {
            Arrow.GetComponent<BoxCollider2D>().isTrigger = false;
            SpinButtonAnim.Play("SpinButtonIdel");
            randomTime = Random.Range(3, 5);
            itemNumber = Random.Range(0, prize.Count);
            var maxAngle = 360 * randomTime + (itemNumber * anglePerItem);
            StartCoroutine(SpinTheWheel(5 * randomTime, maxAngle));
        }

    }

    IEnumerator WaitToForActivedialogue()
    {
        yield return new WaitForSeconds(1.5f);
        // The bad-luck branch is chosen by an exact string match with the text Start writes.
        if (DialogCrushText.text == "Badluck")
        {
            spinning = false;
            SoundManager.instance.Sounds[14].Play();
            BadluckMsgPanle.SetActive(true);
            BadluckDialogPanal.Play("Open");
        }
        else
        {
            spinning = false;

            SoundManager.instance.Sounds[12].Play();
            AgreeMsgPanle.SetActive(true);
            DialogPanal.Play("Open");

            // The interstitial request waits 1.2 s so the dialog's open animation starts first.
            yield return new WaitForSeconds(1.2f);
            InterstitialAdForLoveCrush.instance.ShowInterstitial(0);
        }

    }



    /// <summary>
    /// Reveals the result panel step by step over about 3.8 s, then sets
    /// CrushresultProgress.instance.loadingprogress to true.
    /// </summary>
    IEnumerator WaitForResulanim()
    {
        yield return new WaitForSeconds(0.3f);
        spinResultPanle.SetActive(true);
        // Music index 2 is muted and index 3 is played only when the music setting is 1.
        if (GameController.instance.GetMusic() == 1)
        {
            SoundManager.instance.Bgmusic[2].mute = true;
        }
        if (GameController.instance.GetMusic() == 1)
        {
            SoundManager.instance.Bgmusic[3].Play();
        }
        yield return new WaitForSeconds(0.5f);
        ResultYourTextAnim.Play("YourText");
        yield return new WaitForSeconds(0.5f);

        if (GameController.instance.GetSound() == 1)
        {
            SoundManager.instance.Sounds[11].Play();
        }


        yield return new WaitForSeconds(0.5f);

        hascrushonAnim.Play("hasonanim");

        yield return new WaitForSeconds(0.5f);
        ResultcrushTextAnim.Play("crushtext");

        yield return new WaitForSeconds(0.5f);
        if (GameController.instance.GetSound() == 1)
        {
            SoundManager.instance.Sounds[11].Play();
        }

        yield return new WaitForSeconds(1f);
        CrushresultProgress.instance.loadingprogress = true;

    }


    public void AgreeMSgYes()
    {
        SoundManager.instance.Sounds[0].Play();

        DialogPanal.Play("Close");
        // The names are copied before the reveal starts, so the panel shows them from its first
        // frame.
        CurshResultYourname.text = CrushGeneration.instance.Yourname.text;
        CurshResultCrushname.text = DialogCrushText.text;
        StartCoroutine(WaitForResulanim());

    }

    public void AgreeMSgNo()
    {
        SoundManager.instance.Sounds[0].Play();
        DialogPanal.Play("Close");
        // Closes both dialogs, whichever one was opened, and hides the win particles left from the
        // last spin.
        BadluckDialogPanal.Play("Close");
        WinParticle.SetActive(false);
    }

   
}
