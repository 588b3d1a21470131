using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using ZPStudio;

public class PlayerControl : MonoBehaviour
{
    /// <summary>
    /// 玩家控制类
    /// </summary>
    public static PlayerControl self;
    Animator animator;
    AnimatorStateInfo stateInfo;
    int speedHash = Animator.StringToHash("Speed");
    int attackHash = Animator.StringToHash("Attack");
    int pushHash = Animator.StringToHash("Push");
    int directionHash = Animator.StringToHash("Direction");
    int winHash = Animator.StringToHash("IsWin");
    int jumpHash = Animator.StringToHash("Jump");
    int secondJumpTimeHash = Animator.StringToHash("SecondJumpTime");
    int groundedHash = Animator.StringToHash("IsGrounded");
    int xiongdaDeadHash = Animator.StringToHash("XiongDaDead");
    int initHash = Animator.StringToHash("Init");
    int slideTimeHash = Animator.StringToHash("SlideTime");
    int heightHash = Animator.StringToHash("Height");
    int yVelocityHash = Animator.StringToHash("Y_Velocity");
    int isFlight = Animator.StringToHash("IsFlight");
    int throwHash = Animator.StringToHash("DoThrow");

    int jumpNameHash = Animator.StringToHash("Base Layer.Jump");
    int doubleJumpHash = Animator.StringToHash("Base Layer.Double Jump");
    int inAirNameHash = Animator.StringToHash("Base Layer.jump_air");
    int hurtNameHash = Animator.StringToHash("Base Layer.GuangtouDead");
    int flightNameHash = Animator.StringToHash("Base Layer.Flight");
    int throwNameHash = Animator.StringToHash("throw.throw");
    int hammerNameHash = Animator.StringToHash("throw.hammer");
    int deadNameHash = Animator.StringToHash("Base Layer.XiongdaDead");
    int winLoopHash = Animator.StringToHash("winLoop");

    [Header("玩家左右移动速度(越大越快)")]
    public float force;
    [Header("下滑速度(会在下滑控件上重置)")]
    public float slideForce;
    [Header("跳跃使用的力决定跳跃高度")]
    public float jumpForce;
    [Header("玩家上跳受到的重力(被tempGravity修改)")]
    public float gravity;
    [Header("可第二次跳跃的时间")]
    public float secondJumpLastTime = 0.5f;
    [Header("玩家头顶位置用于生成金币位置")]
    public Transform headTransform;
    [Header("玩家飞行控制参数")]
    public Flight flight;
    [Header("人物移动方向(0/1/-1,不动/右移/左移)")]
    public float speed;
    [Header("跳跃重置时间(判断下次跳跃)")]
    public float jumpFadeTime;
    [Header("是否在跳跃中")]
    public bool isJumping;
    [Header("可以跳跃时间(判断当前是否可跳跃)")]
    public float wantedJumpTime;
    [Header("转向速度")]
    public float turnSpeed = 10;
    [Header("丢栗子间隔")]
    public float attackFadeTime = 2;
    [Header("玩家丢的栗子")]
    public GameObject throwPrefab;
    [Header("丢栗子生成位置(用于匹配攻击动作)")]
    public Vector3 throwShift;
    [Header("玩家丢栗子的方向")]
    public Vector3 throwDirection;
    [Header("玩家丢栗子使用的力")]
    public float throwForce;
    [Header("玩家无敌时间(大于零时玩家无敌)")]
    public float invincibleStopTime;
    [Header("玩家受伤间隔")]
    public float injureTime;
    [Header("当前滑行时间(变化值)")]
    public float slideStopTime;
    [Header("是否进入滑行状态")]
    public bool slideInit;
    [Header("磁铁效果时间(会被PropTrigger修改)")]
    public float magnetTime;
    [Header("磁铁作用半径(会被PropTrigger修改)")]
    public float magnetRadius;
    [Header("记录接触点的法线")]
    public Vector3 groundNormal;
    [Header("是否玩家死亡")]
    public bool isXiongdaDead;
    [Header("是否处于受伤状态")]
    public bool isHurtOver;
    [Header("是否触发弹跳器")]
    public bool isBounce;

    [Header("无敌持续时间")]
    public float godDurtion;
    [Header("是否是变大无敌状态")]
    public bool isGod;
    [Header("是否玩家使用头顶对怪物造成伤害")]
    public bool isHeadHit;
    [Header("连击数量")]
    public int comboCount;
    [Header("是否处于失重弹跳状态")]
    public bool isWeightlessnessBounce;
    [Header("玩家变大时间")]
    public float scaleTime;
    [Header("人物受伤闪烁间隔时间")]
    public float flashFadeTime = 0.2f;
    [Header("玩家身体显示部分(用于显示受伤时的闪烁效果)")]
    public GameObject[] bodys;
    [Header("玩家踩怪物特效")]
    public GameObject stepEffect;
    [Header("玩家脚底烟雾特效_1")]
    public ParticleEmitter fallGroundEmitter;
    [Header("玩家脚底烟雾特效_2")]
    public ParticleEmitter attackEmitter;
    [Header("玩家被攻击受到后退的力")]
    public Vector3 hurtBackVec = new Vector3(15, 30, 0);
    [Header("玩家刚体")]
    public Rigidbody mRigidbody;
    [Header("玩家碰撞胶囊体")]
    public CapsuleCollider playerCollider;
    [Header("伤害点控件")]
    public GameObject hitPoint;
    [Header("角色模型")]
    public GameObject roleSkin;

    GameObject curGroundedObj;
    Transform tr;                           // 玩家的transform组件
    MoveCollider fllowMoveCollider;
    [Header("是否是玩家周围")]
    public bool isEdge;                 // 玩家是否在不稳定的周围
    [Header("玩家周围的距离")]
    public float edgeDelta = 1;         // 玩家周围的距离
    [Header("是否弹跳完成")]
    public bool isBounceFixed;
    float jumpTime;
    int direction;
    [HideInNormalInspector]
    public float turnTime;
    bool firstJump;
    bool secondJump;
    float secondJumpTime;
    bool isFall;                        // 玩家是否处于下落状态
    float flyTime;
    [HideInNormalInspector]
    public bool isGrounded;
    float attackStopTime;
    private float attackColliderRadius = 1.9f;
    [Header("玩家丢栗子音效")]
    public AudioClip throwSound;
    [Header("跳跃音效")]
    public AudioClip jumpSound;
    [Header("二段跳音效")]
    public AudioClip secondJumpSound;
    [Header("落地音效")]
    public AudioClip fallGroundSound;
    [Header("人滑坡大笑声音")]
    public AudioClip manAttackSound;
    [Header("熊滑坡大笑声音")]
    public AudioClip bearAttackSound;
    [Header("熊受伤音效")]
    public AudioClip bearHurtSound;
    [Header("熊死亡音效")]
    public AudioClip bearDeadSound;
    [Header("推动物体音效")]
    public AudioClip pushSound;
    [Header("胜利音效")]
    public AudioClip winSound;
    [Header("复活音效")]
    public AudioClip resurrectSound;
    [Header("入场音效")]
    public AudioClip enterSound;

    SplineController spline;                // 下滑使用的样条
    float splineTime;                       // 下滑总时间
    float flashStopTime;                    // 玩家闪烁时间会根据flashFadeTime的值变化
    bool isMagne;
    float pushTime;
    float normalColliderRadius;
    float normalColliderHeight;
    float currentColliderRadius;
    float currentColliderHeight;
    int maxHp = 1;
    PlayerConfig playerConfig;
    float recordGodDurition;
    bool isIng;
    bool isInTransition;
    [HideInInspector]
    public bool isHurtBounce;
    bool front;
    Vector3 bounceSpeed;
    bool isInThrow;
    Vector3 preCheckHGPos;
    private bool dontmove = false;  //人物不动
    //砖块下落受力 25y 0x
    float tempGravity = -170;
    [Header("不会受到伤害测试使用")]
    public bool donGetHurt = false;

    Vector3 moveSpeed;
    float parentPreX;


    int curHp;
    bool phyChange = false;

    [Header("坐骑飞行泡泡")]
    public GameObject PaoPao;

