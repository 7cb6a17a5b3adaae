/*
 * Drives the popup for a placed tower. SetTheTower binds a TheTower and fills in its name, level
 * sprite, prices, stats with the gain to the next level, and target icons. Button_LevelUp spends
 * coins, raises the tower's level, sets m_bControlUpgradeAndSell and calls SetTheTower again so
 * the prices are recalculated for the new level. Button_Sell destroys the tower and refunds its
 * sell price. Awake stores the latest instance in Instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TheTowerProperties : MonoBehaviour {

	public static TheTowerProperties Instance;

	public Button m_buSell;
	public Button m_buLevelUp;

	[Space(20)]
	public Image m_imaTowerLevel;
	public Image m_imaTowerSprite;

	[Space(20)]
	public Image m_imaIconShotSoldier;
	public Image m_imaIconShotTank;
	public Image m_imaIconShotPlane;

	[Space(20)]
	public Text m_txtTowerName;
	public Text m_txtTowerLevel;
	public Text m_txtTowerContentDamage;
	public Text m_txtTowerContentRange;
	public Text m_txtTowerContentReloadTime;

	/// <summary>
	/// SetTheTower must set this before either button is pressed, or both handlers dereference
	/// null.
	/// </summary>
	TheTower m_theTower;

	/// <summary>
	/// Set by a successful upgrade so that the next SetTheTower call recalculates the prices for the
	/// tower's level.
	/// </summary>
	private bool m_bControlUpgradeAndSell;

	void Awake () {
		Instance = this;
	}

	// Use this for initialization
	void Start () {
		m_buSell.onClick.AddListener(delegate() {
			Button_Sell();
		});

		m_buLevelUp.onClick.AddListener(delegate() {
			Button_LevelUp();
		});
	}
		
	public void SetTheTower (TheTower _theTower) {
		m_theTower = _theTower;
		// Only runs after an upgrade, so reopening the popup on the same tower does not scale
		// its prices again.
		if (m_bControlUpgradeAndSell) { // neu bam button upgrade thi cho chay
			// The new prices are computed from the current ones and the new level index, so each
			// upgrade builds on the result of the previous one.
			m_theTower.SetTowerUpgradePrice (GameConfig.CalUpgradePrice (m_theTower.GetTowerUpgradePrice (), (int)m_theTower.m_eTowerLevel));
			m_theTower.SetTowerSellPrice (GameConfig.CalSellPrice (m_theTower.GetTowerSellPrice (), (int)m_theTower.m_eTowerLevel));
			m_bControlUpgradeAndSell = false;
		}

		Debug.Log ("LEVEL: " + (int)m_theTower.m_eTowerLevel);
		
		m_buSell.GetComponentInChildren<Text>().text = "SELL: " + m_theTower.GetTowerSellPrice() + " $";
		
		if (m_theTower.m_objSensor) {
			m_theTower.m_objSensor.GetComponent<Animator>().Play(0);
		}

		// Level_7 is the cap: the button shows MAX LEVEL and Button_LevelUp ignores presses.
		if (m_theTower.m_eTowerLevel == TheTowerManager.TOWER_LEVEL.Level_7) {
			m_buLevelUp.GetComponentInChildren<Text>().text = "MAX LEVEL";
		} else {
			m_buLevelUp.GetComponentInChildren<Text>().text = "UPGRADE: " + m_theTower.GetTowerUpgradePrice() + " $";
		}

		m_txtTowerName.text = m_theTower.GetTowerName();
		// The level value indexes the sprite array directly: Level_3 is index 2 and is shown as
		// LEVEL 3 below.
		m_imaTowerLevel.sprite = TheTowerManager.Instance.ARRAY_LEVEL_SPRITE [(int)m_theTower.m_eTowerLevel];
		// INDEX_TOWER_IN_LIST_MANAGER must be a valid index into the manager's tower list.
		m_imaTowerSprite.sprite = TheTowerManager.Instance.LIST_TOWER_IN_GAME[m_theTower.INDEX_TOWER_IN_LIST_MANAGER].Tower_IconSpriteProperty;
		m_txtTowerLevel.text = "LEVEL " + ((int)m_theTower.m_eTowerLevel + 1);

		// The gains stay 0 at Level_7, where level + 1 would read past the seven-level table.
		// Below the cap, LIST_CONFIG_DAMAGE_AND_TIMESHOT needs a row for the next level.
		float absTimeReload = 0, absDamage = 0;
		if (m_theTower.m_eTowerLevel != TheTowerManager.TOWER_LEVEL.Level_7) {
			// The gains are absolute differences under fixed minus and plus signs. For example, a
			// reload of 2 now and 1.5 at the next level shows (-0.5).
			absTimeReload = Mathf.Abs (m_theTower.LIST_CONFIG_DAMAGE_AND_TIMESHOT [(int)m_theTower.m_eTowerLevel + 1].Tower_TimeShot - m_theTower.GetTowerReloadTime());
			absDamage = Mathf.Abs (m_theTower.GetTowerDamage () - m_theTower.LIST_CONFIG_DAMAGE_AND_TIMESHOT [(int)m_theTower.m_eTowerLevel + 1].Tower_Damage);
		}

		// Gold miners label their damage value as COIN and show no range. Freeze towers label it
		// SlOW TIME.
		if (m_theTower.Tower_Tyle == TheTowerManager.TOWER_TYLE.Tower_GoldMiner) {
			m_txtTowerContentReloadTime.text = "RELOAD TIME     " + m_theTower.GetTowerReloadTime () + "  (-" + absTimeReload + ")";
			m_txtTowerContentDamage.text = "COIN     " + m_theTower.GetTowerDamage () + "  (+" + absDamage + ")";
			m_txtTowerContentRange.text = "---     ";
		} else if (m_theTower.Tower_Tyle == TheTowerManager.TOWER_TYLE.Tower_Freeze) {
			m_txtTowerContentReloadTime.text = "RELOAD TIME     " + m_theTower.GetTowerReloadTime () + "  (-" + absTimeReload + ")";
			m_txtTowerContentDamage.text = "SlOW TIME     " + m_theTower.GetTowerDamage () + "  (+" + absDamage + ")";
			m_txtTowerContentRange.text = "RANGE     " + m_theTower.GetTowerShotDistance ();
		} else {
			m_txtTowerContentReloadTime.text = "RELOAD TIME     " + m_theTower.GetTowerReloadTime () + "  (-" + absTimeReload + ")";
			m_txtTowerContentDamage.text = "DAMAGE     " + m_theTower.GetTowerDamage () + "  (+" + absDamage + ")";
			m_txtTowerContentRange.text = "RANGE     " + m_theTower.GetTowerShotDistance ();
		}
	

		// White marks a target class the tower can hit and gray one it cannot. The only-plane flag
		// wins, and gold miners gray out all three icons unless that flag is set.
		if (m_theTower.m_bOnlyShotPlane) { // chi ban duoc may bay
			m_imaIconShotPlane.color = Color.white;
			m_imaIconShotTank.color = Color.gray;
			m_imaIconShotSoldier.color = Color.gray;
		} else {
			if (m_theTower.m_bCanShotPlane) {
				m_imaIconShotPlane.color = Color.white;
				m_imaIconShotTank.color = Color.white;
				m_imaIconShotSoldier.color = Color.white;
			} else {
				m_imaIconShotPlane.color = Color.gray;
				m_imaIconShotTank.color = Color.white;
				m_imaIconShotSoldier.color = Color.white;
			}

			if (m_theTower.Tower_Tyle == TheTowerManager.TOWER_TYLE.Tower_GoldMiner) {
				m_imaIconShotPlane.color = Color.gray;
				m_imaIconShotTank.color = Color.gray;
				m_imaIconShotSoldier.color = Color.gray;
			}
		}
	}
	
	/// <summary>
	/// The sell price is read after Destroy is called. This works because Unity destroys the object
	/// only at the end of the frame.
	/// </summary>
	void Button_Sell() {
		TheAudioManager.Instance_So.Sound_SellTower ();
		Destroy (m_theTower.gameObject);
		ThePlayerManager.Instance.Player_Coin += m_theTower.GetTowerSellPrice();
		GameConfig.ShowText (TheUI_Gameplay.Instance.m_txtPlayerCoin, ThePlayerManager.Instance.Player_Coin.ToString());
		MainCode_Gameplay.Instance.m_isShowingUI = false;
		GameConfig.HidePopup (gameObject);
	}
	
	void Button_LevelUp() {
		// At Level_7 a press changes nothing.
		if (m_theTower.m_eTowerLevel != TheTowerManager.TOWER_LEVEL.Level_7) {
			// The check uses >=, so an exact balance pays: 120 coins for a 120 upgrade leave 0.
			if (ThePlayerManager.Instance.Player_Coin >= m_theTower.GetTowerUpgradePrice()) {
				ThePlayerManager.Instance.Player_Coin -= m_theTower.GetTowerUpgradePrice ();
				GameConfig.ShowText (TheUI_Gameplay.Instance.m_txtPlayerCoin, ThePlayerManager.Instance.Player_Coin.ToString());
				TheAudioManager.Instance_So.Sound_TowerLevelUp();
				m_theTower.m_eTowerLevel ++;
				m_theTower.Tower_SetLevelSprite();
				// Turning the effect off and back on restarts it, even if it is still playing from
				// an earlier upgrade.
				m_theTower.m_objEffLevelUp.SetActive (false);
				m_theTower.m_objEffLevelUp.SetActive (true);
				m_bControlUpgradeAndSell = true;
				SetTheTower (m_theTower);
			} else {
				ThePopUpManager.Instance.ShowScreen_Note (ScreenNotice.NOTIEC_TYLE.NotEnoughtCoin);
			}
		}
	}

	/// <summary>
	/// The range circle is hidden when the popup closes. The pooler is checked first because its
	/// instance can be missing.
	/// </summary>
	void OnDisable () {
		if (ThePoolerManager.Instance) {
			ThePoolerManager.Instance.TurnOnOffCircleTowerProperties (false, Vector2.zero);
		}
	}
}
