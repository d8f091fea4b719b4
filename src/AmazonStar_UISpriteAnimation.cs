using UnityEngine;

/// <summary>
/// The game's frame animator on iG_UISpriteAnimation. ChangePlayInfo loads a whole animation at once:
/// loop, atlas, name prefix, frame range, key frame, start frame and callbacks. Each time playback
/// reaches the key frame (m_spFrame) the key-frame callback runs, which is how a reel cell moves on
/// to the next blurred symbol.
/// </summary>
public class AmazonStar_UISpriteAnimation : iG_UISpriteAnimation
{
    public delegate void KeyFrameCb(AmazonStar_UISpriteAnimation anime);

    /// <summary>
    /// -1 means the animation has no key frame.
    /// </summary>
    public int m_spFrame = -1;
    public KeyFrameCb m_keyFrameCallback;

    /// <summary>
    /// A null atlas keeps the sprite's atlas; m_FPS is the caller's to set. The sprite shows the start
    /// frame at once, clamped to the frame range.
    /// </summary>
    public void ChangePlayInfo(bool isLoop, int loopTime, UIAtlas atlas, string prefix, int minFrame, int maxFrame,
        int spFrame, int startFrame, int fps, KeyFrameCb keyFrameCb, cbFunc endCb)
    {
        m_Loop = isLoop;
        if (atlas != null)
        {
            sprite.atlas = atlas;
        }
        m_Prefix = prefix;
        RebuildSpriteList();
        m_iStartIndex = minFrame;
        m_iEndIndex = maxFrame;
        m_spFrame = spFrame;
        m_keyFrameCallback = keyFrameCb;
        m_callback = endCb;
        mIndex = Mathf.Clamp(startFrame, minFrame, maxFrame);
        ChangeSprite(mIndex);
    }

    /// <summary>
    /// Resumes from the frame it stands on, without rewinding.
    /// </summary>
    public void JustPlay()
    {
        mActive = true;
    }

    /// <summary>
    /// Rewinds to the first frame; with play false the animation then holds there.
    /// </summary>
    public void ResetToBeginning(bool bClearCb, bool play)
    {
        ResetToBeginning(bClearCb);
        if (!play)
        {
            Pause();
        }
    }

    protected override void Update()
    {
        int indexBefore = mIndex;
        base.Update();
        if (mActive && mIndex != indexBefore && mIndex == m_spFrame && m_keyFrameCallback != null)
        {
            m_keyFrameCallback(this);
        }
    }
}
