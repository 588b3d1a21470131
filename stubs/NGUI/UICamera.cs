// Stand-in for NGUI's UICamera: no raycasts and no event dispatch; the host and the tests send OnClick to the clicked object themselves (SendMessage).
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static Camera currentCamera;
	public static Vector2 lastTouchPosition;
	public LayerMask eventReceiverMask = -1;

	void OnEnable()
	{
		if (currentCamera == null) currentCamera = GetComponent<Camera>();
	}
}
