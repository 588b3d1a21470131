using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// 怪物-串串BOSS
/// </summary>
public class MonsterChuanChuan : MonsterBase {

    /// <summary>
    /// 玩家跳转至怪物头上时的弹力高度
    /// </summary>
    [Header(@"玩家跳跃至怪物头顶反弹的力")]
    public float monsterBounceFouce = 25;

    /// <summary>
    /// 怪物转弯触发器父类
    /// </summary>
    [Header(@"怪物转弯触发器父类")]
    public GameObject moveIndexParents;

    /// <summary>
    /// 装单个串的父类
    /// </summary>
    [Header(@"存放单个串的父类")]
    public Transform chuanParents;

    /// <summary>
    /// 保存单个串
    /// </summary>
    [Header(@"单个串子类")]
    public Transform monsterItem;

    /// <summary>
    /// 怪物头顶碰撞体
    /// </summary>
    [Header(@"怪物头顶受伤碰撞体")]
    public CapsuleCollider monsterHurtTrigger;

    /// <summary>
    /// 怪物对玩家造成伤害的碰撞体
    /// </summary>
    [Header(@"怪物周身对玩家造成伤害的碰撞体")]
    public CapsuleCollider monsterAttackTrigger;

    /// <summary>
    /// 设置怪物转弯边界父类
    /// </summary>
    [Header(@"设置怪物转弯边界父类(调节其子类设置边界)")]
    public GameObject SetMonsterTurnParent;

    /// <summary>
    /// 怪物移动速度
    /// </summary>
    [Header(@"怪物移动速度")]
    public float moveSpeed;

    /// <summary>
    /// 移动方向
    /// </summary>
    [Header(@"移动方向")]
    public float monsterDirction;

    /// <summary>
    /// 怪物恢复时间
    /// </summary>
    [Header(@"怪物恢复时间")]
    public float monsterRecoverTime = 2;

    /// <summary>
    /// 特效播放多少秒后怪物消失
    /// </summary>
    [Header(@"特效播放多少秒后怪物消失(同于同步死亡动画与特效)")]
    public float destoryTime;

    /// <summary>
    /// 怪物模型高度
    /// </summary>
    private float childMonsterHigh = 3.5f;

    /// <summary>
    /// 怪物是否需要在一段时间后恢复
    /// </summary>
    private bool isMonsterRecover = false;

    // The inspector's recover time, restored after each regrowth.
    private float recordRecoverTime;

    /// <summary>
    /// 怪物死亡动画
    /// </summary>
    private int chuanDeadHash = Animator.StringToHash("isChuanDead");

    /// <summary>
    /// 怪物恢复动画
    /// </summary>
    private int chuanRecoverHash = Animator.StringToHash("isChuanRecove");

    private void Awake()
    {
        _Awake();
    }
    private void Update()
    {
        _Update();
    }

    public override void _Awake()
    {
        base._Awake();
        recordRecoverTime = monsterRecoverTime;
        InitMonster();
    }

    public override void _Update()
    {
        base._Update();
        ChildUpdate();
    }

    /// <summary>
    /// 子类的Update
    /// </summary>
    void ChildUpdate()
    {
        monsterWalk();
        CheckMonsterRecover();
    }

    /// <summary>
    /// 初始化怪物
    /// </summary>
    void InitMonster()
    {
        // Falls back to a child named "ChuanParents" only when nothing was assigned in the
        // inspector; the segment list depends on this transform existing.
        if (chuanParents == null)
        {
            chuanParents = this.transform.FindChild("ChuanParents");
        }
        // One segment is spawned per point of MonsterHP, so the stack height starts equal to the
        // health.
        AddChuanMonster(MonsterHP);
        UpdateMonsterTrigger();
    }

    /// <summary>
    /// 添加串串怪
    /// </summary>
    /// <param name="addCount"></param>
    void AddChuanMonster(int addCount)
    {
        for (int i = 0; i < addCount; i++)
        {
            // Segment i sits at height i * childMonsterHigh; with 3 segments they land at y = 0,
            // 3.5 and 7.
            Transform segment = Instantiate<Transform>(monsterItem);
            segment.name = "ChuanChuan_" + i;
            segment.SetParent(chuanParents);
            segment.localScale = Vector3.one;
            segment.localPosition = new Vector3(0, i * childMonsterHigh, 0);

            // Each segment holds its recover animation for 0.5 s times its index, so a stack of 3
            // finishes appearing bottom to top at 0, 0.5 and 1 s.
            StartCoroutine(PlayComeinAni(segment.GetComponentInChildren<Animator>(), i));
        }
    }

    /// <summary>
    /// 添加出现动画
    /// </summary>
    /// <param name="ani"></param>
    /// <param name="monsterIndex"></param>
    /// <returns></returns>
    IEnumerator PlayComeinAni(Animator ani, int monsterIndex)
    {
        ani.SetBool(chuanRecoverHash, true);
        yield return new WaitForSeconds(0.5f * monsterIndex);
        ani.SetBool(chuanRecoverHash, false);
    }

