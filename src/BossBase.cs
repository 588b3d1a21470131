/*
 * Drives a boss as a Unity component. It stays frozen until enter or the game-start event starts
 * its animator and logic; after that, each physics step runs hurt flashing and timed minion
 * spawning. Hits, stomps, throws and explosions reach BeHurt only while the trigger collider is
 * enabled, hp is above 0 and the last hit's flash has run out. StartAttack plays the attack
 * animation, opens the weapon collider for the attack's length and spawns effect particles. When
 * hp reaches 0, Dead disables the trigger, which FixedUpdate treats as the death flag, slows time
 * and drops loot, and FixedUpdate then finishes the level and destroys the boss.
 */
using UnityEngine;
using System.Collections;
using ZPStudio;
using System.Collections.Generic;

/// <summary>
/// Awake overwrites hp with maxHP, so only maxHP needs setting. NormalAttck copies attackFadeTime
/// into the boss's attack timer on each attack.
/// </summary>
[System.Serializable]
public class BossAttribute
{
    //boss hp
    public int hp;
    public int maxHP;
    public float attackFadeTime;
    public float invincibleFadeTime;
}

/// <summary>
/// One spawnable minion: HandleGenerate clones obj at a spawn point and calls SetHp with hp on the
/// clone.
/// </summary>
[System.Serializable]
//Boss生成小怪的小怪信息
public class BossMonster
{
    public int hp;
    public GameObject obj;
}

/// <summary>
/// Read by Cor_DieCameraUnLock and dropItem after death. A coinCnt of 0 or a null coinPrefab drops
/// no coins, and a null chestPrefab skips the chest.
/// </summary>
[System.Serializable]
public class DropConf
{
    public int coinCnt = 0;
    public float angleStep = 15f;
    public GameObject coinPrefab;
    public GameObject chestPrefab;
    public GameObject blastParitcle;
    public float coinDelay = 0.2f;
    public GameObject deadShow;
}

/// <summary>
/// The delay is divided by the animator speed when used, so it stretches with a slowed attack
/// animation.
/// </summary>
[System.Serializable]
public class PlayParticleCfg
{
    public float delay;// 警告时间
    public Vector3 offset;//警告位置
    public GameObject particle;
}

public class BossBase : MonoBehaviour
{
    /// <summary>
    /// bounceForce goes to the player's OnBounce on every stomp; jumpForce is the upward speed
    /// given to each spawned minion.
    /// </summary>
    public int bounceForce = 30;
    public int jumpForce = 80;

    //当前的朝向
    public int direction = 1;
    //是否立即转向，
    protected bool directTurn = true;

    /// <summary>
    /// backAddForce.x is multiplied by the player's Direction, so knockback pushes the boss the way
    /// the player faces; backTime feeds the timing handed to BackgroundWorker on a killing
    /// knockback.
    /// </summary>
    public float force = 0;
    protected float curBackTime = 0;
    protected Vector3 curBackSpeed = Vector3.zero;
    public float backTime = 0;
    public Vector3 backAddForce = Vector3.zero;

    //trigger
    public Collider trigger;

    //置灰的怪物
    public GameObject monster;
    public GameObject body;

    //死亡时的爆炸粒子
    public GameObject effect;
    public Transform effectPivotTrans;
    /// <summary>
    /// Counts down in scaled time after death; once negative, the completion steps run and the boss
    /// is destroyed even if the death animation never reaches 80%.
    /// </summary>
    public float deadFadeTime = 10f;

    public float attakAnimLen = 2f;

    //攻击时的声音
    public AudioClip attackClip;
    //死亡播放的声音
    public AudioClip deadClip;
    public AudioClip effectClip;
    public AudioClip walkClip;

    //无敌标志
    public GameObject invincibleFlag;

    //胜利时候应该跳到的地方
    protected GameObject winCamera;

    //boss的UI预设,显示血条什么的
    public GameObject bossUI;

    //Boss攻击状态持续时间
    protected float attackFadeTime = 0;
    //boss无敌状态持续时间
    protected float invincibleFadeTime = 0;

