// Host: the prefabs (assets) the scenes and scripts instantiate, laid out in code: the start-up
// managers, the popup canvas, towers, enemies, effects and the level prefabs under
// Resources/Levels. Art and sound are blank placeholders.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Build;

static class Prefabs
{
    /// <summary>
    /// Built on first call; every later call returns the same array.
    /// </summary>
    static GameObject[] s_initGame;
    static readonly Dictionary<string, GameObject> s_levels = new Dictionary<string, GameObject>();

    /// <summary>
    /// Keep this order equal to the enum's numeric order. Tower reads TowerStats rows by (int)tyle,
    /// while names[] and the buy and choose buttons follow positions in this array.
    /// </summary>
    public static readonly TheTowerManager.TOWER_TYLE[] TowerOrder =
    {
        TheTowerManager.TOWER_TYLE.Tower_Soldier, TheTowerManager.TOWER_TYLE.Tower_Canon, TheTowerManager.TOWER_TYLE.Tower_Thunder,
        TheTowerManager.TOWER_TYLE.Tower_PlaneCanon, TheTowerManager.TOWER_TYLE.Tower_RocketLaucher, TheTowerManager.TOWER_TYLE.Tower_Fire,
        TheTowerManager.TOWER_TYLE.Tower_GunMachine, TheTowerManager.TOWER_TYLE.Tower_Freeze, TheTowerManager.TOWER_TYLE.Tower_GoldMiner,
    };

    /// <summary>MainCode_Slash's LIST_GO_INIT_GAME, in the order it instantiates them.</summary>
    public static GameObject[] InitGame() => s_initGame ?? (s_initGame = Engine.MakeAsset(() => new[]
    {
        Go("TheEventManager", null, true).With<TheEventManager>(),
        PlayerManager(),
        MapManager(),
        TowerManager(),
        Go("TheSceneManager").With<TheSceneManager>(),
        Audio("TheAudioManager_Music", TheAudioManager.AUDIO_TYLE.Music),
        Audio("TheAudioManager_Sound", TheAudioManager.AUDIO_TYLE.Sound),
        Popups.Canvas(),
        Go("TheAdsManager").With<TheAdsManager>(),
        Go("TheFirebaseRemoteConfig").With<TheFirebaseRemoteConfig>(),
        Go("TheFirebaseAnalytics").With<TheFirebaseAnalytics>(),
    }));

    static GameObject With<T>(this GameObject go) where T : Component
    {
        go.AddComponent<T>();
        return go;
    }

    static GameObject PlayerManager()
    {
        GameObject go = Go("ThePlayerManager");
        go.AddComponent<ThePlayerManager>();
        go.AddComponent<TheDataStorage>();
        return go;
    }

    static GameObject MapManager()
    {
        GameObject go = Go("TheMapManager");
        var maps = go.AddComponent<TheMapManager>();
        // Five maps, cast from 0 to 4. Each LIST_STAR has one zero entry per level, ten in all.
        for (int i = 0; i < 5; i++)
            maps.LIST_MAP_IN_GAME.Add(new TheMapManager.MAP_CONFIG
            {
                Map_Name = "Map " + (i + 1),
                Map_Tyle = (TheMapManager.MAP_TYLE)i,
                LIST_STAR = new int[10],
            });
        return go;
    }

