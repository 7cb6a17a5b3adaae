/*
 * Drives the level-selection screen. It registers itself as the Instance, refreshes star data,
 * wires the buttons, and on Start picks which map to show. One map page from ARRAY_MAPS is visible
 * at a time, with its matching dot highlighted and overlays for locked or coming-soon maps, and
 * the arrows cycle through the pages with wraparound. ShowMap also writes the chosen map's type
 * and name into the player manager, which the gameplay scene later uses to load a level. The gem
 * label refreshes when the shop popup closes, through an event that is subscribed while the screen
 * is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainCode_LevelSelection : MonoBehaviour
{
    public static MainCode_LevelSelection Instance;

    public Button m_buBack;
    public Button m_buSetting;
    public Button m_buShopItems;
    public Button m_buAddGem;
    public Button m_buTowerUpgrade;
    public Button m_buEmailReport;

    public Button m_buMapBack;
    public Button m_buMapRight;
    public Button m_buGetFreeGem;

    [Space(20)]

    public Text m_txtNameMap;
    public Text m_txtTotalStar;

    [Space(20)]
    public GameObject[] ARRAY_MAPS;
    public GameObject[] ARRAY_DOTS;
    /// <summary>
    /// The index of the shown map is used for ARRAY_MAPS, ARRAY_DOTS and
    /// TheMapManager.LIST_MAP_IN_GAME alike, so those three lists must be in the same order.
    /// </summary>
    public int m_iIndexMap;

    [Space(20)]
    public GameObject SCREEN_UNLOCK;
    public GameObject SCREEN_COMMINGSOON;

    [Space(20)]
    public Sprite[] ArraySptLevelCompleted;
    public Sprite m_spLevelCurrent;
    public Sprite m_spLevelNotUnlock;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            // An older level-selection instance is destroyed and replaced by this one.
            Destroy(Instance.gameObject);
            Instance = this;
        }
        // Star totals are refreshed in Awake, so they are current before any Start reads them,
        // including the one in TheMap.
        TheMapManager.Instance.UpdateStarMap();

    }

    void Start()
    {
        m_buBack.onClick.AddListener(() => ButtonBack());
        m_buSetting.onClick.AddListener(() => ThePopUpManager.Instance.ShowScreen_Setting());
        m_buAddGem.onClick.AddListener(() => ThePopUpManager.Instance.ShowScreen_Shop(ScreenShop.SCREEN.Gem));
        m_buShopItems.onClick.AddListener(() => ThePopUpManager.Instance.ShowScreen_Shop(ScreenShop.SCREEN.Item));


        m_buMapBack.onClick.AddListener(() => Button_MapBack());
        m_buMapRight.onClick.AddListener(() => Button_MapNext());
        m_buTowerUpgrade.onClick.AddListener(() => ButtonTowerUpgrade());
        m_buEmailReport.onClick.AddListener(() => GameConfig.SentEmailReport());
        m_buGetFreeGem.onClick.AddListener(() => ThePopUpManager.Instance.ShowScreen_Note(ScreenNotice.NOTIEC_TYLE.WatchRewaredAd));


        // CheckNewMap runs last in setup and picks the starting page.
        UpdateTextCoinAndGem();
        CheckNewMap();

        if (!TheAudioManager.Instance_Mu.isPlayingMenuSoundtrack())
        {
            TheAudioManager.Instance_Mu.PlayTrack_Menu();
        }
    }

    void ButtonBack()
    {
        TheAudioManager.Instance_So.Sound_ClickButtonBack();
        TheSceneManager.Instance.OpenScene_Menu();
    }

    void ButtonTowerUpgrade()
    {
        TheAudioManager.Instance_So.Sound_ClickButtonBack();
        TheSceneManager.Instance.OpenScnen_TowerUpgrade();
    }

    void Button_MapNext()
    {
        TheAudioManager.Instance_So.Sound_ClickButton();
        m_iIndexMap++;
        // Next wraps from the last map to the first. With 3 maps, index 2 becomes 3, which equals
        // the length, so it resets to 0.
        if (m_iIndexMap == ARRAY_MAPS.Length)
        {
            m_iIndexMap = 0;
        }
        ShowMap(m_iIndexMap);
    }

    void Button_MapBack()
    {
        TheAudioManager.Instance_So.Sound_ClickButton();
        m_iIndexMap--;
        // Back wraps from the first map to the last; with 3 maps, -1 becomes 2.
        if (m_iIndexMap == -1)
        {
            m_iIndexMap = ARRAY_MAPS.Length - 1;
        }
        ShowMap(m_iIndexMap);
    }

    public void ShowMap(int _index)
    {
        // A coming-soon map shows only that overlay. Otherwise the lock overlay appears when the
        // map is not unlocked.
        if (CheckCommingSoon(_index))
        {
            SCREEN_COMMINGSOON.SetActive(true);
            SCREEN_UNLOCK.SetActive(false);
        }
        else
        {
            SCREEN_COMMINGSOON.SetActive(false);
            if (CheckUnlocked(_index))
            {
                SCREEN_UNLOCK.SetActive(false);
            }
            else
            {
                SCREEN_UNLOCK.SetActive(true);
            }
        }

        ShowDot(_index);

        if (ThePlayerManager.Instance)
        {
            // Selecting a page sets the player's current map, so the map on screen is the one a
            // level button will start.
            ThePlayerManager.Instance.Player_MapTyle = TheMapManager.Instance.LIST_MAP_IN_GAME[_index].Map_Tyle;
        }
        m_txtNameMap.text = TheMapManager.Instance.LIST_MAP_IN_GAME[_index].Map_Name;
        ThePlayerManager.Instance.Player_MapName = TheMapManager.Instance.LIST_MAP_IN_GAME[_index].Map_Name;

        // The denominator counts four per level entry. For example, 10 levels whose stars sum to
        // 17 show 17/40.
        m_txtTotalStar.text = CountTotalStar(TheMapManager.Instance.LIST_MAP_IN_GAME[_index].LIST_STAR) + "/" + (TheMapManager.Instance.LIST_MAP_IN_GAME[_index].LIST_STAR.Length * 4);


        int _lenght = ARRAY_MAPS.Length;

        for (int i = 0; i < _lenght; i++)
        {
            if (i == _index)
            {
                ARRAY_MAPS[i].SetActive(true);
            }
            else
            {
                ARRAY_MAPS[i].SetActive(false);
            }
        }
    }

    void ShowDot(int _index)
    {
        int _length = ARRAY_DOTS.Length;
        for (int i = 0; i < _length; i++)
        {
            if (i == _index)
            {
                // The current dot is scaled to 1.3 and turned white; the others shrink to 0.7 and
                // turn gray.
                ARRAY_DOTS[i].transform.localScale = Vector3.one * 1.3f;
                ARRAY_DOTS[i].GetComponent<Image>().color = Color.white;
            }
            else
            {
                ARRAY_DOTS[i].transform.localScale = Vector3.one * 0.7f;
                ARRAY_DOTS[i].GetComponent<Image>().color = Color.gray;
            }
        }
    }

    public bool CheckUnlocked(int _index)
    {
        return TheMapManager.Instance.LIST_MAP_IN_GAME[_index].Map_Unlocked;
    }

    public bool CheckCommingSoon(int _index)
    {
        return TheMapManager.Instance.LIST_MAP_IN_GAME[_index].Map_CommingSoon;
    }

    void UpdateTextCoinAndGem()
    {
        GameConfig.ShowText(m_buAddGem.GetComponentInChildren<Text>(), "" + ThePlayerManager.Instance.Player_Gem);
    }

    /// <summary>
    /// Sums the star values, and an empty array gives 0.
    /// </summary>
    int CountTotalStar(int[] _list)
    {
        int _value = 0;
        for (int i = 0; i < _list.Length; i++)
        {
            _value += _list[i];
        }
        return _value;
    }

    void OnEnable()
    {
        TheEventManager.OnCloseShopPopup += UpdateTextCoinAndGem;
    }

    void OnDisable()
    {
        TheEventManager.OnCloseShopPopup -= UpdateTextCoinAndGem;
        // Clearing Instance here lets the next level-selection screen register itself; a newer
        // screen that already took over stays registered.
        if (Instance == this) Instance = null;
    }

    //// New map

    void CheckNewMap()
    {
        int _length = TheMapManager.Instance.LIST_MAP_IN_GAME.Count;

        // When the last map is completed, no new map is chosen and the map at m_iIndexMap, its
        // inspector value, is shown.
        if (TheMapManager.Instance.LIST_MAP_IN_GAME[_length - 1].Map_Completed)
        {
            //End Game
            Debug.Log("HET GAME");
            ShowMap(m_iIndexMap);
            return;
        }

        // Otherwise the first map that is not completed is chosen. m_iIndexMap follows the loop,
        // so it ends on that map.
        for (int i = 0; i < TheMapManager.Instance.LIST_MAP_IN_GAME.Count; i++)
        {
            m_iIndexMap = i;
            if (!TheMapManager.Instance.LIST_MAP_IN_GAME[i].Map_Completed)
            {
                // A map whose first level still has 0 stars counts as newly reached and also gets
                // the unlock popup.
                if (TheMapManager.Instance.LIST_MAP_IN_GAME[i].LIST_STAR[0] == 0)
                {
                    StartCoroutine(ShowNewMap(i));
                }
                ShowMap(i);
                return;
            }
        }
    }

    IEnumerator ShowNewMap(int i)
    {
        // The popup waits 0.02 s of unscaled time, so it opens on a later frame than the setup.
        yield return new WaitForSecondsRealtime(0.02f);

        ThePopUpManager.Instance.ShowScreen_NewMapUnlock(i);
    }
}
