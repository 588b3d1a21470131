// The in-level screens' jobs, each through the game's own classes and the panels
// a level opens, then the rules they rest on. The level's objects come from Resources/LevelObjects.prefab
// (test data: what a level's engine scene would hold); there is no physics, so the tests make the engine's trigger calls.
using UnityEngine;
using Xunit;
using static LevelTests;

/// <summary>
/// Tests drive the panels by UI path through Play.Click, Play.Label and Play.Shown, and move time
/// only through Play.Wait and Play.Until. The static helpers set up checkpoints, deaths, the boss
/// arena and the level's end.
/// </summary>
public class LevelScreenTests
{
	/// <summary>
	/// Active only asks whether Program.FindUI returns an object for the path.
	/// </summary>
	static bool Active(string path) { return Program.FindUI(path) != null; }

	// The talk screen's line at that path is typed out in full.
	static void Said(string path, string line)
	{
		// Play.Until waits for the label to match the whole line. The 0.2 s after it passes before
		// the caller goes on to click Next.
		UILabel label = Play.Panel("BossTalkPanel").transform.Find(path).GetComponent<UILabel>();
		Assert.True(Play.Until(() => label.text == line), "not said: " + line);
		Play.Wait(0.2f);
	}

	// A level with a checkpoint the hero has passed.
	static PlayerControl StartAtCheckpoint(int roleLevel = 1)
	{
		// roleLevel reaches role 1 through StartLevel's setup callback. Level 2 leads to the
		// DieOverPanel death screen, as the strong role's test shows.
		PlayerControl hero = Play.StartLevel(1, () => GameRecordUtil.SetRoleLevel(1, roleLevel));
		// Entering the checkpoint's ResurrectPoint child makes it the place a revive returns the
		// hero to.
		Enter(Spawn("Checkpoint", hero.transform.position).transform.Find("ResurrectPoint"), hero);
		return hero;
	}

	// The hero, no longer invincible from the last revive, is hit until it dies and its death screen shows.
	static void Die(PlayerControl hero, string screen)
	{
		Play.Wait(5.1f);
		// The loop ends at the first death however many hits the hero's health takes, so callers
		// need not know its health.
		while (!hero.isXiongdaDead) { hero.OnHurt(); Play.Wait(3.1f); }
		Assert.True(Play.Until(() => Play.Shown(screen)), screen + " did not come");
	}

	// Mission 4's boss and its arena, and the level's end the boss looks up.
	static Boss01 BossArena()
	{
		// The Game Complete at x 200 is the end the boss looks up. When the boss dies without its
		// door fought, the hero ends there.
		Spawn("Game Complete", new Vector3(200, 20, 0));
		return Spawn("BossArena", new Vector3(40, 20, 0)).GetComponentInChildren<Boss01>();
	}

	// The hero falls on the boss's head, each time after the last hit's flashing is over.
	static void Stomp(PlayerControl hero, Boss01 boss, int times)
	{
		for (int i = 0; i < times; i++) {
			// Waiting 2.1 s before each stomp lets the last hit's flashing pass. Three stomps take
			// the boss's x3 health to none.
			Play.Wait(2.1f);
			Enter(boss.transform.Find("Trigger"), hero);
		}
	}

	// The hero reaches the level's end, and its results come.
	static void Reach(PlayerControl hero)
	{
		Spawn("Music", Vector3.zero);
		// The level's end is entered where the hero stands. The state and the hidden play panel
		// change at once; the results screen comes later.
		Enter(Spawn("Game Complete", hero.transform.position).transform, hero);
		Assert.Equal(eGameState.mission_complete, GameState.state);
		Assert.False(Play.Shown("game_running"));
		Assert.True(Play.Until(() => Play.Shown("game_COMPLETE")), "the results did not come");
	}

	// The transformation screen, as the level's transformation stand opens it.
	static void OpenRoleSelect()
	{
		// The panel is opened straight through UIManager and given 0.5 s, without going through
		// the stand's trigger.
		UIManager.instance.ShowPanel("RoleSelectPanel");
		Play.Wait(0.5f);
	}

