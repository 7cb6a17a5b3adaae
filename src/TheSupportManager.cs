/*
 * Runs four support-skill buttons, each with a stock held by the player manager and its own
 * cooldown. Start wires the clicks, begins every cooldown at one third of its full length and
 * shows the stock counts. Update counts the cooldowns down and drives each dark overlay's fill as
 * remaining time over full time. A click checks stock, then cooldown. For three skills it raises a
 * static event, and with no subscribers it only shows a note and spends nothing. A successful use
 * restarts the cooldown, spends one item, refreshes the buttons, shakes the camera and saves when
 * storage exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class TheSupportManager : MonoBehaviour {

	public Button m_buSlowdown;
	public Button m_buExploision;
	public Button m_buAllLevelUp;
	public Button m_buX5Coin;

	public Image m_imaBlackSlowdown;
	public Image m_imaBlackExploision;
	public Image m_imaBlackAllLevelUp;
	public Image m_imaBlackX5Coin;

	float m_fTimeSlowdown;
	float m_fTimeExploision;
	float m_fTimeAllLevelUp;
	float m_fTimeX5Coin;

	[Space(20)]
	public float m_setTimeWait_Slowdown;
	public float m_setTimeWait_Exploision;
	public float m_setTimeWait_AllLevelUp;
	public float m_setTimeWait_TimeX5Coin;

	public delegate void MySupportSystem ();

	/// <summary>
	/// These are static, so subscribers are shared across every instance and must unsubscribe on
	/// their own.
	/// </summary>
	public static event MySupportSystem OnClickSupport_SlowDown;
	public static event MySupportSystem OnClickSupport_Explosion;
	public static event MySupportSystem OnClickSupport_LevelUp;
	public static event MySupportSystem OnClickSupport_X5Coins;


	void Start ()
	{
		m_buSlowdown.onClick.AddListener (() => Skill_Slowdown ());
		m_buExploision.onClick.AddListener (() => Skill_Exploision ());
		m_buAllLevelUp.onClick.AddListener (() => Skill_AllLevelUp ());
		m_buX5Coin.onClick.AddListener (() => Skill_X5Coins ());

		// For example, a full wait of 30 seconds locks the button for 10 seconds at start, and the
		// overlay begins at 10/30 filled.
		m_fTimeSlowdown = m_setTimeWait_Slowdown / 3;
		m_fTimeExploision= m_setTimeWait_Exploision / 3;
		m_fTimeAllLevelUp = m_setTimeWait_AllLevelUp / 3;
		m_fTimeX5Coin = m_setTimeWait_TimeX5Coin / 3;

		ShowNumberOfSkills ();
	}

	void OnEnable ()
	{
		// The counts are refreshed when the shop closes, since purchases there change the stock.
		TheEventManager.OnCloseShopItem += ShowNumberOfSkills;
	}

	void OnDisable ()
	{
		TheEventManager.OnCloseShopItem -= ShowNumberOfSkills;
	}

	// Update is called once per frame
	void Update () {

		// The branch stops once the timer reaches zero or below. A full wait of 0 starts the timer
		// at 0, so that overlay is never updated and the division is never reached.
		if (m_fTimeSlowdown > 0) {
			m_fTimeSlowdown -= Time.deltaTime;

			m_imaBlackSlowdown.fillAmount = m_fTimeSlowdown / m_setTimeWait_Slowdown;
		}
		if (m_fTimeExploision > 0) {
			m_fTimeExploision -= Time.deltaTime;

			m_imaBlackExploision.fillAmount = m_fTimeExploision / m_setTimeWait_Exploision;;
		}
		if (m_fTimeAllLevelUp > 0) {
			m_fTimeAllLevelUp -= Time.deltaTime;
			
			m_imaBlackAllLevelUp.fillAmount = m_fTimeAllLevelUp / m_setTimeWait_AllLevelUp;
		}
		if (m_fTimeX5Coin > 0) {
			m_fTimeX5Coin -= Time.deltaTime;
			
			m_imaBlackX5Coin.fillAmount = m_fTimeX5Coin / m_setTimeWait_TimeX5Coin;
		}
	}

	/// <summary>
	/// GetComponentInChildren checks the button's own object first, so an Image or Text on the
	/// button itself is the one that gets changed.
	/// </summary>
	void ShowNumberOfSkills ()
	{
		SetText (m_buSlowdown.GetComponentInChildren<Text> (), ThePlayerManager.Instance.m_iNumberOfSlowdown);
		SetText (m_buExploision.GetComponentInChildren<Text> (), ThePlayerManager.Instance.m_iNumberOfExplosion);
		SetText (m_buAllLevelUp.GetComponentInChildren<Text> (), ThePlayerManager.Instance.m_iNumberOfLevelUp);
		SetText (m_buX5Coin.GetComponentInChildren<Text> (), ThePlayerManager.Instance.m_iNumberOfSupperCoin);

		SetImage (m_buSlowdown.GetComponentInChildren<Image> (), ThePlayerManager.Instance.m_iNumberOfSlowdown);
		SetImage (m_buExploision.GetComponentInChildren<Image> (), ThePlayerManager.Instance.m_iNumberOfExplosion);
		SetImage (m_buAllLevelUp.GetComponentInChildren<Image> (), ThePlayerManager.Instance.m_iNumberOfLevelUp);
		SetImage (m_buX5Coin.GetComponentInChildren<Image> (), ThePlayerManager.Instance.m_iNumberOfSupperCoin);
	}

	/// <summary>
	/// Counts are padded to two digits: 7 becomes "07" and 12 stays "12". Zero first becomes "00"
	/// and is then replaced by "+".
	/// </summary>
	void SetText (Text _text, int _number)
	{	
		if (_number > 9) {
			_text.text = string.Empty + _number;
		} else if (_number < 10) {
			_text.text = "0" + _number;
		}

		if (_number == 0) {
			_text.text = "+";
		}
	}

	/// <summary>
	/// White means at least one item is in stock; gray means none.
	/// </summary>
	void SetImage (Image _image, int _num)
	{
		if (_num > 0) {
			_image.color = Color.white;	
		} else {
			_image.color = Color.gray;
		}
	}

	/// <summary>
	/// Stock is checked before cooldown, so a player with no stock gets the notice even while the
	/// cooldown is running. A click during cooldown is ignored without any message.
	/// </summary>
	void Skill_Slowdown ()
	{
		if (ThePlayerManager.Instance.m_iNumberOfSlowdown <= 0) {
			ThePopUpManager.Instance.ShowScreen_Note (ScreenNotice.NOTIEC_TYLE.NotEnoughtItem);
			return;
		}
		if (m_fTimeSlowdown > 0) {			
			return;
		}

		// A null event means nothing is subscribed, so the item is kept and the note is shown
		// instead.
		if (OnClickSupport_SlowDown != null) {

			OnClickSupport_SlowDown ();
			m_fTimeSlowdown = m_setTimeWait_Slowdown;
			TheAudioManager.Instance_So.Sound_SupportFreeze ();

			// The item is spent only after the event has fired, and the save below records the
			// lowered count.
			ThePlayerManager.Instance.m_iNumberOfSlowdown--;

			ShowNumberOfSkills ();
			MainCode_Gameplay.Instance.PlayCameraShake ();
			if (TheDataStorage.Instance) {
				TheDataStorage.Instance.SaveSkill ();
				TheDataStorage.Instance.SaveAllDataToFile ();
			}
		} else {
			TheUI_Gameplay.Instance.m_txtNote.text = "NO ANY ENEMY";
			TheUI_Gameplay.Instance.m_txtNote.gameObject.SetActive (true);
		}
	}

	void Skill_Exploision ()
	{		
		if (ThePlayerManager.Instance.m_iNumberOfExplosion <= 0) {
			ThePopUpManager.Instance.ShowScreen_Note (ScreenNotice.NOTIEC_TYLE.NotEnoughtItem);
			return;
		}
		if (m_fTimeExploision > 0) {			
			return;
		}

		if (OnClickSupport_Explosion != null) {

			OnClickSupport_Explosion ();
			m_fTimeExploision = m_setTimeWait_Exploision;
			// The effect takes both the position and the rotation of the level's m_tranShield.
			ThePoolerManager.Instance.Call_EffectSkillExplosion (TheLevel.Instance.m_tranShield);
			TheAudioManager.Instance_So.Sound_SupporExplosion ();

			ThePlayerManager.Instance.m_iNumberOfExplosion--;

			ShowNumberOfSkills ();
			MainCode_Gameplay.Instance.PlayCameraShake ();
			if (TheDataStorage.Instance) {
				TheDataStorage.Instance.SaveSkill ();
				TheDataStorage.Instance.SaveAllDataToFile ();
			}
		} else {
			TheUI_Gameplay.Instance.m_txtNote.text = "NO ANY ENEMY";
			TheUI_Gameplay.Instance.m_txtNote.gameObject.SetActive (true);
		}
	}

	void Skill_AllLevelUp ()
	{
		if (ThePlayerManager.Instance.m_iNumberOfLevelUp <= 0) {
			ThePopUpManager.Instance.ShowScreen_Note (ScreenNotice.NOTIEC_TYLE.NotEnoughtItem);
			return;
		}
		if (m_fTimeAllLevelUp > 0) {			
			return;
		}

		if (OnClickSupport_LevelUp != null) {

			OnClickSupport_LevelUp ();
			m_fTimeAllLevelUp = m_setTimeWait_AllLevelUp;
			TheAudioManager.Instance_So.Sound_SupportLevelUp ();

			ThePlayerManager.Instance.m_iNumberOfLevelUp--;

			ShowNumberOfSkills ();
			MainCode_Gameplay.Instance.PlayCameraShake ();
			if (TheDataStorage.Instance) {
				TheDataStorage.Instance.SaveSkill ();
				TheDataStorage.Instance.SaveAllDataToFile ();
			}
		} else {
			TheUI_Gameplay.Instance.m_txtNote.text = "NO ANY TOWER";
			TheUI_Gameplay.Instance.m_txtNote.gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// There is no event here, so this skill has no subscriber check. It is applied directly
	/// through MainCode_Gameplay after the save.
	/// </summary>
	void Skill_X5Coins ()
	{
		if (ThePlayerManager.Instance.m_iNumberOfSupperCoin <= 0) {
			ThePopUpManager.Instance.ShowScreen_Note (ScreenNotice.NOTIEC_TYLE.NotEnoughtItem);
			return;
		}
		if (m_fTimeX5Coin > 0) {			
			return;
		}

		TheAudioManager.Instance_So.Sound_SupportSupperCoin ();

		m_fTimeX5Coin = m_setTimeWait_TimeX5Coin;
		ThePlayerManager.Instance.m_iNumberOfSupperCoin--;

		ShowNumberOfSkills ();
		MainCode_Gameplay.Instance.PlayCameraShake ();
		if (TheDataStorage.Instance) {
			TheDataStorage.Instance.SaveSkill ();
			TheDataStorage.Instance.SaveAllDataToFile ();
		}

		MainCode_Gameplay.Instance.SkillSupperCoin ();
	}
}
