/*
 * Tracks which pages are showing and how many times each was shown. LogPageManager keeps an
 * ordered list of open pages, and the most recent one becomes the top page. On Android every
 * change of top page is passed to a Java class through a static call. Show counts build up per
 * page ID until SendPageShownLog packs them into one JSON record for a Java log class and clears
 * them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZPStudio;

public class LogPage : MonoBehaviour
{
    
    public int pageId;
    public string CN_Name = string.Empty;
    public void OnEnable()
    {
        LogPageManager.Instance.Add(pageId);
    }

    public void OnDisable()
    {
        LogPageManager.Instance.Remove(pageId);
    }
}

class LogPageManager
{
    private static LogPageManager _instance;
    private AndroidJavaClass mPayCls = null;
    AndroidJavaClass mJavaClass = null;
    /// <summary>
    /// -1 before any page is added; once the list empties it becomes 0.
    /// </summary>
    private int _curTopPage = -1;
    private List<int> pages = new List<int>();
    
    /// <summary>
    /// Maps a page ID to the number of times Add was called for it.
    /// </summary>
    Dictionary<int, int> caching = new Dictionary<int, int>();
    private LogPageManager()
    {
    }

    int curTopPage{
        get{
            return _curTopPage;
        }
        set
        {
            _curTopPage = value;
            if (Application.platform == RuntimePlatform.Android )
            {
                // The Java class is created on first use and then reused.
                if (mPayCls == null)
                {
                    mPayCls = new AndroidJavaClass("com.dorteza.PaymentSdkV2.PaymentJoy"); //获得充值中心的类对象，通过这个对象可以调用方法
                }
                mPayCls.CallStatic("setMapid", _curTopPage);
            }
        }
    }

    public static LogPageManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // Created on first access.
                _instance = new LogPageManager();
            }
            return _instance;
        }
    }
    public void Add(int pageId)
    {
        lock (pages)
        {
            if (!caching.ContainsKey(pageId))
            {
                caching[pageId] = 0;
            }

            // Every Add is counted, including repeats of a page that is already open.
            caching[pageId]++;
            pages.Add ( pageId );
            curTopPage = pageId;
        }
    }

    public void Remove(int pageId)
    {
        lock (pages)
        {
            // List.Remove drops only the first match, so a page added twice needs two Remove
            // calls.
            pages.Remove(pageId);
            if (pages.Count > 0)
            { 
                curTopPage = pages[pages.Count-1];
            }
            else
            {
                curTopPage = 0;
            }
        }
    }
    public void Flush()
    {
        lock (pages)
        {
            SendPageShownLog();
        }
    }
    private void SendPageShownLog()
    { 
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }
        //使用对象缓存发出
        if (mJavaClass == null && Application.platform == RuntimePlatform.Android)
        {
            mJavaClass = new AndroidJavaClass("com.dorteza.gamecenter.sdk.offline.api.LogAPI");
        }
        // The same value is passed to sendPageLogT as its first argument.
        int logClientID = 10;
        if(caching == null || caching.Count == 0)
        {
            return;
        }
        Dictionary<string, object> logs = new Dictionary<string, object>();
        IEnumerator<int> it = caching.Keys.GetEnumerator();
        string totalValue = string.Empty;
        while(it.MoveNext())
        {
            // Example: counts {3: 2, 7: 1} give "3_2,7_1,", and the next line trims the trailing
            // comma.
            totalValue += it.Current + "_" + caching[it.Current] + ",";
        }
        totalValue = totalValue.Substring(0, totalValue.Length - 1);
        logs["logid"] = logClientID;
        logs["data"] = totalValue;
        string jsonData = Json.Serialize(logs);
        if (mJavaClass != null)
        {
            WDebug.WLog("界面展示日志:" + jsonData);
            mJavaClass.CallStatic("sendPageLogT", logClientID, jsonData, string.Empty);
        }
        // The counts are cleared even when no Java class exists off Android, so they are lost
        // there.
        caching.Clear();
        return;
    }
}
