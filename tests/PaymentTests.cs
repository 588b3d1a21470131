// Purchases: real money through PaymentManager and the billing stand-in (unpaid, or paid as only a test may
// set it), and the branches of buying a role.
using Xunit;

public class PaymentTests
{
	[Fact]
	public void UnpaidPurchaseGrantsNothingAndTellsTheCaller()
	{
		MenuTests.EnterMainMenu();
		Play.Click("Role_Panel/Left");
		Play.Click("Role_Panel/BuyRole");
		Assert.False(GameRecordUtil.IsRoleOpen(2));
		Assert.Equal(1, GameRecordUtil.GetInt("RoleID"));
		Assert.Equal("熊大", Play.Label("Role_Panel/RoleName"));
		bool? paid = null;
		PaymentManager.Instance.StartPayment(ChargeID.Coins_10000, (id, ok, data) => paid = ok);
		Assert.False(paid);
		Assert.Equal(1500, Play.Coins);
	}

	[Fact]
	public void PaidPurchaseGrantsTheItem()
	{
		MenuTests.EnterMainMenu();
		PaymentSDK.AnswerPaid = true;
		Play.Click("Role_Panel/Upgrade/LevelFull");
		Assert.Equal(5, GameRecordUtil.GetRoleLevel(1));
		Assert.Equal("Full Level", Play.Label("Role_Panel/Upgrade/LevelAdd/Label"));
		Play.Click("Role_Panel/Left");
		Play.Click("Role_Panel/BuyRole");
		Assert.Equal(2, GameRecordUtil.GetRoleLevel(2));
		Assert.Equal("Lv2", Play.Label("Role_Panel/Nature/Level"));
		bool? paid = null;
		int coinsSeen = 0;
		PaymentManager.Instance.StartPayment(ChargeID.Coins_10000, (id, ok, data) => paid = ok, null, () => coinsSeen = Play.Coins);
		Assert.True(paid);
		Assert.Equal(11500, coinsSeen);
		Assert.Equal("11500", Play.Label("PublicMenuPanel/Coin"));
	}

	[Fact]
	public void DiamondRoleSpendsDiamondsOrOffersADiamondAd()
	{
		MenuTests.EnterMainMenu();
		for (int i = 0; i < 6; i++) Play.Click("Role_Panel/Left");
		Assert.Equal("警察熊二", Play.Label("Role_Panel/RoleName"));
		for (int i = 0; i < 10; i++) Play.Click("Role_Panel/BuyRole");
		Assert.Equal(100, Play.Diamonds);
		Assert.Equal(1500, Play.Coins);
		Assert.False(GameRecordUtil.IsRoleOpen(7));
		Play.Click("Role_Panel/BuyRole");
		Assert.Equal(0, Play.Diamonds);
		Assert.Equal(2, GameRecordUtil.GetRoleLevel(7));
	}
}
