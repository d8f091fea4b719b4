/*
 * Plays a sprite animation whose frames may lie in several atlases. RebuildSpriteList gathers
 * matching sprite names from every atlas in m_vecAtlas into one sorted list and maps each name to
 * its atlas. Update, ResetToBeginning and ChangeSprite look up that map and switch the sprite's
 * atlas before showing a frame from a different atlas. Frame stepping, looping and the end
 * callback otherwise follow iG_UISpriteAnimation.
 */
using System.Collections.Generic;
using UnityEngine;

public class iG_UISpriteAnimationMultiAtlas : iG_UISpriteAnimation {
    public List<UIAtlas> m_vecAtlas;

    protected int m_iAtlasIndex = 0;

    protected Dictionary<string, UIAtlas> m_dicSptAtlas;

    /// <summary>
    /// Rebuild the sprite list first thing.
    /// </summary>
    protected override void Awake() {
        // With no atlases listed, the sprite's current atlas becomes the only one.
        if (m_vecAtlas.Count == 0) {
            m_vecAtlas.Add(sprite.atlas);
        }
        // The map must exist before base.Awake, which calls the overridden RebuildSpriteList that
        // clears it.
        m_dicSptAtlas = new Dictionary<string, UIAtlas>();
        base.Awake();
    }

    /// <summary>
    /// 動畫進行
    /// </summary>
    protected override void Update() {
        if (mActive && mSpriteNames.Count > 1 && Application.isPlaying && m_FPS > 0) {
            mDelta += m_bIgnoreTimeScale ? RealTime.deltaTime : Time.deltaTime; 
            float delta = 1f / m_FPS;

            // At most one frame advances per Update: with m_FPS 30, a frame lasts about 0.033
            // seconds, and that much is taken off the accumulated time.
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
                        // Playing forward from start 2 to end 5 shows 3, 4 and 5; then the index
                        // passes 5, and whenPlayEnd resets it to the start and decides whether
                        // play goes on.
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
                    string spriteName = mSpriteNames[mIndex];
                    if (mSprite.atlas != m_dicSptAtlas[spriteName]) {
                        // Every listed name has a map entry because both are filled together, so
                        // the lookup does not miss; draw calls are rebuilt at once after the atlas
                        // changes.
                        mSprite.atlas = m_dicSptAtlas[spriteName];
                        NGUITools.ImmediatelyCreateDrawCalls(gameObject);
                    }
                    mSprite.spriteName = spriteName;
                    //若有勾才會去做最細微的ratio調整
                    if (m_Snap) {
                        mSprite.MakePixelPerfect();
                    }
                }
            }
        }
    }

    /// <summary>
    /// 對所有atlas上的圖片特定prefix建立list
    /// </summary>
    public override void RebuildSpriteList() {
        if (mSprite == null) {
            mSprite = GetComponent<UISprite>();
        }
        mSpriteNames.Clear();
        m_dicSptAtlas.Clear();//清除舊記錄

        if (mSprite != null && mSprite.atlas != null) {
            for (int i = 0, icnt = m_vecAtlas.Count; i < icnt; ++i) {
                //記錄prefix
                List<UISpriteData> sprites = m_vecAtlas[i].spriteList;
                for (int j = 0, jcnt = sprites.Count; j < jcnt; ++j) {
                    UISpriteData sprite = sprites[j];

                    // A name found in more than one atlas keeps the first atlas in list order; the
                    // filter keeps names starting with m_Prefix, or all names when the prefix is
                    // empty.
                    if ((string.IsNullOrEmpty(m_Prefix) || sprite.name.StartsWith(m_Prefix)) && !m_dicSptAtlas.ContainsKey(sprite.name)) {
                        mSpriteNames.Add(sprite.name);
                        //設定<圖片, atlas>之map
                        m_dicSptAtlas.Add(sprite.name, m_vecAtlas[i]);
                    }
                }
            }
            // The sort compares whole names, so "run10" comes before "run2"; frame numbers need
            // equal digit counts to play in order.
            mSpriteNames.Sort();
        }
    }

    /// <summary>
    /// 重置動畫位置到起始位置
    /// </summary>
    public override void ResetToBeginning(bool bClearCb = false) {
        mIndex = m_iStartIndex;
        if (bClearCb) {
            m_callback = null;
        }
        //重置sprite、尺寸
        if (mSprite != null && mSpriteNames.Count > 0) {
            string spriteName = mSpriteNames[mIndex];
            if (mSprite.atlas != m_dicSptAtlas[spriteName]) {
                mSprite.atlas = m_dicSptAtlas[spriteName];
                NGUITools.ImmediatelyCreateDrawCalls(gameObject);
            }
            mSprite.spriteName = spriteName;
            if (m_Snap) {
                mSprite.MakePixelPerfect();
            }
        }

        mActive = true;
    }

    public override void ChangeSprite(int index) {
        // Clamps into range: with 12 frames, 20 becomes 11 and -3 becomes 0. mIndex is left as is,
        // so playback continues from its own frame.
        if (index >= mSpriteNames.Count) {
            index = mSpriteNames.Count - 1;
        }
        if (index < 0) {
            index = 0;
        }
        string spriteName = mSpriteNames[index];
        if (mSprite.atlas != m_dicSptAtlas[spriteName]) {
            mSprite.atlas = m_dicSptAtlas[spriteName];
            NGUITools.ImmediatelyCreateDrawCalls(gameObject);
        }
        mSprite.spriteName = spriteName;

        if (m_Snap) {
            mSprite.MakePixelPerfect();
        }
    }
}
