/*
 * Forwards formatted messages to Unity's console; one static level, shared by every caller and
 * changed by SetLogType, gates only Info, while Error and Exception always write.
 */
namespace ZPStudio
{
    /// <summary>
    /// Game log written through Unity's Debug; in Release only errors are written.
    /// </summary>
    public static class Log
    {
        public enum LogType { Debug, Release }

        /// <summary>
        /// Debug by default, so Info writes until SetLogType(Release) is called.
        /// </summary>
        private static LogType logType = LogType.Debug;

        public static void SetLogType(LogType type)
        {
            logType = type;
        }

        public static void Info(string format, params object[] args)
        {
            if (logType != LogType.Release)
                UnityEngine.Debug.Log(string.Format(format, args));
        }

        public static void Error(string format, params object[] args)
        {
            UnityEngine.Debug.LogError(string.Format(format, args));
        }

        public static void Exception(System.Exception e)
        {
            UnityEngine.Debug.LogError(e);
        }
    }
}
