using UnityEngine;

/// <summary>
/// Flame or frost effect of the Fire and Freeze towers: turned on with the fire sound on each
/// shot, and off again once the tower has no target left.
/// </summary>
public class TheGunFire : MonoBehaviour
{
    public GameObject m_objEffGunFire;

    public void TurnOnGunFire()
    {
        // The sound plays on every shot; the effect object stays on between shots.
        TheAudioManager.Instance_So.Sound_GunFire();
        m_objEffGunFire.SetActive(true);
    }

    public void TurnOffGunFire()
    {
        m_objEffGunFire.SetActive(false);
    }
}
