// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): banner, interstitial and rewarded video.
// No network and no ads: a banner or an interstitial keeps what was asked of it as plain state the host
// reads; a rewarded video loads at once and, once shown, is watched to the end at once.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public sealed class AdRequest
    {
        public sealed class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public sealed class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public sealed class BannerView
    {
        /// <summary>Every banner made since the engine reset.</summary>
        public static readonly List<BannerView> All = new List<BannerView>();

        static BannerView() { UnityEngine.Engine.Resetting += () => All.Clear(); }

        bool loaded, shown, destroyed;

        public readonly string adUnitId;

        /// <summary>Whether any banner is on screen: loaded, shown and not hidden or destroyed since.</summary>
        public static bool AnyShowing { get { return All.Exists(b => b.loaded && b.shown && !b.destroyed); } }

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            All.Add(this);
        }

        public void LoadAd(AdRequest request) { loaded = true; }
        public void Show() { shown = true; }
        public void Hide() { shown = false; }
        public void Destroy() { destroyed = true; }
    }

    public sealed class InterstitialAd
    {
        /// <summary>Interstitials shown since the engine reset, by every InterstitialAd.</summary>
        public static int ShownCount { get; private set; }

        static InterstitialAd() { UnityEngine.Engine.Resetting += () => ShownCount = 0; }

        bool loaded;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() { return loaded; }

        /// <summary>Shows a loaded ad once; it must be loaded again before it can be shown again.</summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            ShownCount++;
        }
    }

    public sealed class Reward : EventArgs { }

    public sealed class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; private set; }

        static RewardBasedVideoAd()
        {
            Instance = new RewardBasedVideoAd();
            UnityEngine.Engine.Resetting += () => Instance = new RewardBasedVideoAd();
        }

        bool loaded;

        /// <summary>The unit ID of the last video asked for.</summary>
        public string adUnitId;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<Reward> OnAdRewarded;

        RewardBasedVideoAd() { }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            loaded = true;
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            if (OnAdRewarded != null) OnAdRewarded(this, new Reward());
        }
    }
}
