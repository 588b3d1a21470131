// Calls made from outside: the platform's callbacks, sent by name to SDKLinkUI as the platform does,
// and the logs the game hands to the ad SDK.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SdkTests
{
	static void Send(string method, string data)
	{
		// RequireReceiver turns a missing handler into an error, so a callback name that SDKLinkUI
		// no longer handles fails the test instead of being silently dropped.
		SDKLinkUI.Instance.gameObject.SendMessage(method, data, SendMessageOptions.RequireReceiver);
	}

	[Fact]
	public void PlatformCallbacksGrantAndTakeItems()
	{
		Play.Start();
		// "1_2_500" adds 500 coins (1500 to 2000) and "3_1_6" opens mission 1-6; each grant adds
		// its own line to the tip.
		Send("giveUserReward", "{\"status\":1,\"data\":[\"1_2_500\",\"3_1_6\"]}");
		Assert.Equal(2000, Play.Coins);
		Assert.True(GameRecordUtil.IsMissionOpen(6));
		Assert.Equal("恭喜你获得Coinx500\n恭喜你开启第1-6关\n", Play.Tip);
		// addUserItem takes a comma-separated string rather than a JSON array; here "1_1_3" gives
		// 3 diamonds.
		Send("addUserItem", "{\"data\":\"1_1_3,2_8_1\"}");
		Assert.Equal(3, Play.Diamonds);
		Assert.Equal(2, GameRecordUtil.GetRoleLevel(1));
		// reduceUserItems takes a bare "2_100" with no JSON and takes 100 coins, so 2000 becomes
		// 1900.
		Send("reduceUserItems", "2_100");
		Assert.Equal(1900, Play.Coins);
		Assert.Equal("消耗：Coinx100\n", Play.Tip);
		// A CD key with status 1 grants its items: 3 diamonds plus 7 makes 10.
		Send("onGotCDKeyData", "{\"status\":1,\"data\":[\"1_1_7\"]}");
		Assert.Equal(10, Play.Diamonds);
		// Status 0 grants nothing and only shows the wrong-code tip.
		Send("onGotCDKeyData", "{\"status\":0,\"data\":[]}");
		Assert.Equal("Please enter the right code！", Play.Tip);
		// The label is cleared first, so the later "0" can only have come from the callback.
		OpeningScene.self.mailCount.text = "";
		Send("GetNeverReadMailNum", null);
		Assert.Equal("0", Play.Label("LogoMAIN/MailCount"));
		new SDKCallbackImpl().ShowTips("hello");
		Assert.Equal("hello", Play.Tip);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void DiscountIsGrantedOnceWhenPaid()
	{
		Play.Start();
		const string offer = "{\"chargeId\":35,\"data\":[\"1_1_50\"]}";
		// Without a confirmed payment the offer grants nothing.
		Send("discount", offer);
		Assert.Equal(0, Play.Diamonds);
		PaymentSDK.AnswerPaid = true;
		Send("discount", offer);
		Assert.Equal(50, Play.Diamonds);
		// After a restart that keeps the save, the same chargeId 35 is refused even though it is
		// paid, so the grant is recorded in the save.
		Play.Start(keepSave: true);
		PaymentSDK.AnswerPaid = true;
		Send("discount", offer);
		Assert.Equal(50, Play.Diamonds);
		Assert.Equal("请勿重复领取！", Play.Tip);
	}

	[Fact]
	public void GameSwitchesChangeThePurchaseTexts()
	{
		Play.Start();
		Send("onGotGameSwitches", "{\"status\":1,\"param\":{\"isopenactivity\":\"1\",\"ShowBtUI\":\"2\",\"isShowPayHint\":\"消失\",\"IsShowGift\":\"1_1_0_0_0_1\"}}");
		// A message with status 0 does not undo the switches set by the earlier message.
		Send("onGotGameSwitches", "{\"status\":0,\"param\":{\"isopenactivity\":\"0\"}}");
		Assert.True(GameDefine.isShowGift);
		Assert.True(UIManager.isShowGiftInCover && UIManager.isShowGiftInRole && UIManager.isShowGiftInDie);
		Assert.False(UIManager.isShowGiftInPet);
		Play.Click("LogoMAIN/Start");
		Assert.True(Play.Until(() => Play.Shown("Role_Panel")));
		Play.Click("Role_Panel/Left");
		Assert.Equal("领取", Play.Label("Role_Panel/BuyRole/BuyLabel"));
		Assert.Equal("", Play.Label("Role_Panel/BuyRole/CostDesc"));
	}

	[Fact]
	public void LogsGoOutThroughTheAdSdk()
	{
		MenuTests.EnterMainMenu();
		TmpRecordMgr.Instance.Reset(3);
		// Console output is captured so the SDK log lines can be checked, and the finally block
		// restores it even if a call throws.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try {
			LogSender.Instance.sendPageLog(1, "主菜单", "关卡选择", "备注");
			LogSender.Instance.sendCurrencyCostLog(UICurrencyType.Coin, 50, UICurrencyType.BoxOpen);
			Play.Click("PublicMenuPanel/StartGame");
			LogSender.Instance.sendCurrencyCostLog(UICurrencyType.Diamond, 280, UICurrencyType.UnlockAll);
			LogSender.Instance.sendDieLog(1);
		} finally {
			Console.SetOut(console);
		}
		string text = log.ToString();
		Assert.Contains("GMGSDK log: page 主菜单 -> 关卡选择 (备注)", text);
		// Coin is logged as currency 2 and Diamond as 1; the page is 1 before the StartGame click
		// and 7 after it.
		Assert.Contains("GMGSDK log: consume 50 of 2 for " + (int)UICurrencyType.BoxOpen + " on page 1\n", text);
		Assert.Contains("GMGSDK log: consume 280 of 1 for " + (int)UICurrencyType.UnlockAll + " on page 7\n", text);
		Assert.Contains("GMGSDK log: game over, result True, revives 0, map -1, points 0,", text);
	}

	// LogPageManager's own record, read as its Android calls would send it: the top page and the show counts.
	static object Pages(string field)
	{
		// LogPageManager is found by name in LogPage's assembly, and its fields are read by
		// reflection because they are not public.
		Type manager = typeof(LogPage).Assembly.GetType("LogPageManager");
		object instance = manager.GetProperty("Instance").GetValue(null);
		return manager.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(instance);
	}

	[Fact]
	public void OpenedPanelIsCountedAndIsTheTopPageUntilItCloses()
	{
		Play.Start();
		Assert.Equal(1, Pages("_curTopPage"));
		Play.Click("LogoMAIN/Help");
		// Opening Help makes page 16 the top page and counts one showing of it.
		Assert.Equal(16, Pages("_curTopPage"));
		Assert.Equal(1, ((Dictionary<int, int>)Pages("caching"))[16]);
		Play.Click("Panel_Help/Close");
		Assert.Equal(1, Pages("_curTopPage"));
		Assert.Empty(Engine.Exceptions);
	}
}
