/*
 * Any collider entering this trigger ends the player's flight.
 */
using UnityEngine;

public class FlightOver : MonoBehaviour {
    void OnTriggerEnter() {
        PlayerControl.self.FlightOver();
    }
}