    //是否开始攻击状态持续计时
    protected bool isAttackFade = false;
    //是否开始boss无敌状态持续计时
    protected bool isInvincibleFade = false;

    //是否可以攻击
    protected bool canAttack = false;

    [Header("Boss攻击属性")]
    public BossAttribute att = null;

    //受击时候闪烁的时间
    public float hurtFlashLastTime = 2f;
    // 受击时候闪烁的计时
    protected float hurtFlashTime = 0f;
    //受击时候闪烁的间隔
    public float flashInterval = 0.1f;
    // 受击时候闪烁的时间
    protected float flashTime = 0f;

    //转向时间的计时
    protected float turnTime = 0;

    [Header("生成的小怪")]
    public BossMonster[] monsters = null;
    [Header("生成小怪最大上限")]
    public int generateLimited = 8;

    //生成怪物的位置
    protected Transform[] generateTrans;

    //生成的怪物
    protected BetterList<GameObject> generatedMonsters = null;

    [Header("生成两个小怪之间的时间间隔")]
    public float generateInterval = 2f;

    //生成的计时
    protected float generateTime = 0;

    /// <summary>
    /// Its speed is also a control value: 0 freezes the boss before entry, 0.8 or delayAttackTime
    /// slows an attack, and the attack-timed waits divide by it.
    /// </summary>
    protected Animator animator;

    //boss的tranform
    protected Transform tr;

    //动画的tr
    protected Transform animatorTrans;

    //boss的胶囊trigger
    protected CapsuleCollider bossCollider;

    //武器
    protected Boss01Weapon weapon = null;

    //boss死亡
    protected int isDeadHash = Animator.StringToHash("IsDead");
    protected int directionHash = Animator.StringToHash("Direction");
    //攻击
    protected int attackHash = Animator.StringToHash("Attack");
    //召唤
    protected int doSummonHash = Animator.StringToHash("doSummon");
    //攻击结束
    protected int attackOverHash = Animator.StringToHash("AttackOver");
    /// <summary>
    /// Full-path names such as "Base Layer.come" hash to AnimatorStateInfo.fullPathHash values,
    /// while the short hashes above are parameter names for SetTrigger and SetBool.
    /// </summary>
    protected int isComeHash = Animator.StringToHash("IsCome");
    protected int comeHash = Animator.StringToHash("Base Layer.come");
    protected int walkHash = Animator.StringToHash("Base Layer.Walk");
    protected int idleHash = Animator.StringToHash("Base Layer.Idle");

    //是否已经可以开始逻辑，必须等到镜头跳转到boss之后才可以开始boss的逻辑
    protected bool isStartLogic = false;

    //boss是否在玩家视野内
    protected bool isPlayerInView = false;
    
    /// <summary>
    /// Used as Time.timeScale during the death sequence until Cor_DieCameraUnLock restores 1; its
    /// waits run in scaled time, so at 0.2 a 1.75 s wait lasts 8.75 real seconds.
    /// </summary>
    public float deadTimeScale = 0.2f;

    //关闭墙门户
    public BossDoorTrigger bossDoor;

    //boss掉落物品配置
    public DropConf drop;

    /// <summary>
    /// Spawn position for an explosion's hit particle; with no hitPoint the particle is skipped.
    /// </summary>
    public GameObject hitPoint;

    //boos镜头
    public Camera bossCamera;
    /// <summary>
    /// When false, the game-start event starts the boss at once; when true, logic waits for enter.
    /// </summary>
    public bool isNeedCameraTrigger;

    //Boss攻击时候播放的粒子
    public GameObject attParitcle;
    /// <summary>
    /// attParitcleDelta.x is mirrored by direction, and the delay is divided by the attack's
    /// animator speed.
    /// </summary>
    public float attParitcleDelay;
    public Vector3 attParitcleDelta;

    [Header("Boss攻击警告圈设定")]
    public PlayParticleCfg attEarlyWarning;

    /// <summary>
    /// When true, death skips the mission-complete state, the player teleport, the kill count and
    /// the GameComplete calls.
    /// </summary>
    public bool isNewAI = false;

