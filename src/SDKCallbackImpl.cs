/*
 * Answers the SDK's callback queries: the current mission as the level whatever isMax is, a fixed
 * 10000 as top score, a fixed string as user data, and tips shown as alert tips; other callbacks
 * do nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using ZPStudio;
public class SDKCallbackImpl : SDKCallback {
	#region SDKCallback implementation

	public int GetGameLevel (bool isMax)
	{
        return TSingleton<TmpRecordMgr>.Instance.CurrentMission;
	}

	public int GetMaxScore ()
	{
        return 10000;
	}

	public string GetUserData ()
	{
        return "GetUserData";
	}

	public void JumpPage (string data)
	{
		
	}

	public void OnGotServerData (string data, List<GRewardItem> items)
	{
		
	}

	public void OnMailCountChanged (int count)
	{
		
	}

	public void ShowTips (string tip)
	{
        UITipsShow.self.showAlertTip(tip);
	}

	public void UseUIMode (int modeId)
	{
		
	}

	#endregion
}
