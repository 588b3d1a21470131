/*
 * Any collider entering bounces the player with the force bounce, 30 by default.
 */
using UnityEngine;

public class WaterSurface : MonoBehaviour {

    public float bounce = 30;

    void OnTriggerEnter() {
        PlayerControl.self.OnBounce(bounce);
    }
}
