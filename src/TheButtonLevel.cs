/*
 * Makes a level button start its level, reading the level number back from the button's child
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class TheButtonLevel : MonoBehaviour {
    Button m_buttonLevel;

    void Start()
    {
        m_buttonLevel = GetComponent<Button>();
        m_buttonLevel.onClick.AddListener(() => ButtonLevell());
    }

    void ButtonLevell()
    {
        // Locked levels have an empty label, which TheMap sets, and only play an error sound.
        if (GetComponentInChildren<Text>().text.Equals(string.Empty))
        {
            TheAudioManager.Instance_So.Sound_CantOrWrong();
            return;
        }

        if (ThePlayerManager.Instance)
        {
            // Labels are zero-padded, so "07" parses to level 7.
            ThePlayerManager.Instance.Player_CurrentLevel = int.Parse(GetComponentInChildren<Text>().text);
        }

        TheAudioManager.Instance_So.Sound_ClickButton();
        TheSceneManager.Instance.OpenScnen_Gameplay();
    }

}
