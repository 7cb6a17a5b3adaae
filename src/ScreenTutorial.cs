/*
 * Pages through tutorial pictures while game time is frozen. OnEnable pauses time and resets to
 * the first picture, Next and Back wrap around at the ends, and OnDisable hands time scale back to
 * the popup manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenTutorial : MonoBehaviour
{
    public Sprite[] ARRAY_PICS_TUT;
    private int m_iIndexPic;

    [SerializeField] Image m_imaTutPic;
    [SerializeField] Button m_buNext;
    [SerializeField] Button m_buBack;
    [SerializeField] Button m_buDone;
    [SerializeField] Text m_txtCount;

    // Start is called before the first frame update
    void Start()
    {
        m_buNext.onClick.AddListener(() => Button_Next());
        m_buBack.onClick.AddListener(() => Button_Back());
        m_buDone.onClick.AddListener(() => Button_Done());
    }
    private void OnEnable()
    {
        if (Time.timeScale != 0f)
        {
            Time.timeScale = 0f;
        }
        m_iIndexPic = 0;
        // Needs at least one sprite, since index 0 is read unconditionally.
        ShowPic(0);
    }
    private void OnDisable()
    {
        ThePopUpManager.Instance.SetTimeScaleWhenClosePopUp();
    }
    void Button_Next()
    {
        m_iIndexPic++;
        if (m_iIndexPic >= ARRAY_PICS_TUT.Length)
        {
            m_iIndexPic = 0;
        }
        ShowPic(m_iIndexPic);
        TheAudioManager.Instance_So.Sound_ClickButton();

    }
    void Button_Back()
    {
        m_iIndexPic--;
        if (m_iIndexPic < 0)
        {
            // Back from the first picture jumps to the last one.
            m_iIndexPic = ARRAY_PICS_TUT.Length - 1;
        }
        ShowPic(m_iIndexPic);
        TheAudioManager.Instance_So.Sound_ClickButton();
    }

    void ShowPic(int _index)
    {
        m_imaTutPic.sprite = ARRAY_PICS_TUT[_index];
        // Restarts the image's Animator, which the image must carry.
        m_imaTutPic.GetComponent<Animator>().Play(0);
        // The counter is 1-based: index 2 of five pictures reads 3/5.
        m_txtCount.text = (_index+1) + "/" + ARRAY_PICS_TUT.Length; 
    }
    void Button_Done()
    {
        TheAudioManager.Instance_So.Sound_ClickButton();
        GameConfig.HidePopup(gameObject);
    }

}
