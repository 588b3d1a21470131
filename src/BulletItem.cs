/*
 * A straight-moving shot whose direction is fixed at spawn by which side of the player it appears
 * on. It is destroyed when destroyTime runs out or when it touches a layer in destoryLayer. A hit
 * on the monster trigger layer also sends OnExplode to every destoryLayer collider within 7 units.
 */
using UnityEngine;

public class BulletItem : MonoBehaviour
{
	public Vector3 moveSpeed;
	public LayerMask destoryLayer;// 击中销毁的图层
	public AudioClip destorySound;
	public GameObject destoryExplode;
	public GameObject hitParitcle;// 爆炸粒子
	public float destroyTime = 3;
	private int mdir = 1;

	void Awake()
	{
		// A bullet spawned exactly at the player's x goes left (-1).
		mdir = (transform.position.x > PlayerControl.self.transform.position.x) ? 1 : -1;
	}

	void Update ()
	{
		destroyTime -= Time.deltaTime;
		if (destroyTime < 0)
		{
			Destroy(gameObject);
		}
	}

	void FixedUpdate()
	{
		// moveSpeed is added per physics step, not per second, and mdir flips all three
		// components; at a 0.02 s step, (0.5,0,0) covers 25 units a second.
		transform.position += mdir * moveSpeed;
	}

	void OnTriggerEnter(Collider other)
	{
		bool isDestory = ((destoryLayer & (1 << other.gameObject.layer)) != 0);
		if (false == isDestory)
			return;
		// Destroy takes effect at the end of the frame, so the sound, the explosion and the area
		// check below still run.
		Destroy(gameObject);
		NGUITools.PlaySound(destorySound, GameRecordUtil.EffectVolumn);

		if (destoryExplode != null)
			Instantiate(destoryExplode, transform.position, Quaternion.identity);

		if (Layer.MonsterTriggerIndex != other.gameObject.layer)
			return;

		Collider[] monsters = Physics.OverlapSphere(transform.position, 7f, destoryLayer);
		if (monsters.Length > 0)
		{
			for (int i = 0; i < monsters.Length; ++i)
			{
				var monsterObj = monsters[i].gameObject;
				if(monsterObj != gameObject)
					monsterObj.SendMessage("OnExplode", hitParitcle,SendMessageOptions.DontRequireReceiver);
			}
		}

	}

}
