/*
 * When isDebug is set, the first head or ground contact drops a temporary sphere scaled to the
 * sibling Box's explodeRadius, removed after five seconds.
 */
using UnityEngine;

public class BoxDebug : MonoBehaviour
{
	public bool isDebug;

	void OnHead()
	{
		OnTrigger();
	}
	void OnGrounded()
	{
		OnTrigger();
	}
	void OnTrigger()
	{
		if (isDebug)
		{
			isDebug = false;
			GameObject go = GameObject.CreatePrimitive(PrimitiveType.Sphere);
			go.transform.position = transform.position;
			go.transform.localScale = Vector3.one * GetComponent<Box>().explodeRadius;
			Factory.Self.DestroyDelay(go, 5);
		}
	}
}
