/*
 * Drives a small enemy each physics step: a start delay, an optional ranged or melee attack toward
 * the player, patrol or chase velocity, knockback decay, hurt flashing, turning and death cleanup.
 * Hits arrive through OnHit, OnStepHit and the OnExplode overloads, which lower hp and open a hurt
 * window that blocks further hits, and at zero call OnDead. OnDead disables the triggers and
 * raises the score, kill, soul and combo counters; FixedUpdate then hides the model, drops a coin
 * and destroys the object once deadFadeTime runs out. ResetState returns it to its spawn state.
 */
using UnityEngine;
using ZPStudio;
using UnityEngine.UI;

/// <summary>
/// 小怪物类
/// </summary>
public class Monster : MonoBehaviour
{
    public int maxHP = 100;
    /// <summary>
    /// Multiplies the x velocity and the shot offset; OnTurn flips it between 1 and -1, and
    /// FixedUpdate lerps turnTime toward 1 for 1 and toward 0 for -1.
    /// </summary>
    public int direction = 1; // 1 = left ; -1 = right
    public float deadFadeTime = 10.0f;
    public int score = 10;
    public int bounceForce = 30;
    public float force;
    /// <summary>
    /// Knockback clock: OnHit sets it to 0, FixedUpdate counts it up to backTime and then parks it
    /// at float.MinValue so the knockback branch stops.
    /// </summary>
    private float curBackTime = 0;
    public float backTime;
    public Vector3 backAddForce;
    public bool doTurn = false;
    public bool isAttack = false;

    private bool isDead = false;

    /// <summary>
    /// Starts at 0.5, so hits are ignored for the first half second; it counts down on each live
    /// step, and while it is above 0 OnHit and OnStepHit return early.
    /// </summary>
    private float hurtTime = 0.5f;
    public float hurtLastTime = 5.0f;

    public float watchRadius = 5;
    public float hurtflashFadeTime = 0.2f;

    public Vector3 huetBackVec = new Vector3(10, 0, 0);

    /** 怪物血量 **/
    private int hp;

    /** 碰撞组件 **/
    public Collider trigger;
    public Collider triggerAttack;

    /** 怪物模型 **/
    public GameObject monster;

    //特效模型预设
    public GameObject effect;
    public Transform effectPivotTrans;

    /** 声音资源 **/
    public AudioClip deadClip;
    public AudioClip hurtClip;
    public AudioClip headHitClip;
    public AudioClip effectClip;
    public AudioClip walkClip;

    /// <summary>
    /// Blend between the two facings: 1 shows 0 degrees and 0 shows 180 degrees on the animator's
    /// transform.
    /// </summary>
    float turnTime = 0;
    private Animator animator;
    private Vector3 startPosition;


    /** 是否发现目标进行追击 */
    public bool doChase = false;

    public float hurtflashStopTime = 0;

    /** 是否受伤 **/
    private bool isHurt = false;

    /** 是否检测到角色 **/
    private bool isFind = false;

    public bool dropBigCoin = false;
    public GameObject[] bodys;

    //是否是射击怪物
    public bool isShootMonster;
    //射击间隔
    public float shootCD;
    //播放动画计数
    private float mShootCD;
    //发射子弹延迟
    public float startAttackTime;
    private float mStartAttTime = 0;
    private int mAttackDir;
    //子弹起点
    public Vector3 shootSwift;
    //子弹发射方向矢量
    public Vector3 shootDirection;
    //子弹射速
    public float shootForce;

    //射击声音
    public AudioClip shootSound;

    //子弹预设
    public GameObject shootPrefab;

    public GameObject hitPoint;

    public Rigidbody mRigidbody;

    //初始化时间 用于怪物初始化
    [Header("初始化时间用于怪物初始化")]
    float initTime;

    /// <summary>
    /// 是否吸附了
    /// </summary>
    private bool isAdsorbed;

