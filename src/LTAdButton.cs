/*
 * Shows a promotional button for one ad slot: each time it is enabled it hides the button, asks
 * GMGSDK for promotion data, downloads the first entry's icon through TextureTool, and only then
 * shows the button with the icon and title and reports the impression. Clicking forwards the slot
 * number to the entry's click event.
 */
using UnityEngine;
using UnityEngine.UI;
public class LTAdButton : MonoBehaviour, IDownTexture {
	[Header("原生广告位置")]
	public LTAdPos adPos;
	private GameObject btnObj;
	private UITexture img;
	private GameShowData data;
	private Text  txt;
	void Awake(){
		WDebug.WLog ("LAD Awake");
		// With no child the whole object is disabled and the rest of setup is skipped.
		if (transform.childCount == 0) {
			gameObject.SetActive (false);
			return;
		}
		btnObj = transform.transform.GetChild (0).gameObject;
		Button btn = btnObj.GetComponent<Button> ();
		btn.onClick.AddListener (OnClick);
		img = btnObj.GetComponent<UITexture> ();
		if (btnObj.transform.childCount > 0) {
			txt = btnObj.transform.GetChild (0).GetComponent<Text> ();
		}
		btnObj.SetActive (false);
	}
	void OnClick(){
		WDebug.WLog ("LTAD OnClick");
		if (data.clickEvt != null) {
			data.clickEvt((int)adPos);
		}
	}
	void OnEnable(){
		WDebug.WLog ("LTAD OnEnable");
		btnObj.SetActive (false);
		GMGSDK.GetGamePromotionData (true, (int)adPos, datas => {
			if (datas != null && datas.Count > 0) {
				WDebug.WLog ("LTAD GetDataCallback", datas.Count);
				WDebug.WLog ("LTAD GetDataCallback", datas[0].icon);
				data = datas [0];
				StartDownImg();
			}
		});
	}
	void StartDownImg(){
		WDebug.WLog ("StartDownImg");
		if (string.IsNullOrEmpty (data.icon)) {
			return;
		}
		TextureTool.DownTexture (data.icon, this);
	}

	#region IDownTexture implementation

	/// <summary>
	/// TextureTool skips completion for a disabled button, so an icon arriving after the object is
	/// hidden is dropped.
	/// </summary>
	public bool IsActive ()
	{
		return isActiveAndEnabled;
	}

	public void TextureComplete (string url, Texture2D texture)
	{
		// A failed download leaves the button hidden and sends no impression log.
		if (texture == null) {
			return;
		}
		img.mainTexture = texture;
		if (txt != null) {
			txt.text = string.IsNullOrEmpty(data.title)?string.Empty:data.title;
		}
		btnObj.SetActive (true);
		GMGSDK.SendGamePromotionLog ((int)adPos, data.id);
	}

	#endregion
}
