/*
 * Checks for the grounded player inside the zone while not yet triggered; the player leaving
 * clears isTriggered so the zone is armed again.
 */
using UnityEngine;
public class CameraFollowTrigger : MonoBehaviour {
	
	private bool isTriggered;
	
	void Awake() {
		isTriggered = false;
	}
	
	void OnTriggerStay(Collider other) {
		if(!isTriggered && other.gameObject == PlayerControl.self.gameObject && PlayerControl.self.isGrounded) {
		}
	}
	
	public void OnTriggerExit(Collider other) {
		if(other.gameObject == PlayerControl.self.gameObject) {
			isTriggered = false;
		}
	}
}
