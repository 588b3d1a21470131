/*
 * Tells the linked Crow to fly in when the player's collider enters this trigger; other colliders
 * are ignored.
 */
using UnityEngine;

public class CrowIn : MonoBehaviour
{
    public Crow co;

    void Awake()
    {
    }

	void OnTriggerEnter (Collider coli)
    {
        if (coli.gameObject != PlayerControl.self.gameObject)
        {
            return;
        }
        co.FlyIn();
	}

	void OnTriggerExit (Collider coli)
    {
 
	}
}
