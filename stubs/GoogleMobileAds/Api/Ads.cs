// Stand-in for the Google Mobile Ads service: no ads are fetched. A load succeeds at once; an
// interstitial shown prints a line and is closed at once, and can't load again (it is used once);
// a banner only records whether it shows.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public AdSize(int width, int height) { }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class BannerView
    {
        internal static bool Showing;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request) => OnAdLoaded?.Invoke(this, EventArgs.Empty);
        public void Show() => Showing = true;
        public void Hide() => Showing = false;
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded, shown;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            if (shown)
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs());
                return;
            }
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            Console.WriteLine("ad: interstitial " + adUnitId);
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            loaded = false;
            shown = true;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
