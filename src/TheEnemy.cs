/*
 * Moves one enemy along a road's waypoints, takes damage, and reports its death or its arrival at
 * the road's end to the level and player managers. OnEnable subscribes to the support events and
 * runs Enemy_Init, which sets health from the wave and difficulty and applies the boss
 * multipliers; OnDisable undoes those multipliers. A spawner calls Enemy_SetRoad, and can call
 * Enemy_SetTimeDelay, so that Update's Enemy_Move walks the path. Freeze hits and the slow-down
 * support share m_fHeSoSlowDown, which scales the movement step. Both death and reaching the end
 * deactivate the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TheEnemy : MonoBehaviour
{
    public TheTowerManager.ENEMY_GROUP m_eEnemyGroup;
    public TheTowerManager.ENEMY_TYLE m_eEnemyTyle;

    [Space(20)]
    public bool m_bIsPlane;
    public bool m_bIsEffSmock;

    [Space(20)]
    public float m_fSpeed;
    public float m_fSpeedRotation = 10f;
    public int m_iGiftCoin;
    public int m_iBaseHeart;
    [SerializeField] private int m_iMaxCurrentHeart;
    private int m_iPrivateHeart;
    /// <summary>
    /// Multiplier on movement speed: 1 is normal, 0.3 while a freeze hit lasts and 0.4 during the
    /// slow-down support.
    /// </summary>
    private float m_fHeSoSlowDown;

    /// <summary>
    /// Seconds left before movement starts, counted down each frame by Enemy_Move.
    /// </summary>
    private float m_iDelayTimeToStartMove;

    public bool m_bIsBoss;

    [Space(30)]
    public Transform m_tranHeartBar;
    public Transform m_tranShadow;
    public GameObject m_objEffFreeze;

    public Transform m_tranRender;

    private Transform m_transform;

    public TheLevel.ROAD _myRoad;
    public List<Vector2> LIST_PATH;

    private Vector2 m_vCurrentPos;
    private Vector2 m_vNextPos;
    [SerializeField] private Vector3 m_vShawdowPos;
    private int m_iIndexPath;

    private Vector2 _ihieu;
    private float _angle;
    private Quaternion _rotation;

    public bool m_bWasHitFreeze;

    #region Common
    private void Awake()
    {
        this.m_transform = this.transform;
        // The first child is what gets rotated and boss-scaled, so the root's orientation and
        // scale stay unchanged.
        this.m_tranRender = m_transform.GetChild(0);
    }
    private void Update()
    {
        this.Enemy_Move();
    }
    #endregion
    #region PUBLIC FUNCTIONS
    private void Enemy_Init()
    {
        // Health comes from the base value and current wave, then the difficulty adjustment; a
        // boss then multiplies it by 15, so a derived 100 becomes 1500.
        this.m_iMaxCurrentHeart = GameConfig.CalBloodForEnemy(m_iBaseHeart, TheLevel.Instance.m_iCurrentWave);
        this.m_iMaxCurrentHeart = GameConfig.CalBloodForEnemyWithDifficult(m_iMaxCurrentHeart);

        this.m_iIndexPath = 0;

        this.m_fHeSoSlowDown = 1f;
        if (m_objEffFreeze)
        {
            this.m_objEffFreeze.SetActive(false);
        }

        if (m_bIsBoss)
        {
            m_iMaxCurrentHeart *= 15;
            // Speed and scale are multiplied, not assigned; OnDisable divides them back, so a
            // pooled object does not compound them over boss activations.
            this.m_tranRender.localScale *= 1.5f;
            this.m_fSpeed = this.m_fSpeed * 0.5f;
            this.m_fSpeedRotation = this.m_fSpeedRotation * 0.3f;
        }

        // Current health is refilled to the maximum on every activation.
        this.m_iPrivateHeart = this.m_iMaxCurrentHeart;

        this.m_tranHeartBar.localScale = Vector3.one;
    }
    private void Enemy_Move()
    {
        if (this.m_iDelayTimeToStartMove > 0)
        {
            this.m_iDelayTimeToStartMove -= Time.deltaTime;
            return;
        }

        // MoveTowards returns the target exactly once it is within one step, so exact equality
        // reliably detects arrival. With speed 2, slow 0.3 and a 0.02 s frame, the step is 0.012
        // units.
        if (this.m_vCurrentPos.x != this.m_vNextPos.x || this.m_vCurrentPos.y != this.m_vNextPos.y)
        {
            this.m_vCurrentPos = Vector2.MoveTowards(this.m_vCurrentPos, this.m_vNextPos, Time.deltaTime * this.m_fSpeed * this.m_fHeSoSlowDown);
            this.m_transform.position = this.m_vCurrentPos;

            this.Enemy_Roation();

            this.m_tranShadow.position = this.m_transform.position + this.m_vShawdowPos;
        }
        else
        {
            this.m_iIndexPath++;

            // Past the last waypoint. Because SetRoad makes current and next equal, the first
            // moving frame jumps to index 1; a one-point road therefore completes at once.
            if (this.m_iIndexPath == LIST_PATH.Count)
            {
                this.Enemy_CompleteRoad();
                return;
            }
            this.m_vNextPos = LIST_PATH[this.m_iIndexPath];
        }
    }
    private void Enemy_Roation()
    {
        this._ihieu = this.m_vNextPos - this.m_vCurrentPos;

        // Atan2 measures from +x, and subtracting 90 aligns the render's up axis with travel.
        // Moving right, (1,0), gives -90 degrees.
        this._angle = (Mathf.Atan2(this._ihieu.y, this._ihieu.x) * Mathf.Rad2Deg) - 90;
        this._rotation = Quaternion.AngleAxis(_angle, Vector3.forward);
        // The turn is capped at m_fSpeedRotation degrees per call, not per second.
        this.m_tranRender.rotation = Quaternion.RotateTowards(this.m_tranRender.rotation, _rotation, this.m_fSpeedRotation);
    }
    public void Enemy_SetTimeDelay(float _time)
    {
        this.m_iDelayTimeToStartMove = _time;
    }
    public void Enemy_SetRoad(TheLevel.ROAD _MyRoad)
    {
        this._myRoad = _MyRoad;

        // Clearing drops waypoints from an earlier activation; the road needs at least one point
        // for LIST_PATH[0].
        LIST_PATH.Clear();

        for (int i = 0, j = this._myRoad.RoadArrayPos.Length; i < j; i++)
        {
            this.LIST_PATH.Add(this._myRoad.RoadArrayPos[i]);
        }

        this.m_vCurrentPos = this.LIST_PATH[0];
        this.m_vNextPos = this.m_vCurrentPos;
        this.m_transform.position = this.m_vCurrentPos;
    }
    public void Enemy_HitButtlet(int _hit)
    {
        // Damage arrives as a negative value and is added. The heart bar scales by the ratio, so
        // 30 of 120 gives 0.25.
        this.m_iPrivateHeart += _hit;

        if (m_iPrivateHeart <= 0)
        {
            Enemy_Dead();
        }
        else
        {
            this.m_tranHeartBar.localScale = new Vector3((float)this.m_iPrivateHeart / (float)this.m_iMaxCurrentHeart, 1, 1);
        }
    }
    public void Enemy_HitFreeze(float _time)
    {
        this.StartCoroutine(IE_HitFreeze(_time));
    }

    /// <summary>
    /// Sets a 0.3 slow for _time seconds. If effects overlap, whichever ends first restores the
    /// speed to 1 and hides the freeze effect.
    /// </summary>
    public IEnumerator IE_HitFreeze(float _time)
    {
        yield return new WaitForSeconds(0.01f);
        this.m_objEffFreeze.SetActive(true);

        this.m_bWasHitFreeze = true;

        this.m_fHeSoSlowDown = 0.3f;
        yield return new WaitForSeconds(_time);

        this.m_fHeSoSlowDown = 1f;

        this.m_bWasHitFreeze = false;

        this.m_objEffFreeze.SetActive(false);
    }

    private void Enemy_Dead()
    {
        // Death pays coins scaled by the global coin multiplier and bumps the kill counter for
        // this enemy's group.
        ThePoolerManager.Instance.Call_Exploision(m_transform.position);

        if (m_bIsEffSmock)
        {
            ThePoolerManager.Instance.Call_Smock(m_transform.position, 1f);
        }

        switch (this.m_eEnemyTyle)
        {
            case TheTowerManager.ENEMY_TYLE.E_Soldier:
                TheAudioManager.Instance_So.Sound_SoldierEnemyDead();
                break;
            default:
                TheAudioManager.Instance_So.Sound_TankEnemyDead();
                break;
        }

        ThePlayerManager.Instance.Player_Coin += this.m_iGiftCoin * MainCode_Gameplay.m_iParameterSupperCoin;
        TheUI_Gameplay.Instance.UpdateTextCoinAndGem();

        switch (this.m_eEnemyGroup)
        {
            case TheTowerManager.ENEMY_GROUP.Soldier:
                TheLevel.Instance.m_iCountSoldier++;
                break;
            case TheTowerManager.ENEMY_GROUP.Tank:
                TheLevel.Instance.m_iCountTank++;
                break;
            case TheTowerManager.ENEMY_GROUP.Fly:
                TheLevel.Instance.m_iCountPlane++;
                break;
            default:
                break;
        }

        if (TheEventManager.Instance)
        {
            // Event_EnemyDead also fires when the road is completed, so its listeners count both
            // outcomes.
            TheEventManager.Instance.Event_EnemyDead();
        }

        this.gameObject.SetActive(false);
    }

    private void Enemy_CompleteRoad()
    {
        if (this.m_bIsBoss == false)
        {
            // An escaping regular enemy costs one heart; a boss costs the configured boss amount.
            ThePlayerManager.Instance.Player_Heart--;
        }
        else
        {
            ThePlayerManager.Instance.Player_Heart -= GameConfig.heart_bi_tru_do_boss;
        }

        TheAudioManager.Instance_So.Sound_HitHeart();

        if (TheEventManager.Instance)
        {
            TheEventManager.Instance.Event_EnemyDead();
            TheEventManager.Instance.Event_EnemyCompleteRoad();
        }

        this.gameObject.SetActive(false);
    }
    private void OnEnable()
    {
        TheSupportManager.OnClickSupport_SlowDown += Support_SlowDown;
        TheSupportManager.OnClickSupport_Explosion += Support_Explosion;

        // Enemy_Init reads m_bIsBoss here, so the flag must be set before the object is activated.
        Enemy_Init();
    }
    private void OnDisable()
    {
        TheSupportManager.OnClickSupport_Explosion -= Support_Explosion;
        TheSupportManager.OnClickSupport_SlowDown -= Support_SlowDown;

        // Reverses the boss multipliers and clears the flag, so each activation starts from the
        // unboosted values.
        if (m_bIsBoss)
        {
            this.m_tranRender.localScale /= 1.5f;
            this.m_fSpeed = this.m_fSpeed / 0.5f;
            this.m_fSpeedRotation = this.m_fSpeedRotation / 0.3f;
        }
        this.m_bIsBoss = false;
    }

    private void Support_Explosion()
    {
        // Only enemies within 8 units in x and 5 units in y of the world origin are hit.
        if (Mathf.Abs(m_transform.position.x) < 8f)
        {
            if (Mathf.Abs(m_transform.position.y) < 5f)
            {
                StartCoroutine(IE_Exploision());
            }
        }
    }

    IEnumerator IE_Exploision()
    {

        // Distance is taken when the support fires. The delay is 1 s plus distance/10, so 6 units
        // waits 1.6 s; only enemies closer than 10 take 500 damage.
        float _dis = Vector2.Distance(m_transform.position, TheLevel.Instance.m_tranShield.position);

        yield return new WaitForSeconds(1f);
        yield return new WaitForSeconds(_dis / 10f);

        if (_dis < 10f)
        {
            ThePoolerManager.Instance.Call_Exploision(m_transform.position);
            this.Enemy_HitButtlet(-500);
        }

    }
    private void Support_SlowDown()
    {
        StartCoroutine(IE_SlowDown());
    }
    IEnumerator IE_SlowDown()
    {
        // A random delay from 0 to 1 s staggers the effect across enemies before a 5-second slow
        // at 0.4.
        float _rand = Random.Range(0f, 1f);
        yield return new WaitForSeconds(_rand);

        this.m_fHeSoSlowDown = 0.4f;
        if (m_objEffFreeze)
        {
            this.m_objEffFreeze.SetActive(true);
        }
        this.m_bWasHitFreeze = true;
        yield return new WaitForSeconds(5f);

        this.m_bWasHitFreeze = false;
        this.m_fHeSoSlowDown = 1f;
        if (m_objEffFreeze)
        {
            this.m_objEffFreeze.SetActive(false);
        }
    }
    #endregion
}
