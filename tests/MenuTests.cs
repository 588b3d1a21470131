// The menu jobs (A1-A15 of the jobs list), each through the screens a person clicks.
using UnityEngine;
using Xunit;

public class MenuTests
{
	static void EnterMainMenu()
	{
		Play.Start();
		Play.Click("LogoMAIN/Start");
		Assert.True(Play.Until(() => Play.Shown("Role_Panel") && Play.Shown("PublicMenuPanel")));
	}

	[Fact]
	public void StartShowsLoadingThenLogoWithANewSave()
	{
		Play.Start();
		Assert.Equal(1, GameRecordUtil.GetInt("RoleID"));
		Assert.Equal(1500, Play.Coins);
		Assert.True(ConfigManager.Instance.IsLoaded);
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
		Play.Click("Role_Panel/Left");
		Play.Wait(1);
		Assert.Equal(2, GameRecordUtil.GetInt("RoleID"));
		Assert.Equal("光头", Play.Label("Role_Panel/RoleName"));
		Play.Click("Role_Panel/Right");
		Play.Wait(1);
		Assert.Equal(1, GameRecordUtil.GetInt("RoleID"));
	}

	[Fact]
	public void ProgressIsKeptOverARestart()
	{
		EnterMainMenu();
		Play.Click("PublicMenuPanel/BuyCoin");
		Assert.Equal(2500, Play.Coins);
		Play.Start(keepSave: true);
		Assert.Equal(2500, Play.Coins);
	}
}
