/*
 * Shows the gem reward popup and sets timeScale to 0 while it is open. The gems are granted in
 * OnDisable, so the player gets them however the popup closes, not only through the Get Now
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenGiftgem : MonoBehaviour {

	[SerializeField] private Button m_buGetnow;
	[SerializeField] private Text m_txtContent;

	void Start () {
		m_buGetnow.onClick.AddListener(delegate() {
			ButtonGetNow();
		});
	}

	void ButtonGetNow () {
		TheAudioManager.Instance_So.Sound_GetCoin ();
		GameConfig.HidePopup (this.gameObject);
	}

	void OnEnable () {
		m_txtContent.text = "+" + GameConfig.gift_gem_when_watch_ads_video + " GEMS";
		if (Time.timeScale != 0) {
			Time.timeScale = 0;
		}
	}

	void OnDisable () {
		ThePopUpManager.Instance.SetTimeScaleWhenClosePopUp ();
		// When no player manager exists, the popup closes without adding or saving gems, but the
		// shop-closed event still fires.
		if (ThePlayerManager.Instance) {
			ThePlayerManager.Instance.Player_Gem += GameConfig.gift_gem_when_watch_ads_video;
			TheDataStorage.Instance.SaveGem ();
			TheDataStorage.Instance.SaveAllDataToFile ();
		}
		TheEventManager.Instance.Event_ClosedShopPopup ();
	}
}
