/*
 * Keeps its GameObject alive across scene loads from Awake on.
 */
using UnityEngine;

public class DonDestroyOnLoad : MonoBehaviour {
    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}
