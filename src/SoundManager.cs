/*
 * Holds the scene's music and effect AudioSources and mutes or unmutes them from the
 * GameController preferences. Start applies both flags and, in the Select Menu scene, shows the
 * matching button sprites. The two Change methods flip a flag, refresh its sprite and reapply
 * muting. GameController.instance must already exist, since every path reads it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[DisallowMultipleComponent]
public class SoundManager : MonoBehaviour
{

    /// <summary>
    /// A later SoundManager neither replaces this reference nor destroys itself; the first one to
    /// wake keeps the slot.
    /// </summary>
    public static SoundManager instance;
     
    public AudioSource[] Bgmusic;
    public AudioSource[] Sounds;



    [SerializeField]
    private GameObject SoundButton;
    [SerializeField]
    private GameObject MusicButton;

    [SerializeField]
    private Sprite[] SoundSprites, MusicSprites;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private void Start()
    {
        if (SceneManager.GetActiveScene().name.Equals("Select Menu"))
        {
            // The stored 0/1 flag is used directly as the sprite index, so each sprite array needs
            // at least two entries: index 0 is shown while the flag is off and index 1 while it is
            // on.
            SoundButton.GetComponent<Image>().sprite = SoundSprites[GameController.instance.GetSound()];
            MusicButton.GetComponent<Image>().sprite = MusicSprites[GameController.instance.GetMusic()];
        }

        SoundPreference(Sounds);
        MusicPreference(Bgmusic);

    }

    private void MusicPreference(AudioSource[] _Music)
    {
        if (GameController.instance.GetMusic() == 1)
        {
            for (int i = 0; i < _Music.Length; i++)
            {
                _Music[i].mute = false;
            }
        }
        else
        {
            for (int i = 0; i < _Music.Length; i++)
            {
                _Music[i].mute = true;
            }
        }
    }

    private void SoundPreference(AudioSource[] _Sounds)
    {
        if (GameController.instance.GetSound() == 1)
        {
            for (int i = 0; i < _Sounds.Length; i++)
            {
                _Sounds[i].mute = false;
            }
        }
        else
        {
            for (int i = 0; i < _Sounds.Length; i++)
            {
                _Sounds[i].mute = true;
            }
        }
    }

    public void ChangeSoundSprite()
    {
        Sounds[0].Play();
        // Flips 0 to 1 and 1 to 0; any other stored value is left unchanged.
        if (GameController.instance.GetSound() == 0)
        {
            GameController.instance.SetSound(1);
        }
        else if (GameController.instance.GetSound() == 1)
        {
            GameController.instance.SetSound(0);
        }

        SoundButton.GetComponent<Image>().sprite = SoundSprites[GameController.instance.GetSound()];

        // Reapplying mute to every effect source makes the change take effect at once.
        SoundPreference(Sounds);
    }

    public void ChangeMusicSprite()
    {
        Sounds[0].Play();
        if (GameController.instance.GetMusic() == 0)
        {
            GameController.instance.SetMusic(1);
        }
        else if (GameController.instance.GetMusic() == 1)
        {
            GameController.instance.SetMusic(0);
        }

        MusicButton.GetComponent<Image>().sprite = MusicSprites[GameController.instance.GetMusic()];

        MusicPreference(Bgmusic);
    }
}
