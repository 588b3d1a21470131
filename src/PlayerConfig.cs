/*
 * Inspector-set values for the hero's items: magnet settings, combo sounds and an invincibility
 * fade time, with no logic of its own.
 */
using UnityEngine;

public class PlayerConfig : MonoBehaviour
{
	// 道具相关配置
	public float magnetLastTime;	   // 磁铁道具持续时间
	public float magnetRadius;		   // 磁铁半径
	public LayerMask magnetLayer;		   // 磁铁方位作用图层

	public AudioClip[] comboSounds;	   // 连连看音效	

	public float invincibleFadeTime = 5f;
}