    public Rigidbody mRigidbody;

    // 武器引用
    public GameObject weaponObj = null;

    // 动画播放时间
    [Header("延迟攻击动画时间(数值越小延迟越高0时没有)")]
    public float delayAttackTime = 0;
    /// <summary>
    /// Refreshed at the start of every FixedUpdate once logic has started.
    /// </summary>
    protected AnimatorStateInfo animatorInfo;

    /// <summary>
    /// When set, BeHurt returns before touching hp, so hits still bounce the player but never deal
    /// damage.
    /// </summary>
    [Header("Boss不能受伤测试使用")]
    public bool bossCannotHurt;

    /// <summary>
    /// Needs an Animator in children, a scene object named MonsterManager whose children are the
    /// spawn points, and a Game Complete object with a Position child; GameObject.Find returns null
    /// otherwise and Awake throws. The weapon collider starts disabled, so it hurts only during an
    /// attack window.
    /// </summary>
    public virtual void Awake()
    {
        animator = GetComponentInChildren<Animator>();
        mRigidbody = GetComponent<Rigidbody>();
        animatorTrans = animator.transform;

        tr = transform;
        generatedMonsters = new BetterList<GameObject>();
        // Null when the boss's collider is not a capsule; CheckCapsule reads its center, height
        // and radius.
        bossCollider = GetComponent<Collider>() as CapsuleCollider;
        // Every boss starts at full health regardless of the serialized hp.
        att.hp = att.maxHP;

        weapon = GetComponentInChildren<Boss01Weapon>();
        if (weapon)
        {
            weapon.GetComponent<Collider>().enabled = false;
        }

        // Paired with the unsubscribe in OnDestroy so the static event does not call a destroyed
        // boss.
        PlayerControl.gameStartOverEvent += HandleBossEvent;

        Transform generateParent = GameObject.Find("MonsterManager").transform;
        generateTrans = new Transform[generateParent.childCount];
        for (int i = 0; i < generateParent.childCount; i++)
        {
            generateTrans[i] = generateParent.GetChild(i);
        }

        winCamera = GameObject.Find("Game Complete").transform.FindChild("Position").gameObject;

        if (drop.deadShow != null)
        {
            drop.deadShow.SetActive(false);
        }

        if (weapon != null)
        {
            WDebug.WLog("当前Boss武器名称",weapon.gameObject.name);
        }
        else
        {
            WDebug.WLog("找不到当前Boss武器");
        }
    }

    /// <summary>
    /// Throttled to one pair of casts every 0.5 s of scaled time. A downward sweep of up to 10
    /// units that meets platform or ground puts the boss on the monster layer. An upward sweep that
    /// meets a platform within 1 unit puts it on the flash layer; that check runs second, so it
    /// wins when both match.
    /// </summary>
    protected void CheckCapsule()
    {
        if (checkCapsuleTime > 0)
        {
            checkCapsuleTime -= Time.deltaTime;
            return;
        }

        checkCapsuleTime = 0.5f;

        RaycastHit hit;

        // Bottom sphere centre of the capsule; with height 4 and radius 1 it sits 1 below the
        // collider centre.
        Vector3 point0 = transform.position + bossCollider.center + (Vector3.up * (-bossCollider.height * 0.5f + bossCollider.radius));
        // Top sphere centre: point0 plus height minus two radii, so height 4 and radius 1 put it 2
        // above point0.
        Vector3 point1 = point0 + (Vector3.up * (bossCollider.height - 2 * bossCollider.radius));

        if (Physics.CapsuleCast(point0, point1, bossCollider.radius, Vector3.down, out hit, 10f))
        {
            int hitLayer = hit.transform.gameObject.layer;

            if (hitLayer == Layer.platformIndex || hitLayer == Layer.groundIndex)
            {
                gameObject.layer = Layer.monsterIndex;
            }
        }
        //检测顶上是不是由platform
        if (Physics.CapsuleCast(point0, point1, bossCollider.radius, Vector3.up, out hit, 10f))
        {
            if (hit.distance < 1f && hit.transform.gameObject.layer == Layer.platformIndex)
            {
                gameObject.layer = Layer.monsterFlashIndex;
            }
        }
    }

