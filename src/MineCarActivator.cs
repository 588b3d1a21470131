/*
 * Activates the linked cart when any collider enters this trigger, not only the player.
 */
using UnityEngine;

public class MineCarActivator : MonoBehaviour {
    public MineCar mineCar;
    void OnTriggerEnter()
    {
        mineCar.Active();
    }
}
