/*
 * When the assigned target object enters, waits delay seconds once, then makes the camera follow
 * the player and return to it again.
 */
using UnityEngine;

public class CameraChangeEnd : MonoBehaviour {

    public GameObject target;

    private bool isTriggered;

    public float delay = 2f;

    void Awake() {
        isTriggered = false;
    }

    void OnTriggerEnter(Collider other) {
        if(other.gameObject == target && !isTriggered) {
            isTriggered = true;
            Invoke("BackCamera", delay);
        }
    }

    void BackCamera() {
        CameraControl.self.ChangeTarget(PlayerControl.self.gameObject);
        CameraControl.self.backToPlayer = true;
    }
}