    Vector3 WeightlessnessBounceSpeed;
    AnimationCurve mWeightlessnessSpeedCurve;
    Vector3 weightlessnessEndPoit;
    float weightlessnessDis;
    public static event System.Action gameStartOverEvent;
    public static event System.Action beforeFixedUpdate;
    public static event System.Action afterFixedUpdate;

    private static UnityEngine.Events.UnityAction fa;
    private static UnityEngine.Events.UnityAction fb;

    void Awake()
    {
        self = this;
        mRigidbody = GetComponent<Rigidbody>();
        tr = transform;
        animator = gameObject.GetComponentInChildren<Animator>();
        int roleId = GameRecordUtil.GetInt("RoleID");
        GameState.state = eGameState.init;
        playerCollider = GetComponent<Collider>() as CapsuleCollider;
        currentColliderRadius = normalColliderRadius = playerCollider.radius;
        currentColliderHeight = normalColliderHeight = playerCollider.height;
        if (ConfigManager.Instance != null)
        {            
            playerConfig = ConfigManager.Instance.GetConfig<PlayerConfig>("Player");
        }
        else
        {
            var list = Resources.LoadAll<MonoBehaviour>("config");
            for (int i = 0; i < list.Length; i++)
            {
                if (list[i].name == "Player")
                {
                    playerConfig = list[i] as PlayerConfig;
                }
            }
        }

        isXiongdaDead = false;
        isHurtOver = true;
        curHp = GetRealMaxHp();
        direction = 1;
        turnTime = 1;

        PlayerUpdate.ReadXml();
        phyChange = false;
        recordGodDurition = godDurtion;
    }

    void Start()
    {
        GameTools.PlayEff(GetComponent<AudioSource>(), enterSound);
        CameraControl.self.adjustments.z = -30;
    }
    void OnDestroy()
    {
        if (TmpRecordMgr.Instance.OldRoleId > 0)
        {
            GameRecordUtil.SetInt("RoleID", TmpRecordMgr.Instance.OldRoleId);
        }
    }

    public void setSuitVisible(bool var)
    {
        for (int i = 0; i < bodys.Length; i++)
        {
            if (null != bodys[i])
            {
                bodys[i].SetActive(var);
            }
        }
    }

    public bool isInThrowAnim()
    {
        return isInThrow;
    }

    #region 血量相关
    /// <summary>
    /// 血量的最大的界面数值
    /// </summary>
    /// <returns></returns>
    public  int GetRealMaxHp()
    {
        // A saved health carried over from an earlier role is used only once. OldHp is reset to 0
        // here, so the next call falls through to the full maximum.
        if (TmpRecordMgr.Instance.OldHp != 0 && TmpRecordMgr.Instance.OldRoleId > 0)
        {
            int oldhp = TmpRecordMgr.Instance.OldHp;
            TmpRecordMgr.Instance.OldHp = 0;
            return oldhp;
        }
        else
        {
            // Health is stored in half-heart units, so the real maximum is twice the configured
            // life. For example, life 3 gives a real maximum of 6, which shows as 3 hearts.
            return 2*GetMaxHp();
        }
    }

    /// <summary>
    /// 获取最大血量
    /// </summary>
    /// <param name="IsJustRole">只获取角色自身的血量</param>
    /// <returns></returns>
    public  int GetMaxHp(bool IsJustRole = false)
    {
        // A scene started without a config manager has no hero level table; it gets the test game's health.
        if (ConfigManager.Instance == null || CameraControl.self != null && CameraControl.self.IsTestGame)
        {
            return 3;
        }
        int extraLife = 0;
        int roleLevel = GameRecordUtil.GetRoleLevel(GameRecordUtil.GetInt("RoleID"));
        HeroLevelConfig levelConfig = ConfigManager.Instance.GetHeroLevelConfig(roleLevel);
        if (IsJustRole)
        {
            return levelConfig.life;
        }
        else
        {
            return levelConfig.life + extraLife;
        }
    }
    #endregion

