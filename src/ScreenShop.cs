/*
 * Drives a tabbed shop popup whose tabs are LIST_SHOP entries, indexed by SCREEN value. Awake
 * records each tab button's resting position. OnEnable pauses time, subscribes UpdateTextUi to the
 * shop-close event, selects the tab in m_eOpenScreen and fills the gem, coin and heart counters.
 * Button_Click raises and brightens the chosen tab, greys the rest, and shows the counters that
 * tab's config asks for; the Coin and Heart tabs respond only in the GAMEPLAY scene. OnDisable
 * removes the subscription, hands time scale back to the popup manager and raises the closed
 * events, while the purchase screens call UpdateTextUi after each sale.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScreenShop: MonoBehaviour
{
    public enum SCREEN
    {
        Item, TowerPos/*thêm vị trí để tower*/, Coin/*đồng*/, Heart/*tim*/, Gem/*kim cương*/
    }

    /// <summary>
    /// Per-tab settings; because each entry is a struct held in a List, reading one gives a copy,
    /// so any change must be written back through the indexer.
    /// </summary>
    [System.Serializable]
    public struct CONFIG_SHOP
    {
        public SCREEN _screen;
        public Button _buttonShop;
        public GameObject _trackShop;
        public Vector2 _oldPostionOfButtonShop;
        public bool _bShowGem;
        public bool _bShowCoin;
        public bool _bShowHeart;
    }
    /// <summary>
    /// Entry i must belong to the tab whose SCREEN value is i, because Start and Button_Click index
    /// this list by that value; Start wires five entries, so a list shorter than five throws.
    /// </summary>
    public List<CONFIG_SHOP> LIST_SHOP;
    private void Awake()
    {
        for (int i = 0; i < LIST_SHOP.Count; i++)
        {
            CONFIG_SHOP temp = LIST_SHOP[i];
            // Recorded once, before any tab is raised, so this is the resting position that
            // Button_Click offsets from and restores to.
            temp._oldPostionOfButtonShop = temp._buttonShop.transform.position;
            LIST_SHOP[i] = temp;
        }
    }

    [Space(20)]
    [SerializeField] Button m_buBack;
    [SerializeField] Button m_buWatchAds;
    [SerializeField] GameObject m_objPlayerGem;
    [SerializeField] GameObject m_objPlayerCoin;
    [SerializeField] GameObject m_objPlayerHeart;

    public SCREEN m_eOpenScreen;
    void Start()
    {
        m_buBack.onClick.AddListener(() => ButtonBack());
        m_buWatchAds.onClick
            .AddListener(() => ThePopUpManager.Instance.ShowScreen_Note(ScreenNotice.NOTIEC_TYLE.WatchRewaredAd));
        LIST_SHOP[0]._buttonShop.onClick.AddListener(() => Button_Click(0));
        LIST_SHOP[1]._buttonShop.onClick.AddListener(() => Button_Click(1));
        LIST_SHOP[2]._buttonShop.onClick.AddListener(() => Button_Click(2));
        LIST_SHOP[3]._buttonShop.onClick.AddListener(() => Button_Click(3));
        LIST_SHOP[4]._buttonShop.onClick.AddListener(() => Button_Click(4));
    }
    #region BUTTON EVENT

    void ButtonBack()
    {
        TheAudioManager.Instance_So.Sound_ClickButtonBack();
        GameConfig.HidePopup(gameObject);
    }

    void Button_Click(int _index)
    {
        // Outside GAMEPLAY, a Coin or Heart click returns before any sound or highlight change;
        // the same happens when OnEnable opens on one of those tabs.
        if (_index == (int)SCREEN.Coin || _index == (int)SCREEN.Heart)
        {
            if (!TheSceneManager.Instance.CurrentScene().Equals("GAMEPLAY"))
                return;
        }
        TheAudioManager.Instance_So.Sound_ClickButton();
        for (int i = 0; i < LIST_SHOP.Count; i++)
        {
            CONFIG_SHOP _shop = LIST_SHOP[i];
            if (i == _index)
            {
                _shop._trackShop.SetActive(true);
                // Raised 15 units from the recorded position rather than from the current one, so
                // repeated clicks on the same tab do not keep climbing.
                _shop._buttonShop.transform.position = _shop._oldPostionOfButtonShop + new Vector2(0f, 15f);
                _shop._buttonShop.image.color = Color.white;
                _shop._buttonShop.GetComponentInChildren<Text>().color = Color.white;

                m_objPlayerCoin.SetActive(_shop._bShowCoin);
                m_objPlayerGem.SetActive(_shop._bShowGem);
                m_objPlayerHeart.SetActive(_shop._bShowHeart);
            }
            else
            {
                _shop._trackShop.SetActive(false);
                _shop._buttonShop.transform.position = _shop._oldPostionOfButtonShop;
                _shop._buttonShop.image.color = Color.gray;
                _shop._buttonShop.GetComponentInChildren<Text>().color = Color.gray;
            }
        }
        // Runs after the loop so this darker tint overrides the grey set there, marking Coin and
        // Heart as unavailable outside GAMEPLAY.
        if (!TheSceneManager.Instance.CurrentScene().Equals("GAMEPLAY"))
        {
            LIST_SHOP[(int)SCREEN.Coin]._buttonShop.image.color = new Vector4(0.2f, 0.2f, 0.2f, 1f);
            LIST_SHOP[(int)SCREEN.Coin]._buttonShop.GetComponentInChildren<Text>().color = new Vector4(0.1f, 0.1f, 0.1f, 1f);
            LIST_SHOP[(int)SCREEN.Heart]._buttonShop.image.color = new Vector4(0.2f, 0.2f, 0.2f, 1f);
            LIST_SHOP[(int)SCREEN.Heart]._buttonShop.GetComponentInChildren<Text>().color = new Vector4(0.1f, 0.1f, 0.1f, 1f);
        }


    }
    #endregion

    void OnDisable()
    {
        TheEventManager.OnCloseShopPopup -= UpdateTextUi;
        ThePopUpManager.Instance.SetTimeScaleWhenClosePopUp();
        //Event close screen shop item
        TheEventManager.Instance.Event_ClosedShopPopup();
        TheEventManager.Instance.Event_ClosedShopItem();
    }
    void OnEnable()
    {
        TheEventManager.OnCloseShopPopup += UpdateTextUi;
        // Freezes gameplay while the shop is open; OnDisable asks the popup manager to restore the
        // scale.
        if (Time.timeScale != 0f)
        {
            Time.timeScale = 0f;
        }
        Button_Click((int)m_eOpenScreen);
        UpdateTextUi();
    }

    public void UpdateTextUi()
    {
        if (ThePlayerManager.Instance)
        {
            m_objPlayerGem.GetComponentInChildren<Text>().text = ThePlayerManager.Instance.Player_Gem.ToString();
            m_objPlayerCoin.GetComponentInChildren<Text>().text = ThePlayerManager.Instance.Player_Coin.ToString();
            m_objPlayerHeart.GetComponentInChildren<Text>().text = ThePlayerManager.Instance.Player_Heart.ToString();
        }

    }
}
