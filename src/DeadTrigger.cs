/*
 * Kills or hurts the player on contact; triggers marked directDead also destroy kinematic
 * rigidbody objects that enter them.
 */
using UnityEngine;

public class DeadTrigger : MonoBehaviour
{
    [Header("触发直接死亡")]
	public bool directDead = false;
	public void OnTriggerEnter(Collider other)
	{
		if(other.GetComponent<Collider>().gameObject == PlayerControl.self.gameObject)
		{
			if(directDead)
			{
				PlayerControl.self.DirectDead ();
			}
			else if(PlayerControl.self.invincibleStopTime < 0)
			{
				// The ordinary hurt applies only while invincibleStopTime is negative.
				PlayerControl.self.OnHurt(0);
			}
		}
    	else if(directDead && other.GetComponent<Rigidbody>() != null && other.GetComponent<Rigidbody>().isKinematic)
        {
            Destroy(other.gameObject);
        }
	}
}
