/*
 * Paints one map's level buttons from its star list. Each child of GROUP_THE_MAP gets a completed,
 * current or locked sprite and a label, and an effect object marks the current level.
 */
using UnityEngine.UI;
using UnityEngine;

public class TheMap : MonoBehaviour
{
    public Transform GROUP_THE_MAP; 
    public TheMapManager.MAP_TYLE m_eMap;

    public GameObject m_objEff;
    void Start()
    {
        for (int i = 0; i < GROUP_THE_MAP.childCount; i++)
        {
            Text _txt = GROUP_THE_MAP.GetChild(i).GetComponentInChildren<Text>();
            // The font scales with screen width, so a width of 1080 pixels gives size 36.
            _txt.fontSize = Screen.width / 30;

            int _star = TheMapManager.Instance.LIST_MAP_IN_GAME[(int)m_eMap].LIST_STAR[i];

            if (_star != 0)
            {
                // A level with stars takes the completed sprite for that count; 3 stars uses entry
                // 2.
                GROUP_THE_MAP.GetChild(i).GetComponent<Image>().sprite
                    = MainCode_LevelSelection.Instance.ArraySptLevelCompleted[_star - 1];

                // Labels are padded to two digits: child 0 shows 01, and child 9 shows 10.
                if (i < 9)
                {
                    _txt.text = "0" + (i + 1);
                }
                else
                {
                    _txt.text = "" + (i + 1);
                }
            }
            else if (i == 0 || TheMapManager.Instance.LIST_MAP_IN_GAME[(int)m_eMap].LIST_STAR[i - 1] != 0)
            {
                // A level without stars is the playable one when it is level 0 or follows a
                // starred level, and the effect moves onto it.
                m_objEff.transform.position = GROUP_THE_MAP.GetChild(i).position;

                GROUP_THE_MAP.GetChild(i).GetComponent<Image>().sprite
                    = MainCode_LevelSelection.Instance.m_spLevelCurrent;

                if (i < 9)
                {
                    _txt.text = "0" + (i + 1);
                }
                else
                {
                    _txt.text = "" + (i + 1);
                }

            }
            else
            {
                GROUP_THE_MAP.GetChild(i).GetComponent<Image>().sprite
                    = MainCode_LevelSelection.Instance.m_spLevelNotUnlock;

                // An empty label marks the level as locked for TheButtonLevel.
                _txt.text = "";
            }

            // When the last level has stars, the map is finished and the effect is hidden.
            if (i == TheMapManager.Instance.LIST_MAP_IN_GAME[(int)m_eMap].LIST_STAR.Length - 1)
            {
                if (TheMapManager.Instance.LIST_MAP_IN_GAME[(int)m_eMap].LIST_STAR[i] != 0)
                {
                    m_objEff.SetActive(false);
                }
            }
        }
    }
}
