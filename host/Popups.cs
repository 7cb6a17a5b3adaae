// Host: the popup canvas prefab: a canvas root whose child object holds ThePopUpManager, with
// the thirteen popups as that object's children, all inactive as the scene keeps them and each
// covering the whole screen.
using UnityEngine;
using UnityEngine.UI;
using static Build;

static class Popups
{
    /// <summary>
    /// Every direct child of the holder becomes a CoverScreen in the loop at the end, so all
    /// thirteen popups block clicks on buttons drawn before them; a popup added after that loop
    /// gets no CoverScreen.
    /// </summary>
    public static GameObject Canvas()
    {
        GameObject canvas = Go("PopupCanvas");
        GameObject holder = Go("Popups", canvas.transform);
        Transform p = holder.transform;
        var manager = holder.AddComponent<ThePopUpManager>();

        // The false argument keeps each popup inactive, as the scene holds them until
        // ThePopUpManager shows one.
        manager.Screen_Setting = Ui<ScreenSetting>("Screen_Setting", p, false).gameObject;
        manager.Screen_Note = Ui<ScreenNotice>("Screen_Note", p, false).gameObject;
        // Popups with their own builders take the same inactive, full-screen treatment from those
        // builders and the final loop.
        manager.Screen_Winner = Victory(p);
        manager.Screen_Loser = Ui<ScreenLoser>("Screen_Loser", p, false).gameObject;
        manager.Screen_Shop = Shop(p);
        manager.Screen_GiftGem = Ui<ScreenGiftgem>("Screen_GiftGem", p, false).gameObject;
        manager.Screen_Tutorial = Tutorial(p);
        manager.Screen_Quit = Ui<ScreenQuit>("Screen_Quit", p, false).gameObject;
        manager.Screen_NewMapUnlock = Ui<ScreenNewMapUnlock>("Screen_NewMapUnlock", p, false).gameObject;
        manager.Screen_Loading = Loading(p);
        manager.Screen_About = Ui<ScreenAbouts>("Screen_About", p, false).gameObject;
        manager.Screen_LevelInfo = LevelInfo(p);
        manager.Screen_Rate = Ui<ScreenRate>("Screen_Rate", p, false).gameObject;
        for (int i = 0; i < p.childCount; i++) p.GetChild(i).gameObject.AddComponent<CoverScreen>();
        return canvas;
    }

    static GameObject Loading(Transform p)
    {
        GameObject go = Go("Screen_Loading", p, false);
        go.AddComponent<Animator>();
        // The out clip carries only a name and a 0.5 s length and holds no curves.
        go.AddComponent<ScreenLoading>()._ClipOut = new AnimationClip { name = "LoadingOut", length = 0.5f };
        return go;
    }

    static GameObject Victory(Transform p)
    {
        GameObject go = Go("Screen_Winner", p, false);
        var victory = go.AddComponent<ScreenVictory>();
        victory.m_objGroupButton = Go("m_objGroupButton", go.transform);
        victory.m_buMenu = Button("m_buMenu", victory.m_objGroupButton.transform, "MENU");
        victory.m_buShop = Button("m_buShop", victory.m_objGroupButton.transform, "SHOP");
        victory.m_buContinue = Button("m_buContinue", victory.m_objGroupButton.transform, "CONTINUE");
        victory.m_objBonusGem = Go("m_objBonusGem", go.transform);
        victory.m_txtBonusGems = Text("m_txtBonusGems", victory.m_objBonusGem.transform);
        // Row order fixes the indices below: 0 soldiers, 1 tanks, 2 planes, 3 hearts. Reordering
        // the names puts each count text under another row.
        string[] rows = { "Soldiers", "Tanks", "Planes", "Hearts" };
        foreach (string row in rows) victory.LIST_GAMEOJECT.Add(Go(row, go.transform));
        victory.m_txtCountSolider = Text("m_txtCountSolider", victory.LIST_GAMEOJECT[0].transform);
        victory.m_txtCountTank = Text("m_txtCountTank", victory.LIST_GAMEOJECT[1].transform);
        victory.m_txtCountPlane = Text("m_txtCountPlane", victory.LIST_GAMEOJECT[2].transform);
        victory.m_txtCountHeart = Text("m_txtCountHeart", victory.LIST_GAMEOJECT[3].transform);
        // Four stars, Star_1 to Star_4, each needing an Image and an Animator.
        for (int i = 0; i < 4; i++)
        {
            GameObject star = Go("Star_" + (i + 1), go.transform);
            star.AddComponent<Image>();
            star.AddComponent<Animator>();
            victory.LIST_STAR.Add(star);
        }
        Fill(victory);
        return go;
    }

