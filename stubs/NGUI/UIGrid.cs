// Stand-in for NGUI's UIGrid: Reposition lays the active children out in cells, one row (or column) in child order.
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	bool mReposition;

	public bool repositionNow { set { mReposition = value; if (value) enabled = true; } }

	void Start() { Reposition(); }

	void Update()
	{
		if (mReposition) { mReposition = false; Reposition(); }
	}

	public virtual void Reposition()
	{
		int i = 0;
		for (int c = 0; c < transform.childCount; c++)
		{
			Transform t = transform.GetChild(c);
			if (!t.gameObject.activeSelf) continue;
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * i, 0f, z) : new Vector3(0f, -cellHeight * i, z);
			i++;
		}
	}
}
