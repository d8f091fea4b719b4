using System;
using UnityEngine;
using System.Collections.Generic;

//原來的UISpriteAnimation有bug，無法控制特定frame播放
//所以自己改一版
public class iG_UISpriteAnimation : MonoBehaviour {
    /// <summary>
    /// Animation framerate.
    /// </summary>
    public int m_FPS = 30;
    /// <summary>
    /// When both start and end are 0, the range is taken as the whole sorted sprite list.
    /// </summary>
    public int m_iStartIndex;
    public int m_iEndIndex;
    public bool m_bHideWhenEnd = false;

    /// <summary>
    /// Name prefix used to filter sprites from the atlas.
    /// </summary>
    public string m_Prefix = "";

    /// <summary>
    /// Whether the animation will loop.
    /// </summary>
    public bool m_Loop = true;

    /// <summary>
    /// Whether to snap pixels when animating.
    /// </summary>
    public bool m_Snap = true;
    public bool m_bIgnoreTimeScale = true;
    protected UISprite mSprite;
    /// <summary>
    /// Time left over from the last frame step, carried so playback keeps the average FPS.
    /// </summary>
    protected float mDelta = 0f;
    protected int mIndex = 0;
    protected bool mActive = true;
    protected List<string> mSpriteNames = new List<string>();

    /// <summary>
    /// Runs at the end of every cycle, including each loop when looping.
    /// </summary>
    public cbFunc m_callback;

    /// <summary>
    /// Sprite being animated;
    /// </summary>
    public UISprite sprite {
        get {
            if (mSprite == null) {
                mSprite = GetComponent<UISprite>();
            }
            return mSprite;
        }
    }

    /// <summary>
    /// Atlas used by this animation;
    /// </summary>
    public UIAtlas atlas {
        get {
            return sprite.atlas;
        }
        set {
            sprite.atlas = value;
            RebuildSpriteList();
        }
    }

    /// <summary>
    /// Currently visible frame's sprite.
    /// </summary>
    public int CurrentFrame {
        get {
            return mIndex;
        }
        set {
            mIndex = value;
        }
    }

    /// <summary>
    /// Number of frames in the animation.
    /// </summary>
    public int frames {
        get {
            // Writes the end index as a side effect, filling it in from the list on first read.
            if (m_iStartIndex == 0 && m_iEndIndex == 0) {
                m_iEndIndex = mSpriteNames.Count - 1;
            }

            // The count is inclusive and works in either direction. For example, start 5 and end 2
            // give 4 frames.
            return Math.Abs(m_iEndIndex - m_iStartIndex) + 1;
        }
    }

    /// <summary>
    /// Animation framerate.
    /// </summary>
    public int framesPerSecond {
        get { return m_FPS; }
        set { m_FPS = value; }
    }

    /// <summary>
    /// Prefix used to filter sprite names.
    /// </summary>
    public string namePrefix {
        get {
            return m_Prefix;
        }
        set {
            if (m_Prefix != value) {
                m_Prefix = value;
                // A new prefix changes the list, so the old range is reset to the full list.
                m_iStartIndex = 0;
                m_iEndIndex = 0;
                RebuildSpriteList();
            }
        }
    }

    /// <summary>
    /// Whether the animation will loop.
    /// </summary>
    public bool loop {
        get { return m_Loop; }
        set { m_Loop = value; }
    }

    public cbFunc callWhenFinished {
        get {
            return m_callback;
        }
        set {
            m_callback = value;
        }
    }

    /// <summary>
    /// Returns whether the animation is still playing or not
    /// </summary>
    public bool isPlaying {
        get {
            return mActive;
        }
    }

    /// <summary>
    /// Rebuild the sprite list first thing.
    /// </summary>
    protected virtual void Awake() {
        mIndex = m_iStartIndex;
        RebuildSpriteList();
    }

    /// <summary>
    /// Advance the animation.
    /// </summary>
    public virtual void OnEnable() {
        // Seeds the accumulator so the first frame can advance right after enabling.
        mDelta = m_bIgnoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
    }

    /// <summary>
    /// Advance the animation.
    /// </summary>
    protected virtual void Update() {
        // A single sprite never animates. A zero or negative FPS pauses playback.
        if (mActive && mSpriteNames.Count > 1 && Application.isPlaying && m_FPS > 0) {
            mDelta += m_bIgnoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
            // For example, 30 FPS gives a step of about 0.033 s. Only one frame advances per
            // Update, even after a long stall.
            float delta = 1f / m_FPS;

            if (delta < mDelta) {
                mDelta = (delta > 0f) ? mDelta - delta : 0f;

                if (m_iStartIndex < 0) {
                    m_iStartIndex = 0;
                }
                if (m_iEndIndex < 0) {
                    m_iEndIndex = 0;
                }
                //若兩個都是0則直接看spriteNames
                if (m_iStartIndex == 0 && m_iEndIndex == 0) {
                    m_iEndIndex = mSpriteNames.Count - 1;
                }
                //如果Start還小於End則進行遞增
                if (m_iStartIndex <= m_iEndIndex) {
                    //如果到了最後一個frame
                    if (++mIndex > m_iEndIndex) {
                        whenPlayEnd();
                    }
                }//如果End小於Start則說明是倒著做
                else {
                    //如果到了放開前一個frame
                    if (--mIndex < m_iEndIndex) {
                        whenPlayEnd();
                    }
                }

                if (mActive) {
                    // mIndex must stay within the list. A range set beyond the list count throws
                    // here.
                    mSprite.spriteName = mSpriteNames[mIndex];
                    //若有勾才會去做最細微的ratio調整
                    if (m_Snap) {
                        mSprite.MakePixelPerfect();
                    }
                }
            }
        }
    }