    /// <summary>
    /// 判断是否可以跳跃或丢栗子
    /// </summary>
    /// <returns></returns>
    public bool isCanJumpOrThrow()
    {
        //boss，飞行状态不可以跳跃
        if (slideStopTime != 0 ||
            !isHurtOver ||
            isXiongdaDead ||
            flight.flightEnable ||
            isBounce ||
            GameState.state != eGameState.running ||
            UIManager.instance.IsPanelActive("game_START") ||
            isWeightlessnessBounce)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 开始进入下滑行为
    /// </summary>
    /// <param name="control">下滑的样条</param>
    /// <param name="maxTime">下滑的时间上限</param>
    public void start_slide(SplineController control, float maxTime, float needSlideFouce)
    {
        slideForce = needSlideFouce == 0 ? slideForce : needSlideFouce;
        spline = control;
        splineTime = maxTime;
        slideStopTime = maxTime;

        if (spline)
        {
            spline.Setup(false);
        }
    }

    /// <summary>
    /// 玩家行走方向，-1:向左, 1:向右
    /// </summary>
    public int Direction
    {
        get { return direction; }
    }

    public void stay()
    {
        moveSpeed = Vector3.zero;
        speed = 0;
        slideStopTime = 0;
        // After stopping, the hero is invincible for 5 seconds, the same as after a resurrection.
        invincibleStopTime = 5;
        animator.SetFloat(slideTimeHash, slideStopTime);
        animator.SetFloat(speedHash, Mathf.Abs(speed));
        animator.SetBool(groundedHash, true);
        animator.SetBool(pushHash, false);
        animator.SetBool(isFlight, false);
        animator.SetBool(jumpHash, false);
        // Advancing the animator by 2 seconds settles it straight into the idle pose that matches
        // the parameters above.
        animator.Update(2);
        dontmove = true;

    }
    public void unstay()
    {
        dontmove = false;
    }
    public void DoInitAni()
    {
        WDebug.WLog(new object[]
        {
            "initHash initHash"
        });
        animator.SetTrigger(initHash);
    }

    /// <summary>
    /// 更新玩家的速度和位置
    /// </summary>
    void updatePosition()
    {
        stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        isInTransition = animator.IsInTransition(0);
        if (isInThrow)
        {
            // 当前有丢东西动作,在动作结束之前
            if (stateInfo.fullPathHash != throwNameHash || stateInfo.normalizedTime > 0.8f)
            {
                if (!isInTransition)
                {
                    // 动画已经播放完了
                    isInThrow = false;
                }
            }
        }



        if (stateInfo.fullPathHash == throwNameHash ||
            stateInfo.fullPathHash == hammerNameHash)
        {
            // 只有这两个动画才让角色保持下落速度，防止被其他kinematic的物体顶起来
            mRigidbody.velocity = new Vector3(0, -9.8f, 0);
            return;
        }

        if (dontmove)
        {
            mRigidbody.velocity = new Vector3(0, -9.8f, 0);
            return;
        }

        if ((stateInfo.fullPathHash == hurtNameHash && stateInfo.normalizedTime <= 0.8f) ||
            isXiongdaDead ||
            (GameState.state != eGameState.running &&
            GameState.state != eGameState.init &&
            GameState.state != eGameState.mission_complete))
        {
            moveSpeed.x = 0;
            return;
        }

        // 防止因为玩家与Kinematic物体的碰撞导致玩家进入休眠状态
        if (mRigidbody.IsSleeping())
        {
            mRigidbody.WakeUp();
        }

        // 判断是否有角色脚下的方块切换
        if (preCheckHGPos != tr.position)
        {
            preCheckHGPos = tr.position;
            CheckGrounded();
            CheckHead();
        }

        CheckEdge();

        //如果在地面上
        if (isGrounded && (null == curGroundedObj || !curGroundedObj.activeSelf))
        {
            isGrounded = false;
            gravity = tempGravity;
        }

        if (!isGrounded)
        {
            flyTime += Time.deltaTime;
            // 飞行时间长了之后，在空中继续下落
            // 如果前一帧移动的Y为超过一定值，认为是在下落
            if (moveSpeed.y < -5 && flyTime > 0.2f)
            {
                isFall = true;
            }
        }
        else
        {
            flyTime = 0;
            slideInit = false;
        }
        if (!isInTransition)
        {
            animator.SetFloat(speedHash, Mathf.Abs(speed));
        }

        animator.SetBool(groundedHash, isGrounded);
        // When the hero starts falling, the jump flag is cleared so the animator leaves the jump
        // pose. This also ends the bounce and head-hit flags at the end of this method.
        if (isJumping && moveSpeed.y < 0)
        {
            isJumping = false;
            RideOrRoleJump(isJumping);
        }

        // Both jump stages reset only once the hero is on the ground and no longer rising, so a
        // double jump is possible again after landing.
        if (isGrounded && !isJumping)
        {
            if (firstJump || secondJump)
            {
                firstJump = false;
                secondJump = false;
            }
        }

        // A requested jump is used up right here. The first request starts the first jump and the
        // next one starts the second jump. Any later request does nothing until landing clears
        // both flags below.
        if (wantedJumpTime > 0)
        {
            wantedJumpTime = -1;
            if (!firstJump)
            {
                // Setting jumpFadeTime above zero hands the jump to Update, which sets the upward
                // speed and plays the sound or animation on its next frame.
                jumpFadeTime = 0.1f;
                firstJump = true;
                secondJump = false;
            }
            else if (!secondJump)
            {
                secondJump = true;
                jumpFadeTime = 0.1f;
            }
        }

        // 与平台重叠或上升速度较大时切换layer
        if (Physics.CheckSphere(tr.position + playerCollider.center, (playerCollider.height / 2) - (playerCollider.radius), Layer.platform) ||
            moveSpeed.y > 20.0f)
        {
            gameObject.layer = Layer.PlayerFlashIndex;
        }
        else if (moveSpeed.y < -20.0f)
        {
            gameObject.layer = Layer.playerIndex;
        }

        jumpTime += Time.deltaTime;
        flight.fligtObject.SetActive(flight.flightEnable);
        //velocity y处理
        if (isJumping)
        {
            if (isBounce)
            {
                // Vertical speed follows v = v0 + gravity * t, with t counted from the jump or
                // bounce. For example, with jumpForce 50 and gravity -170 the top of the jump
                // comes after about 0.29 s.
                moveSpeed.y = bounceSpeed.y + gravity * jumpTime;
            }
            else
            {
                moveSpeed.y = jumpForce + gravity * jumpTime;
            }
        }
        else if (flight.flightEnable)    // 飞行模式下以一定的速度或下落
        {
            moveSpeed.y = flight.isFlightPressed ? flight.flightForce : flight.flightGravity;
        }
        else
        {
            // 如果在空中基于重力下落
            if (!isGrounded)
            {
                // While falling freely, gravity builds speed frame by frame. Unlike the jump
                // formula above, this does not use jumpTime.
                moveSpeed.y += gravity * Time.deltaTime;
            }
            else if (injureTime > 2.5f)
            {
                // 受伤中
                moveSpeed.y = hurtBackVec.y + gravity * jumpTime;
            }
            else
            {
                moveSpeed.y = 0;
            }
        }

        // vx处理
        if (slideStopTime != 0)
        {
            if (spline != null)
            {
                // 滑滑梯
                tr.position = spline.getPointAtTime(splineTime - slideStopTime);
                moveSpeed = Vector3.zero;
            }
            else
            {
                // 滑滑梯往下滑
                moveSpeed.x = Mathf.Lerp(0, slideForce * speed, Mathf.Abs(slideStopTime / 2));
            }
        }
        else if (tr.parent)
        {
            // 角色跟着左右运动碰撞体的位移
            float parentDX = (tr.parent.position.x - parentPreX) * 2 * Mathf.Abs(speed) / Time.deltaTime;
            // When the parent moves the same way the hero is walking, no correction is applied.
            // Only a platform moving against the hero is compensated.
            if (Mathf.Sign(tr.parent.position.x - parentPreX) == Mathf.Sign(speed))
            {
                // 角色前进方向和碰撞体前进方向一致
                parentDX = 0;
            }
            moveSpeed.x = force * speed - parentDX;
            parentPreX = tr.parent.position.x;
        }
        else if (isBounce && Mathf.Abs(moveSpeed.x) > 0.01)
        {
            moveSpeed.x = force * speed + bounceSpeed.x;
        }
        else if (injureTime > 2.5f)
        {
            // 受伤中
            moveSpeed.x = hurtBackVec.x * -direction;
        }
        else
        {
            moveSpeed.x = force * speed;
        }

        moveSpeed.z = 0;
        if (isGrounded && !isBounce && !isJumping && moveSpeed != Vector3.zero && injureTime < 2.5f)
        {
            Vector3 tempSpeed = moveSpeed;
            // Crossing the hero's right vector with the ground normal gives the slope direction.
            // The speed is rescaled to the same magnitude along it, so walking on a slope does not
            // speed up or lift the hero off.
            Vector3 fixMoveVector = Vector3.Cross(tr.right, groundNormal).normalized;
            float vectorFactor = Mathf.Sqrt(moveSpeed.sqrMagnitude / fixMoveVector.sqrMagnitude);

            tempSpeed.x = vectorFactor * fixMoveVector.x;
            tempSpeed.y = vectorFactor * fixMoveVector.y;
            // The cross product can point backward. Flipping it keeps the x direction the player
            // chose.
            if (moveSpeed.x * tempSpeed.x < 0)
            {
                tempSpeed *= -1;
            }

            moveSpeed = tempSpeed;
        }
        #region 临时添加的月球跳升竖向上的速度都为0
        if (isWeightlessnessBounce)
        {
            moveSpeed = Vector3.zero;
        }
        #endregion
        // 如果当前角色的速度过大则直接改变刚体速度
        if (moveSpeed.y <= -20.0f)
        {
            // The rigidbody is restarted with this speed only when it is at rest and the speed is
            // within the normal walk and jump limits.
            if (mRigidbody.velocity == Vector3.zero && MoveSpeedRestrict())
            {
                mRigidbody.velocity = moveSpeed;
            }

            if (injureTime > 0)
            {
                // 受伤中，施加重力方向的力
                mRigidbody.AddForce(0, gravity, 0);
            }
            else
            {
                mRigidbody.velocity = moveSpeed;
            }
        }
        else if (pushTime > 0)
        {
            if (isGrounded)
            {
                mRigidbody.velocity = moveSpeed;
            }
            else if (isJumping)
            {
                if (front)
                {
                    moveSpeed.x = 0;
                }
                // While pushing in the air, the velocity is zeroed and the body is moved by
                // position. If the hero is blocked in front, horizontal movement is removed so it
                // does not press into the obstacle.
                mRigidbody.velocity = Vector3.zero;
                mRigidbody.MovePosition(mRigidbody.position + moveSpeed * Time.deltaTime);
            }
        }
        else if (isWeightlessnessBounce)
        {
            float passDis = Vector3.Distance(transform.position, weightlessnessEndPoit);
            // t is the share of the distance already covered. For example, with pDis 10 and 4
            // left, t is 0.6. It is capped at 1 before sampling the speed curve.
            float t = (weightlessnessDis - passDis) / weightlessnessDis;
            if (t > 1)
            {
                t = 1;
            }
            moveSpeed = WeightlessnessBounceSpeed * mWeightlessnessSpeedCurve.Evaluate(t);
            mRigidbody.velocity = moveSpeed;
        }
        else
        {
            mRigidbody.velocity = Vector3.zero;
            // 更新player的位置
            mRigidbody.MovePosition(mRigidbody.position + moveSpeed * Time.deltaTime);
            if (isGrounded && curGroundedObj)
            {
                // 解决匀速圆周运动地面刷新速度问题, 给角色添加等于木板下落速度的向下的速度
                mRigidbody.AddForce(0, 2 * gravity, 0);
            }
        }

        if (!isJumping)
        {
            isBounce = false;
            isHurtBounce = false;
            isHeadHit = false;
        }

        if (moveSpeed.y <= 0)
        {
            isEdge = false;
        }
    }

    void Update()
    {
#if UNITY_EDITOR
        if (Input.GetKeyDown(KeyCode.Space))
        {
            SetPlayerGod();
        }
#endif

        if (dontmove)
        {
            return;
        }

        if (UIManager.instance.IsPanelActive("hongbaoPanel") ||
            UIManager.instance.IsPanelActive("RoleSelectPanel") || 
            GameState.state == eGameState.dead)
        {
            // While these panels are open or the hero is dead, the body is kinematic. FixedUpdate
            // then skips movement entirely.
            mRigidbody.isKinematic = true;
            return;
        }
        else if (mRigidbody.isKinematic)
        {
            mRigidbody.isKinematic = false;
        }

        stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        isInTransition = animator.IsInTransition(0);

        if (isXiongdaDead && stateInfo.fullPathHash != deadNameHash)
        {
            animator.SetTrigger(xiongdaDeadHash);
            animator.CrossFade(deadNameHash, 0.01f);
        }

        // 无敌时间
        invincibleStopTime -= Time.deltaTime;
        // 如果在受伤动作的最后，不继续受伤
        if (invincibleStopTime <= 0 ||
            (stateInfo.fullPathHash == hurtNameHash && stateInfo.normalizedTime > 0.8f))
        {
            // Hurt handling ends either when invincibility runs out or once the hurt animation
            // passes 80 %, whichever comes first.
            isHurtOver = true;
        }

        // 受伤中的闪烁效果
        injureTime -= Time.deltaTime;
        if (injureTime > 0 && isHurtOver)
        {
            flashStopTime -= Time.deltaTime;
            // The flash timer runs from +flashFadeTime down to -flashFadeTime and the body is
            // visible while it is positive. With 0.2 this gives 0.2 s visible and 0.2 s hidden.
            if (flashStopTime < -flashFadeTime)
            {
                flashStopTime = flashFadeTime;
            }
            setSuitVisible(flashStopTime > 0);
        }
        else
        {
            setSuitVisible(true);
        }

        // Everything below, including movement input, slides, jumps and attacks, is skipped while
        // hurt, dead, or outside the running and complete states.
        if (!isHurtOver || isXiongdaDead ||
            (GameState.state != eGameState.running && GameState.state != eGameState.mission_complete))
        {
            return;
        }

        ApplyMagnet();

        //向下滑滑梯
        slideStopTime = Mathf.MoveTowards(slideStopTime, 0, Time.deltaTime);
        if (animator.GetFloat(slideTimeHash) != Mathf.Abs(slideStopTime))
        {
            animator.SetFloat(slideTimeHash, Mathf.Abs(slideStopTime));
        }

        if (slideStopTime > 0)
        {
            speed = slideInit ? 0 : 1;
            attackStopTime = 0.1f;
        }
        else if (slideStopTime < 0)
        {
            speed = slideInit ? 0 : -1;
            attackStopTime = 0.1f;
        }

        // 修改玩家朝向
        if (speed > Mathf.Epsilon)
        {
            direction = 1;
        }
        else if (speed < -Mathf.Epsilon)
        {
            direction = -1;
        }

        turnTime = flight.flightEnable ? 1 : Mathf.Clamp(turnTime, 0, 1);
        // turnTime 1 faces right (yaw 90) and turnTime 0 faces left (yaw 270). While flying, the
        // hero always faces right.
        tr.rotation = Quaternion.Euler(0, Mathf.Lerp(270, 90, turnTime), 0);
        turnTime = Mathf.Lerp(turnTime, direction == 1 ? 1 : 0, Time.deltaTime * turnSpeed);

        wantedJumpTime -= Time.deltaTime;
        jumpFadeTime -= Time.deltaTime;

        //二段跳跃
        // 跳跃
        if (jumpFadeTime > 0)
        {
            WDebug.WLog(new object[]
            {
                "jumpFadeTime > 0"
            });
            jumpFadeTime = -1;
            // The jump sound and the double-jump animation are skipped while attacking or sliding,
            // but the jump itself still happens.
            if (attackStopTime < 0)
            {
                if (!secondJump)
                {
                    GameTools.PlayEff(GetComponent<AudioSource>(), jumpSound);

                }
                else
                {
                    secondJumpTime = secondJumpLastTime;
                    animator.CrossFade(doubleJumpHash, 0.1f);
                    GameTools.PlayEff(GetComponent<AudioSource>(), secondJumpSound);
                    CastSmoke();
                }
            }
            isJumping = true;
            jumpTime = 0;
            if (attackStopTime < 0 && !secondJump)
            {
                RideOrRoleJump(isJumping);
            }
            moveSpeed.y = jumpForce;
            animator.SetBool(groundedHash, false);
        }

        //玩家二段跳状态,调整碰撞体大小
        secondJumpTime -= Time.deltaTime;
        animator.SetFloat(secondJumpTimeHash, secondJumpTime);
        if (secondJumpTime > 0)
        {
            // During the second jump the capsule shrinks toward height 2 * 1.9 and radius 1.9. It
            // grows back only when both the second-jump timer and the attack timer have run out.
            AdjustCollider(2 * attackColliderRadius, attackColliderRadius);
        }

        attackStopTime -= Time.deltaTime;
        animator.SetBool(attackHash, attackStopTime > 0);
        // 攻击状态
        if (attackStopTime > 0)
        {
            if (manAttackSound != null)
            {
                if (GetComponent<AudioSource>().clip != bearAttackSound)
                {
                    GetComponent<AudioSource>().clip = bearAttackSound;
                }
                if (!GetComponent<AudioSource>().isPlaying)
                {
                    GetComponent<AudioSource>().Play();
                }
            }
            attackEmitter.Emit();
        }
        else if (GetComponent<AudioSource>().isPlaying && GetComponent<AudioSource>().clip == bearAttackSound)
        {
            GetComponent<AudioSource>().Stop();
            GetComponent<AudioSource>().clip = null;
        }

        if (secondJumpTime < 0 && attackStopTime < 0)
        {
            AdjustCollider(normalColliderHeight, normalColliderRadius);
        }
        if (firstJump && isEdge)
        {
            // When the first jump starts at a ledge, the radius is narrowed to 1.5 so the hero can
            // pass the corner.
            playerCollider.radius = 1.5f;
        }

        //玩家前进受阻时播放推动物体的动作和音效
        pushTime -= Time.deltaTime;
        if (speed != 0 && pushTime > 0)
        {
            if (pushSound != null)
            {
                if (GetComponent<AudioSource>().clip != pushSound)
                {
                    GetComponent<AudioSource>().clip = pushSound;
                }
                if (!GetComponent<AudioSource>().isPlaying)
                {
                    GetComponent<AudioSource>().Play();
                }
            }
            animator.SetBool(pushHash, true);
        }
        if (speed == 0 || pushTime < 0)
        {
            if (GetComponent<AudioSource>().isPlaying && GetComponent<AudioSource>().clip == pushSound)
            {
                GetComponent<AudioSource>().Stop();
                GetComponent<AudioSource>().clip = null;
            }
            animator.SetBool(pushHash, false);
        }
        CurdowGodTime();

    }

    void FixedUpdate()
    {
        if (CameraControl.self != null && !CameraControl.self.IsTestGame && UIManager.instance.IsPanelActive("hongbaoPanel"))
        {
            return;
        }
        if (mRigidbody.isKinematic)
        {
            return;
        }

        if (beforeFixedUpdate != null)
        {
            beforeFixedUpdate();
        }

        updatePosition();

        if (afterFixedUpdate != null)
        {
            afterFixedUpdate();
        }
    }

    /// <summary>
    /// determines when we collide with something that we can kill
    /// 玩家跳跃时一碰撞函数
    /// </summary>
    /// <param name="other">碰撞到的物体</param>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Layer.MonsterTriggerIndex)
        {
            
            if (!isGod)
            {
                if (attackStopTime > 0)
                {
                    WDebug.WLog(new object[]
                    {
                    "attackStopTime > 0"
                    });
                    // 在走路中接触到怪物触发器，碰到了怪物
                    // 怪物死亡
                    other.transform.SendMessage("OnHit", SendMessageOptions.DontRequireReceiver);
                }
                else if (isFall)
                {
                    // 玩家头触到怪物触发器
                    other.transform.SendMessage("OnStepHit", SendMessageOptions.DontRequireReceiver);
                }
            }
            else
            {
                WDebug.WLog(new object[]
                {
                    "无敌模式导致怪物死亡"
                });
                // 怪物死亡
                other.transform.SendMessage("OnDead", SendMessageOptions.DontRequireReceiver);
            }
        }
        else if (other.gameObject.layer == Layer.MonsterAttackIndex)
        {
            if (isGod)
            {
                return;
            }
            MonsterAttackTrigger mat = other.GetComponent<MonsterAttackTrigger>();
            if (mat && mat.monsterType == ColliderType.跳跃小火球怪物)
            {
                OnHurt();
            }
            else
            {
                WDebug.WLog(new object[]
                {
                    "isHeadHit",isHeadHit
                });
                // A monster attack trigger does not hurt immediately. The delayed check below
                // decides, except for the jumping fireball, which always hurts.
                StartCoroutine(delayHeadHit());
            }
        }
    }

