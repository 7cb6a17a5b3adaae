/*
 * Sets up the main menu. On Awake it keeps the screen awake and pulls remote config, then applies
 * the server tower values. On Start it wires buttons to popups, links, email and the
 * level-selection scene, loads stored data, and starts the menu music if it is not already
 * playing. The gem count on the add-gem button's text is refreshed on start and when the shop
 * popup closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainCode_Menu : MonoBehaviour {
    public Button m_buQuit;
    public Button m_buFacabook;

    public Button m_buHome, m_buLike, m_buAddGem;

    public Button m_buPlay;
    public Button m_buSetting;
    public Button m_buShop;
    public Button m_buMore;
    public Button m_buEmail;


    public Text m_txtFetchData;

    void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Remote values are fetched before the tower manager reads them into its tower parameters.
        TheFirebaseRemoteConfig.Instance.GetDataToGame();
        TheTowerManager.Instance.UpdateParaTowerFromServerFirebaseRemoteConfig();

    }

    void Start()
    {

        m_buQuit.onClick.AddListener(() => ThePopUpManager.Instance.ShowScreen_Quit());
        m_buShop.onClick.AddListener(() => ThePopUpManager.Instance.ShowScreen_Shop(ScreenShop.SCREEN.Item));
        m_buAddGem.onClick.AddListener(() => ThePopUpManager.Instance.ShowScreen_Shop(ScreenShop.SCREEN.Gem));

        m_buPlay.onClick.AddListener(() => Button_Play());
        m_buSetting.onClick.AddListener(() => ThePopUpManager.Instance.ShowScreen_Setting());
        m_buEmail.onClick.AddListener(() => GameConfig.SentEmailContact());

        m_buHome.onClick.AddListener(() => Application.OpenURL(GameConfig.LINK_HOME));
        m_buLike.onClick.AddListener(() => Application.OpenURL(GameConfig.LINK_LIKE));
        m_buMore.onClick.AddListener(() => Application.OpenURL(GameConfig.LINK_HOME));
        m_buFacabook.onClick.AddListener(() => Application.OpenURL(GameConfig.LINK_FACEBOOK));

        TheDataStorage.Instance.Init();

        UpdateTextCoinAndGem();

        if (!TheAudioManager.Instance_Mu.isPlayingMenuSoundtrack())
        {
            TheAudioManager.Instance_Mu.PlayTrack_Menu();
        }
    }

    void Button_Play()
    {
        TheAudioManager.Instance_So.Sound_ClickButton();
        TheSceneManager.Instance.OpenScene_LevelSelection();
    }

    void UpdateTextCoinAndGem()
    {
        GameConfig.ShowText(m_buAddGem.GetComponentInChildren<Text>(), "" + ThePlayerManager.Instance.Player_Gem);
    }


    //////////////////////The Event ///////////
    void OnEnable()
    {
        // An interstitial ad is requested each time the menu becomes enabled. The shop-close
        // subscription is removed again in OnDisable.
        TheAdsManager.Instane.Show_AdsInterstitial();
        TheEventManager.OnCloseShopPopup += UpdateTextCoinAndGem;
    }

    void OnDisable()
    {
        TheEventManager.OnCloseShopPopup -= UpdateTextCoinAndGem;
    }

}
