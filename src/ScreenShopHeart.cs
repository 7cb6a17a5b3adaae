/*
 * Mirrors the coin shop for hearts. Pack sizes and gem prices come from GameConfig in Awake,
 * titles and listeners are set in Start, and BuyHeart trades gems for hearts when the balance
 * covers the price. After a sale it saves, refreshes the parent shop's counters, animates the pack
 * and logs an analytics event; otherwise it shows the not-enough-gems notice.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenShopHeart : MonoBehaviour
{
    [SerializeField] ScreenShop _screenShop;
    [SerializeField] Text[] LIST_TEXT_TILE = new Text[4];
    [SerializeField] Button[] LIST_BUTTON_BUY = new Button[4];
    /// <summary>
    /// Like the price array below, this is filled in Awake, which replaces whatever the inspector
    /// held.
    /// </summary>
    [Space(20)]
    [Header("DONT EDIT")]
    [SerializeField]
    int[] LIST_HEART_TO_BUY = new int[4];
    [Header("DONT EDIT")]
    [SerializeField]
     int[] LIST_PRICE_HEART_PACKAGE = new int[4];

    private void Awake()
    {
        LIST_HEART_TO_BUY[0] = GameConfig.heart_nhan_duoc_khi_mua_pack1;
        LIST_HEART_TO_BUY[1] = GameConfig.heart_nhan_duoc_khi_mua_pack2;
        LIST_HEART_TO_BUY[2] = GameConfig.heart_nhan_duoc_khi_mua_pack3;
        LIST_HEART_TO_BUY[3] = GameConfig.heart_nhan_duoc_khi_mua_pack4;


        LIST_PRICE_HEART_PACKAGE[0] = GameConfig.price_gem_buy_heart_pack1;
        LIST_PRICE_HEART_PACKAGE[1] = GameConfig.price_gem_buy_heart_pack2;
        LIST_PRICE_HEART_PACKAGE[2] = GameConfig.price_gem_buy_heart_pack3;
        LIST_PRICE_HEART_PACKAGE[3] = GameConfig.price_gem_buy_heart_pack4;

        for (int i = 0; i < LIST_BUTTON_BUY.Length; i++)
        {
            LIST_BUTTON_BUY[i].GetComponentInChildren<Text>().text = LIST_PRICE_HEART_PACKAGE[i].ToString();
        }

    }
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < LIST_TEXT_TILE.Length; i++)
        {
            LIST_TEXT_TILE[i].text = "<color=yellow>+" + LIST_HEART_TO_BUY[i] + "</color> HEARTS";
        }
        // Each lambda captures a literal index, so button k always buys pack k.
        LIST_BUTTON_BUY[0].onClick.AddListener(() => BuyHeart(0));
        LIST_BUTTON_BUY[1].onClick.AddListener(() => BuyHeart(1));
        LIST_BUTTON_BUY[2].onClick.AddListener(() => BuyHeart(2));
        LIST_BUTTON_BUY[3].onClick.AddListener(() => BuyHeart(3));


    }
    public void BuyHeart(int _index)
    {
        // The price is checked against the gem balance, not coins: 30 gems buys a pack priced 30
        // and leaves 0, while 29 shows the notice.
        if (ThePlayerManager.Instance.Player_Gem >= LIST_PRICE_HEART_PACKAGE[_index])
        {
            ThePlayerManager.Instance.Player_Gem -= LIST_PRICE_HEART_PACKAGE[_index];
            ThePlayerManager.Instance.Player_Heart += LIST_HEART_TO_BUY[_index];
            TheDataStorage.Instance.SaveGem();

            TheDataStorage.Instance.SaveAllDataToFile();
            _screenShop.UpdateTextUi();
            TheAudioManager.Instance_So.Sound_BuyItemDone();

            LIST_BUTTON_BUY[_index].transform.parent.GetComponent<Animator>().Play(0);

            // The event label carries the pack size, for example 5 Hearts.
            TheFirebaseAnalytics.Instance.SentEvent_BuyHeart(LIST_HEART_TO_BUY[_index]+" Hearts");
        }
        else
        {
            ThePopUpManager.Instance.ShowScreen_Note(ScreenNotice.NOTIEC_TYLE.NotEnoughtGem);
        }
    }

}