    /// <summary>
    /// Parameter hashes for SetBool, and full-path state hashes that are compared against
    /// fullPathHash of layer 0 or passed to Play.
    /// </summary>
    private int hitLeftHash = Animator.StringToHash("IsHitLeft");
    private int hitRightHash = Animator.StringToHash("IsHitRight");
    private int hurtHash = Animator.StringToHash("IsHurt");
    private int deadHash = Animator.StringToHash("IsDead");
    private int directionHash = Animator.StringToHash("Direction");
    private int walkHash = Animator.StringToHash("Base Layer.Walk");
    private int hurtStateHash = Animator.StringToHash("Base Layer.Hurt");
    private int attackHash = Animator.StringToHash("Base Layer.Attack");
    private int idleHash = Animator.StringToHash("Base Layer.Idle");

    public float attackRange=10;

    /// <summary>
    /// Shared by every Monster instance, so setting it false stops patrol and unfound-chase
    /// movement for all of them at once.
    /// </summary>
    public static bool isCanWalk = true;

    [Header("是否需要小怪移动")]
    public bool needMonsterWalk=true;

	// Use this for initialization
	void Awake ()
	{
        //赋值
		animator = GetComponentInChildren<Animator> ();
        mRigidbody = GetComponent<Rigidbody>();
        startPosition = transform.position;

        //角色跑动声音
        if(walkClip != null && GameRecordUtil.EffectVolumn>0)
        {
            GetComponent<AudioSource>().loop = true;
            GetComponent<AudioSource>().clip = walkClip;
            GetComponent<AudioSource>().Play();
        }

        isFind = false;
        //怪物血量
        hp = maxHP;

        isAttack = false;
	}


    /// <summary>
    /// 是否正在转身
    /// </summary>
    /// <returns></returns>
    private bool isInTurning()
    {
        // Returns false only when turnTime has settled within 1e-6 of the target for the current
        // direction, 1 for direction 1 and 0 for -1; any value in between counts as still turning.
        if (direction == 1 && Mathf.Abs(turnTime - 1) < 1e-6f)
        {
            return false;
        }
        else if (direction == -1 && Mathf.Abs(turnTime) < 1e-6f)
        {
            return false;
        }
        return true;
    }

	// Update is called once per frame
	void FixedUpdate ()
	{ 


        //初始化时间
        if (initTime>0)
        {
            // Until the delay set by SetMonsterInitTime reaches 0, nothing else in this step runs,
            // including death handling and hurt timers.
            initTime -= Time.deltaTime;
            return;
        }

        //如果被吸附后就不能移动了
        if (isAdsorbed)
        {
            return;
        }

        //判断是否是射击怪物
        if (isShootMonster)
        {
            //射击怪物活着就可以攻击
            if (trigger.enabled && hp > 0)
            {
                //玩家活着且在攻击距离内
                if (PlayerControl.self && Mathf.Abs(PlayerControl.self.transform.position.x - transform.position.x) < attackRange && !isHurt)
                {
                    //如果玩家在我的前方
                    if ((PlayerControl.self.transform.position.x - transform.position.x)*direction>= 0)
                    {
                        // The player is in front when the x difference has the same sign as
                        // direction; for example player at x 8, monster at 5 and direction 1 give
                        // 3 >= 0, so it attacks once the cooldown has reached 0.
                        if (mShootCD <= 0)
                        {
                            OnAttack();
                            // mStartAttTime delays the actual Shoot call; it is counted down
                            // further below only while isAttack is set.
                            mStartAttTime = startAttackTime;
                            mShootCD = shootCD;
                        }
                    }
                    else
                    {
                        //方向不一致
                        if (!isInTurning())
                        {
                            // With the player behind, the attack is dropped and the monster turns,
                            // but only after the previous turn has settled, so it does not flip
                            // back and forth every step.
                            isAttack = false;
                            animator.Play(walkHash);
                            doChase = false;
                            OnTurn();
                        }
                    }

                }
                else
                {
                    if (isAttack)
                    {
                        isAttack = false;
                        animator.Play(walkHash);
                        doChase = false;
                    }
                }
            }
        }

        // SetActive(false) does not stop this call, so the rest of this step still runs.
        if (GameState.state == eGameState.mission_complete)
        {
            gameObject.SetActive(false);
        }

        AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);

