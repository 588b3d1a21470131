/*
 * Cart that, once activated, rolls right along the ground at speed until it passes end's x. It
 * stays one unit above whatever the downward ray hits and tilts toward the surface normal.
 * ResetState restores the start pose and deactivates it, and InitReset ties that to a respawn
 * point.
 */
using UnityEngine;

public class MineCar : MonoBehaviour
{
    public Transform start;
    public Transform end;
    public float speed;
    public float rotateSpeed;

    public AudioClip activeSound;

    bool isActive;

	void Awake()
	{
		ResetState();
	}

	public void Active()
    {
        if(!isActive)
        {
            isActive = true;
            GameTools.PlayEff(GetComponent<AudioSource>(), activeSound);
        }
    }

    void Update()
    {
        if (!isActive) return;
        Ray ray = new Ray(transform.position, Vector3.down);
        RaycastHit hitInfo;
        // If the ray misses or x reaches end.position.x, the cart just stops where it is.
        if (transform.position.x < end.position.x &&
            Physics.Raycast(ray, out hitInfo, float.MaxValue))
        {
            // Example: speed 5 with a 0.02 s frame moves the cart 0.1 units; z is always forced to
            // 0.
            transform.position = new Vector3(transform.position.x + speed * Time.deltaTime, hitInfo.point.y + 1, 0);
            Quaternion destRotation = Quaternion.LookRotation(transform.forward, hitInfo.normal);
            // rotateSpeed is in degrees per second.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, destRotation, Time.deltaTime * rotateSpeed);
        }
    }

    void InitReset(ResurrectPoint rp)
	{
		rp.resetAction += ResetState;
	}

    public void ResetState()
    {
        transform.position = start.position;
        transform.rotation = start.rotation;
        isActive = false;
    }
}
