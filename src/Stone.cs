/*
 * Component whose OnExplode handler does nothing.
 */
using UnityEngine;

public class Stone : MonoBehaviour
{
    void OnExplode()
    {
    }
}
