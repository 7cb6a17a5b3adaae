/*
 * Plays the loading overlay's in and out animations. After the out animation it waits the length
 * of _ClipOut and then hides the popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScreenLoading : MonoBehaviour
{
    Animator _ani;

    public AnimationClip _ClipOut;

    void OnEnable()
    {
        // The Animator is fetched on enable, so PlayAniIn and PlayAniOut need the object to have
        // been enabled first.
        _ani = GetComponent<Animator>();
    }

    public void PlayAniIn()
    {
        _ani.Play("LoadingIn");
    }

    public void PlayAniOut()
    {
        _ani.Play("LoadingOut");
        StartCoroutine(Ie_Wait());
    }

    IEnumerator Ie_Wait()
    {
        yield return new WaitForSeconds(_ClipOut.length);
        GameConfig.HidePopup(this.gameObject);
    }
}
