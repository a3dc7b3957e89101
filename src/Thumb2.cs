/*
 * Partner-side counterpart of Thumb: holding the partner thumb for 5.71 s picks a random sprite
 * from partnerthumbs, tints it green, copies it to the result image and vibrates. xyzimg showing
 * partnerthumbs[activepartnerthumb] is the scan-done state, read here and by Thumb.test() through
 * instance. Sound 12 accompanies the scan and sound 10 the hint message. Unlike Thumb, the
 * coroutine starts only while the scan is not done, and the default long-press threshold is 1 s.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;

public class Thumb2 : MonoBehaviour
{
    public static Thumb2 instance;


    public Button partnerthumbbtn;
    public Sprite[] partnerthumbs;
    /// <summary>
    /// Read together with xyzimg.sprite by Thumb.test() to tell whether the partner scan is done.
    /// </summary>
    public int activepartnerthumb = 0;

    public Text msgtext;

    bool isPointerDown;
    bool ispointerup;
    bool longPressTriggered;
    float timePressStarted;
    public Animator partnerthumbanim;
    public Animator msganim;

    Coroutine lastCroutine;

    public GameObject thumbligthsecond;

    public Image xyzimg;

    public Image resultpartnerthumbimg;

    public float durationThreshold = 1.0f;

    public UnityEvent onLongPress = new UnityEvent();
    // Use this for initialization
    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        // Once the scan is done, this keeps the thumb on idle and pauses sound 12 on every frame.
        if (xyzimg.sprite == partnerthumbs[activepartnerthumb])
        {
            partnerthumbanim.Play("idle");
            if (GameController.instance.GetSound() == 1)
            {
                SoundManager.instance.Sounds[12].Pause();
            }


        }

        if (isPointerDown && !longPressTriggered && Time.time - timePressStarted > this.durationThreshold)
        {
            longPressTriggered = true;
            this.onLongPress.Invoke();
        }

    }




    
    public void OnPointerDown(BaseEventData eventData)
    {
        timePressStarted = Time.time;
        isPointerDown = true;
        longPressTriggered = false;
        msgtext.gameObject.SetActive(false);
        thumbligthsecond.SetActive(true);
        ispointerup = false;

        // The animation, the sound and the 5.71 s coroutine all start only before the scan is
        // done.
        if (xyzimg.sprite != partnerthumbs[activepartnerthumb])
        {
            partnerthumbanim.Play("ThumbOne");
            if (GameController.instance.GetSound() == 1)
            {
                SoundManager.instance.Sounds[12].Play();
            }
            lastCroutine=StartCoroutine(ShowCurrentClipLength());
        }
    }

    public void OnPointerUp(BaseEventData eventData)
    {
        isPointerDown = false;
        SoundManager.instance.Sounds[12].Pause();
        // Cancels a pending scan when the finger lifts before 5.71 s.
        StopCoroutine(lastCroutine);
        msgtext.gameObject.SetActive(false);
        thumbligthsecond.SetActive(false);
        // The idle reset and ispointerup apply only while the current state's clip lasts at least
        // 5.71 s.
        if (partnerthumbanim.GetCurrentAnimatorStateInfo(0).length >= 5.71f)
        {
            if (GameController.instance.GetSound() == 1)
            {
                SoundManager.instance.Sounds[12].Pause();
            }

            partnerthumbanim.Play("idle");
            ispointerup = true;

        }
        if (xyzimg.sprite != partnerthumbs[activepartnerthumb])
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
    /// Leaving the button hides the light and the message; the coroutine is stopped only inside the
    /// clip-length check.
    /// </summary>
    public void OnPointerExit(BaseEventData eventData)
    {
        thumbligthsecond.SetActive(false);
        msgtext.gameObject.SetActive(false);
        if (partnerthumbanim.GetCurrentAnimatorStateInfo(0).length >= 5.71f)
        {
            partnerthumbanim.Play("idle");
            if (GameController.instance.GetSound() == 1)
            {
                SoundManager.instance.Sounds[12].Pause();
            }


            StopCoroutine(lastCroutine);
        }
        if (xyzimg.sprite != partnerthumbs[activepartnerthumb])
        {

            msgtext.gameObject.SetActive(true);
            msganim.Play("text");
            if (GameController.instance.GetSound() == 1)
            {
                SoundManager.instance.Sounds[10].Play();
            }
        }


    }

    IEnumerator ShowCurrentClipLength()
    {
        yield return new WaitForSeconds(5.71f);
        // Example: hold from t = 0; at t = 5.71 s an unreleased press with no finished scan picks
        // an index from 0 to partnerthumbs.Length - 1.
        if (!ispointerup && xyzimg.sprite != partnerthumbs[activepartnerthumb])
        {
            xyzimg.GetComponent<Image>().color = new Color(255, 255, 255, 255);
            activepartnerthumb = Random.Range(0, partnerthumbs.Length);
            xyzimg.sprite = partnerthumbs[activepartnerthumb];
            xyzimg.color = Color.green;
            resultpartnerthumbimg.sprite = xyzimg.sprite;
            resultpartnerthumbimg.color = Color.green;
            Handheld.Vibrate();
        }
    }
   
   
    
   
    
}
