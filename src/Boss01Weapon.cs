/*
 * Hurts the player who enters the weapon's trigger, unless the player is in invincible time,
 * pushing them in the boss's facing direction and playing the hit effect.
 */
using UnityEngine;

/// <summary>
/// Boss武器，负责做伤害
/// </summary>
public class Boss01Weapon : MonoBehaviour
{
    public BossBase mBoss;
    /// <summary>
    /// 受击特效
    /// </summary>
    public GameObject hitParitcle;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject != PlayerControl.self.gameObject)
            return;
        if (PlayerControl.self.invincibleStopTime > 0)
        {
            //无敌时不受击
            return;
        }
        PlayerControl.self.OnHurt(mBoss.direction, false);
        PlayerControl.self.PlayHitEffect(hitParitcle);
    }
}
