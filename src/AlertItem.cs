using UnityEngine;

// One alert tip made by UITipsShow: shows its text on its label, then goes away after showTime seconds.
public class AlertItem : MonoBehaviour
{
	public float showTime = 2f;

	public void showTip(string tip)
	{
		GetComponent<UILabel>().text = tip;
		Destroy(gameObject, showTime);
	}
}
