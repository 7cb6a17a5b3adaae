/*
 * While the game is in the Playing state, this component pays coins on the reload interval of the
 * attached TheTower. Each payout adds the tower's damage value to the player's coins, shows +N on
 * a text mesh, refreshes the coin display and plays a sound.
 */
using UnityEngine;

public class TheGoldMiner : MonoBehaviour {

    public GameObject m_objTextMest;
    public TextMesh m_textMeshCoin;

    private void Start () {

        _theTower = GetComponent<TheTower> ();
        _timeRepeat = _theTower.GetTowerReloadTime ();
        _coinToAdd = _theTower.GetTowerDamage ();
        // The first payout waits a random 0.5 to 1.5 seconds. Repeating calls continue outside
        // Playing, and AddCoin simply skips those ticks.
        InvokeRepeating ("AddCoin", Random.Range (0.5f, 1.5f), _timeRepeat);
    }

    #region API
    public void AddCoin () {

        if (TheUI_Gameplay.Instance.m_eGameStatus != TheUI_Gameplay.GAME_STATUS.Playing) {
            return;
        }

        // An upgrade changes the reload time, and the payouts are rescheduled to it.
        if (_timeRepeat != _theTower.GetTowerReloadTime ()) {
            _timeRepeat = _theTower.GetTowerReloadTime ();
            CancelInvoke ("AddCoin");
            InvokeRepeating ("AddCoin", _timeRepeat, _timeRepeat);
        }
        _coinToAdd = _theTower.GetTowerDamage ();

        ThePlayerManager.Instance.Player_Coin += _coinToAdd;
        m_textMeshCoin.text = "+" + _coinToAdd;
        m_objTextMest.gameObject.SetActive (true);
        TheUI_Gameplay.Instance.UpdateTextCoinAndGem ();
        TheAudioManager.Instance_So.Sound_CoinFromGoldMiner ();
    }
    #endregion

    private int _coinToAdd;
    private float _timeRepeat;
    private TheTower _theTower;
}