    /// <summary>
    /// Freezes the animator at speed 0 until enter or the game-start event sets it to 1. The first
    /// minion spawns one full generateInterval after logic starts, since only OnFixedUpdate counts
    /// generateTime down.
    /// </summary>
    public virtual void Start()
    {
        animator.speed = 0f;
        canAttack = true;
        generateTime = generateInterval;
    }

    /// <summary>
    /// Shows the boss camera and locks the main camera on the boss at once. Animation and logic
    /// start only after delay seconds of scaled time.
    /// </summary>
    public void enter(float delay)
    {
        if (bossCamera)
        {
            bossCamera.gameObject.SetActive(true);
        }
        CameraLock();
        StartCoroutine(delayNormal(delay));
    }

    IEnumerator delayNormal(float time)
    {
        yield return new WaitForSeconds(time);
        //start delay animation
        animator.speed = 1f;
        animator.SetTrigger(isComeHash);
        isStartLogic = true;
    }

    /// <summary>
    /// Does nothing until logic starts. While the trigger is enabled the boss is alive and
    /// OnFixedUpdate runs; otherwise this step only drives the death countdown.
    /// </summary>
    public void FixedUpdate()
    {
        if (!isStartLogic)
        {
            return;
        }

        animatorInfo = animator.GetCurrentAnimatorStateInfo(0);

        if (!trigger.enabled)
        {
            deadFadeTime -= Time.deltaTime;

            //死亡动画播放结束之后，游戏结束
            if ((animatorInfo.IsTag("Dead") && animatorInfo.normalizedTime > 0.8f) ||
                deadFadeTime < 0)
            {
                // The hidden monster marks that this has run once.
                if (!TmpRecordMgr.Instance.isBoos && monster.activeSelf)
                {
                    monster.SetActive(false);

                    if (null != effect)
                    {
                        effect.transform.position = effectPivotTrans.position;
                        effect.SetActive(true);
                    }
                    if (!isNewAI)
                    {
                        // Moves the player onto the Position child found in Awake before the
                        // completion camera is shown.
                        PlayerControl.self.transform.position = winCamera.transform.position;

                        TmpRecordMgr.Instance.playerStat.enemy++;

                        PlayerControl.self.GameComplete();
                        PlayPanel.self.GameComplete();

                        winCamera.SetActive(true);
                    }            
                }
            }

            // Checked after the completion block, so when the timeout triggers both, completion
            // runs before destruction.
            if (deadFadeTime < 0)
            {
                Destroy(gameObject);
            }

            return;
        }

        OnFixedUpdate();
    }

    /// <summary>
    /// hurtFlashTime starts at 0, and a non-fatal hit sets it to hurtFlashLastTime. The hit
    /// handlers accept damage only once it is below 0, so hits are ignored until this has run once.
    /// While it is positive the body blinks: flashTime swings from flashInterval down to
    /// -flashInterval and the body shows only above 0. With 0.1, the body is on 0.1 s and off 0.1
    /// s, about ten blinks over a 2 s flash.
    /// </summary>
    public virtual void OnFixedUpdate()
    {
        hurtFlashTime -= Time.deltaTime;
        if (hurtFlashTime > 0)
        {
            flashTime -= Time.deltaTime;

            if (flashTime < -flashInterval)
            {
                flashTime = flashInterval;
            }

            if (body)
            {
                body.SetActive(flashTime > 0);
            }
        }
        else if (body)
        {
            body.SetActive(true);
        }

        // Spawns at most one minion per generateInterval; HandleGenerate may still decline when
        // the limit is reached.
        generateTime -= Time.deltaTime;
        if (generateTime < 0)
        {
            generateTime = generateInterval;
            HandleGenerate();
        }
    }

    /// <summary>
    /// A thrown hit is handled like a stomp: damage without knockback, and the player bounces.
    /// </summary>
    public void OnThrowHit()
    {
        OnStepHit();
    }

