/*
 * Lazily creates one shared wrapper that, on Android, binds a Java SDK class and forwards calls to
 * its static methods. Init must run first: it hands the Java side the current Unity activity, and
 * Login stays a no-op until Init has stored the class.
 */
using UnityEngine;

public class AnZhiSDK
{
    private static AnZhiSDK _instance;

    /// <summary>
    /// Null on other platforms and until Init runs, which is why Login checks it before calling.
    /// </summary>
    private AndroidJavaClass _sdkClass;

    public static AnZhiSDK Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AnZhiSDK();
            }
            return _instance;
        }
    }

    public void Init()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            _sdkClass = new AndroidJavaClass("com.dorteza.anzhisdk.AnZhiSDK");

            if (_sdkClass == null)
            {
                Debug.LogError("AnZhi SDK class cannot be created");
                return;
            }
            using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                _sdkClass.CallStatic("init", activity);
            }
        }
    }

    public void Login()
    {
        if (_sdkClass != null)
        {
            _sdkClass.CallStatic("login");
        }
    }
}
