/*
 * Splash-screen startup: one second after start it instantiates each prefab in LIST_GO_INIT_GAME
 * in array order, starts the menu soundtrack unless it is already playing, then opens the menu
 * scene three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainCode_Slash : MonoBehaviour
{
    public GameObject[] LIST_GO_INIT_GAME;
    bool m_bLoadDataDone;

    [Space(20)]
    public float m_fTimeWaitToLogo;
    void Start()
    {
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1f);

        for (int i = 0; i < LIST_GO_INIT_GAME.Length; i++)
        {
            Instantiate(LIST_GO_INIT_GAME[i]);
        }

        m_bLoadDataDone = true;

        yield return new WaitUntil(() => m_bLoadDataDone == true);

        // The check keeps a track that is already playing from being restarted.
        if (!TheAudioManager.Instance_Mu.isPlayingMenuSoundtrack())
        {
            TheAudioManager.Instance_Mu.PlayTrack_Menu();
        }

        yield return new WaitForSeconds(3f);

        TheSceneManager.Instance.OpenScene_Menu();
    }
}