    /// <summary>
    /// 对怪物进行头顶伤害延迟
    /// </summary>
    IEnumerator delayHeadHit()
    {
        // The 0.1 s wait lets a stomp, an attack or invincibility that starts in the same moment
        // cancel the damage.
        yield return new WaitForSeconds(0.1f);

        if (attackStopTime > 0 || isFall || invincibleStopTime > 0 || isHeadHit)
        {
            yield break;
        }
        else
        {
            OnHurt();
        }
    }

    /// <summary>
    /// uses OnCollissionEnter/Exit to determine if the player is grounded
    /// 玩家接触器械碰撞函数(碰撞触发弹力由玩家刚体施加)
    /// </summary>
    /// <param name="col">碰撞到的物体</param>
    void OnCollisionEnter(Collision col)
    {
        OnCollisionStay(col);
    }

    void OnCollisionExit(Collision col)
    {
        if (col.gameObject == curGroundedObj)
        {
            isGrounded = false;
            gravity = tempGravity;
        }

        if (!isJumping && isIng)
        {
            isIng = false;
        }
    }

    /// <summary>
    /// 处理与地面、侧面和头顶物体的碰撞
    /// </summary>
    /// <param name="col">碰撞的物体</param>
    void OnCollisionStay(Collision col)
    {
        int layer = col.gameObject.layer;
        if (layer == Layer.coinIndex || layer == Layer.PropIndex)
        {
            return;
        }

        bool obstacle = false;
        front = false;
        bool isGroundedTmp = false;
        float playerRadius = playerCollider.radius;
        foreach (var pos in col.contacts)
        {
            if (GetComponent<Collider>().gameObject != gameObject)
            {
                continue;
            }

            // Contacts within one radius of the feet count as ground, and contacts within one
            // radius of the head top count as head. Everything else counts as a side hit.
            float footDistance = (pos.point - tr.position).magnitude;
            float headDistance = (pos.point - (tr.position + Vector3.up * currentColliderHeight)).magnitude;

            float direction = (pos.point - tr.position).normalized.x;

            if (footDistance > playerRadius && headDistance > playerRadius)
            {
                // 侧面的碰撞
                if (direction != 0 && Mathf.Sign(direction) == this.direction)
                {
                    front = true;
                }
            }
            else if (footDistance <= playerRadius)
            {
                // 脚下的碰撞
                if (!flight.flightEnable)
                {
                    isGroundedTmp = true;
                    isGrounded = true;
                    isBounceFixed = false;
                    curGroundedObj = col.gameObject;
                }
                groundNormal = pos.normal;

                CameraControl.self.OnGround(tr.position.y);
                col.transform.SendMessage("OnGrounded", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                //被撞击的障碍物是静态时将obstacle赋值true
                if ((col.rigidbody == null || col.rigidbody.isKinematic) && layer == Layer.obstacleIndex)
                {
                    obstacle = true;
                }
                else if (layer == Layer.obstacleIndex)
                {
                    front = true;
                }

                if (isJumping || flight.flightEnable)
                {
                    // A head contact counts only if its x lies within the capsule's width, so side
                    // brushes are not treated as head bumps.
                    if (pos.point.x > playerCollider.bounds.min.x && pos.point.x < playerCollider.bounds.max.x)
                    {
                        // 需要盒子自己实现OnHead，自己编码
                        Box bh = col.gameObject.GetComponent<Box>();
                        MonsterTrigger mh = col.gameObject.GetComponent<MonsterTrigger>();
                        if (bh && bh.isMoveHit)
                        {
                            moveSpeed.y = 0;
                            RideOrRoleJump(isJumping);
                            col.collider.SendMessage("OnHead", pos.point, SendMessageOptions.DontRequireReceiver);
                        }
                        else if (!isIng)
                        {
                            moveSpeed.y = 5;
                            isJumping = false;
                            RideOrRoleJump(isJumping);
                            col.collider.SendMessage("OnHead", pos.point, SendMessageOptions.DontRequireReceiver);
                            isIng = true;
                        }

                        if (mh)
                        {
                            moveSpeed.y = 0;
                            RideOrRoleJump(isJumping);
                            col.collider.SendMessage("OnHead", pos.point, SendMessageOptions.DontRequireReceiver);

                        }
                    }
                }
            }
        }

        // Each contact on the front side keeps the push state going for 0.2 s. It lapses once the
        // contact stops.
        pushTime = front && !flight.flightEnable && speed != 0 ? 0.2f : pushTime;

        // If this object was the ground but gave no foot contact this time, the hero has walked
        // off it, so normal falling gravity is restored.
        if (!isGroundedTmp && isGrounded && curGroundedObj == col.gameObject)
        {
            isGrounded = false;
            gravity = tempGravity;
        }

        if (isGrounded)
        {
            comboCount = 1;
        }

        if (isFall && isGrounded)
        {
            CastSmoke();
            GameTools.PlayEff(GetComponent<AudioSource>(), fallGroundSound);
            isFall = false;
        }

        // 接触到地面且为方块与地面的挤压
        if (isGrounded && obstacle)
        {
            // 角色直接死亡
            DirectDead();
        }
    }
    /// <summary>
    /// 检测脚下的物体
    /// </summary>
    void CheckGrounded()
    {
        Vector3 p1 = tr.position + playerCollider.center + Vector3.up * (-playerCollider.height * 0.5f + playerCollider.radius);
        Vector3 p2 = p1 + Vector3.up * (playerCollider.height - 2 * playerCollider.radius);
        RaycastHit[] hitInfos = Physics.CapsuleCastAll(p1, p2, playerCollider.radius, Vector3.down, 1.0f);

        if (hitInfos.Length > 0)
        {
            for (int i = 0; i < hitInfos.Length; i++)
            {
                if (hitInfos[i].transform != tr)
                {
                    // 只有脚下是非触发器的平台时才切回玩家层，避免与怪物的触发器碰撞后无法站起
                    if (!hitInfos[i].collider.isTrigger && hitInfos[i].transform.gameObject.layer == Layer.platformIndex)
                    {
                        gameObject.layer = Layer.playerIndex;
                    }
                    fllowMoveCollider = hitInfos[i].transform.GetComponent<MoveCollider>();
                    if (!fllowMoveCollider)
                    {
                        // A moving collider under the hero receives no message. Other objects hear
                        // OnGrounded when the hero lands on them and OnStand otherwise.
                        hitInfos[i].transform.SendMessage(isFall ? "OnGrounded" : "OnStand", SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }

        Ray ray = new Ray(tr.position + Vector3.up, Vector3.down);
        RaycastHit hitInfo;
        float height = 0;
        if (Physics.Raycast(ray, out hitInfo))
        {
            height = hitInfo.distance ;
            animator.SetFloat(heightHash, height);
        }

        // The vertical speed goes to the animator only when the hero is airborne and more than 1
        // unit above the ground.
        if (!isGrounded && height > 1)
        {
            animator.SetFloat(yVelocityHash, moveSpeed.y);
        }
    }
    /// <summary>
    /// 检测跳跃时是否碰到背景平台
    /// </summary>
    void CheckHead()
    {
        Vector3 p1 = transform.position + playerCollider.center + Vector3.up * (-playerCollider.height * 0.5f + playerCollider.radius);
        Vector3 p2 = p1 + Vector3.up * (playerCollider.height - 2 * playerCollider.radius);
        RaycastHit[] hitInfos = Physics.CapsuleCastAll(p1, p2, playerCollider.radius, Vector3.up, 1.0f);

        if (hitInfos.Length > 0)
        {
            for (int i = 0; i < hitInfos.Length; i++)
            {
                if (hitInfos[i].transform != tr)
                {
                    if (hitInfos[i].transform.gameObject.layer == Layer.platformIndex)
                    {
                    }

                    if (hitInfos[i].transform.gameObject.layer == Layer.backgroundIndex)
                    {
                        hitInfos[i].rigidbody.AddForce(mRigidbody.velocity);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 角色附着到移动物体上
    /// </summary>
    /// <param name="pt"></param>
    public void OnParent(Transform pt)
    {
        mRigidbody.Sleep();
        tr.parent = pt;
        parentPreX = pt.transform.position.x;
    }


    /// <summary>
    /// 角色被弹起
    /// </summary>
    /// <param name="_force"></param>
    public void OnBounce(float _force, Vector3 _derection, bool _fixed)
    {
        speed = 0;
        mRigidbody.Sleep();
        isBounceFixed = _fixed;

        Vector3 pos = _derection * _force;

        if (slideStopTime == 0)
        {
            GameTools.PlayEff(GetComponent<AudioSource>(), throwSound);
        }
        firstJump = false;
        secondJump = false;
        isBounce = true;
        isJumping = true;
        isWeightlessnessBounce = false;
        jumpTime = 0;
        bounceSpeed = pos;
        moveSpeed = pos;

        if (attackStopTime < 0 && !flight.flightEnable)
        {
            RideOrRoleJump(isJumping);
        }
        if (_fixed)
        {
            // Bounces with a fixed flag keep the hero moving horizontally in the bounce direction:
            // +1 or -1.
            speed = Convert.ToInt32(_derection.x / Mathf.Abs(_derection.x));
        }
    }

    /// <summary>
    /// 角色向上弹起
    /// </summary>
    /// <param name="_force"></param>
    public void OnBounce(float _force)
    {
        OnBounce(_force, Vector3.up, false);
    }

    /// <summary>
    /// 角色不通过物理向上弹起
    /// </summary>
    /// <param name="duration"></param>
    public void OnBounceNotPhysical(float duration)
    {
        speed = 0;
        // This upward move is done by tween, not physics. Sleep stops the rigidbody from fighting
        // it at the start.
        mRigidbody.Sleep();
        tr.DOMove(transform.position + new Vector3(0, 10, 0), duration, false);
    }


    /// <summary>
    /// 落地烟雾
    /// </summary>
    void CastSmoke()
    {
        fallGroundEmitter.Emit(30);
    }

    /// <summary>
    /// 开启吸金磁铁
    /// </summary>
    /// <param name="magnetTime"></param>
    /// <param name="magnetRadius"></param>
    public void MangetStart(float magnetTime = 0, float magnetRadius = 0)
    {
        isMagne = true;
        // A value of zero means use the config default. The same applies to the radius.
        this.magnetTime = magnetTime == 0 ? playerConfig.magnetLastTime : magnetTime;
        this.magnetRadius = magnetRadius == 0 ? playerConfig.magnetRadius : magnetRadius;
    }


    /// <summary>
    /// 使用吸金磁铁
    /// </summary>
    void ApplyMagnet()
    {
        if (isMagne)
        {
            magnetTime -= Time.deltaTime;
            // The last pull still runs in the frame where the time runs out.
            if (magnetTime < 0)
            {
                isMagne = false;
            }
            //检测磁铁范围内的物体并通知其被吸引
            Collider[] objs = Physics.OverlapSphere(tr.position, magnetRadius, (int)playerConfig.magnetLayer);
            if (objs.Length > 0)
            {
                for (int i = 0; i < objs.Length; i++)
                {
                    objs[i].SendMessage("OnMagnet", SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    /// <summary>
    /// 攻击
    /// </summary>
    public void ApplyAttack()
    {
        // 攻击状态就不用再攻击了
        if (attackStopTime > 0)
        {
            // Attacking again during an attack only extends the timer and does not restart the
            // animation.
            attackStopTime = attackFadeTime;
            return;
        }
        animator.CrossFade(attackHash, 0.2f);
        attackStopTime = attackFadeTime;
    }

    /// <summary>
    /// 申请丢东西
    /// </summary>
    public void ApplyThrow()
    {
        // 不在二段跳状态
        if (secondJumpTime > 0 || !isCanJumpOrThrow())
        {
            return;
        }

        if (TmpRecordMgr.Instance.playerStat.NutCount <= 0&& !DataUtil.GetBool("Endlessbullet"))
        {
            //打开子弹不足窗口
            Time.timeScale = 0;
            // Time is frozen while the video offer is shown. Both outcomes set timeScale back to
            // 1.
            VideoPlayManager.PlayVideo(VideoPosition.子弹不足, () =>
            {
                TmpRecordMgr.Instance.playerStat.NutCount = TmpRecordMgr.Instance.playerStat.NutLimit();
                UITipsShow.self.showAlertTip("Watch ads to fill up your ammunition.");
                Time.timeScale = 1;
            }, () =>
            {
                Time.timeScale = 1;
            }, false);
        }
        else
        {
            //播放丢栗子动作，栗子在动作中生成
            isInThrow = true;
            animator.SetTrigger(throwHash);
        }
    }

    /// <summary>
    /// 播放丢栗子
    /// </summary>
    public void HandleThrow()
    {
        // 减去一个栗子
        TmpRecordMgr.Instance.playerStat.NutCount--;
        TmpRecordMgr.Instance.AddCostItem(7, 1);
        PlayPanel.self.UpdateUI();
        animator.ResetTrigger(throwHash);
        //生成的栗子在角色中心点偏移点
        Vector3 pos = throwShift;
        // The spawn offset and throw speed are mirrored on x to match the facing direction.
        pos.x *= direction;
        GameObject obj = Instantiate(throwPrefab, transform.position + pos, throwPrefab.transform.rotation) as GameObject;

        if (direction < 0)
        {
            obj.transform.eulerAngles += new Vector3(0, 180, 0);
        }
        if (obj.GetComponent<Rigidbody>() != null && !obj.GetComponent<Rigidbody>().isKinematic)
        {
            Vector3 throwVelocity = throwDirection * throwForce;
            WDebug.WLog(new object[] {
                "计算前位置"+direction
            
            });
            throwVelocity.x *= direction;
            WDebug.WLog(new object[]
            {
                "计算后位置"+throwVelocity
            });
            obj.GetComponent<Rigidbody>().velocity = throwVelocity;
            GameTools.PlayEff(GetComponent<AudioSource>(), throwSound);
        }
    }

    /// <summary>
    /// 播放踩怪物特效
    /// </summary>
    public void ApplyStep()
    {
        GameObject obj = Instantiate(stepEffect, transform.position, Quaternion.identity) as GameObject;
        obj.SetActive(true);
    }

    #region 飞行相关
    /// <summary>
    /// 开始飞行
    /// </summary>
    public void FlightEnable()
    {
        //已经在飞行则不处理
        if (flight.flightEnable)
        {
            return;
        }
        flight.flightEnable = true;
        animator.SetBool(isFlight, true);
        animator.CrossFade(flightNameHash, 0.1f);
        // The skin is turned 90 degrees for flying. FlightOver turns it back by the same amount,
        // and the early returns keep the two calls paired.
        roleSkin.transform.eulerAngles += new Vector3(0, 90, 0);
        PlayPanel.self.throwButton.SetActive(false);
        RideFlight();
    }

    /// <summary>
    /// 结束飞行
    /// </summary>
    public void FlightOver()
    {
        if (!flight.flightEnable)
        {
            return;
        }
        flight.flightEnable = false;
        animator.SetBool(isFlight, false);
        roleSkin.transform.eulerAngles -= new Vector3(0, 90, 0);
        PlayPanel.self.throwButton.SetActive(true);
        PaoPao.SetActive(false);
    }

    //进入飞行时停止跳跃动画并显示飞行泡泡
    void RideFlight()
    {
        WDebug.WLog(new object[]
        {
            "RideFlight"
        });
        isJumping = false;
        RideOrRoleJump(isJumping);
        PaoPao.SetActive(true);
    }

    #endregion

    #region 血量相关
    /// <summary>
    /// 大骨头回血
    /// </summary>
    /// <param name="heal"></param>
    public void OnHeal(int heal)
    {
        AddUIHP(heal);
    }

    public void PlayHitEffect(GameObject hitParitcle)
    {
        //最好是在作用点进行定义
        if (hitParitcle != null && hitPoint != null)
        {
            Instantiate(hitParitcle, hitPoint.transform.position, Quaternion.identity);
        }
    }

    void OnExplode()
    {
        OnExplode(null);
    }
    void OnExplode(ExplodeType et)
    {
        OnExplode(null);
    }

    void OnExplode(GameObject hitParitcle)
    {
        PlayHitEffect(hitParitcle);
        // 受伤处于无敌时间不会再受伤
        if (invincibleStopTime > 0)
        {
            return;
        }
        OnHurt();
    }

    /// <summary>
    /// 受伤
    /// </summary>
    /// <param name="dir">角色被击打的方向1右伤-1左伤</param>
    /// <param name="isHalf">是否只受到一半的伤害</param>
    public void OnHurt(int dir = 0, bool isHalf = false)
    {
        WDebug.WLog(new object[]
        {
        "玩家受到伤害"
        });
        // 玩家死亡或者过关之后不再受伤
        if (isXiongdaDead || GameState.state == eGameState.mission_complete || invincibleStopTime > 0 || slideStopTime > 0 || donGetHurt)
        {
            return;
        }
        // Half damage removes one half-heart unit. Full damage removes two, which is one displayed
        // heart.
        RealHP -= isHalf ? 1 : 2;
        if (RealHP > 0)
        {
            if (dir != 0)
            {
                // The knockback points away from the hit side and mostly upward. Direction is then
                // set to -dir so the hero faces where the hit came from.
                OnBounce(20, new Vector3(0.3f * dir, 1.0f, 0).normalized, false);
                speed = 0;
                direction = -dir;
                isHurtBounce = true;
            }

            // The invincibility timer and the flashing timer start equal. While they are above
            // zero, OnHurt and OnExplode ignore further hits.
            invincibleStopTime = playerConfig.invincibleFadeTime;
            injureTime = invincibleStopTime;
            GameTools.PlayEff(GetComponent<AudioSource>(), bearHurtSound);
        }
        else
        {
            PlayerDead();
        }
        // The blood bar is refreshed only when the displayed heart count can have changed. For
        // example, a half hit taking real 6 down to 5 still shows ceil(5/2)=3, so nothing is
        // redrawn.
        if (RealHP % 2 == 0 || !isHalf)
        {
            PlayPanel.self.UpdateBlood(true);
        }
    }

    /// <summary>
    /// 不受伤直接死亡
    /// </summary>
    public void DirectDead()
    {
        // 防止同一帧的函数抢调用权
        WDebug.WLog(new object[]
        {
        "DirectDead"
        });
        if (GameState.state == eGameState.mission_complete)
        {
            return;
        }
        if (!isXiongdaDead)
        {
            setSuitVisible(true);
            PlayerDead();
            PlayPanel.self.UpdateBlood();
        }

    }




    /// <summary>
    /// 角色死亡设置角色死亡动作以及设置刚体不受重物体的影响(isKinematic为真)
    /// </summary>
    public void PlayerDead()
    {
        isXiongdaDead = true;
        roleSkin.SetActive(true);
        // The assignments inside the calls reset slide time and speed to zero as well as updating
        // the animator.
        animator.SetFloat(slideTimeHash, slideStopTime = 0);
        animator.SetFloat(speedHash, Mathf.Abs(speed = 0));
        animator.SetTrigger(xiongdaDeadHash);
        animator.CrossFade(deadNameHash, 0.01f);
        // A kinematic body with its collider off stops all physics contact after death. Update
        // then keeps the body kinematic while the state is dead.
        mRigidbody.isKinematic = true;
        mRigidbody.velocity = Vector3.zero;
        GetComponent<Collider>().enabled = false;
        GameTools.PlayEff(GetComponent<AudioSource>(), bearDeadSound);
        GameState.state = eGameState.dead;
        PlayPanel.self.UpdateBlood();
    }

    #endregion

    /// <summary>
    /// 通关角色动作
    /// </summary>
    public void GameComplete()
    {
        WDebug.WLog(new object[]
        {
            "GameComplete"
        });
        speed = 0;
        direction = 1;
        animator.SetFloat(slideTimeHash, Mathf.Abs(slideStopTime = 0));
        animator.SetTrigger(winHash);
        GameTools.PlayEff(GetComponent<AudioSource>(), winSound);
    }

    /// <summary>
    /// 角色复活
    /// </summary>
    public void Resurrect()
    {
        WDebug.WLog(new object[]
        {
            "复活角色"
        });
        WDebug.WLog(new object[]
        {
            ResurrectPoint.tr == null
        });
        if (ResurrectPoint.tr != null)
        {
            WDebug.WLog(new object[]
            {
                ResurrectPoint.tr.name
            });
            TutorialTrigger.RemoveAll();
            tr.parent = null;
            mRigidbody.isKinematic = false;
            mRigidbody.useGravity = true;
            GetComponent<Collider>().enabled = true;
            tr.position = ResurrectPoint.tr.position;
            tr.rotation = Quaternion.Euler(0, 90, 0);
            moveSpeed = Vector3.zero;
            isJumping = false;
            isGrounded = false;
            speed = 0;
            slideStopTime = 0;
            invincibleStopTime = 5;
            if (animator != null)
            {
                animator.SetFloat(slideTimeHash, slideStopTime);
                animator.SetFloat(speedHash, Mathf.Abs(speed));
                animator.SetBool(jumpHash, false);
            }
            RealHP = GetRealMaxHp();
            isXiongdaDead = false;
            dontmove = false;
            GameTools.PlayEff(GetComponent<AudioSource>(), resurrectSound);
            GameState.state = eGameState.init;
            CameraControl.self.adjustments.z = -30;
            ResurrectPoint.current.ResetObject();
            if (PlayerPrefs.GetInt("IsFreeRelive") == 1)
            {
                TmpRecordMgr.Instance.ReliveCount++;
            }
            animator.SetFloat(speedHash, 0.01f);
            // Resurrection goes straight to the running state and runs the same start-of-play
            // setup as OnInitOver.
            OnInitOver();
        }
    }

    public void OnInitOver()
    {
        GameState.state = eGameState.running;
        if (gameStartOverEvent != null)
        {
            gameStartOverEvent();
            // The event is cleared after it fires, so its handlers run once per subscription.
            gameStartOverEvent = null;
        }
        UIManager.instance.ShowPanel("game_running", 0, true);
        PlayPanel.self.initBtnEnable();
        InitBoss();
        CameraControl.self.adjustments.z = CameraControl.self.CamDistance;

    }
    /// <summary>
    /// 实现复活的时候判断是否需要boss
    /// </summary>
    void InitBoss()
    {
        GameObject bossObj = GameObject.Find("Boss");
        if (bossObj != null)
        {
            bossObj.SetActive(true);
        }
    }


    /// <summary>
    /// 调整碰撞器的长宽
    /// </summary>
    /// <param name="targetHeight">长</param>
    /// <param name="targetRadius">宽</param>
    void AdjustCollider(float targetHeight, float targetRadius)
    {
        currentColliderHeight = Mathf.MoveTowards(currentColliderHeight, targetHeight, 20 * Time.deltaTime);
        // Height changes at 20 units per second and radius at 10 units per second, so the capsule
        // resizes smoothly over several frames.
        currentColliderRadius = Mathf.MoveTowards(currentColliderRadius, targetRadius, 10 * Time.deltaTime);

        if (playerCollider.radius == currentColliderRadius &&
            playerCollider.height == currentColliderHeight)
        {
            return;
        }

        playerCollider.radius = currentColliderRadius;
        playerCollider.height = currentColliderHeight;
        Vector3 center = playerCollider.center;
        // Keeping the centre at half the height keeps the bottom of the capsule at the transform
        // origin while the size changes.
        center.y = currentColliderHeight / 2;
        playerCollider.center = center;
    }

    #region 真实血量和界面显示血量的转换
    /// <summary>
    /// 真实血量
    /// </summary>
    public int RealHP
    {
        get
        {
            return curHp;
        }
        set
        {
            // The value is clamped to between 0 and GetRealMaxHp(). That call can itself use up
            // the saved OldHp in TmpRecordMgr.
            curHp = Mathf.Clamp(value, 0, GetRealMaxHp());
        }
    }

    /// <summary>
    /// 界面显示血量
    /// </summary>
    public int UIHP
    {
        get
        {
            // This rounds up, so a half heart still shows as a whole one. A real value of 5 shows
            // as 3 hearts, and 1 shows as 1.
            return Mathf.CeilToInt(curHp / 2.0f);
        }
    }

    public int GetUIHP()
    {
        return Mathf.CeilToInt(curHp / 2.0f);
    }

    public void AddUIHP(int val)
    {
        // The value passed in is in whole hearts, so it is doubled into half-heart units before
        // clamping. For example, healing 1 from real 3 gives 5.
        curHp = Mathf.Clamp(curHp + 2 * val, 0, GetRealMaxHp());
    }
    #endregion

    #region 设置游戏声音大小
    void OnEnable()
    {
        GameRecordUtil.EffectEvent += OnEffectChange;
        GetComponent<AudioSource>().volume = GameRecordUtil.EffectVolumn;
    }

    void OnEffectChange(float volume)
    {
        GetComponent<AudioSource>().volume = volume;
    }

    void OnDisable()
    {
        GameRecordUtil.EffectEvent -= OnEffectChange;
    }
    #endregion

    /// <summary>
    /// 设置引导时的玩家位置
    /// </summary>
    public void SetGuidePos()
    {
        transform.position = new Vector3(transform.position.x, 19.9f, transform.position.z);
        isJumping = false;
        isGrounded = true;
        isWeightlessnessBounce = false;
    }

    public Vector3 MoveSpeed
    {
        get
        {
            return moveSpeed;
        }
        set
        {
            moveSpeed = value;
        }
    }

    public void OnWeightlessnessBounce(Vector3 pForce,AnimationCurve pCurve ,Vector3 desPoint,float pDis)
    {
        if (isWeightlessnessBounce)
        {
            WDebug.WLog(new System.Object[] {"player is onbounce already" });
            return;
        }

        if (pForce.x > 0)
        {
            direction = 1;
        }
        else
        {
            direction = -1;
        }

        firstJump = false;
        secondJump = false;
        isBounce = false;
        isJumping = false;
        isWeightlessnessBounce = true;
        jumpTime = 0;
        WeightlessnessBounceSpeed = pForce;
        mWeightlessnessSpeedCurve = pCurve;
        weightlessnessEndPoit = desPoint;
        weightlessnessDis = pDis;

        gravity = 0;

        if (attackStopTime < 0 && !flight.flightEnable)
        {
            WDebug.WLog(new System.Object[] { "新加的状态失重受力量 设置人物跳跃动画" });
            RideOrRoleJump(true);
        }
    }

    public void OnCloseWeightlessnessBounce()
    {
        if (!isWeightlessnessBounce)
        {
            return;
        }

        WDebug.WLog(new object[] { "OnCloseWeightlessnessBounce" });
        gravity = -170;
        isWeightlessnessBounce = false;
        
        if (attackStopTime < 0 && !flight.flightEnable)
        {
            RideOrRoleJump(false);
        }
    }


    public bool MoveSpeedRestrict()
    {
        if (Mathf.Abs(moveSpeed.x) <= force&& Mathf.Abs(moveSpeed.y) <= jumpForce)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 检测玩家边缘
    /// </summary>
    public void CheckEdge()
    {
        if (!isGrounded)
        {
            return;
        }
        
        isEdge = false;
        // 1. 如果左侧有Box（为castOnly），则继续检测其头顶, 如果左侧没有Box并且右侧未检测到则设置为边缘
        Vector3 chkPt = tr.position + new Vector3(-normalColliderRadius, normalColliderHeight + 1, 0);
        Ray ray1 = new Ray(chkPt, Vector3.up);
        RaycastHit hitInfo;
        float hitDis = 0;
        if (Physics.Raycast(ray1, out hitInfo, Mathf.Infinity, ~Layer.player))
        {
            Box checkBox = hitInfo.collider.gameObject.GetComponent<Box>();
            if (checkBox != null && checkBox.type == BoxType.headOnlyStone)
            {
                hitDis = hitInfo.distance ;
            }
        }

        if (hitDis != 0)
        {
            chkPt = tr.position + new Vector3(-normalColliderRadius + edgeDelta, normalColliderHeight + 2, 0);
            ray1 = new Ray(chkPt, Vector3.up);
            if (Physics.Raycast(ray1, out hitInfo, hitDis, ~Layer.player))
            {

            }
            else
            {
                chkPt = tr.position + new Vector3(normalColliderRadius + 1, normalColliderHeight + 2, 0);
                ray1 = new Ray(chkPt, Vector3.up);
                if (!Physics.Raycast(ray1, out hitInfo, hitDis, ~Layer.player))
                {
                    isEdge = true;
                    return;
                }
            }
        }


        // 2. 再对右侧做同样的检测
        hitDis = 0;
        chkPt = tr.position + new Vector3(normalColliderRadius, normalColliderHeight + 1, 0);
        ray1 = new Ray(chkPt, Vector3.up);
        if (Physics.Raycast(ray1, out hitInfo, Mathf.Infinity, ~Layer.player))
        {
            Box checkBox = hitInfo.collider.gameObject.GetComponent<Box>();
            if (checkBox != null && checkBox.type == BoxType.headOnlyStone)
            {
                hitDis = hitInfo.distance;
            }
        }
        if (hitDis != 0)
        {
            chkPt = tr.position + new Vector3(normalColliderRadius - edgeDelta, normalColliderHeight + 2, 0);
            ray1 = new Ray(chkPt, Vector3.up);
            if (Physics.Raycast(ray1, out hitInfo, hitDis, ~Layer.player))
            {

            }
            else
            {
                chkPt = tr.position + new Vector3(-normalColliderRadius - 1, normalColliderHeight + 2, 0);
                ray1 = new Ray(chkPt, Vector3.up);
                if (!Physics.Raycast(ray1, out hitInfo, hitDis, ~Layer.player))
                {
                    isEdge = true;
                    return;
                }
            }
        }
    }

    void RideOrRoleJump(bool isJump)
    {
        animator.SetBool(jumpHash, isJump);
    }

    public void SetPlayerWinLoop()
    {
        animator.SetFloat(winLoopHash, 1f);
    }

    #region 设置玩家变大
    /// <summary>
    /// 设置玩家变大
    /// </summary>
    /// <param name="playerGodTime">无敌的持续时间</param>
    public void SetPlayerGod(float playerGodTime = 0)
    {
        // Zero keeps the current duration. When the timer runs out, CurdowGodTime restores the
        // duration recorded in Awake.
        godDurtion = playerGodTime == 0 ? godDurtion : playerGodTime;
        transform.DOScale(1.5f,scaleTime);
        isGod = true;
    }

    /// <summary>
    /// 恢复大小刷新变大时间
    /// </summary>
    void ResetPlayerGod()
    {
        transform.DOScale(1f, scaleTime);
        isGod = false;
    }

    /// <summary>
    /// 游戏期间自动减少无敌时间 
    /// </summary>
    void CurdowGodTime()
    {
        if (isGod)
        {
            godDurtion -= Time.deltaTime;
            if (godDurtion <= 0)
            {
                ResetPlayerGod();
                godDurtion = recordGodDurition;
            }
        }
    }
    #endregion


    /// <summary>
    /// 在运动中的玩家受到粒子碰撞时的响应事件
    /// </summary>
    /// <param name="other">碰撞到的东西</param>
    void OnParticleCollision(GameObject other)
    {
        WDebug.WLog(new object[]
        {
        "粒子检测"+other.name
        });

        if (other.layer == Layer.BarrierIndex && !isGod)
        {
            OnHurt();
        }
    }
}
