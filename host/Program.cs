// The start: does the Unity player's part. It makes the first scene's objects from Resources/Boot.prefab,
// runs the frames, and reads commands from standard input, one a line:
//   click <object path>   NGUI's OnClick to that object (a path from the UI root, e.g. LogoMAIN/Start)
//   key <KeyCode>         that key is down during the next frame (e.g. key Escape)
//   wait <seconds>        runs the frames of that much time
//   quit                  quits the player
// After each command it prints the screen as text: the active panels under the UI root with their active labels.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	static int Main()
	{
		GameObject boot = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Boot"));
		boot.name = "Boot";
		Engine.RunFrames(1);
		PrintScreen();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) {
			string[] parts = line.Trim().Split(new[] { ' ' }, 2);
			string arg = parts.Length > 1 ? parts[1].Trim() : "";
			switch (parts[0]) {
			case "": continue;
			case "click":
				GameObject target = FindUI(arg);
				if (target == null) { Console.WriteLine("no active object at " + arg); continue; }
				target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				Engine.RunFrames(1);
				break;
			case "key":
				KeyCode key;
				if (!Enum.TryParse(arg, true, out key)) { Console.WriteLine("no key " + arg); continue; }
				Input.PressKey(key);
				Engine.RunFrames(1);
				break;
			case "wait":
				float seconds;
				if (!float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds)) { Console.WriteLine("wait <seconds>"); continue; }
				Engine.RunSeconds(seconds);
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				Console.WriteLine("commands: click <object path>, key <KeyCode>, wait <seconds>, quit");
				continue;
			}
			if (!Engine.QuitRequested) PrintScreen();
		}
		Application.Quit();
		return 0;
	}

	static Transform UIRootTransform()
	{
		UIRoot root = (UIRoot)UnityEngine.Object.FindObjectOfType(typeof(UIRoot));
		return root == null ? null : root.transform;
	}

	static string Plain(string name) { return name.EndsWith("(Clone)") ? name.Substring(0, name.Length - 7) : name; }

	// A path from the UI root, each step an active child's name (a copy's "(Clone)" may be left out).
	public static GameObject FindUI(string path)
	{
		Transform t = UIRootTransform();
		foreach (string part in path.Split('/')) {
			if (t == null) return null;
			t = t.Cast<Transform>().FirstOrDefault(c => c.gameObject.activeSelf && (c.name == part || Plain(c.name) == part));
		}
		return t == null || !t.gameObject.activeInHierarchy ? null : t.gameObject;
	}

	static void PrintScreen()
	{
		Console.WriteLine("----");
		Transform root = UIRootTransform();
		if (root == null) return;
		foreach (Transform panel in root)
			if (panel.gameObject.activeSelf && panel.GetComponent<Camera>() == null) {
				Console.WriteLine("[" + Plain(panel.name) + "]");
				foreach (UILabel label in panel.GetComponentsInChildren<UILabel>())
					if (!string.IsNullOrEmpty(label.text)) Console.WriteLine("  " + label.name + ": " + label.text.Replace("\n", " "));
			}
	}
}
