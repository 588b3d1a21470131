/*
 * Single, lazily created gateway to a Java login kit class on Android. Init finds the class and
 * hands it the current Unity activity. LandScapeLogin passes the orientation flag on only after
 * Init has set the class.
 */
using UnityEngine;
using LitJson;

public class _360SDK
{
    private static _360SDK _instance;

    private UnityEngine.AndroidJavaClass _sdkClass = null;

	public static _360SDK Instance
	{
		get {
			if (_instance == null) {
				_instance = new _360SDK ();
			}
			return _instance;
		}
	}

	public void Init ()
	{
		// On any other platform _sdkClass stays null, so LandScapeLogin does nothing.
		if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android) {
			_sdkClass = new UnityEngine.AndroidJavaClass ("com.dorteza.sdk360.api.SDK360API");
			if (_sdkClass == null) {
				UnityEngine.Debug.LogError ("SDK class cannot be created");
				return;
			}

			// The using blocks dispose the Java wrappers once the init call returns.
			using (AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					_sdkClass.CallStatic ("init", jo);
				}
			}
		}
	}

    public void LandScapeLogin(bool isLandScape) {
        if (_sdkClass != null)
        {
            _sdkClass.CallStatic("isLandScapeLogin", isLandScape);
        }
    }
}
