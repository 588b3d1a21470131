/*
 * Bounce pad. PlayerControl sends OnGrounded when the hero lands on it; after at most one bounce
 * every 0.2 s it plays effect and throws the hero along bounceDirection with bounceForce through
 * PlayerControl.OnBounce. With an endPoint set, Awake aims bounceDirection from the pad at it, and
 * a slanted bounce keeps the hero moving sideways (OnBounce's fixed flag).
 */
using UnityEngine;

public class Bounce : MonoBehaviour
{
    public float bounceForce = 30;
    public Vector3 bounceDirection = Vector3.up;
    public GameObject endPoint;
    public AudioClip effect;

    [HideInInspector]
    public bool canBounce;
    [HideInInspector]
    public float lastBounceTime;

    public void Awake()
    {
        canBounce = true;
        if (endPoint != null)
        {
            bounceDirection = (endPoint.transform.position - transform.position).normalized;
        }
    }

    public virtual void OnGrounded()
    {
        if (canBounce || (Time.time - lastBounceTime > 0.2f))
        {
            canBounce = false;
            lastBounceTime = Time.time;
            GameTools.PlayEff(GetComponent<AudioSource>(), effect);
            OnBounce();
        }
    }

    public virtual void OnBounce()
    {
        PlayerControl.self.OnBounce(bounceForce, bounceDirection.normalized, bounceDirection.x != 0);
    }
}
