/*
 * Shows and hides the game's popup screens from one registered manager that survives scene loads,
 * and records and restores the time scale around them. Each Show method stores Time.timeScale in
 * one shared field unless a value is already held, moves its screen in front of its siblings and
 * turns it on. SetTimeScaleWhenClosePopUp puts the stored scale back once no child of this object
 * is active, then clears it. Zero in that field means nothing stored, so the first popup opened
 * sets the value and later ones keep it.
 */
using UnityEngine;

public class ThePopUpManager : MonoBehaviour
{
    public static ThePopUpManager Instance;
    public GameObject Screen_Setting;
    public GameObject Screen_Note;
    public GameObject Screen_Winner;
    public GameObject Screen_Loser;
    public GameObject Screen_Shop;
    public GameObject Screen_GiftGem;
    public GameObject Screen_Tutorial;
    public GameObject Screen_Quit;
    public GameObject Screen_NewMapUnlock;
    public GameObject Screen_Loading;
    public GameObject Screen_About;
    public GameObject Screen_LevelInfo;
    public GameObject Screen_Rate;

    /// <summary>
    /// Time scale from before the first of a run of popups, or zero for none stored. Because zero
    /// doubles as the empty marker, a screen shown while time is already stopped stores nothing,
    /// and closing it later leaves the scale as it is.
    /// </summary>
    private float m_iCurrentTimeScale;

    private void Awake()
    {
        // A newer manager takes over: the object of the one already registered is destroyed and
        // this one is registered.
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(Instance.gameObject);
            Instance = this;
        }

