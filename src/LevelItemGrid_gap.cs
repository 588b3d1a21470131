/*
 * Holds a single inspector-set integer, itemGap, and has no behaviour.
 */
using UnityEngine;

public class LevelItemGrid_gap : MonoBehaviour
{
	public int itemGap;
}
