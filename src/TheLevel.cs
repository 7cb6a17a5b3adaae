using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TheLevel : MonoBehaviour
{
    // A static reference to the TheLevel instance.
    public static TheLevel Instance;

    public enum MY_PATH
    {
        Road_1,
        Road_2,
        Road_3,
        Road_4,
        Road_5,
        Air_1,
        Air_2,
        Air_3,
        Air_4
    }

    [System.Serializable]
    public struct ROAD
    {
        public string RoadName;
        public MY_PATH RoadTyle;
        public Vector2[] RoadArrayPos;
    }

    [Space(10)]
    public Transform m_tranShield;

    #region "
    [Header("-------------------------------------------------")]
    [Space(10)]
    [Header("NUMBER WAVE IN LEVEL")]
    public int m_iMaxWave;

    public int m_iCurrentWave;

    [Space(10)]
    [Header("COIN AND HEART FOR THIS LEVEL")]
    public int m_iConfigPlayerCoin;
    public int m_iConfigPlayerHeart;

    public int m_iTotalPath;
    public int m_iCountTower;
    private bool m_bHadBossInLevel;
    #endregion

    #region "
    [Space(10)]
    [Header("CONFIG ENEMIES IN LEVEL")]
    [SerializeField]
    private bool bEnemy_Soldier = true;
    public bool bEnemy_Tank1;
    public bool bEnemy_Tank2;
    public bool bEnemy_Tank3;
    public bool bEnemy_Tank4;
    public bool bEnemy_Tank5;
    public bool bEnemy_Tank6;
    public bool bEnemy_Tank7;
    public bool bEnemy_TankFly;
    public bool bEnemy_KhinhKhi;
    public bool bEnemy_Flying_1;
    public bool bEnemy_Flying_2;
    public bool bEnemy_Flying_3;
    public bool bEnemy_Flying_4;
    public bool bEnemy_Flying_5;
    public bool bEnemy_Flying_6;
    public bool bEnemy_Spider;
    #endregion

    [Space(10)]
    [Header("COUNT ENEMY [DO NOT EDIT]")]
    public int m_iCountTank;
    public int m_iCountSoldier;
    public int m_iCountPlane;

    [System.Serializable]
    public struct ENEMY_IN_LEVEL
    {
        public TheTowerManager.ENEMY_TYLE EnemyTyle;
        public List<GameObject> LIST_ENEMY_IN_WAVE;
    }

    [Header("-------------------------------------------------")]

    [Header("-------------------------------------------------")]
    [Header("LIST ENEMY [AUTO UPDATE - DO NOT EDIT]")]
    public List<ENEMY_IN_LEVEL> LIST_ENEMY = new List<ENEMY_IN_LEVEL>();

    [Space(10)]
    [Header("LIST PATH [AUTO UPDATE - DO NOT EDIT]")]
    public List<ROAD> LIST_ROAD_PATH = new List<ROAD>();
    public List<ROAD> LIST_AIR_PATH = new List<ROAD>();

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(Instance.gameObject);
            Instance = this;
        }

        switch (ThePlayerManager.Instance.Player_MapTyle)
        {
            case TheMapManager.MAP_TYLE.Map_1:
                {
                    switch (ThePlayerManager.Instance.Player_CurrentLevel)
                    {
                        case 1:
                            m_iMaxWave = GameConfig.MAP1_MAX_WAVE_L1;
                            break;

                        case 2:
                            m_iMaxWave = GameConfig.MAP1_MAX_WAVE_L2;
                            break;
                        case 3:
                            m_iMaxWave = GameConfig.MAP1_MAX_WAVE_L3;
                            break;
                        case 4:
                            m_iMaxWave = GameConfig.MAP1_MAX_WAVE_L4;
                            break;
                        case 5:
                            m_iMaxWave = GameConfig.MAP1_MAX_WAVE_L5;
                            break;
                        case 6:
                            m_iMaxWave = GameConfig.MAP1_MAX_WAVE_L6;
                            break;
                        case 7:
                            m_iMaxWave = GameConfig.MAP1_MAX_WAVE_L7;
                            break;
                        case 8:
                            m_iMaxWave = GameConfig.MAP1_MAX_WAVE_L8;
                            break;
                        case 9:
                            m_iMaxWave = GameConfig.MAP1_MAX_WAVE_L9;
                            break;
                        case 10:
                            m_iMaxWave = GameConfig.MAP1_MAX_WAVE_L10;
                            break;
                    }
                    break;
                }
            case TheMapManager.MAP_TYLE.Map_2:
                {
                    switch (ThePlayerManager.Instance.Player_CurrentLevel)
                    {
                        case 1:
                            m_iMaxWave = GameConfig.MAP2_MAX_WAVE_L1;
                            break;

                        case 2:
                            m_iMaxWave = GameConfig.MAP2_MAX_WAVE_L2;
                            break;
                        case 3:
                            m_iMaxWave = GameConfig.MAP2_MAX_WAVE_L3;
                            break;
                        case 4:
                            m_iMaxWave = GameConfig.MAP2_MAX_WAVE_L4;
                            break;
                        case 5:
                            m_iMaxWave = GameConfig.MAP2_MAX_WAVE_L5;
                            break;
                        case 6:
                            m_iMaxWave = GameConfig.MAP2_MAX_WAVE_L6;
                            break;
                        case 7:
                            m_iMaxWave = GameConfig.MAP2_MAX_WAVE_L7;
                            break;
                        case 8:
                            m_iMaxWave = GameConfig.MAP2_MAX_WAVE_L8;
                            break;
                        case 9:
                            m_iMaxWave = GameConfig.MAP2_MAX_WAVE_L9;
                            break;
                        case 10:
                            m_iMaxWave = GameConfig.MAP2_MAX_WAVE_L10;
                            break;
                    }
                    break;
                }
            case TheMapManager.MAP_TYLE.Map_3:
                {
                    switch (ThePlayerManager.Instance.Player_CurrentLevel)
                    {
                        case 1:
                            m_iMaxWave = GameConfig.MAP3_MAX_WAVE_L1;
                            break;

                        case 2:
                            m_iMaxWave = GameConfig.MAP3_MAX_WAVE_L2;
                            break;
                        case 3:
                            m_iMaxWave = GameConfig.MAP3_MAX_WAVE_L3;
                            break;
                        case 4:
                            m_iMaxWave = GameConfig.MAP3_MAX_WAVE_L4;
                            break;
                        case 5:
                            m_iMaxWave = GameConfig.MAP3_MAX_WAVE_L5;
                            break;
                        case 6:
                            m_iMaxWave = GameConfig.MAP3_MAX_WAVE_L6;
                            break;
                        case 7:
                            m_iMaxWave = GameConfig.MAP3_MAX_WAVE_L7;
                            break;
                        case 8:
                            m_iMaxWave = GameConfig.MAP3_MAX_WAVE_L8;
                            break;
                        case 9:
                            m_iMaxWave = GameConfig.MAP3_MAX_WAVE_L9;
                            break;
                        case 10:
                            m_iMaxWave = GameConfig.MAP3_MAX_WAVE_L10;
                            break;
                    }
                    break;
                }
            case TheMapManager.MAP_TYLE.Map_4:
                {
                    switch (ThePlayerManager.Instance.Player_CurrentLevel)
                    {
                        case 1:
                            m_iMaxWave = GameConfig.MAP4_MAX_WAVE_L1;
                            break;

                        case 2:
                            m_iMaxWave = GameConfig.MAP4_MAX_WAVE_L2;
                            break;
                        case 3:
                            m_iMaxWave = GameConfig.MAP4_MAX_WAVE_L3;
                            break;
                        case 4:
                            m_iMaxWave = GameConfig.MAP4_MAX_WAVE_L4;
                            break;
                        case 5:
                            m_iMaxWave = GameConfig.MAP4_MAX_WAVE_L5;
                            break;
                        case 6:
                            m_iMaxWave = GameConfig.MAP4_MAX_WAVE_L6;
                            break;
                        case 7:
                            m_iMaxWave = GameConfig.MAP4_MAX_WAVE_L7;
                            break;
                        case 8:
                            m_iMaxWave = GameConfig.MAP4_MAX_WAVE_L8;
                            break;
                        case 9:
                            m_iMaxWave = GameConfig.MAP4_MAX_WAVE_L9;
                            break;
                        case 10:
                            m_iMaxWave = GameConfig.MAP4_MAX_WAVE_L10;
                            break;
                    }
                    break;
                }
            case TheMapManager.MAP_TYLE.Map_5:
                {
                    switch (ThePlayerManager.Instance.Player_CurrentLevel)
                    {
                        case 1:
                            m_iMaxWave = GameConfig.MAP5_MAX_WAVE_L1;
                            break;

                        case 2:
                            m_iMaxWave = GameConfig.MAP5_MAX_WAVE_L2;
                            break;
                        case 3:
                            m_iMaxWave = GameConfig.MAP5_MAX_WAVE_L3;
                            break;
                        case 4:
                            m_iMaxWave = GameConfig.MAP5_MAX_WAVE_L4;
                            break;
                        case 5:
                            m_iMaxWave = GameConfig.MAP5_MAX_WAVE_L5;
                            break;
                        case 6:
                            m_iMaxWave = GameConfig.MAP5_MAX_WAVE_L6;
                            break;
                        case 7:
                            m_iMaxWave = GameConfig.MAP5_MAX_WAVE_L7;
                            break;
                        case 8:
                            m_iMaxWave = GameConfig.MAP5_MAX_WAVE_L8;
                            break;
                        case 9:
                            m_iMaxWave = GameConfig.MAP5_MAX_WAVE_L9;
                            break;
                        case 10:
                            m_iMaxWave = GameConfig.MAP5_MAX_WAVE_L10;
                            break;
                    }
                    break;
                }
        }

        if (m_iConfigPlayerCoin == 0)
        {
            m_iConfigPlayerCoin = GameConfig.CalCoinForLevelWithNumberOfWave(m_iMaxWave, ThePlayerManager.Instance.Player_MapTyle);
        }

        ThePlayerManager.Instance.Player_Coin = m_iConfigPlayerCoin;
    }

    void Start()
    {
        m_iCurrentWave = 0;

        if (!m_tranShield)
        {
            m_tranShield = GameObject.Find("Shield").transform;
        }

        StartCoroutine(IE_LoadEnemyToPooler());
        StartCoroutine(IE_CountNumPath());

        ThePopUpManager.Instance.ShowScreen_LevelInfo();
    }

    private IEnumerator IE_ShowTutorial()
    {
        yield return new WaitForSeconds(2f);
        ThePopUpManager.Instance.ShowScreen_Tutorial();
    }

    public void ShowTutorial(){
        StartCoroutine(IE_ShowTutorial());
    }

    private IEnumerator IE_CountNumPath()
    {
        yield return new WaitForSeconds(0.5f);
        m_iTotalPath = LIST_ROAD_PATH.Count + LIST_AIR_PATH.Count;
    }

    private IEnumerator IE_LoadEnemyToPooler()
    {
        yield return new WaitForSeconds(0.5f);

        LoadEnemy(bEnemy_Soldier, TheTowerManager.ENEMY_TYLE.E_Soldier);
        LoadEnemy(bEnemy_Tank1, TheTowerManager.ENEMY_TYLE.E_Tank1);
        LoadEnemy(bEnemy_Tank2, TheTowerManager.ENEMY_TYLE.E_Tank2);
        LoadEnemy(bEnemy_Tank3, TheTowerManager.ENEMY_TYLE.E_Tank3);
        LoadEnemy(bEnemy_Tank4, TheTowerManager.ENEMY_TYLE.E_Tank4);
        LoadEnemy(bEnemy_Tank5, TheTowerManager.ENEMY_TYLE.E_Tank5);
        LoadEnemy(bEnemy_Tank6, TheTowerManager.ENEMY_TYLE.E_Tank6);
        LoadEnemy(bEnemy_Tank7, TheTowerManager.ENEMY_TYLE.E_Tank7);
        LoadEnemy(bEnemy_KhinhKhi, TheTowerManager.ENEMY_TYLE.E_KhinhKhi);
        LoadEnemy(bEnemy_TankFly, TheTowerManager.ENEMY_TYLE.E_TankFly);
        LoadEnemy(bEnemy_Flying_1, TheTowerManager.ENEMY_TYLE.E_Flying_1);
        LoadEnemy(bEnemy_Flying_2, TheTowerManager.ENEMY_TYLE.E_Flying_2);
        LoadEnemy(bEnemy_Flying_3, TheTowerManager.ENEMY_TYLE.E_Flying_3);
        LoadEnemy(bEnemy_Flying_4, TheTowerManager.ENEMY_TYLE.E_Flying_4);
        LoadEnemy(bEnemy_Flying_5, TheTowerManager.ENEMY_TYLE.E_Flying_5);
        LoadEnemy(bEnemy_Flying_6, TheTowerManager.ENEMY_TYLE.E_Flying_6);
        LoadEnemy(bEnemy_Spider, TheTowerManager.ENEMY_TYLE.E_Spider);
    }

    private void LoadEnemy(bool _configEnemy, TheTowerManager.ENEMY_TYLE _eEnemyTyle)
    {
        GameObject objEnemy = null;
        if (!_configEnemy)
            return;

        ENEMY_IN_LEVEL tmpENEMY_IN_LEVEL = new ENEMY_IN_LEVEL();
        tmpENEMY_IN_LEVEL.LIST_ENEMY_IN_WAVE = new List<GameObject>();

        GameObject objEnemyPre = null;

        for (int i = 0; i < TheTowerManager.Instance.LIST_ENEMY_IN_GAME.Count; i++)
        {
            if (TheTowerManager.Instance.LIST_ENEMY_IN_GAME[i].Enemy_Tyle == _eEnemyTyle)
            {
                objEnemyPre = TheTowerManager.Instance.LIST_ENEMY_IN_GAME[i].Enemy_Prefab;
                break;
            }
        }

        for (int z = 0; z < GameConfig.so_enemy_max_moi_lan_ra_tren_mot_wave; z++)
        {
            objEnemy = Instantiate(objEnemyPre);
            objEnemy.SetActive(false);
            objEnemy.transform.parent = MainCode_Gameplay.Instance.THE_ENEMEIS_POOL;
            tmpENEMY_IN_LEVEL.EnemyTyle = objEnemy.GetComponent<TheEnemy>().m_eEnemyTyle;
            tmpENEMY_IN_LEVEL.LIST_ENEMY_IN_WAVE.Add(objEnemy);
        }

        LIST_ENEMY.Add(tmpENEMY_IN_LEVEL);
    }

    void OnEnable()
    {
        TheEventManager.OnEnemyDead += LoadWave;
    }

    void OnDisable()
    {
        TheEventManager.OnEnemyDead -= LoadWave;
        StopAllCoroutines();

        if (Instance == this) Instance = null;
    }

    public void LoadWave()
    {
        if (ThePlayerManager.Instance.Player_Heart <= 0)
        {
            Time.timeScale = 0;

            TheUI_Gameplay.Instance.m_eGameStatus = TheUI_Gameplay.GAME_STATUS.Loser;

            ThePopUpManager.Instance.ShowScreen_Loser();
        }

        StartCoroutine(IE_LoadWave());
    }

    private IEnumerator IE_LoadWave()
    {
        yield return new WaitForSeconds(0.5f);
        if (TheUI_Gameplay.Instance.m_eGameStatus == TheUI_Gameplay.GAME_STATUS.Playing)
        {
            if (CheckAllEnemyDead())
            {
                Debug.Log(" LOAD NEW WAVE");
                m_iCurrentWave++;

                TheUI_Gameplay.Instance.Show_Wave();

                //COMPARE CURRENT WAVE WITH MAX WAVE FOR CHECK WINNER
                if (m_iCurrentWave > TheLevel.Instance.m_iMaxWave)
                {
                    m_iCurrentWave = TheLevel.Instance.m_iMaxWave;
                    TheUI_Gameplay.Instance.Show_Wave();
                    Debug.Log("WINNER");

                    TheUI_Gameplay.Instance.m_eGameStatus = TheUI_Gameplay.GAME_STATUS.Victory;
                    yield return new WaitForSecondsRealtime(2f);

                    Time.timeScale = 0;

                    ThePopUpManager.Instance.ShowScreen_Winner();
                }

                if (TheUI_Gameplay.Instance.m_eGameStatus == TheUI_Gameplay.GAME_STATUS.Playing)
                {
                    ROAD road = new ROAD();

                    if (m_iCurrentWave == 1)// NẾU LÀ WAVE ĐẦU TIÊN THÌ LOAD BỘ BỘ
                    {
                        road = SetRoad();
                        ThePoolerManager.Instance.Call_ArrowRoad(road.RoadArrayPos[1], road.RoadArrayPos[0],false);
                        TheAudioManager.Instance_So.Sound_RobotMove();
                        LoadEnemyOnRoad(LIST_ENEMY[0].LIST_ENEMY_IN_WAVE, GameConfig.so_enemy_max_moi_lan_ra_tren_mot_wave, road);
                    }
                    else
                    {
                        MainCode_Gameplay.Instance.PlayCameraShake();
                        int tmpNum = 0;
                        if (m_iCurrentWave == 2 || m_iCurrentWave == 3 || m_iCurrentWave == 4)
                        {
                            tmpNum = Random.Range(1, 3);
                        }
                        else if (m_iCurrentWave == 5 || m_iCurrentWave == 6 || m_iCurrentWave == 7)
                        {
                            tmpNum = Random.Range(2, 5);
                        }
                        else if (m_iCurrentWave == 8 || m_iCurrentWave == 9 || m_iCurrentWave == 10)
                        {
                            tmpNum = Random.Range(3, 6);
                        }
                        else
                        {
                            tmpNum = Random.Range(4, 6);
                        }


                        TheAudioManager.Instance_So.Sound_ClickButtonLevel();
                        for (; tmpNum > 0; tmpNum--)
                        {
                            var tmpRandomENEMIES_IN_LEVEL = 0;
                            TheEnemy tmpEnemy = null;

                            for (int i = 0; i < 10; i++)
                            {
                                tmpRandomENEMIES_IN_LEVEL = Random.Range(0, LIST_ENEMY.Count);
                                tmpEnemy = LIST_ENEMY[tmpRandomENEMIES_IN_LEVEL].LIST_ENEMY_IN_WAVE[0].GetComponent<TheEnemy>();
                                if (!tmpEnemy.gameObject.activeInHierarchy)
                                    break;
                            }

                            switch (tmpEnemy.m_eEnemyGroup)
                            {
                                case TheTowerManager.ENEMY_GROUP.Soldier:
                                    road = SetRoad();
                                    ThePoolerManager.Instance.Call_ArrowRoad(road.RoadArrayPos[1], road.RoadArrayPos[0], false);
                                    TheAudioManager.Instance_So.Sound_RobotMove();
                                    break;
                                case TheTowerManager.ENEMY_GROUP.Tank:
                                    road = SetRoad();
                                    ThePoolerManager.Instance.Call_ArrowRoad(road.RoadArrayPos[1], road.RoadArrayPos[0], false);
                                    TheAudioManager.Instance_So.Sound_TankMove();
                                    break;
                                case TheTowerManager.ENEMY_GROUP.Fly:
                                    road = SetRoadPlane();
                                    ThePoolerManager.Instance.Call_ArrowRoad(road.RoadArrayPos[1], road.RoadArrayPos[0],true);
                                    TheAudioManager.Instance_So.Sound_PlaneMove();
                                    break;
                            }

                            LoadEnemyOnRoad(LIST_ENEMY[tmpRandomENEMIES_IN_LEVEL].LIST_ENEMY_IN_WAVE, GameConfig.so_enemy_max_moi_lan_ra_tren_mot_wave, road);
                        }
                    }
                }
            }
        }
    }

    private void LoadEnemyOnRoad(List<GameObject> _list, int _number, ROAD _road)
    {
        if (_number > _list.Count)
            _number = _list.Count;

        float tmp_RandomDelay = 0f;

        for (int i = 0; i < _number; i++)
        {
            if (!_list[i].activeInHierarchy)
            {
                TheEnemy _ts = _list[i].GetComponent<TheEnemy>();
                _ts.Enemy_SetRoad(_road);

                switch (_ts.m_eEnemyGroup)
                {
                    case TheTowerManager.ENEMY_GROUP.Soldier:
                        tmp_RandomDelay = Random.Range(1.25f,2.5f);
                        break;
                    case TheTowerManager.ENEMY_GROUP.Fly:
                        tmp_RandomDelay = Random.Range(2.25f, 2.5f);
                        break;
                    case TheTowerManager.ENEMY_GROUP.Tank:
                        tmp_RandomDelay = Random.Range(1.5f, 2.5f);
                        break;
                    default:
                        break;
                }
              
                _ts.Enemy_SetTimeDelay((i*tmp_RandomDelay) + 3);

                if (i == _number - 1)// NẾU NHƯ VỪA Ở VÒNG CUỐI CÙNG THÌ ĐỂ CHO CON BOSS
                {
                    if (TheLevel.Instance.m_iCurrentWave == TheLevel.Instance.m_iMaxWave && !m_bHadBossInLevel)
                    {
                        m_bHadBossInLevel = true;
                        _ts.m_bIsBoss = true;
                    }
                }

                SetRotation(_ts.m_tranRender, _ts.LIST_PATH[1]);
                _list[i].SetActive(true);
            }
        }
    }

    private TheLevel.ROAD SetRoadPlane() {

        int roadNumber = Random.Range(0, LIST_AIR_PATH.Count);

        return LIST_AIR_PATH[roadNumber];
    }

    private TheLevel.ROAD SetRoad()
    {

        int roadNumber = Random.Range(0, LIST_ROAD_PATH.Count);

        return LIST_ROAD_PATH[roadNumber];
    }

    // Kiểm tra xem nếu như tất cả QUÁI VẬT Ở TRONG MÀN ĐÃ CHẾT HẾT CHƯA
    private bool CheckAllEnemyDead()
    {
        for (int i = 0; i < MainCode_Gameplay.Instance.THE_ENEMEIS_POOL.childCount; i++)
        {
            if (MainCode_Gameplay.Instance.THE_ENEMEIS_POOL.GetChild(i).gameObject.activeInHierarchy)
            {
                return false;
            }
        }

        return true;
    }
    #region " PUBLIC HELPER FUNCTION "
    public void DetroyPool()
    {
        for (int i = 0; i < MainCode_Gameplay.Instance.THE_ENEMEIS_POOL.childCount; i++)
        {
            Destroy(MainCode_Gameplay.Instance.THE_ENEMEIS_POOL.GetChild(i).gameObject);
        }
    }

    public void SetRotation(Transform _tran,Vector2 _pos)
    {
        Vector2 difference = _tran.position - (Vector3)_pos;
        float Angle = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg + 90f;
        Quaternion target = Quaternion.AngleAxis(Angle, Vector3.forward);
        _tran.rotation = target;
    }
    #endregion
}
