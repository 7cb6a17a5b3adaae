/*
 * Drives one upgrade option button on the tower upgrade screen. At Start it looks up the option's
 * percent bonus and gem price from the GameConfig tables for its property and level, then labels
 * itself with the percent. Init repaints its background and badge for the status that is stored in
 * m_eStatusUpgrade before the call. A click hands this button to the shared MainCode_TowerUpgrade
 * singleton as the selected option. It also fills that screen's buy panel and description text
 * from this button's fields and from the type of the tower currently selected there.
 */
using UnityEngine;
using UnityEngine.UI;


public class ButtonInfo : MonoBehaviour 
{
    /// <summary>
    /// Chooses which GameConfig table pair Start reads; a value outside the three handled cases
    /// leaves the percent and price at their Inspector values.
    /// </summary>
    public MainCode_TowerUpgrade.PROPERTIES m_eMyProperties;                                // Properties Distace, reload time, damage
    public TheTowerManager.LEVEL_EXTRAL     m_eLevel;                                       // Muc nang cap Level 1->4

    /// <summary>
    /// Overwritten by Start for the three handled properties, then shown both in this button's
    /// label and in the description text.
    /// </summary>
    public float                            m_iExtraPercent;                                // The value %, equal configDamageTime
    public int                              m_iGemPrice;                                    // The price on diamond                                                             
    /// <summary>
    /// Read by Init for the visuals and by Button_Properties for the buy panel; a status outside
    /// the three handled ones changes nothing in either.
    /// </summary>
    public MainCode_TowerUpgrade.STATUS_UPGRADE                                 m_eStatusUpgrade;// 3 trang thai

    void Start()
    {
        this.GetComponent<Button>().onClick.AddListener(() =>           { this.Button_Properties(); });

        // (int)m_eLevel - 1 is the table index, so the level's enum value must be at least 1 and
        // no larger than the table length; a value of 3 reads entry 2 of both the percent table
        // and the price table.
        switch (m_eMyProperties)
        {
            case MainCode_TowerUpgrade.PROPERTIES.Distance:
                m_iExtraPercent = GameConfig.list_percent_extral_range[(int)m_eLevel - 1];
                m_iGemPrice = GameConfig.list_price_gem_extral_range[(int)m_eLevel - 1];
                break;
            case MainCode_TowerUpgrade.PROPERTIES.Damage:
                m_iExtraPercent = GameConfig.list_percent_extral_damage[(int)m_eLevel - 1];
                m_iGemPrice = GameConfig.list_price_gem_extral_damage[(int)m_eLevel - 1];
                break;
            case MainCode_TowerUpgrade.PROPERTIES.Reload:
                m_iExtraPercent = GameConfig.list_percent_extral_reload_time[(int)m_eLevel - 1];
                m_iGemPrice = GameConfig.list_price_gem_extral_reload_time[(int)m_eLevel - 1];
                break;
        }
        // GetComponentInChildren checks this object before its children, so the first Text found
        // gets the label; a percent of 15 shows "+15%".
        this.GetComponentInChildren<Text>().text = "+" + m_iExtraPercent + "%";
    }

    public void Init()
    {
        if (m_eStatusUpgrade == MainCode_TowerUpgrade.STATUS_UPGRADE.Uncheck)
        {   // is sprite LOCK
            // Locked: the background is dimmed to 20% grey at full opacity, and child 1, which
            // must hold an Image, shows the lock sprite from the upgrade screen.
            this.GetComponent<Image>().color = new Vector4(0.20f, 0.20f, 0.20f, 1f);
            this.transform.GetChild(1).GetComponent<Image>().color = Color.white;          
            this.transform.GetChild(1).GetComponent<Image>().sprite = MainCode_TowerUpgrade.Instance.m_spLock;
        }
        else if (m_eStatusUpgrade == MainCode_TowerUpgrade.STATUS_UPGRADE.Equited)
        {   // is sprite TICK
            this.GetComponent<Image>().color = Color.white;
            this.transform.GetChild(1).GetComponent<Image>().color = Color.white;
            this.transform.GetChild(1).GetComponent<Image>().sprite = MainCode_TowerUpgrade.Instance.m_spTick;           
        }
        else if (m_eStatusUpgrade == MainCode_TowerUpgrade.STATUS_UPGRADE.WaitToBuy)
        {
            this.GetComponent<Image>().color = Color.white;
            // Buyable: the badge on child 1 stays active but becomes invisible, since Vector4.zero
            // gives it alpha 0.
            this.transform.GetChild(1).GetComponent<Image>().color = Vector4.zero;
        }
    }