    /// <summary>
    /// 更新怪物
    /// </summary>
    void UpdateMonster()
    {
        // Renames and restacks the remaining children from index 0 so the bottom segment is always
        // child 0, which is the one DelayDestroy removes next.
        for (int i = 0; i < chuanParents.childCount; i++)
        {
            chuanParents.GetChild(i).name = "ChuanChuan_" + i;
            chuanParents.GetChild(i).localPosition = new Vector3(0, i * childMonsterHigh, 0);
        }
    }

    /// <summary>
    /// 随着行进中更新怪物触发器
    /// </summary>
    void UpdateMonsterTrigger()
    {
        // The attack trigger parent follows the stack's x and sits at childCount + 1; with 3
        // segments it sits at y = 4 and both capsules are 9 tall.
        monsterAttackTrigger.transform.parent.localPosition = new Vector3(chuanParents.transform.localPosition.x, chuanParents.childCount + 1, 0);
        monsterAttackTrigger.height = 3 * chuanParents.childCount;
        monsterHurtTrigger.height = 3 * chuanParents.childCount;
    }

    void monsterWalk()
    {
        chuanParents.Translate(Vector3.right * Time.deltaTime * moveSpeed * monsterDirction);
        moveIndexParents.transform.Translate(Vector3.right * Time.deltaTime * moveSpeed * monsterDirction);

        // Re-syncs the trigger x only when it differs from the stack's x, leaving its height
        // untouched between hits.
        if (monsterAttackTrigger.transform.parent.localPosition.x != chuanParents.transform.localPosition.x)
        {
            monsterAttackTrigger.transform.parent.localPosition = new Vector3(chuanParents.transform.localPosition.x, chuanParents.childCount + 1, 0);
        }
    }

    /// <summary>
    /// 转弯控制
    /// </summary>
    public void monsterTurn()
    {
        monsterDirction = -monsterDirction;
    }

    /// <summary>
    /// 怪物受伤
    /// </summary>
    public void monsterHurt(bool isNeedBounce = true)
    {
        // isHutring blocks a second hit until it is cleared, so only one segment can be in its
        // death animation at a time.
        if (!isHutring && !isMonsterDead)
        {
            MonsterHP--;
            isHutring = true;

            if (isNeedBounce)
            {
                PlayerControl.self.OnBounce(monsterBounceFouce);
            }
            StartCoroutine(DelayDestroy());
        }
        else
        {
            WDebug.WLog("怪物受伤倒计时中无法二次受伤");
        }
    }

    /// <summary>
    /// 延迟销毁（怪物死亡动画播放过程）
    /// </summary>
    /// <returns></returns>
    IEnumerator DelayDestroy()
    {
        // Always removes child 0, the bottom segment; the second child of that segment is switched
        // on for the length of destoryTime.
        chuanParents.GetChild(0).GetComponentInChildren<Animator>().SetBool(chuanDeadHash, true);
        chuanParents.GetChild(0).GetChild(1).gameObject.SetActive(true);
        yield return new WaitForSeconds(destoryTime);

        WDebug.WLog("删除的串串名称" + chuanParents.GetChild(0).name);

        // DestroyImmediate is used so that childCount and GetChild(0) already reflect the removal
        // when the stack is restacked below.
        DestroyImmediate(chuanParents.GetChild(0).gameObject);

        yield return new WaitForSeconds(0.1f);
        WDebug.WLog("chuanParents.childCount", chuanParents.childCount);
        // The monster counts as dead when no segments remain, rather than when MonsterHP reaches
        // zero.
        MonsterGetHurt(chuanParents.childCount <= 0);
    }

    /// <summary>
    /// 怪物受伤
    /// </summary>
    /// <param name="isMonsterDead"></param>
    void MonsterGetHurt(bool isMonsterDead)
    {
        if (isMonsterDead)
        {
            WDebug.WLog("串串怪死亡");
            // The parameter hides the field of the same name, so the field is set through this.
            this.isMonsterDead = true;
            this.gameObject.SetActive(false);
        }
        else
        {
            WDebug.WLog("串串怪受伤损失一个串");
            UpdateMonster();
            UpdateMonsterTrigger();

            // Regrowth is armed only when exactly one segment is left after a hit.
            isMonsterRecover = chuanParents.childCount == 1;
        }
    }

    /// <summary>
    /// 检查是否需要怪物恢复
    /// </summary>
    void CheckMonsterRecover()
    {
        if (isMonsterRecover)
        {
            monsterRecoverTime -= Time.deltaTime;
            // After the recover time with one segment left, two segments are added, giving a stack
            // of 3; the timer is then reset to its inspector value.
            if (monsterRecoverTime <= 0)
            {
                isMonsterRecover = false;
                RecoverMonster();
                monsterRecoverTime = recordRecoverTime;
            }
        }
    }

    /// <summary>
    /// 恢复怪物
    /// </summary>
    void RecoverMonster()
    {
        // New segments are named and placed from index 0, so UpdateMonster must run afterwards to
        // stack them above the survivor.
        AddChuanMonster(2);
        UpdateMonster();
        UpdateMonsterTrigger();
    }

}
