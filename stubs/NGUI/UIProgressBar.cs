// Stand-in for NGUI's UIProgressBar and UISlider: they hold their value (kept between 0 and 1, as NGUI does); nothing is drawn.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	[SerializeField] float mValue = 1f;

	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UISlider : UIProgressBar
{
	public float sliderValue { set { this.value = value; } }
}
