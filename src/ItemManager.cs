using System.Collections.Generic;
using ZPStudio;

// Every item by id (a UICurrencyType value), and the item that stands for each role.
public class ItemManager : TSingleton<ItemManager>
{
	// Role ids 1..8 (HeroKind) and their items.
	static readonly UICurrencyType[] roleItems = { UICurrencyType.None, UICurrencyType.HeroXD, UICurrencyType.HeroGTQ,
		UICurrencyType.HeroXE, UICurrencyType.Gift_SX, UICurrencyType.ClothTeJing, UICurrencyType.ClothFBI,
		UICurrencyType.ClothJingCha, UICurrencyType.Gift_JJ };

	Dictionary<int, LTItem> items = new Dictionary<int, LTItem>();

	public void Init()
	{
		items.Clear();
		for (int i = 0; i < (int)UICurrencyType.MAX_CNT; i++)
		{
			UICurrencyType type = (UICurrencyType)i;
			string sprite = type == UICurrencyType.Coin ? "jinbi" : type == UICurrencyType.Diamond ? "zuanshi" : type.ToString();
			int roleId = System.Array.IndexOf(roleItems, type, 1);
			items[i] = new LTItem(i, type.ToString(), sprite, roleId > 0 ? roleId : 0);
		}
	}

	public LTItem GetItem(int id)
	{
		LTItem item;
		items.TryGetValue(id, out item);
		return item;
	}

	public UICurrencyType RoleId2ItemId(int roleId)
	{
		return roleId > 0 && roleId < roleItems.Length ? roleItems[roleId] : UICurrencyType.None;
	}

	// The highest mission that is open.
	public static int GetMaxUnLockLevel()
	{
		int max = 1;
		for (int i = 1; i <= ConfigManager.Instance.LevelSize; i++)
		{
			if (GameRecordUtil.IsMissionOpen(i))
				max = i;
		}
		return max;
	}
}
