/*
 * Keeps this tutorial marker's UI position over a world target on each frame, so SetTarget must be
 * called before the first Update. With doPause set, enabling it freezes time, and Close restores
 * time and hides it.
 */
using UnityEngine;

public class TutorialItem : MonoBehaviour
{
	private Transform target; 
	public bool doPause = false;

	void OnEnable()
	{
		if(doPause)
			Time.timeScale = 0;
	}


	void Update()
	{
		Vector3 screenPos = Camera.main.WorldToScreenPoint(target.position);
		Vector3 uiPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);
		uiPos.z = 0;
		transform.position = uiPos;	
	}

	public void SetTarget (Transform _t) {
		target = _t;
	}


	public void Close() {
		Time.timeScale = 1;
		gameObject.SetActive(false);
	}
}
