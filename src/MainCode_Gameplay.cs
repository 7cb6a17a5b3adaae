/*
 * Runs the gameplay scene. Awake loads and spawns the level prefab for the player's current map
 * and level, initializes the player, and makes this object the Instance. Every frame a delayed
 * input check raycasts the clicked point and switches between the tower-build group, the support
 * group and the tower-properties group, placing a marker where the player tapped. Other code calls
 * in for the camera shake, the heart hit effect and a timed coin multiplier kept in a static
 * field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainCode_Gameplay : MonoBehaviour
{

    public static MainCode_Gameplay Instance;

    private Camera m_mainCamera;

    public bool m_isShowingUI;

    [Space(20)]
    [Header("GROUP TOWER AND SUPPORT")]
    public GameObject GROUP_TOWER;
    public GameObject GROUP_SUPPORT;
    public GameObject GROUP_PROPERTIES;


    [Space(20)]
    public GameObject M_objEffLightButtonCoin;
    public GameObject m_objEffHeart;

    [Space(20)]
    public Transform THE_ENEMEIS_POOL;

    void Awake()
    {
        // The prefab path is built from the map type and the level number, such as Levels/<map
        // type>/Level_3, and the prefab is instantiated before PlayerInit runs.
        GameObject _obj = Resources.Load<GameObject>("Levels/" + ThePlayerManager.Instance.Player_MapTyle + "/Level_" + ThePlayerManager.Instance.Player_CurrentLevel);

        Instantiate(_obj);


        ThePlayerManager.Instance.PlayerInit();



        // A newer gameplay controller wins: the GameObject of an existing Instance is destroyed
        // and this one takes its place.
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(Instance.gameObject);
            Instance = this;
        }
    }

    void OnDisable()
    {
        if (Instance == this) Instance = null;
        // The x5 boost ends with the gameplay scene, even inside its 10 seconds.
        m_iParameterSupperCoin = 1;
    }

    void Start()
    {
        TheAudioManager.Instance_Mu.PlayTrack_Gameplay();

        Application.targetFrameRate = 60;
        m_mainCamera = Camera.main;

        GROUP_TOWER.SetActive(false);
        GROUP_SUPPORT.SetActive(true);

        // The analytics label joins the map type and the level, so level 3 adds "|Le3" after the
        // map type text.
        string str = ThePlayerManager.Instance.Player_MapTyle.ToString();
        str = str + "|Le" + ThePlayerManager.Instance.Player_CurrentLevel;
        TheFirebaseAnalytics.Instance.SentEvent_StartGame(str);
    }

    void Update()
    {
        PlayerInput();
    }

    void PlayerInput()
    {
        // A new coroutine starts every frame. Each one waits 0.1 s of unscaled time, then reads
        // the click state of the frame it resumes in.
        StartCoroutine(IePlayerInput());
    }

    IEnumerator IePlayerInput()
    {
        yield return new WaitForSecondsRealtime(0.1f);

        // Clicks are ignored while m_isShowingUI is set or while a popup is still active.
        if (Input.GetMouseButtonDown(0) && !m_isShowingUI && ThePopUpManager.Instance.CheckNotPopUpStillActive())
        {
            Vector2 wp = m_mainCamera.ScreenToWorldPoint(Input.mousePosition);
            // A 2D raycast with zero direction returns the collider that lies under the clicked
            // world point, if any, and its tag picks the branch.
            RaycastHit2D targetObject = Physics2D.Raycast(wp, Vector2.zero);

            if (targetObject.collider != null)
            {
                switch (targetObject.collider.tag)
                {
                    // Tapping an empty tower spot opens the build group and restarts its wait
                    // timer. It also stores the tap point as the build position, where the range
                    // circle is shown.
                    case GameConfig.TAB_AREA_TOWER:
                        TheAudioManager.Instance_So.Sound_ClickchossingTowerPos();


                        GROUP_SUPPORT.SetActive(false);
                        GROUP_TOWER.SetActive(true);

                        GROUP_TOWER.GetComponent<TheGroupTowerManager>().ResetTimeWait();

                        GROUP_PROPERTIES.SetActive(false);

                        TheGroupTowerManager.Instance.m_vTowerPos = wp;

                        ThePoolerManager.Instance.TurnOnOffCircle(true, TheGroupTowerManager.Instance.m_vTowerPos);

                        break;
                    // Tapping the background returns to the support group and closes both tower
                    // panels.
                    case GameConfig.TAB_BACKGROUD:
                        GROUP_SUPPORT.SetActive(true);
                        GROUP_TOWER.SetActive(false);
                        GROUP_PROPERTIES.SetActive(false);
                        break;

                    case GameConfig.TAB_TOWER:
                        TheAudioManager.Instance_So.Sound_TouchTower();

                        GROUP_TOWER.SetActive(false);
                        // Turning GROUP_PROPERTIES off and then on runs its disable and enable
                        // callbacks again even when it was already open. The tapped tower is then
                        // handed to the properties panel, and its circle is placed on that tower.
                        GROUP_PROPERTIES.SetActive(false);

                        GROUP_PROPERTIES.SetActive(true);
                        TheTowerProperties.Instance.SetTheTower(targetObject.collider.GetComponent<TheTower>());

                        ThePoolerManager.Instance.TurnOnOffCircleTowerProperties(true, targetObject.collider.transform.position);

                        break;
                }
            }
        }
    }

    public void PlayCameraShake()
    {
        // Nothing happens when Start found no main camera.
        if (m_mainCamera)
        {
            m_mainCamera.GetComponent<Animator>().Play(0);
        }
    }

    public void PlayAniHeart()
    {
        m_objEffHeart.GetComponent<Animator>().Play(0);

        TheAudioManager.Instance_So.Sound_HitHeart();
    }

    // supper coin
    public static int m_iParameterSupperCoin = 1;
    /// <summary>
    /// The multiplier is a static field, so it can be read without an instance; a value of 1 means
    /// normal coin drops.
    /// </summary>
    public void SkillSupperCoin()
    {
        StartCoroutine(Ie_ParametersSupperCoin(10));
    }

    /// <summary>
    /// For the given seconds of scaled time, so a pause stretches the boost, coins from enemies are
    /// multiplied by 5 and the button glow and a note are shown. Afterwards the multiplier returns
    /// to 1 and the glow is hidden.
    /// </summary>
    IEnumerator Ie_ParametersSupperCoin(float _fTimeToUseParameterSupperCoin)
    {
        M_objEffLightButtonCoin.SetActive(true);


        m_iParameterSupperCoin = 5;

        TheUI_Gameplay.Instance.m_txtNote.text = "COINS FROM ENEMIES x" + m_iParameterSupperCoin;
        TheUI_Gameplay.Instance.m_txtNote.gameObject.SetActive(true);

        yield return new WaitForSeconds(_fTimeToUseParameterSupperCoin);


        m_iParameterSupperCoin = 1;


        Debug.Log("LALALALA SUPPRERCOI: " + m_iParameterSupperCoin);

        M_objEffLightButtonCoin.SetActive(false);
    }
}
