// Plain stand-in for the Unity engine: KeyCode, and the legacy Animation component, which plays a
// clip for its length in game time.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        A = 97, D = 100, P = 112, S = 115, T = 116,
        F1 = 282, F2, F3, F5 = 286, F6, F7, F8, F9, F10, F11, F12
    }

    /// <summary>A named clip; its length is a setting of the scene.</summary>
    public class AnimationClip : Object
    {
        public float length = 1f;
        public AnimationClip(string name, float length = 1f) { this.name = name; this.length = length; }
    }

    public class AnimationState
    {
        public AnimationClip clip;
        public float time;
        public float speed = 1f;
        public bool enabled;
        internal AnimationState(AnimationClip clip) { this.clip = clip; }
        public float length { get { return clip.length; } }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public AnimationClip[] clips = new AnimationClip[0];
        readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();

        AnimationState State(string name)
        {
            if (m_states.TryGetValue(name, out AnimationState s)) return s;
            AnimationClip c = null;
            if (clip != null && clip.name == name) c = clip;
            foreach (AnimationClip each in clips) if (each != null && each.name == name) c = each;
            if (c == null) return null;
            s = new AnimationState(c);
            m_states[name] = s;
            return s;
        }
        public AnimationState this[string name] { get { Advance(); return State(name); } }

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
        /// <summary>
        /// This stub switches to the clip at once. Unity fades over fadeLength, which is 0.3
        /// seconds by default.
        /// </summary>
        public void CrossFade(string name) { Play(name); }
        public void Stop() { foreach (AnimationState s in m_states.Values) { s.enabled = false; s.time = 0; } }
        public void Rewind() { foreach (AnimationState s in m_states.Values) s.time = 0; }
        public void Rewind(string name) { AnimationState s = State(name); if (s != null) s.time = 0; }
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
        /// <summary>
        /// This stub has no wrap mode: a state always stops at the clip's end, or at 0 when its
        /// speed is negative. Unity can loop or ping-pong a clip by its wrap mode.
        /// </summary>
        bool Running(AnimationState s)
        {
            if (!s.enabled) return false;
            bool done = s.speed >= 0 ? s.time >= s.length : s.time <= 0;
            if (done) s.enabled = false;
            return !done;
        }
    }
}
