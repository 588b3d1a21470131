using UnityEngine;
using Xunit;
public class Scratch
{
	[Fact]
	public void Walk()
	{
		PlayerControl hero = Play.StartLevel();
		System.Console.WriteLine("DBG " + (Program.FindUI("game_running/Demo/GuideWalk") != null) + " " + Time.timeScale + " " + DemoPanel.isInDemo());
		EasyJoystick.self.JoystickTouch = new Vector2(-50, 0);
		Play.Wait(0.3f);
		System.Console.WriteLine("DBG left " + (Program.FindUI("game_running/Demo/GuideWalk") != null) + " " + hero.transform.position);
		EasyJoystick.self.JoystickTouch = new Vector2(50, 0);
		Play.Wait(0.3f);
		System.Console.WriteLine("DBG right " + (Program.FindUI("game_running/Demo/GuideWalk") != null) + " " + hero.transform.position);
		foreach (var e in Engine.Exceptions) System.Console.WriteLine("DBG " + e);
	}
}
