// The in-level jobs, each through the game's own classes as a level joins
// them. The level's objects come from Resources/LevelObjects.prefab (test data: what a level's engine scene
// would hold); there is no physics, so the tests make the engine's trigger and collision calls.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each fact begins a new run through Play and drives the level with the helpers below, which send
/// the trigger and collision messages the engine would send. All but one fact end by asserting that
/// the engine recorded no exceptions.
/// </summary>
public class LevelTests
{
	// One of the level's objects, placed as a scene would place it.
	internal static GameObject Spawn(string name, Vector3 position)
	{
		// Transform.Find with a plain name searches only the direct children of the prefab's root.
		// An unknown name gives null, and the next line then throws.
		Transform t = ((GameObject)Resources.Load("LevelObjects")).transform.Find(name);
		GameObject go = (GameObject)Object.Instantiate(t.gameObject, position, Quaternion.identity);
		// Instantiate names the copy with a "(Clone)" suffix. Setting the name back lets lookups
		// by the prefab child's name find it.
		go.name = name;
		return go;
	}

	// Two colliders meet and one is a trigger: the engine sends OnTriggerEnter to both (OnTriggerStay while
	// they stay).
	internal static void Enter(Component a, Component b, string message = "OnTriggerEnter")
	{
		// Each side gets the message with the other side's collider, so the order of a and b does
		// not matter. Passing "OnTriggerExit" or "OnTriggerStay" reuses the same pairing, and
		// DontRequireReceiver lets objects with no handler ignore the message.
		a.SendMessage(message, b.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
		b.SendMessage(message, a.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
	}

	// The hero touches a solid collider at a point: the engine sends OnCollisionEnter to both.
	internal static void Touch(PlayerControl hero, Component other, Vector3 point)
	{
		// The caller's point becomes the only contact, and its normal is always up. Each side's
		// Collision names the other side's collider, and both share this one contact array.
		var contact = new[] { new ContactPoint { point = point, normal = Vector3.up } };
		hero.SendMessage("OnCollisionEnter", new Collision { collider = other.GetComponent<Collider>(), contacts = contact }, SendMessageOptions.DontRequireReceiver);
		other.SendMessage("OnCollisionEnter", new Collision { collider = hero.GetComponent<Collider>(), contacts = contact }, SendMessageOptions.DontRequireReceiver);
	}

	// How many active objects carry a T, taking each away.
	internal static int TakeAll<T>() where T : Component
	{
		int n = 0;
		// Each pass finds one remaining T, destroys its whole GameObject and counts it, and the
		// result is 0 when none exist. DestroyImmediate is needed because Destroy waits until the
		// frame ends, so the find would keep returning the same object and the loop would not end.
		// Two Ts on one object count once.
		for (T c; (c = Object.FindObjectOfType<T>()) != null; n++) Object.DestroyImmediate(c.gameObject);
		return n;
	}

	/// <summary>
	/// This is the run's statistics object: the checks read Score, Enemy, Soul, Coin and NutCount
	/// from it.
	/// </summary>
	internal static PlayerStat Stat { get { return TmpRecordMgr.Instance.playerStat; } }

	[Fact]
	public void LevelStartsWithTheCurrentRolesHeroRunning()
	{
		PlayerControl hero = Play.StartLevel();
		// The skin must be the prefab configured for the saved role, and the hero must stand at
		// the PlayerType marker's x. The camera must follow it, the touch controls must be up, and
		// the visible blood pips must equal UIHP.
		Assert.Equal(ConfigManager.Instance.GetHeroPrefab(GameRecordUtil.GetInt("RoleID")), hero.roleSkin.name);
		Assert.Equal(Object.FindObjectOfType<PlayerType>().transform.position.x, hero.transform.position.x);
		Assert.Same(hero.transform, CameraControl.self.Target);
		Assert.True(InitPlayer.touch.activeInHierarchy);
		Assert.Equal(hero.UIHP, PlayPanel.self.bloods.Count(b => b.activeSelf));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AHeroWokenInASceneStartedWithoutTheBootObjectsGetsTheTestGamesHealth()
	{
		// boot: false skips Boot.prefab, so the hero prefab wakes with none of the menu's setup
		// and must still come up with 6 health.
		Play.Start(boot: false);
		var hero = ((GameObject)Object.Instantiate(Resources.Load("prefab/chr/xiongda"))).GetComponent<PlayerControl>();
		Assert.Equal(6, hero.RealHP);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void HeroWalksJumpsAndIsThrownByABouncePad()
	{
		PlayerControl hero = Play.StartLevel();
		// The hero first touches a Ground spawned beneath it, so it has a floor contact before
		// walking and jumping.
		Touch(hero, Spawn("Ground", hero.transform.position).transform, hero.transform.position);
		Vector3 start = hero.transform.position;
		// x = -50 pushes left, and after half a second the hero must be more than 5 units left of
		// where it started. The later jump and bounce pad must each lift it more than 5 units
		// within a quarter second.
		EasyJoystick.self.JoystickTouch = new Vector2(-50, 0);
		Play.Wait(0.5f);
		EasyJoystick.self.JoystickTouch = Vector2.zero;
		Assert.True(hero.transform.position.x < start.x - 5);

		float y = hero.transform.position.y;
		Play.Click("game_running/Jump");
		Play.Wait(0.25f);
		Assert.True(hero.transform.position.y > y + 5);

		y = hero.transform.position.y;
		Touch(hero, Spawn("BouncePad", hero.transform.position).transform, hero.transform.position);
		Play.Wait(0.25f);
		Assert.True(hero.transform.position.y > y + 5);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AReplacedHerosMoveControllerNoLongerTakesTheJoystick()
	{
		// The lambda runs after the scene loads and before the camera makes the hero. It gives
		// role 2 level 1, so the role panel has another role to switch to.
		Play.StartLevel(1, () => GameRecordUtil.SetRoleLevel(2, 1));
		// This keeps the first hero's controller. After the switch, MoveController.self must be a
		// different one that takes the joystick, while the old one stays still.
		MoveController old = MoveController.self;
		UIManager.instance.ShowPanel("RoleSelectPanel");
		Play.Wait(0.5f);
		Play.Click("RoleSelectPanel/Roles/RoleSelectGrid/Coin");
		EasyJoystick.self.JoystickTouch = new Vector2(50, 0);
		Play.Wait(0.1f);
		Assert.True(MoveController.self.isInMove);
		Assert.False(old.isInMove);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ThrowSpendsANutAndWithNoneLeftAnAdFillsThemUp()
	{
		PlayerControl hero = Play.StartLevel();
		// The run starts with no nuts. The first Throw only fills the saved Nut currency to
		// NutLimit, keeps time scale at 1 and throws nothing. The second Throw spends one: with a
		// limit of N, both the currency and the label read N - 1, and a ThrowItem exists.
		Assert.Equal(0, Stat.NutCount);
		Play.Click("game_running/Throw");
		int full = Stat.NutLimit();
		Assert.Equal(full, GameRecordUtil.GetCurrency(UICurrencyType.Nut));
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Object.FindObjectOfType<ThrowItem>());

		Play.Click("game_running/Throw");
		Play.Wait(0.5f);
		Assert.Equal(full - 1, GameRecordUtil.GetCurrency(UICurrencyType.Nut));
		Assert.Equal((full - 1).ToString(), Play.Label("game_running/Throw/NutCount"));
		Assert.NotNull(Object.FindObjectOfType<ThrowItem>());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void StompedMonsterDiesAddingScoreEnemyAndSoul()
	{
		PlayerControl hero = Play.StartLevel();
		// The monster stands 3 units to the right and gets 0.6 s of frames before the stomp on its
		// trigger. One stomp must add 20 score, one enemy and one soul, and bounce the hero.
		// Exactly one coin must have dropped 2 s later.
		Monster monster = Spawn("Monster", hero.transform.position + Vector3.right * 3).GetComponent<Monster>();
		Play.Wait(0.6f);
		Enter(monster.trigger, hero);
		Assert.Equal(20, Stat.Score);
		Assert.Equal(1, Stat.Enemy);
		Assert.Equal(1, Stat.Soul);
		Assert.True(hero.isBounce);
		Play.Wait(2f);
		Assert.Equal(1, TakeAll<CoinControl>());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void KilledMonsterDropsOneBigCoinAndAResetBringsItBackWhole()
	{
		PlayerControl hero = Play.StartLevel();
		Monster monster = Spawn("Monster", hero.transform.position + Vector3.right * 3).GetComponent<Monster>();
		// Pointing monster.monster at the Model child lets the test watch its visibility. SetHp(2)
		// means the kill needs the second stomp, which comes 5.1 s after the first.
		GameObject model = monster.transform.Find("Model").gameObject;
		monster.monster = model;
		monster.SetHp(2);
		Play.Wait(0.6f);
		Enter(monster.trigger, hero);
		Play.Wait(5.1f);
		Enter(monster.trigger, hero);
		Play.Wait(2f);
		Assert.False(model.activeSelf);
		Assert.Equal(1, TakeAll<CoinControl>());

		// ResetState must show the model again. One stomp afterwards must still leave Enemy at 1,
		// so the reset monster takes more than that stomp to kill.
		monster.ResetState();
		Assert.True(model.activeSelf);
		Play.Wait(0.1f);
		Enter(monster.trigger, hero);
		Assert.Equal(1, Stat.Enemy);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ShooterStompedDuringItsWindUpFiresNoBullet()
	{
		PlayerControl hero = Play.StartLevel();
		// The shooter stands 5 units right and its Trigger child is stomped after 1.5 s. TakeAll
		// then finds no MonsterBullet in the 2 s that follow.
		Spawn("Shooter", hero.transform.position + Vector3.right * 5);
		Play.Wait(1.5f);
		Enter(Object.FindObjectOfType<MonsterShootControl>().transform.Find("Trigger"), hero);
		Assert.True(hero.isBounce);
		Play.Wait(2f);
		Assert.Equal(0, TakeAll<MonsterBullet>());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PickedCoinAddsCoinsAndScoreAndAMagnetPropStartsTheMagnet()
	{
		PlayerControl hero = Play.StartLevel();
		// A ScoreManager is placed at the origin before the pickup, as a level's scene would hold
		// one.
		Spawn("ScoreManager", Vector3.zero);
		int coins = Play.Coins;
		// The big coin must be worth 10 coins and 100 score: with 1500 saved coins the label reads
		// "X 1510". Because the test writes coin == null, it uses Unity's overloaded equality,
		// which is true for a destroyed object, whereas a plain reference check would not be.
		GameObject coin = (GameObject)Object.Instantiate(ConfigManager.Instance.GetConfig<MonsterConfig>("MonsterConfig").bigCoin, hero.transform.position, Quaternion.identity);
		Play.Wait(0.1f);
		Enter(coin.GetComponent<CoinControl>(), hero);
		Play.Wait(0.1f);
		Assert.True(coin == null);
		Assert.Equal(coins + 10, Play.Coins);
		Assert.Equal(10, Stat.Coin);
		Assert.Equal(100, Stat.Score);
		Assert.Equal("X " + (coins + 10), Play.Label("game_running/Coin/Coins"));

		// The same Prop object is retyped as a magnet. The pickup must set magnetTime above 7 s
		// and show MagnetCD.
		PropTrigger magnet = Spawn("Prop", hero.transform.position).GetComponent<PropTrigger>();
		magnet.type = eProp.magnet;
		Enter(magnet, hero);
		Play.Wait(0.1f);
		Assert.True(hero.magnetTime > 7f);
		Assert.NotNull(Program.FindUI("game_running/MagnetCD"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void APickedCoinsEffectStartsWhereTheHeroIsOnTheScreen()
	{
		PlayerControl hero = Play.StartLevel();
		Spawn("ScoreManager", Vector3.zero);
		CoinControl coin = Spawn("Coin", hero.transform.position).GetComponent<CoinControl>();
		// With following off, the camera is moved by (5, 3, -30), so the hero is off-centre on
		// screen. The expected spot is the hero's screen point mapped through the UI camera, with
		// z set to 0.
		CameraControl.self.doFollow = false;
		Camera.main.transform.position += new Vector3(5, 3, -30);
		Play.Wait(0.1f);
		Enter(coin, hero);
		Vector3 at = UICamera.currentCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(hero.transform.position));
		Transform effect = Object.FindObjectOfType<CoinEffect>().transform;
		Assert.Equal(new Vector3(at.x, at.y, 0), effect.position);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void EachRisingFruitIsGoneWhenItsOwnRiseEnds()
	{
		Play.StartLevel();
		ScoreManager scores = Spawn("ScoreManager", Vector3.zero).GetComponent<ScoreManager>();
		// The same template rises twice, half a second apart, each for 1 s. The first rise ends at
		// 1.0 s and the second at 1.5 s, so at 2.0 s no "Fruit(Clone)" may remain under
		// game_running.
		var fruit = new GameObject("Fruit");
		scores.CraateFruit(fruit, 1f);
		Play.Wait(0.5f);
		scores.CraateFruit(fruit, 1f);
		Play.Wait(1.5f);
		Assert.Null(Play.Panel("game_running").transform.Find("Fruit(Clone)"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void BoxHitByTheHeadActsByItsType()
	{
		PlayerControl hero = Play.StartLevel();
		// head is 6 units above the hero's start, and the box sits 1 unit higher. After the jump,
		// the contact point is 6 units above the hero's current position. The hit must add
		// box.score, and within 0.5 s the box must be gone and one coin dropped.
		Vector3 head = hero.transform.position + Vector3.up * 6;
		Box box = Spawn("Box", head + Vector3.up).GetComponent<Box>();
		Play.Click("game_running/Jump");
		Play.Wait(0.1f);
		Touch(hero, box, hero.transform.position + Vector3.up * 6);
		Assert.Equal(box.score, Stat.Score);
		Play.Wait(0.5f);
		Assert.False(box.gameObject.activeSelf);
		Assert.Equal(1, TakeAll<CoinControl>());

		// The explodable box gets OnHead directly. It must create baozhafanwei(Clone) and still be
		// active after 0.1 s, but be gone by 3.6 s.
		Box bomb = Spawn("Box", head + Vector3.up).GetComponent<Box>();
		bomb.type = BoxType.explodableBox;
		bomb.SendMessage("OnHead", head, SendMessageOptions.DontRequireReceiver);
		Play.Wait(0.1f);
		Assert.NotNull(GameObject.Find("baozhafanwei(Clone)"));
		Assert.True(bomb.gameObject.activeSelf);
		Play.Wait(3.5f);
		Assert.False(bomb.gameObject.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PlatformCarriesTheHeroAndSpikesHurtOrKillIt()
	{
		PlayerControl hero = Play.StartLevel();
		GameObject platform = Spawn("MovingPlatform", hero.transform.position);
		// The hero touches the Board child and enters the platform's trigger. In 1.2 s it must be
		// carried 20 units right; precision 1 compares the values rounded to one decimal place.
		Touch(hero, platform.transform.Find("Board"), hero.transform.position);
		Enter(platform.transform, hero);
		float x = hero.transform.position.x;
		Play.Wait(1.2f);
		Assert.Equal(x + 20, hero.transform.position.x, 1);

		// After role 1 is set to level 3 and the hero is healed by 3, one spike hit must leave
		// RealHP at 4. A second spike with directDead kills outright and sets the game state to
		// dead.
		GameRecordUtil.SetRoleLevel(1, 3);
		hero.OnHeal(3);
		Enter(Spawn("Spikes", hero.transform.position).transform, hero);
		Assert.Equal(4, hero.RealHP);
		DeadTrigger deadly = Spawn("Spikes", hero.transform.position).GetComponent<DeadTrigger>();
		deadly.directDead = true;
		Enter(deadly, hero);
		Assert.True(hero.isXiongdaDead);
		Assert.Equal(eGameState.dead, GameState.state);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void LeftDownBoxesAreLaidOutLeftAndDownOfTheFirst()
	{
		Play.StartLevel();
		Transform boxes = Spawn("MoveBox", Vector3.zero).transform;
		// Box "2" sits one step left and down of the first box, and box "3" sits two steps left
		// and down.
		Assert.Equal(new Vector3(-1, -1, 0), boxes.Find("2").localPosition);
		Assert.Equal(new Vector3(-2, -2, 0), boxes.Find("3").localPosition);
	}

	[Fact]
	public void AHiddenCrowStaysHiddenWhileTheHeroIsBackInsideAndReturnsWhenItLeaves()
	{
		PlayerControl hero = Play.StartLevel();
		Transform crow = Spawn("Crow", hero.transform.position).transform;
		GameObject body = crow.Find("Body").gameObject;
		// Timeline: the hero enters In and the body hides. It leaves Out at 1.5 s and re-enters In
		// at 2.5 s. At 5.5 s the body must still be hidden; the hero leaves Out again, and at 9 s
		// the body must be back.
		Enter(crow.Find("In"), hero);
		Play.Wait(1.5f);
		Assert.False(body.activeSelf);
		Enter(crow.Find("Out"), hero, "OnTriggerExit");
		Play.Wait(1f);
		Enter(crow.Find("In"), hero);
		Play.Wait(3f);
		Assert.False(body.activeSelf);
		Enter(crow.Find("Out"), hero, "OnTriggerExit");
		Play.Wait(3.5f);
		Assert.True(body.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void HelperPropCallsAHelperWhoFollowsTheHero()
	{
		PlayerControl hero = Play.StartLevel();
		PropTrigger prop = Spawn("Prop", hero.transform.position).GetComponent<PropTrigger>();
		// HelperObj comes from the same prefab. The helper must appear at the hero's x. After the
		// hero jumps 20 units right, helper.x > hero.x - 15 means that in 1 s the helper has
		// covered more than 5 units towards it.
		prop.type = eProp.触发助战角色;
		prop.HelperObj = ((GameObject)Resources.Load("LevelObjects")).transform.Find("Helper").gameObject;
		Enter(prop, hero);
		Play.Wait(0.1f);
		HelperControl helper = HelperControl.Instance;
		Assert.Equal(hero.transform.position.x, helper.transform.position.x);
		hero.transform.position += Vector3.right * 20;
		Play.Wait(1f);
		Assert.True(helper.transform.position.x > hero.transform.position.x - 20 + 5);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void FirstMissionsHintsWaitForTheirMoves()
	{
		PlayerControl hero = Play.StartLevel();
		// The walk hint must stay until the joystick moves. The Guide trigger then stops time and
		// shows its Hint. Demo/Jump restores time scale 1, destroys the guide (Unity null) and
		// starts a jump.
		Assert.NotNull(Program.FindUI("game_running/Demo/GuideWalk"));
		EasyJoystick.self.JoystickTouch = new Vector2(50, 0);
		Play.Wait(0.1f);
		Assert.Null(Program.FindUI("game_running/Demo/GuideWalk"));

		GameObject guide = Spawn("Guide", hero.transform.position);
		Enter(guide.transform, hero);
		Play.Wait(0.5f);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(guide.transform.Find("Hint").gameObject.activeSelf);
		Play.Click("game_running/Demo/Jump");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(guide == null);
		Play.Wait(0.1f);
		Assert.True(hero.isJumping);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TutorialTriggerShowsItsPopupAtItWhileTheHeroIsInsideAndAOnceTriggerOnlyOnce()
	{
		PlayerControl hero = Play.StartLevel();
		GameObject trigger = Spawn("Tutorial", hero.transform.position + new Vector3(5, 0, 10));
		// The trigger is entered twice and left once. After leaving, no TutorialItem may remain
		// and the collider is disabled, which keeps it from firing again. The popup sits under
		// UIRoot at the trigger's screen point, mapped through the UI camera with z set to 0.
		Enter(trigger.transform, hero);
		Enter(trigger.transform, hero);
		Play.Wait(0.1f);
		TutorialItem popup = Object.FindObjectOfType<TutorialItem>();
		Assert.Equal(UIManager.instance.UIRoot, popup.transform.parent);
		Vector3 at = UICamera.currentCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(trigger.transform.position));
		Assert.Equal(new Vector3(at.x, at.y, 0), popup.transform.position);
		Enter(trigger.transform, hero, "OnTriggerExit");
		Play.Wait(0.1f);
		Assert.Equal(0, TakeAll<TutorialItem>());
		Assert.False(trigger.GetComponent<Collider>().enabled);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void MagnetButtonSpendsAMagnetAndItsTimerRunsDownAndHides()
	{
		// The save holds 2 magnets before the hero exists, and the click spends one. After 2 s the
		// timer label reads "00:02", and by 5.1 s the countdown panel is gone.
		PlayerControl hero = Play.StartLevel(1, () => GameRecordUtil.SetCurrency(UICurrencyType.Tools2_Magnet, 2));
		Play.Click("game_running/Magnet");
		Assert.Equal(1, GameRecordUtil.GetCurrency(UICurrencyType.Tools2_Magnet));
		Play.Wait(2f);
		Assert.Equal("00:02", Play.Label("game_running/MagnetCD/MagnetTime"));
		Play.Wait(3.1f);
		Assert.Null(Program.FindUI("game_running/MagnetCD"));
		Assert.Empty(Engine.Exceptions);
	}
}
