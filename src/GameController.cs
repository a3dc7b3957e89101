/*
 * Keeps a single GameController alive across scene loads and wraps the PlayerPrefs keys for music,
 * sound and a user name. Awake first enforces the single instance and then seeds defaults on a
 * first run. Other scripts read GetSound and GetMusic as 0/1 on-off flags.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class GameController : MonoBehaviour
{

    /// <summary>
    /// Set by the first controller to wake; later copies destroy themselves and leave it unchanged.
    /// </summary>
    public static GameController instance;

    private const string SOUND = "Sound";
    private const string MUSIC = "Music";
    private const string UserName = "User Name";

    private void Awake()
    {
        MakeSingleton();
        IsTheGameStartedForTheFirstTime();
    }

    void MakeSingleton()
    {
        // A second controller that arrives with a newly loaded scene is destroyed, so only the
        // first one, kept alive by DontDestroyOnLoad, remains.
        if (instance != null)
        { 
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    public void IsTheGameStartedForTheFirstTime()
    {
        // While the marker key is absent, all stored preferences are wiped, and music and sound
        // are both switched on (1).
        if (!PlayerPrefs.HasKey("MyGame2"))
        {
            Debug.Log("Init settings");
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt(MUSIC, 1);
            PlayerPrefs.SetInt(SOUND, 1);
            PlayerPrefs.SetInt("MyGame2", 0);
            PlayerPrefs.SetString(UserName, string.Empty);
        }
    }

    public void SetMusic(int music)
    {
        PlayerPrefs.SetInt(MUSIC, music);
    }

    public int GetMusic()
    {
        // A missing key reads as 0, which callers treat as off.
        return PlayerPrefs.GetInt(MUSIC);
    }

    public void SetSound(int sound)
    {
        PlayerPrefs.SetInt(SOUND, sound);
    }
    
    public int GetSound()
    {
        return PlayerPrefs.GetInt(SOUND);
    }

    public void SetUsername(string name)
    {
        PlayerPrefs.SetString(UserName, name);
    }
    
    public string GetUsername()
    {
        return PlayerPrefs.GetString(UserName);
    }
}
