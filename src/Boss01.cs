/*
 * Drives a patrolling boss from its fixed update. It applies knockback recoil, walks in its facing
 * direction, turns at walls, at turn triggers or toward the player, checks a sphere ahead for the
 * player to start attacks, and summons on a timer. Attacks first pass through stored guide flags,
 * so the first sighting opens a tutorial instead of an attack. While the rigidbody is kinematic
 * during a guide, walking velocity is not applied until a hit or EndGuide turns physics back on.
 * The static self points at the most recently started instance.
 */
using System.Collections;
using System.Collections.Generic;
using ZPStudio;
using UnityEngine;
using DG.Tweening;

public class Boss01 : BossBase
{
    public bool doAttack;
    /// <summary>
    /// Countdown for OnWatch; the facing check runs only when it reaches zero, then waits another 3
    /// seconds.
    /// </summary>
    private float checkTime;
    public bool doSummon;

    /// <summary>
    /// Boss寻找玩家的视野距离
    /// </summary>
    public float watchDistance = 10f;
    /// <summary>
    /// Boss寻找玩家的视野半径
    /// </summary>
    public float watchRadius = 4f;
    /// <summary>
    /// Boss寻找玩家的视野半径
    /// </summary>
    [Header("Boss寻找玩家的视野半径")]
    public float eyeRadius = 20f;
    /// <summary>
    /// 召唤时间间隔
    /// </summary>
    [Header("做召唤动作的间隔时间")]
    public float summonInterval = 10f;
    /// <summary>
    /// Counts down each fixed update and triggers a summon when it drops below zero; since it
    /// starts at 0, the first summon fires on the first update.
    /// </summary>
    private float summonTime;
    public AudioClip summonClip;
    [Header("是否使用物理的力来跳跃")]
    public bool useForceHunp = true;

    public static Boss01 self;

    public override void Start()
    {
        base.Start();
        // A boss placed facing left pushes -1 into the animator so the turn animation plays, and
        // ExeTurn clears it one frame later.
        if(direction==-1)
        {
            animator.SetInteger(directionHash, direction);
            StartCoroutine(ExeTurn());
        }
        self = this;
    }
	
