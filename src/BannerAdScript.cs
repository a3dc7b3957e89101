/*
 * Keeps one banner ad alive across scene loads. The first copy to wake requests a 320x50 banner
 * anchored at the bottom and stays in place. Any later copy tells that first copy to show its
 * banner and then destroys itself. Other scripts reach it through the static instance to hide or
 * show the banner. When the banner loads, it is hidden if the active scene is named "Select Menu"
 * and shown otherwise.
 */
using UnityEngine;

using GoogleMobileAds.Api;
public class BannerAdScript : MonoBehaviour
{
    private BannerView bannerView;
    public static BannerAdScript instance;
    private void Awake()
    {
        MakeSingletone();
    }
    private void MakeSingletone()
    {
        // A second copy only re-shows the existing banner, so one BannerView exists however often
        // a scene with this object is loaded.
        if (instance != null)
        {
            instance.ShowBanner();
            Destroy(this.gameObject);
        }
        else
        {
            RequestBanner();
            instance = this;
            // Surviving scene loads keeps instance valid for CrushGeneration and other callers
            // after SceneManager.LoadScene.
            DontDestroyOnLoad(this.gameObject);
        }
    }

    private void RequestBanner()
    {
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
        bannerView = new BannerView(adUnitId, new AdSize(320, 50), AdPosition.Bottom);

        // Called when an ad request has successfully loaded.
        bannerView.OnAdLoaded += HandleAdLoaded;
        // Called when an ad request failed to load.
        bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        bannerView.OnAdLoaded += HandleAdOpened;
        // Called when the user returned from the app after an ad click.

        bannerView.OnAdClosed += HandleAdClosed;
        // Called when the ad click caused the user to leave the application.
        bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

        // Load a banner ad.
        bannerView.LoadAd(createAdRequest());
    }
    private AdRequest createAdRequest()
    {
        return new AdRequest.Builder().Build();
    }
    public void HideBanner()
    {
        // Any exception is swallowed, so a failed hide leaves the banner as it was and the caller
        // sees no error.
        try
        {
            bannerView.Hide();
        }
        catch (System.Exception)
        {
        }
    }
    public void ShowBanner()
    {
        try
        {
            bannerView.Show();
        }
        catch (System.Exception)
        {
        }
    }
    public void HandleAdLoaded(object sender, System.EventArgs args)
    {
        try
        {
            bannerView.Show();
            // The name checked is the scene active when loading finishes; the banner is shown
            // first, then hidden again only on "Select Menu".
            if (Application.loadedLevelName == "Select Menu")
            {
                bannerView.Hide();

            }
            else
            {
                bannerView.Show();
            }
        }
        catch (System.Exception)
        {
        }

    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {

    }

    public void HandleAdOpened(object sender, System.EventArgs args)
    { }

    void HandleAdClosing(object sender, System.EventArgs args)
    { }

    public void HandleAdClosed(object sender, System.EventArgs args)
    { }

    public void HandleAdLeftApplication(object sender, System.EventArgs args)
    {


    }
}
