/*
 * Shows and closes banner and interstitial ads through a static Java SDK class on Android. Each
 * method looks up that class and gets UnityPlayer's current activity. It then calls the matching
 * static SDK method with the activity. On any other platform, every method does nothing.
 */
using UnityEngine;

public class TencentSDK {
    private static TencentSDK _instance;
    private AndroidJavaClass _sdkClass;

    /// <summary>
    /// Created lazily on first access and kept for the rest of the app's life.
    /// </summary>
    public static TencentSDK Instance {
        get {
            if(_instance == null) {
                _instance = new TencentSDK();
            }

            return _instance;
        }
    }

    public void showBannerAd() {
        if(Application.platform == RuntimePlatform.Android) {
            _sdkClass = new AndroidJavaClass("com.quatanex.gdtsdk.GdtSdkApi");
            if(_sdkClass == null) {
                Debug.LogError("Baidu SDK class cannot be created");
                return;
            }

            // The using blocks release the Java references to UnityPlayer and its current activity
            // after the call.
            using(AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                using(AndroidJavaObject androidActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity")) {
                    _sdkClass.CallStatic("showBannerAd", androidActivity);
                }
            }
        }
    }
    
    public void closeBannerAd() {
        if(Application.platform == RuntimePlatform.Android) {
            // Same sequence as showBannerAd, calling closeBannerAd instead.
            _sdkClass = new AndroidJavaClass("com.quatanex.gdtsdk.GdtSdkApi");
            if(_sdkClass == null) {
                Debug.LogError("Baidu SDK class cannot be created");
                return;
            }

            using(AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                using(AndroidJavaObject androidActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity")) {
                    _sdkClass.CallStatic("closeBannerAd", androidActivity);
                }
            }
        }
    }
    public void showInterstitialAd() {
        if(Application.platform == RuntimePlatform.Android) {
            // Same sequence, calling showInterstitialAd.
            _sdkClass = new AndroidJavaClass("com.quatanex.gdtsdk.GdtSdkApi");
            if(_sdkClass == null) {
                Debug.LogError("Baidu SDK class cannot be created");
                return;
            }

            using(AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                using(AndroidJavaObject androidActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity")) {
                    _sdkClass.CallStatic("showInterstitialAd", androidActivity);
                }
            }
        }
    }
    public void closeInterstitialAd() {
        if(Application.platform == RuntimePlatform.Android) {
            // Same sequence, calling closeInterstitialAd.
            _sdkClass = new AndroidJavaClass("com.quatanex.gdtsdk.GdtSdkApi");
            if(_sdkClass == null) {
                Debug.LogError("Baidu SDK class cannot be created");
                return;
            }

            using(AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                using(AndroidJavaObject androidActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity")) {
                    _sdkClass.CallStatic("closeInterstitialAd", androidActivity);
                }
            }
        }
    }
}
