/*
 * While the player stays inside, starts a spline slide on every physics step using this object's
 * SplineController, slideTime and slideSpeed.
 */
using UnityEngine;

public class SlideTrigger : MonoBehaviour {
    [Header("下滑速度(数值越大越快)")]
    public float slideSpeed;
    /// <summary>
    /// 下滑时间
    /// </summary>
    [Header("下滑时间(决定下滑距离越大越远)")]
    public float slideTime = 1;
    public bool isBounce;

    private bool isTriggered;

    void Awake() {
        isTriggered = false;
    }

    void OnTriggerStay(Collider other) {
        if(other.gameObject != PlayerControl.self.gameObject) return;

        // Bounce triggers always apply; other triggers apply only when the player's speed is zero
        // or positive.
        if(isBounce || PlayerControl.self.speed >= 0) {
            SplineController sc = gameObject.GetComponent<SplineController>();
            PlayerControl.self.start_slide(sc, slideTime, slideSpeed);
            // slideInit is set only on the first contact, since isTriggered is never cleared.
            if(!isTriggered) {
                PlayerControl.self.slideInit = true;
                isTriggered = true;
            }
        }
    }

}
