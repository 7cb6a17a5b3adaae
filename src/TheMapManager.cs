/*
 * Holds the map list with each map's unlock flag, completion flag and stars, and derives unlocking
 * from the stars. The newest instance destroys the previous one's game object and persists across
 * scenes. Awake clears some unlock flags, and one realtime second after Start UpdateStarMap sets
 * them again from the star arrays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TheMapManager : MonoBehaviour {

    public static TheMapManager Instance;

    public enum MAP_TYLE {
        Map_1,
        Map_2,
        Map_3,
        Map_4,
        Map_5,
    }

    [System.Serializable]
    public struct MAP_CONFIG {
        public string Map_Name;
        public MAP_TYLE Map_Tyle;
        public bool Map_Unlocked;
        public bool Map_Completed;
        public bool Map_CommingSoon;
        /// <summary>
        /// TheDataStorage copies these to and from ThePlayerData's arrays. UpdateStarMap counts a
        /// map as completed when the last entry is nonzero.
        /// </summary>
        public int[] LIST_STAR;
    }

    public List<MAP_CONFIG> LIST_MAP_IN_GAME;

    public enum DIFFCULT {
        Easy,
        Normal,
        Hard,
        Legend,
    }

    void Awake () {

        if (Instance == null) {
            Instance = this;
        } else {
            Destroy (Instance.gameObject);
            Instance = this;
        }
        DontDestroyOnLoad (gameObject);
        int _count = LIST_MAP_IN_GAME.Count;
        for (int i = 0; i < _count; i++) {
            if (i == 0) {
                MAP_CONFIG _temp = LIST_MAP_IN_GAME [0];
                _temp.Map_Unlocked = false;
                LIST_MAP_IN_GAME [0] = _temp;

            } else {
                if (LIST_MAP_IN_GAME [i].LIST_STAR [0] != 0) {
                    MAP_CONFIG _temp = LIST_MAP_IN_GAME [i];
                    _temp.Map_Unlocked = false;
                    LIST_MAP_IN_GAME [i] = _temp;
                }
            }
        }
    }

    private void Start () {

        StartCoroutine (SetUnlocked ());
    }

    void OnDisable () {

        if (Instance == this) Instance = null;
    }

    /// <summary>
    /// Sets completion and unlock flags only to true. Map i unlocks when map i-1 is completed,
    /// using the value written for i-1 earlier in the same pass. For example, if maps 0 and 1 have
    /// a nonzero last star, one call unlocks maps 0, 1 and 2. An empty LIST_STAR throws.
    /// </summary>
    public void UpdateStarMap () {

        MAP_CONFIG _temp;
        //UNLOCK
        int _count = LIST_MAP_IN_GAME.Count;
        for (int i = 0; i < _count; i++) {
            _temp = LIST_MAP_IN_GAME [i];
            if (_temp.LIST_STAR [_temp.LIST_STAR.Length - 1] != 0) {
                _temp.Map_Completed = true;
            }
            if (i == 0) {
                _temp.Map_Unlocked = true;
            } else {
                if (LIST_MAP_IN_GAME [i - 1].Map_Completed) {
                    _temp.Map_Unlocked = true;
                }
            }
            LIST_MAP_IN_GAME [i] = _temp;
        }
    }

    private IEnumerator SetUnlocked () {

        // Realtime waiting ignores Time.timeScale, so the delay elapses even at a time scale of
        // zero.
        yield return new WaitForSecondsRealtime (1f);

        UpdateStarMap ();
    }
}
