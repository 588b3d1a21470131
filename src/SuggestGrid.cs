/*
 * Shows one suggestion entry and forwards clicks to SuggestsPanel.SetFocus. GetFocus and LoseFocus
 * toggle the highlight only when one is assigned, and a drag calls SuggestGridCreator's
 * MoveFinish.
 */
using UnityEngine;

public class SuggestGrid : MonoBehaviour {
	public GameObject mHighbg;
	public UISprite Icon;
	public UISprite IconCoin;
	public UILabel nameLabel;
	[HideInInspector]
	public SuggestsConfig config;
    public void UpdateData(SuggestsConfig data)
    {
        config = data;
		// payID 1 or 24 uses the coin sprite, which is not resized. Any other payID uses Icon,
		// resized pixel-perfect.
		if (data.payID == 1 || data.payID == 24) {
			Icon.gameObject.SetActive (false);
			IconCoin.gameObject.SetActive (true);
			IconCoin.spriteName = data.icon;
		} else {
			IconCoin.gameObject.SetActive (false);
			Icon.gameObject.SetActive (true);
			Icon.spriteName = data.icon;
			Icon.MakePixelPerfect ();
		}
		nameLabel.text = data.name;
    }

    public void LoseFocus()
	{
		if (mHighbg != null) {
			mHighbg.SetActive (false);
		}
	}

    public void GetFocus()
    {
		if (mHighbg != null) {
			mHighbg.SetActive (true);
		}
    }

    public void OnClick()
    {
		SuggestsPanel.Instance.SetFocus (this);
    }

    void OnDrag()
    {
		SuggestGridCreator.Instance.MoveFinish ();
    }

}
