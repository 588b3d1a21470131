/*
 * Spins the coin it sits on about its up axis, speed degrees a second. CheckBoxBigBomb
 * turns it off when a blast drops the coin.
 */
using UnityEngine;

public class FanRotate1 : MonoBehaviour
{
    public float speed = 180;

    void Update()
    {
        transform.Rotate(Vector3.up * speed * Time.deltaTime);
    }
}
