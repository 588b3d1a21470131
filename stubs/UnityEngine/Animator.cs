// Stand-in for Unity's Animator: no animation system; it remembers its parameters and the state last played.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public int fullPathHash { get; internal set; }
        public int shortNameHash { get; internal set; }
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) { int h = Animator.StringToHash(name); return h == fullPathHash || h == shortNameHash; }
        public bool IsTag(string tag) { return false; } // no controller, so no state carries a tag
    }

    public class Animator : Behaviour
    {
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        Dictionary<int, float> parameters;
        AnimatorStateInfo state;
        float stateTime, stamp, spd = 1f;

        // Unity's hash: CRC-32 of the name. Names are remembered so a state played by hash can be named.
        public static int StringToHash(string name)
        {
            int h = (int)~Crc(0xFFFFFFFF, System.Text.Encoding.UTF8.GetBytes(name));
            lock (names) names[h] = name;
            return h;
        }

        internal static uint Crc(uint c, byte[] data)
        {
            foreach (byte b in data) { c ^= b; for (int k = 0; k < 8; k++) c = (c >> 1) ^ (0xEDB88320 & (uint)-(int)(c & 1)); }
            return c;
        }

        Dictionary<int, float> Parameters { get { return parameters ?? (parameters = new Dictionary<int, float>()); } }
        float Get(int id) { float v; return Parameters.TryGetValue(id, out v) ? v : 0f; }

        public float speed { get { return spd; } set { Advance(); spd = value; } }
        public Vector3 rootPosition { get { return transform.position; } }
        public Quaternion rootRotation { get { return transform.rotation; } }

        // The animation events of the missing clips, set in the prefab: the entry clip (parameter "") plays each
        // time the animator comes alive (Unity restarts the default state), and a bool or trigger parameter turning
        // on plays its clip; a clip sends each of its events' functions to this object at the event's time.
        [System.Serializable] public class ClipEvent { public string parameter; public float time; public string function; }
        public List<ClipEvent> events;
        readonly List<KeyValuePair<float, string>> due = new List<KeyValuePair<float, string>>();

        internal override void OnAlive() { PlayClip(""); }

        void PlayClip(string parameter)
        {
            foreach (ClipEvent e in events)
                if (e.parameter == parameter || StringToHash(e.parameter).ToString() == parameter) {
                    if (due.Count == 0) Engine.Ticked += FireEvents;
                    due.Add(new KeyValuePair<float, string>(Time.time + e.time, e.function));
                }
        }

        public void SetBool(int id, bool value)
        {
            if (value && Get(id) == 0f) PlayClip(id.ToString());
            Parameters[id] = value ? 1f : 0f;
        }

        void FireEvents()
        {
            foreach (KeyValuePair<float, string> e in due.ToArray())
                if (this == null || Time.time >= e.Key) {
                    due.Remove(e);
                    if (this != null && gameObject.activeInHierarchy) gameObject.SendMessage(e.Value, SendMessageOptions.DontRequireReceiver);
                }
            if (due.Count == 0) Engine.Ticked -= FireEvents;
        }
        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public void SetFloat(int id, float value) { Parameters[id] = value; }
        public float GetFloat(int id) { return Get(id); }
        public void SetInteger(int id, int value) { Parameters[id] = value; }
        public void SetInteger(string name, int value) { SetInteger(StringToHash(name), value); }
        public int GetInteger(int id) { return (int)Get(id); }
        public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
        public void SetTrigger(int id) { PlayClip(id.ToString()); Parameters[id] = 1f; }
        public void ResetTrigger(int id) { Parameters[id] = 0f; }

        public void Play(string stateName) { Play(StringToHash(stateName)); }
        public void CrossFade(int stateNameHash, float transitionDuration) { Play(stateNameHash); }
        public void Play(int stateNameHash)
        {
            string n;
            lock (names) names.TryGetValue(stateNameHash, out n);
            if (n == null) {
                state = new AnimatorStateInfo { fullPathHash = stateNameHash, shortNameHash = stateNameHash };
            } else {
                int dot = n.LastIndexOf('.');
                state = new AnimatorStateInfo {
                    fullPathHash = StringToHash(dot < 0 ? "Base Layer." + n : n),
                    shortNameHash = StringToHash(n.Substring(dot + 1))
                };
            }
            stateTime = 0f;
            stamp = Time.time;
        }

        // The state's time runs with scaled time times speed; its placeholder clip lasts one second.
        void Advance() { float now = Time.time; if (now > stamp) stateTime += (now - stamp) * spd; stamp = now; }
        public void Update(float deltaTime) { Advance(); stateTime += deltaTime * spd; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Advance();
            AnimatorStateInfo s = state;
            s.normalizedTime = stateTime;
            return s;
        }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
        public bool IsInTransition(int layerIndex) { return false; }
    }
}