    static GameObject TowerManager()
    {
        GameObject go = Go("TheTowerManager");
        var towers = go.AddComponent<TheTowerManager>();
        // Seven level sprites, matching the seven TOWER_LEVEL entries each tower gets.
        towers.ARRAY_LEVEL_SPRITE = Sprites("TowerLevel", 7);
        string[] names = { "SOLDIER", "CANON", "THUNDER", "PLANE CANON", "ROCKET LAUCHER", "FIRE", "GUN MACHINE", "FREEZE", "GOLD MINER" };
        for (int i = 0; i < TowerOrder.Length; i++)
            towers.LIST_TOWER_IN_GAME.Add(new TheTowerManager.TOWER_CONFIG
            {
                Tower_Name = names[i],
                Tower_Tyle = TowerOrder[i],
                Tower_Content = names[i],
                Tower_IconButton = Sprite.Create(TowerOrder[i] + "_Icon"),
                Tower_IconSpriteProperty = Sprite.Create(TowerOrder[i] + "_Property"),
                Tower_Prefab = Tower(TowerOrder[i]),
            });
        // Enemy types come from casting 0 to 16, so the enum needs those seventeen values.
        for (int i = 0; i < 17; i++) towers.LIST_ENEMY_IN_GAME.Add(EnemyConfig((TheTowerManager.ENEMY_TYLE)i));
        return go;
    }

    static GameObject Audio(string name, TheAudioManager.AUDIO_TYLE tyle)
    {
        GameObject go = Go(name);
        go.AddComponent<AudioSource>();
        var audio = go.AddComponent<TheAudioManager>();
        audio.AudioTyle = tyle;
        Fill(audio);
        return go;
    }

    // ------------------------------------------------------------------ towers

    /// <summary>Base damage (slow seconds for the freeze tower, coins for the gold miner), reload (s) and range of each type at level 1; each level adds 30% damage and takes 5% off the reload.</summary>
    static readonly float[,] TowerStats =
    {
        { 100, 0.8f, 2.5f }, { 250, 1.5f, 2.5f }, { 150, 1.0f, 2.5f }, { 300, 1.2f, 3f }, { 400, 2.0f, 3f },
        { 60, 0.4f, 2f }, { 80, 0.3f, 2.5f }, { 2, 1.5f, 2f }, { 5, 3.0f, 1f },
    };

    static GameObject Tower(TheTowerManager.TOWER_TYLE tyle)
    {
        int i = (int)tyle;
        GameObject go = Go(tyle.ToString(), null, true, GameConfig.TAB_TOWER);
        go.AddComponent<CircleCollider2D>().radius = 0.5f;
        go.AddComponent<Rigidbody2D>();
        var tower = go.AddComponent<TheTower>();
        tower.Tower_Tyle = tyle;
        // The plane canon is in both sets: it can shoot planes and shoots nothing else.
        tower.m_bOnlyShotPlane = tyle == TheTowerManager.TOWER_TYLE.Tower_PlaneCanon;
        tower.m_bCanShotPlane = tyle == TheTowerManager.TOWER_TYLE.Tower_Soldier || tyle == TheTowerManager.TOWER_TYLE.Tower_Thunder
            || tyle == TheTowerManager.TOWER_TYLE.Tower_PlaneCanon || tyle == TheTowerManager.TOWER_TYLE.Tower_RocketLaucher
            || tyle == TheTowerManager.TOWER_TYLE.Tower_GunMachine;
        tower.m_tranRender = Go("Render", go.transform).transform;
        tower.m_tranRender.gameObject.AddComponent<SpriteRenderer>();
        tower.m_sprTowerLevel = Go("Level", go.transform).AddComponent<SpriteRenderer>();
        tower.m_objEffLevelUp = Effect("EffLevelUp", go.transform, 1f, false);
        tower.m_objSensor = Go("Sensor", go.transform);
        // Radius 1 times this scale makes the trigger radius equal the range column, for example 3
        // for the plane canon.
        tower.m_objSensor.transform.localScale = Vector3.one * TowerStats[i, 2];
        tower.m_objSensor.AddComponent<CircleCollider2D>().isTrigger = true;
        tower.m_objSensor.GetComponent<CircleCollider2D>().radius = 1f;
        tower.m_objSensor.AddComponent<Animator>();
        // One entry per level, with TOWER_LEVEL cast from 0 to 6.
        tower.LIST_CONFIG_DAMAGE_AND_TIMESHOT = new TheTowerManager.CONFIG_DAMAGE_AND_TIME_FOR_LEVEL[7];
        for (int l = 0; l < 7; l++)
            tower.LIST_CONFIG_DAMAGE_AND_TIMESHOT[l] = new TheTowerManager.CONFIG_DAMAGE_AND_TIME_FOR_LEVEL
            {
                Tower_Level = (TheTowerManager.TOWER_LEVEL)l,
                Tower_Damage = (int)(TowerStats[i, 0] * (1 + 0.3f * l)),
                Tower_TimeShot = TowerStats[i, 1] * (1 - 0.05f * l),
            };
        switch (tyle)
        {
            case TheTowerManager.TOWER_TYLE.Tower_Thunder:
                tower.m_objBeamBullet = Effect("Beam", tower.m_tranRender, 0.2f, false);
                break;
            case TheTowerManager.TOWER_TYLE.Tower_RocketLaucher:
                var rockets = go.AddComponent<ThePoolForRocket>();
                rockets.m_tranRender = tower.m_tranRender;
                rockets.m_tranRocket1 = Go("Rocket_1", go.transform, false).At(-0.2f, 0.3f).transform;
                rockets.m_tranRocket2 = Go("Rocket_2", go.transform, false).At(0.2f, 0.3f).transform;
                break;
            case TheTowerManager.TOWER_TYLE.Tower_Fire:
            case TheTowerManager.TOWER_TYLE.Tower_Freeze:
                go.AddComponent<TheGunFire>().m_objEffGunFire = Go("EffGunFire", tower.m_tranRender, false);
                break;
            case TheTowerManager.TOWER_TYLE.Tower_GoldMiner:
                var miner = go.AddComponent<TheGoldMiner>();
                miner.m_objTextMest = Effect("Coin", go.transform, 0.8f, false);
                miner.m_textMeshCoin = miner.m_objTextMest.AddComponent<TextMesh>();
                break;
        }
        return go;
    }

