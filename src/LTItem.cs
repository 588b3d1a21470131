// An item the player can be given; its id is a UICurrencyType value. Hero items stand for a role: they add
// role levels; every other item is a currency kept by GameRecordUtil.
public class LTItem
{
	public int id;
	public string name;
	public string spriteName;
	public int roleId;

	public LTItem(int id, string name, string spriteName, int roleId)
	{
		this.id = id;
		this.name = name;
		this.spriteName = spriteName;
		this.roleId = roleId;
	}

	public void AddCount(int count)
	{
		if (roleId > 0)
			GameRecordUtil.AddRoleLevel(roleId, count);
		else
			GameRecordUtil.AddCurrency((UICurrencyType)id, count);
	}
}
