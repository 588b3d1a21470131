// The rules the in-level jobs rest on: jumps, slides, flight, props, boxes and the rebuilt scene.
using System.Linq;
using UnityEngine;
using Xunit;
using static LevelTests;

/// <summary>
/// Each test starts its own level through Play.StartLevel and spawns what it needs from the level's
/// test data. With no physics, contacts and triggers come from the Touch and Enter helpers or from
/// SendMessage, and time moves only through Play.Wait and Play.Until.
/// </summary>
public class LevelRuleTests
{
	/// <summary>
	/// The hero stands on spawned ground, so the first click is a jump from the ground. The checks
	/// then trace three things: one air jump that rises over 5 units in 0.25 s, a third click that
	/// does not rise, and a landing that makes the next jump rise again.
	/// </summary>
	[Fact]
	public void SecondJumpWorksOnceInTheAirAndLandingRearmsTheJump()
	{
		PlayerControl hero = Play.StartLevel();
		Transform ground = Spawn("Ground", hero.transform.position).transform;
		Touch(hero, ground, hero.transform.position);
		Play.Click("game_running/Jump");
		// Leaving the ground is sent by hand as the engine's OnCollisionExit call.
		// DontRequireReceiver keeps Unity's SendMessage from reporting an error if no script takes
		// it.
		hero.SendMessage("OnCollisionExit", new Collision { collider = ground.GetComponent<Collider>() }, SendMessageOptions.DontRequireReceiver);
		Play.Wait(0.2f);
		float y = hero.transform.position.y;
		Play.Click("game_running/Jump");
		Play.Wait(0.25f);
		Assert.True(hero.transform.position.y > y + 5);

		// The third click comes while the hero is still in the air after the second jump, so the
		// hero must end no higher than before it.
		y = hero.transform.position.y;
		Play.Click("game_running/Jump");
		Play.Wait(0.25f);
		Assert.True(hero.transform.position.y <= y);

		// Touching the same ground again is the landing. The 0.1 s wait comes before the next
		// jump.
		Touch(hero, ground, hero.transform.position);
		Play.Wait(0.1f);
		y = hero.transform.position.y;
		Play.Click("game_running/Jump");
		Play.Wait(0.25f);
		Assert.True(hero.transform.position.y > y + 5);
	}

	[Fact]
	public void SlideTakesTheHeroAlongItsSplineToTheLastNode()
	{
		PlayerControl hero = Play.StartLevel();
		Vector3 top = hero.transform.position;
		// The slide is entered with OnTriggerStay, the call the engine makes each frame the hero
		// stays inside a trigger.
		Enter(Spawn("Slide", top).transform, hero, "OnTriggerStay");
		Play.Wait(0.5f);
		// At 0.5 s the hero is somewhere between 5 and 15 units right of the top. The slide ends
		// when slideStopTime drops to 0 within the next second. Precision 0 compares the end point
		// in whole units: 20 right of the top and 10 below it.
		Assert.InRange(hero.transform.position.x, top.x + 5, top.x + 15);
		Assert.True(Play.Until(() => hero.slideStopTime == 0f, 1f));
		Assert.Equal(top.x + 20, hero.transform.position.x, 0);
		Assert.Equal(top.y - 10, hero.transform.position.y, 0);
	}

