// Stand-in for NGUI's UIPanel, UIScrollView and SpringPanel: clipping values are held; a SpringPanel moves its panel to its target.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public Vector4 baseClipRegion;
	public Vector2 clipOffset;
}

public class UIScrollView : MonoBehaviour
{
	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	public void ResetPosition() { }
}

public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	// NGUI's spring: each frame the panel moves part of the way to target and its clip offset moves back by as much.
	void Update()
	{
		int ms = (int)System.Math.Round(Mathf.Min(RealTime.deltaTime, 1f) * 1000f);
		float f = 1f - Mathf.Pow(1f - 0.001f * strength, ms);
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, f);
		if ((after - target).sqrMagnitude < 0.0001f) { after = target; enabled = false; }
		transform.localPosition = after;
		UIPanel p = GetComponent<UIPanel>();
		if (p != null) p.clipOffset = new Vector2(p.clipOffset.x - (after.x - before.x), p.clipOffset.y - (after.y - before.y));
	}
}
