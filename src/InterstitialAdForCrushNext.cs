using UnityEngine;

using GoogleMobileAds.Api;
/// <summary>
/// Keeps one interstitial across scenes. Showing it when no ad is loaded only requests a new one,
/// so that tap shows nothing.
/// </summary>
public class InterstitialAdForCrushNext : MonoBehaviour
{
    private InterstitialAd interstitial;
    public static InterstitialAdForCrushNext instance;
    public int adMangerTag;

    private void Awake()
    {
        MakeSingletone();
    }
    private void MakeSingletone()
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
    private void RequestInterstitial()
    {
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

        // Initialize an InterstitialAd.
        interstitial = new InterstitialAd(adUnitId);

        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded += HandleInterstitialLoaded;

        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;

        // Called when an ad is shown.
        interstitial.OnAdOpening += HandleInterstitialOpened;

        // Called when the ad is closed.

        interstitial.OnAdClosed += HandleInterstitialClosed;

        // Called when the ad click caused the user to leave the application.
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

        // Load an interstitial ad.
        interstitial.LoadAd(createAdRequest());
    }
    private AdRequest createAdRequest()
    {
        return new AdRequest.Builder().Build();
    }
    public void ShowInterstitial(int tag)
    {
        adMangerTag = tag;
        // Callers go on without waiting, because no ad appears when none is loaded yet.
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
    /// <summary>
    /// Requests the next ad as soon as one closes, so the following call has one ready. A shown ad
    /// is used once, so the next one is a new InterstitialAd.
    /// </summary>
    public void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
        RequestInterstitial();
    }
    public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
    {

    }
}
