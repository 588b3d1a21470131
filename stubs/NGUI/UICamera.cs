// Stand-in for NGUI's UICamera: no raycasts; a click on an object (the host's click) goes to it as NGUI's OnClick message.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static List<UICamera> list = new List<UICamera>();
	public static Camera currentCamera;
	public static Vector2 lastTouchPosition;
	public LayerMask eventReceiverMask = -1;

	void OnEnable()
	{
		list.Add(this);
		if (currentCamera == null) currentCamera = GetComponent<Camera>();
	}

	void OnDisable() { list.Remove(this); }

	// As a tap on the object: only an active object on a layer some UI camera listens to gets it.
	public static bool Click(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		UICamera cam = list.Find(c => (c.eventReceiverMask & (1 << go.layer)) != 0);
		if (cam == null && list.Count > 0) return false;
		if (cam != null) currentCamera = cam.GetComponent<Camera>();
		Notify(go, "OnClick", null);
		return true;
	}

	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}
