/*
 * Moves target from start to end once any collider enters. It is driven in Update by a time value
 * scaled by speed. The movement can be one-way or back and forth, and a checkpoint reset snaps it
 * back and re-arms it.
 */
using UnityEngine;

public class TriggerMovePlatform : MonoBehaviour {

    public Transform start;
    public Transform end;
    public Transform target;

    public float speed;
    public bool pingpong;

    private bool isTriggered;
    private float time;
    public MoveCollider moveCollider;
    void Awake() {
        isTriggered = false;
        // The target begins at start, so the scene placement of target does not matter.
        target.position = start.position;
    }

    void OnTriggerEnter(Collider other) {
        if(isTriggered) return;
        isTriggered = true;
        time = 0;
    }

    void Update() {
        if(!isTriggered) return;
        // With speed 0.5, time reaches 1 after 2 s; a ping-pong platform is back at start after 4
        // s.
        time += Time.deltaTime * speed;
        Vector3 lastPosition = target.position;
        if(pingpong) {
            target.position = Vector3.Lerp(start.position, end.position, Mathf.PingPong(time, 1));
        } else {
            // Vector3.Lerp clamps to 1, so a one-way platform stays at end after arriving.
            target.position = Vector3.Lerp(start.position, end.position, time);
        }
    }
    void InitReset(ResurrectPoint rp) {
        rp.resetAction += ResetState;
    }

    void ResetState() {
        target.position = start.position;
        isTriggered = false;
    }
}
