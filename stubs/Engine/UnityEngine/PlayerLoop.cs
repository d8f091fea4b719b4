// Plain stand-in for the Unity engine: the player loop. One static class steps a frame with a fixed
// delta time and calls the scripts' messages by name (private or public), as the engine does.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// Frames advance on a fixed step, and script messages are called by reflection. FixedUpdate
    /// here runs exactly once per frame, just before Update, whereas Unity runs it zero or more
    /// times per frame against its own fixed timestep.
    /// </summary>
    public static class PlayerLoop
    {
        /// <summary>Game seconds per frame.</summary>
        public const float FrameTime = 0.02f;
        /// <summary>Game seconds per real second while Wait paces the frames; 0 runs them at once.</summary>
        public static float RealTimeScale = 0f;
        /// <summary>Exceptions thrown by scripts, logged and kept, as the engine logs and goes on.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>Called at the start of every frame (the host's network or server pump).</summary>
        public static event Action BeforeFrame;

        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_pendingStart = new List<MonoBehaviour>();
        static readonly List<Object> s_destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly object s_lock = new object();

        internal sealed class Invocation
        {
            internal readonly string m_method;
            internal double m_at;
            internal readonly float m_repeat;
            internal Invocation(string method, double at, float repeat) { m_method = method; m_at = at; m_repeat = repeat; }
        }

        internal static void Register(GameObject go) { s_objects.Add(go); }
        internal static IEnumerable<GameObject> AllObjects() { return s_objects.ToArray(); }

        /// <summary>Takes a GameObject (and its children) out of the scene, as a prefab asset is:
        /// its scripts do not wake, and it is found only through the fields that hold it.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.m_isAsset = true;
            return go;
        }

        // ---- messages ----
        internal static MethodInfo FindMethod(Type type, string name)
        {
            lock (s_lock)
            {
                if (s_methods.TryGetValue((type, name), out MethodInfo m)) return m;
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                {
                    foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (candidate.Name == name && candidate.GetParameters().Length <= 1) { m = candidate; break; }
                }
                s_methods[(type, name)] = m;
                return m;
            }
        }

        static void Call(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return;
            try
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
                // Any message that returns an IEnumerator is started as a coroutine here, Awake
                // and Update included, whereas Unity does not run Awake as a coroutine.
                if (result is System.Collections.IEnumerator routine && mb.gameObject.activeInHierarchy) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException ex) { ReportException(ex.InnerException, mb); }
        }

        internal static void SendTo(MonoBehaviour mb, string name, object arg) { Call(mb, name, arg); }

        internal static void ReportException(Exception ex, Object context)
        {
            while (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
            Exceptions.Add(ex);
            Debug.LogError(ex.GetType().Name + ": " + ex.Message + (context != null ? " (in " + context.name + ")" : "") + "\n" + ex.StackTrace);
        }

        // ---- activation ----
        internal static void Activate(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.m_bDestroyed) return;
            if (!mb.m_bAwoken)
            {
                mb.m_bAwoken = true;
                Call(mb, "Awake");
            }
            if (mb.m_enabled && !mb.m_bEnableCalled && mb.gameObject.activeInHierarchy && !mb.m_bDestroyed) Enable(mb);
        }

        static void Enable(MonoBehaviour mb)
        {
            mb.m_bEnableCalled = true;
            if (!mb.m_bStarted && !s_pendingStart.Contains(mb)) s_pendingStart.Add(mb);
            Call(mb, "OnEnable");
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_bEnableCalled) return;
            mb.m_bEnableCalled = false;
            Call(mb, "OnDisable");
        }

        internal static void OnEnabledChanged(MonoBehaviour mb, bool enabled)
        {
            if (enabled) { if (!mb.m_bAwoken) Activate(mb); else if (!mb.m_bEnableCalled) Enable(mb); }
            else Disable(mb);
        }

        internal static void OnHierarchyActiveChanged(GameObject go, bool active)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                if (active) { if (go.activeInHierarchy) Activate(c); }
                else if (c is MonoBehaviour mb)
                {
                    Disable(mb);
                    foreach (Coroutine co in mb.m_coroutines) co.m_done = true;
                    mb.m_coroutines.Clear();
                }
            }
            foreach (Transform child in go.transform.m_children.ToArray())
                if (child.gameObject.m_activeSelf) OnHierarchyActiveChanged(child.gameObject, active);
        }

        // ---- destruction ----
        internal static void ScheduleDestroy(Object obj)
        {
            s_destroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_bDestroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.m_children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.m_components.ToArray()) DestroyComponent(c);
                go.m_bDestroyed = true;
                go.transform.SetParentSilently(null);
                s_objects.Remove(go);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform here destroys its whole GameObject, whereas Unity refuses
                // to destroy a Transform component and logs an error telling the caller to destroy
                // the GameObject instead.
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                DestroyComponent(c);
                c.gameObject.m_components.Remove(c);
            }
            else obj.m_bDestroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                Disable(mb);
                if (mb.m_bAwoken) Call(mb, "OnDestroy");
                foreach (Coroutine co in mb.m_coroutines) co.m_done = true;
                mb.m_coroutines.Clear();
                mb.m_invokes.Clear();
                s_pendingStart.Remove(mb);
            }
            c.m_bDestroyed = true;
        }

        // ---- the frame ----
        static List<MonoBehaviour> Live()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in s_objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_components)
                    if (c is MonoBehaviour mb && mb.m_bEnableCalled && !mb.m_bDestroyed) list.Add(mb);
            }
            return list;
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in Live())
                if (mb.m_bEnableCalled && !mb.m_bDestroyed && mb.m_bStarted) Call(mb, message);
        }

        /// <summary>Steps one frame: Start, FixedUpdate, Update, coroutines and Invoke, LateUpdate, OnGUI,
        /// then the objects destroyed during the frame.</summary>
        public static void Step()
        {
            BeforeFrame?.Invoke();
            Time.Advance(FrameTime);
            Input.BeginFrame();

            while (s_pendingStart.Count > 0)
            {
                MonoBehaviour mb = s_pendingStart[0];
                s_pendingStart.RemoveAt(0);
                if (mb.m_bDestroyed || mb.m_bStarted || !mb.m_bEnableCalled) continue;
                mb.m_bStarted = true;
                Call(mb, "Start");
            }
            Broadcast("FixedUpdate");
            Broadcast("Update");

            foreach (GameObject go in s_objects.ToArray())
            {
                if (go.m_bDestroyed) continue;
                foreach (Component c in go.m_components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.m_bDestroyed) continue;
                    foreach (Coroutine co in mb.m_coroutines.ToArray())
                    {
                        if (co.CanResume()) co.Resume();
                        if (co.m_done) mb.m_coroutines.Remove(co);
                    }
                    foreach (Invocation inv in mb.m_invokes.ToArray())
                    {
                        if (inv.m_at > Time.s_time + 1e-6 || mb.m_bDestroyed) continue;
                        inv.m_at += inv.m_repeat;
                        Call(mb, inv.m_method);
                    }
                }
            }

            Broadcast("LateUpdate");
            GUI.BeginFrame();
            Broadcast("OnGUI");
            GUI.EndFrame();

            Object[] due = s_destroyQueue.ToArray();
            s_destroyQueue.Clear();
            foreach (Object obj in due) DestroyNow(obj);

            if (Application.s_pendingLevel != null)
            {
                string level = Application.s_pendingLevel;
                Application.s_pendingLevel = null;
                foreach (GameObject go in s_objects.ToArray())
                    if (go.transform.parent == null && !go.m_dontDestroyOnLoad) DestroyNow(go);
                Application.loadedLevelName = level;
                Debug.Log("Loaded level " + level);
            }
        }

        /// <summary>Steps frames for the given game seconds; paced to real time when RealTimeScale is set.</summary>
        public static void Wait(float seconds) { WaitUntil(() => Application.s_quit, Math.Max(FrameTime, seconds)); }

        /// <summary>Steps frames until the condition holds; false if the game seconds run out first.
        /// The frames are paced to real time when RealTimeScale is set.</summary>
        public static bool WaitUntil(Func<bool> condition, float maxSeconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            int frames = (int)Math.Round(maxSeconds / FrameTime);
            for (int i = 0; i < frames; i++)
            {
                if (condition()) return true;
                if (RealTimeScale > 0)
                {
                    int sleep = (int)(i * FrameTime / RealTimeScale * 1000.0 - watch.Elapsed.TotalMilliseconds);
                    if (sleep > 0) Thread.Sleep(sleep);
                }
                Step();
            }
            return condition();
        }

        /// <summary>Unloads the scene: every object is destroyed with its OnDisable and OnDestroy, and the
        /// clock, input and logs start again.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_objects.ToArray())
                if (go.transform.parent == null) DestroyNow(go);
            s_objects.Clear();
            s_pendingStart.Clear();
            s_destroyQueue.Clear();
            Exceptions.Clear();
            BeforeFrame = null;
            Time.ResetClock();
            Input.Clear();
            GUI.Clear();
            Application.s_quit = false;
            Application.s_pendingLevel = null;
            Application.loadedLevelName = "";
        }
    }
}
