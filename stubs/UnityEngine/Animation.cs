// Stand-in for Unity's legacy Animation: nothing moves; every clip asked for is a blank placeholder
// clip that plays for its length in scaled time, then stops unless it loops.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        public WrapMode wrapMode;
        public float length = 1f;
    }

    public sealed class AnimationState
    {
        public AnimationClip clip;
        public bool enabled;
        public float time, speed = 1f;
        public string name { get; set; }
        public float length { get { return clip.length; } }
        public float normalizedTime { set { time = value * length; } }
        public WrapMode wrapMode { get { return clip.wrapMode; } }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        Dictionary<string, AnimationState> states;
        float stamp;

        Dictionary<string, AnimationState> States { get { return states ?? (states = new Dictionary<string, AnimationState>()); } }

        public AnimationState this[string name]
        {
            get
            {
                if (string.IsNullOrEmpty(name)) return null;
                AnimationState s;
                if (!States.TryGetValue(name, out s))
                    States[name] = s = new AnimationState { name = name, clip = new AnimationClip { name = name } };
                return s;
            }
        }

        public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }

        void Advance()
        {
            float now = Time.time, dt = now - stamp;
            stamp = now;
            foreach (AnimationState s in States.Values) {
                if (!s.enabled) continue;
                s.time += dt * s.speed;
                if (s.wrapMode != WrapMode.Loop && s.time >= s.length) { s.enabled = false; s.time = 0f; }
            }
        }

        public bool Play()
        {
            foreach (string n in States.Keys) return Play(n);
            return false;
        }

        public bool Play(string animation)
        {
            Advance();
            AnimationState p = this[animation];
            if (p == null) return false;
            foreach (AnimationState s in States.Values)
                if (s != p && s.enabled) { s.enabled = false; s.time = 0f; }
            p.enabled = true;
            return true;
        }

        public void Stop() { foreach (AnimationState s in States.Values) { s.enabled = false; s.time = 0f; } }
        /// <summary>
        /// Sample does nothing here; Unity applies the poses of the current states at once.
        /// </summary>
        public void Sample() { }

        public bool isPlaying { get { Advance(); foreach (AnimationState s in States.Values) if (s.enabled) return true; return false; } }
        public bool IsPlaying(string name) { Advance(); AnimationState s; return States.TryGetValue(name, out s) && s.enabled; }
        public IEnumerator GetEnumerator() { Advance(); return new List<AnimationState>(States.Values).GetEnumerator(); }
    }
}
