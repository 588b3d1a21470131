/*
 * Moves a meteor straight toward the point given to SetTarget and hurts the player it touches
 * unless they are invincible. On arrival it spawns the explosion effect there and destroys itself.
 */
using UnityEngine;

/// <summary>
/// 陨石坠地以后会主动爆炸，刚生成的时候会下降造成伤害
/// </summary>
public class Boss04Meteorite : MonoBehaviour
{
    public float speed;
    public GameObject explodeFx;
    //落下的位置
    Vector3 target;

    private void OnTriggerEnter(Collider col)
    {
        if(col.gameObject==PlayerControl.self.gameObject&&PlayerControl.self.invincibleStopTime<0)
        {
            PlayerControl.self.OnHurt(0, false);
        }
    }

    void Update ()
    {
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        // Exact equality works because MoveTowards lands exactly on the target once it is within
        // one step.
        if(transform.position==target)
        {
            //播放爆炸特效
            Instantiate(explodeFx, target, Quaternion.identity);
            //毁掉该物体
            Destroy(gameObject);
        }
	}
    /// <summary>
    /// 设置陨石的目标点
    /// </summary>
    /// <param name="t"></param>
    public void SetTarget(Vector3 t)
    {
        target = t;
    }
}
