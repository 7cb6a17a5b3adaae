/*
 * Drives one placed tower: it aims at an enemy inside its trigger sensor and fires on a timer.
 * Enemies that pass the plane filters are queued in LIST_ENEMY, and the first one becomes the
 * target. Tower_SetLevelSprite copies damage and reload time for the current level into private
 * fields. Tower_Shot reads those fields and sends each shot through TheEventManager for the shot
 * handler to resolve. The support level-up event raises the level after a random delay and then
 * reapplies those stats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TheTower : MonoBehaviour
{
    [Header("CONFIG TOWER")]
    public int INDEX_TOWER_IN_LIST_MANAGER;
    [Space(10)]
    public TheTowerManager.TOWER_TYLE Tower_Tyle;
    public TheTowerManager.TOWER_LEVEL m_eTowerLevel;
    [Space(10)]
    public bool m_bCanShotPlane;
    public bool m_bOnlyShotPlane;

    /// <summary>
    /// Used as the maximum degrees turned per frame by RotateTowards; it is not scaled by
    /// deltaTime, so turning speed depends on frame rate.
    /// </summary>
    public float m_fSpeedRotation = 5.0f;

    private float Tower_TimeShot;
    private int Tower_Damage;
    private int Tower_UpgradePrice;
    private int Tower_SellPrice;

    [Space(50)]
    public Transform m_tranRender;
    private Transform m_tranEnemy; // Get enemy
    public SpriteRenderer m_sprTowerLevel;
    [Space(20)]
    public GameObject m_objBeamBullet;
    public GameObject m_objEffLevelUp;
    public GameObject m_objSensor;
    [Space(20)]
    [Header("CONFIG PARAMETERS FOR DAMAGE AND TIMESHOT")]
    public TheTowerManager.CONFIG_DAMAGE_AND_TIME_FOR_LEVEL[] LIST_CONFIG_DAMAGE_AND_TIMESHOT;

    /// <summary>
    /// Starts at one second, so the first shot comes one second after the tower first gets a
    /// target; from then on, the timer resets to Tower_TimeShot.
    /// </summary>
    [Space(10)]
    private float m_fCountTimeShot = 1.0f;

    private Vector2 _ihieu;
    private float _angle;
    private Quaternion _rotation;

    /// <summary>
    /// Holds, in order of entry, the enemies that passed the filters and are still inside the
    /// sensor; UpdateEnemy picks the next target from it.
    /// </summary>
    private List<TheEnemy> LIST_ENEMY = new List<TheEnemy>();

    private Vector3 _newEuler = Vector3.zero;
    private TheEnemy _theEnemy;

    /// <summary>
    /// The timer only counts down while there is a target, and it keeps any leftover time when the
    /// target is lost. For example, with Tower_TimeShot 0.5 it fires about every half second.
    /// </summary>
    void Update()
    {
        if (m_tranEnemy)
        {
            Tower_Roation();
            m_fCountTimeShot -= Time.deltaTime;
            if (m_fCountTimeShot <= 0.0f)
            {
                m_fCountTimeShot = Tower_TimeShot;
                Tower_Shot();
            }
        }
    }

    /// <summary>
    /// Gives the render a random starting rotation from 0 to 359 degrees, loads the level stats,
    /// and sets both prices from this tower's entry in the manager list.
    /// </summary>
    public void Tower_Init()
    {
        m_tranRender.localEulerAngles = new Vector3(0, 0, Random.Range(0, 360));
        Tower_SetLevelSprite();

        // Set initial sell and upgrade prices
        SetTowerSellPrice(TheTowerManager.Instance.LIST_TOWER_IN_GAME[INDEX_TOWER_IN_LIST_MANAGER].Tower_BaseSellPrice);
        SetTowerUpgradePrice(TheTowerManager.Instance.LIST_TOWER_IN_GAME[INDEX_TOWER_IN_LIST_MANAGER].Tower_BaseUpgradePrice);
    }

    /// <summary>
    /// Subtracting 90 makes the sprite's up axis point at the enemy: an enemy straight above gives
    /// atan2 of 90 degrees, so the target angle is 0.
    /// </summary>
    private void Tower_Roation()
    {
        _ihieu = m_tranEnemy.position - m_tranRender.position;
        _angle = Mathf.Atan2(_ihieu.y, _ihieu.x) * Mathf.Rad2Deg - 90;
        _rotation = Quaternion.AngleAxis(_angle, Vector3.forward);
        m_tranRender.rotation = Quaternion.RotateTowards(m_tranRender.rotation, _rotation, m_fSpeedRotation);
    }

    /// <summary>
    /// Only raises the shot event; damage, sound and effects are applied by whoever listens to
    /// TheEventManager.
    /// </summary>
    private void Tower_Shot()
    {
        TheEventManager.Instance.Event_TowerShot(this, m_tranEnemy.GetComponent<TheEnemy>(), Tower_Damage);
        if (m_objBeamBullet)
        {
            m_objBeamBullet.SetActive(true);
        }
    }

    // ----------------------------

    public void Tower_SetLevelSprite()
    {
        // The level enum value indexes both arrays, so each array needs an entry for every level
        // up to the highest one used.
        m_sprTowerLevel.sprite = TheTowerManager.Instance.ARRAY_LEVEL_SPRITE[(int)m_eTowerLevel];

        Tower_TimeShot = LIST_CONFIG_DAMAGE_AND_TIMESHOT[(int)m_eTowerLevel].Tower_TimeShot;
        Tower_Damage = LIST_CONFIG_DAMAGE_AND_TIMESHOT[(int)m_eTowerLevel].Tower_Damage;
    }

    // ----------------------------

    private void OnTriggerEnter2D(Collider2D other)
    {
        _theEnemy = other.GetComponent<TheEnemy>();
        if (_theEnemy)
        {
            // With m_bOnlyShotPlane set, only planes pass; with m_bCanShotPlane cleared, planes
            // are rejected; with both set that way, no enemy is accepted.
            if (m_bOnlyShotPlane)
            {
                if (!_theEnemy.m_bIsPlane)
                {
                    return;
                }
            }

            if (!m_bCanShotPlane)
            {
                if (_theEnemy.m_bIsPlane)
                {
                    return;
                }
            }

            // An enemy that enters while the tower holds no target becomes the target; later ones
            // queue in LIST_ENEMY until it leaves.
            if (m_tranEnemy == null)
            {
                m_tranEnemy = other.transform;
            }
            LIST_ENEMY.Add(_theEnemy);
        }
    }

    /// <summary>
    /// When the current target leaves, the next active enemy in the queue takes its place.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
    {
        _theEnemy = other.GetComponent<TheEnemy>();
        if (_theEnemy)
        {
            LIST_ENEMY.Remove(_theEnemy);
            if (m_tranEnemy == other.transform)
            {
                m_tranEnemy = null;
                UpdateEnemy();
            }
        }

        // Also runs when a non-enemy collider leaves; fire and freeze towers turn off their flame
        // effect whenever they hold no target.
        if (m_tranEnemy == null)
        {
            if (Tower_Tyle == TheTowerManager.TOWER_TYLE.Tower_Fire || Tower_Tyle == TheTowerManager.TOWER_TYLE.Tower_Freeze)
            {
                GetComponent<TheGunFire>().TurnOffGunFire();
            }
        }
    }

    /// <summary>
    /// Takes the first queued enemy that is still active; when none is, the tower stays without a
    /// target until another enemy enters.
    /// </summary>
    private void UpdateEnemy()
    {
        int _countList = LIST_ENEMY.Count;
        for (int i = 0; i < _countList; i++)
        {
            if (LIST_ENEMY[i].gameObject.activeInHierarchy)
            {
                m_tranEnemy = LIST_ENEMY[i].transform;
                break;
            }
        }
    }

    // ----------------------------

    public string GetTowerName()
    {
        return TheTowerManager.Instance.LIST_TOWER_IN_GAME[INDEX_TOWER_IN_LIST_MANAGER].Tower_Name;
    }

    /// <summary>
    /// The sensor's x scale serves as the range; it is 0 when no sensor is assigned.
    /// </summary>
    public float GetTowerShotDistance()
    {
        if (m_objSensor)
        {
            return m_objSensor.transform.localScale.x;
        }
        return 0.0f;
    }

    public float GetTowerReloadTime()
    {
        return Tower_TimeShot;
    }

    public int GetTowerDamage()
    {
        return Tower_Damage;
    }

    public int GetTowerUpgradePrice()
    {
        return Tower_UpgradePrice;
    }

    public int GetTowerSellPrice()
    {
        return Tower_SellPrice;
    }

    public void SetTowerUpgradePrice(int _price)
    {
        Tower_UpgradePrice = _price;
    }

    public void SetTowerSellPrice(int _price)
    {
        Tower_SellPrice = _price;
    }

    // ----------------------------
    void OnEnable()
    {
        // Every enabled tower listens to the support level-up click, so one click levels every
        // tower on the field.
        TheSupportManager.OnClickSupport_LevelUp += Support_LevelUp;
    }

    /// <summary>
    /// Each disabled tower lowers the level's tower count and refreshes the counter shown in the
    /// gameplay UI.
    /// </summary>
    void OnDisable()
    {
        if (TheLevel.Instance)
        {
            TheLevel.Instance.m_iCountTower--;
        }

        if (TheUI_Gameplay.Instance)
        {
            TheUI_Gameplay.Instance.Show_CountTower();
        }
        TheSupportManager.OnClickSupport_LevelUp -= Support_LevelUp;
    }

    // SUPPORT ITEM
    private void Support_LevelUp()
    {
        StartCoroutine(IE_LevelUp());
    }

    /// <summary>
    /// A random wait of 0 to 1 second staggers the towers, so they don't all level up on the same
    /// frame.
    /// </summary>
    IEnumerator IE_LevelUp()
    {
        float _rand = Random.Range(0.0f, 1.0f);
        yield return new WaitForSeconds(_rand);

        if (m_eTowerLevel != TheTowerManager.TOWER_LEVEL.Level_7)
        {
            m_eTowerLevel += 1;

            // Switching the effect off before switching it on restarts it, even if it is still
            // playing.
            m_objEffLevelUp.SetActive(false);
            m_objEffLevelUp.SetActive(true);
        }

        // Stats and the sprite are refreshed after half a second, even when the tower is already
        // at Level_7 and its level did not change.
        yield return new WaitForSeconds(0.5f);
        Tower_SetLevelSprite();
    }
}
