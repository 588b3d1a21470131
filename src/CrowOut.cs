/*
 * Tells the linked Crow to fly out when the player's collider leaves this trigger.
 */
using UnityEngine;

public class CrowOut : MonoBehaviour
{
    public Crow co;
	void OnTriggerEnter (Collider coli)
    {

	}

	void OnTriggerExit (Collider coli)
    {
        if (coli.gameObject != PlayerControl.self.gameObject)
        {
            return;
        }
        co.FlyOut();
	}
}
