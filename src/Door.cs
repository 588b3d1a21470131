/*
 * Hurts the player on every physics step in which any collider stays inside the door's trigger,
 * unless invincibleStopTime is zero or more.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    void OnTriggerStay()
    {
        if (PlayerControl.self.invincibleStopTime < 0)
        {
            PlayerControl.self.OnHurt(0);
        }
    }
}