	[Fact]
	public void FlightPropLetsJumpLiftTheHeroUntilFlightOver()
	{
		PlayerControl hero = Play.StartLevel();
		PropTrigger prop = Spawn("Prop", hero.transform.position).GetComponent<PropTrigger>();
		// The type is set before Enter so the prop acts as a flight prop. While flying, the throw
		// button hides and PaoPao shows; FlightOver turns off flightEnable and undoes both.
		prop.type = eProp.flight;
		Enter(prop, hero);
		Assert.False(PlayPanel.self.throwButton.activeSelf);
		Assert.True(hero.PaoPao.activeSelf);
		float y = hero.transform.position.y;
		Play.Click("game_running/Jump");
		Play.Wait(0.5f);
		Assert.True(hero.transform.position.y > y + 5);

		Enter(Spawn("FlightOver", hero.transform.position).transform, hero);
		Assert.False(hero.flight.flightEnable);
		Assert.True(PlayPanel.self.throwButton.activeSelf);
		Assert.False(hero.PaoPao.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PropsActByTheirType()
	{
		PlayerControl hero = Play.StartLevel();
		Spawn("ScoreManager", Vector3.zero);
		int coins = Play.Coins;
		// A fresh prop is spawned for each of the four types at the hero's position. The
		// one-second wait lets their effects play out before the checks.
		foreach (eProp type in new[] { eProp.nut, eProp.hongbao, eProp.Chest, eProp.玩家无敌 }) {
			PropTrigger prop = Spawn("Prop", hero.transform.position).GetComponent<PropTrigger>();
			prop.type = type;
			Enter(prop, hero);
		}
		Play.Wait(1f);
		// Together the four picks give one nut (shown on the throw button's label), 100 coins, one
		// reward, one chest and a god hero scaled to 1.5 on x, and TakeAll reports no PropTrigger
		// left.
		Assert.Equal(1, Stat.NutCount);
		Assert.Equal("1", Play.Label("game_running/Throw/NutCount"));
		Assert.Equal(coins + 100, Play.Coins);
		Assert.Equal(1, TmpRecordMgr.Instance.rewardNum);
		Assert.Equal(1, Stat.Chest);
		Assert.True(hero.isGod);
		Assert.Equal(1.5f, hero.transform.localScale.x, 2);
		Assert.Equal(0, TakeAll<PropTrigger>());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void EachStarPickedCountsOneStarUpToThree()
	{
		PlayerControl hero = Play.StartLevel();
		Spawn("ScoreManager", Vector3.zero);
		// The fourth star shows the cap: Mathf.Min(i, 3) expects 1, 2, 3, then 3 again. This holds
		// both in the record and in the panel's active star icons.
		for (int i = 1; i <= 4; i++) {
			PropTrigger star = Spawn("Prop", hero.transform.position).GetComponent<PropTrigger>();
			star.type = eProp.star;
			Enter(star, hero);
			Play.Wait(2f);
			Assert.Equal(Mathf.Min(i, 3), TmpRecordMgr.Instance.Star);
			Assert.Equal(Mathf.Min(i, 3), PlayPanel.self.stars.Count(s => s.activeSelf));
		}
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void MonsterHurtsAWalkingHeroButDiesToASlidingOrBigOne()
	{
		PlayerControl hero = Play.StartLevel();
		// Role 1 at level 3, healed by 3, has 4 health after one monster attack. The same 4 after
		// the slide shows the slide took no hit.
		GameRecordUtil.SetRoleLevel(1, 3);
		hero.OnHeal(3);
		Touch(hero, Spawn("Ground", hero.transform.position).transform, hero.transform.position);
		Monster monster = Spawn("Monster", hero.transform.position + Vector3.right * 3).GetComponent<Monster>();
		Play.Wait(0.6f);
		Enter(monster.triggerAttack, hero);
		Play.Wait(0.2f);
		Assert.Equal(4, hero.RealHP);

		// While sliding, the hero enters both the monster's body trigger and its attack trigger.
		// The monster dies and is counted in Stat.Enemy.
		Enter(Spawn("Slide", hero.transform.position).transform, hero, "OnTriggerStay");
		Play.Wait(0.1f);
		Enter(monster.trigger, hero);
		Enter(monster.triggerAttack, hero);
		Play.Wait(0.5f);
		Assert.Equal(1, Stat.Enemy);
		Assert.Equal(4, hero.RealHP);

		// Once the slide ends, a god hero kills a fresh monster on contact alone, and the count of
		// 2 is checked with no wait.
		Assert.True(Play.Until(() => hero.slideStopTime == 0f, 1f));
		hero.SetPlayerGod();
		Enter(Spawn("Monster", hero.transform.position).GetComponent<Monster>().trigger, hero);
		Assert.Equal(2, Stat.Enemy);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void SteppedBoxBreaksAndBouncesTheHeroButStonesHoldUntilBlasted()
	{
		PlayerControl hero = Play.StartLevel();
		Box box = Spawn("Box", hero.transform.position).GetComponent<Box>();
		// Standing on a plain box bounces the hero at once, and the box is gone within 0.5 s.
		Touch(hero, box, hero.transform.position);
		Assert.True(hero.isBounce);
		Play.Wait(0.5f);
		Assert.False(box.gameObject.activeSelf);

		Box stone = Spawn("Box", hero.transform.position).GetComponent<Box>();
		// A stone box survives the same contact and goes only when sent OnExplode with
		// stoneExplode.
		stone.type = BoxType.stone;
		Touch(hero, stone, hero.transform.position);
		Play.Wait(0.5f);
		Assert.True(stone.gameObject.activeSelf);
		stone.SendMessage("OnExplode", ExplodeType.stoneExplode, SendMessageOptions.DontRequireReceiver);
		Play.Wait(0.1f);
		Assert.False(stone.gameObject.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void BigBombCountsDownThenBreaksBoxesAndDropsCoinsInItsRange()
	{
		PlayerControl hero = Play.StartLevel();
		BoxBigBomb bomb = Spawn("BigBomb", hero.transform.position).GetComponent<BoxBigBomb>();
		Box stone = Spawn("Box", hero.transform.position + Vector3.right * 5).GetComponent<Box>();
		stone.type = BoxType.stone;
		GameObject coin = Spawn("Coin", hero.transform.position + Vector3.up * 5);
		// Entering the bomb starts its countdown. After 2 s the ChangeNum number shows, and within
		// 1.5 s more the bomb explodes.
		Enter(bomb, hero);
		Play.Wait(2f);
		Assert.True(bomb.ChangeNum.gameObject.activeSelf);
		Assert.True(Play.Until(() => bomb.isExplode, 1.5f));
		// The explosionRadius collider is then made to report the stone and the coin inside it,
		// and both are handled within 0.1 s.
		Collider range = bomb.explosionRadius;
		Enter(range, stone, "OnTriggerStay");
		Enter(range, coin.transform, "OnTriggerStay");
		Play.Wait(0.1f);
		Assert.False(bomb.gameObject.activeSelf);
		Assert.False(stone.gameObject.activeSelf);
		// A coin in range is turned loose: physics on, its spin off and a solid box collider.
		Assert.False(coin.GetComponent<Rigidbody>().isKinematic);
		Assert.False(coin.GetComponent<FanRotate1>().enabled);
		Assert.Contains(coin.GetComponents<BoxCollider>(), c => !c.isTrigger);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void RecordedSceneObjectsAreRebuiltWhereTheyWereRecorded()
	{
		Play.StartLevel();
		Spawn("PrefabManager", Vector3.zero);
		DoRecord record = Spawn("DoRecord", Vector3.zero).GetComponent<DoRecord>();
		// GetRemainCount reaching 0 marks that every record has been handled.
		Assert.True(Play.Until(() => record.GetRemainCount() == 0));
		Assert.Equal(2, record.transform.childCount);
		// The test does not rely on the two children's order. The child left of x 10 is the one
		// recorded at (5, 6, 0), with its Leaves child 4 above it.
		Transform first = record.transform.GetChild(0).position.x < 10 ? record.transform.GetChild(0) : record.transform.GetChild(1);
		Assert.Equal(new Vector3(5, 6, 0), first.position);
		Assert.Equal(new Vector3(0, 4, 0), first.Find("Leaves").localPosition);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void RecordedSceneObjectsAreRebuiltAgainByTheManagersANewSceneMakes()
	{
		Play.StartLevel();
		GameObject manager = Spawn("PrefabManager", Vector3.zero);
		DoRecord record = Spawn("DoRecord", Vector3.zero).GetComponent<DoRecord>();
		Assert.True(Play.Until(() => record.GetRemainCount() == 0));
		// Object.Destroy takes effect only after the frame, so the 0.1 s wait lets both objects go
		// before the new pair is made.
		Object.Destroy(manager);
		Object.Destroy(record.gameObject);
		Play.Wait(0.1f);
		Spawn("PrefabManager", Vector3.zero);
		record = Spawn("DoRecord", Vector3.zero).GetComponent<DoRecord>();
		Assert.True(Play.Until(() => record.GetRemainCount() == 0, 1f));
		Assert.Equal(2, record.transform.childCount);
		Assert.Empty(Engine.Exceptions);
	}

	// Records whose prefab cannot be had (an id the manager lacks, an entry with neither path nor object)
	// are passed over: the first batch, and the later one past the first 550 records, still end.
	[Fact]
	public void FirstBatchPassesOverRecordsWithoutAPrefabAndEnds()
	{
		// Of 7, 99 and 8, only 7 has a prefab, so one child is built.
		DoRecord record = Records(7, 99, 8);
		Assert.True(Play.Until(() => record.GetRemainCount() == 0, 1f), "the first batch did not end");
		Assert.Equal(1, record.transform.childCount);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void LaterBatchPassesOverRecordsWithoutAPrefabAndEnds()
	{
		// 550 records of 7 fill the first batch. In the later batch, 99 and 8 come first and the
		// last 7 is its only build, for 551 children.
		DoRecord record = Records(Enumerable.Repeat(7, 550).Concat(new[] { 99, 8, 7 }).ToArray());
		Assert.True(InTime(() => Play.Until(() => record.transform.childCount == 551, 1f)), "the later batch did not end");
		Assert.Empty(Engine.Exceptions);
	}

	// In a level, the prefab manager (with an entry 8 of neither path nor object) and a DoRecord made as
	// the level's scene holds it, with a childless record of each prefab id.
	static DoRecord Records(params int[] prefabIds)
	{
		Play.StartLevel();
		Spawn("PrefabManager", Vector3.zero).GetComponent<PrefabManager>().prefabList.Add(new PrefabInfoData { prefabID = 8 });
		var go = new GameObject("DoRecord");
		// The object stays inactive until the list is filled. Unity holds back Awake and OnEnable
		// on an inactive object, so DoRecord finds its records already there, as when loaded with
		// a scene.
		go.SetActive(false);
		DoRecord record = go.AddComponent<DoRecord>();
		// Each record's uid is its index, so no two records share one.
		record.recordDataList.AddRange(prefabIds.Select((id, i) => new RecordData { prefabId = id, prefabUid = i }));
		go.SetActive(true);
		return record;
	}

	// Runs the frames on a thread of their own, so that a frame that never ends fails the test instead of hanging it.
	static bool InTime(System.Func<bool> frames)
	{
		bool done = false;
		// A background thread does not keep the test process alive if it never ends.
		var thread = new System.Threading.Thread(() => done = frames()) { IsBackground = true };
		thread.Start();
		// Join gives up after 20 seconds and returns false. done is read only after a finished
		// Join, which makes the thread's write visible.
		return thread.Join(20000) && done;
	}

	[Fact]
	public void StoryHoldsTheHeroWithoutThePlayPanelUntilItsCutsceneEnds()
	{
		PlayerControl hero = Play.StartLevel();
		// While the story plays, the play panel, the camera and the touch controls are all off;
		// 2.5 s later all three are back.
		Enter(Spawn("Story", hero.transform.position).transform, hero, "OnTriggerStay");
		Assert.False(Play.Shown("game_running"));
		Assert.False(CameraControl.self.GetComponent<Camera>().enabled);
		Assert.False(InitPlayer.touch.activeSelf);
		Play.Wait(2.5f);
		Assert.True(Play.Shown("game_running"));
		Assert.True(CameraControl.self.GetComponent<Camera>().enabled);
		Assert.True(InitPlayer.touch.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}
}
