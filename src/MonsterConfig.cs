/*
 * Level config object "MonsterConfig" under Resources/config: the big coin a monster flagged
 * dropBigCoin leaves where it dies, shifted by bigCoinShift.
 */
using UnityEngine;

public class MonsterConfig : MonoBehaviour
{
    public GameObject bigCoin;
    public Vector3 bigCoinShift;
}
