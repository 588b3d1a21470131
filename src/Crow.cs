/*
 * Animates a crow that idles until the player arrives and comes back after the player leaves.
 * Update samples which fly clip is playing. It restarts a random idle clip, reveals the body once
 * nothing plays and the player is gone, or hides the body after the flyin clip ends with the
 * player still near. CrowIn and CrowOut call FlyIn and FlyOut. FlyOut schedules the return after
 * waittime, and the return goes ahead only if no FlyIn came in between.
 */
using UnityEngine;
using System.Collections;

public class Crow : MonoBehaviour
{
    public float waittime = 3f;
    private string flyout = "idle_fly_in_01";
    private string flyin = "tap_react_01";
    private string idleLook = "idle_look_01";
    private string idleRuffle = "idle_ruffle_01";
    private Animation animation;
    private bool isInTrigger = false;
    public GameObject body;
    public AudioClip inSound;
    public AudioClip outSound;
    private bool isFlyin;
    private bool isFlyout;
    private bool returnPending;
    void Awake()
    {
        animation = gameObject.GetComponent<Animation>();
    }

    void Update()
    {
        isFlyin = animation.IsPlaying(flyin);
        isFlyout = animation.IsPlaying(flyout);

        if (!body.activeSelf && !isFlyin && !isFlyout && !isInTrigger)
        {
            playAnimition();
            body.SetActive(true);
        }
        else if (!isFlyin && !isFlyout && !animation.isPlaying && !isInTrigger)
        {
            playAnimition();
        }
        else if (!isFlyin && body.activeSelf && !animation.isPlaying && isInTrigger)
        {
            body.SetActive(false);
        }
    }

    public void FlyIn()
    {
        if (!isFlyin && !isFlyout && body.activeSelf)
        {
            GameTools.PlayEff(GetComponent<AudioSource>(), inSound);
            animation.Play(flyin);
        }

        returnPending = false;

        isInTrigger = true;
    }

    public void FlyOut()
    {
        // returnPending is cleared by a later FlyIn, cancelling the pending return.
        returnPending = true;
        StartCoroutine(waitForTime());
    }

    IEnumerator waitForTime()
    {
        yield return new WaitForSeconds(waittime);
        if ((!body.activeSelf || !animation.isPlaying && isFlyin) && returnPending)
        {
            body.SetActive(true);
            GameTools.PlayEff(GetComponent<AudioSource>(), outSound);
            animation.Play(flyout);
            isInTrigger = false;
        }
    }

    void playAnimition()
    {
        // Integer Range(1, 10) returns 1 to 9, so idleLook plays on 1..4 (4 in 9) and idleRuffle
        // on 5..9 (5 in 9).
        int rand = UnityEngine.Random.Range(1, 10);
        if (rand < 5)
        {
            animation.Play(idleLook);
        }
        else
        {
            animation.Play(idleRuffle);
        }
    } 
}
