/*
 * Reads a log level from the current Android activity when InitSDK is called and applies it to
 * Log, through a lazily created single instance.
 */
using UnityEngine;
using ZPStudio;

public class UnityActivity 
{ 
	private static UnityActivity mInstance = null; 
	public static UnityActivity Instance 
	{ 
		get 
		{ 
			if(mInstance == null) 
				mInstance = new UnityActivity(); 
			return mInstance; 
		}
	} 

	private  AndroidJavaObject jo; 
    public void InitSDK()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = this.jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                try
                {
                    // GetLogSwitch must return a Log.LogType member name or number, after trimming
                    // whitespace. Any text that does not parse falls back to the Release log type.
                    string logSwitch = jo.Call<string>("GetLogSwitch");
                    logSwitch = logSwitch.Trim();
                    try
                    {
                        Log.LogType logType = (Log.LogType)System.Enum.Parse(typeof(Log.LogType), logSwitch);
                        Log.SetLogType(logType);
                    }
                    catch (System.Exception ex)
                    {
                        WDebug.WLog(ex.ToString());
                        Log.SetLogType(Log.LogType.Release);
                    }

                }
                finally
                {
                    if (jo != null) jo.Dispose();
                }

            }
        }
    }

}
