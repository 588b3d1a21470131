/*
 * A boss that, each fixed update, applies knockback recoil, plays its walk sound, checks its
 * capsule and reports its position to the play panel; every generation also fires the summon
 * trigger.
 */
using ZPStudio;
using UnityEngine;

public class Boss02 : BossBase
{

    public override void OnFixedUpdate()
    {
        base.OnFixedUpdate();
        //后退效果
        if (curBackTime >= 0 && backTime > 0)
        {
            curBackTime += Time.deltaTime;
            float x = Mathf.Lerp(mRigidbody.velocity.x, 0, curBackTime / backTime);
            float y = mRigidbody.velocity.y - 9.8f * Time.deltaTime;
            mRigidbody.velocity = new Vector3(x, y, 0);
            if (curBackTime >= backTime)
            {
                //将值置为最小以后在PlayerControl中就不会再调用后退效果了
                curBackTime = float.MinValue;
            }
        }
        // Once the boss is dead, recoil still runs, but the walk sound, capsule check and panel
        // report stop.
        if (att.hp <= 0)
        {
            return;
        }
        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.fullPathHash == walkHash)
        {
            GameTools.Play(gameObject.GetComponent<AudioSource>(), walkClip);
        }
        CheckCapsule();
        if (PlayPanel.self)
        {
            PlayPanel.self.CheckBoss(tr);
        }
    }

    protected override void HandleGenerate()
    {
        base.HandleGenerate();
        animator.SetTrigger(doSummonHash);
    }
}
