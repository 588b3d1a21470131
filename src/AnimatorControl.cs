/*
 * Applies the animator's root motion to this object every frame and forwards animation events to
 * single instances of other controllers.
 */
using DG.Tweening;
using ZPStudio;
using UnityEngine;
using System.Linq;

public class AnimatorControl : MonoBehaviour
{
    Animator animator;
    private void Awake()
    {
        animator = GetComponent<Animator>();
    }


    void OnAnimatorMove()
    {
        AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
        transform.rotation = animator.rootRotation;
        Vector3 pos = animator.rootPosition;
        // While the Walk state plays, the object snaps to its parent's position instead of the
        // root position, so the parent drives walking movement.
        if (info.IsName("Walk"))
        {
            pos = transform.parent.position;
        }
        // Objects whose name contains "monster04" take root rotation but never root position.
        if (!gameObject.name.Contains("monster04"))
        {
            transform.position = pos;
        }

    }
    void throwattack()
    {
        Boss04.Instance.ThrowBallAni();
    }
    void attack()
    {
    }

    void LanPangZiInitOver()
    {
        MonsterLanPangControl.Self.InitOver();
    }
}
