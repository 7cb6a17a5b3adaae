/*
 * Shows the briefing popup before a level. On enable it fills the map, level, wave, heart, coin,
 * bonus gem and difficulty texts from the player and level singletons. It lights the star row up
 * to the difficulty and reveals three enemy-type icons one after another, each with a sound. The
 * difficulty button cycles the mode, refreshes the mode, bonus and star displays, and saves at
 * once. The fight button only hides the popup, and that hide starts the level through OnDisable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScreenLevelInfo : MonoBehaviour
{
    public Text m_txtNameMap;

    public Text m_txtDifficut;
    public Text m_txtLevel;

    public Text m_txtWave;
    public Text m_txtHeart;
    public Text m_txtCoin;

    public Text m_txtBonusGem;

    public Button m_buShop;

    public Button m_buFight;

    public Button m_buDiffcult;

    public Image m_imaIconSoldier;
    public Image m_imaIconTank;
    public Image m_imaPlane;

    /// <summary>
    /// One image per star; SetColorForStar lights the entries from index 0 up to and including the
    /// difficulty value.
    /// </summary>
    public Image[] ARRAY_STAR;

    private void Start()
    {
        // Listeners are added once in Start rather than in OnEnable, so reopening the popup does
        // not stack handlers.
        m_buFight.onClick.AddListener(() => { ButtonFight(); });
        m_buShop.onClick.AddListener(() => { ThePopUpManager.Instance.ShowScreen_Shop(ScreenShop.SCREEN.Item); });
        m_buDiffcult.onClick.AddListener(() => { ButtonDiffcult(); });
    }

    private void ButtonFight()
    {
        TheAudioManager.Instance_So.Sound_ButtonFight();
        // Hiding runs OnDisable below, which is where the level actually begins.
        GameConfig.HidePopup(this.gameObject);
    }

    private void OnEnable()
    {
        m_txtNameMap.text = ThePlayerManager.Instance.Player_MapName;
        m_txtLevel.text = "Level - " + ThePlayerManager.Instance.Player_CurrentLevel;
        m_txtWave.text = "Wave - " + TheLevel.Instance.m_iMaxWave;
        m_txtHeart.text = "Heart - " + ThePlayerManager.Instance.Player_Heart;
        m_txtCoin.text = "Coin - " + ThePlayerManager.Instance.Player_Coin + "C";
        // The bonus depends on the difficulty, so ButtonDiffcult rewrites this text whenever the
        // mode changes.
        m_txtBonusGem.text = "Bonus - " + GameConfig.BonusGem(ThePlayerManager.Instance.Play_Diffcult) + "G";

        m_txtDifficut.text = "MODE: " + ThePlayerManager.Instance.Play_Diffcult.ToString();

        // The texts are filled first so they appear at once, while the icons arrive on a delay.
        StartCoroutine(ShowIconEnemy());
        SetColorForStar((int)ThePlayerManager.Instance.Play_Diffcult);
    }

    IEnumerator ShowIconEnemy()
    {
        m_imaIconSoldier.gameObject.SetActive(false);
        m_imaIconTank.gameObject.SetActive(false);
        m_imaPlane.gameObject.SetActive(false);

        // Realtime waits keep the reveal running even if Time.timeScale is 0; the last icon
        // appears after 0.7 + 0.2 + 0.2 = 1.1 seconds.
        yield return new WaitForSecondsRealtime(0.7f);
        TheAudioManager.Instance_So.Sound_EnemyGroup();
        m_imaIconSoldier.gameObject.SetActive(true);
        if (HaveSoldier() == true)
        {
            m_imaIconSoldier.color = Color.white;
        }
        else
        {
            // Enemy types absent from the level stay visible but are dimmed to dark grey rather
            // than hidden.
            m_imaIconSoldier.color = new Vector4(0.2f, 0.2f, 0.2f, 1);
        }

        yield return new WaitForSecondsRealtime(0.2f);

        TheAudioManager.Instance_So.Sound_EnemyGroup();
        m_imaIconTank.gameObject.SetActive(true);
        if (HaveTank() == true)
        {
            m_imaIconTank.color = Color.white;
        }
        else
        {
            m_imaIconTank.color = new Vector4(0.2f, 0.2f, 0.2f, 1);
        }

        yield return new WaitForSecondsRealtime(0.2f);

        TheAudioManager.Instance_So.Sound_EnemyGroup();
        m_imaPlane.gameObject.SetActive(true);
        if (HavePlane() == true)
        {
            m_imaPlane.color = Color.white;
        }
        else
        {
            m_imaPlane.color = new Vector4(0.2f, 0.2f, 0.2f, 1);
        }
    }

    bool HaveSoldier()
    {
        // This returns true, so the soldier icon is always shown in full white.
        return true; // có
    }

    bool HaveTank()
    {
        // bEnemy_TankFly and bEnemy_KhinhKhi also count toward the tank icon, not the plane icon.
        if (TheLevel.Instance.bEnemy_Tank1 || TheLevel.Instance.bEnemy_Tank2 || TheLevel.Instance.bEnemy_Tank3 || TheLevel.Instance.bEnemy_Tank4 ||
            TheLevel.Instance.bEnemy_Tank5 || TheLevel.Instance.bEnemy_Tank6 || TheLevel.Instance.bEnemy_Tank7 || TheLevel.Instance.bEnemy_TankFly
            || TheLevel.Instance.bEnemy_KhinhKhi)
        {
            return true;
        }

        return false;
    }

    bool HavePlane()
    {
        // True when any of the six flying enemy flags on the level is set.
        if (TheLevel.Instance.bEnemy_Flying_1 || TheLevel.Instance.bEnemy_Flying_2 || TheLevel.Instance.bEnemy_Flying_3 || TheLevel.Instance.bEnemy_Flying_4 ||
            TheLevel.Instance.bEnemy_Flying_5 || TheLevel.Instance.bEnemy_Flying_6)
        {
            return true;
        }

        return false;
    }

    public void ButtonDiffcult()
    {
        TheAudioManager.Instance_So.Sound_ClickButton();
        // Difficulty steps through its enum as an int; with value 1 the next is 2, and one past
        // Legend resets to 0.
        int index = (int)ThePlayerManager.Instance.Play_Diffcult;
        index++;
        // Wraps after Legend back to Easy.
        if (index > (int)TheMapManager.DIFFCULT.Legend) index = 0;
        ThePlayerManager.Instance.Play_Diffcult = (TheMapManager.DIFFCULT)index;
        m_txtDifficut.text = "MODE: " + ThePlayerManager.Instance.Play_Diffcult.ToString();
        m_txtBonusGem.text = "Bonus - " + GameConfig.BonusGem(ThePlayerManager.Instance.Play_Diffcult) + "G";
        SetColorForStar((int)ThePlayerManager.Instance.Play_Diffcult);

        // The new mode is stored and written to file straight away, so it persists even if the
        // level is never started.
        TheDataStorage.Instance.SaveDifficult();
        TheDataStorage.Instance.SaveAllDataToFile();
    }

    void SetColorForStar(int _index)
    {
        // Example: difficulty 2 with four stars lights stars 0, 1 and 2 and dims star 3, so lit
        // stars are the difficulty plus one, capped by the array length.
        for (int i = 0; i < ARRAY_STAR.Length; i++)
        {
            if (i <= _index)
            {
                ARRAY_STAR[i].color = Color.white;
            }
            else
            {
                ARRAY_STAR[i].color = new Vector4(0.2f, 0.2f, 0.2f, 1);
            }
        }
    }

    /// <summary>
    /// Hiding the briefing starts the level: camera shake, wave display, and on the first
    /// level of the first map the tutorial.
    /// </summary>
    void OnDisable()
    {
        // Each singleton is null-checked, so when one is absent that step is skipped instead of
        // throwing.
        if (MainCode_Gameplay.Instance)
        {
            MainCode_Gameplay.Instance.PlayCameraShake();
        }

        if (TheUI_Gameplay.Instance)
        {
            TheUI_Gameplay.Instance.Show_Wave();
        }

        // The tutorial shows only for level 1 of Map_1, and only if a TheLevel instance exists.
        if (ThePlayerManager.Instance.Player_CurrentLevel == 1 && ThePlayerManager.Instance.Player_MapTyle == TheMapManager.MAP_TYLE.Map_1 && TheLevel.Instance)
        {
            TheLevel.Instance.ShowTutorial();
        }
    }
}
