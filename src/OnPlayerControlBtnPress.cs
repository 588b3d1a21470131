/*
 * Splits one pressed NGUI widget into left and right halves. While it is pressed, Update reads the
 * last touch x each frame and compares it with touchArea converted from a 1280-wide layout to
 * pixels. It then tints the matching sprite and calls PlayPanel's left or right press.
 */
using UnityEngine;

public class OnPlayerControlBtnPress : MonoBehaviour
{
	private bool isPress;
	private Vector2 touchPos;
	private float rate;
	public Vector2 touchArea;
	public UISprite right;
	public UISprite left;
	private Vector3 realArea;
	private float width = 1280f;

	public void Awake()
	{
		// On a 1920-pixel-wide screen rate is 1280/1920 ≈ 0.667, so a touchArea x of 400 becomes a
		// realArea x of 600 pixels.
		rate = width / Screen.width;
		realArea = touchArea / rate;
	}

	public void OnPress(bool isPress)
	{
		this.isPress = isPress;
		if (!isPress)
		{
			right.color = Color.white;
			left.color = Color.white;
			PlayPanel.self.OnControlButtonRelease();
		}
	}

	public void Update()
	{
		if (!isPress)
		{
			return;
		}
		touchPos = UICamera.lastTouchPosition;
		// Sliding past realArea.x releases the button even though the finger is still down;
		// isPress stays false until NGUI sends another press.
		if (touchPos.x > realArea.x)
		{
			// 手指移出按钮区域，视为松开
			isPress = false;
			PlayPanel.self.OnControlButtonRelease();
			right.color = Color.white;
			left.color = Color.white;
		}
		else if (touchPos.x <= realArea.x / 2f)
		{
			right.color = Color.white;
			left.color = new Color(0.7176471f, 0.6392157f, 0.48235294f, 1f);
			PlayPanel.self.OnLeftButtonPress();
		}
		else
		{
			right.color = new Color(0.7176471f, 0.6392157f, 0.48235294f, 1f);
			left.color = Color.white;
			PlayPanel.self.OnRightButtonPress();
		}
	}
}
