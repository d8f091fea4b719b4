// Plain stand-in for the Unity engine: Time, Input, GUI, Application, Screen, Debug, Resources and
// the asset types (clips, textures, text) as named blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static double s_time;
        static float s_deltaTime;
        static int s_frameCount;
        public static float deltaTime { get { return s_deltaTime; } }
        public static float unscaledDeltaTime { get { return s_deltaTime; } }
        public static float time { get { return (float)s_time; } }
        /// <summary>The game clock: the frames run at a fixed step, so real time is game time here.</summary>
        public static float realtimeSinceStartup { get { return (float)s_time; } }
        public static int frameCount { get { return s_frameCount; } }

        internal static void Advance(float dt)
        {
            s_deltaTime = dt;
            s_time += s_deltaTime;
            s_frameCount++;
        }
        internal static void ResetClock() { s_time = 0; s_deltaTime = 0; s_frameCount = 0; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_pending = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();

        /// <summary>The host presses a key: down on the next frame, released on the one after.</summary>
        public static void PressKey(KeyCode key) { lock (s_pending) s_pending.Add(key); }

        internal static void BeginFrame()
        {
            s_down.Clear();
            lock (s_pending) { s_down.UnionWith(s_pending); s_pending.Clear(); }
        }
        internal static void Clear() { s_pending.Clear(); s_down.Clear(); }

        public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
    }

    public static class GUI
    {
        static readonly List<string> s_pressed = new List<string>();
        static readonly List<string> s_drawn = new List<string>();
        static List<string> s_lastDrawn = new List<string>();

        /// <summary>The host presses the OnGUI button with this label on the next frame.</summary>
        public static void Press(string label) { lock (s_pressed) s_pressed.Add(label); }
        /// <summary>The labels of the buttons drawn in the last OnGUI pass.</summary>
        public static IList<string> DrawnButtons { get { return s_lastDrawn; } }

        public static bool Button(Rect position, string text)
        {
            s_drawn.Add(text);
            lock (s_pressed) return s_pressed.Remove(text);
        }

        internal static void BeginFrame() { s_drawn.Clear(); }
        internal static void EndFrame() { s_lastDrawn = new List<string>(s_drawn); lock (s_pressed) s_pressed.Clear(); }
        internal static void Clear() { s_drawn.Clear(); s_lastDrawn.Clear(); lock (s_pressed) s_pressed.Clear(); }
    }

    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        internal static bool s_quit;
        static string s_root;
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static bool isPlaying { get { return true; } }
        /// <summary>Set when a script called Quit; the host stops.</summary>
        public static bool quitRequested { get { return s_quit; } }
        public static void Quit() { s_quit = true; Debug.Log("Application.Quit"); }

        /// <summary>The folder that holds dataPath and persistentDataPath: the setting GAMES_DATA_DIR, else
        /// GameData under the working directory, unless the host sets another.</summary>
        public static string dataFolder
        {
            get { return s_root ?? (Environment.GetEnvironmentVariable("GAMES_DATA_DIR") ?? Path.Combine(Directory.GetCurrentDirectory(), "GameData")); }
            set { s_root = value; }
        }
        public static string dataPath { get { return Folder("Data"); } }
        public static string persistentDataPath { get { return Folder("Persistent"); } }
        static string Folder(string name)
        {
            string path = Path.Combine(dataFolder, name);
            Directory.CreateDirectory(path);
            return path;
        }
        internal static string s_pendingLevel;
        /// <summary>Loads the level at the end of the frame: the scene's objects are unloaded, but for
        /// those kept with DontDestroyOnLoad. The level itself is not built here.</summary>
        public static void LoadLevel(string name) { s_pendingLevel = name; }
        public static string loadedLevelName = "";
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width = 960;
        public static int height = 640;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public enum LogType { Error, Warning, Log }

    public static class Debug
    {
        /// <summary>Every line logged, for the host and the tests to read.</summary>
        public static event Action<string, LogType> Logged;
        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine((type == LogType.Log ? "" : "[" + type + "] ") + text);
            Logged?.Invoke(text, type);
        }
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
    }

    /// <summary>Loads from src/Resources (copied beside the program): text files as TextAsset, .prefab as a
    /// blank placeholder GameObject.</summary>
    public static class Resources
    {
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            string dir = Path.GetDirectoryName(Path.Combine(root, path));
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
            {
                // One asset per file, as the engine keeps it, until the scene that used it is gone.
                if (!s_loaded.TryGetValue(file, out Object asset) || !asset) s_loaded[file] = asset = FromFile(file);
                if (asset != null && type.IsInstanceOfType(asset)) return asset;
            }
            return null;
        }

        internal static Object FromFile(string file, byte[] bytes = null)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".prefab": return PlayerLoop.MakePrefab(new GameObject(name));
                case ".png": case ".jpg": return new Texture2D(2, 2) { name = name };
                case ".wav": case ".mp3": case ".ogg": return new AudioClip { name = name };
                default: return new TextAsset(bytes ?? File.ReadAllBytes(file)) { name = name };
            }
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_bytes;
        public TextAsset(byte[] bytes) { m_bytes = bytes; }
        public string text
        {
            get
            {
                string s = System.Text.Encoding.UTF8.GetString(m_bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }
    }

    /// <summary>A named blank placeholder for a sound; length is a setting of the scene.</summary>
    public class AudioClip : Object { public float length = 1f; public AudioClip() { } public AudioClip(string name, float length = 1f) { this.name = name; this.length = length; } }
    /// <summary>A named blank placeholder for an image.</summary>
    public class Texture : Object { }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class Camera : Behaviour
    {
        float m_aspect = -1f;
        /// <summary>Width over height: the screen's until a script sets it.</summary>
        public float aspect { get { return m_aspect > 0 ? m_aspect : (float)Screen.width / Screen.height; } set { m_aspect = value; } }
    }

    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }
}
