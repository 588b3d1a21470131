// Stand-in for Unity's Input, Screen and SystemInfo: input is what the host or a test queues for the next frame;
// the screen is a fixed size the host may set; the device id is a hash of this machine's id.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> queuedKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
        static readonly List<Touch> queuedTouches = new List<Touch>(), touches = new List<Touch>();
        static bool queuedMouse, mouse, mouseDown;
        static Vector3 queuedPos, mousePos;

        // Feeding: a key is down during the next frame; the mouse (left button) stays as last set; touches last one frame.
        public static void PressKey(KeyCode key) { lock (queuedKeys) queuedKeys.Add(key); }
        public static void SetMouse(bool down, Vector3 position) { queuedMouse = down; queuedPos = position; }
        public static void AddTouch(Vector2 position, TouchPhase phase) { lock (queuedKeys) queuedTouches.Add(new Touch { position = position, phase = phase }); }

        // Called by the engine at the start of each frame.
        public static void NewFrame()
        {
            lock (queuedKeys) {
                keys.Clear(); keys.UnionWith(queuedKeys); queuedKeys.Clear();
                touches.Clear(); touches.AddRange(queuedTouches); queuedTouches.Clear();
            }
            mouseDown = queuedMouse && !mouse;
            mouse = queuedMouse;
            mousePos = queuedPos;
        }

        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        public static bool GetMouseButton(int button) { return button == 0 && mouse; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static Vector3 mousePosition { get { return mousePos; } }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public static class Screen
    {
        static int w = 1280, h = 720;
        public static int width { get { return w; } }
        public static int height { get { return h; } }
        public static void SetResolution(int width, int height, bool fullscreen) { w = width; h = height; }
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
