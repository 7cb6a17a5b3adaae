using UnityEngine;
using Firebase.Analytics;

/// <summary>
/// Persistent singleton that logs the game's events to Firebase Analytics: level start, victory,
/// game over and every purchase, each with its value.
/// </summary>
public class TheFirebaseAnalytics : MonoBehaviour
{
    public static TheFirebaseAnalytics Instance;

    void Awake()
    {
        // The newest copy takes over, as with the other managers made by the splash scene.
        if (Instance != null && Instance != this)
        {
            Destroy(Instance.gameObject);
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void OnDisable()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void SentEvent_StartGame(string _value)
    {
        FirebaseAnalytics.LogEvent("start_game", "level", _value);
    }

    public void SentEvent_Victory(string _value)
    {
        FirebaseAnalytics.LogEvent("victory", "result", _value);
    }

    public void SentEvent_GameOver(string _value)
    {
        FirebaseAnalytics.LogEvent("game_over", "result", _value);
    }

    public void SentEvent_BuyItem(string _value)
    {
        FirebaseAnalytics.LogEvent("buy_item", "item", _value);
    }

    public void SentEvent_BuyCoin(string _value)
    {
        FirebaseAnalytics.LogEvent("buy_coin", "pack", _value);
    }

    public void SentEvent_BuyHeart(string _value)
    {
        FirebaseAnalytics.LogEvent("buy_heart", "pack", _value);
    }

    public void SentEvent_BuyGem(string _value)
    {
        FirebaseAnalytics.LogEvent("buy_gem", "pack", _value);
    }

    public void SentEvent_BuyPos(string _value)
    {
        FirebaseAnalytics.LogEvent("buy_pos", "pack", _value);
    }
}
