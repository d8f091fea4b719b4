// Small working replacement for NGUI (outside code): widgets keep their text, sprite, atlas, colour and
// alpha; an atlas holds named sprites (blank placeholders); buttons and listeners run their callbacks.
// Only the members the project's scripts call.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    [SerializeField] protected Color mColor = Color.white;
    public int depth;
    public int width = 100;

    public Color color { get { return mColor; } set { mColor = value; } }
    public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
}

public class UISpriteData
{
    public string name;
    public int width = 2;
    public UISpriteData(string name) { this.name = name; }
}

/// <summary>An atlas of named sprites, each a blank placeholder.</summary>
public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public UISpriteData GetSprite(string name)
    {
        foreach (UISpriteData s in spriteList) if (s.name == name) return s;
        return null;
    }
    /// <summary>Builds an atlas (as the scene holds it) with sprites of these names.</summary>
    public static UIAtlas Create(string name, IEnumerable<string> sprites)
    {
        GameObject go = PlayerLoop.MakePrefab(new GameObject(name));
        UIAtlas atlas = go.AddComponent<UIAtlas>();
        foreach (string s in sprites) atlas.spriteList.Add(new UISpriteData(s));
        return atlas;
    }
}

public class UISprite : UIWidget
{
    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName = "";

    public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
    public UISpriteData GetAtlasSprite() { return mAtlas == null ? null : mAtlas.GetSprite(mSpriteName); }
    public void MakePixelPerfect()
    {
        UISpriteData sp = GetAtlasSprite();
        // This stub sets only the width. NGUI sets both the width and the height from the sprite's
        // pixel size.
        if (sp != null) width = sp.width;
    }
}

/// <summary>A font; a blank placeholder.</summary>
public class UIFont : MonoBehaviour
{
    public int defaultSize = 20;
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    public UIFont bitmapFont;
    public int fontSize = 20;
    public int defaultFontSize { get { return bitmapFont != null ? bitmapFont.defaultSize : fontSize; } }
    public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIPanel : UIRect
{
    [SerializeField] float mAlpha = 1f;
    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}

public class UIScrollView : MonoBehaviour
{
    /// <summary>
    /// This stub only moves the object to its local origin. NGUI's ResetPosition instead scrolls
    /// the content back to its start, using the content's bounds.
    /// </summary>
    public void ResetPosition() { transform.localPosition = Vector3.zero; }
}

public class UIProgressBar : MonoBehaviour
{
    [SerializeField] float mValue = 1f;
    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}
public class UIScrollBar : UIProgressBar { }

public class UIButtonColor : MonoBehaviour
{
    [SerializeField] protected bool mEnabled = true;
    public virtual bool isEnabled { get { return enabled && mEnabled; } set { mEnabled = value; } }
}

/// <summary>A button: a click runs onClick while it is enabled.</summary>
public class UIButton : UIButtonColor
{
    public static UIButton current;
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public string normalSprite = "";

    protected virtual void OnClick()
    {
        if (current != null || !isEnabled) return;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = null; }
    }
}

/// <summary>Per-object click and press callbacks.</summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public VoidDelegate onClick;
    public BoolDelegate onPress;

    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

public static class RealTime
{
    public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}

public static class NGUITools
{
    /// <summary>
    /// The body is empty here. NGUI builds the draw calls of the panels under root at once.
    /// </summary>
    public static void ImmediatelyCreateDrawCalls(GameObject root) { }
}
