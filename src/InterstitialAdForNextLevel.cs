using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

public class InterstitialAdForNextLevel : MonoBehaviour
{
    InterstitialAd interstitial;
    public static InterstitialAdForNextLevel instance;

	public int adManagerTag;
    // Use this for initialization
    void Awake()
    {
        Debug.Log("Awake Call");
        MakeSingletone();
    }
    void MakeSingletone()
    {
        if (instance != null)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
            RequestInterstitial();
            DontDestroyOnLoad(this.gameObject);
        }

    }

    void RequestInterstitial()
    {
#if UNITY_ANDROID
		string adUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
#else
        string adUnitId = "unexpected_platform";
#endif

        // Create an interstitial.
        interstitial = new InterstitialAd(adUnitId);

        // Register for ad events.
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.OnAdOpening += HandleInterstitialOpened;
        interstitial.OnAdClosed += HandleInterstitialClosed;
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

        interstitial.LoadAd(createAdRequest());
    }
    private AdRequest createAdRequest()
    {

        return new AdRequest.Builder().Build();

    }
    public void ShowInterstitial(int tag)
    {
		adManagerTag = tag;


        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            interstitial.LoadAd(createAdRequest());
        }
    }
    public void HandleInterstitialLoaded(object sender, System.EventArgs args)
    {
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleInterstitialOpened(object sender, System.EventArgs args)
    {
    }

    void HandleInterstitialClosing(object sender, System.EventArgs args)
    {
    }

    public void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
        RequestInterstitial();

    }

    public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
    {
    }
}
