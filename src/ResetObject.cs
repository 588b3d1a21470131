/*
 * Returns an object to the pose it had when its respawn point registered it, and rotates it back
 * to zero when the Player object leaves its trigger.
 */
using UnityEngine;
using ZPStudio;
using DG.Tweening;

public class ResetObject : MonoBehaviour
{
    Vector3 position;
    Quaternion rotation;

    void InitReset(ResurrectPoint rp)
    {
        // The pose is taken at registration, not in Awake, so any movement before then is kept.
        position = transform.position;
        rotation = transform.rotation;
        rp.resetAction += ResetState;
    }

    public void ResetState()
    {
        transform.position = position;
        transform.rotation = rotation;
        // Putting the body to sleep keeps physics from moving it again until something wakes it.
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().Sleep();
    }

    void OnTriggerExit(Collider other)
    {
        // Matches only an object named exactly Player.
        if (other.gameObject.name.Equals("Player"))
        {
            transform.DORotate(Vector3.zero, 0.5f);
        }
    }
    
}
