/*
 * Holds the gameplay HUD and its game status, and is the singleton that other code uses to refresh
 * the coin, heart, tower count and wave texts. Start binds the buttons and fills the texts. The
 * pause button first starts the level from Loading and later toggles Time.timeScale. The coin and
 * heart texts also refresh from TheEventManager events, subscribed only while this component is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class TheUI_Gameplay : MonoBehaviour
{
    public static TheUI_Gameplay Instance;
    /// <summary>
    /// Only Loading and Playing react to the pause button; in Loser or Victory a press does
    /// nothing.
    /// </summary>
    public GAME_STATUS m_eGameStatus;

    [Space(20)]
    public Button m_buSetting;
    public Button m_buPauseOrPlay;
    public Button m_buFaster;
    public Button m_buAddHeart;
    public Button m_buAddCoin;

    [Space(20)]
    public Sprite m_sprPlay;
    public Sprite m_sprPause;


    [Space(20)]
    public Text m_txtPlayerCoin;
    public Text m_txtPlayerHeart;
    public Text m_txtPause;
    public Text m_txtCountTower;


    public GameObject m_objStartLevel;

    [Space(20)]
    public Text m_txtNote;
    public Text m_txtMapNameAndLevel;






    public enum GAME_STATUS
    {
        Loading,
        Playing,
        Loser,
        Victory
    }


    #region LOGIC ENTRY
    void Awake()
    {
        // Unlike TheGroupTowerManager, a later instance simply replaces this reference without
        // destroying the earlier object.
        Instance = this;
                
            }

    void Start()
    {
        m_buSetting.onClick.AddListener(() =>           { this.Button_Setting(); });
        m_buPauseOrPlay.onClick.AddListener(() =>       { this.Button_PauseOrPlay(); });
        m_buAddCoin.onClick.AddListener(() =>           { ThePopUpManager.Instance.ShowScreen_Shop(ScreenShop.SCREEN.Coin); });
        m_buAddHeart.onClick.AddListener(() =>          { ThePopUpManager.Instance.ShowScreen_Shop(ScreenShop.SCREEN.Heart); });

        UpdateTextCoinAndGem();
        GameConfig.ShowText(m_txtPlayerHeart, ThePlayerManager.Instance.Player_Heart.ToString());


        Show_Wave();
        Show_CountTower();
    }
    #endregion


    public void Show_Wave()
    {
        string iContent = string.Empty;
        // Map name, level, wave as current/max and difficulty go on one line, separated by runs of
        // spaces, for example LEVEL-2 and WAVE: 3/10.
        iContent += ThePlayerManager.Instance.Player_MapName + "             " + "LEVEL-"+ThePlayerManager.Instance.Player_CurrentLevel + "             " + "WAVE: " + TheLevel.Instance.m_iCurrentWave + "/" + TheLevel.Instance.m_iMaxWave+"             "+ThePlayerManager.Instance.Play_Diffcult.ToString();

        GameConfig.ShowText(m_txtMapNameAndLevel, iContent);
    }
    public void Show_CountTower()
    {
        // Skipped while TheLevel has no instance, which leaves the previous text; otherwise the
        // text reads, for example, "4/" followed by the cap.
        if(TheLevel.Instance)
            m_txtCountTower.text = TheLevel.Instance.m_iCountTower + "/" + GameConfig.max_tower_in_gameplay;
    }

    void Button_Setting()
    {
        ThePopUpManager.Instance.ShowScreen_Setting();
    }

    void Button_PauseOrPlay()
    {
        // The first press runs the game at normal speed, switches to Playing and loads a wave
        // through TheLevel.LoadWave, so waves wait for this press.
        if (m_eGameStatus == GAME_STATUS.Loading)
        {
            Time.timeScale = 1.0f;

            this.m_eGameStatus = GAME_STATUS.Playing;
            TheAudioManager.Instance_So.Sound_ClickStartLevel();
            m_txtPause.gameObject.SetActive(false);
            
            TheLevel.Instance.LoadWave();
            m_objStartLevel.SetActive(true);
            m_buPauseOrPlay.image.sprite = m_sprPause;
        }
        else if (m_eGameStatus == GAME_STATUS.Playing)
        {
            // Later presses toggle pause by setting the time scale to 0 or 1 and swap the sprite
            // and pause text. The check is an exact match on 0, so any other speed counts as
            // running and the press pauses.
            if (Time.timeScale == 0.0f)
            {
                m_buPauseOrPlay.image.sprite = m_sprPause;
                Time.timeScale = 1.0f;
                m_txtPause.gameObject.SetActive(false);
            }
            else
            {
                m_buPauseOrPlay.image.sprite = m_sprPlay;
                Time.timeScale = 0.0f;
                m_txtPause.gameObject.SetActive(true);
            }
            
        }
    }

    public void UpdateTextCoinAndGem()
    {
        GameConfig.ShowText(m_txtPlayerCoin, ThePlayerManager.Instance.Player_Coin.ToString());
        GameConfig.ShowText(m_txtPlayerHeart, ThePlayerManager.Instance.Player_Heart.ToString());
    }

    #region UNITY EVENTS
    void OnEnable()
    {
        // Coin and heart texts refresh on these events; each handler added here is removed in
        // OnDisable to avoid duplicate calls after re-enabling. Instance, cleared there, is set
        // again.
        Instance = this;
        TheEventManager.OnCloseShopPopup += UpdateTextCoinAndGem;
        TheEventManager.OnEnemyCompleteRoad += UpdateTextCoinAndGem;
        TheEventManager.OnEnemyDead += UpdateTextCoinAndGem;
    }
    
    void OnDisable()
    {
        TheEventManager.OnCloseShopPopup -= UpdateTextCoinAndGem;
        TheEventManager.OnEnemyCompleteRoad -= UpdateTextCoinAndGem;
        TheEventManager.OnEnemyDead -= UpdateTextCoinAndGem;
        Instance = null;
    }
    #endregion
}
