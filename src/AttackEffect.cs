/*
 * Resets world rotation to identity every frame, undoing any rotation inherited from a parent.
 */
using UnityEngine;

public class AttackEffect : MonoBehaviour {

	void Update () {
		transform.rotation = Quaternion.identity;
	}
}
