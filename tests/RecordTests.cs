// The rules the menu jobs rest on: GameRecordUtil's currency, role and mission records, and DataUtil's saved table.
using Xunit;

public class RecordTests
{
	[Fact]
	public void CurrencyIsSpentOnlyWhenItCoversThePriceAndNeverGoesBelowZero()
	{
		Play.Start();
		// Play.Start gives a fresh save with 1500 coins, so a price of 1501 is refused and leaves
		// the balance untouched, while exactly 1500 is accepted and leaves 0.
		Assert.False(GameRecordUtil.CostCurrency(UICurrencyType.Coin, 1501));
		Assert.Equal(1500, Play.Coins);
		Assert.True(GameRecordUtil.CostCurrency(UICurrencyType.Coin, 1500));
		Assert.Equal(0, Play.Coins);
		GameRecordUtil.AddCurrency(UICurrencyType.Diamond, 5);
		// Adding -8 to a balance of 5 would give -3; the balance is clamped at 0, and the call
		// returns that clamped value.
		Assert.Equal(0, GameRecordUtil.AddCurrency(UICurrencyType.Diamond, -8));
		Assert.Equal(0, Play.Diamonds);
		// A fresh save also starts with 6 of the Tools1_Apple currency.
		Assert.Equal(6, GameRecordUtil.GetCurrency(UICurrencyType.Tools1_Apple));
	}

	[Fact]
	public void RoleLevelsStayWithinTheMaximumAndNeverFall()
	{
		Play.Start();
		Assert.False(GameRecordUtil.IsRoleOpen(3));
		Assert.False(GameRecordUtil.IsHasRoleLevelMoreThan2());
		GameRecordUtil.AddRoleLevel(3, 2);
		Assert.True(GameRecordUtil.IsRoleOpen(3));
		Assert.True(GameRecordUtil.IsHasRoleLevelMoreThan2());
		// A lower level is ignored: role 3 stays at 2, and the call returns the level that was
		// kept.
		Assert.Equal(2, GameRecordUtil.SetRoleLevel(3, 1));
		// Adding 9 to level 2 would give 11, but the result is capped at 5.
		Assert.Equal(5, GameRecordUtil.AddRoleLevel(3, 9));
		// Opening one role does not count as owning every role.
		Assert.False(GameRecordUtil.IsGetAllRole());
	}

	[Fact]
	public void MissionsKeepTheirBestResultAndStarsOpenTheNext()
	{
		Play.Start();
		Assert.True(GameRecordUtil.IsMissionOpen(1));
		Assert.False(GameRecordUtil.IsMissionPass(1));
		// Passing with 0 stars still marks the mission as passed.
		GameRecordUtil.SetMissionPass(1, 0);
		Assert.True(GameRecordUtil.IsMissionPass(1));
		Assert.Equal(0, GameRecordUtil.GetMissionStar(1));
		GameRecordUtil.SetMissionPass(1, 2);
		// The later, weaker result of 1 star does not replace the best result of 2.
		GameRecordUtil.SetMissionPass(1, 1);
		Assert.Equal(2, GameRecordUtil.GetMissionStar(1));
		Assert.Equal(2, GameRecordUtil.GetTotalMissionStar());
		// With 2 stars in total, mission 6 is unlocked but mission 7 is not.
		Assert.True(MissionItem.IsUnlock(6));
		Assert.False(MissionItem.IsUnlock(7));
		Assert.Equal(1, ItemManager.GetMaxUnLockLevel());
	}

	[Fact]
	public void SavedTableComesBackOnTheSameDeviceOnly()
	{
		Play.Start();
		GameRecordUtil.SetMissionPass(2, 3);
		GameRecordUtil.SetPassWorld(1, true);
		// Restarting twice with the save kept shows that the table survives more than a single
		// reload.
		Play.Start(keepSave: true);
		Play.Start(keepSave: true);
		Assert.Equal(3, GameRecordUtil.GetMissionStar(2));
		Assert.True(GameRecordUtil.GetPassWorld(1));
		// Once the stored "secret key" value changes, the saved table is rejected on the next
		// start, and the records fall back to a fresh save with 1500 coins.
		DataUtil.SetString("secret key", "another device");
		Play.Start(keepSave: true);
		Assert.Equal(0, GameRecordUtil.GetMissionStar(2));
		Assert.False(GameRecordUtil.GetPassWorld(1));
		Assert.Equal(1500, Play.Coins);
	}
}
