/*
 * Asks before quitting. Quit shows an interstitial ad, waits one real-time second and then closes
 * the application. Cancel and back both hide the popup, but only cancel plays a sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScreenQuit : MonoBehaviour
{
    public Button m_buQuit;
    public Button m_buCancel;
    public Button m_buBack;

    private void Start()
    {
        m_buQuit.onClick.AddListener(() => { ButtonQuit(); });
        m_buCancel.onClick.AddListener(() => { ButtonBack(); });
        m_buBack.onClick.AddListener(() => { GameConfig.HidePopup(this.gameObject); });
    }

    void ButtonBack()
    {
        TheAudioManager.Instance_So.Sound_ClickButtonBack();
        GameConfig.HidePopup(this.gameObject);
    }

    void ButtonQuit()
    {
        StartCoroutine(IE_Wait());
    }

    IEnumerator IE_Wait()
    {
        TheAdsManager.Instane.Show_AdsInterstitial();
        // A realtime wait keeps the quit working even if Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(1);
        Application.Quit();
    }
}
