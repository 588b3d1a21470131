// Stand-in for Unity's Input, Screen and SystemInfo: input is the keys the host or a test presses for the next frame
// (no mouse or touches); the screen is a fixed size; the device id is a hash of this machine's id.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> queuedKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();

        // Feeding: a key is down during the next frame.
        public static void PressKey(KeyCode key) { lock (queuedKeys) queuedKeys.Add(key); }

        // Called by the engine at the start of each frame.
        public static void NewFrame()
        {
            lock (queuedKeys) {
                keys.Clear(); keys.UnionWith(queuedKeys); queuedKeys.Clear();
            }
        }

        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        // No mouse or touches are fed: the pointer stays at the origin and no finger is down.
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { throw new System.ArgumentOutOfRangeException("index"); }
    }

    public static class Screen
    {
        static int w = 1280, h = 720;
        public static int width { get { return w; } }
        public static int height { get { return h; } }
    }

    public static class SystemInfo
    {
        static string id;

        public static string deviceUniqueIdentifier
        {
            get
            {
                if (id == null) {
                    string m = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : System.Environment.MachineName;
                    id = System.Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(m))).ToLowerInvariant();
                }
                return id;
            }
        }
    }
}
