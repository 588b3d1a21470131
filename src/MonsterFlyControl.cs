/*
 * Drives a flying monster that acts only after isFly is set and while alive: each frame it counts
 * down an attack timer and, until it expires, keeps a band of distance from the player using
 * DOTween moves. When the timer expires, a coroutine plays the attack animation, waits
 * castMonsterTime, then spawns the child prefab and throws it with childMonsterFirstV. Hits lower
 * MonsterHP; at zero the death animation and effect play and the object is hidden after
 * destoryMonsterTime.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

/// <summary>
/// 怪物-吐口水丸子蛛
/// </summary>
public class MonsterFlyControl : MonsterBase {

	/// <summary>
	/// 飞行怪物动画控制器
	/// </summary>
	[Header(@"飞行怪物动画控制器")]
	public Animator flyMonsterAni;

	/// <summary>
	/// 动作间隔数组
	/// </summary>
	[Header(@"移动间隔(数值越大移动速度越慢，追击/远离)")]
	public float[] moveDuration; //0追击，1撤离

	/// <summary>
	/// 旋转间隔
	/// </summary>
	[Header(@"旋转间隔(数值越大旋转速度越慢)")]
	public float rotateDuration;

	/// <summary>
	/// 攻击间隔
	/// </summary>
	[Header(@"攻击间隔")]
	public float attackDuration;

	/// <summary>
	/// 记录攻击时间
	/// </summary>
	private float recordAttackTime;

	/// <summary>
	/// 小怪初始速度
	/// </summary>
	[Header(@"生成小怪的抛掷方向")]
	public Vector3 childMonsterFirstV; 

	/// <summary>
	/// 离玩家的最小距离
	/// </summary>
	[Header(@"离玩家的最小距离(用于触发移动_远离玩家)")]
	public float minDistanceToPlayer;

	/// <summary>
	/// 离玩家的最大距离
	/// </summary>
	[Header(@"离玩家的最大距离(用于触发移动_追击玩家)")]
	public float maxDistanceToPlayer;

	/// <summary>
	/// 远离玩家的延迟时间
	/// </summary>
	[Header(@"怪物触发远离玩家的反应时间")]
	public float moveDelayTime;

	/// <summary>
	/// 怪物攻击
	/// </summary>
	[Header(@"怪物在攻击动画播放多久射出小怪(用于同步攻击动画)")]
	public float castMonsterTime;

	/// <summary>
	/// 小怪初始化时间
	/// </summary>
	[Header(@"射出怪物的初始化时间(用于同步怪物射出动画)")]
	public float childMonsterInitTime;

	/// <summary>
	/// 飞行怪死亡特效
	/// </summary>
	[Header(@"飞行怪死亡特效")]
	public GameObject deadEffect;

	/// <summary>
	/// 怪物死亡消失时间
	/// </summary>
	[Header(@"死亡几秒后隐藏怪物(同步死亡动画)")]
	public float destoryMonsterTime;

	/// <summary>
	/// 怪物攻击标记
	/// </summary>
	private bool isAttack = false;

	/// <summary>
	/// 记录上一次的方向
	/// </summary>
	private MonsterDirection oldDirection;

	/// <summary>
	/// 飞行怪物逃离玩家的移动
	/// </summary>
	private Tweener leveMoveTweener;

	/// <summary>
	/// 飞行怪物追随玩家的移动
	/// </summary>
	private Tweener fllowerMoverTweener;

	/// <summary>
	/// 是否正在逃离玩家
	/// </summary>
	private bool isNowLeving = false;

	/// <summary>
	/// 是否需要左右移动
	/// </summary>
	private bool needMoveY;

	/// <summary>
	/// 计算后的运动坐标
	/// </summary>
	private Vector3 movePosition;

	/// <summary>
	/// 飞行怪物攻击
	/// </summary>
	private int flyMonsterAtkHash = Animator.StringToHash("flyMonsterAttack");

	/// <summary>
	/// 飞行怪物飞行
	/// </summary>
	private int flyMonsterMoveHash = Animator.StringToHash("flyMonsterMove");

	/// <summary>
	/// 飞行怪物死亡
	/// </summary>
	private int flyMonsterDeadHash = Animator.StringToHash("IsDead");


	/// <summary>
	/// 怪物是否开始飞行
	/// </summary>
	public bool isFly;

	/// <summary>
	/// 小怪预制体
	/// </summary>
	[Header(@"抛出的小怪预制体")]
	public GameObject childMonster;

	/// <summary>
	/// 怪物对象池
	/// </summary>
	List<GameObject> childMonsterPool = new List<GameObject>();

	/// <summary>
	/// Keeps the inspector interval so attackDuration can be reset after each attack.
	/// </summary>
	void Start()
	{
		recordAttackTime = attackDuration;
	}
	void Update()
	{
		if (!isMonsterDead && isFly)
		{
			_Update();
		}
	}

	public override void _Update()
	{
		base._Update();

		MonsterAI();
	}

	/// <summary>
	/// 怪物AI
	/// </summary>
	void MonsterAI()
	{
		CutdownMonsterFly();
	}

	/// <summary>
	/// 倒计时怪物飞行行为
	/// </summary>
	void CutdownMonsterFly()
	{
		// The countdown pauses while isAttack is set, from the attack start until MonsterAtk
		// spawns the child.
		if (!isAttack)
		{
			attackDuration -= Time.deltaTime;
		}
		// When the timer expires the attack starts and the timer resets at once, and that frame
		// issues no flight move. E.g. interval 3 and castMonsterTime 1 give about 4 s between
		// spawns.
		if (attackDuration <= 0)
		{
			StartCoroutine(DealyMonsterAtk());

			attackDuration = recordAttackTime;
		}
		else
		{
			MonsterFly();
		}
	}

	/// <summary>
	/// 怪物飞行
	/// </summary>
	void MonsterFly()
	{
		if (PlayerControl.self != null)
		{
			// Too close: kill the chase tween and start a retreat after moveDelayTime; isNowLeving
			// blocks another retreat until that tween completes.
			if (distanceToPlayer < minDistanceToPlayer && !isNowLeving)//怪物远离玩家
			{
				WDebug.WLog("远离玩家");
				flyMonsterAni.SetBool(flyMonsterMoveHash, true);
				isNowLeving = true;
				fllowerMoverTweener.Kill();
                leveMoveTweener = transform.DOMove(GetMovePostion(), moveDuration[1]).SetDelay(moveDelayTime).OnComplete(() => {//怪物远离玩家
                    isNowLeving = false;
                });
            }
			else if (distanceToPlayer > maxDistanceToPlayer)//怪物追踪玩家
			{
				// Too far: cancel the retreat and start a chase tween, repeated each frame while
				// the distance stays above maxDistanceToPlayer.
				flyMonsterAni.SetBool(flyMonsterMoveHash, true);
				isNowLeving = false;
				WDebug.WLog("追寻玩家");
				leveMoveTweener.Kill();
				fllowerMoverTweener = transform.DOMove(GetMovePostion(), moveDuration[0]);//怪物去追玩家
			}
			else
			{
				flyMonsterAni.SetBool(flyMonsterMoveHash, false);
			}
			
			transform.DOLookAt(playerPosition, rotateDuration, AxisConstraint.Y);//飞行朝向玩家
		}
	}

	/// <summary>
	/// 怪物攻击
	/// </summary>
	void MonsterAtk()
	{
		//怪物攻击
		WDebug.WLog("怪物攻击");
		isAttack = false;
		flyMonsterAni.SetBool(flyMonsterAtkHash, false);

		// The child starts at this monster's position with the prefab's rotation, and gets
		// childMonsterInitTime if it has a Monster component.
		GameObject newObj = Instantiate(childMonster, transform.position, childMonster.transform.rotation) as GameObject;
		Monster monster = newObj.GetComponent<Monster>();
		if (monster)
		{
			monster.SetMonsterInitTime(childMonsterInitTime);
		}
		Rigidbody tempRig = newObj.GetComponent<Rigidbody>();
		if (tempRig && !tempRig.isKinematic)
		{
			// The x of the throw velocity flips whenever the facing differs from the last one
			// recorded, and the flip is kept in childMonsterFirstV for later spawns.
			if (curMonsterDirection != oldDirection)
			{
				oldDirection = curMonsterDirection;
				childMonsterFirstV.x = -childMonsterFirstV.x;
			}
			tempRig.velocity = childMonsterFirstV;
		}
	}

	/// <summary>
	/// 延迟释放怪物攻击
	/// </summary>
	/// <returns></returns>
	IEnumerator DealyMonsterAtk()
	{
		// isAttack is set before the wait so the timer stays frozen through the wind-up.
		isAttack = true;
		flyMonsterAni.SetBool(flyMonsterAtkHash, true);
		yield return new WaitForSeconds(castMonsterTime);
		MonsterAtk();
	}

	/// <summary>
	/// 怪物受伤
	/// </summary>
	public void FlyMonsterHurt(bool isNeedBounce = true)
	{
		// Ignored while isHutring is set or the monster is dead; the bounce force here is fixed at
		// 40.
		if (!isHutring && !isMonsterDead)
		{
			isHutring = true;
			if (isNeedBounce)
			{
				PlayerControl.self.OnBounce(40);
			}
			MonsterHP--;
			if (MonsterHP <= 0)
			{
				StartCoroutine(FlyMonsterDead());
			}
		}
	}

	/// <summary>
	/// 怪物死亡
	/// </summary>
	/// <returns></returns>
	IEnumerator FlyMonsterDead()
	{
		// Marking death first stops Update from running the AI during the death animation.
		isMonsterDead = true;
		flyMonsterAni.SetTrigger(flyMonsterDeadHash);
		deadEffect.SetActive(true);

		yield return new WaitForSeconds(destoryMonsterTime);
		this.gameObject.SetActive(false);

	}

	/// <summary>
	/// 计算返回最终的位置
	/// </summary>
	Vector3 GetMovePostion()
	{
		// Targets a point at distance maxDistanceToPlayer from the player on the monster's side,
		// then 10 units above the player. E.g. max 5 and the monster 3 above the player: offsetX =
		// sqrt(25 − 9) = 4. When the vertical gap exceeds max there is no real root, so the target
		// is just 10 above the player.
		float offsetX = 0;
		float differ = transform.position.y - playerPosition.y;//y轴的差距
		needMoveY = Mathf.Abs(differ) > maxDistanceToPlayer ? true : false;
		if (!needMoveY)
		{
			offsetX = Mathf.Sqrt(Mathf.Pow(maxDistanceToPlayer, 2) - Mathf.Pow(differ, 2));
			offsetX = curMonsterDirection == MonsterDirection.右边 ? offsetX : -offsetX;
			movePosition = new Vector3(playerPosition.x + offsetX, playerPosition.y + 10, 0);
		}
		else
		{
			movePosition = playerPosition + new Vector3(0, 10, 0);
		}

		return movePosition;
	}

	/// <summary>
	/// 判断怪物对象池中是否有闲置的怪物
	/// </summary>
	/// <returns>闲置的怪物索引</returns>
	int IsHaveLeisureChild()
	{
		// Returns the index of the first inactive pooled object, or -1 if all are active or the
		// pool is empty.
		for (int i=0; i<childMonsterPool.Count; i++)
		{
			if (!childMonsterPool[i].activeSelf)
			{
				return i;
			}
		}
		return -1;
	}


	void OnTriggerEnter(Collider other)
	{
	}

	void OnTriggerExit(Collider other)
	{
	}

}
