/*
 * Drives a snowman boss through Unity's physics loop: OnFixedUpdate first sets the velocity for
 * knockback, walking or standing, then, while the boss has health, eases its facing, checks for
 * the player and the attack cycle, counts down the summon timer and refills the jump cooldown.
 * Trigger and collision callbacks flip the facing at turn triggers and walls and launch jumps at
 * "Jump" markers. The direction field is shared by movement, the detection sphere, turning and
 * snowball spawning, so every one of them follows the current facing.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZPStudio;

/// <summary>
/// 雪人Boss
/// </summary>
public class Boss04 : BossBase
{
    public bool doAttack;
    public GameObject ballPrefab;
    public float ballForce;
    public float throwBallDelay;
    public bool doSummon;
    float summonTime;
    public float summonInterval = 10;
    public AudioClip summonClip;
    static Boss04 instance;
    bool isCanJump;
    [Header("Boss跳跃倒计时")]
    public float bossJumpDation;
    float curbossJumpTime;
    [Header("Boss检测玩家距离")]
    public float watchDistance = 10;
    [Header("Boss检测玩家半径")]
    public float watchRadius = 4;

    /// <summary>
    /// 游戏实例
    /// </summary>
    public static Boss04 Instance { get { return instance; } }

    /// <summary>
    /// 初始化
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        // A static handle that the last Awake overwrites, so with several bosses in a scene only
        // the newest one is reachable.
        instance = this;
    }

    // Use this for initialization
    public override void Start()
    {
        base.Start();
        // A boss placed facing left sends the direction to the animator as a one-frame pulse, the
        // same way OnTurn does.
        if (direction == -1)
        {
            animator.SetInteger(directionHash, direction);
            StartCoroutine(ExeTurn());
        }
        isCanJump = true;
        curbossJumpTime = bossJumpDation;
    }

    public override void OnFixedUpdate()
    {
        base.OnFixedUpdate();
        AnimatorStateInfo animatorInfo = animator.GetCurrentAnimatorStateInfo(0);
        //不同状态下的移动
        if (curBackTime >= 0 && backTime > 0)
        {
            curBackTime += Time.deltaTime;
            float newVx = Mathf.Lerp(mRigidbody.velocity.x, 0, curBackTime / backTime);
            float newVy = mRigidbody.velocity.y - 9.8f * Time.deltaTime;
            mRigidbody.velocity = new Vector3(newVx, newVy, 0);
            if (curBackTime >= backTime)
            {
                // float.MinValue makes the curBackTime >= 0 test fail, which ends knockback until
                // curBackTime is set again.
                curBackTime = float.MinValue;
            }
        }
        else if (animatorInfo.fullPathHash == walkHash)
        {
            GameTools.Play(GetComponent<AudioSource>(), walkClip);
            if (!mRigidbody.isKinematic && hurtFlashTime < 0)
            {
                // The speed is scaled by deltaTime, e.g. force 300 with a 0.02 s step gives 6
                // units per second.
                mRigidbody.velocity = new Vector3(direction * force * Time.deltaTime, mRigidbody.velocity.y, 0);
            }
        }
        else
        {
            if (!mRigidbody.isKinematic && hurtFlashTime < 0)
            {
                mRigidbody.velocity = new Vector3(0, mRigidbody.velocity.y, 0);
            }
        }
        if (att.hp <= 0)
        {
            // A dead boss still slides and stops above, but it no longer turns, attacks, summons
            // or counts down its jump cooldown.
            return;
        }
        //转身动作
        if (directTurn)
        {
            turnTime = Mathf.Clamp(turnTime, 0, 1);
            animatorTrans.localRotation = Quaternion.Euler(0, Mathf.Lerp(180, 0, turnTime), 0);
            // turnTime moves at 5 per second, so a full 180 to 0 degree swing takes 0.2 s.
            turnTime = Mathf.MoveTowards(turnTime, direction == 1 ? 1 : 0, Time.deltaTime * 5);
        }
        //状态检测
        if (doAttack)
        {
            CheckPlayer();
            CheckState();
        }
        CheckCapsule();
        summonTime -= Time.deltaTime;
        if (summonTime < 0)
        {
            // summonTime starts at zero, so the first physics step already summons, then every
            // summonInterval seconds.
            summonTime = summonInterval;
            HandleSummon();
        }
        CutDownJumpTime();
    }
    /// <summary>
    /// 检测区域内玩家
    /// </summary>
    private void CheckPlayer()
    {
        // The sphere sits watchDistance ahead in the facing direction, e.g. 10 ahead with radius 4
        // covers 6 to 14 units in front; OnDrawGizmos draws the same sphere.
        Collider[] colliders = Physics.OverlapSphere(tr.position + Vector3.right * watchDistance * direction, watchRadius, Layer.player);
        if (colliders.Length > 0)
        {
            StartAttack();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Layer.TurnTriggerIndex)
        {
            OnTurn();
        }
        else if (other.gameObject.CompareTag("Jump"))
        {
            if (isCanJump)
            {
                StartCoroutine(DelayHandleJump());
            }
            
        }
    }

    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.CompareTag("Wall"))
        {
            float capsuleRadius = bossCollider.radius;
            foreach (var item in col.contacts)
            {
                var distance = (item.point - tr.position).magnitude;
                if (distance > capsuleRadius)
                {
                    // Turns only when the wall lies on the side the boss faces.
                    if (item.point.x > tr.position.x)
                    {
                        //右墙
                        if (direction == 1) OnTurn();
                    }
                    else if (item.point.x < tr.position.x)
                    {
                        //左墙
                        if (direction == -1) OnTurn();
                    }
                }
            }

        }
    }

    /// <summary>
    /// 转向
    /// </summary>
    public void OnTurn()
    {
        // This reads the inherited animatorInfo member, not the local copy in OnFixedUpdate, and
        // turns are ignored unless the boss is walking.
        if (animatorInfo.fullPathHash != walkHash)
        {
            return;
        }
        direction = direction == 1 ? -1 : 1;
        if (!directTurn)
        {
            animator.SetInteger(directionHash, direction);
            StartCoroutine(ExeTurn());
        }
    }

    /// <summary>
    /// 延迟执行转向
    /// </summary>
    /// <returns></returns>
    IEnumerator ExeTurn()
    {
        // Waits one frame before setting the animator direction back to 0, so the parameter acts
        // as a one-shot signal.
        yield return 1;
        animator.SetInteger(directionHash, 0);
    }

    /// <summary>
    /// 切换攻击动画
    /// </summary>
    public override bool StartAttack()
    {
        return base.StartAttack();
    }

    /// <summary>
    /// 状态检测
    /// </summary>
    private void CheckState()
    {
        // The countdowns only run after an attack has used up canAttack.
        if (canAttack)
        {
            return;
        }
        attackFadeTime -= Time.deltaTime;
        invincibleFadeTime -= Time.deltaTime;

        // The recovery steps run once per attack, guarded by isAttackFade: hide the flag, start
        // the invincibility timer, play the recovery animation and switch off the weapon collider.
        if (attackFadeTime < 0)
        {
            attackFadeTime = -1;
            if (!isAttackFade)
            {
                isAttackFade = true;
                invincibleFlag.SetActive(false);
                invincibleFadeTime = att.invincibleFadeTime;
                //触发恢复动作
                animator.SetTrigger(attackOverHash);
                if (weapon)
                {
                    weapon.GetComponent<Collider>().enabled = false;
                }
            }
        }

        if (isAttackFade && invincibleFadeTime < 0 && !isInvincibleFade)
        {
            // canAttack stays false while the AttackOver animation is still playing.
            if (animatorInfo.IsName("AttackOver"))
            {
                return;
            }
            canAttack = true;
            isInvincibleFade = true;
            invincibleFlag.SetActive(true);
        }
    }

    /// <summary>
    /// 扔雪球
    /// </summary>
    /// <returns></returns>
    IEnumerator ThrowBall()
    {
        yield return new WaitForSeconds(throwBallDelay);
        GameObject ball = (GameObject)Instantiate(ballPrefab, transform.position + Vector3.up * 5 + Vector3.right * direction * 5, Quaternion.identity);
        ball.GetComponent<Rigidbody>().velocity = Vector3.right * direction * ballForce;
        ball.SetActive(true);
    }

    public void ThrowBallAni()
    {
        WDebug.WLog(ColorDebug.绿, "扔出雪球", Time.time);
        // Spawns right away, 5 units up and 5 ahead in the facing direction, unlike ThrowBall,
        // which waits throwBallDelay first.
        GameObject ball = (GameObject)Instantiate(ballPrefab, transform.position + Vector3.up * 5 + Vector3.right * direction * 5, Quaternion.identity);
        ball.GetComponent<Rigidbody>().velocity = Vector3.right * direction * ballForce;
        ball.SetActive(true);
    }

    /// <summary>
    /// 召唤雪怪
    /// </summary>
    private void HandleSummon()
    {
        animator.SetTrigger(doSummonHash);
        GameTools.PlayEff(GetComponent<AudioSource>(), summonClip);
    }

    /// <summary>
    /// 延迟执行跳跃
    /// </summary>
    /// <returns></returns>
    IEnumerator DelayHandleJump()
    {
        // For 0.5 s gravity and the collider are off while the boss rises at jumpForce, so it
        // passes through geometry on the way up.
        mRigidbody.useGravity = false;
        bossCollider.enabled = false;
        // Further jump markers are ignored until CutDownJumpTime refills isCanJump.
        isCanJump = false;
        mRigidbody.velocity = new Vector3(mRigidbody.velocity.x, jumpForce, mRigidbody.velocity.z);
        WDebug.WLog("雪人Boss上跳", mRigidbody.velocity);
        yield return new WaitForSeconds(0.5f);
        mRigidbody.useGravity = true;
        bossCollider.enabled = true;
    }

    private void OnDrawGizmos()
    {
        if(doAttack)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(transform.position + Vector3.right * watchDistance * direction,watchRadius);
        }
    }

    /// <summary>
    /// 削减可以跳跃的时间
    /// </summary>
    void CutDownJumpTime()
    {
        // If bossJumpDation is zero or less, isCanJump is never set back to true, so the boss
        // jumps only once.
        if (!isCanJump && bossJumpDation > 0)
        {
            curbossJumpTime -= Time.deltaTime;
            if (curbossJumpTime <= 0)
            {
                isCanJump = true;
                curbossJumpTime = bossJumpDation;
            }
        }
    }
}
