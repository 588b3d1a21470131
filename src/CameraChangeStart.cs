/*
 * The first time the assigned target enters, the camera stops returning to the player, follows
 * that target instead, and the play UI is disabled.
 */
using UnityEngine;

public class CameraChangeStart : MonoBehaviour {

    public GameObject target;
    bool isOnce;
    void OnTriggerEnter(Collider other) {
        if(other.gameObject == target && !isOnce) {
            CameraControl.self.backToPlayer = false;
            CameraControl.self.ChangeTarget(target);
            PlayPanel.self.DisableUI();
            isOnce = true;
        }
    }
}
