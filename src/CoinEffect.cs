/*
 * Flies a UI coin from a start point along a Bezier curve to the target counter. Init places the
 * coin from the player or a world point, and MoveToFixedPosition builds the curve. Update advances
 * along the curve for duration seconds. The trail is then cut and the object is deactivated after
 * the original trail time.
 */
using UnityEngine;
using System.Collections;

public class CoinEffect : MonoBehaviour {

    public Transform target;

    private Bezier mBZ;
    private float mBZTime;

    public float duration;

    /// <summary>
    /// The trail length read at Awake is restored for each flight and waited on before hiding.
    /// </summary>
    private float mTrailTime;
    private float TrailTime {
        get {
            TrailRenderer tr = gameObject.GetComponentInChildren<TrailRenderer>();
            return tr != null ? tr.time : 0;
        }
        set {
            TrailRenderer tr = gameObject.GetComponentInChildren<TrailRenderer>();
            if(tr != null) {
                tr.time = value;
            }
        }
    }

    void Awake() {
        mTrailTime = TrailTime;
    }

    public void Reset() {
        // mBZTime stays above zero after a finished flight, so Reset also hides a coin that has
        // already landed.
        if(mBZ != null || mBZTime > 0) {
            OnMoveOver();
        }
    }
    public void Init(bool needMore = false) {
        Vector3 worldPos = Camera.main.WorldToScreenPoint(PlayerControl.self.transform.position);
        // Converts through screen space into the UI camera's world space, then into the parent's
        // space with z flattened to 0.
        Vector3 localPos = transform.parent.InverseTransformPoint(UICamera.currentCamera.ScreenToWorldPoint(worldPos));
        localPos.z = 0;
        if(needMore) {
            // The integer Random.Range gives 0–99 on each axis, which spreads several coins apart.
            transform.localPosition = localPos + new Vector3(Random.Range(0, 100), Random.Range(0, 100), 0);
        } else {
            transform.localPosition = localPos;
        }
        MoveToFixedPosition();
    }

    public void Init(Vector3 pos) {
        Vector3 worldPos = Camera.main.WorldToScreenPoint(pos);
        // Converts through screen space into the UI camera's world space, then flattens z to 0.
        Vector3 localPos = UICamera.currentCamera.ScreenToWorldPoint(worldPos);
        localPos.z = 0;
        transform.position = localPos;
        MoveToFixedPosition();
    }

    public void MoveToFixedPosition() {
        Vector3 startPos = gameObject.transform.localPosition;

        Vector3 targetPos = transform.parent.InverseTransformPoint(target.position);

        // The control points are start, a point 120 units up and right of it, the parent origin,
        // and the target in parent space.
        mBZ = new Bezier(startPos, startPos + new Vector3(120, 120, 0),
                         Vector3.zero, targetPos);
        mBZTime = 0;
        TrailTime = mTrailTime;
    }
    void Update() {

        if(mBZ != null) {
            mBZTime += Time.deltaTime;
            // With a duration of 0.5, after 0.25 s the curve parameter is 0.5; it reaches 1 or
            // more on the final frame.
            gameObject.transform.localPosition = mBZ.GetPointAtTime(mBZTime / duration);
            if(mBZTime >= duration) {
                mBZ = null;
                StartCoroutine(DelayHide());
            }
        }
    }

    IEnumerator DelayHide() {
        // Zeroing the trail time cuts the trail before the coin hides.
        TrailTime = 0;
        yield return new WaitForSeconds(mTrailTime);
        OnMoveOver();
    }

    void OnMoveOver() {
        this.gameObject.SetActive(false);
    }

}
