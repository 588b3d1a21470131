/*
 * Checkpoint: the first player entry makes this point the static current one. It then hands the
 * point to every listed reset object via an InitReset message. Those objects subscribe to
 * resetAction, and ResetObject later invokes them all to restore their state on respawn.
 */
using System;
using UnityEngine;
using ZPStudio;

public class ResurrectPoint : MonoBehaviour {
    public static ResurrectPoint current;

    public static Transform tr;
    public GameObject[] resetObjects;

    public int resurrectId;
    public int videoId;

    public event Action resetAction;

    private bool isActive;

    void OnTriggerEnter(Collider other) {
        if(other.gameObject != PlayerControl.self.gameObject || isActive) return;
        isActive = true;

        tr = transform;
        current = this;

        InitResetObject();
    }

    void InitResetObject() {
        for(int i = 0; i < resetObjects.Length; i++) {
            // BroadcastMessage reaches only active objects, so each one is switched on for the
            // call and then returned to its prior state.
            bool active = resetObjects[i].activeSelf;
            resetObjects[i].SetActive(true);
            resetObjects[i].BroadcastMessage("InitReset", current, SendMessageOptions.DontRequireReceiver);
            resetObjects[i].SetActive(active);
        }
    }

    public void ResetObject() {
        if(resetAction != null) {
            resetAction();
        }
    }
}
