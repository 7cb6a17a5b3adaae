/*
 * Pre-builds fixed-size pools of effect objects and places them on demand. Start fills each
 * inspector-sized array with inactive clones of its prefab, parented under this object; each Call_
 * method then activates the first inactive clone at the given position, and scale where it takes
 * one. When every clone in a pool is active, the request is dropped silently. The skill explosion
 * is a single clone, and the two circle markers are scene objects that are only shown or hidden.
 * Other code reaches all of this through the static Instance, so Start must have run before any
 * Call_ method is used.
 */
using UnityEngine;

public class ThePoolerManager : MonoBehaviour
{
	public static ThePoolerManager Instance;

	Transform m_transform;

	[Space (20)][Header("CIRCLE CHOOSING")]
	public GameObject m_objCircleChoosing;

	[Space (20)][Header("CIRCLE TOWER PROPERTIES")]
	public GameObject m_objCircleProperties;


	[Space (20)][Header("EXPLOISION")]
	public GameObject m_objExploision;
	public GameObject[] m_ArrayExploision;

	[Space (20)][Header("EXPLOISION CANON")]
	public GameObject m_objExploisionCanon;
	public GameObject[] m_ArrayExploisionCanon;

	[Space (20)][Header("EXPLOISION ELECTRIC")]
	public GameObject m_objExploisionElectric;
	public GameObject[] m_ArrayExploisionElectric;

	[Space (20)][Header("EXPLOISION BULLET")]
	public GameObject m_objExploisionBullet;
	public GameObject[] m_ArrayExploisionBullet;

	[Space (20)][Header("SMOCKE")]
	public GameObject m_objSmock;
	public GameObject[] m_ArraySmock;

	[Header("EFF SKILL EXPLOSION")]
	public GameObject m_objSkillExplosion;

	[Header("ARROW ROAD")]
	public GameObject m_objArrowRoad;
	public GameObject[] ArrArowRoad;


	void Awake ()
	{
		// The newest Awake wins: an existing manager's whole GameObject is destroyed and this copy
		// takes over Instance.
		if (Instance == null) {
			Instance = this;
		} else {
			Destroy (Instance.gameObject);
			Instance = this;
		}

		m_transform = transform;
	}

	void Start ()
	{
		CreatePooler (m_objExploision, m_ArrayExploision);
		CreatePooler (m_objExploisionCanon, m_ArrayExploisionCanon);
		CreatePooler (m_objExploisionElectric, m_ArrayExploisionElectric);
		CreatePooler (m_objExploisionBullet, m_ArrayExploisionBullet);
		CreatePooler (m_objSmock, m_ArraySmock);

		m_objSkillExplosion = Instantiate(m_objSkillExplosion);

		CreatePooler (m_objArrowRoad, ArrArowRoad);
	}

	void OnDisable ()
	{
		// Clears the static handle while it is still this copy, so callers that check Instance see
		// no manager after this object is disabled or destroyed, and a newer copy stays registered.
		if (Instance == this) Instance = null;
	}

	/// <summary>
	/// The array's length, set in the inspector, is the pool size, so a zero-length array creates
	/// nothing. Clones are written into the caller's array in place, which is how the fields in
	/// Start get filled.
	/// </summary>
	public void CreatePooler (GameObject _obj, GameObject[] _arrObj)
	{
		int iLength = _arrObj.Length;
		for (int i = 0; i < iLength; i++) {
			GameObject _clonegObj = Instantiate (_obj);
			_clonegObj.SetActive (false);
			_clonegObj.transform.parent = transform;

			_arrObj [i] = _clonegObj;
		}
	}

	/// <summary>
	/// The position is set only when showing; hiding leaves the circle where it last stood.
	/// </summary>
	public void TurnOnOffCircle (bool _active, Vector2 _pos)
	{
		if (_active) {
			m_objCircleChoosing.transform.position = _pos;
			m_objCircleChoosing.SetActive (true);
		} else {
			m_objCircleChoosing.SetActive (false);
		}
	}

	public void TurnOnOffCircleTowerProperties (bool _active, Vector2 _pos)
	{
		if (_active) {
			m_objCircleProperties.transform.position = _pos;
			m_objCircleProperties.SetActive (true);
		} else {
			m_objCircleProperties.SetActive (false);
		}
	}

