/*
 * Runs the shop tab where gems buy single skill charges. The four buy handlers follow one path.
 * Each checks the gem balance against its GameConfig price, deducts the price and raises its
 * counter on ThePlayerManager. Then it refreshes this tab and the parent ScreenShop, plays a sound
 * and the button parent's Animator, and sends an analytics event. When the balance is short, the
 * not-enough-gem notice opens instead and nothing changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenItemSkill : MonoBehaviour {

	/// <summary>
	/// The parent shop screen, refreshed after every successful purchase so both screens show the
	/// changed state.
	/// </summary>
	[SerializeField] private ScreenShop _screenShop;

	[SerializeField] private Button m_buSupperCoin, m_buExplosion, m_buUpgrade, m_buFreeze;

	[Space(20)]
	[SerializeField] private Text m_txtNumberSupperCoin, m_txtNumberExplosion, m_txtNumberUpgrade, m_txtNumberFreeze;

	// Use this for initialization
	void Start () {
		m_buSupperCoin.onClick.AddListener(delegate() {
			ButtonBuySupperCoin();
		});
		m_buExplosion.onClick.AddListener(delegate() {
			ButtonBuyExplosion();
		});
		m_buUpgrade.onClick.AddListener(delegate() {
			ButtonBuyUpgrade();
		});
		m_buFreeze.onClick.AddListener(delegate() {
			ButtonBuyFreeze();
		});
	}

	/// <summary>
	/// Counts and prices are rebuilt each time the tab opens, not only once in Start.
	/// </summary>
	void OnEnable () {
		UpdateTextUI ();
	}

	/// <summary>
	/// Counts and gems are written to disk only when the screen closes, not on each purchase.
	/// </summary>
	void OnDisable () {
		TheDataStorage.Instance.SaveGem ();
		TheDataStorage.Instance.SaveSkill ();
		TheDataStorage.Instance.SaveAllDataToFile ();
	}

	void ButtonBuySupperCoin () {
		// The check uses >=, so a balance equal to the price still buys: 10 gems at a price of 10
		// leave 0.
		if (ThePlayerManager.Instance.Player_Gem >= GameConfig.price_gem_skill_item_suppercoin) {
			ThePlayerManager.Instance.Player_Gem -= GameConfig.price_gem_skill_item_suppercoin;
			ThePlayerManager.Instance.m_iNumberOfSupperCoin ++;
			UpdateTextUI ();
			_screenShop.UpdateTextUi ();
			TheAudioManager.Instance_So.Sound_BuyItemDone ();
			// The button's parent must carry an Animator, or this line throws after the gems have
			// already been spent.
			this.m_buSupperCoin.transform.parent.GetComponent<Animator> ().Play (0);

			TheFirebaseAnalytics.Instance.SentEvent_BuyItem ("SupperCoin");
		} else {
			ThePopUpManager.Instance.ShowScreen_Note (ScreenNotice.NOTIEC_TYLE.NotEnoughtGem);
		}
	}

	void ButtonBuyExplosion () {
		if (ThePlayerManager.Instance.Player_Gem >= GameConfig.price_gem_skill_item_explosion) {
			ThePlayerManager.Instance.Player_Gem -= GameConfig.price_gem_skill_item_explosion;
			ThePlayerManager.Instance.m_iNumberOfExplosion ++;
			UpdateTextUI ();
			_screenShop.UpdateTextUi ();
			TheAudioManager.Instance_So.Sound_BuyItemDone ();
			this.m_buExplosion.transform.parent.GetComponent<Animator> ().Play (0);

			TheFirebaseAnalytics.Instance.SentEvent_BuyItem ("Explosion");
		} else {
			ThePopUpManager.Instance.ShowScreen_Note (ScreenNotice.NOTIEC_TYLE.NotEnoughtGem);
		}
	}

	void ButtonBuyUpgrade () {
		if (ThePlayerManager.Instance.Player_Gem >= GameConfig.price_gem_skill_item_upgrade) {
			ThePlayerManager.Instance.Player_Gem -= GameConfig.price_gem_skill_item_upgrade;
			// The Upgrade button raises m_iNumberOfLevelUp.
			ThePlayerManager.Instance.m_iNumberOfLevelUp ++;
			UpdateTextUI ();
			_screenShop.UpdateTextUi ();
			TheAudioManager.Instance_So.Sound_BuyItemDone ();
			this.m_buUpgrade.transform.parent.GetComponent<Animator> ().Play (0);

			TheFirebaseAnalytics.Instance.SentEvent_BuyItem ("Upgrade");
		} else {
			ThePopUpManager.Instance.ShowScreen_Note (ScreenNotice.NOTIEC_TYLE.NotEnoughtGem);
		}
	}

	void ButtonBuyFreeze () {
		if (ThePlayerManager.Instance.Player_Gem >= GameConfig.price_gem_skill_item_freeze) {
			ThePlayerManager.Instance.Player_Gem -= GameConfig.price_gem_skill_item_freeze;
			// The Freeze button raises m_iNumberOfSlowdown.
			ThePlayerManager.Instance.m_iNumberOfSlowdown ++;
			UpdateTextUI ();
			_screenShop.UpdateTextUi ();
			TheAudioManager.Instance_So.Sound_BuyItemDone ();
			this.m_buFreeze.transform.parent.GetComponent<Animator> ().Play (0);
			TheFirebaseAnalytics.Instance.SentEvent_BuyItem ("Freeze");
		} else {
			ThePopUpManager.Instance.ShowScreen_Note (ScreenNotice.NOTIEC_TYLE.NotEnoughtGem);
		}
	}

	void UpdateTextUI () {
		// The badge font size follows screen width with integer division: a 1080-pixel-wide screen
		// gives 1080 / 40 = 27.
		int _size = Screen.width / 40;

		// The leading spaces and the size and color tags place the count beside a white (+1)
		// label. The Text needs rich text enabled for the tags to render.
		m_txtNumberSupperCoin.text = "       " + ThePlayerManager.Instance.m_iNumberOfSupperCoin + "     <color=white><size=" + _size + ">(+1)</size></color>";
		m_txtNumberExplosion.text = "       " + ThePlayerManager.Instance.m_iNumberOfExplosion + "     <color=white><size=" + _size + ">(+1)</size></color>";
		m_txtNumberUpgrade.text = "       " + ThePlayerManager.Instance.m_iNumberOfLevelUp + "     <color=white><size=" + _size + ">(+1)</size></color>";
		// This line has four spaces before the tag where the others have five.
		m_txtNumberFreeze.text = "       " + ThePlayerManager.Instance.m_iNumberOfSlowdown + "    <color=white><size=" + _size + ">(+1)</size></color>";

		// Each button's price label is its first child Text. The label is rewritten from
		// GameConfig on every refresh, so price changes show the next time the tab opens.
		m_buSupperCoin.GetComponentInChildren<Text> ().text = GameConfig.price_gem_skill_item_suppercoin.ToString ();
		m_buExplosion.GetComponentInChildren<Text> ().text = GameConfig.price_gem_skill_item_explosion.ToString ();
		m_buUpgrade.GetComponentInChildren<Text> ().text = GameConfig.price_gem_skill_item_upgrade.ToString ();
		m_buFreeze.GetComponentInChildren<Text> ().text = GameConfig.price_gem_skill_item_freeze.ToString ();
	}
}
