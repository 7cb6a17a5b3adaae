/*
 * Rating prompt with three choices, each of which hides the popup directly with SetActive(false)
 * rather than GameConfig.HidePopup. Later just closes it, OK opens GameConfig.LINK_LIKE, and
 * never-again records the choice through TheDataStorage.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenRate : MonoBehaviour
{
    [SerializeField]
    private Button m_buLater;

    [SerializeField]
    private Button m_buOk;

    [SerializeField]
    private Button m_buNeverSeeAgain;

    private void Start()
    {
        m_buLater.onClick.AddListener(() => { Button_Later(); });
        m_buOk.onClick.AddListener(() => { Button_Enter(); });
        m_buNeverSeeAgain.onClick.AddListener(() => { Button_NerverSeeAgain(); });
    }

    private void Button_Later()
    {
        TheAudioManager.Instance_So.Sound_ClickButtonBack();
        this.gameObject.SetActive(false);
    }

    void Button_Enter()
    {
        Application.OpenURL(GameConfig.LINK_LIKE);
        this.gameObject.SetActive(false);
    }

    void Button_NerverSeeAgain()
    {
        TheDataStorage.Instance.SetNeverSeeRatePopUpAgain();
        this.gameObject.SetActive(false);
    }
}
