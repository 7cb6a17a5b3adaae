/*
 * Lists gem packs with counts and dollar prices taken from the inspector. BuyGem credits the
 * pack's gems directly, with no balance check or charge in this code, then saves, refreshes the
 * parent shop's counters and plays feedback.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenShopGem : MonoBehaviour
{
    [SerializeField] ScreenShop _screenShop;
    [SerializeField] Text[] LIST_TEXT_TILE = new Text[4];
    [SerializeField] Button[] LIST_BUTTON_BUY = new Button[4];
    [Space(20)]
    [SerializeField]  int[] LIST_GEM_TO_BUY = new int[4];
    [SerializeField]  float[] LIST_PRICE_DOLLAR = new float[4];

    private void Start()
    {
        for (int i =0;i < LIST_TEXT_TILE.Length; i++)
        {
            LIST_TEXT_TILE[i].text = "<color=yellow>+" + LIST_GEM_TO_BUY[i] + "</color> GEMS";
            // Float concatenation uses the current culture, so 0.99 may show as 0.99$ or 0,99$.
            LIST_BUTTON_BUY[i].GetComponentInChildren<Text>().text = LIST_PRICE_DOLLAR[i] + "$";
        }
    }
    public void BuyGem(int _index)
    {
        ThePlayerManager.Instance.Player_Gem += LIST_GEM_TO_BUY[_index];
        TheDataStorage.Instance.SaveGem();
        TheDataStorage.Instance.SaveAllDataToFile();
        _screenShop.UpdateTextUi();
        TheAudioManager.Instance_So.Sound_BuyItemDone();

        LIST_BUTTON_BUY[_index].transform.parent.GetComponent<Animator>().Play(0);
        TheFirebaseAnalytics.Instance.SentEvent_BuyGem(LIST_GEM_TO_BUY[_index]+ " Gems");
    }
}
