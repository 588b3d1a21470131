/*
 * Forwards the helper's throw animation event to the controller singleton's attack method.
 */
using UnityEngine;

public class HelperAnimator : MonoBehaviour {

    //初始化动画完毕
    void OnInitOver()
    {
    }

    //在动画中执放攻击
    void DoThrow()
    {
        HelperControl.Instance.HelperOnAttack();
    }


    //死亡动画结束
    void OnDeadOver()
    {
    }
}
