/*
 * Controls one statue in the second bonus stage. A colour tween serves as its idle pulse, and a
 * sprite animation shows its result poses. m_bIsPlayingAnim is true from PlayAnimNormal until the
 * tween finishes or ForceStopAnimNormal runs. The game control's Update polls it to move the pulse
 * on to the next statue.
 */
using UnityEngine;

/// <summary>
/// 雕像的符號控制工具
/// </summary>
[RequireComponent(typeof(TweenColor))]
[RequireComponent(typeof(AmazonStar_UISpriteAnimation))]
public class AmazonStar_Bouns02_StatueControl : AmazonStar_Bouns_SymbolControlTemplate
{
    public AmazonStar_Bouns02_GameControl m_bouns02_GameControl;
    public UIButton m_Button;
    /// <summary>
    /// The finish handler is kept in a field so the same delegate object stays registered on the
    /// tween.
    /// </summary>
    EventDelegate OnAnimNormalEndEvent;
    private bool bIsPlayingAnim = false;
    public bool m_bIsPlayingAnim { get { return bIsPlayingAnim; } set { bIsPlayingAnim = value; } }
    private TweenColor tweenColor;
    public TweenColor m_tweenColor { get { return tweenColor; } set { tweenColor = value; } }

    void Awake()
    {
        tweenColor = GetComponent<TweenColor>();
        // Registered once in Awake, so every completed pulse clears the playing flag through
        // OnAnimNormalEnd.
        OnAnimNormalEndEvent = new EventDelegate(OnAnimNormalEnd);
        tweenColor.onFinished.Add(OnAnimNormalEndEvent);
    }

    // Use this for initialization
    void Start()
    {
        // The sprite animation tool is fetched here in Start, so PlaySymbolAnime needs Start to
        // have run first.
        m_animeOfPlaying = AmazonStar_Define.BounsGame_SymbolAnime[(int)Define.AnimeList.GameOneAnime_Totam1Break];
        m_spriteAnimeTool = GetComponent<AmazonStar_UISpriteAnimation>();

        tweenColor.ResetToBeginning();
    }

    void Update()
    {

    }

    //@ 播放正常的動畫.
    public void PlayAnimNormal()
    {
        // The flag is raised before the tween starts, so the game control sees this statue as busy
        // at once.
        bIsPlayingAnim = true;

        tweenColor.ResetToBeginning();
        tweenColor.enabled = true;
        tweenColor.PlayForward();

        //播音效
        AudioClip sound = m_bouns02_GameControl.m_bounsManager.m_GameManager.GlobalResource.SoundManager._bouns01TotamGlow;
        m_bouns02_GameControl.PlaySound(sound);
    }

    //@ 強制結束正常的動畫.
    public void ForceStopAnimNormal()
    {
        // Disabling and rewinding the tween does not pass through its finish handler, so the flag
        // is cleared by hand here.
        tweenColor.enabled = false;
        tweenColor.ResetToBeginning();
        bIsPlayingAnim = false;

        //停音效
        this.m_bouns02_GameControl.m_bounsManager.m_GameManager.GlobalResource.SoundManager.StopSound();
    }

    //@ 正常動畫完成
    void OnAnimNormalEnd()
    {
        tweenColor.enabled = false;
        bIsPlayingAnim = false;
    }

    public void PlaySymbolAnime(bool isLoop, AmazonStar_AnimeInfo animeInfo, bool needCallBackWhenEnd = false, bool needPlay = true, int startFrame = 0, int loopTime = 0)
    {
        m_spriteAnimeTool.Pause();
        m_animeOfPlaying = animeInfo;
        m_spriteAnimeTool.enabled = true;

        // Each animation entry carries its own position, so the statue moves there before the
        // frames change.
        transform.localPosition = animeInfo.m_position;

        // With the flag off, the tool gets no end callback at all for this animation.
        if (needCallBackWhenEnd)
        {
            m_spriteAnimeTool.ChangePlayInfo(isLoop, loopTime,
                m_bouns02_GameControl.m_bounsManager.m_GameManager.GlobalResource.m_atlasOfBounsGame[animeInfo.m_indexOfAtlasOfAnime], animeInfo.m_strOfAnimePrefix,
                animeInfo.m_intOfMinOfAnimeFrame, animeInfo.m_intOfMaxOfAnimeFrame, animeInfo.m_spFrame, startFrame, 0,
                null, CallBackWhenAnimeEnd);
        }
        else
        {
            m_spriteAnimeTool.ChangePlayInfo(isLoop, loopTime,
                m_bouns02_GameControl.m_bounsManager.m_GameManager.GlobalResource.m_atlasOfBounsGame[animeInfo.m_indexOfAtlasOfAnime], animeInfo.m_strOfAnimePrefix,
                animeInfo.m_intOfMinOfAnimeFrame, animeInfo.m_intOfMaxOfAnimeFrame, animeInfo.m_spFrame, startFrame, 0,
                null, null);
        }

        // With needPlay false the animation stays paused where it was loaded; RefreshStatueState
        // then picks the frame to show.
        if (!needPlay)
        {
            m_spriteAnimeTool.Pause();
            return;
        }

        if (startFrame == 0)
        {
            m_spriteAnimeTool.ResetToBeginning(false, true);
        }
        else
        {
            m_spriteAnimeTool.JustPlay();
        }
    }

    void OnDestroy()
    {
        m_bouns02_GameControl = null;
        m_Button = null;
        m_spriteAnimeTool = null;
        m_animeOfPlaying = null;
        bounsSCAnimeForSpLoop = null;
        bounsSCAnimeDone = null;
        OnAnimNormalEndEvent = null;
    }
}
