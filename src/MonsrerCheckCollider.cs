/*
 * Relays trigger contacts and explosion hits from this collider to the AI script on a separate
 * object, choosing the script by the configured collider type. Entering a collider tagged turnTag
 * calls that script's turn method, and OnExplode calls its hurt method with false.
 */
using UnityEngine;


/// <summary>
/// 怪物掉头碰撞体
/// </summary>
public class MonsrerCheckCollider : MonoBehaviour {

    [Header("检测碰撞体类型")]
    public ColliderType monsterType;

     [Header("挂载检测怪物AI脚本的控件")]
    public GameObject monsterAIObj;

    
    private Collider oldCollider;


    /// <summary>
    /// 检测触碰转向碰撞体
    /// </summary>
    /// <param name="other"></param>
  void  OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "turnTag")
        {
            // Remembering the last turn collider means re-entering the same trigger does not turn
            // the object again; only a different turnTag collider does, so two turns need two
            // distinct colliders.
            if (oldCollider != other)
            {

                oldCollider = other;
                switch (monsterType)
                {
                    case ColliderType.蓝胖子怪物:
                        monsterAIObj.GetComponent<MonsterLanPangControl>().MonsterTurn();
                        break;
                    case ColliderType.串串怪物:
                        monsterAIObj.GetComponent<MonsterChuanChuan>().monsterTurn();
                        break;
                    case ColliderType.石柱障碍物:
                        monsterAIObj.GetComponent<BarrierShiZhuControl>().ShiZhuTrun();
                        break;

                }
            }
        }
    }


    /// <summary>
    /// 被爆炸杀死
    /// </summary>
    public void OnExplode()
    {
        //怪物受伤
        switch (monsterType)
        {
            // 射击怪物 reacts only here and 石柱障碍物 only to turn triggers; any collider type without a
            // case in a switch does nothing.
            case ColliderType.蓝胖子怪物:
                monsterAIObj.GetComponent<MonsterLanPangControl>().PangZiHurt(false);
                break;
            case ColliderType.串串怪物:
                monsterAIObj.GetComponent<MonsterChuanChuan>().monsterHurt(false);
                break;
            case ColliderType.射击怪物:
                monsterAIObj.GetComponent<MonsterShootControl>().ShootHurt(false);
                break;

        }
    }

}