    /// <summary>
    /// A stomp always bounces the player, but deals damage only while the boss has hp left and the
    /// previous hit's flash has ended.
    /// </summary>
    public void OnStepHit()
    {
        if (!trigger.enabled)
        {
            return;
        }

        //如果boss血量大于0，那么弹起来，否则不弹起来
        if (hurtFlashTime < 0 && att.hp > 0)
        {
            BeHurt(false);
        }

        PlayerControl.self.OnBounce(bounceForce);
    }

    public void OnExplode()
    {
        OnExplode(null);
    }

    public void OnExplode(ExplodeType et)
    {
        OnExplode(null);
    }

    /// <summary>
    /// Damages through OnHit, with knockback. hitParitcle spawns at hitPoint when both are set,
    /// even when OnHit refuses the hit.
    /// </summary>
    public void OnExplode(GameObject hitParitcle)
    {
        OnHit();
        if (hitParitcle != null && hitPoint != null)
        {
            Instantiate(hitParitcle, hitPoint.transform.position, Quaternion.identity);
        }
    }

    /// <summary>
    /// Like a stomp, but asks BeHurt for knockback and does not bounce the player.
    /// </summary>
    public void OnHit()
    {
        if (!trigger.enabled)
        {
            return;
        }

        //如果boss血量大于0，那么被击飞，否则不被击飞
        if (hurtFlashTime < 0 && att.hp > 0)
        {
            BeHurt(true);
        }
    }


    protected virtual void BeHurt(bool needBack)
    {
        if (bossCannotHurt)
        {
            WDebug.WLog("Boss不能受伤");
            return;
        }

        // One hp per accepted hit; the boss panel gets the new value right away.
        att.hp--;

        BossPanel.self.UpdateHP(att.hp);

        invincibleFadeTime = -1;

        // Knockback happens only on hits that request it and when the boss is not mid-attack,
        // since an enabled weapon collider marks the attack window. A killing hit always knocks
        // back if requested.
        bool isBack = needBack
            && (weapon == null
            || !weapon.GetComponent<Collider>().enabled
            || att.hp <= 0
            );

        if (isBack)
        {
            curBackTime = 0;
            // Sets the velocity outright, replacing the current motion, and curBackTime restarts
            // the knockback timer.
            GetComponent<Rigidbody>().velocity = new Vector3(PlayerControl.self.Direction * backAddForce.x, backAddForce.y, 0f);
        }
        //如果血量小于0，那么启动死亡步骤
        //否则
        if (att.hp > 0)
        {
            // Starts the flash window, which also blocks further damage for hurtFlashLastTime
            // seconds.
            hurtFlashTime = hurtFlashLastTime;
            //受击音效
            GameTools.PlayEff(GetComponent<AudioSource>(), effectClip);
        }
        else
        {
            // Killing hit: the player gets invincibleStopTime 6, and each live minion from this
            // boss is disarmed and killed before Dead.
            PlayerControl.self.invincibleStopTime = 6;

            // Iterates backwards and skips destroyed entries, which compare equal to null in
            // Unity.
            for (int i = generatedMonsters.size - 1; i >= 0; i--)
            {
                if (generatedMonsters[i] != null)
                {
                    Monster m = generatedMonsters[i].GetComponent<Monster>();
                    m.triggerAttack.enabled = false;
                    m.OnDead(false);
                }
            }

            if (isBack)
            {
                // Hands Dead to BackgroundWorker with max(half backTime, backTime minus 0.5). For
                // example, backTime 1.2 gives max(0.6, 0.7) = 0.7, and 0.6 gives max(0.3, 0.1) =
                // 0.3.
                BackgroundWorker.Instance.Play(Mathf.Max(0.5f * backTime, backTime - 0.5f), Dead);
            }
            else
            {
                Dead();
            }                       
        }
    }

