using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Hover handler for UI elements; while the pointer is over it, gameplay input treats the UI as
/// showing.
/// </summary>
public class TheUITouch : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

	public bool m_bIsButtonFaster;

	// Use this for initialization
	void Start () {
	}

	// code nay chay vao UI co add EventTrigger, neu ma chuot chi toi UI thi game van chay nhanh
	public void OnPointerEnter (PointerEventData eventData) {
		if (m_bIsButtonFaster) { // chay nhanh
			// Speed is doubled only while hovering; leaving sets it back to 1, not to any earlier
			// value.
			Time.timeScale = 2;
			// The pause label and icon change only once a wave has begun.
			if (TheLevel.Instance.m_iCurrentWave != 0) {
				TheUI_Gameplay.Instance.m_txtPause.gameObject.SetActive (false);
				TheUI_Gameplay.Instance.m_buPauseOrPlay.image.sprite = TheUI_Gameplay.Instance.m_sprPause;
			}
		}
		if (MainCode_Gameplay.Instance) {
			MainCode_Gameplay.Instance.m_isShowingUI = true;
		}
	}

	public void OnPointerExit (PointerEventData eventData) {
		if (m_bIsButtonFaster) { // chay binh thuong
			Time.timeScale = 1;
		}
		if (MainCode_Gameplay.Instance) {
			MainCode_Gameplay.Instance.m_isShowingUI = false;
		}
	}
}