        // Keeps the parent object across scene loads, carrying this manager with it.
        DontDestroyOnLoad(this.transform.parent);

    }

    void OnDisable()
    {
        // Only the registered manager clears the reference, so an older copy destroyed after a newer
        // one took over leaves the newer one registered.
        if (Instance == this) Instance = null;
    }

    #region " HELPER FUNCTION "
    /// <summary>
    /// Turns off seven screens; shop, gift gem, tutorial, rate, loading and level info keep their
    /// state, and the time scale is not restored here.
    /// </summary>
    public void TuronOffAllPopup()
    {
        this.Screen_Setting.SetActive(false);
        this.Screen_Note.SetActive(false);
        this.Screen_Winner.SetActive(false);
        this.Screen_Loser.SetActive(false);
        this.Screen_Quit.SetActive(false);
        this.Screen_NewMapUnlock.SetActive(false);
        this.Screen_About.SetActive(false);
    }

    public void ShowScreen_Setting()
    {
        TheAudioManager.Instance_So.Sound_ClickButton();
        if (m_iCurrentTimeScale == 0)
        {
            m_iCurrentTimeScale = Time.timeScale;

        }

        // Moving the screen to the last sibling draws it above the other UI children of the same
        // parent.
        Screen_Setting.transform.SetAsLastSibling();
        Screen_Setting.SetActive(true);
    }
    public void ShowScreen_Rate()
    {
        TheAudioManager.Instance_So.Sound_ClickButton();
        if (m_iCurrentTimeScale == 0)
        {
            m_iCurrentTimeScale = Time.timeScale;

        }

        Screen_Rate.transform.SetAsLastSibling();
        Screen_Rate.SetActive(true);
    }
    public void ShowScreen_Tutorial()
    {
        TheAudioManager.Instance_So.Sound_ClickButton();
        if (m_iCurrentTimeScale == 0)
        {
            m_iCurrentTimeScale = Time.timeScale;

        }

        Screen_Tutorial.transform.SetAsLastSibling();
        Screen_Tutorial.SetActive(true);
    }
    public void ShowScreen_Shop(ScreenShop.SCREEN _eScreen)
    {
        TheAudioManager.Instance_So.Sound_ClickButton();
        if (m_iCurrentTimeScale == 0)
        {
            m_iCurrentTimeScale = Time.timeScale;

        }

        Screen_Shop.transform.SetAsLastSibling();
        Screen_Shop.GetComponent<ScreenShop>().m_eOpenScreen = _eScreen;
        // An open shop is turned off first, so its OnEnable switches to the asked tab.
        Screen_Shop.SetActive(false);
        Screen_Shop.SetActive(true);
    }
    public void ShowScreen_Note(ScreenNotice.NOTIEC_TYLE _eNoteTyle)
    {
        TheAudioManager.Instance_So.Sound_ClickButton();
        // An open notice is turned off first, so its OnEnable refills the text. Its OnDisable hands
        // the time scale back, so this comes before the time scale is saved.
        Screen_Note.SetActive(false);
        if (m_iCurrentTimeScale == 0)
        {
            m_iCurrentTimeScale = Time.timeScale;

        }
        Screen_Note.GetComponent<ScreenNotice>().m_NoticeTyle = _eNoteTyle;
        Screen_Note.SetActive(true);
        Screen_Note.transform.SetAsLastSibling();
    }
    public void ShowScreen_Winner()
    {
        // TheLevel sets Time.timeScale to zero before calling this and ShowScreen_Loser, so unless
        // a value is already held nothing is stored here. Unlike the button-driven screens, no
        // click sound plays.
        if (m_iCurrentTimeScale == 0)
        {
            m_iCurrentTimeScale = Time.timeScale;

        }

        Screen_Winner.SetActive(true);
        Screen_Winner.transform.SetAsLastSibling();
    }
    public void ShowScreen_Loser()
    {
        if (m_iCurrentTimeScale == 0)
        {
            m_iCurrentTimeScale = Time.timeScale;

        }

        Screen_Loser.SetActive(true);
        Screen_Loser.transform.SetAsLastSibling();
    }
    public void ShowScreen_GiftGem()
    {
        if (m_iCurrentTimeScale == 0)
        {
            m_iCurrentTimeScale = Time.timeScale;

        }

        Screen_GiftGem.SetActive(true);
        Screen_GiftGem.transform.SetAsLastSibling();
    }
    public void ShowScreen_Quit()
    {
        TheAudioManager.Instance_So.Sound_ClickButton();
        if (m_iCurrentTimeScale == 0)
        {
            m_iCurrentTimeScale = Time.timeScale;

        }

        Screen_Quit.SetActive(true);
        Screen_Quit.transform.SetAsLastSibling();
    }
    public void ShowScreen_About()
    {
        TheAudioManager.Instance_So.Sound_ClickButton();
        if (m_iCurrentTimeScale == 0)
        {
            m_iCurrentTimeScale = Time.timeScale;

        }

        Screen_About.SetActive(true);
        Screen_About.transform.SetAsLastSibling();
    }

    public void ShowScreen_NewMapUnlock(int _indexNewMap)
    {
        TheAudioManager.Instance_So.Sound_ClickButton();
        if (m_iCurrentTimeScale == 0)
        {
            m_iCurrentTimeScale = Time.timeScale;

        }
        // The map index is handed to the screen before it is turned on.
        Screen_NewMapUnlock.GetComponent<ScreenNewMapUnlock>().m_iIndexNewMap = _indexNewMap;
        Debug.Log("SHOW HOW");
        Screen_NewMapUnlock.SetActive(true);
        Screen_NewMapUnlock.transform.SetAsLastSibling();

    }

    public void ShowScreen_LoadingIn()
    {
        if (m_iCurrentTimeScale == 0)
        {
            m_iCurrentTimeScale = Time.timeScale;

        }

        // ShowScreen_LoadingIn and ShowScreen_LoadingOut show the same screen and differ only in
        // the animation started once it is on.
        Screen_Loading.SetActive(true);
        Screen_Loading.transform.SetAsLastSibling();
        Screen_Loading.GetComponent<ScreenLoading>().PlayAniIn();
    }
    public void ShowScreen_LevelInfo()
    {
        if (m_iCurrentTimeScale == 0)
        {
            m_iCurrentTimeScale = Time.timeScale;

        }

        Screen_LevelInfo.SetActive(true);
        Screen_LevelInfo.transform.SetAsLastSibling();
    }
    public void ShowScreen_LoadingOut()
    {
        if (m_iCurrentTimeScale == 0)
        {
            m_iCurrentTimeScale = Time.timeScale;

        }

        Screen_Loading.SetActive(true);
        Screen_Loading.transform.SetAsLastSibling();
        Screen_Loading.GetComponent<ScreenLoading>().PlayAniOut();

    }
    #endregion

    #region " TIME SCALE "
    public bool CheckNotPopUpStillActive()
    {
        // Returns true only when no direct child is active in the hierarchy; any active child
        // counts, popup or not, and with no children the result is true.
        int childNumber = this.transform.childCount;
        for (int i = 0; i < childNumber; i++)
        {
            if (this.transform.GetChild(i).gameObject.activeInHierarchy == true)
            {
                return false;
            }
        }

        return true;
    }

    public void SetTimeScaleWhenClosePopUp()
    {
        // Restores only when all children are off and a value is held. Example: at scale 1,
        // opening Setting stores 1; opening Note on top keeps 1; closing Note while Setting is on
        // changes nothing; closing Setting then sets the scale to 1 and clears the record to 0.
        if (Instance.CheckNotPopUpStillActive() && m_iCurrentTimeScale != 0)
        {
            Time.timeScale = m_iCurrentTimeScale;
            m_iCurrentTimeScale = 0f;
        }
    }

    #endregion
}
