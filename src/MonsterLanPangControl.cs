/*
 * Runs a boss that moves sideways between two doors. Awake stores the instance in the static Self,
 * records the left door's height and hides the moving model. Closing the doors then shows the
 * model and fires its init animation, and InitOver enables movement along x by moveSpeed times
 * monsterDirction. MonsterTurn reverses direction and stuns the boss. Hits lower MonsterHP, and at
 * zero the death coroutine reopens the doors, after which the whole object is destroyed.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

/// <summary>
/// 怪物-蓝胖子
/// </summary>
public class MonsterLanPangControl : MonsterBase {

	/// <summary>
	/// Holds the most recently awakened instance; each _Awake overwrites it.
	/// </summary>
	private static MonsterLanPangControl self;

    /// <summary>
    /// 蓝胖子动画控制器
    /// </summary>
	[Header(@"蓝胖子动画控制器")]
	public Animator lanPangZiAnimator;

	/// <summary>
	/// 移动速度
	/// </summary>
	[Header(@"移动速度")]
	public float moveSpeed;

    /// <summary>
    /// 怪物移动方向
    /// </summary>
    [Header(@"怪物移动方向(代码自适应)")]
    public int monsterDirction;

    /// <summary>
    /// 怪物旋转速度
    /// </summary>
    [Header(@"怪物旋转速度")]
    public float roateSpeed;

    /// <summary>
    /// 眩晕时间
    /// </summary>
    [Header(@"怪物眩晕时间")]
    public float stunTime;

    /// <summary>
    /// 是否完成初始化
    /// </summary>
    private bool isInitOver = false;

	/// <summary>
	/// 是否处于眩晕状态
	/// </summary>
	private bool isStun = false;

    /// <summary>
    /// 移动的怪物模型
    /// </summary>
    [Header(@"移动的怪物模型")]
    public Transform moveMonster;

    /// <summary>
    /// 移动状态特效
    /// </summary>
    [Header(@"移动特效")]
    public GameObject moveEffect;

    /// <summary>
    /// 设置怪物转弯边界父类
    /// </summary>
    [Header(@"设置怪物转弯边界父类(调节其子类设置边界)")]
    public GameObject SetMonsterTurnParent;
    
    /// <summary>
    /// 移动怪物胶囊体碰撞器
    /// </summary>
    private CapsuleCollider moverMonsterCollider;

    /// <summary>
    /// 左边的门
    /// </summary>
    [Header(@"左边的门")]
    public GameObject door_Left;

    /// <summary>
    /// 右边的门
    /// </summary>
    [Header(@"右边的门")]
    public GameObject door_Right;

    /// <summary>
    /// 门移动的起始位置
    /// </summary>
    private float doorMoveStartPosition;

    /// <summary>
    /// 蓝胖子对玩家造成伤害的碰撞器
    /// </summary>
    [Header(@"对玩家造成伤害的碰撞框")]
    public CapsuleCollider attackCollider;

    /// <summary>
    /// 胖子怪死亡动画
    /// </summary>
    private int lanPangZiDeadHash = Animator.StringToHash("lanPangZiDead");

    /// <summary>
    /// 胖子怪眩晕动画
    /// </summary>
    private int lanPangZiStunHash = Animator.StringToHash("lanPangZiStun");

    /// <summary>
    /// 胖子怪受伤动画
    /// </summary>
    private int lanPangZiHurtHash = Animator.StringToHash("lanPangZiHurt");

    /// <summary>
    /// 胖子怪初始化动画
    /// </summary>
    private int lanPangZiInitHash = Animator.StringToHash("lanPangZiInit");

    public static MonsterLanPangControl Self
	{
		get
		{
			return self;
		}
		set
		{
			self = value;
		}
	}
	// Use this for initialization
	void Awake()
	{
		_Awake();
	}
	
	// Update is called once per frame
	void Update()
	{
		// Movement needs all three flags: InitOver sets isInitOver, MonsterTurn sets isStun for
		// the stun sequence, and PangZiDead sets isMonsterDead.
		if (isInitOver && !isStun && !isMonsterDead)
		{
			_Update();
		}
	}

	public override void _Awake()
	{
		base._Awake();
		self = this;

        //事先记录门的Y轴高度，用于关门运动的终点值
        doorMoveStartPosition = door_Left.transform.localPosition.y;
        // The model stays hidden until StartLanPangZiInit shows it after the doors close.
        moveMonster.gameObject.SetActive(false);
	}

	public override void _Update()
	{
		base._Update();
		MonsterMove();
	}

	/// <summary>
	/// 怪物移动
	/// </summary>
	void MonsterMove()
	{
		// monsterDirction acts as a sign: MonsterTurn negates it and picks the facing by whether
		// it equals 1; at 0 the model stays still.
		moveMonster.Translate(new Vector3(1, 0, 0) * Time.deltaTime * moveSpeed * monsterDirction);
    }

	/// <summary>
	/// 初始化完成
	/// </summary>
	public void InitOver()
	{
		isInitOver = true;
		moveEffect.SetActive(true);
	}

    /// <summary>
    /// 转弯触发
    /// </summary>
    public void MonsterTurn()
    {
        // Turning disables the damage collider and freezes movement; MonsterStun restores both
        // after roateSpeed plus stunTime seconds. The hop goes 10 units toward the new direction
        // and 10 up; e.g. at x 0 turning to +1 the target x is 10. The facing yaw is 150 for
        // direction 1 and 240 otherwise.
        attackCollider.enabled = false;
        isStun = true;
        monsterDirction = -monsterDirction;
        moveMonster.DOMove(new Vector3(moveMonster.position.x + monsterDirction * 10, moveMonster.position.y + 10, 0), roateSpeed);

        //旋转怪物方向
        moveMonster.GetChild(0).DORotate(new Vector3(0, monsterDirction == 1 ? 150 : 240, 0), roateSpeed);
        StartCoroutine(MonsterStun());
    }

    /// <summary>
    /// 怪物眩晕
    /// </summary>
    /// <returns>眩晕动作</returns>
    IEnumerator MonsterStun()
    {
        // The stun animation starts only after the roateSpeed-second hop and turn finish, then
        // lasts stunTime.
        moveEffect.SetActive(false);
        yield return new WaitForSeconds(roateSpeed);
        lanPangZiAnimator.SetBool(lanPangZiStunHash, true);
        yield return new WaitForSeconds(stunTime);
        lanPangZiAnimator.SetBool(lanPangZiStunHash, false);
        isStun = false;
        moveEffect.SetActive(true);
        attackCollider.enabled = true;
    }

    /// <summary>
    /// 怪物受伤
    /// </summary>
    public void PangZiHurt(bool isNeedBounce = true)
    {
        StartCoroutine(PangZiHurtAni(isNeedBounce));
    }

    /// <summary>
    /// 怪物受伤动作动画
    /// </summary>
    /// <param name="isNeedBounce"></param>
    /// <returns></returns>
    IEnumerator PangZiHurtAni(bool isNeedBounce)
    {
        // Ignored while isHutring is set. Death runs in its own coroutine, so the hurt flag is
        // still cleared 0.5 s later.
        if (!isHutring)
        {
            PlayMonsterMusic(MonsterMusicType.受伤);
            lanPangZiAnimator.SetBool(lanPangZiHurtHash, true);
            isHutring = true;
            if (isNeedBounce)
            {
                PlayerControl.self.OnBounce(40);
            }
            MonsterHP--;
            if (MonsterHP <= 0)
            {
                StartCoroutine(PangZiDead());
            }
            yield return new WaitForSeconds(0.5f);
            lanPangZiAnimator.SetBool(lanPangZiHurtHash, false);
        }
    }

    /// <summary>
    /// 怪物死亡
    /// </summary>
    /// <returns></returns>
    IEnumerator PangZiDead()
    {
        // After 3 s of death animation the doors open and the model hides; the open tween's
        // completion destroys the whole object.
        isMonsterDead = true;
        lanPangZiAnimator.SetTrigger(lanPangZiDeadHash);
        yield return new WaitForSeconds(3);
        DoorOpenOrClose();
        moveMonster.gameObject.SetActive(false);
    }

    /// <summary>
    /// 开始蓝色胖子怪的运行
    /// </summary>
    public void StartLanPangZiInit()
    {
        moveMonster.gameObject.SetActive(true);
        lanPangZiAnimator.SetTrigger(lanPangZiInitHash);
    }

    /// <summary>
    /// 开门与否
    /// </summary>
    /// <param name="isOpen">是否打开</param>
    public void DoorOpenOrClose(bool isOpen = true)
    {
        // Closing tweens both doors to local y 0 over 2 s and then starts the boss. Opening
        // returns them to the recorded height and then destroys this GameObject.
        if (!isOpen)//关门
        {
            door_Right.transform.DOLocalMoveY(0, 2);
            door_Left.transform.DOLocalMoveY(0, 2).OnComplete(()=> {
                StartLanPangZiInit();
            });
        }
        else
        {
            door_Right.transform.DOLocalMoveY(doorMoveStartPosition, 2);
            door_Left.transform.DOLocalMoveY(doorMoveStartPosition, 2).OnComplete(() =>
            {
                Destroy(this.gameObject);
            });
        }
    }

    /// <summary>
    /// 检查是否碰到转弯门
    /// </summary>
    void CheckTurnCollider()
    {
        // Collects colliders within the collider radius plus 1 of the model and reverses direction
        // once for each one on the turn-trigger layer, so an even count leaves the direction
        // unchanged.
        Collider[] cols = Physics.OverlapSphere(moveMonster.position, moverMonsterCollider.radius + 1);
        int lenth = cols.Length;

        if (lenth > 0)
        {
            for (int i = 0; i < lenth; i++)
            {
                WDebug.WLog("碰撞体名称", cols[i].gameObject.name);
                if (cols[i].gameObject.layer == Layer.TurnTriggerIndex)
                {
                    monsterDirction = -monsterDirction;
                }
            }
        }
    }
}
