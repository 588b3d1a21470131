// Stand-in for NGUI's UIRoot: the UI is laid out for a fixed height, manualHeight.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	public int activeHeight { get { return manualHeight; } }
}