    /// <summary>
    /// BeHurt reaches this only on the hit that drops hp to 0, since later hits need hp above 0.
    /// </summary>
    protected void Dead()
    {
        if (!TmpRecordMgr.Instance.isBoos && !isNewAI)
        {
            // Only when TmpRecordMgr.Instance.isBoos and isNewAI are both false.
            GameState.state = eGameState.mission_complete;
        }

        // Disabling the trigger switches FixedUpdate into the death countdown and shuts out
        // further hits.
        trigger.enabled = false;

        GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<Collider>().enabled = false;

        if (weapon)
        {
            weapon.GetComponent<Collider>().enabled = false;
        }

        // NGUITools.SetLayer moves the boss and all its children to layer 0.
        NGUITools.SetLayer(gameObject, 0);

        animator.SetBool(isDeadHash, true);
        GameTools.PlayEff(GetComponent<AudioSource>(), deadClip);

        //打开门
        if (bossDoor != null)
        {
            bossDoor.OpenDoor();
        }

        // Slow motion lasts until Cor_DieCameraUnLock restores timeScale 1.
        Time.timeScale = deadTimeScale;

        CameraLock();

        // 3.5 s of scaled time, split into two halves around the drop.
        StartCoroutine(Cor_DieCameraUnLock(3.5f));
    }

    protected bool IsInAttackState()
    {
        // True only at speed 0.8, the default NormalAttck sets when delayAttackTime is 0. A
        // delayed attack, or the reset to 1 in Cor_HideWeapon, reads as not attacking.
        return Mathf.Abs(animator.speed - 0.8f) < 0.001f;
    }

    //返回值：如果boss当前状态可以进行攻击那么返回：true,否则false
    public virtual bool StartAttack()
    {
        // NormalAttck clears canAttack, so after one attack this returns false until canAttack is
        // true again; Start sets it true.
        if (!canAttack)
        {
            return false;
        }
        WDebug.WLog(ColorDebug.黄, "Boss可以攻击");

        // delayAttackTime is used as the animator speed, so smaller values play the attack slower:
        // 0.5 stretches a 2 s attakAnimLen to 4 s. NormalAttck runs before the coroutines start,
        // so their waits divide by the new speed.
        if (delayAttackTime > 0)
            NormalAttck(delayAttackTime);
        else
            NormalAttck();

        StartCoroutine(Cor_HideWeapon());
        StartCoroutine(Cor_ShowAttEffect());
        StartCoroutine(Cor_PlayParticle(attEarlyWarning));

        return true;
    }

    /// <summary>
    /// Spawns the attack particle after attParitcleDelay scaled by the attack speed, mirrored by
    /// direction. With direction -1, a delta of (3, 1, 0) becomes (-3, 1, 0) and the x scale is
    /// negated.
    /// </summary>
    private IEnumerator Cor_ShowAttEffect()
    {
        yield return new WaitForSeconds(attParitcleDelay / animator.speed);
        if (attParitcle != null)
        {
            Vector3 offset = new Vector3(direction * attParitcleDelta.x, attParitcleDelta.y, attParitcleDelta.z);
            GameObject effect = Instantiate(attParitcle, transform.position + offset, Quaternion.identity) as GameObject;
            effect.transform.localScale = new Vector3(effect.transform.localScale.x * direction, effect.transform.localScale.y, effect.transform.localScale.z);
        }
    }

    /// <summary>
    /// Same mirroring for the warning effect; a null particle still waits but spawns nothing.
    /// </summary>
    private IEnumerator Cor_PlayParticle(PlayParticleCfg cfg)
    {
        WDebug.WLog("显示警告");
        yield return new WaitForSeconds(cfg.delay / animator.speed);
        if (cfg.particle)
        {
            WDebug.WLog("生成警告圈");
            Vector3 offset = cfg.offset;
            offset.x *= direction;
            GameObject go = Instantiate(cfg.particle, transform.position + offset, Quaternion.identity) as GameObject;
            go.transform.localScale = new Vector3(go.transform.localScale.x * direction, go.transform.localScale.y, go.transform.localScale.z);
        }
    }

