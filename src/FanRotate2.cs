/*
 * Spins the coin it sits on about its forward axis, like a fan blade, speed degrees a second.
 * CheckBoxBigBomb turns it off when a blast drops the coin.
 */
using UnityEngine;

public class FanRotate2 : MonoBehaviour
{
    public float speed = 180;

    void Update()
    {
        transform.Rotate(Vector3.forward * speed * Time.deltaTime);
    }
}
