/*
 * Acts as the persistent receiver for platform SDK callbacks and turns their string messages into
 * game actions. Awake registers the singleton, survives scene loads, initializes the SDK and log
 * flags, and reloads used discount strings from PlayerPrefs. Reward messages carry a JSON data
 * field that is either a comma-separated string or an array of type_id_count entries. Each entry
 * goes through addSingleItem, and the texts are shown in one alert. Discount purchases are
 * rejected if already used, paid through PaymentManager, and recorded only on success.
 */
using UnityEngine;
using System.Collections;
using System;
using ZPStudio;
using LitJson;

public class SDKLinkUI : MonoBehaviour
{
	public static SDKLinkUI Instance;

	//初始化信息，游戏中Android平台调用getInitSwitches返回值数据
	//{"status":1,"data":[1,1,1,1,1,1]}
	private string initStr_editor = "{'status':1,'data':[1,1,1,1,1,1]}";
	//当前折扣字符串保存
	private string cur_discount = string.Empty;

	//保存折扣子弹
	private ArrayList saveDiscountList = new ArrayList();

	private static string TAG = "SDKLinkUI";

	void Awake()
	{
        Instance = this;
		DontDestroyOnLoad(gameObject);

        AldeniaSDK.Instance.InitSDK();

        // 初始化日志
        LogSender.Instance.InitSDK();
        initLogFlag();

		//读取保存的折扣列表
		for (int i = 0; i < 1024; ++i)
		{
			string str = PlayerPrefs.GetString("discount" + i.ToString());
			if (str == string.Empty)
			{
				break;
			}
			else
			{
				saveDiscountList.Add(str);
			}
		}
	}

