/*
 * Sells extra tower slots. Each purchase adds the pack's count to the static
 * GameConfig.max_tower_in_gameplay, saves it and rewrites every pack label with the new total.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenShopTowerPos : MonoBehaviour
{
    [SerializeField] ScreenShop _screenShop;
    [Space(10)]
    [SerializeField] Text[] LIST_TEXT_NUM = new Text[4];
    [SerializeField] Button[] LIST_BUTTON_BUY = new Button[4];
    [Space(10)]
    [SerializeField] int[] LIST_NUMBER_ADD_POS = new int[4];
    [SerializeField] float[] LIST_PRICE_DOLLAR = new float[4];

    // Start is called before the first frame update
    void Start()
    {

        for (int i = 0; i < LIST_BUTTON_BUY.Length; i++)
        {
            LIST_BUTTON_BUY[i].GetComponentInChildren<Text>().text = LIST_PRICE_DOLLAR[i] + "$";
        }
    }

    public void ButtonBuyPos(int _index)
    {
        GameConfig.max_tower_in_gameplay += LIST_NUMBER_ADD_POS[_index];
        TheDataStorage.Instance.SaveMaxTowerOnWar();
        TheDataStorage.Instance.SaveAllDataToFile();
        UpdateTextUI();
        _screenShop.UpdateTextUi();
        TheAudioManager.Instance_So.Sound_BuyItemDone();

        LIST_BUTTON_BUY[_index].transform.parent.GetComponent<Animator>().Play(0);

        TheFirebaseAnalytics.Instance.SentEvent_BuyPos(LIST_NUMBER_ADD_POS[_index] + " Pos");
    }

    private void OnEnable()
    {
        UpdateTextUI();
    }
    private void UpdateTextUI()
    {
        // The label font size scales with screen width by integer division: 1920 pixels gives size
        // 48.
        int _size = Screen.width / 40;
        for (int i = 0; i < LIST_TEXT_NUM.Length; i++)
        {
            // Each label shows the shared current total followed by that pack's increment, so all
            // four totals change together after a purchase.
            LIST_TEXT_NUM[i].text = "       " + GameConfig.max_tower_in_gameplay + "     <color=white><size=" + _size + ">(+" + LIST_NUMBER_ADD_POS[i] + ")</size></color>";
        }
    }
}
