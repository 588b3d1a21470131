/*
 * Marks a point for a flying monster: when an object named Player enters, a start point sets isFly
 * and deactivates itself, while an end point clears isFly and, if set, hides the monster.
 */
using UnityEngine;

public class MonsterFlyStartTrigger : MonoBehaviour {

	[Header(@"控制的飞行怪物")]
	public MonsterFlyControl monsterFly;

	public enum FlyPosition
	{
		开始点,
		结束点
	}

	[Header(@"是开始点还是结束点")]
	public FlyPosition isStartOrEnd;

	[Header(@"是否在结束点时销毁怪物")]
	public bool isNeedDestroyMonster;

	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.name.Equals("Player"))
		{
			WDebug.WLog("MonsterFlyStartTrigger");
			if (isStartOrEnd == FlyPosition.开始点)
			{
				monsterFly.isFly = true;
				this.gameObject.SetActive(false);
			}
			else
			{
				monsterFly.isFly = false;
				if (isNeedDestroyMonster)
				{
					monsterFly.gameObject.SetActive(false);
				}
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
	}
}
