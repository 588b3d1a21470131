/*
 * Forwards game events to analytics. Payment logs go through an Android Java class, while death,
 * consumption and page logs call static GMGSDK methods directly. InitSDK creates the Java class on
 * Android only, and onGotInitLog stores per-type on/off flags from a JSON reply. checkConditions
 * gates payment logs on network access and those flags. sendPaymentLog builds a JSON of setter
 * names and values, which sendLog replays as static Java calls before triggering the send.
 */
using UnityEngine;
using ZPStudio;
using LitJson;

public class LogSender : TSingleton<LogSender>
{
	/// <summary>
	/// The values are the log ids; checkConditions reads logsFlag[id - 1], so CHARGE_TYPE 3 is
	/// controlled by the third flag.
	/// </summary>
	private enum LogType
	{
		DEATH_TYPE	= 1,//死亡日志
		CONSUME_TYPE	= 2,//消耗日志
		CHARGE_TYPE = 3,//计费日志
		OUTPUT_TYPE = 5,//产出数量日志
		SNAP_TYPE = 6,//截屏日志
		CLICK_TYPE = 7,//点击日志
		PAGE_TYPE = 8,//跳转日志
	}

	//UI界面在日志中的Id
	private enum UIPath
	{
		MainMenu = 1,//主菜单
		DieOver = 2,//死亡结算
		Lottery = 3,//抽奖
		ItemShop = 4,//道具商店
		CoinShop = 5,//金币商店
		PetShow = 6,//宠物展示
		Chapter = 7,//选择章节
		GameComplete = 8,//游戏结算
		RoleUp = 9,//升级宠物界面
		Other = 10,//其他
	}

	//得到界面Id
	private UIPath GetUIPath()
	{
		// The checks run in order and the first active panel wins, so an open RoleupPanel is
		// reported even if Role_Panel is also active.
		if (UIManager.instance.IsPanelActive("RoleupPanel"))
		{
			return UIPath.RoleUp;
		}
		else if (UIManager.instance.IsPanelActive("DieOverPanel")
			|| UIManager.instance.IsPanelActive("DieOver3Panel"))
		{
			return LogSender.UIPath.DieOver;
		}
		else if (UIManager.instance.IsPanelActive("Panel_MISSION_New"))
		{
			return LogSender.UIPath.Chapter;
		}
		else if (UIManager.instance.IsPanelActive("game_COMPLETE"))
		{
			return LogSender.UIPath.GameComplete;
		}
		else if (UIManager.instance.IsPanelActive("Role_Panel")) 
		{
			return LogSender.UIPath.MainMenu;
		}
		else
		{
			return LogSender.UIPath.Other;
		}
	}

	//Android日志类
	private AndroidJavaClass mJavaClass;
	//中断日志Flag 1：中断 0：不中断
    private int[] logsFlag;

	#region 初始化与Flag获得

