using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Builds scene objects as the Unity editor holds them. A scene is built under an inactive root
    /// and switched on at the end (Load), so every inspector field is set before Awake runs, as
    /// when the engine loads a scene.
    /// </summary>
    public static class Kit
    {
        public static GameObject Root(string name)
        {
            GameObject root = new GameObject(name);
            root.SetActive(false);
            return root;
        }

        public static void Load(GameObject root) { root.SetActive(true); }

        public static GameObject Node(string name, GameObject parent, bool active = true)
        {
            GameObject go = new GameObject(name);
            go.SetActive(active);
            if (parent != null) go.transform.parent = parent.transform;
            return go;
        }

        public static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

        public static T Node<T>(string name, GameObject parent, bool active = true) where T : Component
        {
            return Node(name, parent, active).AddComponent<T>();
        }

        public static UILabel Label(string name, GameObject parent, string text = "", bool active = true)
        {
            UILabel label = Node<UILabel>(name, parent, active);
            label.text = text;
            return label;
        }

        public static UISprite Sprite(string name, GameObject parent, UIAtlas atlas = null, string sprite = "", bool active = true)
        {
            UISprite s = Node<UISprite>(name, parent, active);
            s.atlas = atlas;
            s.spriteName = sprite;
            return s;
        }

        public static UITexture Texture(string name, GameObject parent, bool active = true)
        {
            UITexture t = Node<UITexture>(name, parent, active);
            t.mainTexture = new Texture2D(2, 2) { name = name };
            return t;
        }

        public static UIButton Button(string name, GameObject parent, EventDelegate.Callback onClick, bool active = true)
        {
            UIButton b = Node<UIButton>(name, parent, active);
            if (onClick != null) b.onClick.Add(new EventDelegate(onClick));
            return b;
        }

        /// <summary>A button whose inspector onClick names a method of a script.</summary>
        public static UIButton Button(string name, GameObject parent, MonoBehaviour target, string method, bool active = true)
        {
            UIButton b = Node<UIButton>(name, parent, active);
            b.onClick.Add(new EventDelegate(target, method));
            return b;
        }

        /// <summary>An atlas whose sprites are named blank placeholders.</summary>
        public static UIAtlas Atlas(string name, params string[] sprites) { return UIAtlas.Create(name, sprites); }

        /// <summary>Frame names prefix0 .. prefix(count-1), zero-padded so they sort in order.</summary>
        public static string[] Frames(string prefix, int count)
        {
            string[] names = new string[count];
            for (int i = 0; i < count; i++) names[i] = prefix + i.ToString("00");
            return names;
        }

        public static string[] Concat(params string[][] lists)
        {
            List<string> all = new List<string>();
            foreach (string[] l in lists) all.AddRange(l);
            return all.ToArray();
        }

        /// <summary>A named blank placeholder sound.</summary>
        public static AudioClip Clip(string name, float length = 1f) { return new AudioClip(name, length); }

        /// <summary>Fills each AudioClip field of a sound manager with a placeholder named after the field
        /// (but for the fields named in except).</summary>
        public static void Clips(object owner, float length = 1f, params string[] except)
        {
            foreach (System.Reflection.FieldInfo f in owner.GetType().GetFields())
                if (f.FieldType == typeof(AudioClip) && System.Array.IndexOf(except, f.Name) < 0) f.SetValue(owner, Clip(f.Name, length));
        }

        /// <summary>A prefab asset: outside the scene until instantiated.</summary>
        public static GameObject Prefab(string name) { return PlayerLoop.MakePrefab(new GameObject(name)); }

        public static AnimationCurve Curve(params float[] timeValue)
        {
            Keyframe[] keys = new Keyframe[timeValue.Length / 2];
            for (int i = 0; i < keys.Length; i++) keys[i] = new Keyframe(timeValue[2 * i], timeValue[2 * i + 1]);
            for (int i = 0; i < keys.Length; i++)
            {
                // Linear tangents, as a curve drawn with straight segments.
                float inT = i > 0 ? (keys[i].value - keys[i - 1].value) / (keys[i].time - keys[i - 1].time) : 0;
                float outT = i < keys.Length - 1 ? (keys[i + 1].value - keys[i].value) / (keys[i + 1].time - keys[i].time) : 0;
                keys[i].inTangent = inT;
                keys[i].outTangent = outT;
            }
            return new AnimationCurve(keys);
        }
        /// <summary>The platform's top bar prefab: Money, HomeBtn, InfoBtn.</summary>
        public static IG_TopBar TopBar(GameObject parent)
        {
            GameObject go = Node("TopBar", parent);
            IG_TopBar bar = go.AddComponent<IG_TopBar>();
            bar.m_money = Label("Money", go, "0").gameObject.AddComponent<IG_NumberAnimation>();
            bar.m_btnHome = Button("HomeBtn", go, null);
            bar.m_btnInfo = Button("InfoBtn", go, null);
            return bar;
        }

        /// <summary>The platform's slot bar prefab: Bet, TotalBet, WinMoney and its buttons.</summary>
        public static IG_SlotBar SlotBar(GameObject parent, int lineCount)
        {
            GameObject go = Node("SlotBar", parent);
            IG_SlotBar bar = go.AddComponent<IG_SlotBar>();
            bar.m_iLineCount = lineCount;
            bar.m_lbBet = Label("Bet", go, "0");
            bar.m_lbTotalBet = Label("TotalBet", go, "0");
            bar.m_winMoney = Label("WinMoney", go, "0").gameObject.AddComponent<IG_NumberAnimation>();
            bar.m_btnSpin = Button("SpinBtn", go, null);
            bar.m_btnAutoSpin = Button("AutoSpinBtn", go, null);
            bar.m_btnAutoStop = Button("AutoStopBtn", go, null);
            bar.m_btnPositive = Button("PlusBtn", go, null);
            bar.m_btnNegative = Button("MinusBtn", go, null);
            bar.m_btnStart = Button("StartBtn", go, null);
            bar.m_btnTake = Button("TakeBtn", go, null);
            return bar;
        }

        /// <summary>The platform's cheat panel prefab; its items are added at run time.</summary>
        public static IG_CheatPanel_Scroll CheatPanel(GameObject parent)
        {
            GameObject go = Node("CheatPanel", parent);
            IG_CheatPanel_Scroll panel = go.AddComponent<IG_CheatPanel_Scroll>();
            panel.m_grid = Node("Grid", go);
            return panel;
        }
    }
}
