// Stand-in for UnityEngine.Debug: writes to the console's error stream, so the host's screen stays apart.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }

		public static void LogException(Exception exception)
		{
			Engine.Exceptions.Add(exception);
			Console.Error.WriteLine(exception);
		}
	}
}