        // Once OnDead has disabled the trigger, this branch replaces all live behaviour.
        if (!trigger.enabled)
        {
            if (info.IsTag("Dead") || isDead)
            {
                // normalizedTime above 0.8 means the Dead-tagged state is past 80 percent of its
                // length; isDead, set half a second after OnDead, covers a death that does not
                // enter such a state.
                if (info.normalizedTime > 0.8f && monster.activeSelf)
                {
                    // Runs once after 80 percent: the hidden model keeps CreateBigCoin from
                    // running again.
                    monster.SetActive(false);
                    //射出大金币
                    CreateBigCoin();

                    if (effect)
                    {
                        effect.transform.position = effectPivotTrans.position;
                        effect.SetActive(true);
                    }
                }
            }

            // Counts from the moment of death regardless of the animation, so with the default 10
            // the object is destroyed about ten seconds after dying.
            deadFadeTime -= Time.deltaTime;
            if (deadFadeTime < 0)
            {
                GameObject.Destroy(gameObject);
            }
            return;
        }

        CheckPlayer();

        // While knockback runs, the movement branches are skipped: x velocity is lerped toward 0
        // by the elapsed fraction and gravity of 9.8 is applied by hand. For example, with
        // backTime 0.5 and 0.02 s steps, the first step keeps 96 percent of the x speed.
        if (curBackTime >= 0 && backTime > 0)
        {
            curBackTime += Time.deltaTime;
            float vx = Mathf.Lerp(mRigidbody.velocity.x, 0, curBackTime / backTime);
            float vy = mRigidbody.velocity.y - 9.8f * Time.deltaTime;
            mRigidbody.velocity = new Vector3(vx, vy, 0);
            if (curBackTime >= backTime)
            {
                curBackTime = float.MinValue;
            }
        } else if (doChase && !isHurt)
        {
            // A found player is chased only in the walk state and not while attacking; z is zeroed
            // so the chase stays in the movement plane.
            if (isFind && info.fullPathHash == walkHash && !isAttack)
            {
                //追击时朝向目标
                Vector3 dirVec = PlayerControl.self.transform.position - this.transform.position;
                dirVec.z = 0f;
                dirVec.Normalize();
                this.transform.rotation = Quaternion.Lerp(this.transform.rotation, Quaternion.LookRotation(dirVec), Time.deltaTime * 5f);
                // Speed is force times the step length, so with force 500 and 0.02 s steps the
                // monster moves at 10 units per second.
                mRigidbody.velocity = dirVec * force * Time.deltaTime;
            }
            else if (info.fullPathHash == walkHash && isCanWalk && !isAttack && needMonsterWalk)
            {
                mRigidbody.velocity = new Vector3(direction * force * Time.deltaTime, mRigidbody.velocity.y, 0);
            }
        }
        else if (info.fullPathHash == walkHash && isCanWalk && !isAttack && needMonsterWalk)
        {
            mRigidbody.velocity = new Vector3(direction * force * Time.deltaTime, mRigidbody.velocity.y, 0);
        }

        // hurtflashStopTime swings from hurtflashFadeTime down to minus that value and bodies show
        // while it is positive, so with 0.2 they show for 0.2 s and hide for 0.2 s.
        hurtTime -= Time.deltaTime;
        if (isHurt && hurtTime > 0)
        {
            hurtflashStopTime -= Time.deltaTime;
            if (hurtflashStopTime < -hurtflashFadeTime)
            {
                hurtflashStopTime = hurtflashFadeTime;
            }

            OnFlash(hurtflashStopTime > 0);
        }
        else
        {
            // Outside the hurt window the bodies are forced visible, so a flash never leaves parts
            // hidden.
            OnFlash(true);
            isHurt = false;
        }

        // Monsters at zero hp skip turning and the shooting timers.
        if (hp <= 0)
        {
            return;
        }

