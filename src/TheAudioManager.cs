/*
 * Plays music and sound effects through the AudioSource on the same GameObject, with one component
 * per AUDIO_TYLE kept reachable through the static Instance_Mu and Instance_So slots. Awake keeps
 * the object across scene loads, claims its type's slot (destroying any earlier holder's
 * GameObject), and mutes or unmutes from the PlayerPrefs key "music" or "sound". The PlayTrack
 * methods swap the source's assigned clip and restart it, while the Sound_ methods layer one-shot
 * clips on top without touching that clip. OnDisable empties the slot only if it still points at
 * this instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TheAudioManager : MonoBehaviour
{
    /// <summary>
    /// Chosen per component in the inspector; it decides which static slot and which PlayerPrefs
    /// key Awake uses.
    /// </summary>
    public enum AUDIO_TYLE { Music, Sound };
    /// <summary>
    /// Null until a component of that type runs Awake, and null again after the registered one is
    /// disabled.
    /// </summary>
    public static TheAudioManager Instance_Mu;
    public static TheAudioManager Instance_So;

    /// <summary>
    /// Fetched once in Awake and used by every play and mute method, so the GameObject must carry
    /// an AudioSource.
    /// </summary>
    private AudioSource _audioSource;
    public AUDIO_TYLE AudioTyle;
    public AudioClip m_auSoundtrackMenu;
    /// <summary>
    /// PlayTrack_Gameplay picks one entry at random, so the array needs at least one clip.
    /// </summary>
    public AudioClip[] ListSoundtrack;
    /// <summary>
    /// Set by PlayTrack_Menu and cleared by PlayTrack_Gameplay; Stop leaves it alone, so it reports
    /// the last track started, not whether audio is currently playing.
    /// </summary>
    bool m_bIsPlayingMenuSoundtrack;

    #region Khai báo UI Sounds
    [Space(height: 20)]
    public AudioClip m_auButtonClick;

    [Space(height: 20)]
    public AudioClip m_auButtonBack;

    [Space(height: 20)]
    public AudioClip m_auCantOrWrong;

    //Bắt đầu level ở tab Chuẩn bị
    public AudioClip m_auButtonFight;

    //Khi được thưởng coin ở cuối màn
    public AudioClip m_auGetCoin;

    //Mua xong - Mua 1 item dùng được ở gameplay
    public AudioClip m_auBuyItemDone;

    //MUa trái tim
    public AudioClip m_auBuyHeart;

    //Open các scene như shop, chuẩn bị, map level, opening
    public AudioClip m_auOpenScene;

    //Start một level trên Map
    public AudioClip m_auStartLevel;

    //Khi click vào một màn chơi mới mở khoá ở màn hình Map
    public AudioClip m_auButtonLevelUnlocked;

    //Khi click vào một ChoosingTowerPos - Vị trí để xây tower
    public AudioClip m_auChoosingTowerPos;
    #endregion

    #region Khai báo TOWER
    //Khi click vào một tower đã xây - khi lựa chọn upgrade hoặc bán tower đã mua
    public AudioClip m_auTouchTower;

    //Sau khi xây tower -> khởi tạo Instance
    public AudioClip m_auBuildTower;

    //LevelUP tower
    public AudioClip m_auTowerLevelUp;

    //Sell tower
    public AudioClip m_auSellTower;
    #endregion

    #region Tower - Sound Attack
    [Space(height: 20)]
    public AudioClip[] m_auMiniGun;
    /// <summary>
    /// Gate for Sound_MiniGun: true while the two-second cooldown runs.
    /// </summary>
    bool m_bPlayingMiniGun = false;

    public AudioClip m_auCanon;

    public AudioClip m_auEnemyGroup;

    public AudioClip m_auGunMachine;

    public AudioClip m_auRocket;

    public AudioClip m_auGunSoldier;

    public AudioClip m_auGunFirer;

    public AudioClip m_auGunElectric;

    public AudioClip m_auRocketExplosion;

    public AudioClip m_auCoinFormGoldminer;

    public AudioClip[] ListVoiceEnemyDead;

    public AudioClip m_auTankExplosion;
    #endregion

    #region Game play
    //Khi Hearth bị mất
    [Space(height: 20)]
    public AudioClip m_auHitHeart;

    //Khi Enemy bắt đầu xuất hiện
    public AudioClip m_auBell;

    //Khi Enemy vượt qua heart ở cuối đường
    public AudioClip m_auCrack;

    //Khi win 1, 2, 3, 4, sao
    public AudioClip m_auStar1;
    public AudioClip m_auStar2;
    public AudioClip m_auStar3;
    public AudioClip m_auStar4;

    //Game win -> BONUS - Tiếng trống
    public AudioClip m_auWinner;

    //Nhạc nền khi win
    public AudioClip m_auMusicWin;

    //Nhạc khi die
    public AudioClip m_auMusicLoser;
    #endregion

    #region SKILL - SUPPORT
    [Space(height: 20)]
    [Header("SKILL - SUPPORT")]
    //Exposol
    public AudioClip m_auSkillExplosion;

    //Freeze
    public AudioClip m_auSkillFreeze;

    //SuppercCoin
    public AudioClip m_auSkillSupperCoin;

    //Level Up
    public AudioClip m_auSkillLevelUp;
    #endregion

    #region SOUND MOVE ENEMY
    [Space(height: 20)]
    [Header("MOVE")]
    //Robot
    public AudioClip m_auRobotMove;

    //Tank
    public AudioClip m_auTankMove;

    //Plane
    public AudioClip m_auPlaneMove;
    #endregion

    #region Unity
    /// <summary>
    /// Runs once per component instance; the newest instance of each type always ends up
    /// registered.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(this);
        _audioSource = GetComponent<AudioSource>();

        switch (AudioTyle)
        {
            case AUDIO_TYLE.Music:
                if (Instance_Mu == null)
                {
                    Instance_Mu = this;
                    // An empty or "on" value counts as unmuted and is written back as "on", so
                    // later reads see an explicit value; any other stored string mutes this
                    // source.
                    if (PlayerPrefs.GetString("music").Equals(string.Empty) || PlayerPrefs.GetString("music").Equals("on"))
                    {
                        PlayerPrefs.SetString("music", "on");
                        PlayerPrefs.Save();
                        Instance_Mu.SetMute(false);
                    }
                    else
                    {
                        Instance_Mu.SetMute(true);
                    }
                }
                else
                {
                    // When a slot is already filled, the newer component wins and the older
                    // GameObject is destroyed. Here only the exact string "off" mutes, so an empty
                    // pref leaves the source unmuted without saving anything.
                    Destroy(Instance_Mu.gameObject);
                    Instance_Mu = this;
                    SetMute(PlayerPrefs.GetString("music").Equals("off"));
                }
                break;
            case AUDIO_TYLE.Sound:
                if (Instance_So == null)
                {
                    Instance_So = this;
                    if (PlayerPrefs.GetString("sound").Equals(string.Empty) || PlayerPrefs.GetString("sound").Equals("on"))
                    {
                        PlayerPrefs.SetString("sound", "on");
                        PlayerPrefs.Save();
                        Instance_So.SetMute(false);
                    }
                    else
                    {
                        Instance_So.SetMute(true);
                    }
                }
                else
                {
                    Destroy(Instance_So.gameObject);
                    Instance_So = this;
                    SetMute(PlayerPrefs.GetString("sound").Equals("off"));
                }
                break;
        }
    }

    /// <summary>
    /// Also fires when the object is only deactivated. Awake does not run again on re-enable, so
    /// the slot then stays empty.
    /// </summary>
    private void OnDisable()
    {
        switch (AudioTyle)
        {
            case AUDIO_TYLE.Music:
                // The identity check matters after a replacement: Destroy is deferred, so when the
                // old instance's OnDisable runs, the slot already holds the new one and is kept.
                if (Instance_Mu == this) Instance_Mu = null;
                break;
            case AUDIO_TYLE.Sound:
                if (Instance_So == this) Instance_So = null;
                break;
        }
    }
    #endregion

    public bool CheckMute()
    {
        return _audioSource.mute;
    }

    /// <summary>
    /// Muting silences both the assigned clip and one-shots without stopping playback, so unmuting
    /// resumes at the current position.
    /// </summary>
    public void SetMute(bool _mute)
    {
        _audioSource.mute = _mute;
    }


    //Play Track và Sound
    /*________________________________Play Soundtrack______________________________*/

    public void PlayTrack_Menu()
    {
        m_bIsPlayingMenuSoundtrack = true;
        // Stopping before swapping the clip means the menu track restarts from its beginning even
        // when it was already the current clip.
        _audioSource.Stop();
        _audioSource.clip = m_auSoundtrackMenu;
        _audioSource.Play();
    }

    public void PlayTrack_Gameplay()
    {
        m_bIsPlayingMenuSoundtrack = false;
        _audioSource.Stop();

        // The integer overload of Random.Range excludes its upper bound: with three tracks, num is
        // 0, 1 or 2.
        int num = Random.Range(0, ListSoundtrack.Length);
        _audioSource.clip = ListSoundtrack[num];
        _audioSource.Play();
    }

    //Dừng các track, sound hiện tại
    public void Stop()
    {
        _audioSource.Stop();
    }

    public bool isPlayingMenuSoundtrack()
    {
        return m_bIsPlayingMenuSoundtrack;
    }
    /*________________________________Play Sound______________________________*/

    //UI BEGIN
    public void Sound_ClickButton()
    {
        // PlayOneShot layers the clip over whatever the source is playing and leaves the assigned
        // clip untouched, so a soundtrack on the same source keeps going.
        _audioSource.PlayOneShot(m_auButtonClick);
    }

    public void Sound_CantOrWrong()
    {
        _audioSource.PlayOneShot(m_auCantOrWrong);
    }

    public void Sound_ButtonFight()
    {
        _audioSource.PlayOneShot(m_auButtonFight);
    }

    public void Sound_GetCoin()
    {
        _audioSource.PlayOneShot(m_auGetCoin);
    }

    public void Sound_BuyItemDone()
    {
        _audioSource.PlayOneShot(m_auBuyItemDone);
    }

    public void Sound_BuyHeart()
    {
        _audioSource.PlayOneShot(m_auBuyHeart);
    }

    public void Sound_OpenScene()
    {
        _audioSource.PlayOneShot(m_auOpenScene);
    }

    public void Sound_ClickButtonBack()
    {
        _audioSource.PlayOneShot(m_auButtonBack);
    }

    public void Sound_ClickStartLevel()
    {
        _audioSource.PlayOneShot(m_auStartLevel);
    }

    public void Sound_ClickButtonLevel()
    {
        _audioSource.PlayOneShot(m_auButtonLevelUnlocked);
    }

    public void Sound_ClickchossingTowerPos()
    {
        _audioSource.PlayOneShot(m_auChoosingTowerPos);
    }

    public void Sound_TouchTower()
    {
        _audioSource.PlayOneShot(m_auTouchTower);
    }

    public void Sound_BuildTower()
    {
        _audioSource.PlayOneShot(m_auBuildTower);
    }

    public void Sound_TowerLevelUp()
    {
        _audioSource.PlayOneShot(m_auTowerLevelUp);
    }

    public void Sound_SellTower()
    {
        _audioSource.PlayOneShot(m_auSellTower);
    }
    //UI END


    //TOWER BEGIN
    public void Sound_MiniGun()
    {
        // Throttles the minigun to one clip per two seconds, and calls made during the cooldown
        // are dropped: calls at 0, 0.5 and 2.1 seconds play only at 0 and 2.1.
        if (m_bPlayingMiniGun == false)
        {
            m_bPlayingMiniGun = true;
            _audioSource.PlayOneShot(m_auMiniGun[Random.Range(0, m_auMiniGun.Length)]);
            StartCoroutine(WaitStopMiniGun());
        }
    }

    IEnumerator WaitStopMiniGun()
    {
        // WaitForSeconds counts scaled time, so with Time.timeScale at 0 the flag stays set and
        // the minigun stays silent until time resumes.
        yield return new WaitForSeconds(2f);
        m_bPlayingMiniGun = false;
    }
    //---
    public void Sound_Canon()
    {
        _audioSource.PlayOneShot(m_auCanon);
    }

    public void Sound_EnemyGroup()
    {
        _audioSource.PlayOneShot(m_auEnemyGroup);
    }

    public void Sound_GunMachine()
    {
        _audioSource.PlayOneShot(m_auGunMachine);
    }

    public void Sound_LaucherRocket()
    {
        _audioSource.PlayOneShot(m_auRocket);
    }

    public void Sound_GunSoldier()
    {
        _audioSource.PlayOneShot(m_auGunSoldier);
    }

    public void Sound_GunFire()
    {
        _audioSource.PlayOneShot(m_auGunFirer);
    }

    public void Sound_GunElectric()
    {
        _audioSource.PlayOneShot(m_auGunElectric);
    }

    public void Sound_RocketExplosion()
    {
        _audioSource.PlayOneShot(m_auRocketExplosion);
    }

    public void Sound_CoinFromGoldMiner()
    {
        _audioSource.PlayOneShot(m_auCoinFormGoldminer);
    }

    public void Sound_SoldierEnemyDead()
    {
        // Picks one death voice at random per call, with the same exclusive upper bound as the
        // soundtrack pick.
        int number = Random.Range(0, ListVoiceEnemyDead.Length);
        _audioSource.PlayOneShot(ListVoiceEnemyDead[number]);
    }

    public void Sound_TankEnemyDead()
    {
        _audioSource.PlayOneShot(m_auTankExplosion);
    }
    //TOWER END
    
    //Game play
    public void Sound_HitHeart()
    {
        _audioSource.PlayOneShot(m_auHitHeart);
    }

    public void Sound_Bell()
    {
        _audioSource.PlayOneShot(m_auBell);
    }

    public void Sound_Crack()
    {
        _audioSource.PlayOneShot(m_auCrack);
    }

    public void Sound_Star_1()
    {
        _audioSource.PlayOneShot(m_auStar1);
    }

    public void Sound_Star_2()
    {
        _audioSource.PlayOneShot(m_auStar2);
    }

    public void Sound_Star_3()
    {
        _audioSource.PlayOneShot(m_auStar3);
    }

    public void Sound_Star_4()
    {
        _audioSource.PlayOneShot(m_auStar4);
    }

    public void Sound_Win()
    {
        _audioSource.PlayOneShot(m_auWinner);
    }

    public void Sound_PlayMusicWin()
    {
        // Played as a one-shot rather than as the assigned clip, so isPlayingMenuSoundtrack and
        // the current soundtrack clip are left unchanged.
        _audioSource.PlayOneShot(m_auMusicWin);
    }

    public void Sound_PlayMusicLoser()
    {
        _audioSource.PlayOneShot(m_auMusicLoser);
    }

    //Skill - Support
    public void Sound_SupporExplosion()
    {
        _audioSource.PlayOneShot(m_auSkillExplosion);
    }

    public void Sound_SupportFreeze()
    {
        _audioSource.PlayOneShot(m_auSkillFreeze);
    }

    public void Sound_SupportSupperCoin()
    {
        _audioSource.PlayOneShot(m_auSkillSupperCoin);
    }

    public void Sound_SupportLevelUp()
    {
        _audioSource.PlayOneShot(m_auSkillLevelUp);
    }

    //Move
    public void Sound_RobotMove()
    {
        // Each call starts a new overlapping one-shot, so calling this every frame stacks copies
        // of the clip.
        _audioSource.PlayOneShot(m_auRobotMove);
    }

    public void Sound_TankMove()
    {
        _audioSource.PlayOneShot(m_auTankMove);
    }

    public void Sound_PlaneMove()
    {
        _audioSource.PlayOneShot(m_auPlaneMove);
    }
}
