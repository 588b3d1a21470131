// Stand-in for UnityEngine.Application: a desktop player (LinuxPlayer) whose data folder is the build's output;
// scene loads empty the scene but for DontDestroyOnLoad objects (engine scenes are not written).
using System;
using System.IO;

namespace UnityEngine
{
	public sealed class Application
	{
		internal static string s_LoadedLevelName = "";

		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }

		// Saves live here: the environment variable PERSISTENT_DATA_PATH, else ~/.config/unity3d/Game.
		public static string persistentDataPath
		{
			get {
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "Game");
				return path;
			}
		}

		public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }
		public static string loadedLevelName { get { return s_LoadedLevelName; } }
		public static bool isLoadingLevel { get { return Engine.s_Loading != null; } }

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			Engine.s_Loading = new AsyncOperation();
			Engine.s_LoadingName = levelName;
			return Engine.s_Loading;
		}

		public static void Quit() { Engine.Quit(); }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal float m_Progress;
		internal bool m_IsDone;
		public bool allowSceneActivation = true;
		public bool isDone { get { return m_IsDone; } }
		public float progress { get { return m_Progress; } }
	}
}
