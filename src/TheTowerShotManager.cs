/*
 * Resolves every tower shot raised through TheEventManager.OnTowerShot while this component is
 * enabled. A switch on the tower's type picks the sound, the effect and how damage reaches the
 * enemy. Most types call Enemy_HitButtlet with negated damage. Rocket towers hand off to their
 * rocket pool, freeze towers apply a freeze, and gold miners do nothing.
 */
using UnityEngine;

public class TheTowerShotManager : MonoBehaviour
{
    /// <summary>
    /// The handler is detached in OnDisable, so a disabled manager stops all shot resolution.
    /// </summary>
    void OnEnable()
    {
        TheEventManager.OnTowerShot += TowerShot;
    }

    void OnDisable()
    {
        TheEventManager.OnTowerShot -= TowerShot;
    }

    private void TowerShot(TheTower _theTower, TheEnemy _theEnemy, int _damage)
    {
        switch (_theTower.Tower_Tyle)
        {
            case TheTowerManager.TOWER_TYLE.Tower_Soldier:
                TheAudioManager.Instance_So.Sound_GunSoldier();

                // Damage is passed negated, so a tower with damage 10 calls Enemy_HitButtlet(-10);
                // the sound plays even when the enemy is null.
                if (_theEnemy)
                {
                    ThePoolerManager.Instance.Call_ExploisionBullet(_theEnemy.transform.position, 1.1f);
                    _theEnemy.Enemy_HitButtlet(-_damage);
                }
                break;

            case TheTowerManager.TOWER_TYLE.Tower_Canon:
                TheAudioManager.Instance_So.Sound_Canon();

                if (_theEnemy)
                {
                    ThePoolerManager.Instance.Call_ExploisionCanon(_theEnemy.transform.position, 0.7f);
                    _theEnemy.Enemy_HitButtlet(-_damage);
                }
                break;

            case TheTowerManager.TOWER_TYLE.Tower_Thunder:
                TheAudioManager.Instance_So.Sound_GunElectric();

                if (_theEnemy)
                {
                    // Stretches the beam along y to reach the enemy: a target 5 units away gives a
                    // y scale of 0.4 × 5 = 2.
                    _theTower.m_objBeamBullet.transform.localScale = new Vector3(1.0f, 0.4f * Vector2.Distance(_theTower.transform.position, _theEnemy.transform.position), 1.0f);
                    _theEnemy.Enemy_HitButtlet(-_damage);
                }
                break;

            case TheTowerManager.TOWER_TYLE.Tower_PlaneCanon:
                TheAudioManager.Instance_So.Sound_Canon();

                if (_theEnemy)
                {
                    ThePoolerManager.Instance.Call_ExploisionCanon(_theEnemy.transform.position, 0.7f);
                    _theEnemy.Enemy_HitButtlet(-_damage);
                }
                break;

            case TheTowerManager.TOWER_TYLE.Tower_RocketLaucher:
                TheAudioManager.Instance_So.Sound_LaucherRocket();

                if (_theEnemy)
                {
                    // The rocket pool on the tower receives the negated damage, and it is the pool
                    // that delivers it to the target.
                    _theTower.GetComponent<ThePoolForRocket>().ShootRocket(_theEnemy.transform, -_damage);
                }
                break;

            case TheTowerManager.TOWER_TYLE.Tower_Fire:
                if (_theEnemy)
                {
                    // Turns on the flame effect for each shot; TheTower turns it off when it has
                    // no target left.
                    _theTower.GetComponent<TheGunFire>().TurnOnGunFire();
                    _theEnemy.Enemy_HitButtlet(-_damage);
                }
                break;

            case TheTowerManager.TOWER_TYLE.Tower_GunMachine:
                if (_theEnemy)
                {
                    TheAudioManager.Instance_So.Sound_MiniGun();
                    ThePoolerManager.Instance.Call_ExploisionBullet(_theEnemy.transform.position, 0.7f);
                    _theEnemy.Enemy_HitButtlet(-_damage);
                }
                break;

            case TheTowerManager.TOWER_TYLE.Tower_Freeze:
                if (_theEnemy)
                {
                    // An enemy that is already frozen only keeps the freeze effect running, with
                    // no new freeze applied; the freeze damage is passed positive.
                    if (!_theEnemy.m_bWasHitFreeze)
                    {
                        _theEnemy.Enemy_HitFreeze(_damage);
                    }
                    _theTower.GetComponent<TheGunFire>().TurnOnGunFire();
                }
                break;

            // Gold miners raise shot events but get no sound, effect or damage here.
            case TheTowerManager.TOWER_TYLE.Tower_GoldMiner:
                break;

            default:
                break;
        }
    }
}
