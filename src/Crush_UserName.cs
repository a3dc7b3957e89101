/*
 * Handles the name step: next() replays the placeholder, heart and text animations when the field
 * is empty, and loads scene 1 when it has any text, even a single space.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Crush_UserName : MonoBehaviour
{
    [SerializeField]
    private InputField UrNameField;
    [SerializeField]
    private Animator placeholder1anim, inputheartimg1anim, inputheartimg2anim, UrNameFieldAnim;
    public void next()
    {
        if (UrNameField.text == string.Empty)
        {
            placeholder1anim.Play("placeholderidle");
            inputheartimg1anim.Play("inputheartidle");
            inputheartimg2anim.Play("inputheartidle");
            UrNameFieldAnim.Play("text");
        }
        else
        {
            SceneManager.LoadScene(1);
        }
    }
}
