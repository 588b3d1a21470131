/*
 * Ticking triggerMaget in the inspector calls PlayerControl.self.MangetStart once.
 */
using UnityEngine;

public class PlayerDebug : MonoBehaviour
{
	public bool triggerMaget = false;

	void Update ()
	{
		if (triggerMaget) {
			// Cleared first, so each tick makes only one call.
			triggerMaget = false;
			PlayerControl.self.MangetStart (0, 0);
		}
	}
}
