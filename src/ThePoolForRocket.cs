using UnityEngine;

/// <summary>
/// Fires two rockets at a fixed target point, then returns them to their start positions for the
/// next shot.
/// </summary>
public class ThePoolForRocket : MonoBehaviour {

	public Transform m_tranRocket1;
	public Transform m_tranRocket2;
	public Transform m_tranRender;

	Transform m_tranEnemy;
	Vector3 m_vTargetPos;
	bool m_bShoot;

	int m_iDamage;

	Vector2 m_vOldPosRocket1;
	Vector2 m_vOldPosRocket2;

	// Use this for initialization
	void Start () {
	
		// Local start positions are stored once so the rockets can be put back after each hit.
		m_vOldPosRocket1 = m_tranRocket1.localPosition;
		m_vOldPosRocket2 = m_tranRocket2.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (m_bShoot) {
			// Both rockets fly at 10 world units per second toward the point the enemy was at when
			// fired, not toward where it is now.
			m_tranRocket1.position = Vector2.MoveTowards (m_tranRocket1.position, m_vTargetPos, Time.deltaTime * 10);
			m_tranRocket2.position = Vector2.MoveTowards (m_tranRocket2.position, m_vTargetPos, Time.deltaTime * 10);

			// Only rocket 1 is tested for arrival; both start their flight together and move at
			// the same speed.
			if (m_tranRocket1.position == m_vTargetPos) {
				m_bShoot = false;

				m_tranRocket1.gameObject.SetActive (false);
				m_tranRocket2.gameObject.SetActive (false);

				m_tranRocket1.localPosition = m_vOldPosRocket1;
				m_tranRocket2.localPosition = m_vOldPosRocket2;

				// The explosion is placed at the enemy's current position, while the flight ended
				// at the stored target point; an enemy destroyed in flight leaves that point.
				ThePoolerManager.Instance.Call_ExploisionCanon (m_tranEnemy ? m_tranEnemy.position : m_vTargetPos, 1.2f);

				TheAudioManager.Instance_So.Sound_RocketExplosion ();

				// Damage is applied only if the enemy is still active; a pooled enemy that died while
				// the rockets flew is only deactivated.
				if (m_tranEnemy && m_tranEnemy.gameObject.activeInHierarchy)
					m_tranEnemy.GetComponent<TheEnemy> ().Enemy_HitButtlet (m_iDamage);
			}
		}
	}

	/// <summary>
	/// A new call overwrites the damage and target of any shot still in flight.
	/// </summary>
	public void ShootRocket (Transform _traEnemy, int _damage)
	{
		m_iDamage = _damage;
		m_tranEnemy = _traEnemy;

		m_vTargetPos = m_tranEnemy.position;

		m_tranRocket1.eulerAngles = m_tranRender.eulerAngles;
		m_tranRocket2.eulerAngles = m_tranRender.eulerAngles;

		m_tranRocket1.gameObject.SetActive (true);
		m_tranRocket2.gameObject.SetActive (true);

		m_bShoot = true;
	}
}
