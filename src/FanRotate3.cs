/*
 * Spins the coin it sits on about its right axis, speed degrees a second. CheckBoxBigBomb
 * turns it off when a blast drops the coin.
 */
using UnityEngine;

public class FanRotate3 : MonoBehaviour
{
    public float speed = 180;

    void Update()
    {
        transform.Rotate(Vector3.right * speed * Time.deltaTime);
    }
}
