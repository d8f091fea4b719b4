/*
 * Plays a sun or wizard animation on a sprite cell and chains follow-up animations through an
 * end-of-animation callback. StartEffect picks the branch, sets the scale, position, background
 * and tweens, plays a sound, and starts the first animation through PlaySymbolAnime. When an
 * animation ends, CallBackWhenAnimeEnd decides the next one from m_animeOfPlaying. The sun branch
 * keeps switching between two animations until StopEffect is called. The wizard branch plays one
 * follow-up and then stops chaining. StopEffect undoes the scale, tweens and circle effect, then
 * hides and pauses the cell.
 */
using UnityEngine;

[RequireComponent(typeof(AmazonStar_UISpriteAnimation))]
[RequireComponent(typeof(UISprite))]
public class AmazonStar_SunSymbolAnimeControl : MonoBehaviour 
{
    public GameObject go_RootObject;
    public AmazonStar_WheelsControl wheelsControl;
    public GameObject m_bgOfWild;
    public TweenColor[] m_WheelsTweenColor;
	
	/// <summary>
	/// Cached in Awake; it plays every animation this class starts.
	/// </summary>
	private AmazonStar_UISpriteAnimation m_spriteAnimeTool;
    private UISprite sprite;
    /// <summary>
    /// Name of the animation now playing; CallBackWhenAnimeEnd reads it to choose the next
    /// animation, so it must be set before playback starts.
    /// </summary>
    private AmazonStar_AnimeInfo m_animeOfPlaying;
    /// <summary>
    /// Lets MakeAwake run Awake once when a public method is called before Unity has called Awake.
    /// </summary>
    private bool isAwake = false;
    /// <summary>
    /// Remembers the branch StartEffect took, so StopEffect hides circle effect 6 only after a sun
    /// start.
    /// </summary>
    private bool isPlaySun = false;
    
    void Awake()
    {
        m_spriteAnimeTool = gameObject.GetComponent<AmazonStar_UISpriteAnimation>();
        sprite = gameObject.GetComponent<UISprite>();
        
        // Same default that StopEffect restores.
        m_animeOfPlaying = AmazonStar_Define.SlotGame_SymbolAnime[23];

		isAwake = true;
    }
    
    /// <summary>
    /// Public entry points call this first so the cached components exist even when Awake has not
    /// run yet.
    /// </summary>
    void MakeAwake()
    {
        if (!isAwake)
        {
            Awake();
        }
    }

    /// <summary>
    /// Sun branch: 30 fps, wild background hidden, centred, wheel colour tweens restarted, entry
    /// 23, symbol effect 6 and sun sound. Other branch: 10 fps, background shown, raised 15 units,
    /// entry 18 and wizard sound. Both branches then play a looping animation from frame 0 with the
    /// end callback.
    /// </summary>
    public void StartEffect(bool isSun)
    {
		Debug.Log("StartEffect");
        MakeAwake();
        // Doubles the root scale while the effect shows; StopEffect sets it back to 1.
        go_RootObject.transform.localScale = new Vector3(2f,2f,1f);
        int fps = 0;
        AmazonStar_AnimeInfo pi;
        AudioClip ac;
        isPlaySun = isSun;
        if (isPlaySun)
        {
            fps = 30;
            m_bgOfWild.SetActive(false);
            transform.localPosition = Vector3.zero;
            for (int i = 0; i < m_WheelsTweenColor.Length; i++)
            {
                // ResetToBeginning followed by enabling restarts each tween from its start values.
                m_WheelsTweenColor[i].ResetToBeginning();
                m_WheelsTweenColor[i].enabled = true;
            }
            pi = AmazonStar_Define.SlotGame_SymbolAnime[23];
            wheelsControl.ShowSymbolEffect(6); ;
            ac = wheelsControl.m_GameManager.GlobalResource.SoundManager._scatterSymbolAnime_Sun;
        }
        else
        {
            fps = 10;
            m_bgOfWild.SetActive(true);
            transform.localPosition = new Vector3(0f,15f,0f);
            pi = AmazonStar_Define.SlotGame_SymbolAnime[18];
            ac = wheelsControl.m_GameManager.GlobalResource.SoundManager._mainGameSymbolAnime_Wizard;
        }
        wheelsControl.m_GameManager.GlobalResource.SoundManager.Play(ac, false, -1f);
        // The object is activated before playback so the animation component runs.
        gameObject.SetActive(true);
        PlaySymbolAnime(true, pi, true, 0, 0, fps);
        
    }
    
