using UnityEngine;
using System.Text.RegularExpressions;

public class texttospeech : MonoBehaviour
{

    // declare needed variables
    public AudioSource _audio;
    public UnityEngine.UI.InputField inputText;

    // initialize all needed info at the start of the game
    void Start()
    {
        _audio = gameObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    // the system to send a request online to convert a text to an audio (downloading the MP3 file)
    System.Collections.IEnumerator DownloadTheAudio()
    {
        Regex rgx = new Regex("\\s+");
        // Runs of whitespace collapse to single spaces before URL escaping, so "a\n\n b" becomes
        // "a b".
        string result = WWW.EscapeURL(rgx.Replace(inputText.text, " "));
        string url = "http://api.voicerss.org/?key=YOUR_VOICERSS_API_KEY&hl=en-us&src=" + result;
        WWW www = new WWW(url);
        yield return www;
        // The response is decoded as streamed MPEG audio. Each click starts its own download, and
        // the last one to finish sets the clip.
        _audio.clip = www.GetAudioClip(false, true, AudioType.MPEG);
        _audio.Play();
    }

    // the system to start the process of converting the " text " to a sound
    public void Buttonclick()
    {
        StartCoroutine(DownloadTheAudio());
    }
}
