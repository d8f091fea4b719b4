/*
 * Makes one reel cell appear to spin by playing blurred symbol animations in the order of
 * m_fakeWheel. The animation tool calls CallBackWhenRunKeyFrame on each key frame to advance the
 * sequence. Once the wheels controller has a result, that callback counts down the remaining runs.
 * On the last wheel during a pre-win it adds fast blurred runs. It then plays the result symbol's
 * non-looping stop animation. The cell reports its stop through dg_WhenWheelStop, either from
 * CallBackWhenAnimeEnd or, on the pre-win last wheel, from DelayAndPlaySound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent (typeof(AmazonStar_UISpriteAnimation))]
public class AmazonStar_SymbolControl : MonoBehaviour 
{
    public GameObject go_RootObject;
    public AmazonStar_WheelsControl wheelsControl;
    public UISprite m_spriteOfBG;
    /// <summary>
    /// With m_bIsPreWin, marks the cell that plays the extra fast runs and reports its stop after
    /// the pre-win sound.
    /// </summary>
    public bool isLastWheel;
    /// <summary>
    /// Copied into the countdown by PlayWithNostop; this is the number of key frames to spin after
    /// the result arrives.
    /// </summary>
    public int m_iRunTimeBeforeStop;
    /// <summary>
    /// Index into SlotGame_SymbolInfo of the symbol the cell lands on.
    /// </summary>
    public int m_iIndexOfResultSymbol;
    public delegate void scCallback();
    public scCallback dg_WhenWheelStop;
    /// <summary>
    /// Indexes into SlotGame_SymbolInfo, giving the order of symbols shown while spinning.
    /// </summary>
    public List<int> m_fakeWheel;
	public AmazonStar_UISpriteAnimation m_spriteAnimeTool;
    public AmazonStar_AnimeInfo m_animeOfPlaying;


    //当前展示的符号
    private AmazonStar_SymbolInfo mSymbolOfNow;
    public AmazonStar_SymbolInfo m_symbolOfNow
    {
        get
        {
            return mSymbolOfNow;
        }
        
        set
        {
            mSymbolOfNow = value;
        }
    }
    //当前的停止条件
    private int indexOfNowAnime = 0;
    private int intOfNowRunTimeToStop = 0;
    public int m_intOfNowRunTimeToStop
    {
        get
        {
            return intOfNowRunTimeToStop;
        }
        set
        {
            intOfNowRunTimeToStop = value;
        }
    }
    /// <summary>
    /// Reloaded from m_RunTimeInPreWin by PlayWithNostop and counted down only after the normal
    /// countdown reaches zero.
    /// </summary>
    private int intOfNowRunTimeToStopWhenPreWin = 0;//当有Bigwin时 bigwin最后一轮的转动次数
    public AmazonStar_Define.WheelState wheelState = AmazonStar_Define.WheelState.WHEEL_STATE_STOP;//当前状态
    void Awake()
    {
        m_spriteAnimeTool = gameObject.GetComponent<AmazonStar_UISpriteAnimation>();
    }
    // Use this for initialization
    void Start () 
    {
        m_animeOfPlaying = AmazonStar_Define.SlotGame_SymbolAnime[0];
        m_symbolOfNow = AmazonStar_Define.SlotGame_SymbolInfo[0];
        wheelState = AmazonStar_Define.WheelState.WHEEL_STATE_STOP;
	}

	// Update is called once per frame
	void Update () 
    {        
	}

    /// <summary>
    /// Example with the result already known, a countdown of 3 and no pre-win: key frames 1 to 3
    /// show blurred symbols and count 3 down to 0. Key frame 4 plays the result's m_AnimeTrun once,
    /// with the end callback. Until m_bIsGetResult is true, the countdown is left alone and
    /// spinning goes on.
    /// </summary>
    void CallBackWhenRunKeyFrame(AmazonStar_UISpriteAnimation a)
    {
        bool isLoop = true;     //是否循环播放
        // Wraps the position back to the start of the sequence.
        if (indexOfNowAnime == m_fakeWheel.Count-1)
        {
            indexOfNowAnime = 0;
        }

        int symbolID = AmazonStar_Define.SlotGame_SymbolInfo[m_fakeWheel[indexOfNowAnime]].m_SymbolID;
        AmazonStar_SymbolInfo si = AmazonStar_Define.SlotGame_SymbolInfo[m_fakeWheel[indexOfNowAnime]];
        // In the free game state, a sun in the sequence is shown as entry 0 instead.
        if (symbolID == AmazonStar_Define.SYMBOL_SUN && wheelsControl.m_GameManager.GetGameStateNow == AmazonStar_Define.AS_GameState.AS_GAME_STATE_FREE)
        {
            si = AmazonStar_Define.SlotGame_SymbolInfo[0];
        }
        AmazonStar_AnimeInfo pi = si.m_AnimeTrunFuzzy;

        wheelState = AmazonStar_Define.WheelState.WHEEL_STATE_SPING_FUZZY;
        if (wheelsControl.m_bIsGetResult)
        {
            if (intOfNowRunTimeToStop <= 0)
            {
            //停止转动
                //如果这是最后一轮 预前获奖的情况下
                if (isLastWheel && wheelsControl.m_bIsPreWin && intOfNowRunTimeToStopWhenPreWin > 0)
                {
                    // The pre-win spinning sound plays only on the first of the fast runs, while
                    // the counter still equals its starting value.
                    if (intOfNowRunTimeToStopWhenPreWin == wheelsControl.m_RunTimeInPreWin)
                    {
                        AudioClip bacSound = wheelsControl.m_GameManager.GlobalResource.SoundManager._mainGameLastWheelPreWinSpining;
                        wheelsControl.m_GameManager.GlobalResource.SoundManager.Play(bacSound, false, -1f);
                    }
                    pi = si.m_AnimeTrunFuzzyFast;
                    // During fast runs the current symbol follows the blurred symbol, not the
                    // result.
                    m_symbolOfNow = si;
                    //停轮
                    wheelState = AmazonStar_Define.WheelState.WHEEL_STATE_SPING_FUZZY_FAST;
                    intOfNowRunTimeToStopWhenPreWin--;
                }
                else 
                {
                    //线圈了
                    isLoop = false;
                    pi = AmazonStar_Define.SlotGame_SymbolInfo[m_iIndexOfResultSymbol].m_AnimeTrun;
                    m_symbolOfNow = AmazonStar_Define.SlotGame_SymbolInfo[m_iIndexOfResultSymbol];

                    //停轮
                    wheelState = AmazonStar_Define.WheelState.WHEEL_STATE_SPING;
                    
                    //音效
                    if (isLastWheel && wheelsControl.m_bIsPreWin)
                    {
                        // The pre-win stop stops other sounds after 0.30 s. DelayAndPlaySound also
                        // reports this wheel's stop, and the ordinary stop sound waits 0.4 s.
                        StartCoroutine(DelayAndPlaySound(0.30f
                            , wheelsControl.m_GameManager.GlobalResource.SoundManager._mainGameLastWheelPreWinStop, true));
                    }
                    else
                    {
                        StartCoroutine(DelayAndPlaySound(0.4f
                            , wheelsControl.m_GameManager.GlobalResource.SoundManager._mainGameWheelsStop,false));
                    }
                }  
            }
            else 
            {
                intOfNowRunTimeToStop--;
            }
        }
        
        // The end callback is attached only to the non-looping stop animation. Playback starts at
        // the animation's spFrame, so it continues through JustPlay unless spFrame is 0.
        PlaySymbolAnime(isLoop, pi, !isLoop, pi.m_spFrame,2,30);
        
        indexOfNowAnime++;
        // After a stop the sequence restarts from its first symbol on the next spin.
        if (isLoop == false)
        {
            indexOfNowAnime = 0;
        }
    }
    /// <summary>
    /// Marks the cell stopped and notifies the listener, except for the pre-win last wheel, whose
    /// notice comes from DelayAndPlaySound so it is sent once.
    /// </summary>
    void CallBackWhenAnimeEnd()
    {
        wheelState = AmazonStar_Define.WheelState.WHEEL_STATE_STOP;
        if (isLastWheel && wheelsControl.m_bIsPreWin)
        {
            //最后一个转轮停止时 被回调
        }
        else
        {
            //回掉告诉列表我停止，接着做别的事情
            if (dg_WhenWheelStop != null)
            {
                dg_WhenWheelStop.Invoke();
            }
        }
    }

    /// <summary>
    /// Passed as the end callback when a symbol is shown with its background, so the symbol sound
    /// replays when the animation loops.
    /// </summary>
    void CallBackWhenSymbolAnimeLoop()
    {
        PlaySymAnimeSound();
    }

    /// <summary>
    /// Starts a spin: reloads both countdowns, then loops the current symbol's blurred animation
    /// with the key-frame callback attached. m_fakeWheel should be set through SetFakeWheel before
    /// this, because the key-frame callback indexes it.
    /// </summary>
    public void PlayWithNostop()
    {
        if (m_fakeWheel == null)
        {
            Debug.LogError(" m_fakeWheel Not Set!!! ");
        }
        go_RootObject.transform.localScale = new Vector3(2f,2f,1f);
        intOfNowRunTimeToStop = m_iRunTimeBeforeStop;
        intOfNowRunTimeToStopWhenPreWin = wheelsControl.m_RunTimeInPreWin;
        m_animeOfPlaying = mSymbolOfNow.m_AnimeTrunFuzzy;
        PlaySymbolAnime(true, m_animeOfPlaying, false, 0, 2);
        wheelState = AmazonStar_Define.WheelState.WHEEL_STATE_SPING;
    }

    /// <summary>
    /// 设置转动时 符号滚动的 顺序
    /// </summary>
    /// <param name="list">List.</param>
    public void SetFakeWheel(List<int> list)
    {
        m_fakeWheel = list;
    }

    /// <summary>
    /// 播放预设动画.
    /// </summary>
    /// <param name="isLoop">Is loop.</param>
    /// <param name="animeInfo">Anime info.</param>
    /// <param name="needCallBackWhenEnd">If set to <c>true</c> need call back when end.</param>
    public void PlaySymbolAnime(bool isLoop, AmazonStar_AnimeInfo animeInfo, 
        bool needCallBackWhenEnd = false, int startFrame = 0, int loopTime = 0, int fps = 30, bool showBG = false)
    {

        // The background sprite shows only when showBG is true and the current symbol names a
        // background; otherwise it is hidden.
        go_RootObject.transform.localScale = new Vector3(2f,2f,1f);
        if (showBG)
        {
            if (m_symbolOfNow.m_AnimeNorBG_Name != string.Empty)
            {
                m_spriteOfBG.gameObject.SetActive(true);
                m_spriteOfBG.spriteName = m_symbolOfNow.m_AnimeNorBG_Name;
                m_spriteOfBG.MakePixelPerfect();
            }
            else
            {
                m_spriteOfBG.gameObject.SetActive(false);
            }
        }
        else
        {
            m_spriteOfBG.gameObject.SetActive(false);
        }

        m_spriteAnimeTool.Pause();
        m_spriteAnimeTool.m_FPS = fps;
        m_animeOfPlaying = animeInfo;
        m_spriteAnimeTool.enabled = true;
        // Runs after m_animeOfPlaying is updated, because the sound is chosen by that animation's
        // name.
        PlaySymAnimeSound();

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
            , CallBackWhenRunKeyFrame
            , CallBackWhenAnimeEnd);
        }
        else if (!showBG)//不需要回调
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
            , CallBackWhenRunKeyFrame
            , null);
        }
        else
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
                , CallBackWhenRunKeyFrame
                , CallBackWhenSymbolAnimeLoop);
        }
        
        // Frame 0 resets to the beginning; any other start frame continues through JustPlay.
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
    /// 播放当前动画的声效
    /// </summary>
    public void PlaySymAnimeSound()
    {
        AudioClip symAnimeSound = null;
        if(m_animeOfPlaying.m_animeName == AmazonStar_Define.SlotGame_SymbolInfo[0].m_AnimeNormal.m_animeName)
        {
            symAnimeSound = wheelsControl.m_GameManager.GlobalResource.SoundManager._mainGameSymbolAnime_Frog;
        }
        else if(m_animeOfPlaying.m_animeName == AmazonStar_Define.SlotGame_SymbolInfo[1].m_AnimeNormal.m_animeName)
        {
            symAnimeSound = wheelsControl.m_GameManager.GlobalResource.SoundManager._mainGameSymbolAnime_Monkey;
        }
        else if(m_animeOfPlaying.m_animeName == AmazonStar_Define.SlotGame_SymbolInfo[2].m_AnimeNormal.m_animeName)
        {
            symAnimeSound = wheelsControl.m_GameManager.GlobalResource.SoundManager._mainGameSymbolAnime_Alligator;
        }
        else if(m_animeOfPlaying.m_animeName == AmazonStar_Define.SlotGame_SymbolInfo[3].m_AnimeNormal.m_animeName)
        {
            symAnimeSound = wheelsControl.m_GameManager.GlobalResource.SoundManager._mainGameSymbolAnime_Leopard;
        }
        else if(m_animeOfPlaying.m_animeName == AmazonStar_Define.SlotGame_SymbolInfo[4].m_AnimeNormal.m_animeName)
        {
            symAnimeSound = wheelsControl.m_GameManager.GlobalResource.SoundManager._mainGameSymbolAnime_Python;
        }
        else if(m_animeOfPlaying.m_animeName == AmazonStar_Define.SlotGame_SymbolInfo[5].m_AnimeNormal.m_animeName)
        {
            symAnimeSound = wheelsControl.m_GameManager.GlobalResource.SoundManager._mainGameSymbolAnime_Eagle;
        }
        else if(m_animeOfPlaying.m_animeName == AmazonStar_Define.SlotGame_SymbolInfo[6].m_AnimeNormal.m_animeName)
        {
            symAnimeSound = wheelsControl.m_GameManager.GlobalResource.SoundManager._mainGameSymbolAnime_Wizard;
        }
        
		if (symAnimeSound != null &&
			!wheelsControl.m_GameManager.m_BigWinControl.m_isBigWinShowing &&
			wheelsControl.m_GameManager.IsCanPlaySymbolSound) {
			wheelsControl.m_GameManager.GlobalResource.SoundManager.PlaySymbolAnimeSound (symAnimeSound, wheelsControl.m_indexOfSymbolSoundShouldPlay);
		}
    }

    public void Pause()
    {
        m_spriteAnimeTool.Pause();
    }

    /// <summary>
    /// Waits, optionally stops other sounds, then plays the clip. For the pre-win stop sound on the
    /// last wheel, matched by clip name, it waits another 0.3 s and then sends the stop notice that
    /// CallBackWhenAnimeEnd held back.
    /// </summary>
    IEnumerator DelayAndPlaySound(float delayTime, AudioClip sound, bool needStopSound = false)
    {
        yield return new WaitForSeconds(delayTime);
        if (needStopSound)
        {
            wheelsControl.m_GameManager.GlobalResource.SoundManager.StopSound();
        }
        wheelsControl.m_GameManager.GlobalResource.SoundManager.Play(sound, false, -1f);
        if (isLastWheel && wheelsControl.m_bIsPreWin && sound.name == wheelsControl.m_GameManager.GlobalResource.SoundManager._mainGameLastWheelPreWinStop.name)
        {
            yield return new WaitForSeconds(0.3f);
            if (dg_WhenWheelStop != null)
            {
                dg_WhenWheelStop.Invoke();
            }
        }
    }

    /// <summary>
    /// Drops references and the listener on destruction.
    /// </summary>
    void OnDestroy()
    {
        go_RootObject = null;
        wheelsControl = null;
        m_spriteOfBG = null;
        dg_WhenWheelStop = null;
        m_fakeWheel = null;
        m_spriteAnimeTool = null;
        m_animeOfPlaying = null;
        mSymbolOfNow = null;
    }
}
