/*
 * Moves two door objects from start's height to end's height when the player enters the trigger,
 * and back again after OpenDoor. Awake places both doors at start's height, the trigger callbacks
 * latch triggered and raise the boss flag, and Update moves the doors along y at moveSpeed,
 * looping the move sound while they travel. The code expects an AudioSource on this object.
 */
using UnityEngine;
using ZPStudio;

public class BossDoorTrigger : MonoBehaviour
{
    public Transform start;//初始点
    public Transform end;//终点

    public Transform door;//box
    public Transform door1;//box1

    public float moveSpeed;
    public AudioClip moveSound; //移动声音

    bool triggered = false;//是否触发
    bool isEnd = false;//是否移动到达终点
    public bool isOpenDoor = false;//是否开门
    float holdTime=0;

    void Awake()
    {
        door.position = new Vector3(door.position.x, start.position.y, door.position.z);
        door1.position = new Vector3(door1.position.x, start.position.y, door1.position.z);
        isEnd = false;
        isOpenDoor = false;
    }

    void OnTriggerEnter(Collider col)
    {
        // Only objects on the player or player-flash layer count.
        if (col.gameObject.layer != Layer.playerIndex && col.gameObject.layer != Layer.PlayerFlashIndex)
            return;
        triggered = true;
        TmpRecordMgr.Instance.isBoos = true;//显示boos
    }
    void OnTriggerStay(Collider col)
    {
        if (col.gameObject.layer != Layer.playerIndex && col.gameObject.layer != Layer.PlayerFlashIndex)
            return;
        // Stay repeats Enter's work on every physics step while the player remains inside.
        triggered = true;
        holdTime = 0.1f;
        TmpRecordMgr.Instance.isBoos = true;//显示boos
    }

    void Update()
    {
        if (triggered && !isEnd)
        {
            // Only y changes. MoveTowards returns the target exactly once it is within one step,
            // so the equality checks below do end the move.
            door.position = Vector3.MoveTowards(door.position, new Vector3(door.position.x, end.position.y, door.position.z), moveSpeed * Time.deltaTime);
            door1.position = Vector3.MoveTowards(door1.position, new Vector3(door1.position.x, end.position.y, door1.position.z), moveSpeed * Time.deltaTime);
            // The sound plays only while both doors are still short of end; once either door
            // reaches it, isEnd is set.
            if (door.position.y != end.position.y && door1.position.y != end.position.y)
            {
                if (!GetComponent<AudioSource>().isPlaying)
                {
                    GetComponent<AudioSource>().clip = moveSound;
                    GetComponent<AudioSource>().volume = GameRecordUtil.EffectVolumn;
                    GetComponent<AudioSource>().Play();
                }
            }
            else
                isEnd = true;
        }
        else if (isEnd && isOpenDoor)
        {
            // triggered stays set, but isEnd keeps the first branch from running again, so this
            // branch runs every frame after OpenDoor. Once the doors are back at start,
            // MoveTowards leaves them in place.
            door.position = Vector3.MoveTowards(door.position, new Vector3(door.position.x, start.position.y, door.position.z), moveSpeed * Time.deltaTime);
            door1.position = Vector3.MoveTowards(door1.position, new Vector3(door1.position.x, start.position.y, door1.position.z), moveSpeed * Time.deltaTime);
            if (door.position.y != start.position.y && door1.position.y != start.position.y)
            {
                if (!GetComponent<AudioSource>().isPlaying)
                {
                    GetComponent<AudioSource>().clip = moveSound;
                    GetComponent<AudioSource>().volume = GameRecordUtil.EffectVolumn;
                    GetComponent<AudioSource>().Play();
                }
                isEnd = true;
            }
        }
    }
    public void OpenDoor()
    {
        isOpenDoor = true;
    }
}
