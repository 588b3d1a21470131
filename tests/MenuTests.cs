// The menu jobs, each through the screens a person clicks.
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// PaymentTests also uses this. Each call is a new run that clicks Start and waits, up to
	/// Until's default of 10 s, for both menu panels.
	/// </summary>
	internal static void EnterMainMenu()
	{
		Play.Start();
		Play.Click("LogoMAIN/Start");
		Assert.True(Play.Until(() => Play.Shown("Role_Panel") && Play.Shown("PublicMenuPanel")));
	}

	const string Envelope = "PublicMenuPanel/HongBao/HongBaoDialog";
	/// <summary>
	/// Row paths to the mission items of the first two worlds. World2's level01 is mission 5, which
	/// is what Unlock opens below.
	/// </summary>
	const string World1 = "Panel_MISSION_New/Scroll/World 00/Row4/", World2 = "Panel_MISSION_New/Scroll/World 01/Row6/";

	[Fact]
	public void StartShowsLoadingThenLogoWithANewSave()
	{
		Play.Start();
		LoadingPanel loading = Play.Panel("Panel_LOADING").GetComponent<LoadingPanel>();
		// A new save has role 1 and 1500 coins, and the percent text carries four leading spaces.
		Assert.StartsWith("提示", loading.tips.text);
		Assert.Equal("    100%", loading.percent.text);
		Assert.Equal(1, GameRecordUtil.GetInt("RoleID"));
		Assert.Equal(1500, Play.Coins);
		Assert.True(ConfigManager.Instance.IsLoaded);
		// Reflection collects every non-public instance dictionary field of ConfigManager. There
		// must be exactly 12 and none may be empty, so any table left unloaded fails here.
		var tables = typeof(ConfigManager).GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
			.Where(f => typeof(IDictionary).IsAssignableFrom(f.FieldType)).Select(f => (IDictionary)f.GetValue(ConfigManager.Instance)).ToList();
		Assert.Equal(12, tables.Count);
		Assert.All(tables, t => Assert.NotEmpty(t));
		Assert.Empty(ConfigManager.Instance.GetRoleChangeList(0));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void LogoStartEntersTheRoleScreenWithCurrencies()
	{
		EnterMainMenu();
		Assert.Equal("1500", Play.Label("PublicMenuPanel/Coin"));
		Assert.Equal("0", Play.Label("PublicMenuPanel/Diamond"));
		Assert.Equal("熊大", Play.Label("Role_Panel/RoleName"));
	}

	[Fact]
	public void NextRoleIsSavedAndShown()
	{
		EnterMainMenu();
		// Left saves role 2 at once and Right saves role 1 again. The labels show role 2 unowned
		// with its money price, and role 1 at Lv1.
		Play.Click("Role_Panel/Left");
		Play.Wait(1);
		Assert.Equal(2, GameRecordUtil.GetInt("RoleID"));
		Assert.Equal("光头", Play.Label("Role_Panel/RoleName"));
		Assert.Equal("未解锁", Play.Label("Role_Panel/Nature/Level"));
		Assert.Equal("资费6元", Play.Label("Role_Panel/BuyRole/CostDesc"));
		Play.Click("Role_Panel/Right");
		Play.Wait(1);
		Assert.Equal(1, GameRecordUtil.GetInt("RoleID"));
		Assert.Equal("Lv1", Play.Label("Role_Panel/Nature/Level"));
	}

	[Fact]
	public void BuyingACoinRoleSpendsCoinsOrOffersAnAd()
	{
		EnterMainMenu();
		Play.Click("Role_Panel/Left");
		Play.Click("Role_Panel/Left");
		// Two Lefts reach role 3, whose price label is "  3000" with two leading spaces. Each
		// click below 3000 coins adds 1000 instead of buying: 1500 → 2500 → 3500. The third click
		// buys for 3000, leaving 500, and the role starts at level 2.
		Assert.Equal("  3000", Play.Label("Role_Panel/BuyRole/Price"));
		Play.Click("Role_Panel/BuyRole");
		Assert.Equal(2500, Play.Coins);
		Assert.False(GameRecordUtil.IsRoleOpen(3));
		Play.Click("Role_Panel/BuyRole");
		Play.Click("Role_Panel/BuyRole");
		Assert.Equal(500, Play.Coins);
		Assert.Equal(2, GameRecordUtil.GetRoleLevel(3));
		Assert.Equal("Lv2", Play.Label("Role_Panel/Nature/Level"));
		Assert.Equal("500", Play.Label("PublicMenuPanel/Coin"));
	}

	[Fact]
	public void UpgradingARoleRaisesItsLevelForCurrency()
	{
		EnterMainMenu();
		Play.Click("Role_Panel/Upgrade/LevelAdd");
		// The first Update reaches level 2 with coins still at 1500. The next costs 2000: the
		// first click adds 1000 (2500), and the second spends 2000 (500) for level 3. UpdateAll
		// with no diamonds gives 10 diamonds and leaves the level unchanged.
		Play.Click("RoleupPanel/all/Update");
		Assert.Equal(2, GameRecordUtil.GetRoleLevel(1));
		Assert.Equal(1500, Play.Coins);
		Assert.Equal("2000", Play.Label("RoleupPanel/all/Update/UpdateCost"));
		Play.Click("RoleupPanel/all/Update");
		Assert.Equal(2500, Play.Coins);
		Play.Click("RoleupPanel/all/Update");
		Assert.Equal(500, Play.Coins);
		Assert.Equal(3, GameRecordUtil.GetRoleLevel(1));
		Assert.Equal("Lv3", Play.Label("Role_Panel/Nature/Level"));
		Play.Click("RoleupPanel/all/UpdateAll");
		Assert.Equal(10, Play.Diamonds);
		Assert.Equal(3, GameRecordUtil.GetRoleLevel(1));
		Play.Click("RoleupPanel/all/Close");
		Assert.False(Play.Shown("RoleupPanel"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void WatchingAnAdGivesCurrency()
	{
		EnterMainMenu();
		Play.Click("PublicMenuPanel/BuyCoin");
		Assert.Equal("2500", Play.Label("PublicMenuPanel/Coin"));
		Assert.Equal("Recieve 1000 coins from watching ads", Play.Tip);
		Play.Click("PublicMenuPanel/BuyDiamond");
		// Two diamond clicks give 20 diamonds in all, 10 each, matching the last tip.
		Play.Click("Role_Panel/FreeDiamond");
		Assert.Equal(20, Play.Diamonds);
		Assert.Equal("20", Play.Label("PublicMenuPanel/Diamond"));
		Assert.Equal("Recieve 10 diamonds from watching ads", Play.Tip);
	}

	[Fact]
	public void UnpaidRedEnvelopeOfferGrantsNothingAndStaysUsable()
	{
		EnterMainMenu();
		Play.Click("PublicMenuPanel/HongBao");
		// Opening and closing once first checks that the dialog can be reopened. The Ok click
		// gives nothing because Play.Start sets the billing answer to unpaid. The dialog stays up
		// until Close, which clears Instance and leaves time scale at 1.
		Play.Click(Envelope + "/Close");
		Play.Click("PublicMenuPanel/HongBao");
		Assert.Equal("15元购买", Play.Label(Envelope + "/Ok/OkLabel"));
		Play.Click(Envelope + "/Ok");
		Assert.Equal(0, Play.Diamonds);
		Assert.NotNull(HongBaoDialog.Instance);
		Play.Click(Envelope + "/Close");
		Assert.Null(HongBaoDialog.Instance);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ChoosingAnOpenMissionLoadsIt()
	{
		EnterMainMenu();
		Play.Click("PublicMenuPanel/StartGame");
		Assert.True(Play.Shown("Panel_MISSION_New"));
		Assert.False(Play.Shown("Role_Panel"));
		Assert.Equal("0", Play.Label("Panel_MISSION_New/Stars"));
		// World 1's first level shows stars and no lock, while World 2's first level shows a lock.
		// Clicking the first sets mission 1 and loads guanka01.
		Assert.NotNull(Program.FindUI(World1 + "level01/Stars"));
		Assert.Null(Program.FindUI(World1 + "level01/lock"));
		Assert.NotNull(Program.FindUI(World2 + "level01/lock"));
		Play.Click(World1 + "level01");
		Assert.True(Play.Until(() => Play.Shown("game_START")));
		Assert.Equal(1, TmpRecordMgr.Instance.CurrentMission);
		Assert.Equal("guanka01", Application.loadedLevelName);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void LockedMissionsOpenByAdOrAllForDiamonds()
	{
		EnterMainMenu();
		Play.Click("PublicMenuPanel/StartGame");
		Play.Click("Panel_MISSION_New/onRight");
		Play.Click(World2 + "level01");
		Assert.Equal("1", Play.Label("Panel_UNLOCK/StarsNeeded"));
		Play.Click("Panel_UNLOCK/Unlock");
		Assert.True(GameRecordUtil.IsMissionOpen(5));
		Assert.False(Play.Shown("Panel_UNLOCK"));
		Assert.Null(Program.FindUI(World2 + "level01/lock"));
		Play.Click(World2 + "level02");
		// Each of 28 UnlockAll clicks without enough diamonds adds 10, giving 28 × 10 = 280. The
		// 29th click spends all 280 and opens missions 1 to 40.
		for (int i = 0; i < 28; i++) Play.Click("Panel_UNLOCK/UnlockAll");
		Assert.Equal(280, Play.Diamonds);
		Assert.False(GameRecordUtil.IsMissionOpen(6));
		Play.Click("Panel_UNLOCK/UnlockAll");
		Assert.Equal(0, Play.Diamonds);
		Assert.All(Enumerable.Range(1, 40), m => Assert.True(GameRecordUtil.IsMissionOpen(m)));
		Assert.Null(Program.FindUI(World2 + "level02/lock"));
	}

	[Fact]
	public void AFullyStarredWorldGivesItsReward()
	{
		EnterMainMenu();
		Play.Click("PublicMenuPanel/StartGame");
		Play.Click("Panel_MISSION_New/Back");
		for (int m = 1; m <= 4; m++) GameRecordUtil.SetMissionPass(m, 3);   // as the first world's levels, which are scenes, would
		Play.Click("PublicMenuPanel/StartGame");
		// Four missions with 3 stars each total 12, which makes the first world's reward appear.
		// Claiming it gives 20 diamonds and sets pet show 0.
		Assert.Equal("12", Play.Label("Panel_MISSION_New/Stars"));
		Assert.True(Play.Until(() => Program.FindUI("Panel_MISSION_New/GetEggs") != null));
		Assert.Equal("20", Play.Label("Panel_MISSION_New/EggGift/EggDiamonds"));
		Play.Click("Panel_MISSION_New/GetEggs");
		Assert.Equal(20, Play.Diamonds);
		Assert.True(GameRecordUtil.GetPetShow(0));
	}

	[Fact]
	public void OpeningAChestSpendsCoinsAndGrantsItsRewards()
	{
		Play.Start();
		// ChestNum is set before the logo's Start, so the menu opens with one chest.
		GameRecordUtil.SetInt("ChestNum", 1);
		Play.Click("LogoMAIN/Start");
		Assert.True(Play.Until(() => Play.Shown("PublicMenuPanel")));
		Play.Click("PublicMenuPanel/Box");
		Assert.Equal("x1", Play.Label("BoxOpenPanel/all/ChestCount"));
		int coins = 0, diamonds = 0;
		// Each active gift's first label, minus its first character, is parsed as the amount.
		// Gifts with the "jinbi" sprite count as coins and the rest as diamonds.
		foreach (GameObject gift in Play.Panel("BoxOpenPanel").GetComponentInChildren<BoxControl>().GiftsItem.Where(g => g.activeSelf)) {
			int n = int.Parse(gift.GetComponentsInChildren<UILabel>(true)[0].text.Substring(1));
			if (gift.GetComponent<UISprite>().spriteName == "jinbi") coins += n; else diamonds += n;
		}
		Assert.True(coins + diamonds > 0);
		Play.Click("BoxOpenPanel/all/Open");
		// Opening spends 50 coins at once (1500 → 1450) and uses up the chest. The counted rewards
		// arrive once the panel closes.
		Assert.Equal(1450, Play.Coins);
		Assert.Equal(0, GameRecordUtil.GetInt("ChestNum"));
		Assert.True(Play.Until(() => !Play.Shown("BoxOpenPanel")));
		Assert.Equal(1450 + coins, Play.Coins);
		Assert.Equal(diamonds, Play.Diamonds);
		Assert.Equal((1450 + coins).ToString(), Play.Label("PublicMenuPanel/Coin"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ChestRollsPickEachAwardAtItsWeight()
	{
		EnterMainMenu();
		Play.Click("PublicMenuPanel/Box");
		BoxControl box = Play.Panel("BoxOpenPanel").GetComponentInChildren<BoxControl>();
		MethodInfo roll = typeof(BoxControl).GetMethod("CalculateAward", BindingFlags.NonPublic | BindingFlags.Instance);
		FieldInfo award = typeof(BoxControl).GetField("targetAward", BindingFlags.NonPublic | BindingFlags.Instance);
		int[] count = new int[7];
		// CalculateAward is private and its pick is read from targetAward, an index 0 to 6. Over
		// 10000 rolls, count / 100 is a percentage: index 0 weighs 25, so about 2500 hits are
		// expected, and 22% to 28% passes.
		for (int i = 0; i < 10000; i++) { roll.Invoke(box, null); count[(int)award.GetValue(box)]++; }
		float[] weight = { 25, 15, 15, 25, 10, 5, 5 };
		for (int i = 0; i < 7; i++) Assert.InRange(count[i] / 100f, weight[i] - 3, weight[i] + 3);
	}

	[Fact]
	public void RedEnvelopeFliesByAndGivesADiamond()
	{
		EnterMainMenu();
		Transform envelope = Program.FindUI("PublicMenuPanel/HongBao/Envelope").transform;
		Vector3 start = envelope.localPosition;
		// After 61 s of frames the envelope must have moved. The dialog shows X1 with time
		// stopped, and Ok then grants one diamond before the dialog closes.
		Play.Wait(61);
		Assert.NotEqual(start, envelope.localPosition);
		Play.Click("PublicMenuPanel/HongBao");
		Assert.Equal("X1", Play.Label(Envelope + "/Reward/RewardCount"));
		Assert.Equal(0f, Time.timeScale);
		Play.Click(Envelope + "/Ok");
		Assert.Equal(1, Play.Diamonds);
		Assert.Equal("1", Play.Label("PublicMenuPanel/Diamond"));
		Assert.True(Play.Until(() => HongBaoDialog.Instance == null));
	}

	[Fact]
	public void HelpAndAboutOpenAndClose()
	{
		// Help and About are opened straight from the logo, without entering the menu.
		Play.Start();
		Play.Click("LogoMAIN/Help");
		Assert.NotEmpty(Play.Label("Panel_Help/HelpInfo"));
		Play.Click("Panel_Help/Close");
		Assert.False(Play.Shown("Panel_Help"));
		Play.Click("LogoMAIN/About");
		Assert.NotEmpty(Play.Label("Panel_ABOUT/AboutInfo"));
		Play.Click("Panel_ABOUT/Close");
		Assert.False(Play.Shown("Panel_ABOUT"));
		Assert.True(Play.Shown("LogoMAIN"));
	}

	[Fact]
	public void BackLeadsToTheLogoWhereTheBackKeyAsksToExit()
	{
		EnterMainMenu();
		// Back must return to the logo and hide both menu panels. Escape asks first: Cancel leaves
		// QuitRequested false, and only Sure sets it.
		Play.Click("PublicMenuPanel/Back");
		Assert.True(Play.Until(() => Play.Shown("LogoMAIN")));
		Assert.False(Play.Shown("Role_Panel") || Play.Shown("PublicMenuPanel"));
		Play.Key(KeyCode.Escape);
		Assert.True(Play.Shown("SureExitTimePanel"));
		Play.Click("SureExitTimePanel/Cancel");
		Assert.False(Play.Shown("SureExitTimePanel"));
		Assert.False(Engine.QuitRequested);
		Play.Key(KeyCode.Escape);
		Play.Click("SureExitTimePanel/Sure");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void ProgressIsKeptOverARestart()
	{
		EnterMainMenu();
		Play.Click("PublicMenuPanel/BuyCoin");
		Assert.Equal(2500, Play.Coins);
		// keepSave reuses the last save folder while the engine and statics are reset. Only the
		// saved 2500 coins can carry over.
		Play.Start(keepSave: true);
		Assert.Equal(2500, Play.Coins);
	}
}
