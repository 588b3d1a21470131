/*
 * A bag that has fallen faster than 10 units per second downward breaks on its next collision.
 * When it breaks it adds its score, hides itself, plays an effect and a sound, scatters copies of
 * one randomly chosen Prop entry and then destroys itself.
 */
using System.Collections;
using UnityEngine;
using ZPStudio;

[System.Serializable]
public class Prop
{
    public GameObject prop;
    public int count;
}

public class Bag : MonoBehaviour
{
    public GameObject fxPrefab;

    public AudioClip sound;

    public Prop[] prop;

    public Vector3 propMovement;
    public int score = 10;
    bool isTriggered = false;
    bool isFall = false;
    private void OnCollisionEnter(Collision col)
    {
        if (isFall)
        {
            OnTrigger();
        }
    }

    void Update()
    {
        // Monitoring stops once the bag is triggered or while it is kinematic, so a bag held
        // kinematic never arms.
        if (isTriggered || GetComponent<Rigidbody>().isKinematic)
            return;
        if (GetComponent<Rigidbody>().velocity.y < -10)
        {
            isFall = true;
        }
    }

    void OnTrigger()
    {
        isTriggered = true;
        // isTriggered is set before anything else so Update stops arming, and the score is
        // credited before the coroutine runs.
        TmpRecordMgr.Instance.playerStat.Score += score;
        StartCoroutine(ExeOnTrigger());
    }

    IEnumerator ExeOnTrigger()
    {
        HideBag();
        ShowEffect();
        yield return StartCoroutine(ShowProp());
        // Yielding a plain value waits one frame before the GameObject is destroyed.
        yield return 1;
        Destroy(gameObject);
    }

    void HideBag()
    {
        GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<Collider>().enabled = false;
        GetComponent<Renderer>().enabled = false;
    }

    void ShowEffect()
    {
        Instantiate(fxPrefab, transform.position, Quaternion.identity);
        NGUITools.PlaySound(sound, GameRecordUtil.EffectVolumn);
    }

    IEnumerator ShowProp()
    {
        // Spawns prop[idx].count copies, one per frame. Each lands at position + propMovement plus
        // a random XY offset of length at most 1, and any non-kinematic rigidbody gets a random
        // velocity of magnitude 30.
        if (prop == null || prop.Length == 0) yield break;
        int idx = Random.Range(0, prop.Length);
        for (int i = 0; i < prop[idx].count; i++)
        {
            yield return 1;
            Vector3 dif = Random.onUnitSphere;
            dif.z = 0;
            GameObject go = (GameObject)Instantiate(prop[idx].prop, transform.position + propMovement + dif, Quaternion.identity);
            if (go.GetComponent<Rigidbody>() && !go.GetComponent<Rigidbody>().isKinematic)
            {
                go.GetComponent<Rigidbody>().velocity = Random.onUnitSphere * 30;
            }
        }
    }
}
