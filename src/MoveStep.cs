/*
 * Serializable so Unity can store currSetp and type as a field of another object.
 */
using UnityEngine;

[System.Serializable]
public class MoveStep
{
	public int currSetp;

	public MoveType type;

	

}
