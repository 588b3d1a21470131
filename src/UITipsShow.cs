/*
 * Shows a tip on each call by cloning the AlertTip template under AlertTipPanel at the template's
 * local position and 1.5 scale; self gives other scripts the last awakened instance.
 */
using UnityEngine;


public class UITipsShow : MonoBehaviour {
	public static UITipsShow self;
	
	public GameObject AlertTipPanel;

	public GameObject AlertTip;

	void Awake(){
		self = this;
	}

	public void showAlertTip(string tip){
		GameObject obj =  GameObject.Instantiate(AlertTip);
		obj.SetActive(true);
		obj.GetComponent<AlertItem>().showTip(tip);
		obj.transform.parent = AlertTipPanel.transform;
		obj.transform.localPosition = AlertTip.transform.localPosition;
		obj.transform.localScale = Vector3.one * 1.5f;
		Texture t = obj.GetComponent<UILabel>().trueTypeFont.material.mainTexture;
		WDebug.WLog(t.width,t.height);
	}   
}
