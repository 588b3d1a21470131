using UnityEngine;
using System.Collections;
using DG.Tweening;

/// <summary>
/// Companion that follows the player, turns to face the player's side and fires at enemies found in
/// a sphere around it.
/// </summary>
public class HelperControl : MonoBehaviour {

    /// <summary>
    /// 助战角色动画控制器
    /// </summary>
    [Header("助战角色动画控制器")]
    public Animator helperAnimator;

    /// <summary>
    /// 助战角色移动动画控制变量
    /// </summary>
    private int helperMoveHash = Animator.StringToHash("HelperSpeed");


    /// <summary>
    /// 助战角色攻击动画控制变量
    /// </summary>
    private int helperAttackHash = Animator.StringToHash("HelperAttack");

    /// <summary>
    /// 助战角色死亡动画控制变量
    /// </summary>
    private int helperDeadHash = Animator.StringToHash("HelperDead");

    /// <summary>
    /// 助战角色单例
    /// </summary>
    private static HelperControl instance;
    public static HelperControl Instance { get { return instance; }set { instance = value; } }
    /// <summary>
    /// 移动速度
    /// </summary>
    [Header("移动速度")]
    public float moveSpeed;
    /// <summary>
    /// 初始化时间 用于同步入场动作
    /// </summary>
    [Header("初始化时间(用于同步入场动作)")]
    public float initTime;

    /// <summary>
    /// 助战角色移动方向
    /// </summary>
    private int moveDirction;
    /// <summary>
    /// 助战角色是否可以移动
    /// </summary>
    private bool isMove;


    /// <summary>
    /// 助战角色移动距离玩家多少米时跟随玩家
    /// </summary>
    [Header("距离玩家多少米时跟随玩家")]
    public float moveDistance;
    /// <summary>
    /// 记录上一次的转身方向
    /// </summary>
    private int recordHelpDirction;
    /// <summary>
    /// 助战角色攻击间隔
    /// </summary>
    [Header("助战角色攻击间隔")]
    public float attackInterval;

    /// <summary>
    /// 是否在攻击
    /// </summary>
    private bool isAttacking;
    // Set while AnimatorHelper plays, so each cycle starts one attack.
    private bool isAttackPlaying;
    /// <summary>
    /// 记录助战角色上次的攻击时间
    /// </summary>
    private float recordAttackInterval;

    /// <summary>
    /// 返回攻击检测列表
    /// </summary>
    private Collider[] checkEnemyList;
    /// <summary>
    /// 检测区域内有敌人
    /// </summary>
    [Header("检测敌人半径")]
    public float checkEnemyRadius;

    /// <summary>
    /// 敌人检测层级
    /// </summary>
    [Header("检测敌人的层级")]
    public LayerMask checkLayerMask;



    /// <summary>
    /// 攻击物体预制体
    /// </summary>
    [Header("助战角色攻击物体预制体")]
    public GameObject attackPrefab;
    /// <summary>
    /// 攻击预制体的生成位置
    /// </summary>
    [Header("攻击预制体初始生成位置(用于同步攻击动作)")]
    public Vector3 attackFirstPos;
    /// <summary>
    /// 攻击预制体发射的速度
    /// </summary>
    [Header("攻击预制体发射速度")]
    public Vector3 attackSpeed;
    /// <summary>
    /// 是否需要攻击
    /// </summary>
    private bool isNeedAttack;

    //是否在180度转身
    bool isRorateDown=true;
	// Use this for initialization
	void Start () {
        // Registers the singleton here in Start, so HelperOnAttack calls from animation events
        // before Start would find no instance.
        InitHelper();
    }
	
	// Update is called once per frame
	void Update () {
      
	}

    /// <summary>
    /// 助战角色的逻辑
    /// </summary>
    void FixedUpdate()
    {
        //如果离玩家较远则飞向玩家
        if (IsMove())
        {
            // IsMove also refreshes moveDirction every step, so turning and firing below use the
            // player's current side even when not moving.
            FllowerPlayer();
        }
        else
        {
            helperAnimator.SetFloat(helperMoveHash,0);
        }

        //如果可以跟随玩家了
        if (isMove)
        {
            HelperTurn();
            HelperAttack();
            CheckEnemy();
        }
    }


    /// <summary>
    /// 初始化助战角色
    /// </summary>
    void InitHelper()
    {
        instance = this;
        moveDirction = 1;
        recordHelpDirction = moveDirction;
        //记录攻击间隔
        recordAttackInterval = attackInterval;
        // isMove stays false for initTime seconds, which keeps the companion idle during its
        // entrance.
        StartCoroutine(InitMove());
    }


