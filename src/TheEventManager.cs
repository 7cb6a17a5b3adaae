/*
 * Event hub whose events are static, so listeners can subscribe without a reference to the
 * manager, while the Event_* methods on Instance raise them. Each raise method checks for
 * subscribers first, so raising an event nobody listens to does nothing. The first manager to wake
 * keeps Instance, and later ones destroy their own game object.
 */
using UnityEngine;

public class TheEventManager : MonoBehaviour {

    public static TheEventManager Instance;

    void Awake () {

        if (Instance == null) {

            Instance = this;
        } else {

            Destroy (gameObject);
        }
        DontDestroyOnLoad (this);
    }

    void OnDisable () {

        if (Instance == this) Instance = null;
    }

    #region SHOP DELEGATE
    public enum TURN_ON_OFF {
        Turn_On,
        Turn_Off,
    }

    public delegate void MyShop ();

    /// <summary>
    /// Being static, these events outlive any single manager and hold each subscriber's delegate
    /// until it unsubscribes.
    /// </summary>
    public static event MyShop OnCloseShopPopup;

    public static event MyShop OnCloseShopItem;

    public void Event_ClosedShopPopup () {

        if (OnCloseShopPopup != null) {
            OnCloseShopPopup ();
        }
    }

    public void Event_ClosedShopItem () {

        if (OnCloseShopItem != null) {
            OnCloseShopItem ();
        }
    }

    #endregion

    #region GAMEPLAY DELEGATE
    public delegate void GameStatus ();

    public static event GameStatus OnGameLose;

    public static event GameStatus OnGameWin;

    public static event GameStatus OnGamePause;

    public static event GameStatus OnGameStartGameplay;

    public static event GameStatus OnGameStartLevelSelection;
    #endregion

    #region ENEMY DELEGATE
    public delegate void EventEnemy ();

    public static event EventEnemy OnEnemyDead;

    public static event EventEnemy OnEnemyCompleteRoad;

    public void Event_EnemyDead () {

        if (OnEnemyDead != null) {
            OnEnemyDead ();
        }
    }

    public void Event_EnemyCompleteRoad () {

        if (OnEnemyCompleteRoad != null) {
            OnEnemyCompleteRoad ();
        }
    }

    #endregion

    #region TOWER DELEGATE
    /// <summary>
    /// Each subscriber receives the tower, its target and the damage dealt.
    /// </summary>
    public delegate void TowerEvent (TheTower _theTower, TheEnemy _theEnemy, int _damage);

    public static event TowerEvent OnTowerShot;

    public void Event_TowerShot (TheTower _theTower, TheEnemy _theEnemy, int _damage) {

        // The event fires only with a live enemy reference and a listener. Other calls are dropped.
        if (_theEnemy != null && OnTowerShot != null) {

            OnTowerShot (_theTower, _theEnemy, _damage);
        }
    }

    #endregion
}
