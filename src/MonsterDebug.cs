/*
 * Debug helper: while the debug flag is on, keys H, D, T and R call hit, death, turn and reset on
 * the attached Monster.
 */
using UnityEngine;

public class MonsterDebug : MonoBehaviour {
	public bool debug;
	private int direction=1;

	void Update ()
	{
		if (!debug)
			return;

		Monster monster = GetComponent<Monster> ();
		if (Input.GetKeyDown (KeyCode.H))
		{
			
				monster.OnHit ();
		}
		if (Input.GetKeyDown (KeyCode.D))
		{
				monster.OnDead (false);
		}
		if (Input.GetKeyDown (KeyCode.T))
		{
			monster.direction = direction;
				monster.OnTurn ();
		}
		if (Input.GetKeyDown (KeyCode.R))
		{
				monster.OnReset ();
		}

	}
}
