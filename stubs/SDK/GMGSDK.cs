// Stand-in for the GMGSDK platform SDK (ads, promotions, logs): no real ad plays; every ad or video is reported as watched, and the logs go to the console.
using System;
using System.Collections.Generic;

public static class GMGSDK
{
	public delegate void AdVideoCallback(bool isSuccess, PushType type, AdPlayResultCode result, int cdTime);

	static SDKCallback callback;

	public static void Init(SDKCallback sdkCallback)
	{
		callback = sdkCallback;
		Console.WriteLine("GMGSDK: init");
	}

	// Positions below 0 are rewarded videos, the others ads (the game's VideoPosition).
	public static void ShowAdAndVideo(int pos, AdVideoCallback onDone)
	{
		PushType type = pos < 0 ? PushType.Video : PushType.Ad;
		Console.WriteLine("GMGSDK: " + type + " at position " + pos + " reported as watched");
		onDone(true, type, AdPlayResultCode.Success, 0);
	}

	// There is no promotion server: the list is empty.
	public static void GetGamePromotionData(bool refresh, int adPos, Action<List<GameShowData>> onData)
	{
		onData(new List<GameShowData>());
	}

	public static void SendGamePromotionLog(int adPos, int id)
	{
		Console.WriteLine("GMGSDK log: promotion shown, position " + adPos + ", id " + id);
	}

	public static void SendStartGameLog()
	{
		Console.WriteLine("GMGSDK log: game started");
	}

	public static void SendGameOverLog(bool result, int reliveCount, float mapId, float pointTotal, int gameTime, int coinTotal)
	{
		Console.WriteLine("GMGSDK log: game over, result " + result + ", revives " + reliveCount + ", map " + mapId + ", points " + pointTotal + ", time " + gameTime + ", coins " + coinTotal);
	}

	public static void SendConsumeLog(bool isConsume, int count, int type, int relatedType, int uiPath)
	{
		Console.WriteLine("GMGSDK log: consume " + count + " of " + type + " for " + relatedType + " on page " + uiPath);
	}

	public static void SendPageLog(bool pageType, string pageFrom, string pageTo, string pageRemark)
	{
		Console.WriteLine("GMGSDK log: page " + pageFrom + " -> " + pageTo + " (" + pageRemark + ")");
	}
}

// What the SDK asks the game and tells it (the game's SDKCallbackImpl).
public interface SDKCallback
{
	int GetGameLevel(bool isMax);
	int GetMaxScore();
	string GetUserData();
	void JumpPage(string data);
	void OnGotServerData(string data, List<GRewardItem> items);
	void OnMailCountChanged(int count);
	void ShowTips(string tip);
	void UseUIMode(int modeId);
}

public class GRewardItem
{
}

// A promoted game for an ad slot.
public class GameShowData
{
	public int id;
	public string icon;
	public string title;
	public Action<int> clickEvt;
}

public enum LTAdPos
{
}

public enum PushType
{
	Ad,
	Video
}

public enum AdPlayResultCode
{
	Success,
	CD
}
