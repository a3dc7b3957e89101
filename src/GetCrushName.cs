/*
 * Copies the Text of whichever wheel entry enters this object's trigger into four SpinWheel dialog
 * labels, and plays Sounds[8] when it collides with the spin handle.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetCrushName : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter2D(Collider2D target)
    {
        // Each trigger overwrites all four labels, so they show the entry that entered most
        // recently; the entry needs a Text component.
        SpinWheel.instance.badluckDialogCrushText.text = target.transform.GetComponent<Text>().text;


        SpinWheel.instance.DialogCrushText.text = target.transform.GetComponent<Text>().text;


        SpinWheel.instance.DialogCrushTextSecond.text = "let's check out how much crush you have on " + target.transform.GetComponent<Text>().text;


        SpinWheel.instance.PartnerText.text = target.transform.GetComponent<Text>().text;

    }

    void OnCollisionEnter2D(Collision2D coll) {
		
		if(coll.gameObject.tag == "SpinHendelCollide"){
			SoundManager.instance.Sounds[8].Play();
		}



	}


}
