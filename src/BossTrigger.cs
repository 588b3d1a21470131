/*
 * Relays hit messages from this object to the boss object, where BossBase handles them; a boss
 * object without a receiver ignores them.
 */
using UnityEngine;

public class BossTrigger : MonoBehaviour
{
    public GameObject boss;

    void OnStepHit()
    {
        boss.SendMessage("OnStepHit", SendMessageOptions.DontRequireReceiver);
    }

    void OnHit()
    {
        boss.SendMessage("OnHit", SendMessageOptions.DontRequireReceiver);
    }

    void OnThrowHit()
    {
        boss.SendMessage("OnThrowHit", SendMessageOptions.DontRequireReceiver);
    }
}
