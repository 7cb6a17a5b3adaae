/*
 * Runs Google Mobile Ads interstitials and rewarded videos for the game, unless m_eControlAds is
 * set to off. Start reads the ad unit ids from GameConfig, requests the first interstitial and
 * rewarded video, and then attaches the rewarded-video handlers. Each interstitial that fails to
 * load requests another, and so does each rewarded video that closes or fails to load. The next ad
 * is therefore loading while the current one waits to be shown. Other code reaches the public show
 * methods through the static Instane field.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class TheAdsManager : MonoBehaviour
{
    /// <summary>
    /// Holds the first instance that ran Awake; OnDisable clears it only if that instance is the
    /// one being disabled.
    /// </summary>
    public static TheAdsManager Instane;

    private BannerView _bannerViewer;
    private InterstitialAd _interstitialAd;
    private RewardBasedVideoAd _rewardVideoAd;

    private string m_strIdBanner;
    private string m_strInterstitial;
    private string m_strIdRewardVideo;

    // control Ads
    public TheEventManager.TURN_ON_OFF m_eControlAds;

    /// <summary>
    /// When an instance already exists, the newcomer destroys its GameObject, so only one manager
    /// keeps running across scene loads.
    /// </summary>
    private void Awake()
    {
        if (Instane == null)
        {
            Instane = this;
        }
        else
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(this);
    }

    private void Start()
    {
        // With ads off, nothing is requested, the id fields stay unset and no handlers are
        // attached.
        if (m_eControlAds == TheEventManager.TURN_ON_OFF.Turn_Off)
        {
            return;
        }

        m_strIdBanner = GameConfig.ADS_ID_BANNER;
        m_strInterstitial = GameConfig.ADS_ID_INTERSTITAL;
        m_strIdRewardVideo = GameConfig.ADS_ID_REWARDED_VIDEO;

        Request_Instersitital();
        Request_RewardVideo();

        // Attached once and after Request_RewardVideo, because the handlers need _rewardVideoAd
        // set; later reloads take it from RewardBasedVideoAd.Instance again instead of building a
        // new ad object.
        _rewardVideoAd.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        _rewardVideoAd.OnAdClosed += HandleRewardVideoAd_OnAdClosed;
        _rewardVideoAd.OnAdRewarded += HandleRewardBasedVideoRewarded;
    }

    private void _interstitialAd_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        Request_Instersitital();
    }

    /// <summary>
    /// Loads the next rewarded video as soon as one closes, so the next Show_AdsRewardVideo call
    /// can find an ad already loaded.
    /// </summary>
    private void HandleRewardVideoAd_OnAdClosed(object sender, System.EventArgs e)
    {
        Request_RewardVideo();
    }

    private void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        Request_RewardVideo();
    }

    /// <summary>
    /// Runs when the player earns the reward and opens the gift-gem popup through ThePopUpManager.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        ThePopUpManager.Instance.ShowScreen_GiftGem();
    }

    private void HandleInterstitialAd_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        Request_Instersitital();
    }

    private void HandleInterstitialAd_OnAdOpening(object sender, System.EventArgs e)
    {
        Request_Instersitital();
    }

    private void OnDisable()
    {
        if (Instane == this)
        {
            Instane = null;
        }
    }

    /// <summary>
    /// Builds a standard-size banner anchored at the top of the screen with the banner id and
    /// starts loading it.
    /// </summary>
    private void Request_AdsBanner()
    {
        _bannerViewer = new BannerView(m_strIdBanner, GoogleMobileAds.Api.AdSize.Banner, GoogleMobileAds.Api.AdPosition.Top);

        AdRequest _request = new AdRequest.Builder().Build();
        _bannerViewer.LoadAd(_request);
    }

    /// <summary>
    /// Each call builds a new InterstitialAd and drops the old reference, so _interstitialAd always
    /// points to the latest request.
    /// </summary>
    private void Request_Instersitital()
    {
        _interstitialAd = new InterstitialAd(m_strInterstitial);
        // Each interstitial gets the handler, so every failed load requests the next one.
        _interstitialAd.OnAdFailedToLoad += _interstitialAd_OnAdFailedToLoad;

        AdRequest request = new AdRequest.Builder().Build();
        _interstitialAd.LoadAd(request);
    }

    private void Request_RewardVideo()
    {
        _rewardVideoAd = RewardBasedVideoAd.Instance;
        AdRequest _request = new AdRequest.Builder()
            .Build();
        _rewardVideoAd.LoadAd(_request, m_strIdRewardVideo);
    }

    private void Show_AdsBanner()
    {
        if (m_eControlAds == TheEventManager.TURN_ON_OFF.Turn_Off)
        {
            return;
        }
        _bannerViewer.Show();
    }

    private void Hide_AdsBanner()
    {
        _bannerViewer.Hide();
    }

    /// <summary>
    /// Requests a new interstitial after every call, whether or not one was shown, so a shown ad is
    /// replaced at once.
    /// </summary>
    public void Show_AdsInterstitial()
    {
        if (m_eControlAds == TheEventManager.TURN_ON_OFF.Turn_Off)
        {
            return;
        }

        if (_interstitialAd.IsLoaded())
        {
            _interstitialAd.Show();
        }

        Request_Instersitital();
    }

    /// <summary>
    /// Does nothing when no video has loaded yet; the next load is started by the closed handler,
    /// not here.
    /// </summary>
    public void Show_AdsRewardVideo()
    {
        if (m_eControlAds == TheEventManager.TURN_ON_OFF.Turn_Off)
        {
            return;
        }

        if (_rewardVideoAd.IsLoaded())
        {
            _rewardVideoAd.Show();
        }
    }
}