    public void Button_Properties()
    {
        // Every status, including locked and equipped, opens the same panel and becomes the
        // selected option; only the label and colours set below differ.
        TheAudioManager.Instance_So.Sound_CoinFromGoldMiner();
        // neu trang thai la chua check ... khi do la lock
        MainCode_TowerUpgrade.Instance.m_objEffProperties.SetActive(true);
        MainCode_TowerUpgrade.Instance.m_txtBuy.gameObject.SetActive(true);
        MainCode_TowerUpgrade.Instance.m_iBuy.gameObject.SetActive(true);
        MainCode_TowerUpgrade.Instance.m_txtContentProperties.gameObject.SetActive(true);

        // Reset thong tin buttonInfo
        MainCode_TowerUpgrade.Instance.m_iCurrentButtonInfo = this;
        // Show eff theo TT button
        MainCode_TowerUpgrade.Instance.m_objEffProperties.transform.position = this.transform.position;
        // Show price gem 
        MainCode_TowerUpgrade.Instance.m_iBuy.GetComponentInChildren<Text>().text = m_iGemPrice.ToString();

        if (m_eStatusUpgrade == MainCode_TowerUpgrade.STATUS_UPGRADE.Uncheck)
        {   // is sprite LOCK
            MainCode_TowerUpgrade.Instance.m_txtBuy.text = "LOCKED";
            // Only the colours change here; the buy button's interactable state is left as it is.
            MainCode_TowerUpgrade.Instance.m_iBuy.image.color = Color.gray;
            MainCode_TowerUpgrade.Instance.m_iBuy.GetComponentInChildren<Text>().color = Color.gray;            
        }
        else if (m_eStatusUpgrade == MainCode_TowerUpgrade.STATUS_UPGRADE.Equited)
        {   // is sprite TICK
            MainCode_TowerUpgrade.Instance.m_txtBuy.text = "EQUITED";
            MainCode_TowerUpgrade.Instance.m_iBuy.image.color = Color.gray;
            MainCode_TowerUpgrade.Instance.m_iBuy.GetComponentInChildren<Text>().color = Color.gray;
        }
        else if (m_eStatusUpgrade == MainCode_TowerUpgrade.STATUS_UPGRADE.WaitToBuy)
        {
            MainCode_TowerUpgrade.Instance.m_txtBuy.text = "BUY NOW";
            MainCode_TowerUpgrade.Instance.m_iBuy.image.color = Color.white;
            MainCode_TowerUpgrade.Instance.m_iBuy.GetComponentInChildren<Text>().color = Color.yellow;
        }

        // Display content Properties        
        var iCurrentTower = MainCode_TowerUpgrade.Instance.m_iCurrentIndexTower;
        // The description wording depends on the type of the tower selected on the upgrade screen,
        // read through m_iCurrentIndexTower, which must be a valid index into LIST_TOWER_IN_GAME.
        if (TheTowerManager.Instance.LIST_TOWER_IN_GAME[iCurrentTower].Tower_Tyle == TheTowerManager.TOWER_TYLE.Tower_GoldMiner)
        {
            switch (m_eMyProperties)
            {
                case MainCode_TowerUpgrade.PROPERTIES.Damage:
                    MainCode_TowerUpgrade.Instance.m_txtContentProperties.text = "COIN UNIT +" + m_iExtraPercent + "%";
                    break;
                case MainCode_TowerUpgrade.PROPERTIES.Distance:
                    // Gold miner towers show no text for the distance option, though its price and
                    // buy label were still set above.
                    MainCode_TowerUpgrade.Instance.m_txtContentProperties.text = string.Empty;
                    break;
                case MainCode_TowerUpgrade.PROPERTIES.Reload:
                    MainCode_TowerUpgrade.Instance.m_txtContentProperties.text = "TIME UNIT +" + m_iExtraPercent + "%";
                    break;
            }
        }
        else if (TheTowerManager.Instance.LIST_TOWER_IN_GAME[iCurrentTower].Tower_Tyle == TheTowerManager.TOWER_TYLE.Tower_Freeze)
        {
            switch (m_eMyProperties)
            {
                case MainCode_TowerUpgrade.PROPERTIES.Damage:
                    MainCode_TowerUpgrade.Instance.m_txtContentProperties.text = "SLOW TIME +" + m_iExtraPercent + "%";
                    break;
                case MainCode_TowerUpgrade.PROPERTIES.Distance:
                    MainCode_TowerUpgrade.Instance.m_txtContentProperties.text = "RANG OF DAMAGE +" + m_iExtraPercent + "%";
                    break;
                case MainCode_TowerUpgrade.PROPERTIES.Reload:
                    MainCode_TowerUpgrade.Instance.m_txtContentProperties.text = "TIME RELOAD +" + m_iExtraPercent + "%";
                    break;
            }
        }
        else
        {
            // Every other tower type shares the generic damage, range and reload wording.
            switch (m_eMyProperties)
            {
                case MainCode_TowerUpgrade.PROPERTIES.Damage:
                    MainCode_TowerUpgrade.Instance.m_txtContentProperties.text = "DAMAGE +" + m_iExtraPercent + "%";
                    break;
                case MainCode_TowerUpgrade.PROPERTIES.Distance:
                    MainCode_TowerUpgrade.Instance.m_txtContentProperties.text = "RANG OF DAMAGE +" + m_iExtraPercent + "%";
                    break;
                case MainCode_TowerUpgrade.PROPERTIES.Reload:
                    MainCode_TowerUpgrade.Instance.m_txtContentProperties.text = "TIME RELOAD +" + m_iExtraPercent + "%";
                    break;
            }

        }
    }
}
