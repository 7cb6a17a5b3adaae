/*
 * One confirmation popup serves several notices. m_NoticeTyle picks both the message shown in
 * OnEnable and the action of the enter button. While the popup is open it pauses the game by
 * setting Time.timeScale to 0, and when it closes it hands time scale back to ThePopUpManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class ScreenNotice : MonoBehaviour
{
    public Button m_buBack;

    public Button m_buEnter;

    public Text m_txtNoteContent;

    /// <summary>
    /// Must be assigned before the popup is enabled, since OnEnable reads it to choose the text.
    /// </summary>
    public NOTIEC_TYLE m_NoticeTyle;

    private void Start()
    {
        m_buBack.onClick.AddListener(() => { ButtonBack(); });
        m_buEnter.onClick.AddListener(() => { ButtonEnter(); });
    }

    void ButtonBack()
    {
        TheAudioManager.Instance_So.Sound_ClickButtonBack();
        GameConfig.HidePopup(this.gameObject);
    }

    private void OnEnable()
    {
        switch (m_NoticeTyle)
        {
            case NOTIEC_TYLE.NotEnoughtCoin:
                m_txtNoteContent.text = "Not enought Coins. Do you wan't more?";
                break;

            case NOTIEC_TYLE.NotEnoughtGem:
                m_txtNoteContent.text = "Not enought Gems. Do you wan't more?";
                break;

            case NOTIEC_TYLE.NotEnoughtItem:
                m_txtNoteContent.text = "Do you want more items?";
                break;

            case NOTIEC_TYLE.ResetGame:
                m_txtNoteContent.text = "You will lost all data! Continue?";
                break;

            case NOTIEC_TYLE.WatchRewaredAd:
                // The gem amount comes from GameConfig, and the rich-text color tag shows it in
                // orange.
                m_txtNoteContent.text = "Watch Ad to get " + " <color=orange> +" + GameConfig.gift_gem_when_watch_ads_video + " free gems</color> ! \n Do you want this?";
                break;

            default:
                break;
        }

        // Gameplay is frozen while the notice is up; OnDisable undoes this through
        // ThePopUpManager.
        if (Time.timeScale != 0)
        {
            Time.timeScale = 0;
        }
    }

    void ButtonEnter()
    {
        switch (m_NoticeTyle)
        {
            // The three shortage notices open the shop on the matching tab and leave this popup
            // open.
            case NOTIEC_TYLE.NotEnoughtCoin:
                ThePopUpManager.Instance.ShowScreen_Shop(ScreenShop.SCREEN.Coin);
                break;

            case NOTIEC_TYLE.NotEnoughtGem:
                ThePopUpManager.Instance.ShowScreen_Shop(ScreenShop.SCREEN.Gem);
                break;

            case NOTIEC_TYLE.NotEnoughtItem:
                ThePopUpManager.Instance.ShowScreen_Shop(ScreenShop.SCREEN.Item);
                break;

            case NOTIEC_TYLE.ResetGame:
                // Reset removes the save file at GameConfig.PATH_DATA if present and then opens
                // the first scene; with no file it only changes scene.
                if (File.Exists(GameConfig.PATH_DATA))
                {
                    File.Delete(GameConfig.PATH_DATA);
                    Debug.Log("DELETE DONE");
                }
                TheSceneManager.Instance.OpenScene_Slash();
                break;

            case NOTIEC_TYLE.WatchRewaredAd:
                // Only the ad case hides the popup itself after acting.
                TheAdsManager.Instane.Show_AdsRewardVideo();
                GameConfig.HidePopup(this.gameObject);
                break;

            default:
                break;
        }
    }

    private void OnDisable()
    {
        ThePopUpManager.Instance.SetTimeScaleWhenClosePopUp();
    }

    public enum NOTIEC_TYLE
    {
        NotEnoughtCoin,
        NotEnoughtGem,
        NotEnoughtItem,
        ResetGame,
        WatchRewaredAd
    }
}
