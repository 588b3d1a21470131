/*
 * On any collider entering, plays the effect at the saved effect volume, hides itself so it counts
 * once, and adds one to the secret-room stat.
 */
using UnityEngine;
using ZPStudio;

public class SecretRoom : MonoBehaviour {

    public AudioClip effect;

    void OnTriggerEnter() {
        NGUITools.PlaySound(effect, GameRecordUtil.EffectVolumn);
        gameObject.SetActive(false);
        TSingleton<TmpRecordMgr>.Instance.playerStat.SecretRoom++;
    }
}
