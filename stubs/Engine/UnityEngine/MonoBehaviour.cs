// Plain stand-in for the Unity engine (MonoBehaviour, coroutines, Invoke).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Coroutines run as stacks of enumerators that PlayerLoop.Step resumes once per frame after
    /// Update. A yielded WaitForSeconds sets a resume time on the game clock, a yielded Coroutine
    /// or IWaitable waits until it is done, and any other yielded value waits one frame.
    /// </summary>
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    /// <summary>A running coroutine: a stack of enumerators, the innermost on top.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        internal readonly IEnumerator m_root;
        internal readonly string m_methodName;
        readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal bool m_done;
        internal double m_resumeAt;
        internal object m_waitFor;
        internal int m_lastFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_owner = owner;
            m_root = routine;
            m_methodName = methodName;
            m_stack.Push(routine);
        }

        internal bool CanResume()
        {
            if (m_done || m_lastFrame == Time.frameCount) return false;
            if (Time.s_time < m_resumeAt) return false;
            if (m_waitFor is Coroutine c) return c.m_done;
            if (m_waitFor is IWaitable w) return w.IsDone;
            return true;
        }

        internal void Resume()
        {
            m_lastFrame = Time.frameCount;
            m_waitFor = null;
            m_resumeAt = 0;
            while (m_stack.Count > 0 && !m_done)
            {
                IEnumerator top = m_stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception ex) { PlayerLoop.ReportException(ex, m_owner); m_done = true; return; }
                if (m_done) return;
                if (!moved) { m_stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { m_stack.Push(nested); continue; }
                if (y is WaitForSeconds w) m_resumeAt = Time.s_time + w.m_Seconds - 1e-6;
                else if (y is Coroutine || y is IWaitable) m_waitFor = y;
                return;
            }
            m_done = true;
        }
    }

    /// <summary>Something a coroutine can yield and wait on (a download, say).</summary>
    public interface IWaitable { bool IsDone { get; } }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_bAwoken, m_bStarted, m_bEnableCalled;
        internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();
        internal readonly List<PlayerLoop.Invocation> m_invokes = new List<PlayerLoop.Invocation>();

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Run(routine, null); }
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = PlayerLoop.FindMethod(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return Run((IEnumerator)m.Invoke(this, null), methodName);
        }

        Coroutine Run(IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            Coroutine c = new Coroutine(this, routine, methodName);
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                c.m_done = true;
                return c;
            }
            m_coroutines.Add(c);
            c.Resume();
            if (c.m_done) m_coroutines.Remove(c);
            return c;
        }

        public void StopCoroutine(string methodName) { StopWhere(c => c.m_methodName == methodName); }
        public void StopCoroutine(IEnumerator routine) { StopWhere(c => c.m_root == routine); }
        public void StopAllCoroutines() { StopWhere(c => true); }
        void StopWhere(Predicate<Coroutine> match)
        {
            foreach (Coroutine c in m_coroutines.ToArray())
                if (match(c)) { c.m_done = true; m_coroutines.Remove(c); }
        }

        /// <summary>
        /// A repeatRate of zero or less is accepted here, and once the first call is due the method
        /// then runs every frame, whereas Unity throws an exception for a repeat rate of zero or
        /// less.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) { m_invokes.Add(new PlayerLoop.Invocation(methodName, Time.s_time + time, repeatRate)); }
        public void CancelInvoke(string methodName) { m_invokes.RemoveAll(i => i.m_method == methodName); }
        public bool IsInvoking(string methodName) { return m_invokes.Exists(i => i.m_method == methodName); }
    }
}
