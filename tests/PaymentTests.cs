// Purchases: real money through PaymentManager and the billing stand-in (unpaid, or paid as only a test may
// set it), and the branches of buying a role.
using System.Linq;
using UnityEngine;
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

	// The bundle offers (Suggests: roles 15, 16, gifts 33, 34, 43, 35, coins 4, diamonds 8): each shows only its own
	// pictures, whatever was shown before. Nothing in the menus opens this panel.
	[Fact]
	public void BundleOfferShowsOnlyTheFocusedBundlesPictures()
	{
		MenuTests.EnterMainMenu();
		UIManager.instance.ShowPanel("SuggestPanel");
		Play.Wait(0.5f);
		Transform show = Play.Panel("SuggestPanel").transform.Find("Show");
		System.Func<string> shown = () => string.Join(" ", show.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
		Play.Click("SuggestPanel/Right");
		Play.Click("SuggestPanel/Right");
		Assert.Equal("Star XD Stage AVTAR", shown());
		Play.Click("SuggestPanel/Left");
		Assert.Equal("AVTAR", shown());
		for (int i = 0; i < 4; i++) Play.Click("SuggestPanel/Right");
		Assert.Equal("Pet", shown());
		Play.Click("SuggestPanel/Right");
		Assert.Equal("Coins", shown());
	}

	// The shop highlights one of its gifts (Goodss 6..8) again when it reopens after a gift it lacks was chosen.
	// Nothing in the menus opens it.
	[Fact]
	public void ShopHighlightsAGiftAgainAfterAnUnknownOneWasChosen()
	{
		MenuTests.EnterMainMenu();
		UIManager.instance.ShowPanel("ToolsRelatePanel");
		Play.Wait(0.5f);
		ShopCreator.Instance.SetGiftSelected(ChargeID.Coins_10000);
		Assert.Null(ShopCreator.Instance.curShopFocus);
		UIManager.instance.HidePanel("ToolsRelatePanel");
		UIManager.instance.ShowPanel("ToolsRelatePanel");
		Assert.True(ShopCreator.Instance.curShopFocus.mHighbg.activeSelf);
		Assert.Empty(Engine.Exceptions);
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
