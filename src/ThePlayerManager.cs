/*
 * Runtime player state that persists across scenes; TheDataStorage copies the gem, skill and
 * difficulty values to and from the save record. A newly woken instance destroys the previous
 * one's game object and takes over Instance.
 */
using UnityEngine;

public class ThePlayerManager : MonoBehaviour {

    public static ThePlayerManager Instance;

    public TheMapManager.DIFFCULT Play_Diffcult;
    public int Player_Heart;
    public int Player_Coin;
    public int Player_Gem;
    [Space (20)]
    public TheMapManager.MAP_TYLE Player_MapTyle;
    [Space (20)]
    public string Player_MapName;
    public int Player_CurrentLevel;
    [Space (20)]
    [Header("NUMBER OF SKILL")]
    public int m_iNumberOfSlowdown;
    public int m_iNumberOfExplosion;
    public int m_iNumberOfLevelUp;
    public int m_iNumberOfSupperCoin;

    void Awake () {

        if (Instance == null) {
            Instance = this;
        } else {
            Destroy (Instance.gameObject);
            Instance = this;
        }
        DontDestroyOnLoad (gameObject);
    }

    void OnDisable () {

        if (Instance == this) Instance = null;
    }

    /// <summary>
    /// Resets heart and coin to the current level's configured values; with no TheLevel instance
    /// both keep their values.
    /// </summary>
    public void PlayerInit () {

        if (TheLevel.Instance) {

            Player_Heart = TheLevel.Instance.m_iConfigPlayerHeart;
            Player_Coin = TheLevel.Instance.m_iConfigPlayerCoin;
        }
    }
}