    public override void OnFixedUpdate()
    {
        base.OnFixedUpdate();
        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        // Recoil takes priority over walking. Horizontal speed is eased toward zero over backTime
        // while gravity of 9.8 is applied by hand; for example, with backTime 0.5, at 0.25 s each
        // update moves x halfway from its current value to zero.
        if (curBackTime >= 0 && backTime > 0)
        {
            curBackTime += Time.deltaTime;
            float x = Mathf.Lerp(mRigidbody.velocity.x, 0, curBackTime / backTime);
            float y = mRigidbody.velocity.y - 9.8f * Time.deltaTime;
            mRigidbody.velocity = new Vector3(x, y,0);
            if(curBackTime>=backTime)
            {
                //将值置为最小以后在PlayerControl中就不会再调用后退效果了
                curBackTime = float.MinValue;
            }
        }
        else if(stateInfo.fullPathHash==walkHash && (!isNewAI || !IsInAttackState()))
        {
            // Walking happens only in the walk state, and for the new AI only while it is not
            // attacking.
            GameTools.Play(gameObject.GetComponent<AudioSource>(), walkClip);
            if(!mRigidbody.isKinematic)//引导时禁用重力引擎,同时不走下面的更新速度逻辑
            {
                //如果是新的AI则Boss攻击时不使用移动逻辑，否则使用// 没发现玩家时
                if (!isNewAI || !isPlayerInView)
                {
                    // Speed is direction times force times deltaTime, so force is scaled by the
                    // step length; for example, force 300 with a 0.02 s step gives 6 units per
                    // second.
                    mRigidbody.velocity = new Vector3(direction * force * Time.deltaTime, mRigidbody.velocity.y, 0);
                }
            }
            
        }
        else
        {
            if(!mRigidbody.isKinematic)
                mRigidbody.velocity = new Vector3(0, mRigidbody.velocity.y, 0);
        }
        // A dead boss still gets the recoil and stopping velocity above, but it skips turning,
        // sensing, attacks and summons.
        if (att.hp <= 0)
        {
            return;
        }
        // With directTurn, the model rotates smoothly instead of playing the turn animation.
        // turnTime moves toward 1 (facing right, 0°) or 0 (180°) at 5 per second, so a full flip
        // takes 0.2 s.
        if (directTurn)
        {
            turnTime = Mathf.Clamp(turnTime, 0, 1);
            animatorTrans.localRotation = Quaternion.Euler(0, Mathf.Lerp(180, 0, turnTime), 0);
            turnTime = Mathf.MoveTowards(turnTime, direction == 1 ? 1 : 0, Time.deltaTime * 5);
        }
        OnWatch();
        
        // The sphere's centre sits watchDistance ahead in the facing direction; with the defaults
        // it covers 6 to 14 units in front of the boss.
        Collider[] cols = Physics.OverlapSphere(tr.position+Vector3.right*watchDistance*direction, watchRadius, Layer.player);
        if(cols.Length>0)
        {
            //玩家在视野内
            isPlayerInView = true;
            bool startAttack = false;
            if (doAttack)
            {
                WDebug.WLog("Boss攻击");
                startAttack = StartAttack();   
            }
            //attackTimer为负数时不允许攻击，播放待机动画
            if(isNewAI&&!startAttack&&stateInfo.fullPathHash!=idleHash&& stateInfo.fullPathHash != comeHash 
                && !IsInAttackState())
            {
                // If the new AI sees the player but no attack started, it stands idle unless it is
                // already idle, coming in or attacking.
                WDebug.WLog("Boss待机");
                animator.Play(idleHash);
            }
        }
        else
        {
            //玩家不在视野内
            isPlayerInView = false;
            
            // With the player out of view, the new AI resumes walking unless it is already
            // walking, coming in or attacking.
            if (isNewAI && stateInfo.fullPathHash != walkHash && stateInfo.fullPathHash != comeHash
                && !IsInAttackState())
            {
                WDebug.WLog("Boss行走");
                animator.Play(walkHash);
            }
        }
        if(doAttack)
            CheckState();
        CheckCapsule();
        //处理召唤
        summonTime -= Time.deltaTime;
        if(summonTime<0)
        {
            summonTime = summonInterval;
            HandleSummon();
        }
    }
    void OnTriggerEnter(Collider other)
    {
        //碰到转身触发器
        if(other.gameObject.layer==Layer.TurnTriggerIndex)
        {
            OnTurn();
        }
        else if(other.gameObject.CompareTag("Jump"))
        {
            // Without force jumping, the Jump trigger's JumpTarget supplies the point to tween to.
            if(!useForceHunp)
            {
                JumpTarget jumpTarget = other.gameObject.GetComponent<JumpTarget>();
                HandleJump(jumpTarget);
            }
            else
            {
                HandleJump();
            }
            
        }
    }
    private void OnCollisionEnter(Collision col)
    {
        if(col.gameObject.CompareTag("Wall"))
        {
            // Only contacts farther from the boss's position than the collider radius, on the side
            // it faces, lead to a turn; closer contacts are ignored.
            float radius = bossCollider.radius;
            foreach(ContactPoint cp in col.contacts)
            {
                float y = (cp.point - tr.position).magnitude;
                //跟Y轴向量小的
                if(y>radius)
                {
                    if(cp.point.x>tr.position.x)
                    {
                        if(direction==1) OnTurn();
                    }
                    else if(cp.point.x<tr.position.x)
                    {
                        if(direction==-1) OnTurn();
                    }
                }
            }
        }
        
    }
    /// <summary>
    /// Boss是否需要转向
    /// </summary>
    private void OnWatch()
    {
        // Every 3 s, the boss turns if the player is within eyeRadius horizontally, the boss is
        // not flashing from a hit, and the player is behind it. For example, a player 5 units to
        // the left while direction is 1 gives -5, which is negative, so the boss turns.
        if(checkTime>0)
        {
            checkTime -= Time.deltaTime;
        }
        else
        {
            checkTime = 3f;
            if (PlayerControl.self)
            {
                //和女主距离小于视野半径
                if (Mathf.Abs(PlayerControl.self.transform.position.x - transform.position.x) < eyeRadius&&hurtFlashTime<0)
                {
                    //女主和Boss方向相反
                    if ((PlayerControl.self.transform.position.x - transform.position.x) * direction < 0)
                    {
                        OnTurn();
                    }
                }
            }
        }
        
    }
    public void OnTurn()
    {
        // A non-zero animator direction means a turn animation is still running, so turning is
        // refused then and also during an attack.
        if(animator.GetInteger(directionHash)!=0||IsInAttackState())
        {
            return;
        }
        direction = direction == 1 ? -1 : 1;
        // With directTurn, the fixed update rotates the model toward the new direction instead of
        // the animator.
        if (!directTurn)
        {
            animator.SetInteger(directionHash, direction);
            StartCoroutine(ExeTurn());
        }
    }

