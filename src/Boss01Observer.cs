/*
 * Any collider entering this trigger asks the linked boss to start attacking.
 */
using UnityEngine;

public class Boss01Observer : MonoBehaviour
{
    public Boss01 boss;

    private void OnTriggerEnter()
    {
        boss.StartAttack();
    }
}
