/*
 * Holds the designer-edited tower and enemy tables in a singleton that persists across scenes.
 * Each TOWER_CONFIG row carries one tower type's sprites, prefab, prices and extra-level settings.
 * UpdateParaTowerFromServerFirebaseRemoteConfig overwrites each row's price from GameConfig and
 * derives the sell and upgrade bases from it. Awake makes the newest copy the instance, and
 * OnDisable clears the static reference.
 */
using UnityEngine;
using System.Collections.Generic;

public class TheTowerManager : MonoBehaviour {

	/// <summary>
	/// Other code casts these values to int as indexes, so Level_1 is 0 and Level_7 is 6.
	/// </summary>
	public enum TOWER_LEVEL {
		Level_1,
		Level_2,
		Level_3,
		Level_4,
		Level_5,
		Level_6,
		Level_7
	}

	public enum TOWER_TYLE {
		Tower_Soldier,
		Tower_Canon,
		Tower_Thunder,
		Tower_PlaneCanon,
		Tower_RocketLaucher,
		Tower_Fire,
		Tower_GunMachine,
		Tower_Freeze,
		Tower_GoldMiner
	}

	public enum LEVEL_EXTRAL {
		NotYet,
		Level1,
		Level2,
		Level3,
		Level4
	}

	[System.Serializable]
	public struct TOWER_CONFIG {
		[Space(20)]
		public string Tower_Name;
		public TOWER_TYLE Tower_Tyle;
		public string Tower_Content;

		[Space(20)]
		[Header("Sprite config")]
		public Sprite Tower_IconButton;
		public Sprite Tower_IconSpriteProperty;

		[Space(20)]
		[Header("Price config")]
		public int Tower_Price;
		public int Tower_BaseUpgradePrice; //base khi len level
		public int Tower_BaseSellPrice; // base khi ban level

		public GameObject Tower_Prefab;

		[Space(20)]
		public LEVEL_EXTRAL Extral_Distance;
		public LEVEL_EXTRAL Extral_Damage;
		public LEVEL_EXTRAL Extral_ReloadTime;
	}

	[System.Serializable]
	public struct CONFIG_DAMAGE_AND_TIME_FOR_LEVEL {
		public TOWER_LEVEL Tower_Level;
		public float Tower_TimeShot;
		public int Tower_Damage;
	}

	public static TheTowerManager Instance;
		
	[Space(20)]
	[Header("TOWER LEVEL SPRITE")]
	public Sprite[] ARRAY_LEVEL_SPRITE;

	[Space(20)]
	[Header("LIST TOWER IN GAME")]
	public List <TOWER_CONFIG> LIST_TOWER_IN_GAME;

	[Space(20)]
	[Header("LIST ENEMY IN GAME")]
	public List <ENEMY_CONFIG> LIST_ENEMY_IN_GAME;

	public enum ENEMY_GROUP {
		Soldier,
		Tank,
		Fly
	}

	public enum ENEMY_TYLE {
		E_Soldier,
		E_KhinhKhi,
		E_TankFly,
		E_Tank1,
		E_Tank2,
		E_Tank3,
		E_Tank4,
		E_Tank5,
		E_Tank6,
		E_Tank7,
		E_Flying_1,
		E_Flying_2,
		E_Flying_3,
		E_Flying_4,
		E_Flying_5,
		E_Flying_6,
		E_Spider
	}

	[System.Serializable]
	public struct ENEMY_CONFIG {
		public string Enemy_Name;
		public ENEMY_TYLE Enemy_Tyle;
		public string Enemy_Content;
		public GameObject Enemy_Prefab;
	}
		
	/// <summary>
	/// A second instance destroys the earlier one's GameObject and takes over, so a manager placed
	/// in a later scene replaces the persisted copy.
	/// </summary>
	void Awake () {
		if (Instance == null) {
			Instance = this;
		} else {
			Destroy(Instance.gameObject);
			Instance = this;
		}
		// DontDestroyOnLoad keeps the whole GameObject, and Unity only applies it to root objects.
		DontDestroyOnLoad (this);
	}

	public void UpdateParaTowerFromServerFirebaseRemoteConfig() {
		for (int i = 0; i < LIST_TOWER_IN_GAME.Count; i++) {
			// T is a copy of the row. Without the write-back at the end of the loop, every change
			// here would be lost.
			var T = LIST_TOWER_IN_GAME[i];
			switch (T.Tower_Tyle) {
			case TOWER_TYLE.Tower_Soldier:
				T.Tower_Price = GameConfig.price_gem_tower_soldier;
				break;
			case TOWER_TYLE.Tower_Canon:
				T.Tower_Price = GameConfig.price_gem_tower_cannon;
				break;
			case TOWER_TYLE.Tower_Thunder:
				T.Tower_Price = GameConfig.price_gem_tower_electric;
				break;
			case TOWER_TYLE.Tower_PlaneCanon:
				T.Tower_Price = GameConfig.price_gem_tower_plane_cannon;
				break;
			case TOWER_TYLE.Tower_RocketLaucher:
				T.Tower_Price = GameConfig.price_gem_tower_rocket_laucher;
				break;
			case TOWER_TYLE.Tower_Fire:
				T.Tower_Price = GameConfig.price_gem_tower_fire;
				break;
			case TOWER_TYLE.Tower_GunMachine:
				T.Tower_Price = GameConfig.price_gem_tower_gun_machine;
				break;
			case TOWER_TYLE.Tower_Freeze:
				T.Tower_Price = GameConfig.price_gem_tower_freeze;
				break;
			case TOWER_TYLE.Tower_GoldMiner:
				T.Tower_Price = GameConfig.price_gem_tower_coinminer;
				break;
			}

			// Sell is half the price and upgrade a third, truncated by the int cast: a price of
			// 100 gives a sell base of 50 and an upgrade base of 33.
			T.Tower_BaseSellPrice = (int)(T.Tower_Price*1.0f/2);
			T.Tower_BaseUpgradePrice = (int)(T.Tower_Price*1.0f/3);

			LIST_TOWER_IN_GAME [i] = T;
		}
	}

	/// <summary>
	/// Clears the static reference while it is still this copy, so callers that test Instance see it
	/// as gone and a newer copy that took over stays registered.
	/// </summary>
	void OnDisable () {
		if (Instance == this) Instance = null;
	}
}
