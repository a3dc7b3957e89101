/*
 * Plays a timed splash: the love animation on the next frame, the calculator object 1.5 s later,
 * colour changes and the heart 1 s after that, then loads the "Select Menu" scene after 4 more
 * seconds, about 6.5 s in all.
 */
using UnityEngine;
using System.Collections;

public class splash : MonoBehaviour 
{
    public Animator love;
    public Animator calculator;
    public Animator heart;

    public GameObject loveobject;
    public GameObject calculatorobject;
    public GameObject heartobject;


    // Use this for initialization
    void Start()
    {
       StartCoroutine(waitforplay());
    }
    IEnumerator waitforplay()
    {
        yield return new WaitForSeconds(0f);
        love.Play("LoveSplashscreen");

        yield return new WaitForSeconds(1.5f);
        calculatorobject.SetActive(true);
        yield return new WaitForSeconds(1f);
        love.Play("lovecolorchange");
        calculator.Play("calculatortextcolorchange");
        heartobject.SetActive(true);
        yield return new WaitForSeconds(4f);
        Application.LoadLevel("Select Menu");
    }
   
   
}