    /// <summary>
    /// Opens the weapon collider for attakAnimLen divided by the attack speed, 2 / 0.8 = 2.5 s by
    /// default. It then closes the collider and returns the animator to speed 1; BeHurt reads that
    /// collider to skip knockback mid-attack.
    /// </summary>
    private IEnumerator Cor_HideWeapon()
    {
        if (weapon)
        {
            weapon.GetComponent<Collider>().enabled = true;
        }
        yield return new WaitForSeconds(attakAnimLen / animator.speed);
        if (weapon)
        {
            weapon.GetComponent<Collider>().enabled = false;
        }

        // 由于boss攻击速度过慢，加入此逻辑
        animator.speed = 1.0f;
    }

    void NormalAttck(float aniSpeeed = 0.8f)
    {
        // Clears a pending AttackOver trigger so it is not consumed by the attack being started.
        animator.ResetTrigger(attackOverHash);
        animator.SetTrigger(attackHash);

        animator.speed = aniSpeeed;

        GameTools.PlayEff(GetComponent<AudioSource>(), attackClip);

        //初始化攻击状态的计时
        attackFadeTime = att.attackFadeTime;
        //开始攻击状态的计时
        isAttackFade = false;
        //停止无敌状态的计时
        isInvincibleFade = false;
        //无法攻击
        canAttack = false;
    }

    /// <summary>
    /// Countdown for CheckCapsule's throttle; 0 lets the first call cast immediately.
    /// </summary>
    private float checkCapsuleTime = 0;

    /// <summary>
    /// Does nothing without minion configs or spawn points. Destroyed minions are pruned first so
    /// they free slots under generateLimited.
    /// </summary>
    protected virtual void HandleGenerate()
    {
        if (monsters.Length <= 0 || generateTrans.Length <= 0)
        {
            return;
        }

        for (int i = generatedMonsters.size - 1; i >= 0; i--)
        {
            if (generatedMonsters[i] == null)
            {
                generatedMonsters.RemoveAt(i);
            }
        }
        if (generatedMonsters.size >= generateLimited)
        {
            return;
        }

        // Picks a random minion config and a random spawn point, rerolling the point while it is
        // the one nearest the player. With three points and the player nearest index 1, only 0 or
        // 2 are used; with a single point, that point is used.
        BossMonster m = monsters[Random.Range(0, monsters.Length)];
        int pivot = Random.Range(0, generateTrans.Length);
        if (generateTrans.Length > 1)
        {
            int closestTransIndex = -1;
            float minDis = float.MaxValue;
            for (int i = 0; i < generateTrans.Length; i++)
            {
                float dis = Vector3.SqrMagnitude(generateTrans[i].position - PlayerControl.self.transform.position);
                if (dis < minDis)
                {
                    minDis = dis;
                    closestTransIndex = i;
                }
            }

            while (pivot == closestTransIndex)
            {
                pivot = Random.Range(0, generateTrans.Length);
            }
        }

        // The clone is activated, given the config hp and launched upward at jumpForce, so a
        // source object kept inactive still spawns live.
        GameObject go = Instantiate(m.obj, generateTrans[pivot].position, m.obj.transform.rotation) as GameObject;
        go.SetActive(true);
        go.GetComponent<Monster>().SetHp(m.hp);
        go.GetComponent<Rigidbody>().velocity = Vector3.up * jumpForce;

        generatedMonsters.Add(go);
    }

    /// <summary>
    /// Raised by the game-start event; the boss UI panel is shown with the current hp whether or
    /// not logic starts here.
    /// </summary>
    private void HandleBossEvent()
    {
        if (!isNeedCameraTrigger)
        {
            animator.speed = 1f;
            isStartLogic = true;
        }

        GameObject bossUI = UIManager.instance.ShowPanel("boss_UI");
        BossPanel bp = bossUI.GetComponent<BossPanel>();
        bp.UpdateHP(att.hp);
    }

    public virtual void OnDestroy()
    {
        // Unsubscribing keeps the static event from calling this destroyed boss.
        PlayerControl.gameStartOverEvent -= HandleBossEvent;
        UIManager.instance.ResetBossUI();
    }



