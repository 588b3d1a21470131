/*
 * Stone that, once activated, waits delayTime, then moves from start to end at speed and plays its
 * fall sound once when it arrives. It adds its own AudioSource in Awake. InitReset hooks
 * ResetState into a respawn point so the stone returns to start.
 */
using UnityEngine;
using System.Collections;

public class FallenStone : MonoBehaviour 
{
    public Transform start;
    public Transform end;
    public float speed;
    public AudioClip fallSound;
    bool isActive;
    bool soundPlayed;
    public float delayTime;

    void Awake()
    {
        gameObject.AddComponent<AudioSource>();
        GetComponent<AudioSource>().playOnAwake = false;
        ResetState();
    }

    public void Active()
    {
        // Only an inactive stone schedules the delay, and isActive turns true only when the delay
        // ends.
        if (!isActive)
		{
            StartCoroutine(delay());
		}
    }

    IEnumerator delay()
    {
        yield return new WaitForSeconds(delayTime);
        isActive = true;
        soundPlayed = false;
    }

    void Update()
    {
        if (!isActive)
            return;
        transform.position = Vector3.MoveTowards(transform.position, end.position, speed * Time.deltaTime);
        // Exact equality works here because MoveTowards lands precisely on the target.
        if(!soundPlayed && transform.position == end.position)
        {
            GameTools.PlayEff(GetComponent<AudioSource>(), fallSound);
            soundPlayed = true;
        }
    }

    void InitReset(ResurrectPoint rp)
    {
    	rp.resetAction += ResetState;
    }

    public void ResetState()
    {
        // A pending delay would otherwise start the reset stone falling.
        StopAllCoroutines();
        transform.position = start.position;
        isActive = false;
    }
}
