using UnityEngine;

/// <summary>
/// Hands a text to the Android side, which copies it to the clipboard and shows it as a toast.
/// </summary>
public class ShowToast : MonoBehaviour
{
    public static ShowToast instance;

    void Awake()
    {
        instance = this;
    }

    public void ToAndroidClipBoard(string text)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.CallStatic("ToAndroidClipBoard", currentActivity, text);
    }
}
