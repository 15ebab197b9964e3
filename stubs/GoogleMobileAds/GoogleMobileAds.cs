// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api). No ad network is reachable
// here: nothing ever loads (IsLoaded() is false, loading raises OnAdFailedToLoad); a banner only
// remembers whether it is shown, and prints a line when that changes, in place of the screen.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
        public bool IsShown { get; private set; }
        public void LoadAd(AdRequest request) { }
        public void Show() { Shown(true); }
        public void Hide() { Shown(false); }
        public void Destroy() { Shown(false); }

        void Shown(bool shown)
        {
            if (shown != IsShown) Console.WriteLine(shown ? "[ad] banner shown" : "[ad] banner hidden");
            IsShown = shown;
        }
    }

    public class InterstitialAd
    {
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public InterstitialAd(string adUnitId) { }
        /// <summary>
        /// The failure event fires before LoadAd returns, so handlers run inside the caller's own
        /// call, unlike the real plug-in, which reports the result later, once the network answers.
        /// </summary>
        public void LoadAd(AdRequest request) { OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" }); }
        public bool IsLoaded() { return false; }
        public void Show() { }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) { OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" }); }
        public bool IsLoaded() { return false; }
        public void Show() { }
    }
}
