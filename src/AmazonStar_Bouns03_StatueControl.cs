/*
 * Controls one statue button in the third bonus stage, covering a TweenColor glow with a flag the
 * game control polls and sprite animations for the statue's result. Awake caches the tween and
 * hooks its finish to clear the flag. PlayAnimNormal and ForceStopAnimNormal start and stop the
 * glow, and PlaySymbolAnime loads an animation entry with or without the end callback.
 */
using UnityEngine;

/// <summary>
/// Awake relies on the TweenColor that this attribute keeps on the object.
/// </summary>
[RequireComponent(typeof(TweenColor))]
public class AmazonStar_Bouns03_StatueControl : AmazonStar_Bouns_SymbolControlTemplate 
{
    public AmazonStar_Bouns03_GameControl m_bouns03_GameControl;
	public UIButton	m_Button;
    private EventDelegate OnAnimNormalEndEvent;
    private bool bIsPlayingAnim;
    /// <summary>
    /// The game control's Update polls this flag to know when to pass the glow to the next statue.
    /// </summary>
    public bool m_bIsPlayingAnim
    {
        get { return this.bIsPlayingAnim; }
        set { this.bIsPlayingAnim = value; }
    }

    private TweenColor tweenColor;
    public TweenColor m_tweenColor
    {
        get { return this.tweenColor; }
        set { this.tweenColor = value; }
    }

    void Awake()
    {
        tweenColor = GetComponent<TweenColor>();
        OnAnimNormalEndEvent = new EventDelegate(OnAnimNormalEnd);
        // When the glow tween finishes, OnAnimNormalEnd clears the playing flag.
        tweenColor.onFinished.Add(OnAnimNormalEndEvent);
    }

	void Start () 
    {
        m_animeOfPlaying = AmazonStar_Define.BounsGame_SymbolAnime[(int)AmazonStar_Define.BounsGame_AnimeIndex.BOUNES_ANIMINDEX_SYMBOL_WORLD];
        // PlaySymbolAnime uses m_spriteAnimeTool, so it needs Start to have run first.
        m_spriteAnimeTool = GetComponent<AmazonStar_UISpriteAnimation>();
        tweenColor.ResetToBeginning();
	}

    public void PlayAnimNormal()
    {
        bIsPlayingAnim = true;
        tweenColor.ResetToBeginning();
        tweenColor.enabled = true;
        tweenColor.PlayForward();
        AudioClip sound = m_bouns03_GameControl.m_bounsManager.m_GameManager.GlobalResource.SoundManager._bouns01TotamGlow;
        m_bouns03_GameControl.PlaySound(sound);
    }

    public void ForceStopAnimNormal(bool setToWhite = false)
    {
        tweenColor.enabled = false;
        tweenColor.ResetToBeginning();
        bIsPlayingAnim = false;
        // Besides stopping the tween, this calls the shared sound manager's StopSound.
        m_bouns03_GameControl.m_bounsManager.m_GameManager.GlobalResource.SoundManager.StopSound();
        if (setToWhite)
        {
            GetComponent<UISprite>().color = Color.white;
        }
    }

    private void OnAnimNormalEnd()
    {
        tweenColor.enabled = false;
        bIsPlayingAnim = false;
    }

	public void PlaySymbolAnime(bool isLoop, AmazonStar_AnimeInfo animeInfo, bool needCallBackWhenEnd = false, bool needPlay = true, int startFrame = 0, int loopTime = 0)
	{
        m_spriteAnimeTool.Pause();
        m_animeOfPlaying = animeInfo;
        m_spriteAnimeTool.enabled = true;
        // The statue is moved to the position stored with each animation entry.
        transform.localPosition = animeInfo.m_position;
        if (needCallBackWhenEnd)
        {
            // CallBackWhenAnimeEnd is passed only when needCallBackWhenEnd is set; otherwise the
            // animation ends with no callback.
            m_spriteAnimeTool.ChangePlayInfo(isLoop, loopTime, m_bouns03_GameControl.m_bounsManager.m_GameManager.GlobalResource.m_atlasOfBounsGame[animeInfo.m_indexOfAtlasOfAnime], animeInfo.m_strOfAnimePrefix, animeInfo.m_intOfMinOfAnimeFrame, animeInfo.m_intOfMaxOfAnimeFrame, animeInfo.m_spFrame, startFrame, 0, null, CallBackWhenAnimeEnd);
        }
        else
        {
            m_spriteAnimeTool.ChangePlayInfo(isLoop, loopTime, m_bouns03_GameControl.m_bounsManager.m_GameManager.GlobalResource.m_atlasOfBounsGame[animeInfo.m_indexOfAtlasOfAnime], animeInfo.m_strOfAnimePrefix, animeInfo.m_intOfMinOfAnimeFrame, animeInfo.m_intOfMaxOfAnimeFrame, animeInfo.m_spFrame, startFrame, 0, null, null);
        }
        // needPlay false leaves the animation loaded but paused. A start frame of 0 rewinds, and
        // any other frame plays from where ChangePlayInfo put it.
        if (!needPlay)
        {
            m_spriteAnimeTool.Pause();
        }
        else
        {
            if (startFrame == 0)
            {
                m_spriteAnimeTool.ResetToBeginning(false, true);
            }
            else
            {
                m_spriteAnimeTool.JustPlay();
            }
        }
	}

	void Update () 
	{

	}

    void OnDestroy()
    {
        m_spriteAnimeTool = null;
        m_animeOfPlaying = null;
        bounsSCAnimeForSpLoop = null;
        bounsSCAnimeDone = null;
        m_bouns03_GameControl = null;
        m_Button = null;
        OnAnimNormalEndEvent = null;
    }
}