    static GameObject Tutorial(Transform p)
    {
        GameObject go = Go("Screen_Tutorial", p, false);
        var tutorial = go.AddComponent<ScreenTutorial>();
        tutorial.ARRAY_PICS_TUT = Sprites("Tutorial", 4);
        Image pic = Image("m_imaTutPic", go.transform);
        pic.gameObject.AddComponent<Animator>();
        // The field is named as a string, so renaming it in ScreenTutorial is not caught when
        // compiling.
        tutorial.Set("m_imaTutPic", pic);
        Fill(tutorial);
        return go;
    }

    static GameObject LevelInfo(Transform p)
    {
        GameObject go = Go("Screen_LevelInfo", p, false);
        var info = go.AddComponent<ScreenLevelInfo>();
        info.ARRAY_STAR = new Image[4];
        for (int i = 0; i < 4; i++) info.ARRAY_STAR[i] = Image("Star_" + (i + 1), go.transform);
        Fill(info);
        return go;
    }

    // ------------------------------------------------------------------ shop

    static GameObject Shop(Transform p)
    {
        GameObject go = Go("Screen_Shop", p, false);
        var shop = go.AddComponent<ScreenShop>();
        Transform t = go.transform;
        // Counter("Gem") yields m_objPlayerGem with a child text m_txtPlayerGem; the same holds
        // for Coin and Heart.
        shop.Set("m_objPlayerGem", Counter("Gem", t)).Set("m_objPlayerCoin", Counter("Coin", t)).Set("m_objPlayerHeart", Counter("Heart", t));

        // LIST_SHOP keeps the order of these Page calls: Item, TowerPos, Coin, Heart, Gem.
        GameObject item = Page(shop, ScreenShop.SCREEN.Item);
        var skills = item.AddComponent<ScreenItemSkill>().Set("_screenShop", shop);
        // Each name must match a ScreenItemSkill field pair, for example m_buFreeze and
        // m_txtNumberFreeze.
        foreach (string name in new[] { "SupperCoin", "Explosion", "Upgrade", "Freeze" })
            skills.Set("m_bu" + name, RowButton("m_bu" + name, item.transform)).Set("m_txtNumber" + name, Text("m_txtNumber" + name, item.transform));

        GameObject pos = Page(shop, ScreenShop.SCREEN.TowerPos);
        var towerPos = pos.AddComponent<ScreenShopTowerPos>().Set("_screenShop", shop)
            .Set("LIST_TEXT_NUM", Texts("m_txtPos", pos.transform, 4)).Set("LIST_BUTTON_BUY", RowButtons("m_buBuyPos", pos.transform, 4))
            .Set("LIST_NUMBER_ADD_POS", new[] { 1, 3, 5, 10 }).Set("LIST_PRICE_DOLLAR", new[] { 0.99f, 1.99f, 2.99f, 4.99f });

        GameObject coin = Page(shop, ScreenShop.SCREEN.Coin);
        coin.AddComponent<ScreenShopCoin>().Set("_screenShop", shop)
            .Set("LIST_TEXT_TILE", Texts("m_txtCoin", coin.transform, 4)).Set("LIST_BUTTON_BUY", RowButtons("m_buBuyCoin", coin.transform, 4));

        GameObject heart = Page(shop, ScreenShop.SCREEN.Heart);
        heart.AddComponent<ScreenShopHeart>().Set("_screenShop", shop)
            .Set("LIST_TEXT_TILE", Texts("m_txtHeart", heart.transform, 4)).Set("LIST_BUTTON_BUY", RowButtons("m_buBuyHeart", heart.transform, 4));

        GameObject gem = Page(shop, ScreenShop.SCREEN.Gem);
        var gems = gem.AddComponent<ScreenShopGem>().Set("_screenShop", shop)
            .Set("LIST_TEXT_TILE", Texts("m_txtGem", gem.transform, 4)).Set("LIST_BUTTON_BUY", RowButtons("m_buBuyGem", gem.transform, 4))
            .Set("LIST_GEM_TO_BUY", new[] { 20, 60, 150, 400 }).Set("LIST_PRICE_DOLLAR", new[] { 0.99f, 2.99f, 5.99f, 12.99f });

        // StoreButtons reads the LIST_BUTTON_BUY arrays set just above, so it must point at these
        // two pages.
        var store = go.AddComponent<StoreButtons>();
        store.m_shopGem = gems;
        store.m_shopTowerPos = towerPos;
        Fill(shop);
        return go;
    }

