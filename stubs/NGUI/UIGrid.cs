// Stand-in for NGUI's UIGrid: Reposition lays the active children out in cells, one row in child order.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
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
			t.localPosition = new Vector3(cellWidth * i, 0f, z);
			i++;
		}
	}
}
