// Starts the game in this process as the host does (Resources/Boot.prefab, then frames), each start a new
// run of the player: the engine emptied, the game's static state as a new process has it, and a save folder
// of the test's own unless a restart keeps the last one; without the boot objects, a scene started on its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	public static string SaveFolder { get; private set; }

	public static void Start(bool keepSave = false, bool boot = true)
	{
		Application.Quit();
		Engine.Reset();
		ResetStatics();
		PaymentSDK.AnswerPaid = false;
		if (!keepSave || SaveFolder == null) SaveFolder = Directory.CreateTempSubdirectory("save").FullName;
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", SaveFolder);
		if (!boot) return;
		UnityEngine.Object.Instantiate(Resources.Load("Boot")).name = "Boot";
		Assert.True(Until(() => UIManager.instance.IsPanelActive("LogoMAIN")), "the logo screen did not come");
	}

	// A new run into a level as a person starts it: the main menu, the mission panel, the mission's item (a
	// locked one through the call its item makes once unlocked), the scene load; then the objects the level's
	// engine scene would hold (the main camera with CameraControl, whose Awake makes the hero, the
	// PlayerType marker where the hero stands; the camera's Star, the star a pickup shows, whose clip counts it)
	// after the test's own (sceneObjects), and frames until the hero's entrance is over.
	public static PlayerControl StartLevel(int mission = 1, Action sceneObjects = null)
	{
		Start();
		Click("LogoMAIN/Start");
		Assert.True(Until(() => Shown("Role_Panel") && Shown("PublicMenuPanel")), "the main menu did not come");
		Click("PublicMenuPanel/StartGame");
		Assert.True(Until(() => Shown("Panel_MISSION_New")), "the mission panel did not come");
		MissionItem item = MissionItem.missionItem.Select(g => g.GetComponent<MissionItem>()).First(m => m.missionIndex == mission);
		if (item.isLevellock()) item.SendMessage("OnClick"); else item.startGame(true);
		string scene = ConfigManager.Instance.GetLevelConfig(mission).scname;
		Assert.True(Until(() => Application.loadedLevelName == scene), "the level's scene did not load");
		if (sceneObjects != null) sceneObjects();
		new GameObject("PlayerType").AddComponent<PlayerType>().transform.position = new Vector3(10, 20, 0);
		var camera = new GameObject("Main Camera");
		camera.SetActive(false);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		CameraControl control = camera.AddComponent<CameraControl>();
		control.vignet = camera.AddComponent<ImageEffect>();
		control.bloom = camera.AddComponent<ImageEffect>();
		var star = new GameObject("Star");
		star.SetActive(false);
		star.transform.parent = camera.transform;
		star.AddComponent<PropTrigger>();
		star.AddComponent<Animator>().events.Add(new Animator.ClipEvent { parameter = "", time = 1f, function = "show" });
		control.Star = star;
		camera.SetActive(true);
		Assert.True(Until(() => GameState.state == eGameState.running && Shown("game_running") && !Shown("game_START")), "the hero's entrance did not end");
		return PlayerControl.self;
	}

	// The camera's image effects (vignetting, bloom), which CameraControl turns off.
	class ImageEffect : MonoBehaviour { }

	// Every static field of the game's classes as a new process has it: taken once, after each class's
	// static initializers ran and before any game code, and put back at each start (collections refilled).
	static readonly List<KeyValuePair<FieldInfo, object>> s_Statics = TakeStatics(typeof(UIManager).Assembly);

	static List<KeyValuePair<FieldInfo, object>> TakeStatics(Assembly game)
	{
		var types = game.GetTypes().Where(t => !t.IsGenericTypeDefinition).ToList();
		types.AddRange(types.Select(t => t.BaseType).Where(b => b != null && b.IsConstructedGenericType && b.Assembly == game).Distinct().ToList());
		var result = new List<KeyValuePair<FieldInfo, object>>();
		foreach (Type t in types) {
			RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral) result.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
		}
		return result;
	}

	static object Copy(object v)
	{
		if (v is Array) return ((Array)v).Clone();
		if (v is IList) { var l = (IList)Activator.CreateInstance(v.GetType()); foreach (object e in (IList)v) l.Add(e); return l; }
		if (v is IDictionary) { var d = (IDictionary)Activator.CreateInstance(v.GetType()); foreach (DictionaryEntry e in (IDictionary)v) d.Add(e.Key, e.Value); return d; }
		return v;
	}

	static void ResetStatics()
	{
		foreach (KeyValuePair<FieldInfo, object> p in s_Statics) {
			if (!p.Key.IsInitOnly) { p.Key.SetValue(null, Copy(p.Value)); continue; }
			object now = p.Key.GetValue(null);
			if (now is Array) Array.Copy((Array)p.Value, (Array)now, ((Array)now).Length);
			else if (now is IList) { ((IList)now).Clear(); foreach (object e in (IList)p.Value) ((IList)now).Add(e); }
			else if (now is IDictionary) { ((IDictionary)now).Clear(); foreach (DictionaryEntry e in (IDictionary)p.Value) ((IDictionary)now).Add(e.Key, e.Value); }
		}
	}

	// Runs frames until the condition holds, at most the given seconds of frames.
	public static bool Until(Func<bool> condition, float seconds = 10f)
	{
		for (float t = 0; t < seconds; t += Engine.Step) {
			if (condition()) return true;
			Engine.RunFrames(1);
		}
		return condition();
	}

	public static void Wait(float seconds) { Engine.RunSeconds(seconds); }

	// A person's click on the object at that path from the UI root, as the host's `click` does it.
	public static void Click(string path)
	{
		GameObject target = Program.FindUI(path);
		Assert.True(target != null, "no active object at " + path);
		target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Engine.RunFrames(1);
	}

	// The key is down during the next frame, as the host's `key` does it.
	public static void Key(KeyCode key) { Input.PressKey(key); Engine.RunFrames(1); }

	// The text of the newest alert tip still shown, or null.
	public static string Tip { get { Transform tips = UITipsShow.self.AlertTipPanel.transform; return tips.childCount == 0 ? null : tips.GetChild(tips.childCount - 1).GetComponent<UILabel>().text; } }

	public static GameObject Panel(string name) { return UIManager.instance.GetPanel(name); }
	public static bool Shown(string name) { return UIManager.instance.IsPanelActive(name); }
	public static string Label(string path) { return Program.FindUI(path).GetComponent<UILabel>().text; }
	public static int Coins { get { return GameRecordUtil.GetCurrency(UICurrencyType.Coin); } }
	public static int Diamonds { get { return GameRecordUtil.GetCurrency(UICurrencyType.Diamond); } }
}
