/*
 * Empty class; its only member is a parameterless constructor that does nothing.
 */
using UnityEngine;

public class InputControl
{
	public InputControl()
	{
	}
}
