// Stand-in for the Google Mobile Ads Unity plug-in (not Google's code): native ads are filled
// from texts the host sets (AdLoader.Fill); with none set a load fails with "No fill".
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>
        /// Does nothing here, whereas the real plug-in starts the Mobile Ads SDK.
        /// </summary>
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public readonly List<string> TestDevices = new List<string>();

        public class Builder
        {
            readonly AdRequest request = new AdRequest();
            public Builder AddTestDevice(string deviceId) { request.TestDevices.Add(deviceId); return this; }
            public AdRequest Build() => request;
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { public string Message { get; set; } }
    public class UnifiedNativeAdEventArgs : EventArgs { public UnifiedNativeAd nativeAd { get; set; } }

    public class AdLoader
    {
        /// <summary>Host: headline, body and call to action of the ad the next loads get; null gives "No fill".</summary>
        public static string[] Fill;

        public event EventHandler<UnifiedNativeAdEventArgs> OnUnifiedNativeAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        readonly string adUnitId;
        AdLoader(string adUnitId) { this.adUnitId = adUnitId; }

        public class Builder
        {
            readonly string adUnitId;
            public Builder(string adUnitId) { this.adUnitId = adUnitId; }
            public Builder ForUnifiedNativeAd() => this;
            public AdLoader Build() => new AdLoader(adUnitId);
        }

        public void LoadAd(AdRequest request)
        {
            // Raises its event before LoadAd returns and ignores the request and ad unit, whereas
            // the real loader fetches an ad and raises its events later.
            if (Fill == null) OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
            else OnUnifiedNativeAdLoaded?.Invoke(this, new UnifiedNativeAdEventArgs { nativeAd = new UnifiedNativeAd(Fill[0], Fill[1], Fill[2]) });
        }
    }

    public class UnifiedNativeAd
    {
        readonly string headline, body, callToAction;
        /// <summary>The views registered for clicks and impressions.</summary>
        public readonly List<GameObject> Registered = new List<GameObject>();
        internal UnifiedNativeAd(string headline, string body, string callToAction)
        {
            this.headline = headline; this.body = body; this.callToAction = callToAction;
        }

        public string GetHeadlineText() => headline;
        public string GetBodyText() => body;
        public string GetCallToActionText() => callToAction;
        /// <summary>
        /// A blank texture here, where the real ad gives its downloaded icon.
        /// </summary>
        public Texture2D GetIconTexture() => new Texture2D(64, 64) { name = "ad icon" };
        public List<Texture2D> GetImageTextures() => new List<Texture2D> { new Texture2D(320, 180) { name = "ad image" } };
        bool Register(GameObject view) { Registered.Add(view); return true; }
        public bool RegisterCallToActionGameObject(GameObject view) => Register(view);
        public bool RegisterIconImageGameObject(GameObject view) => Register(view);
        public bool RegisterAdChoicesLogoGameObject(GameObject view) => Register(view);
        public bool RegisterBodyTextGameObject(GameObject view) => Register(view);
        public bool RegisterHeadlineTextGameObject(GameObject view) => Register(view);
        public int RegisterImageGameObjects(List<GameObject> views) { views.ForEach(v => Register(v)); return views.Count; }
        public void Destroy() => Registered.Clear();
    }
}
