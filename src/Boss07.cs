/*
 * A boss that its platform shows, turns to a set side and uses to throw fire balls. The fixed
 * update applies knockback recoil and, with doAttack, counts down until canAttack returns. Appear
 * starts an attack, and ThrowFireBall spawns a ball two units up moving at 50 in the facing
 * direction. HandleGenerate is empty, so this boss generates nothing.
 */
using ZPStudio;
using UnityEngine;
using DG.Tweening;

public class Boss07 : BossBase
{
    /// <summary>
    /// 使用doAttack来控制五好Boss是否可以攻击
    /// </summary>
    public bool doAttack;
    /// <summary>
    /// 火魔王的扔出的火球
    /// </summary>
    public GameObject fireBallPrefab;

    /// <summary>
    /// Boss寻找玩家的视野距离
    /// </summary>
    public float watchDistance = 10f;
    /// <summary>
    /// Boss寻找玩家的视野半径
    /// </summary>
    public float watchRadius = 4f;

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
        if (att.hp <= 0)
        {
            return;
        }
        if (doAttack)
        {
            CheckState();
        }
    }

    protected override void BeHurt(bool needBack)
    {
        base.BeHurt(needBack);
        // A negative attackFadeTime lets the next CheckState restore canAttack, unless
        // isAttackFade is already set.
        attackFadeTime = -1;
    }
    /// <summary>
    /// 扔火球,外部调用
    /// </summary>
    public void ThrowFireBall()
    {
        var obj = Instantiate(fireBallPrefab, transform.position + Vector3.up * 2, Quaternion.identity) as GameObject;
        obj.GetComponent<Rigidbody>().velocity = Vector3.right * direction * 50;
    }
    void CheckState()
    {
        // There is no invincible phase: canAttack returns as soon as attackFadeTime runs out, and
        // only once until isAttackFade is cleared.
        if (canAttack)
        {
            return;
        }
        attackFadeTime -= Time.deltaTime;
        if (attackFadeTime < 0 && !isAttackFade)
        {
            isAttackFade = true;
            canAttack = true;
        }
    }

    public void SetDir(int dir)
    {
        direction = dir;
        // Faces right at 0° and left at 180°; any dir other than 1 counts as left.
        animatorTrans.localRotation = Quaternion.Euler(0, dir == 1 ? 0 : 180, 0);
    }
    //外部调用
    public void Appear(Transform trans)
    {
        StartAttack();
    }

    protected override void HandleGenerate()
    {
    }
    private void OnDrawGizmos()
    {
        //绘制视野半径
        if (doAttack)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(transform.position + Vector3.right * watchDistance * direction, watchRadius);
        }
    }
}
