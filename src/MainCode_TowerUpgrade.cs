using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tower upgrade screen: choose a tower, then buy its distance, damage and reload levels with gems.
/// Each property has four levels bought in order; each ButtonInfo stands for one level of one
/// property.
/// </summary>
public class MainCode_TowerUpgrade : MonoBehaviour
{
    public static MainCode_TowerUpgrade Instance;

    public enum PROPERTIES
    {
        Distance,
        Damage,
        Reload
    }

    public enum STATUS_UPGRADE
    {
        Uncheck,
        Equited,
        WaitToBuy
    }

    public Button m_buBack;
    // One button per entry of LIST_TOWER_IN_GAME, in the same order.
    public Button[] ARRAY_BUTTON_TOWER;
    // Three properties with four levels each.
    public ButtonInfo[] ARRAY_BUTTON_INFO;

    [Space(20)]
    public Sprite m_spLock;
    public Sprite m_spTick;
    public GameObject m_objEffProperties;
    public Text m_txtBuy;
    public Button m_iBuy;
    public Text m_txtContentProperties;
    public Text m_txtNameTower;
    public Text m_txtGem;

    [Space(20)]
    public int m_iCurrentIndexTower;
    public ButtonInfo m_iCurrentButtonInfo;

    void Awake()
    {
        // The newest screen takes over, as with the managers.
        if (Instance != null && Instance != this)
        {
            Destroy(Instance.gameObject);
        }
        Instance = this;
    }

    void Start()
    {
        m_buBack.onClick.AddListener(() => ButtonBack());
        m_iBuy.onClick.AddListener(() => ButtonBuy());
        for (int i = 0; i < ARRAY_BUTTON_TOWER.Length; i++)
        {
            int _index = i;
            ARRAY_BUTTON_TOWER[i].onClick.AddListener(() => ChooseTower(_index));
        }

        UpdateTextGem();
        ChooseTower(m_iCurrentIndexTower);

        if (!TheAudioManager.Instance_Mu.isPlayingMenuSoundtrack())
        {
            TheAudioManager.Instance_Mu.PlayTrack_Menu();
        }
    }

    void ButtonBack()
    {
        TheAudioManager.Instance_So.Sound_ClickButtonBack();
        TheSceneManager.Instance.OpenScene_LevelSelection();
    }

    /// <summary>
    /// Shows the chosen tower's levels; the buy panel stays hidden until a level is selected.
    /// </summary>
    public void ChooseTower(int _index)
    {
        TheAudioManager.Instance_So.Sound_ClickButton();
        m_iCurrentIndexTower = _index;
        m_iCurrentButtonInfo = null;
        m_txtNameTower.text = TheTowerManager.Instance.LIST_TOWER_IN_GAME[_index].Tower_Name;

        for (int i = 0; i < ARRAY_BUTTON_TOWER.Length; i++)
        {
            ARRAY_BUTTON_TOWER[i].image.color = (i == _index) ? Color.white : Color.gray;
        }

        m_objEffProperties.SetActive(false);
        m_txtBuy.gameObject.SetActive(false);
        m_iBuy.gameObject.SetActive(false);
        m_txtContentProperties.gameObject.SetActive(false);

        UpdateStatus();
    }

    /// <summary>
    /// Bought levels are ticked, the next one can be bought and the later ones are locked.
    /// </summary>
    void UpdateStatus()
    {
        TheTowerManager.TOWER_CONFIG _tower = TheTowerManager.Instance.LIST_TOWER_IN_GAME[m_iCurrentIndexTower];
        for (int i = 0; i < ARRAY_BUTTON_INFO.Length; i++)
        {
            int _bought = (int)GetLevel(_tower, ARRAY_BUTTON_INFO[i].m_eMyProperties);
            if ((int)ARRAY_BUTTON_INFO[i].m_eLevel <= _bought)
            {
                ARRAY_BUTTON_INFO[i].m_eStatusUpgrade = STATUS_UPGRADE.Equited;
            }
            else if ((int)ARRAY_BUTTON_INFO[i].m_eLevel == _bought + 1)
            {
                ARRAY_BUTTON_INFO[i].m_eStatusUpgrade = STATUS_UPGRADE.WaitToBuy;
            }
            else
            {
                ARRAY_BUTTON_INFO[i].m_eStatusUpgrade = STATUS_UPGRADE.Uncheck;
            }
            ARRAY_BUTTON_INFO[i].Init();
        }
    }

    TheTowerManager.LEVEL_EXTRAL GetLevel(TheTowerManager.TOWER_CONFIG _tower, PROPERTIES _properties)
    {
        switch (_properties)
        {
            case PROPERTIES.Distance:
                return _tower.Extral_Distance;
            case PROPERTIES.Damage:
                return _tower.Extral_Damage;
            default:
                return _tower.Extral_ReloadTime;
        }
    }

    /// <summary>
    /// Buys the selected level when it is the next one; the level is given to every entry of the
    /// tower's type, as the save keeps levels per type.
    /// </summary>
    void ButtonBuy()
    {
        ButtonInfo _info = m_iCurrentButtonInfo;
        if (_info == null || _info.m_eStatusUpgrade != STATUS_UPGRADE.WaitToBuy)
        {
            TheAudioManager.Instance_So.Sound_CantOrWrong();
            return;
        }

        if (ThePlayerManager.Instance.Player_Gem < _info.m_iGemPrice)
        {
            ThePopUpManager.Instance.ShowScreen_Note(ScreenNotice.NOTIEC_TYLE.NotEnoughtGem);
            return;
        }

        ThePlayerManager.Instance.Player_Gem -= _info.m_iGemPrice;

        TheTowerManager.TOWER_TYLE _tyle = TheTowerManager.Instance.LIST_TOWER_IN_GAME[m_iCurrentIndexTower].Tower_Tyle;
        for (int i = 0; i < TheTowerManager.Instance.LIST_TOWER_IN_GAME.Count; i++)
        {
            // TOWER_CONFIG is a struct, so the entry is copied out, changed and written back.
            TheTowerManager.TOWER_CONFIG _tower = TheTowerManager.Instance.LIST_TOWER_IN_GAME[i];
            if (_tower.Tower_Tyle != _tyle)
            {
                continue;
            }
            switch (_info.m_eMyProperties)
            {
                case PROPERTIES.Distance:
                    _tower.Extral_Distance = _info.m_eLevel;
                    break;
                case PROPERTIES.Damage:
                    _tower.Extral_Damage = _info.m_eLevel;
                    break;
                case PROPERTIES.Reload:
                    _tower.Extral_ReloadTime = _info.m_eLevel;
                    break;
            }
            TheTowerManager.Instance.LIST_TOWER_IN_GAME[i] = _tower;
        }

        TheDataStorage.Instance.SaveGem();
        TheDataStorage.Instance.SaveParaExtralForTower();
        TheDataStorage.Instance.SaveAllDataToFile();
        TheAudioManager.Instance_So.Sound_BuyItemDone();

        UpdateTextGem();
        UpdateStatus();
        _info.Button_Properties();
    }

    void UpdateTextGem()
    {
        GameConfig.ShowText(m_txtGem, "" + ThePlayerManager.Instance.Player_Gem);
    }

    void OnEnable()
    {
        TheEventManager.OnCloseShopPopup += UpdateTextGem;
    }

    void OnDisable()
    {
        TheEventManager.OnCloseShopPopup -= UpdateTextGem;
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
