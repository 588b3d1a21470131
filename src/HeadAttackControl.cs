/*
 * Stomp check: when a monster-layer collider enters while the player is jumping and isHeadHit is
 * false, it sets isHeadHit and calls the hurt method of the first monster component found. No
 * further stomp is handled while isHeadHit stays true.
 */
using UnityEngine;

public class HeadAttackControl:MonoBehaviour
{
	private Monster monsterTrigger;
	private MonsterFlyControl flyMonster;
	private MonsterChuanChuan chuanMonster;
	private MonsterShootControl shootMonster;
	private MonsterLanPangControl pangZiMonster;
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == Layer.monsterIndex && PlayerControl.self && PlayerControl.self.isJumping && !PlayerControl.self.isHeadHit)
		{
			WDebug.WLog ("玩家头部攻击伤害碰撞逻辑");
			PlayerControl.self.isHeadHit=true;
			monsterTrigger = other.GetComponent<Monster>();
			flyMonster = other.GetComponent<MonsterFlyControl>();
			chuanMonster = other.GetComponent<MonsterChuanChuan>();
			shootMonster = other.GetComponent<MonsterShootControl>();
			pangZiMonster = other.GetComponent<MonsterLanPangControl>();

			// Only one component is hit even if the object has several: Monster first, then
			// MonsterFlyControl, MonsterChuanChuan, MonsterShootControl and MonsterLanPangControl.
			if (monsterTrigger)
			{
				monsterTrigger.HeadHit();
			}
			else if (flyMonster)
			{
				flyMonster.FlyMonsterHurt(false);
			}
			else if (chuanMonster)
			{
				chuanMonster.monsterHurt(false);
			}
			else if (shootMonster)
			{
				shootMonster.ShootHurt(false);
			}
			else if (pangZiMonster)
			{
				pangZiMonster.PangZiHurt(false);
			}
		}
	}
}