	public void initLogFlag()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
            // On Android the Java side is asked to answer through the onGotInitLog callback; until
            // it does, logsFlag stays null.
            AldeniaSDK.Instance.Android_CallStatic("getLogInitT", "onGotInitLog");
		}
		else
		{
			// Off Android the built-in reply with six flags set to 1 is used, so every log type
			// with id 1 to 6 is enabled.
			onGotInitLog(initStr_editor);
		}
	}

	public void onGotInitLog(string data)
	{
		LogSender.Instance.onGotInitLog(data);
	}

	public void onGotGameSwitches(string data)
	{
        AldeniaSDK.Instance.onGotGameSwitches(data);
	}

	public void onGotCDKeyData(string data)
	{
        AldeniaSDK.Instance.onGotCDKeyData(data);
    }

	public void giveUserReward(string data)
	{
		Log.Info("{0}___giveUserReward = {1}", TAG, data);

		if (string.Empty == data)
		{
			return;
		}

		JsonData jsdata = JsonMapper.ToObject(data);

		// A non-array data field is parsed as a comma-separated string; for example,
		// "1_5_10,3_0_4" adds 10 of item 5 and opens mission 4.
		if (!jsdata["data"].IsArray)
		{
			addUserItemByJsonData(jsdata["data"].ToString());
		}
		else
		{
			addUserItemByJsonData(jsdata["data"]);
		}
		
	}

	public void addUserItem(string data)
	{
		Log.Info("{0}___giveUserReward = {1}", TAG, data);

		if (string.Empty == data)
		{
			return;
		}

		JsonData jsdata = JsonMapper.ToObject(data);
		
		if (!jsdata["data"].IsArray)
		{
			addUserItemByJsonData(jsdata["data"].ToString());
		}
		else
		{
			addUserItemByJsonData(jsdata["data"]);
		}
	}

	public void reduceUserItems(string data)
	{
		Log.Info("{0}___reduceUserItems = {1}", TAG, data);

		// The input is itemId_count and is always applied as item type 1 with a negated count; for
		// example, "7_2" removes 2 of item 7.
		string[] itemInfos = data.Split('_');
		int itemType = int.Parse(itemInfos[0]);
		int itemCount = int.Parse(itemInfos[1]);

		string alertStr = addSingleItem(1, itemType, -itemCount);
		UITipsShow.self.showAlertTip(alertStr);
	}

	public void activityIconPath(string iconPath)
	{
		Log.Info("{0}___activityIconPath = {1}", TAG, iconPath);
	}

	//使用字符串奖励
	public static void addUserItemByJsonData(string data)
	{
		if (null == data)
		{
			return;
		}

        string[] itemInfos = data.Split(',');
		int itemsCount = itemInfos.Length;

        WDebug.WLog("兑换码物品数量");
		string countInfo = string.Format("{0}___addUserItem_count = {1}", TAG, itemsCount);
        WDebug.WLog(countInfo);

		string alertStr = string.Empty;

		for (int i = 0; i < itemsCount; i++)
		{
			string itemInfo = itemInfos[i];

            WDebug.WLog("兑换码物品信息");
			string item = string.Format("{0}___addUserItem_item = {1}", TAG, itemInfo);
            WDebug.WLog(item);

			string[] itemAttr = itemInfo.Split('_');
			int itemType = int.Parse(itemAttr[0]);
			int itemId = int.Parse(itemAttr[1]);
			int itemCount = int.Parse(itemAttr[2]);
			
			alertStr += addSingleItem(itemType, itemId, itemCount);
		}

		UITipsShow.self.showAlertTip(alertStr);

		if (UIManager.instance.IsPanelActive("PublicMenuPanel"))
		{
			PublicMenuPanel.self.UpdateCurrencyCount();
		}
	}

	//使用JSON奖励
	public static void addUserItemByJsonData(JsonData data)
	{
		if (null == data)
		{
			return;
		}

		int itemsCount = data.Count;

        WDebug.WLog("兑换码物品数量");
		string countInfo = string.Format("{0}___addUserItem_count = {1}", TAG, itemsCount);
        WDebug.WLog(countInfo);

		string alertStr = string.Empty;

		for (int i = 0; i < itemsCount; i++)
		{
			string itemInfo = data[i] + string.Empty;

            WDebug.WLog("兑换码物品信息");
			string item = string.Format("{0}___addUserItem_item = {1}", TAG, itemInfo);
            WDebug.WLog(item);

			string[] itemAttr = itemInfo.Split('_');
			int itemType = int.Parse(itemAttr[0]);
			int itemId = int.Parse(itemAttr[1]);
			int itemCount = int.Parse(itemAttr[2]);

			alertStr += addSingleItem(itemType, itemId, itemCount);
		}

		UITipsShow.self.showAlertTip(alertStr);

		if (UIManager.instance.IsPanelActive("PublicMenuPanel"))
		{
			PublicMenuPanel.self.UpdateCurrencyCount();
		}
	}

	//增加指定道具
	public static string addSingleItem(int type, int id, int count)
	{
		string alertStr = string.Empty;

		//Item
		switch (type)
		{
			// Type 1 adds or removes an item, and negative counts produce a consumption message.
			case 1:
				LTItem item = ItemManager.Instance.GetItem(id);
				item.AddCount(count);

				if (count > 0)
				{
					alertStr = "恭喜你获得" + item.name + "x" + count + "\n";
				}
				else
				{
					alertStr = "消耗：" + item.name + "x" + Mathf.Abs(count) + "\n";
				}
				
				break;
			//武器或角色加级效果
			case 2:
				// Type 2 adds to the item count as a level gain and reports only positive counts.
				LTItem roleItem = ItemManager.Instance.GetItem(id);
				roleItem.AddCount(count);

				if (count > 0)
				{
					alertStr = roleItem.name + "级别+" + count + "\n";
				}
				break;
			//关卡解锁
			case 3:
				// For mission unlocks, id 0 opens mission count only, id 1 opens missions 1 to
				// count, and id -1 opens all LevelSize missions. Other ids and types change
				// nothing and return an empty string.
				if (id == 0)
				{
					GameRecordUtil.SetMissionOpen(count);
					alertStr = "恭喜你开启第" + count + "关\n";
				}
				else if (id == 1)
				{
					for (int i = 1; i <= count; i++)
					{
						GameRecordUtil.SetMissionOpen(i);
					}
					alertStr = "恭喜你开启第1-" + count + "关\n";
				}
				else if (id == -1)
				{
					for (int i = 1; i <= ConfigManager.Instance.LevelSize; i++)
					{
						GameRecordUtil.SetMissionOpen(i);
					}
					alertStr = "恭喜你开启所有关卡\n";
				}

				break;
		}
		
		return alertStr;
	}

	//折扣支付
	public void discount(string str)
	{
		bool isSavedDiscount = false;

		//处理已经保存的折扣
		for (int i = 0; i < saveDiscountList.Count; ++i)
		{
			string item = saveDiscountList[i].ToString();
			// The whole raw string is compared, so only an identical message counts as a repeat.
			if (str == item)
			{
				isSavedDiscount = true;
				break;
			}
		}

		if (isSavedDiscount)
		{
			UITipsShow.self.showAlertTip("请勿重复领取！");
			return;
		}

		//保存当前折扣
		cur_discount = str;

		// cur_discount is a single field, so it holds only the latest discount started, and that
		// is the one recorded if a payment succeeds.
		JsonData json = JsonMapper.ToObject(str);

		ChargeID chargeId = (ChargeID)(int.Parse(json["chargeId"].ToString()));

		// json["data"] is handed to the callback as its param and holds the items to grant.
		PaymentManager.Instance.StartPayment(chargeId,
			new PaymentManager.PaymentCallback(SDKLinkUI.Instance.addUserItemByDiscount), json["data"]);

	}

	public void addUserItemByDiscount(ChargeID chargeId, bool isSuccess, object param)
	{
		// A failed payment records nothing, so the same discount can be tried again.
		if (!isSuccess)
		{
			return;
		}

		JsonData data = (JsonData)param;

		//保存折扣，之后不可用这个折扣购买
		PlayerPrefs.SetString("discount" + saveDiscountList.Count, cur_discount);
		saveDiscountList.Add(cur_discount);


		if (!data.IsArray)
		{
			addUserItemByJsonData(data.ToString());
		}
		else
		{
			addUserItemByJsonData(data);
		}
	}
	

	//Android跳转
	public void JumpIntoGameType(string strPage)
	{
		Log.Info("{0}___JumpIntoGameType = {1}", TAG, strPage);
	}

	public void GetNeverReadMailNum()
	{
		Log.Info("{0}___GetNeverReadMailNum", TAG);

		OpeningScene.self.updateMailCnt();
	}

}
