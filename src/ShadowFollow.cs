/*
 * Keeps this object under target in x and z, keeping its own height.
 */
using UnityEngine;

public class ShadowFollow : MonoBehaviour
{
	public Transform target;

	void Update ()
	{
		transform.position = new Vector3 (target.position.x, transform.position.y, target.position.z);
	}
}
