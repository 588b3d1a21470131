/*
 * Bounce pad that launches the player or a round ball toward the child named "end". Awake caches
 * that end position once. OnGrounded debounces landings before OnBounce zeroes the player's speed.
 * The player is then sent along the curve toward the end, and round balls get the same data
 * through the trigger.
 */
using UnityEngine;

public class WeightlessnessBounce : Bounce {

    private Vector3 endPos;
    /// <summary>
    /// x : 0-1
    /// y : 0-1
    /// </summary>
    public AnimationCurve mSpeedCurve;

    public void Awake() {
        base.Awake();
        Transform t = transform.FindChild("end");
        if(t !=null) {
            endPoint = t.gameObject;
            // endPos is captured once; with no "end" child, it stays at the zero vector.
            endPos = endPoint.transform.position;
            WDebug.WLog("WeightlessnessBounce_Awake");
        }
    }

    public override void OnGrounded() {
        // A further bounce needs canBounce set again or more than 0.2 s since lastBounceTime.
        if(canBounce || (Time.time - lastBounceTime > 0.2f)) {
            canBounce = false;
            lastBounceTime = Time.time;
            GameTools.PlayEff(GetComponent<AudioSource>(), effect);
            OnBounce();
        }
    }

    public override void OnBounce() {

        PlayerControl.self.speed = 0;

        // The direction runs from the player to the end, while the distance passed is measured
        // from this pad to the end.
        bounceDirection = (endPos - PlayerControl.self.transform.position).normalized;

        PlayerControl.self.isWeightlessnessBounce = false;
        PlayerControl.self.OnWeightlessnessBounce(bounceDirection * bounceForce, mSpeedCurve, endPos, Vector3.Distance(transform.position, endPos));
    }

    public void OnTriggerEnter(Collider other) {
        Ball mb = null;
        mb = other.gameObject.GetComponent<Ball>();
        if(mb!=null && mb.type == BallType.roundBall) {
            // Balls receive the scalar bounceForce rather than a direction vector.
            mb.OnWeightlessnessBounce(bounceForce, mSpeedCurve, endPos, Vector3.Distance(transform.position, endPos));
        }
    }

}
