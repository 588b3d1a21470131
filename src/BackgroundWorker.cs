/*
 * Runs delayed callbacks as coroutines on one lazily created singleton component: Instance builds
 * a GameObject carrying it when none exists, and Play waits the given seconds before calling the
 * callback, skipping a null one.
 */
using UnityEngine;  
using System.Collections;  
class BackgroundWorker : MonoBehaviour  
{  
	public delegate void DelayRunMethod();
	private static BackgroundWorker instance = null;  
	public static BackgroundWorker Instance {  
		get {  
			if (instance == null) {  
				instance = new GameObject () { name = "BackgroundWorker" }.AddComponent<BackgroundWorker> ();  
			}  
			return instance;  
		}  
	}  
	void Awake () {  
		if (instance != null) {  
			instance = null;  
		}  
		instance = this;  
	}  

	public void Play(float delay, DelayRunMethod method) {  
		StartCoroutine (IEPlay (delay, method));  
	}  

	public IEnumerator IEPlay(float delay, DelayRunMethod method)  
	{  
		yield return new WaitForSeconds (delay);  
		if(method != null)
		{
			method();
		}
		yield return null;  
	}  
}  