        if (doTurn == true)
        {

            // Clamping before use keeps the rotation between 0 and 180 degrees; each step then
            // moves turnTime a fraction of deltaTime times 5 toward its target.
            turnTime = Mathf.Clamp(turnTime, 0, 1);

            animator.transform.localRotation = Quaternion.Euler(0, Mathf.Lerp(180, 0, turnTime), 0);

            turnTime = Mathf.Lerp(turnTime, direction == 1 ? 1 : 0, Time.deltaTime * 5);

        }

        mShootCD -= Time.deltaTime;
        if (mShootCD < 0)
        {
            mShootCD = 0;
        }

        if (isAttack && isShootMonster)
        {
            mStartAttTime -= Time.deltaTime;
            if (mStartAttTime < 0)
            {
                Shoot();
                // float.MaxValue keeps Shoot from firing again until the next OnAttack resets the
                // delay through the cooldown path.
                mStartAttTime = float.MaxValue;
            }
        }
    }

    /** 检测玩家*/
    private void CheckPlayer()
    {
        // Only chasing monsters look for the player, and once found, isFind stays true; nothing in
        // this class clears it after Awake.
        if (doChase == false || isFind == true)
        {
            return;
        }

        Collider[] list = Physics.OverlapSphere(transform.position, watchRadius, Layer.player);

        if (list.Length > 0)
        {
            isFind = true;
        }
    }

    /** 遇到标签转向了碰触点，转向 */
    private void OnTriggerEnter(Collider other)
    {
        // Chasing monsters ignore turn triggers.
        if (doChase == false && other.gameObject.layer == Layer.TurnTriggerIndex)
        {
            OnTurn();
        }
    }

    /** 走动到头转向 */
    public void OnTurn()
    {
        direction = direction == 1 ? -1 : 1;
    }

    /** 重置为行走状态 */
    public void OnReset()
    {
        animator.Play(walkHash);
        isAttack = false;
    }

    /** 球碰到怪物时 */
    public void OnHit()
    {
		WDebug.WLog(ColorDebug.橙, "小怪受伤", this.transform.name);

        // Hits are ignored after death and during the hurt window.
        if (!trigger.enabled || hurtTime > 0)
        {
            return;
        }

        hp--;


        hurtTime = hurtLastTime;

        isHurt = true;

        curBackTime = 0;
        // Knockback follows the player's direction scaled by backAddForce.x; curBackTime 0 starts
        // the decay in FixedUpdate.
        mRigidbody.velocity = new Vector3(PlayerControl.self.Direction * backAddForce.x, backAddForce.y, 0);


        if (hp <= 0)
        {
            triggerAttack.enabled = false;

            // Death waits a quarter of backTime so the knockback shows first; OnDead(true) then
            // skips the dead flag and its sound, and the hit-left or hit-right flag chosen by
            // direction plays instead.
            BackgroundWorker.Instance.Play(Mathf.Max(0.25f * backTime), () =>
            {

                if (direction == 1)
                {
                    animator.SetBool(hitLeftHash, true);
                }
                else
                {
                    animator.SetBool(hitRightHash, true);
                }

                GameTools.PlayEff(GetComponent<AudioSource>(), effectClip);

                OnDead(true);
            });
        }
    }

    private void OnRoundBall()
    {
        OnSpinBall();
    }

    /** 被球压打倒 */
    private void OnSpinBall()
    {
        if (!trigger.enabled)
        {
            return;
        }

        OnHit();


    }

    /** 地面爆炸**/
    public void OnExplode()
    {
        OnExplode(null);
    }

    public void OnExplode(ExplodeType et)
    {
        OnExplode(null);
    }

    /// <summary>
    /// Damage goes through OnHit, so the trigger check and the hurt window apply; the particle
    /// spawns only when both it and hitPoint are set.
    /// </summary>
    public void OnExplode(GameObject hitParitcle)
    {
        WDebug.WLog("怪物受到爆炸引起的伤害");
        OnHit();
        if (hitParitcle != null && hitPoint != null) Instantiate(hitParitcle, hitPoint.transform.position, Quaternion.identity);
    }

    /** 投到怪物上 */
    public void OnThrowHit()
    {
        OnStepHit(false);
    }

    /** 推翻怪物 */
    public void HeadHit()
    {
        OnStepHit(false);
        OnHeadHit();
    }

    /**设置成攻击**/
    public void OnAttack()
    {

        // The attack state is played only when layer 0 is not already in it.
        if (animator.GetCurrentAnimatorStateInfo(0).fullPathHash != attackHash)
        {

            animator.Play(attackHash);
        }

        isAttack = true;
        doChase = true;

        // mAttackDir fixes the facing at attack time, and Shoot hands it to the bullet even if
        // direction changes before the shot.
        mAttackDir = direction;
    }

    /**结束攻击**/
    public void EndAttack()
    {

        isAttack = false;
        animator.Play(walkHash);

        doChase = false;
    }


    /** 踩到怪物使怪物变弱、角色弹跳起来 */
    public void OnStepHit(bool isStep = true)
    {
        if (!trigger.enabled || hurtTime > 0)
        {
            return;
        }

        hp--;

        // Unlike OnHit, a step applies no knockback; a surviving monster gets the hurt animation,
        // and the final hit calls OnDead(false) to play the death animation and sound.
        if (hp > 0)
        { // 踩到怪物扁掉了
            animator.SetBool(hurtHash, true);
            hurtTime = hurtLastTime;
            isHurt = true;
            GameTools.PlayEff(GetComponent<AudioSource>(), hurtClip);
        }
        else
        {

            triggerAttack.enabled = false;
            OnDead(false);

        }
        // OnThrowHit and HeadHit pass false, so the player does not bounce off.
        if (isStep)
        {
            PlayerControl.self.ApplyStep();
            PlayerControl.self.OnBounce(bounceForce);
        }
    }

    public void OnFlash(bool visible)
    {

        for (int i = 0; i < bodys.Length; i++)
        {
            if (null != bodys[i])
            {
                bodys[i].SetActive(visible);
            }
        }

    }
    public void OnFallBack()
    {

    }

    /** 头部被击中弹起 */
    public void OnHeadHit()
    {
        // bounceForce is used directly as the upward speed.
        mRigidbody.velocity = new Vector3(mRigidbody.velocity.x, bounceForce, mRigidbody.velocity.z);
        GameTools.PlayEff(GetComponent<AudioSource>(), headHitClip);
    }

    /** 真正死了 */
    public void OnDead(bool isDirectDie)
    {

        // The disabled trigger is what FixedUpdate and the hit methods treat as death, and going
        // kinematic stops physics from moving the body.
        trigger.enabled = false;
        GetComponent<Collider>().enabled = false;
        mRigidbody.isKinematic = true;

        PlayerConfig config = ConfigManager.Instance.GetConfig<PlayerConfig>("Player");

        ZPStudio.TSingleton<TmpRecordMgr>.Instance.playerStat.Score += score;//记录分数
        ZPStudio.TSingleton<TmpRecordMgr>.Instance.playerStat.Enemy += 1;//记录杀怪数
        ZPStudio.TSingleton<TmpRecordMgr>.Instance.playerStat.Soul += 1;//记录得到玩具

        PlayerControl.self.comboCount++;//杀怪数 +1
        // The combo index is clamped; for example, comboCount 7 with 5 sounds plays sound 4.
        GameTools.PlayEff(GetComponent<AudioSource>(), config.comboSounds[Mathf.Clamp(PlayerControl.self.comboCount, 0, config.comboSounds.Length - 1)]);

        if (!isDirectDie)
        {
            animator.SetBool(deadHash, true);

            GameTools.PlayEff(GetComponent<AudioSource>(), deadClip);
        }
        PlayPanel.self.attackEffect.SetActive(false);

        // isDead turns true half a second later, which lets FixedUpdate hide the model even when
        // the animator is not in a Dead-tagged state.
        BackgroundWorker.Instance.Play(0.5f, () =>
        {

            isDead = true;
        });

    }
    void CreateBigCoin()
    {
        if (!dropBigCoin) return;

        MonsterConfig mConf = ConfigManager.Instance.GetConfig<MonsterConfig>("MonsterConfig");

        GameObject goldCoin = GameObject.Instantiate(mConf.bigCoin, transform.position + mConf.bigCoinShift, Quaternion.identity) as GameObject;
        goldCoin.SetActive(true);
    }

    public void ResetState()
    {
        // Direction, turnTime, hurt timers and isFind are left as they were.
        transform.position = startPosition;
        gameObject.SetActive(true);
        monster.SetActive(true);
        animator.SetBool(deadHash, false);
        animator.Play(walkHash);
        trigger.enabled = true;
        triggerAttack.enabled = true;
        GetComponent<Collider>().enabled = true;
        mRigidbody.isKinematic = false;
        // Restores the death fade time and full hp.
        deadFadeTime = 10f;
        isDead = false;
        hp = maxHP;
    }

    public void SetHp(int val)
    {
        // Sets both the cap and current hp, so it also heals fully.
        maxHP = val;
        hp = maxHP;
    }

    /// <summary>
    /// 射击怪物使用的射击方法
    /// </summary>
    public void Shoot()
    {
        if (shootPrefab != null)
        {
            // The offset's x is mirrored by direction; for example, shootSwift (1, 2, 0) becomes
            // (-1, 2, 0) when direction is -1.
            Vector3 wantPos = shootSwift;
            //子弹位置
            wantPos.x *= direction;

            GameObject bullet = GameObject.Instantiate(shootPrefab, transform.position + wantPos, shootPrefab.transform.rotation) as GameObject;
            //设置子弹方向
            bullet.GetComponent<MonsterBullet>().SetMdir(mAttackDir);
            if (direction < 0)
            {
                bullet.transform.eulerAngles += new Vector3(0, 180, 0);
            }
            // Velocity and the shot sound apply only to a non-kinematic bullet; the bullet also
            // moves itself by its own moveSpeed.
            if (null != bullet.GetComponent<Rigidbody>() && !bullet.GetComponent<Rigidbody>().isKinematic)
            {
                Vector3 shootWantPos = shootDirection * shootForce;
                //方向
                shootWantPos.x *= direction;
                bullet.GetComponent<Rigidbody>().velocity = shootWantPos;

                GameTools.PlayEff(GetComponent<AudioSource>(), shootSound);
            }
        }
        else if (Mathf.Abs(PlayerControl.self.transform.position.x - transform.position.x) < attackRange)
        {
            // Without a prefab the attack is a melee check: the player must be within attackRange
            // in x, under 3 units away in y and in front.
            if (Mathf.Abs(PlayerControl.self.transform.position.y - transform.position.y) < 3)
            {
                if ((PlayerControl.self.transform.position.x - transform.position.x) * direction >= 0)
                {
                    PlayerControl.self.OnHurt(direction, false);
                }
            }
        }
    }

    /// <summary>
    /// 初始化吸附
    /// </summary>
    public void InitAdsored()
    {
        // From now on FixedUpdate returns early, and the trigger objects are deactivated so they
        // stop taking collisions.
        isAdsorbed = true;
        trigger.gameObject.SetActive(false);
        triggerAttack.gameObject.SetActive(false);
        mRigidbody.velocity = Vector3.zero;
        mRigidbody.useGravity = false;
    }


    /// <summary>
    /// 吸附完成
    /// </summary>
    public void FinishAdsorbed()
    {
        // FixedUpdate still returns early on isAdsorbed, so the fade-out and destroy branch does
        // not run and no kill is counted.
        trigger.enabled = false;
        GetComponent<Collider>().enabled = false;
        mRigidbody.isKinematic = true;
        monster.SetActive(false);
    }

    /// <summary>
    /// 设置怪物的初始化时间
    /// </summary>
    /// <param name="delayTime"></param>
    public void SetMonsterInitTime(float delayTime=0)
    {
        // The default of 0 means no delay.
        initTime = delayTime;
    }

}
