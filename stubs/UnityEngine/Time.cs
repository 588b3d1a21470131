// Stand-in for UnityEngine.Time: a fixed step per frame (Engine.Step), scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		static float s_Delta, s_Time, s_Unscaled, s_UnscaledDelta;
		internal static float s_LevelLoadTime;
		internal static bool s_InFixedUpdate;

		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount { get; private set; }
		public static float deltaTime { get { return s_InFixedUpdate ? fixedDeltaTime : s_Delta; } }
		public static float unscaledDeltaTime { get { return s_UnscaledDelta; } }
		/// <summary>
		/// Inside FixedUpdate this still gives the frame's time, while Unity gives Time.fixedTime
		/// there.
		/// </summary>
		public static float time { get { return s_Time; } }
		public static float realtimeSinceStartup { get { return s_Unscaled; } }
		public static float timeSinceLevelLoad { get { return s_Time - s_LevelLoadTime; } }

		internal static void Reset()
		{
			s_Delta = s_Time = s_Unscaled = s_UnscaledDelta = s_LevelLoadTime = 0f;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}

		internal static void BeginFrame(float step)
		{
			frameCount++;
			s_UnscaledDelta = step;
			s_Unscaled += step;
			s_Delta = step * timeScale;
			s_Time += s_Delta;
		}
	}
}
