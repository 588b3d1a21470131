/*
 * Trigger that slides a door between start and end. An object staying in the trigger keeps it
 * pressed by refreshing a short hold timer. While pressed, Update moves the door toward end. When
 * released, the door moves back toward start unless once is set. The move sound replays whenever
 * the door is in motion.
 */
using UnityEngine;
using DG.Tweening;

public class DoorTrigger : MonoBehaviour {
    public Transform start;
    public Transform end;
    public Transform door;
    public float moveSpeed;
    public AudioClip moveSound;
    public bool once = false;
    bool triggered;
    /// <summary>
    /// Seconds left before a press expires; each OnTriggerStay resets it to 0.1, so a press lasts
    /// about six frames at 60 fps after the last contact.
    /// </summary>
    float holdTime;

    void Awake()
    {
        door.position = start.position;
    }

    void OnTriggerEnter(Collider col)
    {
        // Rigidbodies with mass under 0.5, and the weaponTrigger object, cannot press it.
        if (col.gameObject.GetComponent<Rigidbody>() != null && col.gameObject.GetComponent<Rigidbody>().mass < 0.5f)
            return;

        if (col.gameObject.name == "weaponTrigger")
            return;

        // For once doors, entering the trigger is enough to latch the press, even before any stay
        // callback.
        if (once)
            triggered = true;
    }

    void OnTriggerStay(Collider col)
    {
        if (col.gameObject.GetComponent<Rigidbody>() != null && col.gameObject.GetComponent<Rigidbody>().mass < 0.5f)
            return;

        if (col.gameObject.name == "weaponTrigger")
            return;

        triggered = true;
        holdTime = 0.1f;
    }

    void Update()
    {
        if (triggered)
        {
            door.position = Vector3.MoveTowards(door.position, end.position, moveSpeed * Time.deltaTime);
            if(door.position != end.position && !GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().clip = moveSound;
                GetComponent<AudioSource>().volume = GameRecordUtil.EffectVolumn;
                GetComponent<AudioSource>().Play();
            }
        }
        else if (!once)
        {
            // A once door never goes back, so after release it stays wherever it stopped.
            door.position = Vector3.MoveTowards(door.position, start.position, moveSpeed * Time.deltaTime);
            if(door.position != start.position && !GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().clip = moveSound;
                GetComponent<AudioSource>().volume = GameRecordUtil.EffectVolumn;
                GetComponent<AudioSource>().Play();
            }
        }
        // The countdown runs every frame, so triggered clears 0.1 seconds after the last stay, for
        // once doors as well.
        holdTime -= Time.deltaTime;
        if (holdTime < 0)
            triggered = false;
    }

    void DoorMove()
    {
        WDebug.WLog( "门下落" );
        // Tweens only the Y coordinate to the end height over 2 seconds, whatever moveSpeed is.
        door.DOMoveY(end.position.y, 2);
    }
}