    /// <summary>
    /// Stops the camera from returning to the player before retargeting it to the boss, and
    /// disables the play UI.
    /// </summary>
    public void CameraLock()
    {
        CameraControl.self.backToPlayer = false;
        CameraControl.self.ChangeTarget(gameObject);

        PlayPanel.self.DisableUI();
    }

    /// <summary>
    /// isNeedTalk opens BossTalkPanel once the camera is back on the player.
    /// </summary>
    public void CameraUnLock(float delay, bool isNeedTalk = true)
    {
        StartCoroutine(Cor_CameraUnLock(delay, isNeedTalk));
    }

    private IEnumerator Cor_CameraUnLock(float delay, bool isNeedTalk = true)
    {
        // Negative delays are clamped to 0.
        yield return new WaitForSeconds(Mathf.Max(0, delay));
        CameraControl.self.ChangeTarget(PlayerControl.self.gameObject);
        CameraControl.self.backToPlayer = true;
        if (bossCamera)
        {
            bossCamera.gameObject.SetActive(false);
        }

        PlayerControl.self.unstay();

        if (isNeedTalk)
        {
            UIManager.instance.ShowPanel("BossTalkPanel");
        }
    }

    /// <summary>
    /// Stops boss music at once. After half the delay, the blast particle plays and, if present,
    /// coinDelay more passes before the drop. After the second half, the camera returns to the
    /// player and time scale goes back to 1.
    /// </summary>
    private IEnumerator Cor_DieCameraUnLock(float delay)
    {
        musicManager.self.OnStopBossBG();

        yield return new WaitForSeconds(Mathf.Max(0, delay / 2.0f));
        if (drop.blastParitcle)
        {
            Instantiate(drop.blastParitcle, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(drop.coinDelay);
        }
        dropItem();
        yield return new WaitForSeconds(Mathf.Max(0, delay / 2.0f));
        CameraControl.self.ChangeTarget(PlayerControl.self.gameObject);
        CameraControl.self.backToPlayer = true;
        Time.timeScale = 1f;

        if (drop.deadShow != null)
        {
            drop.deadShow.SetActive(true);
        }

        // The move guide opens only after missions 1, 2 or 3.
        if (TmpRecordMgr.Instance.CurrentMission == 1
            || TmpRecordMgr.Instance.CurrentMission == 2
            || TmpRecordMgr.Instance.CurrentMission == 3
            )
        {
            GuideControl.Enter(GuideControl.GuideType.move);
        }
    }

    /// <summary>
    /// Lays coins 5 units apart around index coinCnt / 2: 5 coins sit at x offsets -10, -5, 0, 5,
    /// 10, and 4 coins at -10, -5, 0, 5. Each coin is turned angleStep*(i - middle) degrees about
    /// the vertical axis. Rotating Vector3.up about itself leaves it unchanged, so every coin
    /// launches straight up at 5, with its mass cut to a fifth.
    /// </summary>
    private void dropItem()
    {
        int middle = drop.coinCnt / 2;

        for (int i = 0; i < drop.coinCnt && drop.coinPrefab != null; i++)
        {
            Vector3 position = transform.position + (i - middle) * new Vector3(5f, 0f, 0f);
            Quaternion rotation = Quaternion.AngleAxis(drop.angleStep * (i - middle), Vector3.up);
            GameObject coin = Instantiate(drop.coinPrefab, position, rotation) as GameObject;
            coin.GetComponent<Rigidbody>().velocity = 5f * (rotation * Vector3.up);
            coin.GetComponent<Rigidbody>().mass *= 0.2f;
        }

        if (drop.chestPrefab != null)
        {
            GameObject box = Instantiate(drop.chestPrefab, transform.position + 5f * Vector3.up, Quaternion.identity) as GameObject;
            // Spawned 5 above the boss, then moved 10 units toward the side of the boss farther
            // from the player.
            box.transform.position += 10 * ((transform.position.x > PlayerControl.self.transform.position.x) ? 1 : -1) * Vector3.right;
        }
    }
}
