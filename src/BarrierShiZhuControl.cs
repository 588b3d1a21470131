/*
 * Slides MoveObj horizontally at moveSpeed units per second every frame; ShiZhuTrun flips the
 * sign, so turn triggers can bounce it back and forth.
 */
using UnityEngine;
using System.Collections.Generic;

public class BarrierShiZhuControl : MonoBehaviour
{
    [Header("移动的物体")]
    public Transform MoveObj;

    [Header("转向触发器父类(设置其子类选定移动范围)")]
    public GameObject moveIndexPatents;

    [Header("移动速度")]
    public float moveSpeed;

    [Header("火柱特效(控制ParticleScaler脚本改变火柱大小)")]
    public List<GameObject> HuoZhuObjList;
    /// <summary>
    /// Sign of the per-frame translation; only ShiZhuTrun changes it, toggling between 1 and -1.
    /// </summary>
    float monsterDirction = 1;//1 right,-1 left
    // Update is called once per frame
    void Update()
    {
        ShiZhuMove();
    }

    void ShiZhuMove()
    {
        MoveObj.Translate(Vector3.right*Time.deltaTime* moveSpeed* monsterDirction);
    }
    /// <summary>
    /// 调整石柱方向
    /// </summary>
    public void ShiZhuTrun()
    {
        monsterDirction = -monsterDirction;
    }
}
