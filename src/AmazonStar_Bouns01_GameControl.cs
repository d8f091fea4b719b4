/*
 * Runs the first bonus stage, a row of totems the player picks from one at a time.
 * m_listOfResultNow holds one entry per totem: an entry of 31 keeps a totem glowing and clickable,
 * and any other value shows it broken. LevelBegin lays out that state and starts the glow on the
 * first unpicked totem. AfterTotamAnimeDone is assigned to every totem's bounsSCAnimeForSpLoop,
 * and each time it runs it moves the glow to the next unpicked totem. After a pick, ShowEffect
 * breaks the chosen totem and GiftStartFadeIn reveals a key or a ruby, moves the win label and
 * updates the total. It then either unlocks the remaining buttons, or opens the gate, fades the
 * stage out and loads the SelectAnimal bonus level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AmazonStar_Bouns01_GameControl : AmazonStar_Bouns_GameControlTemplate
{
    //目標物件.
    public AmazonStar_Bouns01_TotamControl[] m_bouns01_TotamControls;
    //Key的目標物件.
    public GameObject[] m_KeyObj;
    //寶石的目標物件.
    public GameObject[] m_RubyObj;
    //門
    public AmazonStar_UISpriteAnimation m_GateAnime;
    //目前播放的物件
    private int mIndexOfNowAnimingTotam = 0;
    //是否已經做過第一次進入關卡的動作
    private bool isFirstBeginDone = false;
    //下一關
    private bool goNextStage = false;

    /// <summary>
    /// Win-label anchor for each of the four totems, indexed by mIndexOfSelect, so that index must
    /// stay in 0..3. For example, index 1 puts the label at (-100, 169) and index 3 at (303, 117).
    /// </summary>
    Vector2[] labelPos = new Vector2[4] { new Vector2(-303f, 117f), new Vector2(-100f, 169f), new Vector2(100f, 169f), new Vector2(303f, 117f) };

    void Awake()
    {
		// With no list yet, this builds one entry of 31 per totem. A list that already exists is
		// kept as it is, and only the callbacks are wired again.
		ResetListOfResult (false);
	}

	private void ResetListOfResult(bool forceReset)
	{
        // isReset tells the loop below to fill the list, and it is set only when a new list was
        // just made, so a kept list never grows past one entry per totem.
        bool isReset = false;
		if (m_listOfResultNow == null || forceReset)
		{
			m_listOfResultNow = new List<int>();
            isReset = true;
		}

        //如果沒有的話在new出來
        if(m_listOfResultNow == null)
        {
            isReset = true;
        }

		// Runs for every totem even when the list is kept, so the glow callback is restored on
		// each call while the list length stays equal to the totem count.
		for (int i = 0; i < m_bouns01_TotamControls.Length; ++i)
		{
			m_bouns01_TotamControls[i].bounsSCAnimeForSpLoop = AfterTotamAnimeDone;

            if(isReset){
                m_listOfResultNow.Add(31);
            }
		}
	}

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Puts every totem into the look its result entry calls for and starts the glow on one of
    /// them. UnLockAllBtn calls it again after each pick, so it must work on a list that already
    /// holds results.
    /// </summary>
    public override void LevelBegin(bool needWaitTransform)
    {
        //是不是初始化變數
        Debug.Log("Level 01 Begin !!!!!!!!!!!!!!!!!!!!!!!!");
        // An inactive object gets no Awake until it is first activated, so a missing list or
        // callback is set up here before the list is read.
        if (m_listOfResultNow == null ||
            m_bouns01_TotamControls[0].bounsSCAnimeForSpLoop == null)
        {
            Awake();
        }
        // isFirst becomes true once an unpicked totem has been chosen to glow; the unpicked totems
        // after it are only loaded and parked.
        bool isFirst = false;

		//先將他設定成目前的狀態.
		for (int i = 0; i < m_bouns01_TotamControls.Length; ++i)
		{
			//播一次的參考設定
			AmazonStar_AnimeInfo animeInfo_TotamGlowWillPlay = AmazonStar_Define.BounsGame_SymbolAnime[(int)Define.AnimeList.GameOneAnime_Totam1Loop + i];

            // Example: with entries [y, 31, 31, y], where y is any value other than 31, totem 1
            // glows, totem 2 waits on its first frame, and totems 0 and 3 show broken.
            if (m_listOfResultNow[i] == 31)
            {
                //參考設定
                m_bouns01_TotamControls[i].PlaySymbolAnime(false, animeInfo_TotamGlowWillPlay, true, false, 0,0);
                // The call above passed needPlay false, so this animation is loaded but paused;
                // these totems just show their first frame until the glow reaches them.
                if(isFirst)
                {
                    m_bouns01_TotamControls[i].ChangeFrame(animeInfo_TotamGlowWillPlay.m_intOfMinOfAnimeFrame);
                }
                else
                {
                    isFirst = true;
                    // Records which totem glows, so that AfterTotamAnimeDone continues the round
                    // from this index.
                    mIndexOfNowAnimingTotam = i;
                    m_bouns01_TotamControls[i].JustPlaySymbolAnime();
                }
            }
            else
            {
                // Picked totems show the static "TotemBroke" sprite from bonus atlas 0 instead of
                // an animation.
                m_bouns01_TotamControls[i].gameObject.GetComponent<UISprite>().atlas = m_bounsManager.m_GameManager.GlobalResource.m_atlasOfBounsGame[0];
                m_bouns01_TotamControls[i].gameObject.GetComponent<UISprite>().spriteName = "TotemBroke";
                // The ruby is made fully visible only on the first LevelBegin. This shows the
                // reward of any totem already picked when the stage opens with results in the
                // list, while later passes leave the ruby's own fade alone.
                if(!isFirstBeginDone){
                    m_RubyObj[i].GetComponent<UITexture>().alpha = 1f;
                }
            }
            // Resizes each widget to the native pixel size of its current sprite, after the sprite
            // was swapped or an animation was loaded.
            m_bouns01_TotamControls[i].gameObject.GetComponent<UISprite>().MakePixelPerfect();
		}

        //音樂
        if (!needWaitTransform && !isFirstBeginDone)
        {
            // Music starts only on the first LevelBegin, and only when no transition is pending,
            // so the repeat call from UnLockAllBtn never restarts it.
            PlayBGM();
        }
        isFirstBeginDone = true;

        gameObject.SetActive(true);
	}

    /// <summary>
    /// Totam的動畫播完之後執行的動作.
    /// </summary>
    private void AfterTotamAnimeDone()
    {
        // Steps to the next totem and wraps past the end; with four totems, index 3 becomes 0.
        ++mIndexOfNowAnimingTotam;
        if (mIndexOfNowAnimingTotam >= m_bouns01_TotamControls.Length)
        {
            mIndexOfNowAnimingTotam = 0;
        }

        // When no entry is 31, nothing is left to glow and the search loop below could never find
        // a match, so the chain stops here.
        bool isAllBreak = true;
        for (int i = 0; i < m_bouns01_TotamControls.Length; ++i)
        {
            if (m_listOfResultNow[i] == 31)
            {
                isAllBreak = false;
                break;
            }
        }

        //如果不是全碎的話才做這個重設
        if (!isAllBreak)
        {
            // Walks forward with wrap-around until it reaches an unpicked totem, which the check
            // above guarantees. Example: if the step above lands on 2 with entries [31, y, y, y],
            // indices 2 and 3 are skipped and totem 0 plays, again with the loop-callback flag set
            // so the chain can continue.
            while (true)
            {
                //確認他不是已經玩過的選項
                if (m_listOfResultNow[mIndexOfNowAnimingTotam] == 31)
                {
                    //播一次的參考設定
                    AmazonStar_AnimeInfo animeInfo_TotamGlowWillPlay = AmazonStar_Define.BounsGame_SymbolAnime[(int)Define.AnimeList.GameOneAnime_Totam1Loop + mIndexOfNowAnimingTotam];

                    //參考設定
                    m_bouns01_TotamControls[mIndexOfNowAnimingTotam].PlaySymbolAnime(false, animeInfo_TotamGlowWillPlay, true, true, 0, 0);

                    break;
                }

                ++mIndexOfNowAnimingTotam;
                if (mIndexOfNowAnimingTotam >= m_bouns01_TotamControls.Length)
                {
                    mIndexOfNowAnimingTotam = 0;
                }
            }
        }
    }

    /// <summary>
    /// Used while a pick is resolved: every button is turned off, the unpicked totems are rewound,
    /// and the glow index goes back to 0.
    /// </summary>
    public override void LockAllBtn()
    {
        for (int i = 0; i < m_bouns01_TotamControls.Length; ++i)
        {
            m_bouns01_TotamControls[i].gameObject.GetComponent<UIButton>().enabled = false;

            if (m_listOfResultNow[i] == 31)
            {
                m_bouns01_TotamControls[i].AnimeResetToBeginning(false);
            }
        }
        mIndexOfNowAnimingTotam = 0;
    }
    /// <summary>
    /// Only entries still at 31 get their buttons back. If the stage is showing, LevelBegin then
    /// runs again to redraw the broken totems and restart the glow. During ResetStage the object is
    /// already inactive, so that call is skipped.
    /// </summary>
    public override void UnLockAllBtn()
    {
        for (int i = 0; i < m_bouns01_TotamControls.Length; ++i)
        {
            //只有還沒選過的才會被解鎖
            if (m_listOfResultNow[i] == 31)
            {
                m_bouns01_TotamControls[i].gameObject.GetComponent<UIButton>().enabled = true;
            }
        }

        if (gameObject.active)
        {
            LevelBegin(false);
        }
    }

    /// <summary>
    /// Reports the click to the bonus manager with level id 0, after the base class has handled it.
    /// </summary>
    public override void OnSymbolClick(int ID)
    {
        base.OnSymbolClick(ID);
        m_bounsManager.OnSymbolClick(0, ID);
    }

    public override void ShowEffect(bool nextStage, bool isGameOver, int winInThisSelect)
    {
        Debug.Log("m_bouns01_TotamControls : ShowEffect!!!!!!!!!!!!!!!!");
        //指定下一關
        goNextStage = nextStage;

        //進入結果播動畫
        AmazonStar_AnimeInfo animeInfo_TotamBreak = AmazonStar_Define.BounsGame_SymbolAnime[(int)Define.AnimeList.GameOneAnime_Totam1Break + mIndexOfSelect];
        // Breaks the chosen totem with the loop-callback flag off and sound on; TotamControl picks
        // the break sound from the "TotemBroke_" prefix.
        m_bouns01_TotamControls[mIndexOfSelect].PlaySymbolAnime(false, animeInfo_TotamBreak, false, true, 0, 0);

        // A key is revealed when the pick advances the stage, and the current list is kept.
        // Otherwise the list is replaced by m_listOfResultNext and a ruby is shown.
        if (nextStage)
        {
            StartCoroutine(GiftStartFadeIn(m_KeyObj[mIndexOfSelect], winInThisSelect));
        }
        else
        {
            // The assignment shares the list object instead of copying it, so both fields point at
            // the same list afterwards.
            m_listOfResultNow = m_listOfResultNext;
            StartCoroutine(GiftStartFadeIn(m_RubyObj[mIndexOfSelect], winInThisSelect));
        }
    }

    /// <summary>
    /// Reveals the reward and moves the win label onto the total in timed steps. Example with a 0.5
    /// s item fade, a 0.5 s label fade and a 1 s move: the item starts fading at 1 s, the label is
    /// in place at 1.5 s, it starts moving at 2 s, and the total updates at 3 s.
    /// </summary>
    IEnumerator GiftStartFadeIn(GameObject obj, int winInThisSelect)
    {
        yield return new WaitForSeconds(1f);
        TweenAlpha ta = obj.GetComponent<TweenAlpha>();
        // The item's tween is enabled without a rewind; ResetStage does the rewind.
        ta.enabled = true;

        yield return new WaitForSeconds(ta.duration);

        //檯面上的字
        m_bounsManager.m_gObjLabelOfThisWin.transform.localPosition = labelPos[mIndexOfSelect];
        // The label is placed above the picked totem before it gets its text and fades in.
        m_bounsManager.m_gObjLabelOfThisWin.GetComponent<UILabel>().text = winInThisSelect.ToString();

        ta = m_bounsManager.m_gObjLabelOfThisWin.GetComponent<TweenAlpha>();
        ta.from = 0f;
        ta.to = 1f;
        ta.ResetToBeginning();
        ta.enabled = true;

        //音樂
        AudioClip sound;
        // Keys are told apart from rubies only by their object name prefix, so renaming the key
        // objects changes which sound plays.
        if(obj.name.StartsWith("Sprite_Key"))
        {
            sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsShowKey;
        }
        else
        {
            sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsGetReward;
        }
        // Cuts whatever sound is still playing, such as the totem break, before the reward sound
        // starts.
        m_bounsManager.m_GameManager.GlobalResource.SoundManager.StopSound();
        PlaySound(sound);

        yield return new WaitForSeconds(ta.duration);

        // The move starts from wherever the label now sits, above the picked totem; its end point
        // comes from the tween's own setting.
        TweenPosition tp = m_bounsManager.m_gObjLabelOfThisWin.GetComponent<TweenPosition>();
        tp.from = m_bounsManager.m_gObjLabelOfThisWin.transform.localPosition;
        tp.ResetToBeginning();
        tp.enabled = true;

        // The same label fade is run in reverse, so the label fades out while it moves.
        ta.from = 1f;
        ta.to = 0f;
        ta.ResetToBeginning();
        ta.enabled = true;

        //音樂
        sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsNumberMove;
        PlaySound(sound);

        // The total is refreshed only after the label has finished moving.
        yield return new WaitForSeconds(tp.duration);

        //總和更新
        m_bounsManager.m_GameManager.UpdateReghtNow();
        //總和更新的音樂
        sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsNumberAdd;
        PlaySound(sound);

        //更新總贏得的動畫
        m_bounsManager.ShowTotalWin();

        // Uses the flag stored by ShowEffect: a key opens the gate, and any other result goes back
        // to picking.
        if (goNextStage)
        {
            OpenGate();
        }
        else
        {
            UnLockAllBtn();
        }
    }

    /// <summary>
    /// Starts the gate animation with AfterOpenGate as its end callback, and swaps the current
    /// sound for the gate sound.
    /// </summary>
    private void OpenGate()
    {
        AmazonStar_AnimeInfo animeInfo_GateOpen= AmazonStar_Define.BounsGame_SymbolAnime[(int)Define.AnimeList.GameOneAnime_GateOpen];
        m_GateAnime.enabled = true;
        m_GateAnime.Play(AfterOpenGate);

        AudioClip sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsOpenGate;
        m_bounsManager.m_GameManager.GlobalResource.SoundManager.StopSound();
        PlaySound(sound);
    }

    private void AfterOpenGate()
    {
        StartCoroutine(StageFadeOut());
    }

    /// <summary>
    /// Fades the whole stage from 1 to 0, and loads the next level only after the fade's duration
    /// has passed.
    /// </summary>
    IEnumerator StageFadeOut()
    {
        TweenAlpha ta = GetComponent<TweenAlpha>();
        ta.from = 1f;
        ta.to = 0f;
        ta.ResetToBeginning();
        ta.enabled = true;

        yield return new WaitForSeconds(ta.duration);

        GoNextStage();
    }

    public override void GoNextStage()
    {
        Debug.Log("GoNextStage !!!");

        // Moves on to the SelectAnimal bonus level, the id that AmazonStar_Bouns02_GameControl
        // reports its clicks under.
        m_bounsManager.LoadBounsLevel((int)Define.BonusType.SelectAnimal, false);
    }

    /// <summary>
    /// Returns the stage to its starting state: every entry set back to 31, the item fades, gate
    /// and stage fade rewound, and the object hidden.
    /// </summary>
    public override void ResetStage()
    {
        base.ResetStage();

        // A forced rebuild drops old results and refills the list with one 31 per totem.
        ResetListOfResult(true);

        // Loops over the length of m_KeyObj for both arrays, so m_RubyObj needs at least as many
        // entries.
        for (int i = 0; i < m_KeyObj.Length; ++i)
        {
            m_KeyObj[i].GetComponent<TweenAlpha>().ResetToBeginning();
            m_RubyObj[i].GetComponent<TweenAlpha>().ResetToBeginning();
        }
        gameObject.SetActive(false);
        goNextStage = false;

        m_GateAnime.RebuildSpriteList();
        m_GateAnime.ResetToBeginning(false, false);
        // Shows the gate's first sprite after its sprite list has been rebuilt and rewound.
        m_GateAnime.ChangeSprite(0);

        GetComponent<TweenAlpha>().ResetToBeginning();

        // Runs after SetActive(false), so UnLockAllBtn enables every button but does not call
        // LevelBegin.
        UnLockAllBtn();
    }

    public override void PlayBGM()
    {
        m_bounsManager.m_GameManager.GlobalResource.SoundManager.StopMusic();

        m_bounsManager.m_GameManager.GlobalResource.SoundManager.PlayBGM(AmazonStar_SoundMgr.GameType.GAME_TYPE_BOUNS, Constant.BounsGameType_Bouns01);
    }

    void OnDestroy()
    {
        m_bouns01_TotamControls = null;
        m_bounsManager = null;
        m_GateAnime = null;
        m_KeyObj = null;
        m_RubyObj = null;
    }
}
