/*
 * Runs the category-selection screen. Start shows the banner, registers the instance and staggers
 * three string-and-ball intro animations. Each category button opens the panel, copies its label
 * into imagetext and sets the mode flag that Menu reads later. It also schedules an interstitial
 * at 1.6 s and starts ropeanimconti, which loads NameLevel after 1.7 s. Back closes the panel and
 * undoes the choice, or leaves for scene 1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuController : MonoBehaviour
{
	public bool ispicture;
	public bool isthumb;
	public bool isname;
	public static MenuController instance;
	public Button namebutton,picturebutton,thumbbutton;
	public Text imagetext,nametext,picturetext,thumbtext;
	private Coroutine lastroutine,lastroutine2;
	public Image loadsceneimage;
	public GameObject categorypanel,hearttouchparticle;
	public Animator thumbanim,nameanim,photoanim,thumbbtnanim,photobtnanim,namebtnanim,ropeanim,ropebtnanim;
	/// <summary>
	/// ropeanimconti clears this flag once the load begins, and Back is ignored from then on.
	/// </summary>
	public bool goback = true;

	// Use this for initialization
	void Start()
	{
		BannerAdScript.instance.ShowBanner();
		// Unlike the other screens, Start overwrites instance unconditionally, so the latest
		// MenuController wins.
		instance = this;
		StartCoroutine(waitforanimpaly());
	}

	// Update is called once per frame
	void Update()
	{

		
		if (Input.GetKeyDown(KeyCode.Escape) && goback == true)
		{
			
			if (categorypanel.activeSelf == true)
			{
				categorypanel.SetActive(false);
				// Cancels the pending NameLevel load and ad if Back is pressed within 1.7 s, and
				// clears the chosen flag, such as isname.
				StopCoroutine(lastroutine);
				CancelInvoke("LoadAds");
				isname = ispicture = isthumb = false;
			}
			else
			{
				SceneManager.LoadScene(1);
			}
		}
		// Hearts spawn on any new single touch, even while the category panel is open.
		if(Input.touchCount == 1){
			Touch myTouch = Input.GetTouch(0);
			Vector2 touchPos = Camera.main.ScreenToWorldPoint(myTouch.position);
			if(myTouch.phase == TouchPhase.Began){
				Instantiate(hearttouchparticle, touchPos, Quaternion.identity);		

			}
		}
	}
    
	public void nameclick()
	{
        SoundManager.instance.Sounds[0].Play();
		categorypanel.SetActive(true);
		imagetext.text = nametext.text;
		lastroutine =  StartCoroutine(ropeanimconti());
		isname = true;
		loadsceneimage.gameObject.SetActive(true);
		// The ad is due 0.1 s before ropeanimconti starts the scene load.
		Invoke("LoadAds",1.6f);
	
	}

	public void LoadAds()
	{
		
		InterstitialAdForPlay.instance.ShowInterstitial(0);
	}

	IEnumerator ropeanimconti()
	{
		yield return new WaitForSeconds(1.7f);
		ropeanim.Play("stringpullconti");
		ropebtnanim.Play("btntield");
		goback = false;
		// All three categories load the same NameLevel scene. Only the flag set in the click
		// handler tells them apart there.
		Application.LoadLevelAsync("NameLevel");
	}

	public void pictureclick()
	{
        SoundManager.instance.Sounds[0].Play();
		categorypanel.SetActive(true);
		imagetext.text = picturetext.text;
		lastroutine =  StartCoroutine(ropeanimconti());
		ispicture = true;
		loadsceneimage.gameObject.SetActive(true);
		Invoke("LoadAds",1.6f);
		}

	public void thumbclick()
	{
        SoundManager.instance.Sounds[0].Play();
		categorypanel.SetActive(true);
		imagetext.text = thumbtext.text;
		lastroutine = StartCoroutine(ropeanimconti());
		isthumb = true;
		loadsceneimage.gameObject.SetActive(true);
		Invoke("LoadAds",1.6f);

		}
	
	/// <summary>
	/// The strings start 1.2 s apart (thumb, photo, name), and each ball follows 6.3 s after its
	/// string, at 6.3, 7.5 and 8.7 s.
	/// </summary>
	IEnumerator waitforanimpaly(){
		yield return new WaitForSeconds(0);
		thumbanim.Play("photostring");
		StartCoroutine(ballplay());
		yield return new WaitForSeconds(1.2f);
		photoanim.Play("photostring");
		StartCoroutine(secondballplay());
		yield return new WaitForSeconds(1.2f);
		nameanim.Play("photostring");
		StartCoroutine(thirdballplay());
	}
	
	IEnumerator ballplay(){
		yield return new WaitForSeconds(6.3f);
		thumbanim.Play("pictureconti");
		thumbbtnanim.Play("picturebutton");
	}
	
	IEnumerator secondballplay(){
		yield return new WaitForSeconds(6.3f);
		photoanim.Play("pictureconti");
		photobtnanim.Play("picturebutton");
	}
	
	IEnumerator thirdballplay(){
		yield return new WaitForSeconds(6.3f);
		nameanim.Play("pictureconti");
		namebtnanim.Play("picturebutton");
	}
	
}
