/*
 * Runs the victory popup. OnEnable hides the reveal elements, computes stars and bonus gems from
 * difficulty, keeps the level's best star count in the map data, credits the gems, saves, fills
 * the result labels and sends an analytics event. It then starts IE_Wait, which reveals the
 * LIST_GAMEOJECT entries one by one and chains into IE_Star. IE_Star lights the earned stars,
 * shows the gem bonus, switches to win music, shows an interstitial ad and finally enables the
 * buttons. Every wait uses real time, so the sequence is unaffected by Time.timeScale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScreenVictory : MonoBehaviour
{
    public Button m_buMenu;
    public Button m_buShop;
    public Button m_buContinue;

    [Space(20)]
    public List<GameObject> LIST_GAMEOJECT;
    public List<GameObject> LIST_STAR;
    public GameObject m_objGroupButton;
    public GameObject m_objBonusGem;

    /// <summary>
    /// Set in OnEnable and read by IE_Star to decide how many stars light up.
    /// </summary>
    public int m_iStar;
    public int m_iBonusGem;

    [Space(20)]
    public Text m_txtBonusGems;
    public Text m_txtLevel;
    
    [Space(20)]
    public Text m_txtCountSolider;
    public Text m_txtCountTank;
    public Text m_txtCountPlane;
    public Text m_txtCountHeart;
    void Start()
    {        
        m_buMenu.onClick.AddListener(() => TheSceneManager.Instance.OpenScene_Menu());
        m_buContinue.onClick.AddListener(() => TheSceneManager.Instance.OpenScene_LevelSelection());
        m_buShop.onClick.AddListener(() => { ThePopUpManager.Instance.ShowScreen_Shop(ScreenShop.SCREEN.Item); });

    }

    private void HideGameobject()
    {
        for (int i = 0; i < LIST_GAMEOJECT.Count; i++)
        {
            LIST_GAMEOJECT[i].SetActive(false);
        }
        for (int i = 0; i < LIST_STAR.Count; i++)
        {
            // Every star starts dark so that IE_Star only has to light the earned ones.
            LIST_STAR[i].GetComponent<Image>().color = new Vector4(0.2f, 0.2f, 0.2f, 1f);
        }
        m_objGroupButton.SetActive(false);
        m_objBonusGem.SetActive(false);
    }
    private void OnEnable()
    {
        HideGameobject();

        m_txtLevel.text = ThePlayerManager.Instance.Player_MapName + " - LEVEL " + ThePlayerManager.Instance.Player_CurrentLevel;

       
        m_iStar = GameConfig.CalStarWinner(ThePlayerManager.Instance.Play_Diffcult);
        m_iBonusGem = GameConfig.BonusGem(ThePlayerManager.Instance.Play_Diffcult);

        int _indexMap = (int)ThePlayerManager.Instance.Player_MapTyle;
        // A replay won with fewer stars keeps the level's best.
        int[] _arrStar = TheMapManager.Instance.LIST_MAP_IN_GAME[_indexMap].LIST_STAR;
        // Levels are 1-based, so level 3 writes slot 2; the array belongs to the map manager, so
        // the write lands in its data before SaveStarMap runs.
        _arrStar[ThePlayerManager.Instance.Player_CurrentLevel - 1] = Mathf.Max(m_iStar, _arrStar[ThePlayerManager.Instance.Player_CurrentLevel - 1]);

        // Added on each enable, so the bonus is credited again whenever this popup is shown.
        ThePlayerManager.Instance.Player_Gem += m_iBonusGem;
        TheDataStorage.Instance.SaveStarMap();
        TheDataStorage.Instance.SaveGem();
        TheDataStorage.Instance.SaveAllDataToFile();
        m_txtBonusGems.text = "+" + m_iBonusGem + " Gems";
        m_txtCountSolider.text        = ":   " + TheLevel.Instance.m_iCountSoldier;
        m_txtCountTank.text               = ":   " + TheLevel.Instance.m_iCountTank;
        m_txtCountPlane.text              = ":   " + TheLevel.Instance.m_iCountPlane  ;
        m_txtCountHeart.text       = ThePlayerManager.Instance.Player_Heart + "/" + TheLevel.Instance.m_iConfigPlayerHeart;

        TheAudioManager.Instance_So.Sound_BuildTower();
        // Unity stops coroutines when this object is deactivated, so closing early skips the rest
        // of the reveal.
        StartCoroutine(IE_Wait());

        // Builds a slash-separated summary such as map/Le3/He4_5/Co120/St2/difficulty.
        string _log = ThePlayerManager.Instance.Player_MapTyle.ToString();
        _log += "/Le" + ThePlayerManager.Instance.Player_CurrentLevel;
        _log += "/He" + ThePlayerManager.Instance.Player_Heart + "_" + TheLevel.Instance.m_iConfigPlayerHeart;
        _log += "/Co" + ThePlayerManager.Instance.Player_Coin;
        _log += "/St" + m_iStar;
        _log += "/" + ThePlayerManager.Instance.Play_Diffcult.ToString();
        TheFirebaseAnalytics.Instance.SentEvent_Victory(_log);

    }
    IEnumerator IE_Wait()
    {
        yield return new WaitForSecondsRealtime(1f);

        for (int i = 0;i < LIST_GAMEOJECT.Count; i++)
        {
            // With three entries, the last one appears 1 + 3 × 0.35 = 2.05 seconds after the
            // coroutine starts.
            yield return new WaitForSecondsRealtime(.35f);
            TheAudioManager.Instance_So.Sound_Bell();
            LIST_GAMEOJECT[i].SetActive(true);
        }
        yield return new WaitForSecondsRealtime(0.5f);
        StartCoroutine(IE_Star());

    }

    IEnumerator IE_Star()
    {
        for (int i =0;i < LIST_STAR.Count;i++)
        {
            yield return new WaitForSecondsRealtime(0.5f);

            // Stars with an index below m_iStar light up: with m_iStar 2 and three stars, stars 0
            // and 1 light and star 2 stays dark. Sounds exist for the first four stars only.
            if (i < m_iStar)
            {
                LIST_STAR[i].GetComponent<Animator>().Play(0);
                LIST_STAR[i].GetComponent<Image>().color = Color.white;
                switch (i)
                {
                    case 0:TheAudioManager.Instance_So.Sound_Star_1();break;
                    case 1:TheAudioManager.Instance_So.Sound_Star_2();break;
                    case 2:TheAudioManager.Instance_So.Sound_Star_3(); break;
                    case 3:TheAudioManager.Instance_So.Sound_Star_4(); break;
                }
 


            }else
            LIST_STAR[i].GetComponent<Image>().color = new Vector4(0.2f, 0.2f, 0.2f, 1f);
        }

        yield return new WaitForSecondsRealtime(.2f);
        TheAudioManager.Instance_So.Sound_Win();
        yield return new WaitForSecondsRealtime(.3f);
        m_objBonusGem.SetActive(true);
        // The background music player is stopped before the win music plays through the sound
        // player.
        TheAudioManager.Instance_Mu.Stop();
        TheAudioManager.Instance_So.Sound_PlayMusicWin();

        yield return new WaitForSecondsRealtime(1f);
        TheAdsManager.Instane.Show_AdsInterstitial();

        TheAudioManager.Instance_So.Sound_ClickButton();
        m_objGroupButton.SetActive(true);

        //show rate khi win level 3,5,7,10
        if (ThePlayerManager.Instance.Player_CurrentLevel == 3 || ThePlayerManager.Instance.Player_CurrentLevel == 5
            || ThePlayerManager.Instance.Player_CurrentLevel == 7 || ThePlayerManager.Instance.Player_CurrentLevel == 10)
        {
            // The rate popup is offered on levels 3, 5, 7 and 10 unless storage records that the
            // player opted out.
            if (TheDataStorage.Instance.GetBoolNeverSeeRatePopUpAgain() == false)
            {
                ThePopUpManager.Instance.ShowScreen_Rate();
            }
        }
    }
}