    // ------------------------------------------------------------------ enemies

    static TheTowerManager.ENEMY_CONFIG EnemyConfig(TheTowerManager.ENEMY_TYLE tyle)
    {
        string n = tyle.ToString();
        // Names starting with E_Flying fly, soldier and spider walk as soldiers, and every other
        // type counts as a tank.
        TheTowerManager.ENEMY_GROUP group = n.StartsWith("E_Flying") ? TheTowerManager.ENEMY_GROUP.Fly
            : tyle == TheTowerManager.ENEMY_TYLE.E_Soldier || tyle == TheTowerManager.ENEMY_TYLE.E_Spider ? TheTowerManager.ENEMY_GROUP.Soldier
            : TheTowerManager.ENEMY_GROUP.Tank;
        GameObject go = Go(n);
        go.AddComponent<SpriteRenderer>();
        Go("Render", go.transform).AddComponent<SpriteRenderer>();
        go.AddComponent<CircleCollider2D>().radius = 0.3f;
        var enemy = go.AddComponent<TheEnemy>();
        enemy.m_eEnemyTyle = tyle;
        enemy.m_eEnemyGroup = group;
        enemy.m_bIsPlane = group == TheTowerManager.ENEMY_GROUP.Fly;
        // Tanks and fliers smoke; soldiers do not.
        enemy.m_bIsEffSmock = group != TheTowerManager.ENEMY_GROUP.Soldier;
        enemy.m_fSpeed = group == TheTowerManager.ENEMY_GROUP.Fly ? 1.5f : group == TheTowerManager.ENEMY_GROUP.Tank ? 0.9f : 1.2f;
        enemy.m_iGiftCoin = group == TheTowerManager.ENEMY_GROUP.Soldier ? 5 : 8;
        enemy.m_iBaseHeart = group == TheTowerManager.ENEMY_GROUP.Soldier ? 200 : group == TheTowerManager.ENEMY_GROUP.Tank ? 400 : 300;
        enemy.m_tranHeartBar = Go("HeartBar", go.transform).transform;
        enemy.m_tranShadow = Go("Shadow", go.transform).transform;
        enemy.m_objEffFreeze = Go("EffFreeze", go.transform, false);
        // Set by field name, so a renamed field on TheEnemy is not caught when compiling.
        enemy.Set("m_vShawdowPos", new Vector3(0.1f, -0.1f, 0));
        return new TheTowerManager.ENEMY_CONFIG { Enemy_Name = n, Enemy_Tyle = tyle, Enemy_Content = n, Enemy_Prefab = go };
    }

