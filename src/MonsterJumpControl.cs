/*
 * Moves jumpObj up and down in an endless chain of waits and DOTween moves. Awake picks the first
 * leg from firstDirection: going up first waits durationInDown, going down first waits
 * durationInAir. Each leg moves jumpHight over jumpTime, paced by monsterJumpCurve, and its
 * completion starts the opposite leg's wait, so the loop has no exit condition of its own.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

/// <summary>
/// 怪物-上下浮动墙兔
/// </summary>
public class MonsterJumpControl : MonsterBase {

	/// <summary>
	/// 动画曲线
	/// </summary>
	[Header(@"动画曲线控制移动节奏")]
	public AnimationCurve monsterJumpCurve;

	/// <summary>
	/// 怪物起始的方向
	/// </summary>
	[Header(@"初始方向")]
	public FirstDirection firstDirection;

	/// <summary>
	/// 跳跃高度
	/// </summary>
	[Header(@"跳跃高度")]
	public float jumpHight;

	/// <summary>
	/// 跳跃间隔
	/// </summary>
	[Header(@"跳跃间隔")]
	public float jumpTime;

	/// <summary>
	/// 在空中停滞时间
	/// </summary>
	[Header(@"在空中的停滞时间")]
	public float durationInAir;

	/// <summary>
	/// 在下面的停滞时间
	/// </summary>
	[Header(@"在底下的停滞时间")]
	public float durationInDown;

	/// <summary>
	/// 进行跳跃的物体
	/// </summary>
	[Header(@"跳跃物体")]
	public Transform jumpObj;

	void Awake()
	{
		if (firstDirection == FirstDirection.上)
		{
			StartCoroutine(DelayMonsterJumpUp());
		}
		else
		{
			StartCoroutine(DelayMonsterJumpDown());
		}
	}

	/// <summary>
	/// 怪物上升
	/// </summary>
	void MonsterJumpUp()
	{
        // The target is the current y plus jumpHight; the down leg subtracts the same amount, so
        // the object alternates between two heights.
        jumpObj.DOMoveY(jumpObj.position.y + jumpHight, jumpTime).SetEase(monsterJumpCurve).OnComplete(() => {
            StartCoroutine(DelayMonsterJumpDown());
        });
	}

	/// <summary>
	/// 怪物下降
	/// </summary>
	void MonsterJumpDown()
	{
        jumpObj.DOMoveY(jumpObj.position.y - jumpHight, jumpTime).SetEase(monsterJumpCurve).OnComplete(() => {
            StartCoroutine(DelayMonsterJumpUp());
        });
	}

	IEnumerator DelayMonsterJumpDown()
	{
		yield return new WaitForSeconds(durationInAir);
		MonsterJumpDown();
	}

	IEnumerator DelayMonsterJumpUp()
	{
		yield return new WaitForSeconds(durationInDown);
		MonsterJumpUp();
	}

	void OnTriggerEnter(Collider other)
	{
	}

	void OnDrawGizmos()
	{
	}
	
}
