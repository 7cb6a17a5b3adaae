// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): no ad network is reached. LoadAd
// loads; IsLoaded is true until Show; Show prints what it shows and raises the events a real ad
// raises when watched to the end. The enums and interface already in src/GoogleMobileAds stay there.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize { public static readonly AdSize Banner = new AdSize(); }

    public class AdRequest
    {
        public class Builder { public AdRequest Build() => new AdRequest(); }
    }

    public class AdFailedToLoadEventArgs : EventArgs { public string Message { get; set; } }
    public class CustomNativeEventArgs : EventArgs { }
    public class Reward : EventArgs { public string Type { get; set; } public double Amount { get; set; } }

    public class BannerView
    {
        readonly string m_id;
        public BannerView(string adUnitId, AdSize size, AdPosition position) { m_id = adUnitId; }
        public void LoadAd(AdRequest request) { }
        public void Show() => UnityEngine.Engine.Out.WriteLine("[ads] banner shown: " + m_id);
        public void Hide() => UnityEngine.Engine.Out.WriteLine("[ads] banner hidden: " + m_id);
    }

    public class InterstitialAd
    {
        readonly string m_id;
        bool m_loaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public InterstitialAd(string adUnitId) { m_id = adUnitId; }
        public void LoadAd(AdRequest request) => m_loaded = true;
        public bool IsLoaded() => m_loaded;
        public void Show()
        {
            if (!m_loaded) return;
            m_loaded = false;
            UnityEngine.Engine.Out.WriteLine("[ads] interstitial shown: " + m_id);
        }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        string m_id;
        bool m_loaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public void LoadAd(AdRequest request, string adUnitId) { m_id = adUnitId; m_loaded = true; }
        public bool IsLoaded() => m_loaded;
        /// <summary>Watched to the end: the reward, then the close.</summary>
        public void Show()
        {
            if (!m_loaded) return;
            m_loaded = false;
            UnityEngine.Engine.Out.WriteLine("[ads] rewarded video shown: " + m_id);
            OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
