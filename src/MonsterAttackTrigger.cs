using UnityEngine;


/// <summary>
/// 怪物的攻击碰撞体
/// </summary>
public class MonsterAttackTrigger : MonoBehaviour {

    /// <summary>
    /// 怪物AI脚本
    /// </summary>
    public Monster monster;

    /// <summary>
    /// 碰撞体类型
    /// </summary>
    [Header("攻击怪物类型")]
    public ColliderType monsterType;
}
