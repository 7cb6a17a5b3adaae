// Host: the content of the five scenes (SLASH, MENU, LEVELSELECTION, GAMEPLAY, TOWERUPGRADE),
// built in code as the scene files would hold it: only the objects and fields the scripts look
// up or bind, with the initial active states a scene would have.
using UnityEngine;
using UnityEngine.UI;
using static Build;

static class Scenes
{
    public static void Register()
    {
        Engine.Scenes["SLASH"] = Slash;
        Engine.Scenes["MENU"] = Menu;
        Engine.Scenes["LEVELSELECTION"] = LevelSelection;
        Engine.Scenes["GAMEPLAY"] = Gameplay;
        Engine.Scenes["TOWERUPGRADE"] = TowerUpgrade;
        // Resources.Load requests are answered with the built level prefabs.
        Engine.ResourceLoader = Prefabs.Resource;
    }

    static void Slash()
    {
        var slash = Go("MainCode_Slash").AddComponent<MainCode_Slash>();
        // The shared init prefabs, built once, with a 1 s wait before the logo.
        slash.LIST_GO_INIT_GAME = Prefabs.InitGame();
        slash.m_fTimeWaitToLogo = 1f;
    }

    static void Menu()
    {
        var menu = Ui<MainCode_Menu>("Menu", null);
        var resize = menu.gameObject.AddComponent<TheTextResize>();
        // Each button needs a Text on itself or a child, or _Text is null.
        foreach (Button b in new[] { menu.m_buPlay, menu.m_buShop, menu.m_buSetting, menu.m_buQuit })
            resize.LIST_TEXT_NEED_RESIZE.Add(new TheTextResize.CONFIG_TEXT { _Text = b.GetComponentInChildren<Text>(), _fontSire = 40 });
        menu.m_buPlay.GetComponentInChildren<Text>().text = "PLAY";
    }

    static void LevelSelection()
    {
        var select = Go("LevelSelection").AddComponent<MainCode_LevelSelection>();
        Transform t = select.transform;
        select.ArraySptLevelCompleted = Sprites("LevelStar", 4);
        select.ARRAY_MAPS = new GameObject[5];
        select.ARRAY_DOTS = new GameObject[5];
        for (int m = 0; m < 5; m++)
        {
            var map = Go("Map_" + (m + 1), t).AddComponent<TheMap>();
            map.m_eMap = (TheMapManager.MAP_TYLE)m;
            map.GROUP_THE_MAP = Go("Levels", map.transform).transform;
            // Ten level buttons per map, Level_1 to Level_10.
            for (int l = 1; l <= 10; l++) Button("Level_" + l, map.GROUP_THE_MAP).gameObject.AddComponent<TheButtonLevel>();
            map.m_objEff = Go("CurrentLevel", map.transform);
            select.ARRAY_MAPS[m] = map.gameObject;
            select.ARRAY_DOTS[m] = Image("Dot_" + (m + 1), t).gameObject;
        }
        select.SCREEN_UNLOCK = Go("SCREEN_UNLOCK", t, false);
        // As a CoverScreen, this overlay makes clicks report buttons behind it as covered while it
        // is shown.
        select.SCREEN_UNLOCK.AddComponent<CoverScreen>();
        Text("Locked", select.SCREEN_UNLOCK.transform, "LOCKED");
        select.SCREEN_COMMINGSOON = Go("SCREEN_COMMINGSOON", t, false);
        select.SCREEN_COMMINGSOON.AddComponent<CoverScreen>();
        Text("ComingSoon", select.SCREEN_COMMINGSOON.transform, "COMING SOON");
        Fill(select);
    }