    /// <summary>
    /// Undoes StartEffect and leaves the animation tool rebuilt, reset and paused on the default
    /// entry.
    /// </summary>
    public void StopEffect()
    {
        go_RootObject.transform.localScale = new Vector3(1f,1f,1f);
        MakeAwake();
        if (isPlaySun)
        {
            // Only the sun branch showed effect 6, so only that branch hides it.
            wheelsControl.HideCircleEffect(6);
        }
        
        for (int i = 0; i < m_WheelsTweenColor.Length; i++)
        {
            m_WheelsTweenColor[i].ResetToBeginning();
        }
        
        gameObject.SetActive(false);

        m_animeOfPlaying = AmazonStar_Define.SlotGame_SymbolAnime[23];
        m_spriteAnimeTool.RebuildSpriteList();
        m_spriteAnimeTool.Reset();
        m_spriteAnimeTool.Pause();
    }

    /// <summary>
    /// Runs when an animation ends. Sun example: 23 ends, then 35 plays; 35 ends, then 36 plays; 36
    /// ends, then 35 plays again, each with the callback, so the pair alternates until StopEffect.
    /// Wizard example: 18 ends, then 38 plays at 10 fps with no callback, so the chain ends there.
    /// </summary>
    void CallBackWhenAnimeEnd()
    {
        MakeAwake();
        // Disables the tool and clears its callback before PlaySymbolAnime sets both again.
        m_spriteAnimeTool.enabled = false;
        m_spriteAnimeTool.m_callback = null;
        if (m_animeOfPlaying.m_animeName == AmazonStar_Define.SlotGame_SymbolAnime[35].m_animeName)
        {
            PlaySymbolAnime(true, AmazonStar_Define.SlotGame_SymbolAnime[36],true,0,0,30);
        }
        else if (m_animeOfPlaying.m_animeName == AmazonStar_Define.SlotGame_SymbolAnime[23].m_animeName ||
            m_animeOfPlaying.m_animeName == AmazonStar_Define.SlotGame_SymbolAnime[36].m_animeName)
        {
            PlaySymbolAnime(true, AmazonStar_Define.SlotGame_SymbolAnime[35],true,0,0,30);
        }
        else if (m_animeOfPlaying.m_animeName == AmazonStar_Define.SlotGame_SymbolAnime[18].m_animeName)
        {
            PlaySymbolAnime(true, AmazonStar_Define.SlotGame_SymbolAnime[38],false,0,0,10);
        }

    }

    /// <summary>
    /// 播放预设动画.
    /// </summary>
    /// <param name="isLoop">Is loop.</param>
    /// <param name="animeInfo">Anime info.</param>
    /// <param name="needCallBackWhenEnd">If set to <c>true</c> need call back when end.</param>
    public void PlaySymbolAnime(bool isLoop, AmazonStar_AnimeInfo animeInfo, 
        bool needCallBackWhenEnd = false, int startFrame = 0, int loopTime = 0, int fps = 30)
    {
        // Pauses, records the animation, then passes its atlas from m_atlasOfSymbol and its
        // prefix, frame range and spFrame. CallBackWhenAnimeEnd is passed only when requested.
        MakeAwake();
        m_spriteAnimeTool.Pause();
        m_animeOfPlaying = animeInfo;

        m_spriteAnimeTool.m_FPS = fps;
        m_spriteAnimeTool.enabled = true;
        
        //如果需要回调
        if (needCallBackWhenEnd)
        {
            m_spriteAnimeTool.ChangePlayInfo (isLoop
            , loopTime
            , wheelsControl.m_GameManager.GlobalResource.m_atlasOfSymbol[animeInfo.m_indexOfAtlasOfAnime]
            , animeInfo.m_strOfAnimePrefix
            , animeInfo.m_intOfMinOfAnimeFrame
            , animeInfo.m_intOfMaxOfAnimeFrame
            , animeInfo.m_spFrame
            , startFrame
            , 0
            , null
            , CallBackWhenAnimeEnd);
        }
        else//不需要回调
        {
            m_spriteAnimeTool.ChangePlayInfo (isLoop
            , loopTime
            , wheelsControl.m_GameManager.GlobalResource.m_atlasOfSymbol[animeInfo.m_indexOfAtlasOfAnime]
            , animeInfo.m_strOfAnimePrefix
            , animeInfo.m_intOfMinOfAnimeFrame
            , animeInfo.m_intOfMaxOfAnimeFrame
            , animeInfo.m_spFrame
            , startFrame
            , 0
            , null
            , null);
        }
        // From frame 0 it resets to the beginning; any other start frame calls JustPlay instead.
        if (startFrame == 0)
        {
            m_spriteAnimeTool.ResetToBeginning(false,true);
        }
        else
        {
            m_spriteAnimeTool.JustPlay();
        }
    }

    /// <summary>
    /// Drops references on destruction.
    /// </summary>
    void OnDestroy()
    {
        go_RootObject = null;
        wheelsControl = null;
        m_bgOfWild = null;
        m_WheelsTweenColor = null;

        m_spriteAnimeTool = null;
        sprite = null;
        m_animeOfPlaying = null;
    }
}
