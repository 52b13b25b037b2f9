// Stand-in for the Google Mobile Ads plugin (an ad service, not rebuilt here). Each call prints one
// line. A load with a non-empty ad unit id succeeds, an empty id never loads; Show raises opened
// then closed, and a rewarded ad raises its reward before closed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public List<string> TestDevices { get; private set; }

        public class Builder
        {
            readonly List<string> testDevices = new List<string>();

            public Builder AddTestDevice(string deviceId)
            {
                testDevices.Add(deviceId);
                return this;
            }

            public AdRequest Build() { return new AdRequest { TestDevices = new List<string>(testDevices) }; }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    /// <summary>
    /// The real plugin's Reward carries a Type and an Amount; this one has neither.
    /// </summary>
    public class Reward : EventArgs
    {
    }

    public enum AdPosition
    {
        Bottom
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    /// <summary>What the banner, interstitial and rewarded ads share: one ad unit that loads once.</summary>
    public abstract class Ad
    {
        readonly string adUnitId;
        protected bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        protected Ad(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            // Unlike the real plugin, which fetches an ad over the network and raises its events
            // later, the result here depends on the ad unit id alone and is raised before LoadAd
            // returns.
            loaded = !string.IsNullOrEmpty(adUnitId);
            Print("LoadAd", loaded ? "loaded" : "failed: no ad unit id");
            if (loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
        }

        public bool IsLoaded() { return loaded; }

        public void Destroy()
        {
            loaded = false;
            Print("Destroy", string.Empty);
        }

        /// <summary>Shows a loaded full-screen ad, which the user watches and closes; it is used up.</summary>
        protected void Play(Action whileOpen)
        {
            if (!loaded) return;
            loaded = false;
            Print("Show", "opened and closed");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            // The real plugin keeps the ad on screen until the user dismisses it; here nothing is
            // shown and OnAdClosed follows at once, within the same call.
            whileOpen();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        protected void Print(string call, string result)
        {
            Console.WriteLine("[GoogleMobileAds] " + GetType().Name + "." + call + "(" + adUnitId + ") " + result);
        }
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId)
        {
        }

        public void Show()
        {
            if (loaded) Print("Show", "shown");
        }

        public void Hide()
        {
            Print("Hide", "hidden");
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) : base(adUnitId)
        {
        }

        public void Show() { Play(() => { }); }
    }

    public class RewardedAd : Ad
    {
        public event EventHandler<Reward> OnUserEarnedReward;

        public RewardedAd(string adUnitId) : base(adUnitId)
        {
        }

        public void Show() { Play(() => OnUserEarnedReward?.Invoke(this, new Reward())); }
    }

    /// <summary>A native ad as the loader hands it over; this stand-in has no creative to show.</summary>
    public class UnifiedNativeAd
    {
        readonly Texture2D blank = new Texture2D(1, 1);

        /// <summary>
        /// The real plugin returns the ad's own texts and images; this stub's native ad always
        /// gives empty texts and a 1×1 blank texture.
        /// </summary>
        public string GetHeadlineText() { return string.Empty; }

        public string GetBodyText() { return string.Empty; }

        public string GetCallToActionText() { return string.Empty; }

        public string GetPrice() { return string.Empty; }

        public Texture2D GetIconTexture() { return blank; }

        public Texture2D GetAdChoicesLogoTexture() { return blank; }

        public bool RegisterHeadlineTextGameObject(GameObject gameObject) { return gameObject != null; }

        public bool RegisterBodyTextGameObject(GameObject gameObject) { return gameObject != null; }

        public bool RegisterCallToActionGameObject(GameObject gameObject) { return gameObject != null; }

        public bool RegisterPriceGameObject(GameObject gameObject) { return gameObject != null; }

        public bool RegisterIconImageGameObject(GameObject gameObject) { return gameObject != null; }

        public bool RegisterAdChoicesLogoGameObject(GameObject gameObject) { return gameObject != null; }
    }

    public class UnifiedNativeAdEventArgs : EventArgs
    {
        public UnifiedNativeAd nativeAd { get; set; }
    }

    public class AdLoader
    {
        readonly string adUnitId;

        public event EventHandler<UnifiedNativeAdEventArgs> OnUnifiedNativeAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        AdLoader(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            bool loaded = !string.IsNullOrEmpty(adUnitId);
            Console.WriteLine("[GoogleMobileAds] AdLoader.LoadAd(" + adUnitId + ") " + (loaded ? "loaded" : "failed: no ad unit id"));
            if (loaded) OnUnifiedNativeAdLoaded?.Invoke(this, new UnifiedNativeAdEventArgs { nativeAd = new UnifiedNativeAd() });
            else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
        }

        public class Builder
        {
            readonly string adUnitId;

            public Builder(string adUnitId)
            {
                this.adUnitId = adUnitId;
            }

            public Builder ForUnifiedNativeAd() { return this; }

            public AdLoader Build() { return new AdLoader(adUnitId); }
        }
    }
}
