/*
 * Brings the fire boss down from 50 units above a spot, lets it attack, then lifts it away. The
 * coroutine activates and turns the boss, lowers the platform, starts the attack, throws one fire
 * ball after fireBallDelay, waits stayTime and rises back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss07Platform : MonoBehaviour
{
    private Boss07 boss07;
    private GameObject boss;
    public float upDownSpeed = 50;
    public float stayTime = 2;
    public float fireBallDelay = 1.0f;

	// Use this for initialization
	void Awake ()
    {
        boss = transform.GetChild(0).gameObject;
        // Expects the boss as the first child, with a direct child named "boss 07" that holds
        // Boss07.
        boss07 = boss.transform.FindChild("boss 07").GetComponent<Boss07>();
	}
    /// <summary>
    /// 外部调用
    /// </summary>
    /// <param name="spotTrans"></param>
    public void Appear(Transform spotTrans, int dir)
    {
        StartCoroutine(ExeAppear(spotTrans,dir));
    }

    IEnumerator ExeAppear(Transform spotTrans, int dir)
    {
        //Boss已死则不再出现
        if (boss07.att.hp <= 0)
        {
            yield break;
        }
        boss.SetActive(true);
        boss07.SetDir(dir);
        Vector3 target = spotTrans.position + Vector3.up * 50;
        transform.position = target;
        // At the default upDownSpeed of 50, each 50-unit trip takes 1 s.
        while (transform.position != spotTrans.position)
        {
            transform.position = Vector3.MoveTowards(transform.position, spotTrans.position, upDownSpeed * Time.deltaTime);
            yield return 1;
        }
        boss07.Appear(spotTrans);
        yield return new WaitForSeconds(fireBallDelay);
        boss07.ThrowFireBall();
        yield return new WaitForSeconds(stayTime);
        while (transform.position != target)
        {
            transform.position = Vector3.MoveTowards(transform.position, target, upDownSpeed * Time.deltaTime);
            yield return 1;
        }
        //只有Boss未死时向下缩才失活
        if (boss07.att.hp > 0)
        {
            boss.SetActive(false);
        }
    }
}
