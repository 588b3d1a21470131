using System.Collections.Generic;
using ZPStudio;

// The record of one run of a mission: the mission, its stars, revives and counters. Reset starts the next run.
public class TmpRecordMgr : TSingleton<TmpRecordMgr>
{
	public int CurrentMission;
	public int Star;
	public int ReliveCount;
	public int rewardNum;
	public bool isBoos;
	public bool isOverNext;
	public bool CanPopBuyRoleUI;
	// The role played before a change of role in the level and its health (0: none), and the role changed to (-1: none).
	public int OldRoleId;
	public int OldHp;
	public int ChangeRoleId = -1;
	public PlayerStat playerStat = new PlayerStat();
	// Items used up in this run: item id (a UICurrencyType value) to count.
	public Dictionary<int, int> costItems = new Dictionary<int, int>();

	// playerStat is reset in place, so the panels listening to its statEvent keep hearing it.
	public void Reset(int mission)
	{
		CurrentMission = mission;
		Star = 0;
		ReliveCount = 0;
		rewardNum = 0;
		isBoos = false;
		costItems.Clear();
		playerStat.Init();
	}

	public bool isTaskComplete()
	{
		TaskConfig task = ConfigManager.Instance.GetTaskConfig(CurrentMission);
		return task != null && playerStat.Enemy >= task.need;
	}

	public void AddCostItem(int itemId, int count)
	{
		int old;
		costItems.TryGetValue(itemId, out old);
		costItems[itemId] = old + count;
	}
}
