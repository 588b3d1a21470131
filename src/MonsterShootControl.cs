/*
 * A shooting monster built on MonsterBase. Each frame it counts down a cooldown while idle, and
 * once the player is closer than attackDistance and the cooldown is spent, a coroutine plays a
 * wind-up, spawns one bullet and then clears the attack state. Hits through ShootHurt take one HP
 * and can bounce the player. When the base allows hurt interrupts, a hit also cancels the running
 * attack coroutine. At zero HP the death sequence disables the collider and hides the object after
 * deadDelayTime, while isNowAttack is the flag shared by the update loop, the attack coroutine and
 * the interrupt check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

// 射击怪物
public class MonsterShootControl : MonsterBase
{

	[Header("射击怪动画控制器")]
	public Animator shootMonsterAni;

	[Header("怪物的攻击距离(距离玩家多远触发攻击)")]
	public float attackDistance;

	[Header("怪物攻击间隔")]
	public float attackDuration;

	[Header("发射子弹预制体")]
	public GameObject bulletItem;

	[Header("空中胀气停滞时间")]
	public float bulletShootTime;

	[Header("子弹初始生成位置(调整子弹与枪口的位置)")]
	public Vector3 bulletInitPos;

	[Header("子弹射击速度")]
	public float bulletSpeed;

	[Header("子弹消失时间(多少秒后消失)")]
	public float bulletDestroyTime;

	[Header("是否需要跟随玩家")]
	public bool isNeedFollow;

	/// <summary>
	/// Holds the Inspector value of attackDuration, used to refill the countdown each time an
	/// attack starts or is interrupted.
	/// </summary>
	float recordAttackDuration;
	/// <summary>
	/// Set to 1 or -1 only when isNeedFollow is on; otherwise it stays 0, which zeroes the bullet's
	/// x offset and is what SetMdir receives.
	/// </summary>
	int monsterDirection;

	bool isNowAttack;

	bool isHurtBeBreak;

	int monsterReadyAtkHash = Animator.StringToHash("isShootReadyAttack");
	int monsterNowAtkHash = Animator.StringToHash("isShootNowAttack");
	int monsterHurtHash = Animator.StringToHash("isShootHurt");
	int monsterDeadHash = Animator.StringToHash("isShootDead");

	void Awake()
	{
		_Awake();
	}

	void Update()
	{
		if (isMonsterDead) return;
		_Update();
	}

	public override void _Awake()
	{
		base._Awake();
		recordAttackDuration = attackDuration;
	}

	public override void _Update()
	{
		base._Update();
		if (!isNowAttack)
		{
			attackDuration -= Time.deltaTime;
		}
		if (CheckMonsterAttack())
		{
			if (attackDuration <= 0)
			{
				// 进入攻击阶段
				if (!isNowAttack)
				{
					WDebug.WLog("检测当前可以进行攻击动作");
					attackDuration = recordAttackDuration;
					// Started by name so the StopCoroutine(string) calls in CheckMonsterHurtBreak
					// and ShootDead can cancel it.
					StartCoroutine("DelayMonsterAttack");
				}
			}
		}
	}

	void MonsterAttack()
	{
		WDebug.WLog("开始攻击动作");
		shootMonsterAni.SetBool(monsterReadyAtkHash, false);
		shootMonsterAni.SetBool(monsterNowAtkHash, true);
		Vector3 tempBulletPos = bulletInitPos;
		tempBulletPos.x *= monsterDirection;
		GameObject bullet = Instantiate(bulletItem, transform.position + tempBulletPos, bulletItem.transform.rotation) as GameObject;
		bullet.GetComponent<MonsterBullet>().SetMdir(monsterDirection, bulletSpeed, bulletDestroyTime);
	}

	IEnumerator DelayMonsterAttack()
	{
		isHurtBeBreak = false;
		isNowAttack = true;
		shootMonsterAni.SetBool(monsterReadyAtkHash, true);
		WDebug.WLog("开始准备攻击动作_" + bulletShootTime);
		// The wind-up lasts bulletShootTime plus a fixed 1.3 s, so 0.7 gives 2 s before the bullet
		// spawns.
		yield return new WaitForSeconds(bulletShootTime + 1.3f);
		MonsterAttack();
		yield return new WaitForSeconds(0.5f);
		WDebug.WLog("重置攻击动作");
		shootMonsterAni.SetBool(monsterNowAtkHash, false);
		isNowAttack = false;
	}

	public void ShootHurt(bool isNeedBounce = true)
	{
		if (isHutring) return;
		if (isMonsterDead) return;
		StartCoroutine(ShootHurtAni(isNeedBounce));
	}

	public void ShootDead()
	{
		// 判定该怪物死亡
		// A dead monster fires no pending shot.
		StopCoroutine("DelayMonsterAttack");
		StartCoroutine(ShootDeadAni());
	}

	IEnumerator ShootHurtAni(bool isNeedBounce)
	{
		MonsterHP--;
		if (isNeedBounce) { PlayerControl.self.OnBounce(40f); }
		isHutring = true;
		// 判定是否需要中断
		CheckMonsterHurtBreak();
		// A lethal hit cancels any pending shot in ShootDead, with or without the interrupt.
		if (MonsterHP <= 0) { ShootDead(); }
		yield return new WaitForSeconds(0.5f);
		shootMonsterAni.SetBool(monsterHurtHash, false);
	}

	IEnumerator ShootDeadAni()
	{
		PlayMonsterMusic(MonsterMusicType.死亡);
		isMonsterDead = true;
		gameObject.GetComponent<CapsuleCollider>().enabled = false;
		shootMonsterAni.SetBool(monsterDeadHash, true);
		yield return new WaitForSeconds(deadDelayTime);
		gameObject.SetActive(false);
	}

	bool CheckMonsterAttack()
	{
		if (PlayerControl.self == null) { return false; }
		// 是否需要跟随玩家
		if (isNeedFollow)
		{
			monsterDirection = curMonsterDirection == MonsterDirection.右边 ? -1 : 1;
			transform.DORotate(new Vector3(0, monsterDirection * 90, 0), 1.5f);
		}
		if (distanceToPlayer < attackDistance)
		{
			return true;
		}
		return false;
	}

	void CheckMonsterHurtBreak()
	{
		// Interrupts only when the base enables it and an attack is running; the countdown is
		// refilled to full, so the next shot waits a whole cooldown.
		if (isNeedHurtBreak && isNowAttack)
		{
			WDebug.WLog("受伤打断攻击");
			shootMonsterAni.SetBool(monsterHurtHash, true);
			isHurtBeBreak = true;
			isNowAttack = false;
			attackDuration = recordAttackDuration;
			shootMonsterAni.SetBool(monsterReadyAtkHash, false);
			shootMonsterAni.SetBool(monsterNowAtkHash, false);
			StopCoroutine("DelayMonsterAttack");
		}
	}
}
