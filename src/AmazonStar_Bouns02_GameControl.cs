/*
 * Runs the second bonus stage, a row of statues the player picks one at a time. m_listOfResultNow
 * holds one entry per statue: 31 keeps a statue clickable and part of the colour-pulse cycle, and
 * the result values choose a win-count, monster or next-stage pose. Update polls the current
 * statue and, once its pulse ends, starts the pulse on the next unpicked one. A pick goes through
 * ShowEffect, which plays the statue's result animation. AfterStatueAnimeDone, set on every
 * statue, then runs GiftStartFadeIn to show the win, the key or the game-over label and update the
 * total. Finally the gate opens to SpinAndWin, the bonus ends, or picking resumes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AmazonStar_Bouns02_GameControl : AmazonStar_Bouns_GameControlTemplate
{
    //目標物件.
    public AmazonStar_Bouns02_StatueControl[] m_bouns02_StatueControls;
    //門
    public AmazonStar_UISpriteAnimation m_GateAnime;
    //下一關
    private bool goNextStage = false;
    //這關遊戲結束了 ~ 拿回掛在 Labal 下面的東西.
    private bool isGameOverInStage2 = false;
    /// <summary>
    /// Key shown at the picked statue when the pick advances the stage.
    /// </summary>
    public GameObject m_KeyObj;
    //這一次獲得了多少。
    private int winThisTime;

    /// <summary>
    /// isAnimNormal switches the pulse cycle in Update on or off; indexOfAnimNormal is the statue
    /// whose pulse is currently running.
    /// </summary>
    private bool isAnimNormal;
    private int indexOfAnimNormal;

    /// <summary>
    /// Key anchor for each statue, indexed by mIndexOfSelect (0..3). The win label uses twice this
    /// value, so index 0 puts it at (-423, -107).
    /// </summary>
    Vector2[] labelPos = new Vector2[4] { new Vector2(-211.5f, -53.5f), new Vector2(-98.5f, -18f), new Vector2(98.5f, -18f), new Vector2(211.5f, -53.5f) };

    void Awake()
    {
        // Keeps an existing list and wires each statue's done callback again.
        ResetListOfResult(false);
    }

    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {
        // Waits until the current statue's colour tween has finished before moving the pulse on.
        if(isAnimNormal && !m_bouns02_StatueControls[indexOfAnimNormal].m_bIsPlayingAnim)
        {
            // isBack records whether an unpicked statue was found on this pass.
            bool isBack = false;

            int startPoint = indexOfAnimNormal;
            // With the flag set, the loop ends once it is back at the start point (checked last),
            // so with no statue at 31 left the search stops instead of spinning forever.
            bool onlyOnce = true;

            while (true)
            {
                ++indexOfAnimNormal;

                if (indexOfAnimNormal >= m_bouns02_StatueControls.Length)
                {
                    indexOfAnimNormal = 0;
                }

                // Example: at statue 1 with entries [31, 31, y, y], the search steps to 2 and 3,
                // wraps to 0, and pulses statue 0. If only statue 1 is 31, the search comes back
                // around to 1 and pulses it again.
                if (m_listOfResultNow[indexOfAnimNormal] == 31)
                {
                    m_bouns02_StatueControls[indexOfAnimNormal].PlayAnimNormal();
                    isBack = true;
                    break;
                }

                //如果是等於的 且 第一次尋找數字.
                if (indexOfAnimNormal == startPoint && onlyOnce)
                {
                    break;
                }
            }

            // No unpicked statue is left, so the cycle switches itself off.
            if (!isBack)
            {
                isAnimNormal = false;
            }
        }
    }

    /// <summary>
    /// Unlike the first stage, music restarts on every call made without a pending transition, and
    /// the stage fades in from 0 to 1 each time.
    /// </summary>
    public override void LevelBegin(bool needWaitTransform)
    {
        // Covers an object that has not run Awake yet because it was inactive.
        if (m_listOfResultNow == null ||
            m_bouns02_StatueControls[0].bounsSCAnimeForSpLoop == null)
        {
            ResetListOfResult(false);
        }

        //音樂
        if (!needWaitTransform)
        {
            PlayBGM();
        }

        //設定 符號初始化狀態.
        gameObject.SetActive(true);
        // Gets the first unpicked statue, or -1 when none is left.
        indexOfAnimNormal = RefreshStatueState();

        TweenAlpha tween = GetComponent<TweenAlpha>();
        tween.from = 0f;
        tween.to = 1f;
        tween.ResetToBeginning();
        tween.enabled = true;

        //如果有還沒選過的就開始播
        if (indexOfAnimNormal != -1)
        {
            // Starts the pulse on that statue; Update carries it on from there.
            m_bouns02_StatueControls[indexOfAnimNormal].PlayAnimNormal();
            isAnimNormal = true;
        }
    }

	/// <summary>
	/// A fresh list with one 31 per statue is built only when none exists or forceReset is set. The
	/// done callback is wired on every call.
	/// </summary>
	private void ResetListOfResult(bool forceReset)
	{
        bool isReset = false;
        if (m_listOfResultNow == null || forceReset)
        {
            m_listOfResultNow = new List<int>();
            isReset = true;
        }

        //如果沒有的話在new出來
        if (m_listOfResultNow == null)
        {
            isReset = true;
        }

        for (int i = 0; i < m_bouns02_StatueControls.Length; ++i)
        {
            m_bouns02_StatueControls[i].bounsSCAnimeDone = AfterStatueAnimeDone;

            if (isReset)
            {
                m_listOfResultNow.Add(31);
            }
        }
    }

    /// <summary>
    /// Sets each statue's pose from its list entry and returns the index of the first entry equal
    /// to 31, or -1. Example: [Result_Statue1, 31, 31, Result_Monster] returns 1. An entry that
    /// matches no branch leaves its statue untouched.
    /// </summary>
    private int RefreshStatueState()
    {
        int returnValue = -1;

        //先將他設定成目前的狀態.
        for (int i = 0; i < m_bouns02_StatueControls.Length; ++i)
        {
            AmazonStar_AnimeInfo useAnimeInfo;
            // Unpicked statues load their loop animation with its end callback, then are rewound
            // and held on the first frame.
            if (m_listOfResultNow[i] == 31)
            {
                useAnimeInfo = AmazonStar_Define.BounsGame_SymbolAnime[(int)Define.AnimeList.GameBouns02_Statue1Loop + i];
                m_bouns02_StatueControls[i].PlaySymbolAnime(false, useAnimeInfo, true, true, 0, 0);
                m_bouns02_StatueControls[i].AnimeResetToBeginning(false);
                m_bouns02_StatueControls[i].ChangeFrame(useAnimeInfo.m_intOfMinOfAnimeFrame);

                if (returnValue == -1)
                {
                    returnValue = i;
                }
            }
            else if (m_listOfResultNow[i] >= (int)Define.SelectAnimalResultList.Result_Statue1 &&
                m_listOfResultNow[i] <= (int)Define.SelectAnimalResultList.Result_Statue3)
            {
                // A statue result shows this statue's win-count animation frozen on its last
                // frame. Each lookup adds i, so the per-statue entries must sit next to each other
                // in AnimeList.
                useAnimeInfo = AmazonStar_Define.BounsGame_SymbolAnime[(int)Define.AnimeList.GameBounsShowWinCountOne + i];
                m_bouns02_StatueControls[i].PlaySymbolAnime(false, useAnimeInfo, true, false, 0, 0);
                m_bouns02_StatueControls[i].ChangeFrame(useAnimeInfo.m_intOfMaxOfAnimeFrame);
                // Picked statues are forced back to a white tint.
                m_bouns02_StatueControls[i].GetComponent<UISprite>().color = Color.white;
            }
            else if (m_listOfResultNow[i] == (int)Define.SelectAnimalResultList.Result_Monster)
            {
                useAnimeInfo = AmazonStar_Define.BounsGame_SymbolAnime[(int)Define.AnimeList.GameBounsGameOverAnimeOne + i];
                m_bouns02_StatueControls[i].PlaySymbolAnime(false, useAnimeInfo, true, false, 0, 0);
                m_bouns02_StatueControls[i].ChangeFrame(useAnimeInfo.m_intOfMaxOfAnimeFrame);
                m_bouns02_StatueControls[i].GetComponent<UISprite>().color = Color.white;
            }
            else if (m_listOfResultNow[i] == (int)Define.SelectAnimalResultList.Reslut_NextStage)
            {
                // Next-stage picks reuse the loop animation but hold its last frame instead of its
                // first.
                useAnimeInfo = AmazonStar_Define.BounsGame_SymbolAnime[(int)Define.AnimeList.GameBouns02_Statue1Loop + i];
                m_bouns02_StatueControls[i].PlaySymbolAnime(false, useAnimeInfo, true, false, 0, 0);
                m_bouns02_StatueControls[i].ChangeFrame(useAnimeInfo.m_intOfMaxOfAnimeFrame);
                m_bouns02_StatueControls[i].GetComponent<UISprite>().color = Color.white;
            }
        }

        return returnValue;
    }

    /// <summary>
    /// Stops the cycle and every unpicked pulse before disabling all buttons, so no pulse runs
    /// while a pick is resolved.
    /// </summary>
    public override void LockAllBtn()
    {
        AnimNormalSwitch(false);

        for (int i = 0; i < m_bouns02_StatueControls.Length; ++i)
        {
            m_bouns02_StatueControls[i].m_Button.enabled = false;
        }
    }
    /// <summary>
    /// Only sets the cycle flag back on; Update resumes the pulse from indexOfAnimNormal once that
    /// statue is idle. Only entries still at 31 get their buttons back.
    /// </summary>
    public override void UnLockAllBtn()
    {
        AnimNormalSwitch(true);

        for (int i = 0; i < m_bouns02_StatueControls.Length; ++i)
        {
            //只有還沒選過的才會被解鎖
            if (m_listOfResultNow[i] == 31)
            {
                m_bouns02_StatueControls[i].m_Button.enabled = true;
            }
        }
    }

    public override void OnSymbolClick(int ID)
    {
        base.OnSymbolClick(ID);
        // Reports the click under the SelectAnimal level id, where the first stage passes 0.
        m_bounsManager.OnSymbolClick((int)Define.BonusType.SelectAnimal, ID);
    }

    //關閉或開啟正常的會動畫.
    private void AnimNormalSwitch(bool onOrOff)
    {
        // Turning the cycle off also stops each unpicked statue's tween and sound; turning it on
        // just lets Update restart the pulse.
        if (onOrOff)
        {
            isAnimNormal = true;
        }
        else
        {
            isAnimNormal = false;
            for (int i = 0; i < m_bouns02_StatueControls.Length; ++i)
            {
                if (m_listOfResultNow[i] == 31)
                {
                    m_bouns02_StatueControls[i].ForceStopAnimNormal();
                }
            }
        }
    }

    /// <summary>
    /// Runs after the picked statue's result animation has ended. The label shows the win amount
    /// when it is non-zero, "Game Over" on game over, and is empty otherwise. For example, a win of
    /// 0 on a plain pick still moves an empty label and plays the number sounds.
    /// </summary>
    IEnumerator GiftStartFadeIn(int winInThisSelect)
    {
        //決定要顯示贏幾個
        if (winInThisSelect != 0)
        {
            m_bounsManager.m_gObjLabelOfThisWin.GetComponent<UILabel>().text = winInThisSelect.ToString();
        }
        else if (isGameOverInStage2)
        {
            m_bounsManager.m_gObjLabelOfThisWin.GetComponent<UILabel>().text = "Game Over";
        }
        else
        {
            m_bounsManager.m_gObjLabelOfThisWin.GetComponent<UILabel>().text = string.Empty;
        }

        //檯面上的字
        m_bounsManager.m_gObjLabelOfThisWin.transform.localPosition = labelPos[mIndexOfSelect] * 2f;


        // On a key result, the key fades in at the statue's anchor first, and the label waits for
        // that fade to finish.
        if (goNextStage)
        {
            TweenAlpha taOfKey = m_KeyObj.GetComponent<TweenAlpha>();
            m_KeyObj.SetActive(true);
            m_KeyObj.transform.localPosition = labelPos[mIndexOfSelect];

            taOfKey = m_KeyObj.GetComponent<TweenAlpha>();
            taOfKey.from = 0f;
            taOfKey.to = 1f;
            taOfKey.enabled = true;

            //音樂
            AudioClip sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsShowKey;
            PlaySound(sound);

            yield return new WaitForSeconds(taOfKey.duration);
        }

        // The label fade is rewound here every time, unlike the key's fade, which only ResetStage
        // rewinds.
        TweenAlpha taOfLabel = m_bounsManager.m_gObjLabelOfThisWin.GetComponent<TweenAlpha>();
        taOfLabel.from = 0f;
        taOfLabel.to = 1f;
        taOfLabel.ResetToBeginning();
        taOfLabel.enabled = true;

        //音樂 (如果不顯示停在原點
        if (!isGameOverInStage2)
        {
            // The reward sound plays only for a plain win; a key already had its own sound, and
            // game over gets none here.
            if (!goNextStage)
            {
                AudioClip sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsGetReward;
                PlaySound(sound);
            }
        }

        yield return new WaitForSeconds(taOfLabel.duration);

        TweenPosition tp = m_bounsManager.m_gObjLabelOfThisWin.GetComponent<TweenPosition>();

        //如果不顯示停在原點
        if (!isGameOverInStage2)
        {
            // On game over the label stays where it is and remains visible; otherwise it moves
            // from its current spot and fades out.
            tp.from = m_bounsManager.m_gObjLabelOfThisWin.transform.localPosition;
            tp.ResetToBeginning();
            tp.enabled = true;

            //音樂
            AudioClip sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsNumberMove;
            PlaySound(sound);

            taOfLabel.from = 1f;
            taOfLabel.to = 0f;
            taOfLabel.ResetToBeginning();
            taOfLabel.enabled = true;
        }

        // This wait uses the move's duration even on game over, when no move was started.
        yield return new WaitForSeconds(tp.duration);

        //如果銀幕上會顯示贏幾個
        if (!isGameOverInStage2)
        {
            //音樂
            AudioClip ss = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsNumberAdd;
            PlaySound(ss);
        }

        //總和更新
        m_bounsManager.m_GameManager.UpdateReghtNow();
        //更新總贏得的動畫
        m_bounsManager.ShowTotalWin();

        // Next stage is checked before game over, so if both flags were set the gate would open.
        if (goNextStage)
        {
            OpenGate();
        }
        else if (isGameOverInStage2)
        {
            EndStage();
        }
        else
        {
            UnLockAllBtn();
        }
    }

    /// <summary>
    /// Stores the outcome for GiftStartFadeIn, picks the statue's animation and sound, and plays
    /// the animation with its end callback on.
    /// </summary>
    public override void ShowEffect(bool nextStage, bool isGameOver, int winInThisSelect)
    {
        m_bouns02_StatueControls[mIndexOfSelect].GetComponent<UISprite>().color = Color.white;
        Debug.Log("AmazonStar_Bouns02_GameControl : ShowEffect!!!!!!!!!!!!!!!!");

        goNextStage = nextStage;
        isGameOverInStage2 = isGameOver;
        //用於事後呼叫用的.
        this.winThisTime = winInThisSelect;

        //進入結果播動畫
        AmazonStar_AnimeInfo animeInfo_Statue = null;
        AudioClip sound = null;

        // The next-stage branch keeps the current list, while the game-over and win branches adopt
        // m_listOfResultNext and share that list object.
        if (nextStage)
        {
            animeInfo_Statue = AmazonStar_Define.BounsGame_SymbolAnime[(int)Define.AnimeList.GameBouns02_Statue1Loop + mIndexOfSelect];
            sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsGetReward;
        }
        else if(isGameOver)
        {
            animeInfo_Statue = AmazonStar_Define.BounsGame_SymbolAnime[(int)Define.AnimeList.GameBounsGameOverAnimeOne + mIndexOfSelect];
            m_listOfResultNow = m_listOfResultNext;
            sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsGameOver;
        }
        else
        {
            animeInfo_Statue = AmazonStar_Define.BounsGame_SymbolAnime[(int)Define.AnimeList.GameBounsShowWinCountOne + mIndexOfSelect];
            m_listOfResultNow = m_listOfResultNext;
            sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bouns02StatueOpenMonth;
        }

        // The previous sound is cut so the outcome sound is heard at once.
        m_bounsManager.m_GameManager.GlobalResource.SoundManager.StopSound();
        PlaySound(sound);
        m_bouns02_StatueControls[mIndexOfSelect].PlaySymbolAnime(false, animeInfo_Statue, true, true, 0, 0);
    }

    /// <summary>
    /// Uses the win stored by ShowEffect, because this callback takes no arguments.
    /// </summary>
    private void AfterStatueAnimeDone()
    {
        StartCoroutine(GiftStartFadeIn(winThisTime));
    }

    private void OpenGate()
    {
        AmazonStar_AnimeInfo animeInfo_GateOpen = AmazonStar_Define.BounsGame_SymbolAnime[(int)Define.AnimeList.GameBouns02_OpenGate];
        m_GateAnime.enabled = true;
        m_GateAnime.Play(AfterOpenGate);

        AudioClip sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsOpenGate;
        m_bounsManager.m_GameManager.GlobalResource.SoundManager.StopSound();
        PlaySound(sound);
    }

    /// <summary>
    /// Goes straight to the next level, without the stage fade-out that the first stage uses.
    /// </summary>
    private void AfterOpenGate()
    {
        GoNextStage();
    }

    public override void GoNextStage()
    {
        Debug.Log("GoNextStage 2 !!!!!");

        // Loads the SpinAndWin bonus level.
        m_bounsManager.LoadBounsLevel((int)Define.BonusType.SpinAndWin, false);
    }

    /// <summary>
    /// A game over ends the whole bonus through the manager.
    /// </summary>
    public override void EndStage()
    {
        Debug.Log("Game Over At Stage 2 !!");

        m_bounsManager.EndBouns();
    }

    /// <summary>
    /// Sets every result back to 31 and redraws every statue in its unpicked pose. It then clears
    /// the flags, hides the stage, and rewinds the key, the stage fade and the gate.
    /// </summary>
    public override void ResetStage()
    {
        base.ResetStage();

        m_KeyObj.GetComponent<TweenAlpha>().ResetToBeginning();
        ResetListOfResult(true);
        RefreshStatueState();

        //下一關
        goNextStage = false;
        isGameOverInStage2 = false;

        gameObject.SetActive(false);
        // Runs while the stage is inactive, so Update does not act on the flag set here until the
        // stage is shown again.
        UnLockAllBtn();

        GetComponent<TweenAlpha>().ResetToBeginning();

        m_GateAnime.RebuildSpriteList();
        m_GateAnime.ResetToBeginning(false, false);
        m_GateAnime.ChangeSprite(0);
    }

    public override void PlayBGM()
    {
        m_bounsManager.m_GameManager.GlobalResource.SoundManager.StopMusic();
        m_bounsManager.m_GameManager.GlobalResource.SoundManager.PlayBGM(AmazonStar_SoundMgr.GameType.GAME_TYPE_BOUNS, Constant.BounsGameType_Bouns02);
    }

    void Destroy()
    {
        m_bounsManager = null;
        m_bouns02_StatueControls = null;
        m_GateAnime = null;
        m_KeyObj = null;
    }
}
