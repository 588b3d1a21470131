/*
 * Uses the same lazily created wrapper pattern: on Android, Init binds a Java SDK class and passes
 * it the current Unity activity plus the orientation flag. GamePause forwards to it afterwards and
 * does nothing before Init or on other platforms.
 */
using UnityEngine;

public class BaiduSDK
{
	private static BaiduSDK _instance;

	private AndroidJavaClass _sdkClass;

	public static BaiduSDK Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new BaiduSDK();
			}
			return _instance;
		}
	}

	public void Init(bool isLandScape)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			_sdkClass = new AndroidJavaClass("com.dorteza.baidusdk.api.BaiDuSDKAPI");

			if (_sdkClass == null)
			{
				Debug.LogError("Baidu SDK class cannot be created");
				return;
			}
			using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				_sdkClass.CallStatic("init", activity, isLandScape);
			}
		}
	}

	public void GamePause()
	{
		if (_sdkClass != null)
		{
			_sdkClass.CallStatic("gamePause");
		}
	}
}
