/*
 * Platform that, the first time it is grounded on, waits delay seconds and plays its animation. It
 * then plays a sound through the parent's AudioSource, spawns fxPrefab and hides itself.
 * ResetState, hooked to a respawn point, shows it again and re-arms it.
 */
using UnityEngine;
using System.Collections;

public class FloatStone : MonoBehaviour
{
    public GameObject fxPrefab;
    public float delay;
    public AudioClip sound;
    bool isTrigger;

    void OnGrounded()
    {
        if (isTrigger)
            return;
        isTrigger = true;
        StartCoroutine( OnPlay() );
    }

    IEnumerator OnPlay()
    {
        yield return new WaitForSeconds( delay );
        GetComponent<Animation>().Play();
        // Waits one frame so isPlaying reflects the animation that was just started.
        yield return 1;
        while (GetComponent<Animation>().isPlaying)
        {
            yield return 1;
        }
        // The parent object must have an AudioSource.
        GameTools.PlayEff(transform.parent.gameObject.GetComponent<AudioSource>(), sound);
        Instantiate( fxPrefab, transform.position, Quaternion.identity );
         
        gameObject.SetActive(false);
    }

    void InitReset(ResurrectPoint rp)
    {
    	rp.resetAction += ResetState;
    }

    void ResetState()
    {
        // A running OnPlay would otherwise hide the reset stone.
        StopAllCoroutines();
        gameObject.SetActive(true);
        isTrigger = false;
    }
}
