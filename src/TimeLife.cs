/*
 * Hides its GameObject through GameConfig.HidePopup m_fTimeLife scaled seconds after every enable;
 * while timeScale is 0, the wait stalls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeLife : MonoBehaviour {

	public float m_fTimeLife;

	void OnEnable () {
		StartCoroutine (HideObject());
	}

	IEnumerator HideObject () {
		yield return new WaitForSeconds (m_fTimeLife);
		GameConfig.HidePopup (this.gameObject);
	}
}
