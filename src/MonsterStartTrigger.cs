/*
 * One-shot trigger: the first player-layer collider to enter makes the 蓝胖子怪物 controller call
 * DoorOpenOrClose(false), while other types only set the flag.
 */
using UnityEngine;

public class MonsterStartTrigger : MonoBehaviour
{
	bool isTriggered;

	[Header("触发的怪物类型")]
	public ColliderType startMonsterType;

	[Header("挂载触发怪物的脚本物体")]
	public GameObject startMonsterObj;

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == Layer.playerIndex)
		{
			if (isTriggered) return;
			isTriggered = true;
			switch (startMonsterType)
			{
				case ColliderType.蓝胖子怪物:
					startMonsterObj.GetComponent<MonsterLanPangControl>().DoorOpenOrClose(false);
					break;
			}
		}
	}


}