    // ------------------------------------------------------------------ levels

    static readonly Vector2[] Road = { new Vector2(-9.5f, 3), new Vector2(-5, 3), new Vector2(-5, -1), new Vector2(3, -1), new Vector2(3, 2.5f), new Vector2(8.5f, 2.5f) };
    static readonly Vector2[] Air = { new Vector2(-9.5f, -4), new Vector2(0, 0), new Vector2(8.5f, 2.5f) };
    static readonly Vector2[] Spots =
    {
        new Vector2(-7, 1.5f), new Vector2(-3.5f, 1), new Vector2(-3.5f, -2.5f), new Vector2(0, 0.5f), new Vector2(0, -2.5f),
        new Vector2(1.5f, 1), new Vector2(4.5f, 1), new Vector2(4.5f, -1), new Vector2(6.5f, 1), new Vector2(-7, 4.5f),
    };

    /// <summary>Resources.Load for "Levels/Map_N/Level_L": five maps of ten plain placeholder levels.</summary>
    public static Object Resource(string path)
    {
        // Each path string is built once; repeated loads return the same object.
        if (s_levels.TryGetValue(path, out GameObject level)) return level;
        string[] parts = path.Split('/');
        // Only "Levels/<map>/Level_<1..10>" is accepted, with <map> parsed as a MAP_TYLE name.
        // Anything else yields null.
        if (parts.Length != 3 || parts[0] != "Levels" || !System.Enum.TryParse(parts[1], out TheMapManager.MAP_TYLE _)
            || !parts[2].StartsWith("Level_") || !int.TryParse(parts[2].Substring(6), out int l) || l < 1 || l > 10) return null;
        // Only the level part feeds the builder, so Level_3 has the same content on every map.
        return s_levels[path] = Engine.MakeAsset(() => Level(parts[2]));
    }

    static GameObject Level(string name)
    {
        GameObject go = Go(name);
        // The 19.2 by 10.8 box spans x from -9.6 to 9.6, enclosing both path starts at -9.5.
        Go("Background", go.transform, true, GameConfig.TAB_BACKGROUD).AddComponent<BoxCollider2D>().size = new Vector2(19.2f, 10.8f);
        var level = go.AddComponent<TheLevel>();
        level.m_iConfigPlayerHeart = 20;
        level.bEnemy_Tank1 = true;
        level.bEnemy_Flying_1 = true;
        Path("Road_1", go.transform, TheLevel.MY_PATH.Road_1, Road, DrawGizmos.COLOR.Red);
        Path("Air_1", go.transform, TheLevel.MY_PATH.Air_1, Air, DrawGizmos.COLOR.Blue);
        level.m_tranShield = Go("Shield", go.transform).At(Road[Road.Length - 1].x, Road[Road.Length - 1].y).transform;
        for (int i = 0; i < Spots.Length; i++)
            Go("Spot_" + (i + 1), go.transform, true, GameConfig.TAB_AREA_TOWER).At(Spots[i].x, Spots[i].y).AddComponent<BoxCollider2D>();
        return go;
    }

    static void Path(string name, Transform parent, TheLevel.MY_PATH kind, Vector2[] points, DrawGizmos.COLOR color)
    {
        GameObject path = Go(name, parent);
        path.AddComponent<ThePath>().Set("m_ePath", kind);
        // Points are named in path order, for example Road_1_P0 to Road_1_P5.
        for (int i = 0; i < points.Length; i++)
            Go(name + "_P" + i, path.transform).At(points[i].x, points[i].y).AddComponent<DrawGizmos>().m_eColor = color;
    }
}