    //當動畫撥放結束
    protected void whenPlayEnd() {
        // Jumps back to start before deciding whether to stop, so a stopped animation rests on its
        // first frame.
        mIndex = m_iStartIndex;
        mActive = loop;
        if (!mActive) {
            // Disabling stops Update; Play enables it again.
            enabled = false;
            if (m_bHideWhenEnd) {
                gameObject.SetActive(false);
            }
            if (m_Snap) {
                //當動畫結束，計算ratio reset為原來format，避免動畫誤差造成偏差
                mSprite.MakePixelPerfect();
            }
        }

        if (m_callback != null) {
            m_callback();
        }
    }

    /// <summary>
    /// Rebuild the sprite list after changing the sprite name.
    /// </summary>
    public virtual void RebuildSpriteList() {
        if (mSprite == null) {
            mSprite = GetComponent<UISprite>();
        }
        mSpriteNames.Clear();

        if (mSprite != null && mSprite.atlas != null) {
            List<UISpriteData> sprites = mSprite.atlas.spriteList;

            for (int i = 0, imax = sprites.Count; i < imax; ++i) {
                UISpriteData sprite = sprites[i];

                if (string.IsNullOrEmpty(m_Prefix) || sprite.name.StartsWith(m_Prefix)) {
                    mSpriteNames.Add(sprite.name);
                }
            }
            // Sorted by name, so frame order follows the naming, such as a zero-padded numeric
            // suffix.
            mSpriteNames.Sort();
        }
    }

    /// <summary>
    /// Start a playback with call back function.
    /// </summary>
    public void Play(cbFunc callback = null) {
        // Sets the callback and resumes without changing the loop flag or the index.
        m_callback = callback;
        mActive = true;
        enabled = true;
    }

    /// <summary>
    /// Start a playback with looping inof
    /// </summary>
    public void Play(bool bLoop = false, cbFunc callback = null) {
        m_Loop = bLoop;
        m_callback = callback;
        mActive = true;
        enabled = true;
    }

    /// <summary>
    /// Pause the animation.
    /// </summary>
    public void Pause() {
        mActive = false;
    }

    /// <summary>
    /// Reset the animation to the beginning.
    /// </summary>
    public virtual void ResetToBeginning(bool bClearCb = false) {
        mIndex = m_iStartIndex;
        if (bClearCb) {
            m_callback = null;
        }
        //重置sprite、尺寸
        if (mSprite != null && mSpriteNames.Count > 0) {
            mSprite.spriteName = mSpriteNames[mIndex];
            if (m_Snap) {
                mSprite.MakePixelPerfect();
            }
        }

        mActive = true;
    }

    /// <summary>
    /// Reset the animation to the beginning.
    /// </summary>
    public void Reset() {
        ResetToBeginning(false);
    }

    /// <summary>
    /// Reset the animation to from to end
    /// </summary>
    public void PlayFromTo(int start, int end, bool bLoop = false, cbFunc callback = null) {
        //設定從哪裡到哪裡
        if (mSpriteNames.Count == 0) {
            RebuildSpriteList();
        }
        // Only the end is clamped. A start past the list would fail on the first frame change.
        if (end >= mSpriteNames.Count) {
            end = mSpriteNames.Count - 1;
        }

        m_iStartIndex = start;
        m_iEndIndex = end;
        mIndex = start;

        Play(bLoop, callback);
    }

    public virtual void ChangeSprite(int index) {
        // Clamps to the list, but an empty list still throws when indexing.
        if (index >= mSpriteNames.Count) {
            index = mSpriteNames.Count - 1;
        }
        if (index < 0) {
            index = 0;
        }
        mSprite.spriteName = mSpriteNames[index];

        if (m_Snap) {
            mSprite.MakePixelPerfect();
        }
    }

    public void ChangeSprite(string name) {
        // Sets the name directly and leaves the frame index unchanged.
        mSprite.spriteName = name;
        if (m_Snap) {
            mSprite.MakePixelPerfect();
        }
    }

    public virtual int GetNowFrameByName(string name) {
        if (mSpriteNames.Contains(name)) {
            return mSpriteNames.IndexOf(name);
        }

        Debug.LogWarning("iG_UISpriteAnimation: GetNowFrameByName Err!");
        // An unknown name returns 0, the same as the first frame.
        return 0;
    }

    #region 本類別功能定義與處理
    //設定call back style function
    public delegate void cbFunc();
    #endregion
}
