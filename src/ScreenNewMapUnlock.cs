using UnityEngine;
using UnityEngine.UI;

public class ScreenNewMapUnlock : MonoBehaviour
{
    public Button m_buCheckOut;

    public int m_iIndexNewMap;

    public Text m_txtNameNewMap;

    /// <summary>
    /// The listener is set again on each enable, so one click runs the hide once.
    /// </summary>
    private void OnEnable()
    {
        m_buCheckOut.onClick.RemoveAllListeners();
        m_buCheckOut.onClick.AddListener(() => { Button_CheckOut(); });
        // m_iIndexNewMap must be a valid index into LIST_MAP_IN_GAME, or this line throws.
        m_txtNameNewMap.text = TheMapManager.Instance.LIST_MAP_IN_GAME[m_iIndexNewMap].Map_Name;
    }

    void Button_CheckOut()
    {
        GameConfig.HidePopup(this.gameObject);
    }
}
