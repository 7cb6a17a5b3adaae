/*
 * Settings popup that pauses the game while open. It offers navigation to the menu, level
 * selection, shop, about and replay, plus music and sound toggles. Each toggle flips mute on the
 * matching audio manager, restyles its button as on or off and stores the choice in PlayerPrefs
 * under "music" or "sound". OnEnable re-reads the mute state and the current scene, so the buttons
 * match the actual state each time the popup opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenSetting : MonoBehaviour
{
    public Button m_buButtonBack;
    public Button m_buMusic;
    public Button m_buSound;

    public Button m_buMenu;
    public Button m_buShopItems;
    public Button m_buLevelSelection;
    public Button m_buReplay;
    public Button m_buAbouts;

    /// <summary>
    /// Captured in Awake, before any toggle can grey the label, so it keeps the original text color
    /// used to restore "on" labels on both buttons.
    /// </summary>
    private Color _color;

    private void Awake()
    {
        _color = m_buMusic.GetComponentInChildren<Text>().color;
    }

    private void Start()
    {
        m_buButtonBack.onClick.AddListener(() => { ButtonBack(); });
        m_buMenu.onClick.AddListener(() => { ButtonMenu(); });
        m_buShopItems.onClick.AddListener(() => { ButtonShop(); });
        m_buLevelSelection.onClick.AddListener(() => { ButtonLevelSecltion(); });
        m_buReplay.onClick.AddListener(() => { ButtonReplay(); });
        m_buAbouts.onClick.AddListener(() => { ButtonAbout(); });

        m_buMusic.onClick.AddListener(() => { Button_Music(); });
        m_buSound.onClick.AddListener(() => { Button_Sound(); });
    }

    void ButtonBack()
    {
        TheAudioManager.Instance_So.Sound_ClickButtonBack();
        GameConfig.HidePopup(this.gameObject);
    }

    void ButtonAbout()
    {
        TheAudioManager.Instance_So.Sound_ClickButtonBack();
        ThePopUpManager.Instance.ShowScreen_About();
    }

    void ButtonReplay()
    {
        TheAudioManager.Instance_So.Sound_ClickButton();
        // Replay acts only inside the GAMEPLAY scene, where it reloads gameplay; elsewhere the
        // click only plays a sound, which matches the grey style set in OnEnable.
        if (TheSceneManager.Instance.CurrentScene().Equals("GAMEPLAY"))
        {
            TheSceneManager.Instance.OpenScnen_Gameplay();
        }
    }

    void ButtonMenu()
    {
        TheAudioManager.Instance_So.Sound_ClickButton();
        TheSceneManager.Instance.OpenScene_Menu();
    }

    void ButtonShop()
    {
        TheAudioManager.Instance_So.Sound_ClickButton();
        ThePopUpManager.Instance.ShowScreen_Shop(ScreenShop.SCREEN.Item);
    }

    void ButtonLevelSecltion()
    {
        TheAudioManager.Instance_So.Sound_ClickButton();
        TheSceneManager.Instance.OpenScene_LevelSelection();
    }

    void Button_Music()
    {
        // The state is read from the audio manager rather than from PlayerPrefs, so the button
        // always flips whatever mute is currently set.
        if (TheAudioManager.Instance_Mu.CheckMute() == false)
        {
            TheAudioManager.Instance_Mu.SetMute(true);
            m_buMusic.GetComponentInChildren<Text>().text = "MUSIC OFF";
            m_buMusic.image.color = Color.gray;
            m_buMusic.GetComponentInChildren<Text>().color = Color.gray;
            // The saved value is "on" or "off", and PlayerPrefs.Save writes it immediately.
            PlayerPrefs.SetString("music", "off");
            PlayerPrefs.Save();
        }
        else
        {
            TheAudioManager.Instance_Mu.SetMute(false);
            m_buMusic.GetComponentInChildren<Text>().text = "MUSIC ON";
            m_buMusic.image.color = Color.white;
            m_buMusic.GetComponentInChildren<Text>().color = _color;
            PlayerPrefs.SetString("music", "on");
            PlayerPrefs.Save();
        }

        // The click goes through the sound manager, not the music one, so it follows the sound
        // setting.
        TheAudioManager.Instance_So.Sound_ClickButton();
    }

    void Button_Sound()
    {
        if (TheAudioManager.Instance_So.CheckMute() == false)
        {
            TheAudioManager.Instance_So.SetMute(true);
            m_buSound.GetComponentInChildren<Text>().text = "SOUND OFF";
            m_buSound.image.color = Color.gray;
            m_buSound.GetComponentInChildren<Text>().color = Color.gray;
            PlayerPrefs.SetString("sound", "off");
            PlayerPrefs.Save();
        }
        else
        {
            TheAudioManager.Instance_So.SetMute(false);
            m_buSound.GetComponentInChildren<Text>().text = "SOUND ON";
            m_buSound.image.color = Color.white;
            m_buSound.GetComponentInChildren<Text>().color = _color;
            PlayerPrefs.SetString("sound", "on");
            PlayerPrefs.Save();
        }

        // Called after SetMute, so the click is issued under the new sound setting.
        TheAudioManager.Instance_So.Sound_ClickButton();
    }

    private void OnEnable()
    {
        // Replay is greyed outside GAMEPLAY to show that it will not act there.
        if (TheSceneManager.Instance.CurrentScene().Equals("GAMEPLAY"))
        {
            m_buReplay.image.color = Color.white;
            m_buReplay.GetComponentInChildren<Text>().color = _color;
        }
        else
        {
            m_buReplay.image.color = Color.gray;
            m_buReplay.GetComponentInChildren<Text>().color = Color.gray;
        }

        //SOUND
        if (TheAudioManager.Instance_So.CheckMute() == false)
        {
            m_buSound.GetComponentInChildren<Text>().text = "SOUND ON";
            m_buSound.image.color = Color.white;
            m_buSound.GetComponentInChildren<Text>().color = _color;
        }
        else
        {
            m_buSound.GetComponentInChildren<Text>().text = "SOUND OFF";
            m_buSound.image.color = Color.gray;
            m_buSound.GetComponentInChildren<Text>().color = Color.gray;
        }

        //MUSIC
        if (TheAudioManager.Instance_Mu.CheckMute() == false)
        {
            m_buMusic.GetComponentInChildren<Text>().text = "MUSIC ON";
            m_buMusic.image.color = Color.white;
            m_buMusic.GetComponentInChildren<Text>().color = _color;
        }
        else
        {
            m_buMusic.GetComponentInChildren<Text>().text = "MUSIC OFF";
            m_buMusic.image.color = Color.gray;
            m_buMusic.GetComponentInChildren<Text>().color = Color.gray;
        }

        // Pauses gameplay while open; OnDisable hands time scale control back to ThePopUpManager.
        if (Time.timeScale != 0)
        {
            Time.timeScale = 0;
        }
    }

    private void OnDisable()
    {
        ThePopUpManager.Instance.SetTimeScaleWhenClosePopUp();
    }
}