	/// <summary>
	/// A linear scan that takes the first inactive entry. An entry returns to the pool only when
	/// something deactivates it again.
	/// </summary>
	public void Call_Exploision(Vector2 _pos)
	{
		int iLength = m_ArrayExploision.Length;

		for (int i = 0; i < iLength; i++) {
			if (!m_ArrayExploision [i].activeInHierarchy) {
				m_ArrayExploision [i].transform.position = _pos;
				m_ArrayExploision [i].SetActive (true);

				return;
			}
		}
	}
	/// <summary>
	/// The scale is set on every reuse, so a clone last shown at 1.2 does not keep that size when
	/// it is next called with the default 1. For example, _Scale 1.2 gives a localScale of (1.2,
	/// 1.2, 1.2).
	/// </summary>
	public void Call_ExploisionCanon(Vector2 _pos, float _Scale = 1f)
	{
		int iLength = m_ArrayExploisionCanon.Length;

		for (int i = 0; i < iLength; i++) {
			if (!m_ArrayExploisionCanon [i].activeInHierarchy) {
				m_ArrayExploisionCanon [i].transform.position = _pos;
				m_ArrayExploisionCanon [i].transform.localScale = Vector3.one * _Scale;
				m_ArrayExploisionCanon [i].SetActive (true);

				return;
			}
		}
	}
	public void Call_ExploisionElectric(Vector2 _pos, float _Scale = 1f)
	{
		int iLength = m_ArrayExploisionElectric.Length;

		for (int i = 0; i < iLength; i++) {
			if (!m_ArrayExploisionElectric [i].activeInHierarchy) {
				m_ArrayExploisionElectric [i].transform.position = _pos;
				m_ArrayExploisionElectric [i].transform.localScale = Vector3.one * _Scale;
				m_ArrayExploisionElectric [i].SetActive (true);

				return;
			}
		}
	}
	public void Call_ExploisionBullet(Vector2 _pos, float _Scale = 1f)
	{
		int iLength = m_ArrayExploisionBullet.Length;

		for (int i = 0; i < iLength; i++) {
			if (!m_ArrayExploisionBullet [i].activeInHierarchy) {
				m_ArrayExploisionBullet [i].transform.position = _pos;
				m_ArrayExploisionBullet [i].transform.localScale = Vector3.one * _Scale;
				m_ArrayExploisionBullet [i].SetActive (true);

				return;
			}
		}
	}

	public void Call_Smock (Vector2 _pos, float _Scale = 1f)
	{
		int iLength = m_ArraySmock.Length;

		for (int i = 0; i < iLength; i++) {
			if (!m_ArraySmock [i].activeInHierarchy) {
				m_ArraySmock [i].transform.position = _pos;
				m_ArraySmock [i].transform.localScale = Vector3.one * _Scale;
				m_ArraySmock [i].SetActive (true);

				return;
			}
		}
	}


	/// <summary>
	/// Only one instance exists, so a request made while it is still active is ignored. The effect
	/// copies both the position and the rotation of the given transform.
	/// </summary>
	public void Call_EffectSkillExplosion(Transform _Tranpos)
	{
		if(!m_objSkillExplosion.activeInHierarchy)
		{
			m_objSkillExplosion.transform.position = _Tranpos.position;
			m_objSkillExplosion.transform.eulerAngles = _Tranpos.eulerAngles;
			m_objSkillExplosion.SetActive(true);		
		}
	}


	/// <summary>
	/// The same random value is added to x and y, so the jitter moves the arrow along a diagonal; a
	/// roll of 0.2 shifts it by (0.2, 0.2). The rotation is then aimed from this shifted point
	/// toward _pos2.
	/// </summary>
	public void Call_ArrowRoad (Vector2 _pos, Vector2 _pos2, bool _showPlane = false)
	{
		int iLength = ArrArowRoad.Length;

		for (int i = 0; i < iLength; i++) {
			if (!ArrArowRoad [i].activeInHierarchy) {
				_pos += Vector2.one * Random.Range (-0.3f, 0.3f);

				ArrArowRoad [i].transform.position = _pos;
				ArrowRoation (ArrArowRoad [i].transform, _pos, _pos2);
				ArrArowRoad [i].SetActive (true);

				if (_showPlane) {
					// Child index 1 must exist. It is stretched to 0.2 by 44 to show the plane and
					// scaled to zero to hide it.
					ArrArowRoad [i].transform.GetChild (1).localScale = new Vector3 (0.2f, 44, 0f);
				} else {
					ArrArowRoad [i].transform.GetChild (1).localScale = Vector3.zero;
				}

				return;
			}
		}
	}

	/// <summary>
	/// Atan2 measures the angle from the +x axis, and subtracting 90 makes the object's up axis
	/// point along dir. For example, dir (1,0) gives 0 - 90 = -90, which turns up toward the right.
	/// </summary>
	void ArrowRoation(Transform _tran,Vector2 _from,Vector2 _to)
	{
		Vector2 dir = _to - _from;
		// ROATION
		float _roation = Mathf.Atan2 (dir.y, dir.x ) * Mathf.Rad2Deg - 90;
		Quaternion q = Quaternion.AngleAxis(_roation, Vector3.forward);
		_tran.rotation = q;
	}
}
