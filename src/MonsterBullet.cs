/*
 * Moves a bullet by a fixed offset each physics step in the direction set by SetMdir and destroys
 * it when its lifetime runs out. Touching the player outside invincibility hurts the player, then
 * plays a sound and spawns an optional explosion; colliders on a layer in destoryLayer destroy it
 * the same way.
 */
using UnityEngine;

public class MonsterBullet : MonoBehaviour {

    //移动速度
    public Vector3 moveSpeed;
    //销毁层级
    public LayerMask destoryLayer;
    /// <summary>
    /// 销毁音效
    /// </summary>
    public AudioClip destorySound;
    /// <summary>
    /// 销毁后的特效！
    /// </summary>
    public GameObject destoryExplode;

    public GameObject hitParitcle;
    /// <summary>
    /// 销毁时间
    /// </summary>
    public float destroyTime=3;
    int mdir = 1;

    void Awake()
    {
    }

    /// <summary>
    /// Zero arguments keep the inspector values; for example, SetMdir(-1) flips travel and keeps
    /// the speed and lifetime.
    /// </summary>
    public void SetMdir(int dir, float moveSpeed = 0, float newDestroyTime = 0)
    {
        destroyTime = newDestroyTime == 0 ? destroyTime : newDestroyTime;
        mdir = dir;
        if (moveSpeed != 0)
        {
            this.moveSpeed.x = moveSpeed;
        }
    }

	// Update is called once per frame
	void Update () {
        destroyTime -= Time.deltaTime;
        if (destroyTime < 0)
        {
            GameObject.Destroy(gameObject);
        }
	
	}

    void FixedUpdate()
    {
        // moveSpeed is a distance per physics step, not per second.
        transform.position += moveSpeed * mdir;
    }

    void OnTriggerEnter(Collider other)
    {
        bool hit = other.gameObject == PlayerControl.self.gameObject && PlayerControl.self.invincibleStopTime < 0;
        if (hit)
        {
            PlayerControl.self.PlayHitEffect(hitParitcle);
            PlayerControl.self.OnHurt(mdir, false);

            Destroy(gameObject);
            NGUITools.PlaySound(destorySound, GameRecordUtil.EffectVolumn);
            if (destoryExplode != null)
            {
                Instantiate(destoryExplode, transform.position,Quaternion.identity);
            }
        }
        else
        {
            // Shifts a 1 to the other object's layer bit and ANDs it with the mask.
            bool hitCollider = ((1 << other.gameObject.layer) & destoryLayer.value) != 0;
            if (hitCollider)
            {
                Destroy(gameObject);
                NGUITools.PlaySound(destorySound, GameRecordUtil.EffectVolumn);
                if (destoryExplode != null)
                {
                    Instantiate(destoryExplode, transform.position,Quaternion.identity);
                }
            }
        }
    }
}
