/*
 * Game-over popup. On enable it shows an interstitial ad and sends an analytics event describing
 * where the run ended. It then tears down the level pool and replaces the music with the loss
 * sound. Its buttons go to the upgrade scene, to level selection or to the item shop.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenLoser : MonoBehaviour
{
    public Button m_buMenu;

    public Button m_buShop;

    public Button m_buReplay;

    private void Start()
    {
        m_buMenu.onClick.AddListener(() => { TheSceneManager.Instance.OpenScnen_TowerUpgrade(); });
        m_buReplay.onClick.AddListener(() => { TheSceneManager.Instance.OpenScene_LevelSelection(); });
        m_buShop.onClick.AddListener(() => { ThePopUpManager.Instance.ShowScreen_Shop(ScreenShop.SCREEN.Item); });
    }

    private void OnEnable()
    {
        TheAdsManager.Instane.Show_AdsInterstitial();

        // Event value has the form "<map type>/Le: <level>/Wa: <current>/<max>/<difficulty>", e.g.
        // "Map_1/Le: 3/Wa: 5/10/Easy".
        string _firebaseValue = ThePlayerManager.Instance.Player_MapTyle.ToString();
        _firebaseValue = _firebaseValue + "/Le: " + ThePlayerManager.Instance.Player_CurrentLevel;
        _firebaseValue = _firebaseValue + "/Wa: " + TheLevel.Instance.m_iCurrentWave + "/" + TheLevel.Instance.m_iMaxWave;
        _firebaseValue = _firebaseValue + "/" + ThePlayerManager.Instance.Play_Diffcult.ToString();
        TheFirebaseAnalytics.Instance.SentEvent_GameOver(_firebaseValue);

        // The wave numbers are read before DetroyPool runs, so the event records the state at the
        // moment of loss.
        TheLevel.Instance.DetroyPool();

        TheAudioManager.Instance_So.Sound_Crack();
        TheAudioManager.Instance_Mu.Stop();
        TheAudioManager.Instance_So.Sound_PlayMusicLoser();
    }
}