	public void InitSDK()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			mJavaClass =
                new AndroidJavaClass("com.dorteza.gamecenter.sdk.offline.api.LogAPI");
		} 
	}

	public void onGotInitLog(string data)
	{
		Log.Info("LogSender___onGotInitLog = {0}", data);

		// An empty reply, or one whose status is not 1, leaves logsFlag as it was. It stays null
		// until a valid reply arrives, and until then checkConditions returns false.
		if (data.Length == 0)
		{
			return;
		}

		JsonData jsdata = JsonMapper.ToObject(data);

		// 获取log上传条件的status,是否开关开启
		if ((jsdata["status"] + string.Empty).Equals("1")
			&& jsdata["data"].IsArray)
		{
			JsonData flags = jsdata["data"];

			logsFlag = new int[flags.Count];

			for (int i = 0; i < flags.Count; i++)
			{
				// Each entry is parsed from its text form; for example, data [1,1,0] enables types
				// 1 and 2 and disables type 3.
				logsFlag[i] = int.Parse(flags[i] + string.Empty);
			}
		}
	}
	
	private bool checkConditions(int logid)
	{
        // 上传log条件，网络正常，游戏初始化能联网，logsFlag数组已经初始化
        if (PaymentSDK.getInstance().isHaveInternet
            && logsFlag != null                
            && 1 == logsFlag[logid - 1])
        {
            return true;
        }
        return false;
    }

	#endregion

	//给SDK提供log 发送数据
	private void sendLog(int type, JsonData json)
	{
		WDebug.WLog("LogSender___sendLog = " + json.ToJson());

		// Without the Java class, on other platforms or before InitSDK, the log is only written to
		// the debug output.
		if (null == mJavaClass)
		{
			return;
		}

		// Each key names a static Java setter. Int and long values are passed as int, doubles as
		// float and everything else as its string form. sendLogT with the type is called last,
		// after all setters.
		foreach (string key in json.Keys)
		{
			JsonData value = json[key];

			string valueStr = value.ToString();

			if (value.IsInt || value.IsLong)
			{
				mJavaClass.CallStatic(key, int.Parse(valueStr));
			}
			else if (value.IsDouble)
			{
				mJavaClass.CallStatic(key, float.Parse(valueStr));
			}
			else
			{
                mJavaClass.CallStatic(key, valueStr);
			}
		}

		mJavaClass.CallStatic("sendLogT", type, string.Empty);
	}

	#region 各种日志

	//死亡日志
	public void sendDieLog(int result)
	{
		// The value passed on is true only when result is 1.
		WDebug.WLog("发送结算日志");             
		//0表示成功，1表示失败
		bool _result = result==1;
		//复活次数
		int _reliveCount = TSingleton<TmpRecordMgr>.Instance.ReliveCount;
		//复活场景ID
		float _mapID = ResurrectPoint.current != null ? ResurrectPoint.current.resurrectId : -1;
		// Score and coins are scaled by their multipliers and truncated; for example, score 1000
		// with pointIncrease 1.5 gives 1500. Game time is whole seconds since the stored start
		// time, and the map id is -1 without a resurrect point.
		float _pointTotal = (int)(TSingleton<TmpRecordMgr>.Instance.playerStat.Score * TSingleton<TmpRecordMgr>.Instance.playerStat.pointIncrease);
		//游戏时间
		int _gameTime = (int)(Time.time - TSingleton<TmpRecordMgr>.Instance.playerStat.GameTime);
		//获得金币总数
		int _coinTotal = (int)(TSingleton<TmpRecordMgr>.Instance.playerStat.Coin * TSingleton<TmpRecordMgr>.Instance.playerStat.coinIncrease);

        GMGSDK.SendGameOverLog(_result, _reliveCount, _mapID, _pointTotal, _gameTime, _coinTotal);

	}

	//货币消耗日志
	public void sendCurrencyCostLog(UICurrencyType type, int count, UICurrencyType relatedType)
	{
		WDebug.WLog("发送货币消耗日志");

        // The current screen from GetUIPath is sent as its integer id.
        GMGSDK.SendConsumeLog(true, count, (int)type, (int)relatedType, (int)GetUIPath());
        
	}

	//界面跳转日志
	public void sendPageLog(int pageType, string pageFrom, string pageTo, string pageRemark)
	{
        WDebug.WLog("界面跳转日志从" + pageFrom + "到" + pageTo);

        // Only pageType 1 maps to true.
        bool _pageType = pageType == 1;
        GMGSDK.SendPageLog(_pageType, pageFrom, pageTo, pageRemark);

	}
	
	//计费日志
	public void sendPaymentLog(ChargeID chargeId)
	{
		WDebug.WLog("计费日志");
		
		int logId = (int)LogType.CHARGE_TYPE;

		// Payment logs are the only ones here gated by the SDK flags and network state.
		if (!checkConditions(logId))
		{
			return;
		}

		PayCost payCost = ConfigManager.Instance.GetPayConfig(chargeId);

		//当前Id玩家具体Id
		int currentId = GameRecordUtil.GetInt("RoleID");
		//当前Id玩家等级
		int currentLevel = GameRecordUtil.GetRoleLevel(currentId);



		// Charge ids not listed below keep type None and count 0. Role purchases log the current
		// role's item type, with its level as the count.
		UICurrencyType type = UICurrencyType.None;
		//数量
		int count = 0;

		//填补充值商品数量和付费玩家当前等级
		switch (chargeId)
		{
			case ChargeID.Coins_10000:
				type = UICurrencyType.Coin;
				count = 10000;
				break;
			case ChargeID.Coins_20000:
				type = UICurrencyType.Coin;
				count = 20000;
				break;
			case ChargeID.LevelUnLock:
				type = UICurrencyType.ChapterUnlock;
				break;
			case ChargeID.Diamond_50:
				type = UICurrencyType.Diamond;
				count = 50;
				break;
			case ChargeID.Diamond_120:
				type = UICurrencyType.Diamond;
				count = 120;
				break;
			case ChargeID.Diamond_200:
				type = UICurrencyType.Diamond;
				count = 200;
				break;
			case ChargeID.Diamond_300:
				type = UICurrencyType.Diamond;
				count = 300;
				break;
			case ChargeID.Gift_XD_SX:
				type = UICurrencyType.Gift_SX;
				count = 0;
				break;
            case ChargeID.Gift_XE_JJ:
                type = UICurrencyType.Gift_JJ;
				count = 0;
				break;
			case ChargeID.Gift_Pet:
				type = UICurrencyType.Gift_Pet;
				count = 0;
				break;
			case ChargeID.AllRoleUnlock:
				type = UICurrencyType.Gift_AllRole;
				count = 0;
				break;
			case ChargeID.SuperGift:
				type = UICurrencyType.Gift_First;
				count = 0;
				break;
			case ChargeID.RoleAdd2_3:
			case ChargeID.RoleAdd3_4:
			case ChargeID.RoleAdd4_5:
			case ChargeID.RoleAdd_Max:
			case ChargeID.RoleRevive:
			case ChargeID.Role_XD_SX:
			case ChargeID.Role_XE_JJ:
			case ChargeID.Role_XD_FBI:
			case ChargeID.Role_GTQ_TZB:
			case ChargeID.Role_GTQ:
				type = ItemManager.Instance.RoleId2ItemId(currentId);

				count = currentLevel;
				break;
			case ChargeID.Pet_EMO:
				type = UICurrencyType.Pet_EMo;
				count = 1;
				break;
			case ChargeID.Pet_Mao:
				type = UICurrencyType.Pet_Mao;
				count = 1;
				break;
			case ChargeID.Pet_Zhu:
				type = UICurrencyType.Pet_Zhu;
				count = 1;
				break;
			case ChargeID.Pet_ShiZi:
				type = UICurrencyType.Pet_ShiZi;
				count = 1;
				break;
			case ChargeID.Pet_XiongMao:
				type = UICurrencyType.Pet_XiongMao;
				count = 1;
				break;
			case ChargeID.Pet_TuZi:
				type = UICurrencyType.Pet_TuZi;
				count = 1;
				break;

			case ChargeID.FirstBulletGift:
				type = UICurrencyType.FirstBulletGift;
				count = 1;
				break;
			case ChargeID.BulletGift:
				type = UICurrencyType.BulletGift;
				count = 1;
				break;
		}

        string consumeDetail = string.Empty;
        if (payCost == null)
        {
            consumeDetail = "0_0_0_0_0_0";
        }
        else
        {
            consumeDetail = payCost.payType + "_" 
                            + (int)type + "_"
                            + count + "_" + currentLevel + "_0";
        }


        // -9999 marks that no game is running (PlayerControl.self is null); otherwise the current
        // mission is sent.
        int maxLevel = PlayerControl.self == null 
			? -9999 : TmpRecordMgr.Instance.CurrentMission;

		int unLockResult = ItemManager.GetMaxUnLockLevel();
        
        JsonData json = new JsonData();    // 日志传值方式：将日志相关参数统一使用json传值
        
        json["initLogT"] = logId;
        json["setChargeId"] = (int)chargeId;                // 充值商品ID
        // Sent as a double so sendLog passes the price as float; 0.0 when no pay config exists.
        json["setChargeMoney"] = payCost == null ? 0.0 : (double)payCost.GetYuanFloat();  // 应付金额元 
        json["setChargeLevel"] = maxLevel;                  // 充值时玩家当前关卡数 （不在游戏中时 maxLevel = -9999;）
        // Outside a game, an unlock result of 1 is sent as 0. For example, in mission 4 with
        // unlock result 3 the log holds level 4 and max level 3.
        json["setChargeMaxLevel"] = (maxLevel == -9999 && 1 == unLockResult? 0 : unLockResult); // 解锁关卡
        sendLog(logId, json);
		
	}

	#endregion
}
