/*
 * Keeps its child objects hidden until the player enters. On entry, it shows the children,
 * disables its own collider and becomes the static current trigger. It registers with a checkpoint
 * through InitReset so a respawn re-arms the collider.
 */
using UnityEngine;

public class SceneTrigger : MonoBehaviour {

    public static SceneTrigger current;
    [HideInNormalInspector]
    public GameObject[] objects;
    void Awake() {
        objects = new GameObject[transform.childCount];
        for(int i = 0; i < transform.childCount; i++) {
            objects[i] = transform.GetChild(i).gameObject;
        }
        // Children start hidden until the player reaches the trigger.
        Activate(false);
    }

    void OnTriggerEnter(Collider other) {
        if(other.gameObject == PlayerControl.self.gameObject) {
            GetComponent<Collider>().enabled = false;
            Activate(true);
            current = this;
        }
    }

    void Activate(bool state) {
        for(int i = 0; i < objects.Length; i++) {
            objects[i].SetActive(state);
        }
    }

    void InitReset(ResurrectPoint rp) {
        rp.resetAction += ResetState;
    }

    public void ResetState() {
        // Only the collider is re-armed; the children keep their current state until the player
        // enters again.
        GetComponent<Collider>().enabled = true;
    }

}
