// Stand-in for the Google Mobile Ads plug-in (an ad service, not rebuilt): an ad is loaded when
// asked for, and showing it prints a line and unloads it.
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
            public AdRequest Build() => new AdRequest();
        }
    }

    public class Reward : EventArgs
    {
        public string Type = "coins";
        public double Amount = 1;
    }

    public class RewardBasedVideoAd
    {
        bool loaded;
        public static RewardBasedVideoAd Instance { get; internal set; } = new RewardBasedVideoAd();
        public event EventHandler<Reward> OnAdRewarded;
        public void LoadAd(AdRequest request, string adUnitId) => loaded = true;
        public bool IsLoaded() => loaded;

        /// <summary>Shows the loaded video; it pays its reward once.</summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("rewarded video shown");
            OnAdRewarded?.Invoke(this, new Reward());
        }
    }

    public class InterstitialAd
    {
        bool loaded;
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("interstitial ad shown");
        }
    }
}
