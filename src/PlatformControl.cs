/*
 * At Awake, forces its object onto the platform layer, overriding whatever layer the scene set.
 */
using UnityEngine;

public class PlatformControl : MonoBehaviour {
    void Awake() {
        gameObject.layer = Layer.platformIndex;
    }
}
