/*
 * An inspector-editable set of fruit prefabs; PlayPanel passes phy to ScoreManager.CraateFruit.
 */
using UnityEngine;

[System.Serializable]
public class fruitType
{
    public GameObject apple;
    public GameObject orange;
    public GameObject banana;
    public GameObject watermelon;
    public GameObject phy;
}
