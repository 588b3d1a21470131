/*
 * Holds inspector references to a nut object and a gun object; Awake is empty.
 */
using UnityEngine;

public class ShowGun : MonoBehaviour {

	public GameObject nut;
	public GameObject gun;
	
	void Awake()
	{
	}
}