    static void Gameplay()
    {
        // The MainCamera tag is what Camera.main looks up.
        GameObject camera = Go("Main Camera", null, true, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<Animator>();

        var main = Go("Gameplay").AddComponent<MainCode_Gameplay>();
        Transform t = main.transform;
        var towers = Go("GROUP_TOWER", t).AddComponent<TheGroupTowerManager>();
        towers.m_ArrayBuyTower = new Button[9];
        // Buy buttons follow TowerOrder, so index i buys the same tower type as Prefabs lists at
        // i.
        for (int i = 0; i < 9; i++) towers.m_ArrayBuyTower[i] = Button("Buy_" + Prefabs.TowerOrder[i], towers.transform);
        main.GROUP_TOWER = towers.gameObject;
        var support = Ui<TheSupportManager>("GROUP_SUPPORT", t);
        // All four support cooldowns are 30.
        support.m_setTimeWait_Slowdown = support.m_setTimeWait_Exploision = support.m_setTimeWait_AllLevelUp = support.m_setTimeWait_TimeX5Coin = 30f;
        main.GROUP_SUPPORT = support.gameObject;
        main.GROUP_PROPERTIES = Ui<TheTowerProperties>("GROUP_PROPERTIES", t, false).gameObject;
        main.M_objEffLightButtonCoin = Go("M_objEffLightButtonCoin", t, false);
        main.m_objEffHeart = Go("m_objEffHeart", t);
        main.m_objEffHeart.AddComponent<Animator>();
        // The pool sits at the scene root, not under Gameplay.
        main.THE_ENEMEIS_POOL = Go("THE_ENEMEIS_POOL").transform;

        var ui = Go("UI").AddComponent<TheUI_Gameplay>();
        ui.m_buFaster = Button("m_buFaster", ui.transform, ">>");
        ui.m_buFaster.gameObject.AddComponent<TheUITouch>().m_bIsButtonFaster = true;
        ui.m_txtCountTower = Text("m_txtCountTower", ui.transform);
        ui.m_txtCountTower.gameObject.AddComponent<Animator>();
        ui.m_txtNote = Text("m_txtNote", ui.transform);
        ui.m_txtNote.gameObject.AddComponent<TimeLife>().m_fTimeLife = 2f;
        ui.m_txtNote.gameObject.SetActive(false);
        ui.m_objStartLevel = Effect("m_objStartLevel", ui.transform, 2f, false);
        Fill(ui);

        var pooler = Go("ThePoolerManager").AddComponent<ThePoolerManager>();
        pooler.m_objCircleChoosing = Go("CircleChoosing", pooler.transform, false);
        pooler.m_objCircleProperties = Go("CircleProperties", pooler.transform, false);
        // The effects are built as assets rather than scene objects; the 0 only gives the builder
        // a value to return.
        Engine.MakeAsset(() =>
        {
            pooler.m_objExploision = Effect("Exploision");
            pooler.m_objExploisionCanon = Effect("ExploisionCanon");
            pooler.m_objExploisionElectric = Effect("ExploisionElectric");
            pooler.m_objExploisionBullet = Effect("ExploisionBullet", null, 0.2f);
            pooler.m_objSmock = Effect("Smock", null, 1f);
            pooler.m_objSkillExplosion = Effect("SkillExplosion", null, 1.5f);
            pooler.m_objArrowRoad = Effect("ArrowRoad", null, 2f);
            Go("Arrow", pooler.m_objArrowRoad.transform);
            Go("PlaneLine", pooler.m_objArrowRoad.transform);
            return 0;
        });
        // Only the lengths are set here; every slot starts null.
        pooler.m_ArrayExploision = new GameObject[10];
        pooler.m_ArrayExploisionCanon = new GameObject[10];
        pooler.m_ArrayExploisionElectric = new GameObject[10];
        pooler.m_ArrayExploisionBullet = new GameObject[20];
        pooler.m_ArraySmock = new GameObject[10];
        pooler.ArrArowRoad = new GameObject[6];

        Go("TheTowerShotManager").AddComponent<TheTowerShotManager>();
    }

    static void TowerUpgrade()
    {
        var upgrade = Go("TowerUpgrade").AddComponent<MainCode_TowerUpgrade>();
        Transform t = upgrade.transform;
        upgrade.ARRAY_BUTTON_TOWER = new Button[9];
        for (int i = 0; i < 9; i++) upgrade.ARRAY_BUTTON_TOWER[i] = Button("Choose_" + Prefabs.TowerOrder[i], t);
        // 12 = 3 properties × 4 levels, filled Distance first, then Damage, then Reload.
        upgrade.ARRAY_BUTTON_INFO = new ButtonInfo[12];
        int n = 0;
        foreach (MainCode_TowerUpgrade.PROPERTIES property in new[] { MainCode_TowerUpgrade.PROPERTIES.Distance, MainCode_TowerUpgrade.PROPERTIES.Damage, MainCode_TowerUpgrade.PROPERTIES.Reload })
            for (int level = 1; level <= 4; level++)
            {
                // ButtonInfo reads its label as child 0 and its status image as child 1.
                Button button = Button(property + "_Level" + level, t);
                Image("Status", button.transform);
                var info = button.gameObject.AddComponent<ButtonInfo>();
                info.m_eMyProperties = property;
                // Levels are cast from 1 to 4, so value 0 of LEVEL_EXTRAL is never used here.
                info.m_eLevel = (TheTowerManager.LEVEL_EXTRAL)level;
                upgrade.ARRAY_BUTTON_INFO[n++] = info;
            }
        Fill(upgrade);
    }
}
