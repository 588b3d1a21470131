/*
 * Carries the player on a moving platform. A collision stores the colliding PlayerControl and
 * sends it OnParent. OnGrounded parents the player once per landing. Leaving unparents it.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoveCollider : MonoBehaviour {

    [HideInNormalInspector]
    public List<Transform> touchTrans;

    private PlayerControl mPc;

    private bool isGround;

    void OnCollisionEnter(Collision col) {
        // This is null when the colliding object has no PlayerControl, which makes OnGrounded do
        // nothing.
        mPc = col.gameObject.GetComponent<PlayerControl>();
        col.transform.SendMessage("OnParent", transform, SendMessageOptions.DontRequireReceiver);
    }

    void OnGrounded() {
        if(mPc!=null && isGround == false) {
            isGround = true;
            mPc.OnParent(transform);
        }
    }

    void OnCollisionExit(Collision col) {
        if(col.transform.parent == this.transform) {
            isGround = false;
            col.transform.parent = null;
        }
    }
}
