/*
 * Reads each contact point's offset from this object during ongoing collisions.
 */
using UnityEngine;

public class BalanceWood : MonoBehaviour
{
	public float speed;

	void OnCollisionStay(Collision col)
	{
		foreach (ContactPoint c in col.contacts)
		{
			Vector3 dif1 = c.point - transform.position;
		} 
	}
}
