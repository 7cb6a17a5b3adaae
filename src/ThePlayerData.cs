/*
 * Plain record that XmlSerializer writes to and reads from the save file, with every value a
 * public field. Enums are stored as ints: Player_Difficultt holds a DIFFCULT ordinal and each
 * Extral_* field holds a LEVEL_EXTRAL ordinal.
 */
using UnityEngine;

public class ThePlayerData {
    //MAP-GAMEPLAY -> DIFFCULT
    public int Player_MaxTowerOnWar;
    public int Player_Difficultt;
    public int Player_Gem;
    public int iSkill_SlowDown;
    public int iSkill_Explosion;
    public int iSkill_LevelUp;
    public int iSkill_SupperCoin;
    //MAP-GAMEPLAY -> TOWER PALANCE
    //SOLDIER
    public int Extral_Dis_Soldier;
    public int Extral_Dam_Soldier;
    public int Extral_Reload_Soldier;
    //CANON
    public int Extral_Dis_Canon;
    public int Extral_Dam_Canon;
    public int Extral_Reload_Canon;
    //THUNDER
    public int Extral_Dis_Thunder;
    public int Extral_Dam_Thunder;
    public int Extral_Reload_Thunder;
    //PLANE CANON
    public int Extral_Dis_PlaneCanon;
    public int Extral_Dam_PlaneCanon;
    public int Extral_Reload_PlaneCanon;
    //ROCKET LAUCHERS
    public int Extral_Dis_RocketLaucher;
    public int Extral_Dam_RocketLaucher;
    public int Extral_Reload_RocketLaucher;
    //FIRE
    public int Extral_Dis_Fire;
    public int Extral_Dam_Fire;
    public int Extral_Reload_Fire;
    //GUNMACHINE
    public int Extral_Dis_GunMachine;
    public int Extral_Dam_GunMachine;
    public int Extral_Reload_GunMachine;
    //FREEZE
    public int Extral_Dis_Freeze;
    public int Extral_Dam_Freeze;
    public int Extral_Reload_Freeze;
    //GOLD-MINER
    public int Extral_Dis_GoldMiner;
    public int Extral_Dam_GoldMiner;
    public int Extral_Reload_GoldMiner;
    /// <summary>
    /// Stars for the first five maps in list order. A new record has 10 zero slots, but
    /// deserializing creates arrays of whatever length the file holds.
    /// </summary>
    public int[] LIST_START_MAP_1 = new int[10];
    public int[] LIST_START_MAP_2 = new int[10];
    public int[] LIST_START_MAP_3 = new int[10];
    public int[] LIST_START_MAP_4 = new int[10];
    public int[] LIST_START_MAP_5 = new int[10];
}
