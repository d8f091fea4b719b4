// Plain stand-in for the Unity engine: KeyCode, and the legacy Animation component, which plays a
// clip for its length in game time.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        LeftShift = 304, RightShift = 303, LeftControl = 306, RightControl = 305,
        Mouse0 = 323, Mouse1, Mouse2
    }

    /// <summary>A named clip; its length is a setting of the scene.</summary>
    public class AnimationClip : Object
    {
        public float length = 1f;
        public WrapMode wrapMode = WrapMode.Once;
        public AnimationClip() { }
        public AnimationClip(string name, float length = 1f) { this.name = name; this.length = length; }
    }

    public class AnimationState
    {
        internal readonly Animation m_owner;
        public AnimationClip clip;
        public float time;
        public float speed = 1f;
        public bool enabled;
        public WrapMode wrapMode = WrapMode.Default;
        public float weight = 1f;
        internal AnimationState(Animation owner, AnimationClip clip) { m_owner = owner; this.clip = clip; wrapMode = clip.wrapMode; }
        public string name { get { return clip.name; } }
        public float length { get { return clip.length; } }
        public float normalizedTime { get { return clip.length > 0 ? time / clip.length : 1f; } set { time = value * clip.length; } }
    }

    public class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;
        public AnimationClip[] clips = new AnimationClip[0];
        public bool playAutomatically = true;
        public WrapMode wrapMode = WrapMode.Default;
        readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();

        AnimationState State(string name)
        {
            if (m_states.TryGetValue(name, out AnimationState s)) return s;
            AnimationClip c = null;
            if (clip != null && clip.name == name) c = clip;
            foreach (AnimationClip each in clips) if (each != null && each.name == name) c = each;
            if (c == null) return null;
            s = new AnimationState(this, c);
            m_states[name] = s;
            return s;
        }
        public AnimationState this[string name] { get { Advance(); return State(name); } }
        public IEnumerator GetEnumerator() { foreach (AnimationClip c in clips) State(c.name); return new List<AnimationState>(m_states.Values).GetEnumerator(); }
        public void AddClip(AnimationClip c, string newName) { c.name = newName; List<AnimationClip> l = new List<AnimationClip>(clips) { c }; clips = l.ToArray(); }
        public AnimationClip GetClip(string name) { AnimationState s = State(name); return s == null ? null : s.clip; }

        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(string name)
        {
            AnimationState s = State(name);
            if (s == null) return false;
            Advance();
            foreach (AnimationState other in m_states.Values) other.enabled = false;
            s.enabled = true;
            s.time = s.speed < 0 ? s.length : 0;
            return true;
        }
        public void CrossFade(string name) { Play(name); }
        public void CrossFade(string name, float fadeLength) { Play(name); }
        public void Stop() { foreach (AnimationState s in m_states.Values) { s.enabled = false; s.time = 0; } }
        public void Stop(string name) { AnimationState s = State(name); if (s != null) { s.enabled = false; s.time = 0; } }
        public void Rewind() { foreach (AnimationState s in m_states.Values) s.time = 0; }
        public void Rewind(string name) { AnimationState s = State(name); if (s != null) s.time = 0; }
        public void Sample() { }
        public bool IsPlaying(string name) { Advance(); AnimationState s = State(name); return s != null && Running(s); }
        public bool isPlaying { get { Advance(); foreach (AnimationState s in m_states.Values) if (Running(s)) return true; return false; } }

        double m_last = -1;
        /// <summary>Moves the playing states on by the game time passed since they were last looked at.</summary>
        void Advance()
        {
            double now = Time.s_time;
            float dt = m_last < 0 ? 0 : (float)(now - m_last);
            m_last = now;
            foreach (AnimationState s in m_states.Values) if (s.enabled) s.time += dt * s.speed;
        }
        bool Running(AnimationState s)
        {
            if (!s.enabled) return false;
            WrapMode mode = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
            if (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever) return true;
            bool done = s.speed >= 0 ? s.time >= s.length : s.time <= 0;
            if (done) s.enabled = false;
            return !done;
        }
    }
}
