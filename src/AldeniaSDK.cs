/*
 * Bridges the game to a native Android SDK class through AndroidJavaClass static calls, and
 * applies the switches, codes and stats exchanged with it. InitSDK must run first. It creates the
 * Java class handle only on Android. Methods gated by an Android platform check call that handle
 * directly, while the others that use it check it for null and fall back to defaults. Requests
 * that return data pass the name of a public method on this class, such as onGotGameSwitches or
 * onGotCDKeyData. That method parses the JSON reply and writes the result into GameDefine,
 * UIManager or ItemDropMgr. Off Android, several requests feed local data or a direct HTTP reply
 * into the same handlers, so the rest of the flow still runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using ZPStudio;

public class AldeniaSDK : TSingleton<AldeniaSDK>
{
    /// <summary>
    /// Sent to the SDK at initialization. The HTTP fallback in GetPackageListDataByUrl carries its
    /// own app id in the query string and does not read this field.
    /// </summary>
    public int appId = 230;
    private static string TAG = "AldeniaSDK";
    /// <summary>
    /// Null until initAPI runs on Android, and it stays null on every other platform.
    /// </summary>
    private AndroidJavaClass mJavaClass;
    /// <summary>
    /// Filled only by GetUID, and only when the SDK handle exists.
    /// </summary>
    [HideInInspector]
    public string Uid;
    public void InitSDK()
    {
        initAPI();
    }

    private void initAPI()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            mJavaClass = new AndroidJavaClass("com.joym.gamecenter.sdk.offline.api.SdkAPI");
            // The SDK init call takes the current Unity activity. Both wrappers are disposed after
            // the call, and only mJavaClass is kept.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    mJavaClass.CallStatic("initAPIT", jo, appId, string.Empty);
                    Log.Info("{0}___InitSDK Successed, appId = {1}", TAG,appId);
                }
            }
        }
    }
    public string GetUID()
    {
        // Without a handle (off Android, or before InitSDK) a fixed id is returned and Uid is left
        // unchanged.
        if (null != mJavaClass)
        {
            Uid = mJavaClass.CallStatic<string>("getUid");
            return Uid;
        }   
        else
            return "123456";
    }

    public delegate void OnGetServiceData(string data);
    /// <summary>
    /// Forwards any static method name and its arguments. It does not check mJavaClass for null, so
    /// on Android it relies on InitSDK having run.
    /// </summary>
    public void Android_CallStatic(string methodName, params object[] args)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            mJavaClass.CallStatic(methodName, args);
        }
    }

    private void initGameSwitches()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // The native side is given the handler name. Off Android, the same handler is fed an
            // HTTP reply through a coroutine started on SDKLinkUI.Instance.
            mJavaClass.CallStatic("getPacksListT", "onGotGameSwitches");
        }
        else
        {
            SDKLinkUI.Instance.StartCoroutine(GetPackageListDataByUrl());
        }
    }


    private IEnumerator GetPackageListDataByUrl()
    {
        WWW www = new WWW("http://gameusers.example:8100/bigbear/getPacksList?app_id=230&channel_id=9999999&versionCode=1&opName=CM");
        yield return www;
        // The reply text goes to the same handler the native path uses, and an empty reply is
        // ignored there.
        onGotGameSwitches(www.text);
    }

    public void onGotGameSwitches(string data)
    {
        // Empty input leaves every switch as it was.
        if (data.Length == 0)
        {
            return;
        }
        WDebug.WLog("onGotPackageListData", TAG, data);

        try
        {
            JsonData outerJIO = JsonMapper.ToObject(data);
            // Concatenating with string.Empty turns the JsonData into its text, so a status of 0
            // given as a number or as a string both stop processing here.
            if (string.Empty + outerJIO["status"] == "0")
            {
                return;
            }
            if (outerJIO["param"].IsObject)
            {
                JsonData d = outerJIO["param"];
                // isShowGift becomes true only when the key exists and its value is anything but
                // 0. A missing key also turns it off.
                if (d.Keys.Contains("isopenactivity") && d["isopenactivity"].ToString() != "0")
                {
                    WDebug.WLog("可二次弹窗");
                    GameDefine.isShowGift = true;
                }
                else
                {
                    WDebug.WLog("不可二次弹窗");
                    GameDefine.isShowGift = false;
                }

                //这之后根据渠道参数进行具体逻辑类的判断，取值在前

                //展示计费按钮
                if (d.Keys.Contains("ShowBtUI")) { 
                    WDebug.WLog("展示计费按钮");
                    // int.Parse throws on non-numeric text. The catch below then skips the
                    // remaining keys but keeps the values already assigned.
                    GameDefine.showBtnCount = int.Parse(d["ShowBtUI"].ToString());
                }

                //拥有计费文字提示
                if (d.Keys.Contains("isShowPayHint"))
                {
                    WDebug.WLog("拥有计费文字提示");
                    // Enum.Parse accepts a member name or a numeric string. An unknown name throws
                    // into the same catch.
                    GameDefine.isShowPayCount = (ShowPayCountType)System.Enum.Parse(typeof(ShowPayCountType), d["isShowPayHint"].ToString());
                }

                //包含界面弹窗信息
                if (d.Keys.Contains("IsShowGift"))
                {
                    WDebug.WLog("包含展示界面弹窗");
                    string isShowGift = d["IsShowGift"].ToString();
                    // Expects six underscore-separated flags in a fixed order. For example,
                    // 1_0_0_1_1_0 enables the gift on cover, ride and checkpoint only. Fewer than
                    // six parts throws after the earlier flags have been set, and extra parts are
                    // ignored.
                    string[] showGiftList = isShowGift.Split('_');
                    UIManager.isShowGiftInCover = showGiftList[0].Equals("1");
                    UIManager.isShowGiftInRole = showGiftList[1].Equals("1");
                    UIManager.isShowGiftInPet = showGiftList[2].Equals("1");
                    UIManager.isShowGiftInRide = showGiftList[3].Equals("1");
                    UIManager.isShowGiftInCheckpoint = showGiftList[4].Equals("1");
                    UIManager.isShowGiftInDie = showGiftList[5].Equals("1");
                }
            }
        }
        catch (System.Exception e)
        {
            Log.Exception(e);
        }
    }

    //设置礼包弹出的概率，与弹出次数
    //格式是giftId_panelId_probability_num，逗号分割每个礼包
    public void SetGiftConfig(string config)
    {
        // Each comma-separated entry becomes one PopGiftConfig appended to GiftManager's list for
        // its panelId, so "3_2_50_1,4_2_30_2" adds two gifts under panel 2. Entries without
        // exactly four parts are skipped. A non-numeric part throws out of the method, leaving
        // earlier entries added. Calling it again with the same config appends duplicates.
        if (config == null)
            return;
        string[] allGiftList = config.Split(',');
        for (int i = 0; i < allGiftList.Length; i++)
        {
            if (allGiftList[i].Equals(null))
                continue;
            string[] giftOne = allGiftList[i].Split('_');

            if (giftOne.Length != 4)
                continue;
            PopGiftConfig gift = new PopGiftConfig();
            gift.giftId = int.Parse(giftOne[0]);
            gift.panelId = int.Parse(giftOne[1]);
            gift.probability = int.Parse(giftOne[2]);
            gift.num = int.Parse(giftOne[3]);
			if(TSingleton<GiftManager>.Instance.popGiftList.ContainsKey(gift.panelId))
			{
				TSingleton<GiftManager>.Instance.popGiftList[gift.panelId].Add(gift);
			}
			else
			{
				// The first gift seen for a panel creates that panel's list.
				TSingleton<GiftManager>.Instance.popGiftList.Add(gift.panelId ,new List<PopGiftConfig>(){gift});
			}
        }
    }

    public void OpenCDKey()
    {
        // The internet check comes before the platform branch, so it applies off Android too.
        if (!PaymentSDK.getInstance().isHaveInternet)
        {
            UITipsShow.self.showAlertTip("No internet available!");
            return;
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            mJavaClass.CallStatic("showCDKeyT", "onGotCDKeyData");
        }
        else
        {
            // Off Android, a fixed two-entry reply is fed to the handler so the redeem path can
            // run without the SDK.
            onGotCDKeyData("{\"data\":[\"1_38_1\",\"1_39_1\"],\"status\":1}");
        }
    }

    public void onGotCDKeyData(string data)
    {
        if (data.Length == 0)
        {
            UITipsShow.self.showAlertTip("Invalid operation!");
            return;
        }
            
        WDebug.WLog("兑换码全部信息");
        string msg = string.Format("{0}___onGotCDKeyData = {1}", TAG, data);
        WDebug.WLog(msg);

        // Parsing is not inside a try, so malformed text throws to the caller.
        JsonData outerJaonObj = JsonMapper.ToObject(data);
        // A status of 0 or a non-array data field both show the wrong-code alert. Only an array
        // reaches SDKLinkUI.addUserItemByJsonData.
        if (string.Empty + outerJaonObj["status"] == "0" || !outerJaonObj["data"].IsArray)
        {
            UITipsShow.self.showAlertTip("Please enter the right code！");
            return;
        }

        SDKLinkUI.addUserItemByJsonData(outerJaonObj["data"]);

    }

    public void OpenKefu()
    {
        if (null != mJavaClass)
        {
            mJavaClass.CallStatic("showKefu");
        }
    }
    public string getChannelID()
    {
        string channelCode = string.Empty;
        if (null != mJavaClass)
        {
            // Stays empty when the SDK is not initialized, which makes IsCP and IsLianTong return
            // false.
            channelCode = mJavaClass.CallStatic<string>("getChannelId");
        }
        return channelCode;
    }
    public bool IsCP()
    {
        string channelCode = getChannelID();
        return (channelCode == "1000000" || channelCode == "2000000" || channelCode == "0002160" || channelCode == "0001142");
    }

    public bool IsLianTong()
    {
        return (getChannelID() == "2000000");
    }
    public bool IsDianXin()
    {
        // Reads only the gift switch set by onGotGameSwitches, not the channel id.
        return !IsCanShowGift();
    }
    public bool IsCanShowGift()
    {
        return GameDefine.isShowGift;
    }
    public AndroidJavaClass GetSDKJavaClass()
    {
        return mJavaClass;
    }
    public void getPuzzlePieceData()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            mJavaClass.CallStatic("getPuzzlePiecesT", "onGotPuzzlePieceData");
        }
        else
        {
            // Off Android, the drop request is treated as granted.
            ItemDropMgr.instance.ServerCallback(true);
        }
    }

    public void onGotPuzzlePieceData(string data)
    {
        if (data.Length == 0)
        {
            return;
        }
        Log.Info("{0}___onGotPuzzlePieceData = {1}", TAG, data);
        JsonData jsonObj = JsonMapper.ToObject(data);
        // Success needs both state and data to read 1. Any other value reports false to
        // ItemDropMgr.
        ItemDropMgr.instance.ServerCallback((string.Empty + jsonObj["state"] == "1") && (string.Empty + jsonObj["data"] == "1"));
    }

    private void initAdT()
    {
        // Player stats are pushed before the ad page is requested, so the native side has current
        // values.
        UpdatePlayer();

        if (Application.platform == RuntimePlatform.Android)
        {
            mJavaClass.CallStatic("getAdPage");
            Log.Info("{0}___getAdPage", TAG);
        }
    }

    public void openRank()
    {
        if (!PaymentSDK.getInstance().isHaveInternet)
        {
            UITipsShow.self.showAlertTip("No internet available");
            return;
        }
        UpdatePlayer();
        bool ret = false;
        if (null != mJavaClass)
        {
            ret = mJavaClass.CallStatic<bool>("getActivityPage");
        }
        // A false reply from the SDK and a missing handle both end in the Coming soon alert.
        if (!ret)
        {
            UITipsShow.self.showAlertTip("Coming soon！");
        }
        Log.Info("{0}___getActivityPage, result = {1}", TAG, ret);
    }

    public int GetUnReadMailCount()
    {
        int count = 0;
        if (Application.platform == RuntimePlatform.Android)
        {
            count = mJavaClass.CallStatic<int>("getNeverReadMailNum");
        }
        // Off Android the count stays 0.
        Log.Info("{0}___getNeverReadMailNum, count = {1}", TAG, count);
        return count;
    }

    public void OpenMailPage()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            UpdatePlayer();

            mJavaClass.CallStatic("getMailPage");
            Log.Info("{0}___getMailPage", TAG);
        }
    }

    private void UpdatePlayer()
    {
        // The level sent is that of the role saved under RoleID, and score is always sent as 0.
        // The ad, rank and mail requests call this first.
        int modelId = GameRecordUtil.GetInt("RoleID");

        if (Application.platform == RuntimePlatform.Android)
        {
            mJavaClass.CallStatic("setPlayerScore", 0);
            mJavaClass.CallStatic("setPlayerLevel", GameRecordUtil.GetRoleLevel(modelId));
            mJavaClass.CallStatic("setPlayerDayCharge", PayStatistics.Instance.DailyPay);
            mJavaClass.CallStatic("setPlayerTotalPrice", PayStatistics.Instance.TotalPrice);
            mJavaClass.CallStatic("setPlayerDropCount", GameTools.getItemList());
        }
    }

}
