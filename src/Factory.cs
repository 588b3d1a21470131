/*
 * Scene helper reached through the static Self (set in Awake) that removes objects after a delay.
 */
using UnityEngine;

public class Factory : MonoBehaviour
{
    public static Factory Self;

    void Awake()
    {
        Self = this;
    }

    public void DestroyDelay(GameObject go, float t)
    {
        Destroy(go, t);
    }
}
