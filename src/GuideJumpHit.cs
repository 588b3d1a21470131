/*
 * The first instance whose trigger is entered by triggerObj (the player by default) becomes the
 * static self, stops monsters walking, and shows the jump button and finger hints. Only self
 * counts time. getSpeed returns 1 until walkTime has passed and 0 after, and MoveController uses
 * that value as the hero's speed. Close reverses these steps and destroys the object.
 */
using UnityEngine;

public class GuideJumpHit : MonoBehaviour {
	public static GuideJumpHit self;
	public GameObject triggerObj;
	public GameObject[] fingerObj;

	public float walkTime;
	private float totalTime;
	
	public float getSpeed()
	{
		if (totalTime < walkTime && this == GuideJumpHit.self)
		{
			return 1;
		}
		return 0;
	}

	void Update()
	{
		if (this != GuideJumpHit.self)
			return;
		totalTime += Time.deltaTime;
	}

	void OnTriggerEnter(Collider coli)
	{
		if (null == triggerObj)
		{
			triggerObj = PlayerControl.self.gameObject;
		}
		if (!GuideJumpHit.self && triggerObj == coli.gameObject)
		{
			GuideJumpHit.self = this;
			Monster.isCanWalk = false;
			PlayPanel.self.jumpButton.SetActive(true);
			for (int i = 0; i < fingerObj.Length; i++)
			{
				fingerObj[i].SetActive(true);
			}
		}
	}
	public void Close(){

		for (int i = fingerObj.Length - 1; i >= 0; i--)
		{
			fingerObj[i].SetActive(false);
		}
		GuideJumpHit.self = null;
		Monster.isCanWalk = true;
		DestroyImmediate(gameObject);
	}
}