	/// <summary>
	/// When the boss is fought through its door, its death restores time and the door and keeps the
	/// level running, unlike the door-less fight further on.
	/// </summary>
	[Fact]
	public void BossShowsItsHealthHurtsTheHeroAndItsDeathOpensTheArenaDoor()
	{
		Boss01 boss = null;
		PlayerControl hero = Play.StartLevel(4, () => { GameRecordUtil.SetRoleLevel(1, 3); boss = BossArena(); });
		BossDoorTrigger door = boss.bossDoor;
		Assert.Equal("x3", Play.Label("boss_UI/HP"));

		// Entering the door marks the boss fight and, within 2 s, moves the door to its end
		// position.
		Enter(door, hero);
		Play.Wait(2);
		Assert.True(TmpRecordMgr.Instance.isBoos);
		Assert.Equal(door.end.position.y, door.door.position.y);

		// The Observer arms the weapon's collider, and a hit from the weapon takes the level 3
		// hero to 4 health.
		Enter(boss.transform.Find("Observer"), hero);
		Assert.True(boss.transform.Find("Weapon").GetComponent<Collider>().enabled);
		Enter(boss.transform.Find("Weapon"), hero);
		Assert.Equal(4, hero.RealHP);

		Stomp(hero, boss, 2);
		Assert.Equal("x1", Play.Label("boss_UI/HP"));
		// The third stomp hides the boss panel, turns off the boss's trigger and slows time to
		// 0.2. Once time is back to 1, within 30 s, the door is at its start again.
		Stomp(hero, boss, 1);
		Assert.False(Play.Shown("boss_UI"));
		Assert.False(boss.trigger.enabled);
		Assert.Equal(0.2f, Time.timeScale);
		Assert.True(Play.Until(() => Time.timeScale == 1f, 30));
		Assert.Equal(door.start.position.y, door.door.position.y);
		Assert.Equal(eGameState.running, GameState.state);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void BossTalkTakesTurnsByTheMissionsRowAndGivesBackTheControls()
	{
		Boss01 boss = null;
		PlayerControl hero = Play.StartLevel(4, () => boss = BossArena());
		// CameraUnLock(0) opens the talk. Lines alternate boss, hero, boss, with only the
		// speaker's side shown, and the third Next closes the talk and brings back the play panel.
		boss.CameraUnLock(0);
		Play.Wait(0.1f);
		Assert.True(Play.Shown("BossTalkPanel"));
		Assert.False(Play.Shown("game_running"));
		Assert.Equal("boss01", Program.FindUI("BossTalkPanel/Boss/Head").GetComponent<UISprite>().spriteName);
		Said("Boss/BossSays", "我是这里的守卫");
		Assert.False(Active("BossTalkPanel/Player"));

		Play.Click("BossTalkPanel/Next");
		Said("Player/PlayerSays", "那就来吧");
		Assert.False(Active("BossTalkPanel/Boss"));
		Play.Click("BossTalkPanel/Next");
		Said("Boss/BossSays", "想过去先打败我");
		Play.Click("BossTalkPanel/Next");
		Assert.False(Play.Shown("BossTalkPanel"));
		Assert.True(Play.Shown("game_running"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void BossFoughtWithoutItsDoorEndsTheLevelWhenItDies()
	{
		Boss01 boss = null;
		PlayerControl hero = Play.StartLevel(4, () => boss = BossArena());
		// Without the door, the third stomp completes the mission at once, counts one enemy and
		// puts the hero at the Game Complete's x of 200.
		Stomp(hero, boss, 3);
		Assert.Equal(eGameState.mission_complete, GameState.state);
		Assert.True(Play.Until(() => Play.Shown("game_COMPLETE"), 30));
		Assert.Equal(1, Stat.Enemy);
		Assert.Equal(200f, hero.transform.position.x);
		Assert.Empty(Engine.Exceptions);
	}

	// The boss runs into a wall 4 units to its right, past its capsule's radius.
	static void HitWallOnTheRight(BossBase boss)
	{
		// The wall carries the Wall tag. RequireReceiver makes Unity report an error if no script
		// on the boss takes OnCollisionEnter.
		var wall = new GameObject("Wall") { tag = "Wall" }.AddComponent<BoxCollider>();
		var contact = new[] { new ContactPoint { point = boss.transform.position + Vector3.right * 4 } };
		boss.SendMessage("OnCollisionEnter", new Collision { collider = wall, contacts = contact }, SendMessageOptions.RequireReceiver);
	}

	[Fact]
	public void BossesFacingAWallTheyRunIntoTurnAwayFromIt()
	{
		Boss01 boss = null;
		Boss04 snowman = null;
		Play.StartLevel(4, () => { boss = BossArena(); snowman = Spawn("Snowman", new Vector3(-40, 20, 0)).GetComponent<Boss04>(); });
		snowman.GetComponentInChildren<Animator>().Play("Walk"); // the snowman turns only while walking
		Play.Wait(0.1f);
		// Both bosses start facing right (1). A wall on the right turns them to -1, and a second
		// hit there, now behind them, leaves them at -1.
		foreach (BossBase b in new BossBase[] { boss, snowman }) {
			Assert.Equal(1, b.direction);
			HitWallOnTheRight(b);
			Assert.Equal(-1, b.direction);
			HitWallOnTheRight(b);
			Assert.Equal(-1, b.direction);
		}
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AHitOnABossDyingFromAKnockbackDoesNotKillItTwice()
	{
		Boss01 boss = null;
		PlayerControl hero = Play.StartLevel(4, () => boss = BossArena());
		// backTime 2 and a one-coin drop taken from the test data's Coin. The dying boss is hit
		// twice within that time, and TakeAll must find one coin, not two.
		boss.backTime = 2;
		boss.drop.coinCnt = 1;
		boss.drop.coinPrefab = ((GameObject)Resources.Load("LevelObjects")).transform.Find("Coin").gameObject;
		Stomp(hero, boss, 2);
		Play.Wait(2.1f);
		hero.ApplyAttack();
		Enter(boss.trigger, hero);
		Play.Wait(0.5f);
		Enter(boss.trigger, hero);
		Assert.True(Play.Until(() => Play.Shown("game_COMPLETE"), 30));
		Assert.Equal(1, TakeAll<CoinControl>());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ABossEntranceGoneWithItsSceneLeavesTheNextStartRunning()
	{
		PlayerControl hero = StartAtCheckpoint();
		// An EntranceTrigger destroyed at once, as if gone with its scene, must not keep the
		// replay from setting the state back to running.
		var entrance = new GameObject("Entrance");
		entrance.AddComponent<Animator>();
		entrance.AddComponent<EntranceTrigger>();
		Object.DestroyImmediate(entrance);
		hero.OnHurt();
		Assert.True(Play.Until(() => Play.Shown("DieOver3Panel")));
		Play.Click("DieOver3Panel/all/RePlay");
		Assert.Equal(eGameState.running, GameState.state);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void DeathOpensTheDeathScreenAndTheFreeReviveRaisesTheHeroAtTheCheckpoint()
	{
		PlayerControl hero = Play.StartLevel();
		GameObject checkpoint = Spawn("Checkpoint", hero.transform.position);
		Transform point = checkpoint.transform.Find("ResurrectPoint"), hidden = checkpoint.transform.Find("Hidden");
		Enter(point, hero);
		Enter(hidden, hero);
		// Passing the Hidden child turns its collider off, and the revive turns it back on.
		Assert.False(hidden.GetComponent<Collider>().enabled);
		// The hero is moved 50 units on, so the revive's return to the checkpoint shows in x.
		hero.transform.position += Vector3.right * 50;

		hero.OnHurt();
		Assert.True(hero.isXiongdaDead);
		Assert.Equal(eGameState.dead, GameState.state);
		Assert.True(Play.Until(() => Play.Shown("DieOver3Panel")));
		Assert.False(Play.Shown("game_running"));
		Assert.Equal("Free", Play.Label("DieOver3Panel/all/RePlay/Cost"));

		Play.Click("DieOver3Panel/all/RePlay");
		Assert.False(hero.isXiongdaDead);
		Assert.Equal(eGameState.running, GameState.state);
		Assert.Equal(point.position.x, hero.transform.position.x);
		// The free revive leaves 2 health and the 1500 coins untouched.
		Assert.Equal(2, hero.RealHP);
		Assert.True(hidden.GetComponent<Collider>().enabled);
		Assert.True(Play.Shown("game_running"));
		Assert.False(Play.Shown("DieOver3Panel"));
		Assert.Equal(1500, Play.Coins);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void RevivesAfterTheFreeOneCost500Then1000CoinsThenTenDiamondsOrAnAdForThem()
	{
		PlayerControl hero = StartAtCheckpoint();
		// price[i] and coins[i] trace the table: the free revive keeps 1500, x500 leaves 1000 and
		// x1000 leaves 0. After these three revives ReliveCount reads 2.
		string[] price = { "Free", "x500", "x1000" };
		int[] coins = { 1500, 1000, 0 };
		for (int i = 0; i < 3; i++) {
			Die(hero, "DieOver3Panel");
			Assert.Equal(price[i], Play.Label("DieOver3Panel/all/RePlay/Cost"));
			Play.Click("DieOver3Panel/all/RePlay");
			Assert.False(hero.isXiongdaDead);
			Assert.Equal(coins[i], Play.Coins);
		}
		Assert.Equal(2, TmpRecordMgr.Instance.ReliveCount);

		// The fourth death costs x10 diamonds. With none, the first click leaves the hero dead and
		// brings 10 diamonds, and the second click spends them on the revive.
		Die(hero, "DieOver3Panel");
		Assert.Equal("x10", Play.Label("DieOver3Panel/all/RePlay/Cost"));
		Play.Click("DieOver3Panel/all/RePlay");
		Assert.True(hero.isXiongdaDead);
		Assert.Equal(10, Play.Diamonds);
		Play.Click("DieOver3Panel/all/RePlay");
		Assert.False(hero.isXiongdaDead);
		Assert.Equal(0, Play.Diamonds);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ContinueRevivesForAPaidChargeOrDiamondsAndClosesTheDeathScreenAndUnpaidGrantsNothing()
	{
		PlayerControl hero = StartAtCheckpoint();
		Die(hero, "DieOver3Panel");
		Play.Click("DieOver3Panel/all/RePlay");
		Die(hero, "DieOver3Panel");
		// With AnswerPaid true, Continue revives the hero, closes the death screen and counts one
		// relive.
		PaymentSDK.AnswerPaid = true;
		Play.Click("DieOver3Panel/all/Continue");
		Assert.False(hero.isXiongdaDead);
		Assert.False(Play.Shown("DieOver3Panel"));
		Assert.True(Play.Shown("game_running"));
		Assert.Equal(1, TmpRecordMgr.Instance.ReliveCount);

		PaymentSDK.AnswerPaid = false;
		// With Diamond set and a cost of 10, Continue takes the 10 diamonds just added.
		GameDefine.DeadContinue = PayMethod.Diamond;
		GameDefine.DeadCost = 10;
		GameRecordUtil.AddCurrency(UICurrencyType.Diamond, 10);
		Die(hero, "DieOver3Panel");
		Play.Click("DieOver3Panel/all/Continue");
		Assert.False(hero.isXiongdaDead);
		Assert.Equal(0, Play.Diamonds);
		Assert.False(Play.Shown("DieOver3Panel"));
		Assert.True(Play.Shown("game_running"));

		// With DeadContinue 0 and no payment answered, Continue grants nothing: the hero stays
		// dead and the missions panel opens.
		GameDefine.DeadContinue = 0;
		Die(hero, "DieOver3Panel");
		Play.Click("DieOver3Panel/all/Continue");
		Assert.True(hero.isXiongdaDead);
		Assert.True(Play.Shown("Panel_MISSION_New"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void StrongRolesDeathScreenRevivesByTheSameTableAndItsCountdownGivesWayToTheOther()
	{
		PlayerControl hero = StartAtCheckpoint(2);
		// A role at level 2 dies to DieOverPanel instead, and its free revive restores 4 health.
		Die(hero, "DieOverPanel");
		Assert.False(Play.Shown("DieOver3Panel"));
		Assert.Equal("Free", Play.Label("DieOverPanel/Continue/Cost"));
		Play.Click("DieOverPanel/Continue");
		Assert.False(hero.isXiongdaDead);
		Assert.Equal(4, hero.RealHP);

		Die(hero, "DieOverPanel");
		Assert.Equal("500", Play.Label("DieOverPanel/Continue/Cost"));
		// The second death's 500 cost is left unpaid. After 61 s the countdown gives way to
		// DieOver3Panel at the same x500, with time running at 1.
		Play.Wait(61);
		Assert.False(Play.Shown("DieOverPanel"));
		Assert.True(Play.Shown("DieOver3Panel"));
		Assert.Equal("x500", Play.Label("DieOver3Panel/all/RePlay/Cost"));
		Assert.Equal(1f, Time.timeScale);

		// Close leaves the level for the role and menu panels. hero == null uses Unity's equality
		// for destroyed objects.
		Play.Click("DieOver3Panel/all/Close");
		Assert.True(Play.Until(() => Play.Shown("Role_Panel") && Play.Shown("PublicMenuPanel")));
		Assert.False(Play.Shown("DieOver3Panel"));
		Assert.True(hero == null);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PauseStopsTimeUntilResumeAndLevelsLeavesForTheMissions()
	{
		PlayerControl hero = Play.StartLevel();
		// The 5 s wait gets past the start, where pause is refused. While paused, the hero does
		// not move in a second of waiting.
		Play.Wait(5);
		Play.Click("game_running/Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Play.Shown("game_PAUSE"));
		Assert.False(Play.Shown("game_running"));
		Vector3 position = hero.transform.position;
		Play.Wait(1);
		Assert.Equal(position, hero.transform.position);

		Play.Click("game_PAUSE/Resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Play.Shown("game_PAUSE"));
		Assert.True(Play.Shown("game_running"));

		Play.Click("game_running/Pause");
		// Levels on the pause screen restores time and goes to the missions panel, then loads main
		// UI with the hero destroyed.
		Play.Click("game_PAUSE/Levels");
		Assert.True(Play.Shown("Panel_MISSION_New"));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Play.Until(() => hero == null && Application.loadedLevelName == "main UI"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PauseIsRefusedJustAfterTheStartAndWhenDeadAndRestartBeginsTheMissionAfresh()
	{
		PlayerControl hero = StartAtCheckpoint();
		// Right after the start, and again once the hero is dead, the pause click shows nothing
		// and time stays 1.
		Play.Click("game_running/Pause");
		Assert.False(Play.Shown("game_PAUSE"));
		Play.Wait(5);
		hero.OnHurt();
		Play.Click("game_running/Pause");
		Assert.False(Play.Shown("game_PAUSE"));
		Assert.Equal(1f, Time.timeScale);

		Assert.True(Play.Until(() => Play.Shown("DieOver3Panel")));
		Play.Click("DieOver3Panel/all/RePlay");
		Play.Wait(0.1f);
		// Star is set to 1 so that Restart's reset to 0 shows. Restart reloads guanka01 at its
		// start screen.
		TmpRecordMgr.Instance.Star = 1;
		Play.Click("game_running/Pause");
		Play.Click("game_PAUSE/Restart");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, TmpRecordMgr.Instance.Star);
		Assert.True(Play.Until(() => Play.Shown("game_START")));
		Assert.Equal("guanka01", Application.loadedLevelName);
		Assert.True(hero == null);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ReachingTheGoalRecordsTheStarsAndPaysFirstClearDiamondsTheTaskAndChests()
	{
		PlayerControl hero = Play.StartLevel();
		Enter(Spawn("Chest", hero.transform.position).transform, hero);
		Enter(Spawn("Chest", hero.transform.position).transform, hero);
		// The level has two chests, 2 stars and 2 enemies. The first clear records 2 stars and
		// pays 2 diamonds and 200 coins over the 1500, for 1700.
		TmpRecordMgr.Instance.Star = 2;
		Stat.Enemy = 2;
		Reach(hero);
		Assert.Equal(2, GameRecordUtil.GetMissionStar(1));
		Assert.Equal(2, Play.Diamonds);
		Assert.Equal("2", Play.Label("game_COMPLETE/center/Diamond/Diamonds"));
		Assert.Equal(1700, Play.Coins);

		Assert.True(Play.Until(() => Play.Shown("game_BoxOpen")));
		Assert.True(Active("game_COMPLETE/center/Stars/2"));
		Assert.False(Active("game_COMPLETE/center/Stars/3"));
		// Opening costs 100 (1700 to 1600) and uses up the chests. Its prize is more coins or more
		// diamonds; then the buttons show and ChestNum is 0.
		Assert.Equal("100", Play.Label("game_BoxOpen/all/Open/Cost"));
		Play.Wait(0.5f);
		Play.Click("game_BoxOpen/all/Open");
		Assert.Equal(1600, Play.Coins);
		Assert.Equal(0, Stat.Chest);
		Assert.True(Play.Until(() => !Play.Shown("game_BoxOpen")));
		Assert.True(Play.Coins > 1600 || Play.Diamonds > 2);
		Assert.True(Active("game_COMPLETE/center/Buttons"));
		Assert.Equal(0, GameRecordUtil.GetInt("ChestNum"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ASecondClearKeepsTheBestStarsAndPaysNoDiamondsNorAnUnmetTask()
	{
		// The mission was passed with 3 stars before. A 1-star clear keeps the 3, pays no diamonds
		// or coins, leaves the task at 0 with 1 enemy, and shows no level-up screen.
		PlayerControl hero = Play.StartLevel(1, () => GameRecordUtil.SetMissionPass(1, 3));
		TmpRecordMgr.Instance.Star = 1;
		Stat.Enemy = 1;
		Reach(hero);
		Assert.True(Play.Until(() => Active("game_COMPLETE/center/Buttons")));
		Assert.False(Play.Shown("game_update"));
		Assert.Equal(0, GameRecordUtil.GetInt("PlayerLevel"));
		Assert.Equal(3, GameRecordUtil.GetMissionStar(1));
		Assert.Equal(0, Play.Diamonds);
		Assert.False(Active("game_COMPLETE/center/Diamond"));
		Assert.Equal(1500, Play.Coins);
		Assert.Equal("0", Play.Label("game_COMPLETE/center/Enemy/Task"));
		Assert.True(Active("game_COMPLETE/center/Stars/1"));
		Assert.False(Active("game_COMPLETE/center/Stars/2"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void NextAfterTheFifthContinentsBossGoesOnAndAfterTheLastBossEndsAtTheMissions()
	{
		// Mission 31 is opened, so Next from 30 goes on to it. From 40, Next returns to the
		// missions panel and CurrentMission stays 40.
		PlayerControl hero = Play.StartLevel(30, () => GameRecordUtil.SetMissionOpen(31));
		Reach(hero);
		Assert.True(Play.Until(() => Active("game_COMPLETE/center/Buttons")));
		Play.Click("game_COMPLETE/center/Buttons/Next");
		Assert.Equal(31, TmpRecordMgr.Instance.CurrentMission);

		hero = Play.StartLevel(40);
		Reach(hero);
		Assert.True(Play.Until(() => Active("game_COMPLETE/center/Buttons")));
		Play.Click("game_COMPLETE/center/Buttons/Next");
		Assert.True(Play.Until(() => Play.Shown("Panel_MISSION_New")));
		Assert.Equal(40, TmpRecordMgr.Instance.CurrentMission);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TransformingIntoAnOwnedRoleSwapsTheHeroInPlaceKeepingItsHealth()
	{
		BianshenSelect stand = null;
		// Owning role 2 shows the stand's jgb and hides nlp.
		PlayerControl hero = Play.StartLevel(2, () => { GameRecordUtil.SetRoleLevel(2, 1); stand = Spawn("Bianshen", Vector3.zero).GetComponent<BianshenSelect>(); });
		Assert.True(stand.jgb.activeSelf);
		Assert.False(stand.nlp.activeSelf);
		// The hurt lets the swap be checked for keeping health: the new hero has 1.
		hero.OnHurt(0, true);
		float x = hero.transform.position.x;

		OpenRoleSelect();
		Assert.False(Play.Shown("game_running"));
		Assert.Equal(3, RoleSelectPanel.Instance.Roles.Count);
		Assert.Equal("光头", Play.Label("RoleSelectPanel/Roles/RoleSelectGrid/Name"));
		Assert.Equal("免费变身", Play.Label("RoleSelectPanel/Roles/RoleSelectGrid/Price"));
		// For an owned role the Coin button is free. The old hero is destroyed and the new one
		// takes its x, its health, RoleID 2 and the camera, and the panel gives back the play
		// screen.
		Play.Click("RoleSelectPanel/Roles/RoleSelectGrid/Coin");
		PlayerControl changed = PlayerControl.self;
		Assert.True(hero == null);
		Assert.Equal(x, changed.transform.position.x);
		Assert.Equal(1, changed.RealHP);
		Assert.Equal(2, GameRecordUtil.GetInt("RoleID"));
		Assert.Same(changed.transform, CameraControl.self.Target);
		Assert.False(Play.Shown("RoleSelectPanel"));
		Assert.True(Play.Shown("game_running"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AnUnpaidTransformKeepsTheHeroAndCanBeTriedAgain()
	{
		PlayerControl hero = Play.StartLevel();
		OpenRoleSelect();
		// An unowned role's price is charge 15's yuan. Clicking RMB without payment keeps the hero
		// and role 1 and leaves the panel open, with isClick false and ChangeRoleId -1.
		Assert.Equal(ConfigManager.Instance.GetPayConfig((ChargeID)15).GetYuan() + "元变身", Play.Label("RoleSelectPanel/Roles/RoleSelectGrid/Price"));
		Play.Click("RoleSelectPanel/Roles/RoleSelectGrid/RMB");
		Play.Wait(0.5f);
		Assert.Same(hero, PlayerControl.self);
		Assert.Equal(1, GameRecordUtil.GetInt("RoleID"));
		Assert.True(Play.Shown("RoleSelectPanel"));
		Assert.False(RoleSelectPanel.Instance.isClick);
		Assert.Equal(-1, TmpRecordMgr.Instance.ChangeRoleId);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ASecondTransformKeepsTheLevelsRoleAndHealthAndLeavingGivesTheRoleBack()
	{
		PlayerControl hero = Play.StartLevel(1, () => { GameRecordUtil.SetRoleLevel(2, 1); GameRecordUtil.SetRoleLevel(3, 1); });
		hero.OnHurt(0, true);
		OpenRoleSelect();
		Play.Click("RoleSelectPanel/Roles/RoleSelectGrid/Coin");
		Play.Wait(1.5f);
		OpenRoleSelect();
		Assert.Equal("熊二", Play.Label("RoleSelectPanel/Roles/RoleSelectGrid/Name"));
		Play.Click("RoleSelectPanel/Roles/RoleSelectGrid/Coin");
		Assert.Equal(3, GameRecordUtil.GetInt("RoleID"));
		// RoleID becomes 3, but OldRoleId stays 1, the role before the level, and health is still
		// 1. After the 5 s past the start, Home gives RoleID 1 back.
		Assert.Equal(1, TmpRecordMgr.Instance.OldRoleId);
		Assert.Equal(3, TmpRecordMgr.Instance.ChangeRoleId);
		Assert.Equal(1, PlayerControl.self.RealHP);

		Play.Wait(5);
		Play.Click("game_running/Pause");
		Play.Click("game_PAUSE/Home");
		Assert.True(Play.Until(() => Play.Shown("Role_Panel")));
		Assert.Equal(1, GameRecordUtil.GetInt("RoleID"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ClearReachingTheNextLevelsExperienceRaisesTheLevelAndPaysItsRowBeforeTheButtons()
	{
		// The player starts at level 1 with 3 experience, and the mission is already passed. The
		// clear raises the level to 2, shows the level-up screen and pays 400 coins and 3
		// diamonds. The results' buttons stay hidden until Back.
		PlayerControl hero = Play.StartLevel(1, () => {
			GameRecordUtil.SetMissionPass(1, 3);
			GameRecordUtil.SetInt("PlayerLevel", 1);
			GameRecordUtil.SetInt("PlayerExp", 3);
		});
		Reach(hero);
		Assert.True(Play.Until(() => Play.Shown("game_update")), "the level-up screen did not come");
		Assert.Equal(2, GameRecordUtil.GetInt("PlayerLevel"));
		Assert.Equal("3", Play.Label("game_update/center/Level"));
		Assert.Equal("+  400", Play.Label("game_update/center/Coin"));
		Assert.Equal("+  3", Play.Label("game_update/center/Diamond"));
		Assert.Equal(1500 + 400, Play.Coins);
		Assert.Equal(3, Play.Diamonds);
		Assert.False(Active("game_COMPLETE/center/Buttons"));

		Play.Click("game_update/center/Back");
		Assert.False(Play.Shown("game_update"));
		Assert.True(Active("game_COMPLETE/center/Buttons"));
		Assert.Empty(Engine.Exceptions);
	}
}