    static GameObject Counter(string name, Transform parent)
    {
        GameObject go = Go("m_objPlayer" + name, parent);
        Text("m_txtPlayer" + name, go.transform);
        return go;
    }

    /// <summary>A tab and its page; every tab keeps the three counters shown, since ScreenShop reads their labels.</summary>
    static GameObject Page(ScreenShop shop, ScreenShop.SCREEN screen)
    {
        // Pages start inactive. The tab label is the upper-cased enum name, for example TOWERPOS.
        GameObject page = Go("Page_" + screen, shop.transform, false);
        shop.LIST_SHOP.Add(new ScreenShop.CONFIG_SHOP
        {
            _screen = screen,
            _buttonShop = Button("m_buTab" + screen, shop.transform, screen.ToString().ToUpper()),
            _trackShop = page,
            _bShowGem = true,
            _bShowCoin = true,
            _bShowHeart = true,
        });
        return page;
    }
}

/// <summary>
/// Host wiring of the packs sold for real money: each buy button asks the store stand-in, and
/// only a paid answer runs ScreenShopGem.BuyGem or ScreenShopTowerPos.ButtonBuyPos, as the store's
/// purchase callback would in the game.
/// </summary>
public class StoreButtons : MonoBehaviour
{
    public ScreenShopGem m_shopGem;
    public ScreenShopTowerPos m_shopTowerPos;

    void Start()
    {
        string[] gemIds = { GameConfig.ID_KEY_GEM_PACK_1, GameConfig.ID_KEY_GEM_PACK_2, GameConfig.ID_KEY_GEM_PACK_3, GameConfig.ID_KEY_GEM_PACK_4 };
        Button[] gemButtons = Build.Get<Button[]>(m_shopGem, "LIST_BUTTON_BUY");
        Button[] posButtons = Build.Get<Button[]>(m_shopTowerPos, "LIST_BUTTON_BUY");
        // Both button arrays must hold at least four buttons, or indexing throws in Start.
        for (int i = 0; i < 4; i++)
        {
            // The lambdas capture this copy. Capturing i would give 4 at click time and index past
            // both arrays.
            int index = i;
            gemButtons[i].onClick.AddListener(() => Store.Purchase(gemIds[index], () => m_shopGem.BuyGem(index)));
            // Tower-position product ids end in pack1 to pack4, one above the button index.
            posButtons[i].onClick.AddListener(() => Store.Purchase("com.be.towerpos.pack" + (index + 1), () => m_shopTowerPos.ButtonBuyPos(index)));
        }
    }
}
