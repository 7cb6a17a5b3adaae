/*
 * Runs the build popup that lists the towers of the current game and places the chosen one at
 * m_vTowerPos. Start binds nine buttons to fixed indices and labels each one from
 * TheTowerManager's list. A click goes through BuyTower, which checks the tower cap and the
 * player's coins, spawns the prefab and applies the stored distance, damage and reload upgrades.
 * It then closes the popup. ResetTimeWait recolours the buttons and restarts the five-second
 * lifetime that Update counts down. Gameplay state is restored at the end of BuyTower and again in
 * OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;

public class TheGroupTowerManager : MonoBehaviour
{
    /// <summary>
    /// Newest instance wins: Awake destroys the previous instance's whole GameObject and takes its
    /// place.
    /// </summary>
    public static TheGroupTowerManager Instance;
    /// <summary>
    /// Needs at least nine entries for Start, and at least as many entries as LIST_TOWER_IN_GAME
    /// has towers.
    /// </summary>
    public Button[] m_ArrayBuyTower;    
    /// <summary>
    /// Spawn position passed to Instantiate, with no rotation.
    /// </summary>
    public Vector2 m_vTowerPos;
    private float m_fTimeLife = 5;

    void Awake()
    {
        if (Instance == null)
            Instance = this;
        else
        {
            Destroy(Instance.gameObject);
            Instance = this;
        }
    }

    void Start()
    {       
        // Each listener captures a literal index, so button k buys list entry k, or entry 0 when k
        // is past the end of the list.
        m_ArrayBuyTower[0].onClick.AddListener(() =>                                                                  { this.BuyTower(0); });
        m_ArrayBuyTower[1].onClick.AddListener(() =>                                                                  { this.BuyTower(1); });
        m_ArrayBuyTower[2].onClick.AddListener(() =>                                                                  { this.BuyTower(2); });
        m_ArrayBuyTower[3].onClick.AddListener(() =>                                                                  { this.BuyTower(3); });
        m_ArrayBuyTower[4].onClick.AddListener(() =>                                                                  { this.BuyTower(4); });
        m_ArrayBuyTower[5].onClick.AddListener(() =>                                                                  { this.BuyTower(5); });
        m_ArrayBuyTower[6].onClick.AddListener(() =>                                                                  { this.BuyTower(6); });
        m_ArrayBuyTower[7].onClick.AddListener(() =>                                                                  { this.BuyTower(7); });
        m_ArrayBuyTower[8].onClick.AddListener(() =>                                                                  { this.BuyTower(8); });

        int l_iCountListInGame = TheTowerManager.Instance.LIST_TOWER_IN_GAME.Count;

        for (int index = 0; index < l_iCountListInGame; ++index)
        {
            m_ArrayBuyTower[index].transform.GetComponentInChildren<Text>().text = TheTowerManager.Instance.LIST_TOWER_IN_GAME[index].Tower_Price + " $";
            // A tower with no icon keeps the button's current sprite.
            if(TheTowerManager.Instance.LIST_TOWER_IN_GAME[index].Tower_IconButton)
                m_ArrayBuyTower[index].GetComponent<Image>().sprite = TheTowerManager.Instance.LIST_TOWER_IN_GAME[index].Tower_IconButton;
               
        }
    }

    void Update()
    {
        // The popup hides itself after 5 seconds of scaled frame time; ResetTimeWait restarts the
        // countdown.
        m_fTimeLife -= Time.deltaTime;
        if (m_fTimeLife <= 0)
        {
            m_fTimeLife = 5.0f;
            this.gameObject.SetActive(false);
        }
    }

    void BuyTower(int _index)
    {
        // Any index beyond the towers configured in game falls back to the first tower instead of
        // reading past the list.
        if (_index >= TheTowerManager.Instance.LIST_TOWER_IN_GAME.Count)
        {
            _index = 0;
        }
        // At the tower cap the popup stays open: the sound and counter animation play, and the
        // method returns before both the coin check and the cleanup at its end.
        if (TheLevel.Instance.m_iCountTower >= GameConfig.max_tower_in_gameplay)
        {
            TheAudioManager.Instance_So.Sound_CantOrWrong();
            TheUI_Gameplay.Instance.m_txtCountTower.GetComponent<Animator>().Play(0);
            return;
        }
        GameObject l_objTowerPrefabs;

        l_objTowerPrefabs = TheTowerManager.Instance.LIST_TOWER_IN_GAME[_index].Tower_Prefab;

        var l_iTheTowerPrice = TheTowerManager.Instance.LIST_TOWER_IN_GAME[_index].Tower_Price;
        // Check neu khong du coin -> Khong cho instance
        if (ThePlayerManager.Instance.Player_Coin >= l_iTheTowerPrice)
        {
            ThePlayerManager.Instance.Player_Coin -= l_iTheTowerPrice;
            GameConfig.ShowText(TheUI_Gameplay.Instance.m_txtPlayerCoin, ThePlayerManager.Instance.Player_Coin.ToString());
            GameObject l_objTower = Instantiate(l_objTowerPrefabs, m_vTowerPos, Quaternion.identity);
            // Records which list entry this tower came from; the upgrades below use
            // GetComponentInChildren, which returns the root's own TheTower when the root has one.
            l_objTower.GetComponent<TheTower>().INDEX_TOWER_IN_LIST_MANAGER = _index;


            TheTower l_objMyTower = l_objTower.GetComponentInChildren<TheTower>();
            int l_iNumberExtral = 0;
            // The integer value of Extral_Distance picks the upgrade level, with 0 meaning none,
            // and level n reads table entry n-1. The scale grows by its own percent, so a scale of
            // 2 with a 10 percent entry becomes 2 + 0.02 × 10 = 2.2.
            if ((int)TheTowerManager.Instance.LIST_TOWER_IN_GAME[_index].Extral_Distance != 0)
            {
                l_iNumberExtral = (int)TheTowerManager.Instance.LIST_TOWER_IN_GAME[_index].Extral_Distance;
                l_objMyTower.m_objSensor.transform.localScale += (l_objMyTower.m_objSensor.transform.localScale / 100) * GameConfig.list_percent_extral_range[l_iNumberExtral - 1];
            }
            

            // The damage and reload upgrades apply the same percentages to every level entry of
            // the tower's config.
            for (int i = 0; i < l_objMyTower.LIST_CONFIG_DAMAGE_AND_TIMESHOT.Length; ++i)
            {
                l_iNumberExtral = (int)TheTowerManager.Instance.LIST_TOWER_IN_GAME[_index].Extral_Damage;
                if (l_iNumberExtral != 0)
                {
                    // The bonus is truncated to int before it is added: damage 55 with a 10
                    // percent entry gains (int)5.5 = 5 and ends at 60.
                    l_objMyTower.LIST_CONFIG_DAMAGE_AND_TIMESHOT[i].Tower_Damage += (int)(l_objMyTower.LIST_CONFIG_DAMAGE_AND_TIMESHOT[i].Tower_Damage * 1f / 100f * GameConfig.list_percent_extral_damage[l_iNumberExtral - 1]);
                }
                l_iNumberExtral = (int)TheTowerManager.Instance.LIST_TOWER_IN_GAME[_index].Extral_ReloadTime;
                if (l_iNumberExtral != 0)
                {
                    // Reload time shrinks by the percentage, so 1.0 with a 20 percent entry
                    // becomes 0.8; a percentage of 100 or more is clamped to the 0.01 floor.
                    l_objMyTower.LIST_CONFIG_DAMAGE_AND_TIMESHOT[i].Tower_TimeShot -= l_objMyTower.LIST_CONFIG_DAMAGE_AND_TIMESHOT[i].Tower_TimeShot * 1f / 100f * GameConfig.list_percent_extral_reload_time[l_iNumberExtral - 1];
                    if (l_objMyTower.LIST_CONFIG_DAMAGE_AND_TIMESHOT[i].Tower_TimeShot <= 0.01f)
                    {
                        l_objMyTower.LIST_CONFIG_DAMAGE_AND_TIMESHOT[i].Tower_TimeShot = 0.01f;
                    }
                }
            }
            // Init copies the level's damage and reload into the tower, so it runs after the upgrades.
            l_objTower.GetComponent<TheTower>().Tower_Init();
            TheAudioManager.Instance_So.Sound_BuildTower();
            // The counter rises only after a successful build, so failed purchases don't count
            // against the cap.
            TheLevel.Instance.m_iCountTower += 1;
            TheUI_Gameplay.Instance.Show_CountTower();
        }
        else
        {
            Debug.Log("KHONG DU TIEN");
            // A shortage of coins still falls through to the cleanup below, so the popup closes
            // behind the notice.
            ThePopUpManager.Instance.ShowScreen_Note(ScreenNotice.NOTIEC_TYLE.NotEnoughtCoin);
        }
        // Both purchase outcomes reach this point: it hides the range circle, lets gameplay UI
        // respond again and shows GROUP_SUPPORT before the popup is hidden.
        ThePoolerManager.Instance.TurnOnOffCircle(false, Vector2.zero);
        
        MainCode_Gameplay.Instance.m_isShowingUI = false;
        MainCode_Gameplay.Instance.GROUP_SUPPORT.SetActive(true);
        GameConfig.HidePopup(this.gameObject);
    }

    void SetColorWithEnoughtMoneyToBuyTower()
    {
        // The button order must match the order of these price fields; each button turns white
        // when Player_Coin reaches its price and grey otherwise.
        ShowButtonColor(m_ArrayBuyTower[0], GameConfig.price_gem_tower_soldier);
        ShowButtonColor(m_ArrayBuyTower[1], GameConfig.price_gem_tower_cannon);
        ShowButtonColor(m_ArrayBuyTower[2], GameConfig.price_gem_tower_electric);
        ShowButtonColor(m_ArrayBuyTower[3], GameConfig.price_gem_tower_plane_cannon);
        ShowButtonColor(m_ArrayBuyTower[4], GameConfig.price_gem_tower_rocket_laucher);
        ShowButtonColor(m_ArrayBuyTower[5], GameConfig.price_gem_tower_fire);
        ShowButtonColor(m_ArrayBuyTower[6], GameConfig.price_gem_tower_gun_machine);
        ShowButtonColor(m_ArrayBuyTower[7], GameConfig.price_gem_tower_freeze);
        ShowButtonColor(m_ArrayBuyTower[8], GameConfig.price_gem_tower_coinminer);
    }

    void ShowButtonColor(Button _button, int _price)
    {
        if (ThePlayerManager.Instance.Player_Coin >= _price)
        {
            _button.image.color = Color.white;
        }
        else
        {
            _button.image.color = Color.gray;
        }
    }
    /// <summary>
    /// Recolours the buttons for the current coin total and gives the popup a full five seconds
    /// again.
    /// </summary>
    public void ResetTimeWait()
    {
        SetColorWithEnoughtMoneyToBuyTower();
        m_fTimeLife = 5.0f;
    }
    void OnDisable()
    {
        // Each singleton is checked first, so disabling still works when one of them no longer
        // exists; this repeats BuyTower's cleanup for the timer path.
        if(ThePoolerManager.Instance)   
            ThePoolerManager.Instance.TurnOnOffCircle(false, Vector2.zero);
        if(MainCode_Gameplay.Instance)
            MainCode_Gameplay.Instance.GROUP_SUPPORT.gameObject.SetActive(true);
        if (MainCode_Gameplay.Instance)
            MainCode_Gameplay.Instance.m_isShowingUI = false;
    }
}
