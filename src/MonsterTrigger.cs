/*
 * Forwards hit messages from this collider to its monster script. OnStepHit and OnDead switch on
 * monsterType: the old Monster gets its own calls, and newer controllers on NewMonsterObj get
 * their hurt method with true for a step hit and false for death. The shooting monster is the
 * exception and uses ShootDead instead, while types with no case are ignored.
 */
using UnityEngine;

public class MonsterTrigger : MonoBehaviour
{

	[Header("旧版本普通怪物")]
	public Monster monster;

	[Header("当前碰撞体类型")]
	public ColliderType monsterType;

	[Header("挂载对应怪物AI脚本控件")]
	public GameObject NewMonsterObj;

	private void OnStepHit()
	{
		WDebug.WLog("OnStepHit");
		switch (monsterType)
		{
			case ColliderType.旧版普通怪:
				monster.OnStepHit(true);
				break;
			case ColliderType.串串怪物:
				NewMonsterObj.GetComponent<MonsterChuanChuan>().monsterHurt(true);
				break;
			case ColliderType.飞行怪物:
				NewMonsterObj.GetComponent<MonsterFlyControl>().FlyMonsterHurt(true);
				break;
			case ColliderType.蓝胖子怪物:
				NewMonsterObj.GetComponent<MonsterLanPangControl>().PangZiHurt(true);
				break;
			case ColliderType.射击怪物:
				NewMonsterObj.GetComponent<MonsterShootControl>().ShootHurt(true);
				break;
		}
	}

	private void OnHit()
	{
		WDebug.WLog("OnHit");
		// Goes to the monster field whatever monsterType is, so that field must be set for OnHit,
		// OnHeadHit and OnThrowHit.
		monster.OnHit();
	}

	private void OnHeadHit()
	{
		WDebug.WLog("OnHeadHit");
		monster.OnHeadHit();
	}

	private void OnThrowHit()
	{
		WDebug.WLog("OnThrowHit");
		monster.OnThrowHit();
	}

	private void OnDead()
	{
		switch (monsterType)
		{
			case ColliderType.旧版普通怪:
				monster.OnDead(true);
				break;
			case ColliderType.串串怪物:
				NewMonsterObj.GetComponent<MonsterChuanChuan>().monsterHurt(false);
				break;
			case ColliderType.飞行怪物:
				NewMonsterObj.GetComponent<MonsterFlyControl>().FlyMonsterHurt(false);
				break;
			case ColliderType.蓝胖子怪物:
				NewMonsterObj.GetComponent<MonsterLanPangControl>().PangZiHurt(false);
				break;
			case ColliderType.射击怪物:
				NewMonsterObj.GetComponent<MonsterShootControl>().ShootDead();
				break;
		}
	}

}
