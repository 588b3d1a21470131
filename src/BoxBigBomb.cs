/*
 * A bomb that starts counting down when an object named "Player" enters its trigger and shows the
 * whole seconds left on ChangeNum. At zero it spawns explodeEffect and deactivates itself.
 * isExplode is public so CheckBoxBigBomb can act during the short blast window.
 */
using UnityEngine;
using System.Collections;

public class BoxBigBomb : MonoBehaviour
{
    [Header("控制爆炸范围")]
    public Collider explosionRadius;
    [Header("倒计时变化数字")]
    public AnimateTexture ChangeNum;
    [Header("爆炸特效")]
    public GameObject explodeEffect;
    [HideInInspector]
    public bool isExplode = false;
    [Header("爆炸倒计时")]
    public float delayTime;

    bool isCutdown = false;//倒计时
    bool isTriggered = false;//是否触发爆炸
    void Start()
    {
    }

    void Update()
    {
        if (isCutdown)
        {
            CutdownExplode();
        }
        else if (isExplode)
        {
            // isExplode stays true until the coroutine clears it about 0.01 seconds later; this is
            // the window CheckBoxBigBomb reads.
            StartCoroutine(OnExplode());

        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (!isTriggered)
        {
            if (other.gameObject.name.Equals("Player"))
            {
                WDebug.WLog("触发爆炸");
                TriggerExplode();
            }
        }
    }
    //触发爆炸
    private void TriggerExplode()
    {
        isTriggered = true;
        isCutdown = true;
    }
    private void CutdownExplode()
    {
        delayTime -= Time.deltaTime;
        if (delayTime > 0)
        {
            // The cast truncates: a delayTime of 2.7 shows tile 2, and any value under 1 shows
            // tile 0.
            ChangeNum.updateTiling((int)delayTime);
        }
        else if (delayTime <= 0)
        {
            ChangeNum.gameObject.SetActive(false);
            isCutdown = false;
            isExplode = true;
        }
    }
    //生成爆炸特效
    IEnumerator OnExplode()
    {
        yield return new WaitForSeconds(0.01f);
        isExplode = false;
        Instantiate(explodeEffect, transform.position, transform.rotation);
        gameObject.SetActive(false);
    }
}
