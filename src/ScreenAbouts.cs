/*
 * Runs the about popup. Start hooks the back button to close the popup, hooks the reset button to
 * open the ResetGame notice, and puts the configured email in the text. OnDisable has the popup
 * manager set the time scale when the popup closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenAbouts : MonoBehaviour {

	[SerializeField] private Button m_buBack, m_ResetGame;
	[SerializeField] private Image m_imaLogo;
	[SerializeField] private Text m_txtEmail;
	private Text m_txtGameBy;

	// Use this for initialization
	void Start () {
		m_buBack.onClick.AddListener(delegate() {
			ButonBack();
		});
		m_ResetGame.onClick.AddListener(delegate() {
			ButtonResetGame();
		});
		m_txtEmail.text = "Email: " + GameConfig.EMAIL_USER;
	}

	void ButonBack () {
		TheAudioManager.Instance_So.Sound_ClickButton ();
		GameConfig.HidePopup (this.gameObject);
	}

	void ButtonResetGame () {
		TheAudioManager.Instance_So.Sound_ClickButton ();
		ThePopUpManager.Instance.ShowScreen_Note (ScreenNotice.NOTIEC_TYLE.ResetGame);
	}

	void OnDisable () {
		ThePopUpManager.Instance.SetTimeScaleWhenClosePopUp ();
	}
}
