/*
 * Loads tunable game settings from Firebase Remote Config and copies them into the static fields
 * of GameConfig. Awake keeps one persistent instance, picks developer or release settings from
 * m_eMode, and starts the Firebase dependency check; when that check succeeds, InitializeFirebase
 * registers a local default for every key. Start calls FetchData, whose continuation FetchComplete
 * activates fetched values on success and records the outcome in m_strContentNote and
 * m_bFetchDataDone. GetDataToGame reads each key by the name of its DEFINE_STRING member and sees
 * server values only after activation, otherwise the defaults.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Firebase;
using Firebase.Analytics;
using Firebase.RemoteConfig;
using System.Threading.Tasks;

/// <summary>
/// Holds no config values itself; they stay inside the Remote Config library until GetDataToGame
/// copies them out. The only state kept here is the chosen mode and the outcome of the last fetch,
/// and Awake keeps the object across scene loads so that state survives scene changes.
/// </summary>
public class TheFirebaseRemoteConfig : MonoBehaviour {
    /// <summary>
    /// Each member's name, through ToString(), is the exact Remote Config key used both for the
    /// defaults in InitializeFirebase and for the reads in GetDataToGame. Renaming a member
    /// therefore renames the key that is looked up, and it reads only its local default until the
    /// server has a parameter with the new name. This class uses the members only through their
    /// names, never their numeric values.
    /// </summary>
    public enum DEFINE_STRING{
        /// <summary>
        /// The only key besides the email, link and ad unit keys that GetDataToGame reads as text
        /// with StringValue; the numeric keys all go through DoubleValue.
        /// </summary>
        name_game,
        gift_gem_when_watch_ads_video,
        so_enemy_max_moi_lan_ra_tren_mot_wave,
        heart_bi_tru_do_boss,
        giftgem_for_first_playgame,
        product_email,
        report_email,
        link_home,
        link_like,
        link_facebook,
        /// <summary>
        /// The three ad unit identifiers are strings and pass to GameConfig unchanged, so a server
        /// value replaces the local default exactly as typed.
        /// </summary>
        admob_id_banner,
        admob_id_interstitial,
        admob_id_rewared_video,
        /// <summary>
        /// The four difficulty keys hold fractions (defaults 0, 0.6, 1 and 1.8) and are the only
        /// numeric keys cast to float; every other numeric key is truncated to int when read.
        /// </summary>
        heso_tangmau_cho_enemy_chedo_easy,
        heso_tangmau_cho_enemy_chedo_normal,
        heso_tangmau_cho_enemy_chedo_hard,
        heso_tangmau_cho_enemy_chedo_legend,
        heso_congthem_mau_cho_enemy_o_map_1,
        heso_congthem_mau_cho_enemy_o_map_2,
        heso_congthem_mau_cho_enemy_o_map_3,
        heso_congthem_mau_cho_enemy_o_map_4,
        heso_congthem_mau_cho_enemy_o_map_5,
        /// <summary>
        /// One value per map, read as int; the defaults fall from 20 on map 1 to 5 on maps 4 and 5.
        /// </summary>
        heso_coin_trenmoi_wave_map1,
        heso_coin_trenmoi_wave_map2,
        heso_coin_trenmoi_wave_map3,
        heso_coin_trenmoi_wave_map4,
        heso_coin_trenmoi_wave_map5,
        giftgem_when_vitory_mode_easy,
        giftgem_when_vitory_mode_normal,
        giftgem_when_vitory_mode_hard,
        giftgem_when_vitory_mode_legend,
        price_gem_skill_item_explosion,
        price_gem_skill_item_freeze,
        price_gem_skill_item_suppercoin,
        price_gem_skill_item_upgrade,
        pricegem_buy_coin_pack1,
        pricegem_buy_coin_pack2,
        pricegem_buy_coin_pack3,
        pricegem_buy_coin_pack4,
        coin_nhan_duoc_khi_mua_pack1,
        coin_nhan_duoc_khi_mua_pack2,
        coin_nhan_duoc_khi_mua_pack3,
        coin_nhan_duoc_khi_mua_pack4,
        price_gem_buy_heart_pack1,
        price_gem_buy_heart_pack2,
        price_gem_buy_heart_pack3,
        price_gem_buy_heart_pack4,
        heart_nhan_duoc_khi_mua_pack1,
        heart_nhan_duoc_khi_mua_pack2,
        heart_nhan_duoc_khi_mua_pack3,
        heart_nhan_duoc_khi_mua_pack4,
        /// <summary>
        /// Fifty wave limits, ten levels for each of five maps; each goes to its own named
        /// GameConfig field rather than into an array.
        /// </summary>
        max_wave_of_map1_level_1,
        max_wave_of_map1_level_2,
        max_wave_of_map1_level_3,
        max_wave_of_map1_level_4,
        max_wave_of_map1_level_5,
        max_wave_of_map1_level_6,
        max_wave_of_map1_level_7,
        max_wave_of_map1_level_8,
        max_wave_of_map1_level_9,
        max_wave_of_map1_level_10,
        max_wave_of_map2_level_1,
        max_wave_of_map2_level_2,
        max_wave_of_map2_level_3,
        max_wave_of_map2_level_4,
        max_wave_of_map2_level_5,
        max_wave_of_map2_level_6,
        max_wave_of_map2_level_7,
        max_wave_of_map2_level_8,
        max_wave_of_map2_level_9,
        max_wave_of_map2_level_10,
        max_wave_of_map3_level_1,
        max_wave_of_map3_level_2,
        max_wave_of_map3_level_3,
        max_wave_of_map3_level_4,
        max_wave_of_map3_level_5,
        max_wave_of_map3_level_6,
        max_wave_of_map3_level_7,
        max_wave_of_map3_level_8,
        max_wave_of_map3_level_9,
        max_wave_of_map3_level_10,
        max_wave_of_map4_level_1,
        max_wave_of_map4_level_2,
        max_wave_of_map4_level_3,
        max_wave_of_map4_level_4,
        max_wave_of_map4_level_5,
        max_wave_of_map4_level_6,
        max_wave_of_map4_level_7,
        max_wave_of_map4_level_8,
        max_wave_of_map4_level_9,
        max_wave_of_map4_level_10,
        max_wave_of_map5_level_1,
        max_wave_of_map5_level_2,
        max_wave_of_map5_level_3,
        max_wave_of_map5_level_4,
        max_wave_of_map5_level_5,
        max_wave_of_map5_level_6,
        max_wave_of_map5_level_7,
        max_wave_of_map5_level_8,
        max_wave_of_map5_level_9,
        max_wave_of_map5_level_10,
        /// <summary>
        /// Nine tower prices; GetDataToGame and InitializeFirebase handle them in a different order
        /// from this list, which does not matter because every line names its key.
        /// </summary>
        price_gem_tower_soldier,
        price_gem_tower_coinminer,
        price_gem_tower_electric,
        price_gem_tower_fire,
        price_gem_tower_freeze,
        price_gem_tower_gun_machine,
        price_gem_tower_rocket_laucher,
        price_gem_tower_plane_cannon,
        price_gem_tower_cannon,
        /// <summary>
        /// The _0 to _3 suffixes are array indexes: GetDataToGame writes member _k into element k
        /// of the matching GameConfig array, so each of those arrays needs at least four elements.
        /// </summary>
        list_price_gem_extral_damage_0,
        list_price_gem_extral_damage_1,
        list_price_gem_extral_damage_2,
        list_price_gem_extral_damage_3,
        list_percent_extral_damage_0,
        list_percent_extral_damage_1,
        list_percent_extral_damage_2,
        list_percent_extral_damage_3,
        list_price_gem_extral_range_0,
        list_price_gem_extral_range_1,
        list_price_gem_extral_range_2,
        list_price_gem_extral_range_3,
        list_percent_extral_range_0,
        list_percent_extral_range_1,
        list_percent_extral_range_2,
        list_percent_extral_range_3,
        list_price_gem_extral_reload_time_0,
        list_price_gem_extral_reload_time_1,
        list_price_gem_extral_reload_time_2,
        list_price_gem_extral_reload_time_3,
        list_percent_extral_reload_time_0,
        list_percent_extral_reload_time_1,
        list_percent_extral_reload_time_2,
        list_percent_extral_reload_time_3,
    }
    /// <summary>
    /// Chooses the IsDeveloperMode setting in Awake. Release is the first member, so a field never
    /// set in the Inspector holds Release and developer mode stays off.
    /// </summary>
    public enum MODE{
        Release,
        Debug
    }
    
    /// <summary>
    /// Set by the first instance whose Awake runs; any later instance destroys its own GameObject
    /// and leaves this reference unchanged.
    /// </summary>
    public static TheFirebaseRemoteConfig Instance;
    /// <summary>
    /// Starts as UnavailableOther and is overwritten with the result of the dependency check when
    /// that task finishes, so until then it reads as unavailable.
    /// </summary>
    DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;
    /// <summary>
    /// Text of the last fetch outcome, null until FetchComplete first sets it. A failure whose
    /// reason is neither Error nor Throttled leaves the previous text in place.
    /// </summary>
    public string m_strContentNote;
    /// <summary>
    /// Becomes true only after a fetch reports Success and its values have been activated. Nothing
    /// in this class sets it back to false, so it stays true through later failed or pending
    /// fetches.
    /// </summary>
    public bool m_bFetchDataDone;
    /// <summary>
    /// Read once in Awake; changing it afterwards does not alter the settings already assigned to
    /// the library.
    /// </summary>
    public MODE m_eMode;
 
#region unity_methods
    /// <summary>
    /// Runs before Start, so the singleton check, the dependency check and the settings assignment
    /// have all been issued before FetchData is called.
    /// </summary>
    void Awake()
    {
        // The first instance to wake becomes Instance; a later one removes itself.
        if (Instance == null) Instance = this;
        else { Destroy(gameObject); return; }

        // Keeps the object alive when scenes unload; without this a scene change would destroy it,
        // and the fetch flag and note would go with it.
        DontDestroyOnLoad(gameObject);
        // The check runs asynchronously and the lambda is attached with a plain ContinueWith, so
        // it is not marshalled back to Unity's main thread. Awake carries on to the settings code
        // at once without waiting for the result.
        Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
            // Result is read inside the continuation, after the task has finished, so this read
            // does not block.
            dependencyStatus = task.Result;
            // Defaults are registered only when the status is Available; any other status is
            // logged, and this class then registers no defaults.
            if (dependencyStatus == Firebase.DependencyStatus.Available) {
                InitializeFirebase ();
            } else {
                Debug.LogError(
                    "Could not resolve all Firebase dependencies: " + dependencyStatus);
            }
        });

        // A fresh settings object; only IsDeveloperMode is set below, so every other setting keeps
        // the value the constructor gives it.
        ConfigSettings configSettings = new ConfigSettings();

        // Every MODE member has a case, so IsDeveloperMode is always set explicitly: Debug gives
        // true, Release gives false.
        switch (m_eMode)
        {
            case MODE.Debug:
                configSettings.IsDeveloperMode = true;
                break;
            case MODE.Release:
                configSettings.IsDeveloperMode = false;
                break;
        }
        // Applies the settings to the library globally. It runs synchronously in Awake, so it is
        // in place before Start issues the first fetch.
        FirebaseRemoteConfig.Settings = configSettings;
    }
    void Start()
    {
        // One fetch per instance start; any later refresh needs an explicit call to FetchData.
        FetchData();
    }
#endregion
    /// <summary>
    /// Starts a fetch and returns at once; the outcome is handled in FetchComplete. It can be
    /// called again, and each call attaches its own continuation to its own task.
    /// </summary>
    public void FetchData(){
        // A cache expiration of zero asks the library for server values instead of reusing cached
        // ones, so every call counts as a real fetch and can be reported as Throttled.
        Task fetchTask = FirebaseRemoteConfig.FetchAsync (TimeSpan.Zero);
        // ContinueWith passes the fetch task itself to FetchComplete, which can then check whether
        // it was canceled or faulted. Like the dependency continuation, this callback is not
        // marshalled back to Unity's main thread.
        fetchTask.ContinueWith (FetchComplete);
    }
    /// <summary>
    /// Copies every DEFINE_STRING key into GameConfig in one pass. GetValue returns the activated
    /// server value when there is one, otherwise the default from InitializeFirebase, so a call
    /// before activation yields only defaults. Nothing here checks m_bFetchDataDone; the caller
    /// decides when to copy.
    /// </summary>
    public void GetDataToGame()
    {
        // String keys are read with StringValue, so their text reaches GameConfig unchanged.
        GameConfig.NAME_GAME                                    = FirebaseRemoteConfig.GetValue(DEFINE_STRING.name_game.ToString()).StringValue;
        // Numeric keys are read as double and cast to int, which truncates toward zero: a server
        // value of 5.9 gives 5, and -2.7 gives -2.
        GameConfig.gift_gem_when_watch_ads_video                = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.gift_gem_when_watch_ads_video.ToString()).DoubleValue;
        GameConfig.so_enemy_max_moi_lan_ra_tren_mot_wave        = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.so_enemy_max_moi_lan_ra_tren_mot_wave.ToString()).DoubleValue;
        GameConfig.heart_bi_tru_do_boss                         = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.heart_bi_tru_do_boss.ToString()).DoubleValue;
        GameConfig.GIFT_GEM_FOR_FIRST_PLAY_GAME                 = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.giftgem_for_first_playgame.ToString()).DoubleValue;
        GameConfig.EMAIL_USER                                   = FirebaseRemoteConfig.GetValue(DEFINE_STRING.product_email.ToString()).StringValue;
        GameConfig.EMAIL_TO_REPORT                              = FirebaseRemoteConfig.GetValue(DEFINE_STRING.report_email.ToString()).StringValue;
        GameConfig.LINK_HOME                                    = FirebaseRemoteConfig.GetValue(DEFINE_STRING.link_home.ToString()).StringValue;
        GameConfig.LINK_LIKE                                    = FirebaseRemoteConfig.GetValue(DEFINE_STRING.link_like.ToString()).StringValue;
        GameConfig.LINK_FACEBOOK                                = FirebaseRemoteConfig.GetValue(DEFINE_STRING.link_facebook.ToString()).StringValue;
        GameConfig.ADS_ID_BANNER                                = FirebaseRemoteConfig.GetValue(DEFINE_STRING.admob_id_banner.ToString()).StringValue;
        GameConfig.ADS_ID_INTERSTITAL                           = FirebaseRemoteConfig.GetValue(DEFINE_STRING.admob_id_interstitial.ToString()).StringValue;
        GameConfig.ADS_ID_REWARDED_VIDEO                        = FirebaseRemoteConfig.GetValue(DEFINE_STRING.admob_id_rewared_video.ToString()).StringValue;
        // These four keep their fractions by casting to float: the normal default 0.6 arrives as
        // about 0.6f, and the easy default 0 arrives as 0f.
        GameConfig.heso_tangmau_cho_enemy_chedo_easy             = (float)FirebaseRemoteConfig.GetValue(DEFINE_STRING.heso_tangmau_cho_enemy_chedo_easy.ToString()).DoubleValue;
        GameConfig.heso_tangmau_cho_enemy_chedo_normal           = (float)FirebaseRemoteConfig.GetValue(DEFINE_STRING.heso_tangmau_cho_enemy_chedo_normal.ToString()).DoubleValue;
        GameConfig.heso_tangmau_cho_enemy_chedo_hard           = (float)FirebaseRemoteConfig.GetValue(DEFINE_STRING.heso_tangmau_cho_enemy_chedo_hard.ToString()).DoubleValue;
        GameConfig.heso_tangmau_cho_enemy_chedo_legend           = (float)FirebaseRemoteConfig.GetValue(DEFINE_STRING.heso_tangmau_cho_enemy_chedo_legend.ToString()).DoubleValue;
        // Each key here contains _mau_ while the GameConfig field it feeds does not; the pairing
        // exists only in these lines, so renaming either side means editing them by hand.
        GameConfig.heso_congthem_cho_enemy_o_map_1              = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.heso_congthem_mau_cho_enemy_o_map_1.ToString()).DoubleValue;
        GameConfig.heso_congthem_cho_enemy_o_map_2              = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.heso_congthem_mau_cho_enemy_o_map_2.ToString()).DoubleValue;
        GameConfig.heso_congthem_cho_enemy_o_map_3              = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.heso_congthem_mau_cho_enemy_o_map_3.ToString()).DoubleValue;
        GameConfig.heso_congthem_cho_enemy_o_map_4              = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.heso_congthem_mau_cho_enemy_o_map_4.ToString()).DoubleValue;
        GameConfig.heso_congthem_cho_enemy_o_map_5              = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.heso_congthem_mau_cho_enemy_o_map_5.ToString()).DoubleValue;
        GameConfig.heso_coin_trenmoi_wave_map1                  = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.heso_coin_trenmoi_wave_map1.ToString()).DoubleValue;
        GameConfig.heso_coin_trenmoi_wave_map2    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.heso_coin_trenmoi_wave_map2.ToString()).DoubleValue;
        GameConfig.heso_coin_trenmoi_wave_map3    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.heso_coin_trenmoi_wave_map3.ToString()).DoubleValue;
        GameConfig.heso_coin_trenmoi_wave_map4    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.heso_coin_trenmoi_wave_map4.ToString()).DoubleValue;
        GameConfig.heso_coin_trenmoi_wave_map5    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.heso_coin_trenmoi_wave_map5.ToString()).DoubleValue;
        // Victory gem rewards per difficulty, truncated to int like the other counts; the defaults
        // are 3, 5, 7 and 15 from easy to legend.
        GameConfig.giftgem_when_vitory_mode_easy    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.giftgem_when_vitory_mode_easy.ToString()).DoubleValue;
        GameConfig.giftgem_when_vitory_mode_normal    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.giftgem_when_vitory_mode_normal.ToString()).DoubleValue;
        GameConfig.giftgem_when_vitory_mode_hard    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.giftgem_when_vitory_mode_hard.ToString()).DoubleValue;
        GameConfig.giftgem_when_vitory_mode_legend    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.giftgem_when_vitory_mode_legend.ToString()).DoubleValue;
        GameConfig.price_gem_skill_item_explosion     = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.price_gem_skill_item_explosion.ToString()).DoubleValue;
        GameConfig.price_gem_skill_item_freeze     = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.price_gem_skill_item_freeze.ToString()).DoubleValue;
        GameConfig.price_gem_skill_item_suppercoin     = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.price_gem_skill_item_suppercoin.ToString()).DoubleValue;
        GameConfig.price_gem_skill_item_upgrade     = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.price_gem_skill_item_upgrade.ToString()).DoubleValue;
        GameConfig.pricegem_buy_coin_pack1     = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.pricegem_buy_coin_pack1.ToString()).DoubleValue;
        GameConfig.pricegem_buy_coin_pack2     = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.pricegem_buy_coin_pack2.ToString()).DoubleValue;
        GameConfig.pricegem_buy_coin_pack3     = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.pricegem_buy_coin_pack3.ToString()).DoubleValue;
        GameConfig.pricegem_buy_coin_pack4     = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.pricegem_buy_coin_pack4.ToString()).DoubleValue;
        GameConfig.coin_nhan_duoc_khi_mua_pack1    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.coin_nhan_duoc_khi_mua_pack1.ToString()).DoubleValue;
        GameConfig.coin_nhan_duoc_khi_mua_pack2    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.coin_nhan_duoc_khi_mua_pack2.ToString()).DoubleValue;
        GameConfig.coin_nhan_duoc_khi_mua_pack3    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.coin_nhan_duoc_khi_mua_pack3.ToString()).DoubleValue;
        GameConfig.coin_nhan_duoc_khi_mua_pack4    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.coin_nhan_duoc_khi_mua_pack4.ToString()).DoubleValue;
        GameConfig.price_gem_buy_heart_pack1     = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.price_gem_buy_heart_pack1.ToString()).DoubleValue;
        GameConfig.price_gem_buy_heart_pack2     = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.price_gem_buy_heart_pack2.ToString()).DoubleValue;
        GameConfig.price_gem_buy_heart_pack3     = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.price_gem_buy_heart_pack3.ToString()).DoubleValue;
        GameConfig.price_gem_buy_heart_pack4     = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.price_gem_buy_heart_pack4.ToString()).DoubleValue;
        GameConfig.heart_nhan_duoc_khi_mua_pack1    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.heart_nhan_duoc_khi_mua_pack1.ToString()).DoubleValue;
        GameConfig.heart_nhan_duoc_khi_mua_pack2    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.heart_nhan_duoc_khi_mua_pack2.ToString()).DoubleValue;
        GameConfig.heart_nhan_duoc_khi_mua_pack3    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.heart_nhan_duoc_khi_mua_pack3.ToString()).DoubleValue;
        GameConfig.heart_nhan_duoc_khi_mua_pack4    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.heart_nhan_duoc_khi_mua_pack4.ToString()).DoubleValue;
        // Key max_wave_of_mapN_level_M feeds field MAPN_MAX_WAVE_LM; with the defaults, map 1
        // level 1 allows 5 waves and map 5 level 10 allows 30.
        GameConfig.MAP1_MAX_WAVE_L1    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map1_level_1.ToString()).DoubleValue;
        GameConfig.MAP1_MAX_WAVE_L2    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map1_level_2.ToString()).DoubleValue;
        GameConfig.MAP1_MAX_WAVE_L3    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map1_level_3.ToString()).DoubleValue;
        GameConfig.MAP1_MAX_WAVE_L4    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map1_level_4.ToString()).DoubleValue;
        GameConfig.MAP1_MAX_WAVE_L5    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map1_level_5.ToString()).DoubleValue;
        GameConfig.MAP1_MAX_WAVE_L6    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map1_level_6.ToString()).DoubleValue;
        GameConfig.MAP1_MAX_WAVE_L7    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map1_level_7.ToString()).DoubleValue;
        GameConfig.MAP1_MAX_WAVE_L8    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map1_level_8.ToString()).DoubleValue;
        GameConfig.MAP1_MAX_WAVE_L9    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map1_level_9.ToString()).DoubleValue;
        GameConfig.MAP1_MAX_WAVE_L10    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map1_level_10.ToString()).DoubleValue;
        GameConfig.MAP2_MAX_WAVE_L1    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map2_level_1.ToString()).DoubleValue;
        GameConfig.MAP2_MAX_WAVE_L2    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map2_level_2.ToString()).DoubleValue;
        GameConfig.MAP2_MAX_WAVE_L3    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map2_level_3.ToString()).DoubleValue;
        GameConfig.MAP2_MAX_WAVE_L4    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map2_level_4.ToString()).DoubleValue;
        GameConfig.MAP2_MAX_WAVE_L5    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map2_level_5.ToString()).DoubleValue;
        GameConfig.MAP2_MAX_WAVE_L6    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map2_level_6.ToString()).DoubleValue;
        GameConfig.MAP2_MAX_WAVE_L7    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map2_level_7.ToString()).DoubleValue;
        GameConfig.MAP2_MAX_WAVE_L8    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map2_level_8.ToString()).DoubleValue;
        GameConfig.MAP2_MAX_WAVE_L9    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map2_level_9.ToString()).DoubleValue;
        GameConfig.MAP2_MAX_WAVE_L10    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map2_level_10.ToString()).DoubleValue;
        GameConfig.MAP3_MAX_WAVE_L1    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map3_level_1.ToString()).DoubleValue;
        GameConfig.MAP3_MAX_WAVE_L2    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map3_level_2.ToString()).DoubleValue;
        GameConfig.MAP3_MAX_WAVE_L3    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map3_level_3.ToString()).DoubleValue;
        GameConfig.MAP3_MAX_WAVE_L4    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map3_level_4.ToString()).DoubleValue;
        GameConfig.MAP3_MAX_WAVE_L5    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map3_level_5.ToString()).DoubleValue;
        GameConfig.MAP3_MAX_WAVE_L6    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map3_level_6.ToString()).DoubleValue;
        GameConfig.MAP3_MAX_WAVE_L7    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map3_level_7.ToString()).DoubleValue;
        GameConfig.MAP3_MAX_WAVE_L8    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map3_level_8.ToString()).DoubleValue;
        GameConfig.MAP3_MAX_WAVE_L9    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map3_level_9.ToString()).DoubleValue;
        GameConfig.MAP3_MAX_WAVE_L10    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map3_level_10.ToString()).DoubleValue;
        GameConfig.MAP4_MAX_WAVE_L1    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map4_level_1.ToString()).DoubleValue;
        GameConfig.MAP4_MAX_WAVE_L2    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map4_level_2.ToString()).DoubleValue;
        GameConfig.MAP4_MAX_WAVE_L3    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map4_level_3.ToString()).DoubleValue;
        GameConfig.MAP4_MAX_WAVE_L4    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map4_level_4.ToString()).DoubleValue;
        GameConfig.MAP4_MAX_WAVE_L5    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map4_level_5.ToString()).DoubleValue;
        GameConfig.MAP4_MAX_WAVE_L6    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map4_level_6.ToString()).DoubleValue;
        GameConfig.MAP4_MAX_WAVE_L7    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map4_level_7.ToString()).DoubleValue;
        GameConfig.MAP4_MAX_WAVE_L8    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map4_level_8.ToString()).DoubleValue;
        GameConfig.MAP4_MAX_WAVE_L9    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map4_level_9.ToString()).DoubleValue;
        GameConfig.MAP4_MAX_WAVE_L10    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map4_level_10.ToString()).DoubleValue;
        GameConfig.MAP5_MAX_WAVE_L1    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map5_level_1.ToString()).DoubleValue;
        GameConfig.MAP5_MAX_WAVE_L2    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map5_level_2.ToString()).DoubleValue;
        GameConfig.MAP5_MAX_WAVE_L3    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map5_level_3.ToString()).DoubleValue;
        GameConfig.MAP5_MAX_WAVE_L4    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map5_level_4.ToString()).DoubleValue;
        GameConfig.MAP5_MAX_WAVE_L5    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map5_level_5.ToString()).DoubleValue;
        GameConfig.MAP5_MAX_WAVE_L6    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map5_level_6.ToString()).DoubleValue;
        GameConfig.MAP5_MAX_WAVE_L7    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map5_level_7.ToString()).DoubleValue;
        GameConfig.MAP5_MAX_WAVE_L8    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map5_level_8.ToString()).DoubleValue;
        GameConfig.MAP5_MAX_WAVE_L9    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map5_level_9.ToString()).DoubleValue;
        GameConfig.MAP5_MAX_WAVE_L10    = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.max_wave_of_map5_level_10.ToString()).DoubleValue;
        // Tower prices are assigned in a different order from the enum, which is harmless because
        // each line names its own key.
        GameConfig.price_gem_tower_cannon = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.price_gem_tower_cannon.ToString()).DoubleValue;
        GameConfig.price_gem_tower_coinminer = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.price_gem_tower_coinminer.ToString()).DoubleValue;
        GameConfig.price_gem_tower_electric = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.price_gem_tower_electric.ToString()).DoubleValue;
        GameConfig.price_gem_tower_fire = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.price_gem_tower_fire.ToString()).DoubleValue;
        GameConfig.price_gem_tower_freeze = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.price_gem_tower_freeze.ToString()).DoubleValue;
        GameConfig.price_gem_tower_gun_machine = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.price_gem_tower_gun_machine.ToString()).DoubleValue;
        GameConfig.price_gem_tower_plane_cannon = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.price_gem_tower_plane_cannon.ToString()).DoubleValue;
        GameConfig.price_gem_tower_rocket_laucher = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.price_gem_tower_rocket_laucher.ToString()).DoubleValue;
        GameConfig.price_gem_tower_soldier = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.price_gem_tower_soldier.ToString()).DoubleValue;

        // Array elements are written at fixed indexes 0 to 3. Each target array must already exist
        // with at least four elements; otherwise the first bad write throws, and every assignment
        // after it in this method is skipped.
        GameConfig.list_price_gem_extral_damage[0]            = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.list_price_gem_extral_damage_0.ToString()).DoubleValue;
        GameConfig.list_price_gem_extral_damage[1]            = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.list_price_gem_extral_damage_1.ToString()).DoubleValue;
        GameConfig.list_price_gem_extral_damage[2]            = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.list_price_gem_extral_damage_2.ToString()).DoubleValue;
        GameConfig.list_price_gem_extral_damage[3]            = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.list_price_gem_extral_damage_3.ToString()).DoubleValue;

        GameConfig.list_price_gem_extral_range[0]           = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.list_price_gem_extral_range_0.ToString()).DoubleValue;
        GameConfig.list_price_gem_extral_range[1]           = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.list_price_gem_extral_range_1.ToString()).DoubleValue;
        GameConfig.list_price_gem_extral_range[2]           = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.list_price_gem_extral_range_2.ToString()).DoubleValue;
        GameConfig.list_price_gem_extral_range[3]           = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.list_price_gem_extral_range_3.ToString()).DoubleValue;

        GameConfig.list_price_gem_extral_reload_time[0]     = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.list_price_gem_extral_reload_time_0.ToString()).DoubleValue;
        GameConfig.list_price_gem_extral_reload_time[1]     = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.list_price_gem_extral_reload_time_1.ToString()).DoubleValue;
        GameConfig.list_price_gem_extral_reload_time[2]     = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.list_price_gem_extral_reload_time_2.ToString()).DoubleValue;
        GameConfig.list_price_gem_extral_reload_time[3]     = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.list_price_gem_extral_reload_time_3.ToString()).DoubleValue;

        // Percent values are truncated to int like the prices, so a server value of 2.5 becomes 2.
        GameConfig.list_percent_extral_damage[0]             = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.list_percent_extral_damage_0.ToString()).DoubleValue;
        GameConfig.list_percent_extral_damage[1]             = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.list_percent_extral_damage_1.ToString()).DoubleValue;
        GameConfig.list_percent_extral_damage[2]             = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.list_percent_extral_damage_2.ToString()).DoubleValue;
        GameConfig.list_percent_extral_damage[3]             = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.list_percent_extral_damage_3.ToString()).DoubleValue;

        GameConfig.list_percent_extral_range[0]            = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.list_percent_extral_range_0.ToString()).DoubleValue;
        GameConfig.list_percent_extral_range[1]            = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.list_percent_extral_range_1.ToString()).DoubleValue;
        GameConfig.list_percent_extral_range[2]            = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.list_percent_extral_range_2.ToString()).DoubleValue;
        GameConfig.list_percent_extral_range[3]            = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.list_percent_extral_range_3.ToString()).DoubleValue;

        // The last assignments in the method; if an earlier line throws, these arrays keep their
        // old contents while the fields before the failing line already hold new values.
        GameConfig.list_percent_extral_reload_time[0]      = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.list_percent_extral_reload_time_0.ToString()).DoubleValue;
        GameConfig.list_percent_extral_reload_time[1]      = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.list_percent_extral_reload_time_1.ToString()).DoubleValue;
        GameConfig.list_percent_extral_reload_time[2]      = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.list_percent_extral_reload_time_2.ToString()).DoubleValue;
        GameConfig.list_percent_extral_reload_time[3]      = (int)FirebaseRemoteConfig.GetValue(DEFINE_STRING.list_percent_extral_reload_time_3.ToString()).DoubleValue;
    }
    /// <summary>
    /// Registers a local default for each DEFINE_STRING key, so GetValue has usable values before
    /// any fetch succeeds. It is called only from the dependency continuation in Awake, and only
    /// when the status is Available.
    /// </summary>
    private void InitializeFirebase(){
        // Dictionary.Add throws on a repeated key, so listing one member twice would abort here
        // before SetDefaults and leave no defaults registered at all.
        Dictionary<string, System.Object> dicParameters = new Dictionary<string, System.Object>();
        // Values are stored as object; GetDataToGame reads the numeric ones back through
        // DoubleValue, whether they were added as int or as float.
        dicParameters.Add(DEFINE_STRING.name_game.ToString(), "DEFENCE2018");
        // With this default, watching an ad video is worth 5 gems, and a boss hit costs 5 hearts
        // by the heart key two lines below.
        dicParameters.Add(DEFINE_STRING.gift_gem_when_watch_ads_video.ToString(), 5);
        dicParameters.Add(DEFINE_STRING.so_enemy_max_moi_lan_ra_tren_mot_wave.ToString(), 8);
        dicParameters.Add(DEFINE_STRING.heart_bi_tru_do_boss.ToString(), 5);
        dicParameters.Add(DEFINE_STRING.giftgem_for_first_playgame.ToString(), 10);
        dicParameters.Add(DEFINE_STRING.product_email.ToString(), "contact@gamestudio.example");
        dicParameters.Add(DEFINE_STRING.report_email.ToString(), "contact@gamestudio.example");
        dicParameters.Add(DEFINE_STRING.link_home.ToString(), "https://play.google.com/store/apps/developer?id=Example+Studio");
        dicParameters.Add(DEFINE_STRING.link_like.ToString(), "https://play.google.com/store/apps/details?id=com.example.towerdefense");
        dicParameters.Add(DEFINE_STRING.link_facebook.ToString(), "https://play.google.com/store/apps/details?id=com.example.towerdefense");
        dicParameters.Add(DEFINE_STRING.admob_id_banner.ToString(), "ca-app-pub-YOUR_PUBLISHER_ID/YOUR_BANNER_AD_UNIT_ID");
        dicParameters.Add(DEFINE_STRING.admob_id_interstitial.ToString(), "ca-app-pub-YOUR_PUBLISHER_ID/YOUR_INTERSTITIAL_AD_UNIT_ID");
        dicParameters.Add(DEFINE_STRING.admob_id_rewared_video.ToString(), "ca-app-pub-YOUR_PUBLISHER_ID/YOUR_REWARDED_AD_UNIT_ID");
        // The easy default is the int 0 while the other three difficulty defaults are floats; all
        // four are read back through DoubleValue and then cast to float.
        dicParameters.Add(DEFINE_STRING.heso_tangmau_cho_enemy_chedo_easy.ToString(), 0);
        dicParameters.Add(DEFINE_STRING.heso_tangmau_cho_enemy_chedo_normal.ToString(), 0.6f);
        dicParameters.Add(DEFINE_STRING.heso_tangmau_cho_enemy_chedo_hard.ToString(), 1f);
        dicParameters.Add(DEFINE_STRING.heso_tangmau_cho_enemy_chedo_legend.ToString(), 1.8f);
        // Extra-value defaults per map rise from 0 on map 1 through 20, 40 and 80 to 100 on map 5.
        dicParameters.Add(DEFINE_STRING.heso_congthem_mau_cho_enemy_o_map_1.ToString(), 0);
        dicParameters.Add(DEFINE_STRING.heso_congthem_mau_cho_enemy_o_map_2.ToString(), 20);
        dicParameters.Add(DEFINE_STRING.heso_congthem_mau_cho_enemy_o_map_3.ToString(), 40);
        dicParameters.Add(DEFINE_STRING.heso_congthem_mau_cho_enemy_o_map_4.ToString(), 80);
        dicParameters.Add(DEFINE_STRING.heso_congthem_mau_cho_enemy_o_map_5.ToString(), 100);
        // Coin-per-wave defaults fall as maps advance: 20, 15, 10, then 5 for both maps 4 and 5.
        dicParameters.Add(DEFINE_STRING.heso_coin_trenmoi_wave_map1.ToString(), 20);
        dicParameters.Add(DEFINE_STRING.heso_coin_trenmoi_wave_map2.ToString(), 15);
        dicParameters.Add(DEFINE_STRING.heso_coin_trenmoi_wave_map3.ToString(), 10);
        dicParameters.Add(DEFINE_STRING.heso_coin_trenmoi_wave_map4.ToString(), 5);
        dicParameters.Add(DEFINE_STRING.heso_coin_trenmoi_wave_map5.ToString(), 5);
        // Victory gem defaults rise with difficulty: 3 for easy, 5 for normal, 7 for hard, 15 for
        // legend.
        dicParameters.Add(DEFINE_STRING.giftgem_when_vitory_mode_easy.ToString(), 3);
        dicParameters.Add(DEFINE_STRING.giftgem_when_vitory_mode_normal.ToString(), 5);
        dicParameters.Add(DEFINE_STRING.giftgem_when_vitory_mode_hard.ToString(), 7);
        dicParameters.Add(DEFINE_STRING.giftgem_when_vitory_mode_legend.ToString(), 15);
        // Skill item defaults in gems: explosion 12, freeze 8, super coin 10, upgrade 22.
        dicParameters.Add(DEFINE_STRING.price_gem_skill_item_explosion.ToString(), 12);
        dicParameters.Add(DEFINE_STRING.price_gem_skill_item_freeze.ToString(), 8);
        dicParameters.Add(DEFINE_STRING.price_gem_skill_item_suppercoin.ToString(), 10);
        dicParameters.Add(DEFINE_STRING.price_gem_skill_item_upgrade.ToString(), 22);
        // Coin pack defaults: pack 1 costs 5 gems for 100 coins (20 coins per gem), pack 2 costs
        // 10 for 210 (21 per gem), and packs 3 and 4 give about 23.3 coins per gem (350 for 15,
        // 700 for 30).
        dicParameters.Add(DEFINE_STRING.pricegem_buy_coin_pack1.ToString(), 5);
        dicParameters.Add(DEFINE_STRING.pricegem_buy_coin_pack2.ToString(), 10);
        dicParameters.Add(DEFINE_STRING.pricegem_buy_coin_pack3.ToString(), 15);
        dicParameters.Add(DEFINE_STRING.pricegem_buy_coin_pack4.ToString(), 30);
        dicParameters.Add(DEFINE_STRING.coin_nhan_duoc_khi_mua_pack1.ToString(), 100);
        dicParameters.Add(DEFINE_STRING.coin_nhan_duoc_khi_mua_pack2.ToString(), 210);
        dicParameters.Add(DEFINE_STRING.coin_nhan_duoc_khi_mua_pack3.ToString(), 350);
        dicParameters.Add(DEFINE_STRING.coin_nhan_duoc_khi_mua_pack4.ToString(), 700);
        // Heart pack defaults: pack 1 gives 3 hearts for 5 gems and pack 4 gives 18 for 15 gems,
        // so the largest pack gives the most hearts per gem.
        dicParameters.Add(DEFINE_STRING.price_gem_buy_heart_pack1.ToString(), 5);
        dicParameters.Add(DEFINE_STRING.price_gem_buy_heart_pack2.ToString(), 7);
        dicParameters.Add(DEFINE_STRING.price_gem_buy_heart_pack3.ToString(), 10);
        dicParameters.Add(DEFINE_STRING.price_gem_buy_heart_pack4.ToString(), 15);
        dicParameters.Add(DEFINE_STRING.heart_nhan_duoc_khi_mua_pack1.ToString(), 3);
        dicParameters.Add(DEFINE_STRING.heart_nhan_duoc_khi_mua_pack2.ToString(), 8);
        dicParameters.Add(DEFINE_STRING.heart_nhan_duoc_khi_mua_pack3.ToString(), 12);
        dicParameters.Add(DEFINE_STRING.heart_nhan_duoc_khi_mua_pack4.ToString(), 18);

        
        // Tower price defaults range from 18 gems for the coin miner and freeze towers up to 40
        // for the rocket launcher.
        dicParameters.Add(DEFINE_STRING.price_gem_tower_cannon.ToString(), 30);
        dicParameters.Add(DEFINE_STRING.price_gem_tower_coinminer.ToString(), 18);
        dicParameters.Add(DEFINE_STRING.price_gem_tower_electric.ToString(), 30);
        dicParameters.Add(DEFINE_STRING.price_gem_tower_fire.ToString(), 22);
        dicParameters.Add(DEFINE_STRING.price_gem_tower_freeze.ToString(), 18);
        dicParameters.Add(DEFINE_STRING.price_gem_tower_gun_machine.ToString(), 20);
        dicParameters.Add(DEFINE_STRING.price_gem_tower_plane_cannon.ToString(), 35);
        dicParameters.Add(DEFINE_STRING.price_gem_tower_rocket_laucher.ToString(), 40);
        dicParameters.Add(DEFINE_STRING.price_gem_tower_soldier.ToString(), 22);
        // Wave defaults never drop as the level rises on any map: map 1 goes from 5 to 25, map 2
        // from 15 to 26 with 25 repeated for levels 7 to 9, and maps 3 to 5 from 15 to 30.
        dicParameters.Add(DEFINE_STRING.max_wave_of_map1_level_1.ToString(), 5);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map1_level_2.ToString(), 7);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map1_level_3.ToString(), 9);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map1_level_4.ToString(), 12);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map1_level_5.ToString(), 15);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map1_level_6.ToString(), 18);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map1_level_7.ToString(), 20);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map1_level_8.ToString(), 21);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map1_level_9.ToString(), 24);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map1_level_10.ToString(), 25);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map2_level_1.ToString(), 15);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map2_level_2.ToString(), 18);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map2_level_3.ToString(), 20);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map2_level_4.ToString(), 21);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map2_level_5.ToString(), 23);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map2_level_6.ToString(), 24);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map2_level_7.ToString(), 25);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map2_level_8.ToString(), 25);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map2_level_9.ToString(), 25);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map2_level_10.ToString(), 26);

        dicParameters.Add(DEFINE_STRING.max_wave_of_map3_level_1.ToString(), 15);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map3_level_2.ToString(), 16);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map3_level_3.ToString(), 18);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map3_level_4.ToString(), 20);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map3_level_5.ToString(), 21);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map3_level_6.ToString(), 22);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map3_level_7.ToString(), 25);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map3_level_8.ToString(), 26);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map3_level_9.ToString(), 28);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map3_level_10.ToString(), 30);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map4_level_1.ToString(), 15);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map4_level_2.ToString(), 16);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map4_level_3.ToString(), 18);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map4_level_4.ToString(), 20);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map4_level_5.ToString(), 21);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map4_level_6.ToString(), 22);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map4_level_7.ToString(), 25);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map4_level_8.ToString(), 26);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map4_level_9.ToString(), 28);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map4_level_10.ToString(), 30);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map5_level_1.ToString(), 15);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map5_level_2.ToString(), 16);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map5_level_3.ToString(), 18);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map5_level_4.ToString(), 20);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map5_level_5.ToString(), 21);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map5_level_6.ToString(), 22);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map5_level_7.ToString(), 25);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map5_level_8.ToString(), 26);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map5_level_9.ToString(), 28);
        dicParameters.Add(DEFINE_STRING.max_wave_of_map5_level_10.ToString(), 30);

        // Tiers 0 to 3 pair a gem price with a percent at the same index; with the defaults,
        // damage tier 0 costs 79 gems for 2 percent and tier 3 costs 205 gems for 15 percent.
        dicParameters.Add(DEFINE_STRING.list_price_gem_extral_damage_0.ToString(), 79);
        dicParameters.Add(DEFINE_STRING.list_price_gem_extral_damage_1.ToString(), 129);
        dicParameters.Add(DEFINE_STRING.list_price_gem_extral_damage_2.ToString(), 189);
        dicParameters.Add(DEFINE_STRING.list_price_gem_extral_damage_3.ToString(), 205);

        dicParameters.Add(DEFINE_STRING.list_percent_extral_damage_0.ToString(), 2);
        dicParameters.Add(DEFINE_STRING.list_percent_extral_damage_1.ToString(), 5);
        dicParameters.Add(DEFINE_STRING.list_percent_extral_damage_2.ToString(), 7);
        dicParameters.Add(DEFINE_STRING.list_percent_extral_damage_3.ToString(), 15);
        
        // Range tiers use the same percents as damage (2, 5, 7, 15) at lower prices, from 67 up to
        // 189 gems.
        dicParameters.Add(DEFINE_STRING.list_price_gem_extral_range_0.ToString(), 67);
        dicParameters.Add(DEFINE_STRING.list_price_gem_extral_range_1.ToString(), 95);
        dicParameters.Add(DEFINE_STRING.list_price_gem_extral_range_2.ToString(), 135);
        dicParameters.Add(DEFINE_STRING.list_price_gem_extral_range_3.ToString(), 189);

        dicParameters.Add(DEFINE_STRING.list_percent_extral_range_0.ToString(), 2);
        dicParameters.Add(DEFINE_STRING.list_percent_extral_range_1.ToString(), 5);
        dicParameters.Add(DEFINE_STRING.list_percent_extral_range_2.ToString(), 7);
        dicParameters.Add(DEFINE_STRING.list_percent_extral_range_3.ToString(), 15);

        // Reload tiers again use percents 2, 5, 7 and 15, priced from 85 up to 249 gems.
        dicParameters.Add(DEFINE_STRING.list_price_gem_extral_reload_time_0.ToString(), 85);
        dicParameters.Add(DEFINE_STRING.list_price_gem_extral_reload_time_1.ToString(), 128);
        dicParameters.Add(DEFINE_STRING.list_price_gem_extral_reload_time_2.ToString(), 168);
        dicParameters.Add(DEFINE_STRING.list_price_gem_extral_reload_time_3.ToString(), 249);

        dicParameters.Add(DEFINE_STRING.list_percent_extral_reload_time_0.ToString(), 2);
        dicParameters.Add(DEFINE_STRING.list_percent_extral_reload_time_1.ToString(), 5);
        dicParameters.Add(DEFINE_STRING.list_percent_extral_reload_time_2.ToString(), 7);
        dicParameters.Add(DEFINE_STRING.list_percent_extral_reload_time_3.ToString(), 15);

        // Registers the whole dictionary in one call; until fetched values are activated, GetValue
        // answers from these entries.
        FirebaseRemoteConfig.SetDefaults(dicParameters);
        // Logged only after SetDefaults returns, so seeing this line means the defaults are in
        // place.
        Debug.Log("RemoteConfig configured and ready!");
    }
    /// <summary>
    /// Handles the end of a fetch in two separate steps: the first chain only logs the task's
    /// state, and the switch after it acts on the library's Info record, which alone decides
    /// whether values are activated.
    /// </summary>
    private void FetchComplete(Task fetchTask){
        // Canceled and faulted are checked first because IsCompleted is also true in those states;
        // the third branch is therefore reached only by a task that ran to completion.
        if (fetchTask.IsCanceled) {
            Debug.Log("Fetch canceled.");
        } else if (fetchTask.IsFaulted) {
            Debug.Log("Fetch encountered an error.");
        } else if (fetchTask.IsCompleted) {
            Debug.Log("Fetch completed successfully!");
        }

        // Info describes the latest fetch known to the library, so the switch below reacts to that
        // status and not to fetchTask.
        ConfigInfo info = FirebaseRemoteConfig.Info;
        switch (info.LastFetchStatus) {
            // Only a successful fetch activates values; after ActivateFetched, GetValue returns
            // the fetched values in place of the defaults.
            case LastFetchStatus.Success:
                FirebaseRemoteConfig.ActivateFetched();
                // FetchTime is turned into text with the default DateTime formatting of the
                // current culture.
                m_strContentNote = string.Format(
                    "Remote data loaded and ready (last fetch time {0}).",
                    info.FetchTime);
                Debug.Log(m_strContentNote);
                // Set last in this case, after activation and the note, so the flag turns true
                // only once both have happened.
                m_bFetchDataDone = true;
                break;
            // A failure neither activates anything nor changes m_bFetchDataDone, so the previously
            // activated values or the defaults stay in use.
            case LastFetchStatus.Failure:
                // Only Error and Throttled set a note; any other failure reason leaves
                // m_strContentNote as it was.
                switch (info.LastFetchFailureReason) {
                    case FetchFailureReason.Error:
                        m_strContentNote = "Fetch failed for unknown reason";
                        Debug.Log(m_strContentNote);
                        break;
                    case FetchFailureReason.Throttled:
                        // The time the throttle ends is appended to the note as text, so a caller
                        // showing the note can tell when another fetch is worth trying.
                        m_strContentNote = "Fetch throttled until " + info.ThrottledEndTime;
                        Debug.Log(m_strContentNote);
                        break;
                }
                break;
            // Pending means the library has not finished a fetch, so nothing is activated and the
            // done flag stays as it was.
            case LastFetchStatus.Pending:
                m_strContentNote = "Latest Fetch call still pending.";
                Debug.Log(m_strContentNote);
                break;
        }
    }
}
