/*
 * Runs the result screen's share menu: a toggle that animates the share icon open and closed, and
 * four capture routines. Each capture hides the save, share and retry buttons, writes a screenshot
 * to ShareImage.png in persistent storage, passes the file to a static Java share method on the
 * Unity activity, then restores the buttons. The three app-specific routines differ only in the
 * package name and label passed to shareImage, while the general one calls generalShare with just
 * the path and activity. Every capture entry point also closes the icon menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShareScreenShort : MonoBehaviour
{


    /// <summary>
    /// Set only by the first instance's Start; a later instance leaves it pointing at the first.
    /// </summary>
    public static ShareScreenShort instance;

    public Button savebtn;
    public Button sharebtn;
    public Button retrybtn;
    private bool isProcessing = false;
    private string path = string.Empty;

    private string mensaje;



    public Animator ShareIconAnim;
    /// <summary>
    /// Open/closed state of the share icon menu, 0 closed and 1 open; it is hidden from the
    /// Inspector but public, so other scripts can read or reset it.
    /// </summary>
    [HideInInspector]
    public int ClickCount;

    // Use this for initialization
    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void Share()
    {
        // This click plays on both branches, so opening the menu plays Sounds[2] and then
        // Sounds[11], and closing it plays Sounds[2] twice.
        if (GameController.instance.GetSound() == 1)
        {
            SoundManager.instance.Sounds[2].Play();
        }

        if (ClickCount == 0)
        {
            if (GameController.instance.GetSound() == 1)
            {
                SoundManager.instance.Sounds[11].Play();
            }

            // Disabling the button for the 1.2 s of waitforEnablebuttton stops further taps from
            // toggling again until the icon animation has had time to run.
            sharebtn.interactable = false;
            StartCoroutine(waitforEnablebuttton());
            ShareIconAnim.Play("shareicon");
            ClickCount = 1;
        }
        else
        {
            if (GameController.instance.GetSound() == 1)
            {
                SoundManager.instance.Sounds[2].Play();
            }

            sharebtn.interactable = false;
            StartCoroutine(waitforEnablebuttton());
            ShareIconAnim.Play("shareiconRetun");
            ClickCount = 0;
        }
    }

    IEnumerator waitforEnablebuttton()
    {
        yield return new WaitForSeconds(1.2f);

        sharebtn.interactable = true;

    }

    public void OtherShareSS()
    {

        if (GameController.instance.GetSound() == 1)
        {
            SoundManager.instance.Sounds[2].Play();
        }
        
        // Resetting the state and playing the return animation closes the icon menu, so after the
        // capture the share button starts from closed.
        ClickCount = 0;
        ShareIconAnim.Play("shareiconRetun");

        // The buttons stay inactive until the coroutine ends about 1.4 s later, which also
        // prevents repeat taps during the capture.
        savebtn.gameObject.SetActive(false);
        sharebtn.gameObject.SetActive(false);
        retrybtn.gameObject.SetActive(false);
        StartCoroutine(WaitForOtherSharebnt());

    }

    IEnumerator WaitForOtherSharebnt()
    {



        // The 1.3 s wait lets the closing animation and the hidden buttons render before the
        // capture, which reads the screen once the frame is drawn.
        yield return new WaitForSeconds(1.3f);
        yield return new WaitForEndOfFrame();
        // Create a texture the size of the screen, RGB24 format
        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        // Reading the full Screen rect into (0, 0) fills the texture exactly; RGB24 drops alpha,
        // and Apply uploads the pixels and rebuilds the mipmaps the texture was created with.
        screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenTexture.Apply();

        byte[] dataToSave = screenTexture.EncodeToPNG();
        // Only the PNG bytes are needed from here on, so the texture is destroyed straight after
        // encoding.
        Destroy(screenTexture);

        string destination = System.IO.Path.Combine(Application.persistentDataPath, "ShareImage.png");
        // Every capture writes to the same file name, so each share replaces the previous image.
        System.IO.File.WriteAllBytes(destination, dataToSave);

        // In the editor the image is still written, but no share is attempted because there is no
        // Android activity to call.
        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = intentClass.GetStatic<AndroidJavaObject>("currentActivity");

            // The Java method receives the file path first and then the activity.
            currentActivity.CallStatic("generalShare", new object[2] { destination, currentActivity });
        }


        yield return new WaitForSeconds(0.1f);
        savebtn.gameObject.SetActive(true);
        sharebtn.gameObject.SetActive(true);
        retrybtn.gameObject.SetActive(true);

    }

    public void WhatsappShareSS()
    {
        if (GameController.instance.GetSound() == 1)
        {
            SoundManager.instance.Sounds[2].Play();
        }
        
        ClickCount = 0;
        ShareIconAnim.Play("shareiconRetun");
       
        savebtn.gameObject.SetActive(false);
        sharebtn.gameObject.SetActive(false);
        retrybtn.gameObject.SetActive(false);
        StartCoroutine(WaitForWhatsappSharebnt());

    }

    IEnumerator WaitForWhatsappSharebnt()
    {


        yield return new WaitForSeconds(1.3f);
        yield return new WaitForEndOfFrame();

        // Create a texture the size of the screen, RGB24 format
        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenTexture.Apply();

        byte[] dataToSave = screenTexture.EncodeToPNG();
        Destroy(screenTexture);

        string destination = System.IO.Path.Combine(Application.persistentDataPath, "ShareImage.png");
        System.IO.File.WriteAllBytes(destination, dataToSave);

        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = intentClass.GetStatic<AndroidJavaObject>("currentActivity");

            // The arguments are the target package name, a display label, the file path and the
            // activity, in that order.
            currentActivity.CallStatic("shareImage", new object[4] { "com.whatsapp", "Whatsapp", destination, currentActivity });
        }

        yield return new WaitForSeconds(0.1f);
        savebtn.gameObject.SetActive(true);
        sharebtn.gameObject.SetActive(true);
        retrybtn.gameObject.SetActive(true);

    }

    public void FacebookShareSS()
    {
        if (GameController.instance.GetSound() == 1)
        {
            SoundManager.instance.Sounds[2].Play();
        }
        ClickCount = 0;
        ShareIconAnim.Play("shareiconRetun");
      
        savebtn.gameObject.SetActive(false);
        sharebtn.gameObject.SetActive(false);
        retrybtn.gameObject.SetActive(false);
       StartCoroutine(WaitForBFSharebnt());

    }

    IEnumerator WaitForBFSharebnt()
    {



        yield return new WaitForSeconds(1.3f);
        yield return new WaitForEndOfFrame();

        // Create a texture the size of the screen, RGB24 format
        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenTexture.Apply();

        byte[] dataToSave = screenTexture.EncodeToPNG();
        Destroy(screenTexture);

        string destination = System.IO.Path.Combine(Application.persistentDataPath, "ShareImage.png");
        System.IO.File.WriteAllBytes(destination, dataToSave);

        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = intentClass.GetStatic<AndroidJavaObject>("currentActivity");

            // Same call as the other app-specific routines, with only the package name and label
            // changed.
            currentActivity.CallStatic("shareImage", new object[4] { "com.facebook.katana", "Facebook", destination, currentActivity });
        }

        yield return new WaitForSeconds(0.1f);
        savebtn.gameObject.SetActive(true);
        sharebtn.gameObject.SetActive(true);
        retrybtn.gameObject.SetActive(true);

    }

    public void InstaShareSS()
    {
        if (GameController.instance.GetSound() == 1)
        {
            SoundManager.instance.Sounds[2].Play();
        }
        ClickCount = 0;
        ShareIconAnim.Play("shareiconRetun");

        savebtn.gameObject.SetActive(false);
        sharebtn.gameObject.SetActive(false);
        retrybtn.gameObject.SetActive(false);
        StartCoroutine(WaitForInstaSharebnt());

    }

    IEnumerator WaitForInstaSharebnt()
    {



        yield return new WaitForSeconds(1.3f);
        yield return new WaitForEndOfFrame();

        // Create a texture the size of the screen, RGB24 format
        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenTexture.Apply();

        byte[] dataToSave = screenTexture.EncodeToPNG();
        Destroy(screenTexture);

        string destination = System.IO.Path.Combine(Application.persistentDataPath, "ShareImage.png");
        System.IO.File.WriteAllBytes(destination, dataToSave);

        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = intentClass.GetStatic<AndroidJavaObject>("currentActivity");

            // Same call again, differing only in the package name and label.
            currentActivity.CallStatic("shareImage", new object[4] { "com.instagram.android", "Instagram", destination, currentActivity });
        }

        yield return new WaitForSeconds(0.1f);
        savebtn.gameObject.SetActive(true);
        sharebtn.gameObject.SetActive(true);
        retrybtn.gameObject.SetActive(true);

    }


}
