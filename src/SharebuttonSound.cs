/*
 * Plays Sounds[11] when called, but only while the sound preference equals 1.
 */
using UnityEngine;

public class SharebuttonSound : MonoBehaviour {

    public void playsound()
    {
        if (GameController.instance.GetSound() == 1)
        {
            SoundManager.instance.Sounds[11].Play();
        }
    }
}