    IEnumerator ExeTurn()
    {
        //等一帧，解决动画播到转身关键帧后动画方向（transfrom.localScale)
        //与Boss方向不一致的问题
        yield return 1;
        animator.SetInteger(directionHash, 0);
    }
    void CheckState()
    {
        // Once canAttack is set, the countdowns stop. After an attack, attackFadeTime runs out
        // first: the invincible marker hides and the attack-over trigger fires. Then
        // invincibleFadeTime, reloaded from att, must run out before canAttack returns and the
        // marker shows again. The two flags make each step run only once.
        if(canAttack)
        {
            return;
        }
        attackFadeTime -= Time.deltaTime;
        invincibleFadeTime -= Time.deltaTime;
        if (attackFadeTime < 0 && !isAttackFade)
        {
            isAttackFade = true;
            invincibleFlag.SetActive(false);
            invincibleFadeTime = att.invincibleFadeTime;
            animator.SetTrigger(attackOverHash);
        }
        if (isAttackFade && invincibleFadeTime < 0 && !isInvincibleFade)
        {
            canAttack = true;
            isInvincibleFade = true;
            invincibleFlag.SetActive(true);
        }
    }
    void HandleSummon()
    {
        animator.SetTrigger(doSummonHash);
        GameTools.PlayEff(gameObject.GetComponent<AudioSource>(), summonClip);
    }
    /// <summary>
    /// Jumps on about 75% of Jump trigger hits. Force mode keeps horizontal speed and sets upward
    /// speed to jumpForce; target mode tweens linearly to JumpPos over one second.
    /// </summary>
    void HandleJump(JumpTarget jumpTarget = null)
    {
        ///75%概率跳
        if (Random.Range(0, 100) < 75)
        {
            //使用物理引擎跳
            if(useForceHunp)
            {
                mRigidbody.velocity = new Vector3(mRigidbody.velocity.x, jumpForce, mRigidbody.velocity.z);
            }
            else if(jumpTarget!=null)
            {
                WDebug.WLog("设置的目标点为", jumpTarget.JumpPos.position);
                transform.DOPath(new Vector3[] { jumpTarget.JumpPos.position }, 1.0f, PathType.Linear, PathMode.Full3D);
            }
            else
            {
                WDebug.WLog("未使用物理引擎且未设置跳跃目标点");
            }
        }
    }
    private void OnDrawGizmos()
    {
        //绘制视野半径
        if(doAttack)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(transform.position + Vector3.right * watchDistance * direction, watchRadius);
        }
        
    }
    public override bool StartAttack()
    {//执行攻击逻辑时，需要判定是否是引导的那种boss，同时引导是否已完成
        // Guide flags are checked in order. While AttackBossGuide is set, the attack guide opens,
        // the flag is cleared, the player is placed and no attack starts. Otherwise, while
        // BossMoveGuide is set, the move guide opens, the flag is cleared and the attack still
        // proceeds.
        if (DataUtil.GetBool("AttackBossGuide"))
        {
            GuideControl.Enter(GuideControl.GuideType.BossAttack);
            DataUtil.SetBool("AttackBossGuide", false);
            PlayerControl.self.SetGuidePos();//设置引导后人的位置
            return false;
        }
        else if(DataUtil.GetBool("BossMoveGuide"))
        {
            //移动的引导
            GuideControl.Enter(GuideControl.GuideType.BossMove);
            DataUtil.SetBool("BossMoveGuide", false);
        }//在没有引导的情况下允许攻击，即音乐引导后需要进行NPC引导后boss才会开始攻击
        return base.StartAttack();
    }
    protected override void BeHurt(bool needBack)
    {
        // A hit before logic starts ends the guide and cancels knockback for that hit.
        if(!isStartLogic)
        {
            EndGuide();//受到攻击时直接结束引导，开启Boss的重力和移动以及所有逻辑
            needBack = false;
        }
        base.BeHurt(needBack);
    }


    public void EndGuide()
    {
        mRigidbody.isKinematic = false;
        isStartLogic = true;//不再处理除进入攻击状态外的所有逻辑
    }
    /// <summary>
    /// No helpers are generated while either guide flag is still set.
    /// </summary>
    protected override void HandleGenerate()
    {
        //需要在引导雷云的时候召唤非法斩boss，攻击在引导入口
        if (DataUtil.GetBool("AttackBossGuide"))
        {
            return;
        }
        else if (DataUtil.GetBool("BossMoveGuide"))
        {
            //需要在boss移动出现的时候召唤非法斩boss，移动在出口进行引导
            return;
        }
        base.HandleGenerate();
    }
}
