/*
 * Holds game-wide tuning values as static fields and turns them into enemy health, tower prices,
 * gem and coin rewards and star ratings. The two enemy-health methods read the current difficulty
 * and map from ThePlayerManager.Instance, while the reward methods take difficulty or map as
 * arguments. Each switch falls back to a fixed value or formula for enum members it does not list.
 * Most numeric fields have no initializer, so they read as 0 until assigned, and any result
 * computed before then uses zeros. A few small helpers toggle popups, open mailto links and set UI
 * text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Xml.Serialization;


//Remote config
public class GameConfig
{
    /// <summary>
    /// Static and mutable rather than const, so every reader sees whatever value was last assigned
    /// at runtime.
    /// </summary>
    public static int max_tower_in_gameplay = 25;
    public static string LINK_HOME = string.Empty;
    public static string LINK_LIKE = string.Empty;
    public static string LINK_FACEBOOK = string.Empty;
    public static string EMAIL_USER = string.Empty;
    public static string EMAIL_TO_REPORT = string.Empty;
    public static string NAME_GAME = string.Empty;

    //-----
    public static string ADS_ID_BANNER = "YOUR_ADMOB_BANNER_UNIT_ID";
    public static string ADS_ID_INTERSTITAL = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
    public static string ADS_ID_REWARDED_VIDEO = "YOUR_ADMOB_REWARDED_VIDEO_UNIT_ID";
    //--------
    public static bool FIRST_PLAY_GAME = false;
    /// <summary>
    /// The gift, enemy-count and boss fields below have no initializer, so each holds 0 until
    /// something assigns it.
    /// </summary>
    public static int GIFT_GEM_FOR_FIRST_PLAY_GAME;
    public static int gift_gem_when_watch_ads_video;
    public static int so_enemy_max_moi_lan_ra_tren_mot_wave;

    public static int heart_bi_tru_do_boss;

    //công thức: blood = baseblood + (int)(baseblood * 1 * heso_tangmau_cho_enemy_chedo_easy);
    public static float heso_tangmau_cho_enemy_chedo_easy;
    public static float heso_tangmau_cho_enemy_chedo_normal;
    public static float heso_tangmau_cho_enemy_chedo_hard;
    public static float heso_tangmau_cho_enemy_chedo_legend;

    //công thức: blood = (int)(baseblood * 1 * Mathf.Sqrt(waveNumber * 1)) + heso_congthem_cho_enemy_o_map_n;
    public static int heso_congthem_cho_enemy_o_map_1;
    public static int heso_congthem_cho_enemy_o_map_2;
    public static int heso_congthem_cho_enemy_o_map_3;
    public static int heso_congthem_cho_enemy_o_map_4;
    public static int heso_congthem_cho_enemy_o_map_5;

    //Công thức: (int)(_currentPrice * 1 + (Mathf.Sqrt((float)_level) + 1) * 4);//Giá nâng cấp
    //Công thức: (int)(_currentPrice * 1 + (Mathf.Sqrt((float)_level) + 1) * 2);//Giá bán

    //thưởng khi vượt màn
    public static int giftgem_when_vitory_mode_easy;
    public static int giftgem_when_vitory_mode_normal;
    public static int giftgem_when_vitory_mode_hard;
    public static int giftgem_when_vitory_mode_legend;

    //công thức: int coin = heso * so_wave;
    public static int heso_coin_trenmoi_wave_map1;
    public static int heso_coin_trenmoi_wave_map2;
    public static int heso_coin_trenmoi_wave_map3;
    public static int heso_coin_trenmoi_wave_map4;
    public static int heso_coin_trenmoi_wave_map5;

    //Item Skill
    public static int price_gem_skill_item_suppercoin;
    public static int price_gem_skill_item_explosion;
    public static int price_gem_skill_item_upgrade;
    public static int price_gem_skill_item_freeze;

    //Price gem - Buy gem
    public static int[] list_price_gem_extral_damage = new int[] { 1, 5, 3, 2 };
    public static int[] list_price_gem_extral_range = new int[] { 1, 5, 3, 2 };
    public static int[] list_price_gem_extral_reload_time = new int[] { 1, 5, 3, 2 };

    public static int[] list_percent_extral_damage = new int[] { 2, 4, 5, 8 };
    public static int[] list_percent_extral_range = new int[] { 2, 4, 5, 8 };
    public static int[] list_percent_extral_reload_time = new int[] { 2, 4, 5, 8 };

    //Gem key
    public static string ID_KEY_GEM_PACK_1 = "com.be.gem.pack1";
    public static string ID_KEY_GEM_PACK_2 = "com.be.gem.pack2";
    public static string ID_KEY_GEM_PACK_3 = "com.be.gem.pack3";
    public static string ID_KEY_GEM_PACK_4 = "com.be.gem.pack4";
    //---Buy coin
    public static int pricegem_buy_coin_pack1;
    public static int pricegem_buy_coin_pack2;
    public static int pricegem_buy_coin_pack3;
    public static int pricegem_buy_coin_pack4;

    public static int coin_nhan_duoc_khi_mua_pack1;
    public static int coin_nhan_duoc_khi_mua_pack2;
    public static int coin_nhan_duoc_khi_mua_pack3;
    public static int coin_nhan_duoc_khi_mua_pack4;

    //---------
    public static int price_gem_buy_heart_pack1;
    public static int price_gem_buy_heart_pack2;
    public static int price_gem_buy_heart_pack3;
    public static int price_gem_buy_heart_pack4;

    public static int heart_nhan_duoc_khi_mua_pack1;
    public static int heart_nhan_duoc_khi_mua_pack2;
    public static int heart_nhan_duoc_khi_mua_pack3;
    public static int heart_nhan_duoc_khi_mua_pack4;

    //Price gem - BUY TOWER
    public static int price_gem_tower_soldier;
    public static int price_gem_tower_coinminer;

    public static int price_gem_tower_electric;
    public static int price_gem_tower_fire;
    public static int price_gem_tower_freeze;

    public static int price_gem_tower_gun_machine;
    public static int price_gem_tower_rocket_laucher;

    public static int price_gem_tower_plane_cannon;
    public static int price_gem_tower_cannon;

    //--------
    public static int MAP1_MAX_WAVE_L1;
    public static int MAP1_MAX_WAVE_L2;
    public static int MAP1_MAX_WAVE_L3;
    public static int MAP1_MAX_WAVE_L4;
    public static int MAP1_MAX_WAVE_L5;
    public static int MAP1_MAX_WAVE_L6;
    public static int MAP1_MAX_WAVE_L7;
    public static int MAP1_MAX_WAVE_L8;
    public static int MAP1_MAX_WAVE_L9;
    public static int MAP1_MAX_WAVE_L10;

    public static int MAP2_MAX_WAVE_L1;
    public static int MAP2_MAX_WAVE_L2;
    public static int MAP2_MAX_WAVE_L3;
    public static int MAP2_MAX_WAVE_L4;
    public static int MAP2_MAX_WAVE_L5;
    public static int MAP2_MAX_WAVE_L6;
    public static int MAP2_MAX_WAVE_L7;
    public static int MAP2_MAX_WAVE_L8;
    public static int MAP2_MAX_WAVE_L9;
    public static int MAP2_MAX_WAVE_L10;

    public static int MAP3_MAX_WAVE_L1;
    public static int MAP3_MAX_WAVE_L2;
    public static int MAP3_MAX_WAVE_L3;
    public static int MAP3_MAX_WAVE_L4;
    public static int MAP3_MAX_WAVE_L5;
    public static int MAP3_MAX_WAVE_L6;
    public static int MAP3_MAX_WAVE_L7;
    public static int MAP3_MAX_WAVE_L8;
    public static int MAP3_MAX_WAVE_L9;
    public static int MAP3_MAX_WAVE_L10;

    public static int MAP4_MAX_WAVE_L1;
    public static int MAP4_MAX_WAVE_L2;
    public static int MAP4_MAX_WAVE_L3;
    public static int MAP4_MAX_WAVE_L4;
    public static int MAP4_MAX_WAVE_L5;
    public static int MAP4_MAX_WAVE_L6;
    public static int MAP4_MAX_WAVE_L7;
    public static int MAP4_MAX_WAVE_L8;
    public static int MAP4_MAX_WAVE_L9;
    public static int MAP4_MAX_WAVE_L10;

    public static int MAP5_MAX_WAVE_L1;
    public static int MAP5_MAX_WAVE_L2;
    public static int MAP5_MAX_WAVE_L3;
    public static int MAP5_MAX_WAVE_L4;
    public static int MAP5_MAX_WAVE_L5;
    public static int MAP5_MAX_WAVE_L6;
    public static int MAP5_MAX_WAVE_L7;
    public static int MAP5_MAX_WAVE_L8;
    public static int MAP5_MAX_WAVE_L9;
    public static int MAP5_MAX_WAVE_L10;
    //-------------
    public const string TAB_CHOOSING_TOWER_POS = "TagChoosingTowerPos";
    public const string TAB_BACKGROUD = "TabBackground";
    public const string TAB_TOWER = "TagTower";
    public const string TAB_AREA_TOWER = "TabAreaTower";
    //-------------

    public static string PATH_DATA = Application.persistentDataPath + "/PlayerData.dat";



    /// <summary>
    /// Adds a difficulty-based share of the base health, truncated toward zero by the int cast:
    /// base 100 with a multiplier of 0.5 gives 100 + 50 = 150, and base 10 with 0.25 gives 10 + 2 =
    /// 12. Difficulty comes from ThePlayerManager.Instance, not from a parameter.
    /// </summary>
    public static int CalBloodForEnemyWithDifficult(int _baseBlood)
    {
        switch (ThePlayerManager.Instance.Play_Diffcult)
        {
            case TheMapManager.DIFFCULT.Easy:
                return _baseBlood + (int)(_baseBlood * 1 * heso_tangmau_cho_enemy_chedo_easy);
            case TheMapManager.DIFFCULT.Normal:
                return _baseBlood + (int)(_baseBlood * 1 * heso_tangmau_cho_enemy_chedo_normal);
            case TheMapManager.DIFFCULT.Hard:
                return _baseBlood + (int)(_baseBlood * 1 * heso_tangmau_cho_enemy_chedo_hard);
            case TheMapManager.DIFFCULT.Legend:
                return _baseBlood + (int)(_baseBlood * 1 * heso_tangmau_cho_enemy_chedo_legend);
            default:
                // Unlike the listed cases, the fallback adds the Easy multiplier itself,
                // truncated, instead of scaling it by the base: base 100 with a multiplier of 0.5
                // returns 100 + 0 = 100.
                return _baseBlood + (int)heso_tangmau_cho_enemy_chedo_easy;
        }
    }

    /// <summary>
    /// Scales the base health by the square root of the wave number, truncates, then adds the
    /// current map's flat bonus. Base 50 at wave 4 gives 50 * 2 = 100 plus the bonus, and wave 0
    /// gives only the bonus. The map comes from ThePlayerManager.Instance.
    /// </summary>
    public static int CalBloodForEnemy(int _baseBlood, int _waveNumber)
    {
        switch (ThePlayerManager.Instance.Player_MapTyle)
        {
            case TheMapManager.MAP_TYLE.Map_1:
                return (int)(_baseBlood * 1 * Mathf.Sqrt(_waveNumber * 1)) + heso_congthem_cho_enemy_o_map_1;
            case TheMapManager.MAP_TYLE.Map_2:
                return (int)(_baseBlood * 1 * Mathf.Sqrt(_waveNumber * 1)) + heso_congthem_cho_enemy_o_map_2;
            case TheMapManager.MAP_TYLE.Map_3:
                return (int)(_baseBlood * 1 * Mathf.Sqrt(_waveNumber * 1)) + heso_congthem_cho_enemy_o_map_3;
            case TheMapManager.MAP_TYLE.Map_4:
                return (int)(_baseBlood * 1 * Mathf.Sqrt(_waveNumber * 1)) + heso_congthem_cho_enemy_o_map_4;
            case TheMapManager.MAP_TYLE.Map_5:
                return (int)(_baseBlood * 1 * Mathf.Sqrt(_waveNumber * 1)) + heso_congthem_cho_enemy_o_map_5;
            default:
                // Unlisted map values fall back to map 3's flat bonus.
                return (int)(_baseBlood * 1 * Mathf.Sqrt(_waveNumber * 1)) + heso_congthem_cho_enemy_o_map_3;
        }
    }

    /// <summary>
    /// Adds (sqrt(level) + 1) * 4 to the current price, so the result always rises above the input
    /// price for a level of 0 or more: price 100 at level 4 gives 100 + 3 * 4 = 112, and at level 0
    /// gives 104.
    /// </summary>
    public static int CalUpgradePrice(int _currentPrice, int _level)
    {
        return (int)(_currentPrice * 1 + (Mathf.Sqrt(_level) + 1) * 4);
    }

    /// <summary>
    /// Same shape as CalUpgradePrice with a factor of 2, and it also adds to the current price:
    /// price 100 at level 4 gives 100 + 3 * 2 = 106.
    /// </summary>
    public static int CalSellPrice(int _currentPrice, int _level)
    {
        return (int)(_currentPrice * 1 + (Mathf.Sqrt(_level) + 1) * 2);
    }

    /// <summary>
    /// Returns 0 for any difficulty value not listed, so an unknown mode earns no gems.
    /// </summary>
    public static int BonusGem(TheMapManager.DIFFCULT _difficult)
    {
        switch (_difficult)
        {
            case TheMapManager.DIFFCULT.Easy:
                return giftgem_when_vitory_mode_easy;
            case TheMapManager.DIFFCULT.Normal:
                return giftgem_when_vitory_mode_normal;
            case TheMapManager.DIFFCULT.Hard:
                return giftgem_when_vitory_mode_hard;
            case TheMapManager.DIFFCULT.Legend:
                return giftgem_when_vitory_mode_legend;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Maps Easy through Legend to 1 through 4 stars, and gives 1 star for any other value.
    /// </summary>
    public static int CalStarWinner(TheMapManager.DIFFCULT _eDifficult)
    {
        switch (_eDifficult)
        {
            case TheMapManager.DIFFCULT.Easy:
                return 1;
            case TheMapManager.DIFFCULT.Normal:
                return 2;
            case TheMapManager.DIFFCULT.Hard:
                return 3;
            case TheMapManager.DIFFCULT.Legend:
                return 4;
            default:
                return 1;
        }
    }

    /// <summary>
    /// Multiplies the map's per-wave factor by the wave count: a factor of 20 over 10 waves gives
    /// 200.
    /// </summary>
    public static int CalCoinForLevelWithNumberOfWave(int _numberOfWave, TheMapManager.MAP_TYLE _map)
    {
        switch (_map)
        {
            case TheMapManager.MAP_TYLE.Map_1:
                return heso_coin_trenmoi_wave_map1 * _numberOfWave;
            case TheMapManager.MAP_TYLE.Map_2:
                return heso_coin_trenmoi_wave_map2 * _numberOfWave;
            case TheMapManager.MAP_TYLE.Map_3:
                return heso_coin_trenmoi_wave_map3 * _numberOfWave;
            case TheMapManager.MAP_TYLE.Map_4:
                return heso_coin_trenmoi_wave_map4 * _numberOfWave;
            case TheMapManager.MAP_TYLE.Map_5:
                return heso_coin_trenmoi_wave_map5 * _numberOfWave;
            default:
                // The fallback is a fixed 200, whatever the wave count.
                return 200;
        }
    }

    /// <summary>
    /// The implicit bool test on a Unity object is false for null and for destroyed objects, so
    /// either one is skipped silently here and in HidePopup.
    /// </summary>
    public static void ShowPopup(GameObject _obj)
    {
        if (_obj)
        {
            _obj.SetActive(true);
        }
    }
    public static void HidePopup(GameObject _obj)
    {
        if (_obj)
        {
            _obj.SetActive(false);
        }
    }

    /// <summary>
    /// Hands the platform a mailto URI whose recipient is EMAIL_TO_REPORT and whose subject carries
    /// NAME_GAME; the text is joined as-is, without escaping.
    /// </summary>
    public static void SentEmailReport()
    {
        Application.OpenURL("mailto:" + EMAIL_TO_REPORT + "?subject=[REPORT] " + NAME_GAME + " : Continue your title here...");
    }

    /// <summary>
    /// Same as SentEmailReport, but addressed to EMAIL_USER with a contact subject.
    /// </summary>
    public static void SentEmailContact()
    {
        Application.OpenURL("mailto:" + EMAIL_USER + "?subject=[CONTACT] From " + NAME_GAME + " : Continue your title here...");
    }

    public static void ShowText(Text _text, string _content)
    {
        _text.text = _content;
    }
}
