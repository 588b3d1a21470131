/*
 * Stone pillar moved by an NGUI TweenPosition. It plays a sound near the tween's from point, and
 * hurting stones enable their BoxCollider only within curDistance of that point.
 */
using UnityEngine;

public class UpDownStone : MonoBehaviour 
{
	TweenPosition tweenPosition;
	public AudioClip sound;

	bool doFall;

    BoxCollider deadCollider;

    [Header("当石柱下落到当前点时死亡碰撞框生效")]
    public float curDistance;

    [Header("是否是伤害性石头(当为勾选时下方的出发点才会生效)")]
    public bool isHurtDownStone = true;

    void Awake()
    {
        // Zero counts as unset and becomes 6.
        if (curDistance == 0)
        {
            curDistance = 6;
        }

        tweenPosition = GetComponent<TweenPosition>();
        deadCollider = GetComponent<BoxCollider>();
    }

    void Update()
	{
		// Measured in local space, to match TweenPosition.from.
		float distance = Vector3.Distance(transform.localPosition, tweenPosition.from);
		if(doFall)
		{
			if(distance < 3)
			{
				GameTools.Play(GetComponent<AudioSource>(), sound);
				doFall = false;
			}
		}
		else
		{
			if (distance >= 3)
			{
				doFall = true;
			}
		}

        if (isHurtDownStone)
        {
            // With curDistance 6, the collider is on at 4 units from from and off at 7.
            deadCollider.enabled = distance <= curDistance;
        }
	}
}
