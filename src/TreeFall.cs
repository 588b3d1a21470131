/*
 * Tree that plays a sound when something without a rigidbody, or with a kinematic one, enters its
 * trigger.
 */
using UnityEngine;

public class TreeFall : MonoBehaviour
{
    public AudioClip sound;
    void OnEnable()
    {
        // Putting the centre of mass at the local origin makes the tree topple around its pivot.
        GetComponent<Rigidbody>().centerOfMass = Vector3.zero;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.GetComponent<Rigidbody>() == null || col.GetComponent<Rigidbody>().isKinematic)
        {
            GameTools.PlayEff(GetComponent<AudioSource>(), sound);
        }
    }
}
