using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// What a player does to a running scene: NGUI clicks and presses on GameObjects by name (or
    /// path), keys, waiting, and reading what is on screen. The typed commands and the tests both
    /// go through it.
    /// </summary>
    public class Host
    {
        /// <summary>Runs one typed command; false on quit.</summary>
        public bool Execute(string line)
        {
            string[] parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return true;
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0].ToLowerInvariant())
            {
                case "click": Click(arg); break;
                case "press": Press(arg); break;
                case "release": Release(arg); break;
                case "key": Key(arg); break;
                case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
                case "show": foreach (string s in Show()) Console.WriteLine(s); break;
                case "quit": return false;
                default: Console.WriteLine("unknown command: " + parts[0]); break;
            }
            return true;
        }

        /// <summary>An NGUI click on the active GameObject so named; else the OnGUI button with that label.</summary>
        public bool Click(string name)
        {
            GameObject go = GameObject.Find(name);
            if (go != null)
            {
                go.SendMessage("OnClick");
                return true;
            }
            if (GUI.DrawnButtons.Contains(name))
            {
                GUI.Press(name);
                PlayerLoop.Step();
                return true;
            }
            Console.WriteLine("nothing to click: " + name);
            return false;
        }

        public bool Press(string name) { return Send(name, true); }
        public bool Release(string name) { return Send(name, false); }

        bool Send(string name, bool pressed)
        {
            GameObject go = GameObject.Find(name);
            if (go == null) { Console.WriteLine("nothing to press: " + name); return false; }
            go.SendMessage("OnPress", pressed);
            return true;
        }

        /// <summary>Presses a key for one frame.</summary>
        public bool Key(string keyCode)
        {
            KeyCode key;
            if (!Enum.TryParse(keyCode, true, out key)) { Console.WriteLine("no such key: " + keyCode); return false; }
            Input.PressKey(key);
            PlayerLoop.Step();
            return true;
        }

        public void Wait(float seconds) { PlayerLoop.Wait(seconds); }

        /// <summary>The renderer stand-in: every active label's text and sprite's name with its path.</summary>
        public List<string> Show()
        {
            List<string> lines = new List<string>();
            foreach (UIWidget w in UnityEngine.Object.FindObjectsOfType<UIWidget>())
            {
                if (!w.enabled) continue;
                string faded = w.alpha < 0.01f ? " (hidden)" : "";
                if (w is UILabel label) lines.Add(PathOf(w.transform) + " label \"" + label.text + "\"" + faded);
                else if (w is UISprite sprite) lines.Add(PathOf(w.transform) + " sprite " + sprite.spriteName + faded);
            }
            foreach (string button in GUI.DrawnButtons) lines.Add("GUI button \"" + button + "\"");
            return lines;
        }

        public static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

        /// <summary>The text of the active label at this path (or name), or null.</summary>
        public string Text(string name)
        {
            GameObject go = GameObject.Find(name);
            UILabel label = go == null ? null : go.GetComponent<UILabel>();
            return label == null ? null : label.text;
        }
    }
}