    /// <summary>
    /// 助战角色跟随玩家移动
    /// </summary>
	void FllowerPlayer()
    {
        WDebug.WLog("助战角色跟随玩家");
        //播放动画
        helperAnimator.SetFloat(helperMoveHash, 1);
        //前进
        transform.Translate(Vector3.right * moveSpeed * moveDirction, Space.World);
    }

    /// <summary>
    /// 初始化助战角色的移动
    /// </summary>
    IEnumerator InitMove()
    {
        yield return new WaitForSeconds(initTime);
        isMove = true;
        WDebug.WLog("助战角色死亡动画控制参数_"+ helperDeadHash);
    }
    /// <summary>
    /// 助战角色是否能跟随玩家移动
    /// </summary>
    /// <returns></returns>
    bool IsMove()
    {
        var playerPosition = PlayerControl.self.roleSkin.transform.position;
        //求出玩家和助战角色之间的距离
        var distance =Vector3.Distance(playerPosition, transform.position);
        // Only x decides the side; a player exactly level in x counts as left (-1).
        moveDirction = playerPosition.x > transform.position.x ? 1:-1;


        //超出了跟随距离，需要跟随玩家
        return isMove && distance > moveDistance;
    }


    /// <summary>
    /// 助战角色转弯
    /// </summary>
    void HelperTurn()
    {
        // isRorateDown gates new turns until the one-second tween finishes, so a direction flip
        // mid-turn is picked up only after it completes.
        if (isRorateDown)
        {


            //如果方向发生转换
            if (recordHelpDirction != moveDirction)
            {
                WDebug.WLog("助战角色转弯",recordHelpDirction,moveDirction);
                isRorateDown = false;
                recordHelpDirction = moveDirction;
                //旋转
                transform.DORotate(new Vector3(0, transform.rotation.eulerAngles.y + moveDirction*180, 0), 1).OnComplete(() =>
                {
                    isRorateDown = true;
                });
            }
        }
    }


    //攻击
    void HelperAttack()
    {
        AttackCutdown();
        // Fires only when the cooldown has elapsed and an enemy is in range; otherwise isAttacking
        // stays true and the shot waits for the next enemy.
        if (isAttacking&&isNeedAttack&&!isAttackPlaying)
        {
            // One coroutine per cycle; it clears isAttacking a second later.
            isAttackPlaying = true;
            StartCoroutine(AnimatorHelper());
        }
    }


    /// <summary>
    /// 播放助战角色的动画
    /// </summary>
    /// <returns></returns>
    IEnumerator AnimatorHelper()
    {
        helperAnimator.SetBool(helperAttackHash, true);
        yield return new WaitForSeconds(1);
        helperAnimator.SetBool(helperAttackHash, false);
        isAttacking = false;
        isAttackPlaying = false;
    }


    /// <summary>
    /// 助战角色攻击方法，动画中触发
    /// </summary>
    public void HelperOnAttack()
    {
        // Only the sign of the inspector x is used; the offset is mirrored onto the player's side,
        // e.g. 0.5 becomes -0.5 when facing left.
        attackFirstPos.x = Mathf.Abs(attackFirstPos.x) * moveDirction;
        GameObject go = Instantiate(attackPrefab, transform.position + attackFirstPos, transform.rotation) as GameObject;
        Rigidbody rb = go.GetComponent<Rigidbody>();

        // Kinematic or body-less projectiles keep whatever motion their own scripts give them.
        if (rb && !rb.isKinematic)
        {
            attackSpeed.x = Mathf.Abs(attackSpeed.x) * moveDirction;
            rb.velocity = attackSpeed;
        }
    }


    /// <summary>
    /// 攻击倒计时
    /// </summary>
    void AttackCutdown()
    {
        if (!isAttacking)
        {
            // The countdown pauses while an attack is pending, and the full interval is restored
            // once it reaches zero.
            attackInterval -= Time.deltaTime;
            if (attackInterval <= 0)
            {
                isAttacking = true;
                attackInterval = recordAttackInterval;
            }
        }
    }


    /// <summary>
    /// 检测附近敌人
    /// </summary>
    void CheckEnemy()
    {        
        // Any collider on the mask inside the radius counts, whatever its state.
        checkEnemyList = Physics.OverlapSphere(transform.position, checkEnemyRadius, checkLayerMask);
        if (checkEnemyList.Length > 0)
        {
            if (!isNeedAttack)
            {
                isNeedAttack = true;
            }
        }
        else
        {
            if (isNeedAttack)
            {
                isNeedAttack = false;
            }
        }
    }
        
        


        /// <summary>
        /// 助战角色飞往玩家
        /// </summary>
        void HelperJump()
    {
        
    }

}
