/*
 * Runs the third bonus stage, where each statue's entry in m_listOfResultNow decides how the
 * statue is drawn and whether its button can be pressed. LevelBegin draws the statues and starts a
 * glow, which Update passes from one statue holding 31 to the next. A click goes to the manager,
 * which later calls ShowEffect with the server's result. ShowEffect stores that result in fields
 * and plays the chosen statue's animation, and AfterStatueAnimeDone starts the GiftStartFadeIn
 * coroutine to show the win. In the later state the manager calls AfterGetLevel5FromServer
 * instead, and the reward effect ends through the EndStage callback wired in Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AmazonStar_Bouns03_GameControl : AmazonStar_Bouns_GameControlTemplate
{
    public AmazonStar_Bouns03_StatueControl[] m_bouns03_StatueControls;
    public AmazonStar_Bouns03_RewardEffectControl m_bouns03_RewardEffectControl;

    /// <summary>
    /// getReward, isGameOverInStage3 and winThisTime are written by ShowEffect and read only after
    /// the statue animation ends, in GiftStartFadeIn.
    /// </summary>
    private bool getReward = false;
    private bool isGameOverInStage3 = false;
    public GameObject m_KeyObj;

    private int winThisTime;

    /// <summary>
    /// While isAnimNormal is true, Update hands the glow on to the next statue holding 31 once the
    /// statue at indexOfAnimNormal stops playing.
    /// </summary>
    private bool isAnimNormal;
    private int indexOfAnimNormal;

    /// <summary>
    /// Key and label positions for a picked statue, indexed by mIndexOfSelect, so only picks 0 and
    /// 1 have a position here; the win label uses twice the value, e.g. pick 1 puts the key at
    /// (98.5, -18) and the label at (197, -36).
    /// </summary>
    private Vector2[] labelPos = new Vector2[] {new Vector2(-98.5f, -18f), new Vector2(98.5f, -18f)};

	void Awake () 
    {
        // Runs before LevelBegin, so the result list and each statue's end callback exist by then;
        // the reward effect's end is routed to EndStage.
        ResetListOfResult(false);
        m_bouns03_RewardEffectControl.boGame_Lv3_EffectEndCB = EndStage;
	}
	
	void Start () 
    {
	
	}
	
	void Update () 
    {
        // Example: entries [31, x, 31] with the glow on statue 0; when it finishes, index 1 is
        // skipped and statue 2 starts. With [31, x, x] the search wraps back and statue 0 glows
        // again.
        if (isAnimNormal && !m_bouns03_StatueControls[indexOfAnimNormal].m_bIsPlayingAnim)
        {
            int tempIndex = indexOfAnimNormal;
            bool flag = false;
            indexOfAnimNormal++;
            // The flag stops the loop ending on its first check when it starts back at tempIndex.
            // tempIndex itself is checked last; if no statue is 31, the loop ends there.
            while (indexOfAnimNormal != tempIndex || !flag)
            {
                if (indexOfAnimNormal >= m_bouns03_StatueControls.Length)
                {
                    indexOfAnimNormal = 0;
                }
                if (m_listOfResultNow[indexOfAnimNormal] == 31)
                {
                    m_bouns03_StatueControls[indexOfAnimNormal].PlayAnimNormal();
                    flag = true;
                    break;
                }
                if (indexOfAnimNormal == tempIndex)
                {
                    break;
                }
                indexOfAnimNormal++;
            }
            // No statue holds 31, so the cycle stays off until AnimNormalSwitch(true) turns it
            // back on.
            if (!flag)
            {
                isAnimNormal = false;
            }
        }
	}

    public override void LevelBegin(bool needWaitTransform)
    {
        // ResetListOfResult(false) fills the list only when it was null, but it rewires every
        // statue's end callback either way.
        if (m_listOfResultNow == null || m_bouns03_StatueControls[0].bounsSCAnimeForSpLoop == null)
        {
            ResetListOfResult(false);
        }
        m_bounsManager.m_GameManager.GlobalResource.SoundManager.StopMusic();
        RefreshStatueState();
        this.gameObject.SetActive(true);
        // RefreshStatueState returns the first statue holding 31, or -1 when none does, which
        // decides whether the glow cycle starts.
        indexOfAnimNormal = RefreshStatueState();
        // The whole stage fades in from alpha 0 to 1 each time it begins.
        TweenAlpha ta = GetComponent<TweenAlpha>();
        ta.from = 0f;
        ta.to = 1f;
        ta.ResetToBeginning();
        ta.enabled = true;

        if (indexOfAnimNormal != -1)
        {
            m_bouns03_StatueControls[indexOfAnimNormal].PlayAnimNormal();
            isAnimNormal = true;
        }
        // With needWaitTransform set, the music is left stopped here.
        if (!needWaitTransform)
        {
            PlayBGM();
        }
        // In BOUNES_GAME_STATE_4 the buttons stay locked; the manager answers that state with
        // AfterGetLevel5FromServer rather than ShowEffect.
        if (m_bounsManager.m_bounesGameStateNow == AmazonStar_BounsManager.BounesGameState.BOUNES_GAME_STATE_4)
        {
            LockAllBtn();
        }
    }

    public override void OnSymbolClick(int ID)
    {
        base.OnSymbolClick(ID);
        // 2 is this stage's slot in the manager's m_bounsLvControl array, where the manager reads
        // the clicked entry.
        m_bounsManager.OnSymbolClick(2, ID);
    }

    public override void LockAllBtn()
    {
        AnimNormalSwitch(false);
        for (int i = 0; i < m_bouns03_StatueControls.Length; i++)
        {
            m_bouns03_StatueControls[i].m_Button.enabled = false;
        }
    }

    public override void UnLockAllBtn()
    {
        // This only sets the flag. After a LockAllBtn, ForceStopAnimNormal has cleared every
        // statue's playing flag, so the next Update moves the glow on at once from
        // indexOfAnimNormal.
        AnimNormalSwitch(true);
        // Buttons of statues not holding 31 are left as they are, not disabled.
        for (int i = 0; i < m_bouns03_StatueControls.Length; i++)
        {
            if (m_listOfResultNow[i] == 31)
            {
                m_bouns03_StatueControls[i].m_Button.enabled = true;
            }
        }
    }

    void AnimNormalSwitch(bool onOrOff)
    {
        if (onOrOff)
        {
            isAnimNormal = true;
        }
        else
        {
            isAnimNormal = false;
            // Statues holding 31 only have their color tween reset; every other statue is also set
            // to white.
            for (int i = 0; i < m_bouns03_StatueControls.Length; i++)
            {
                if (m_listOfResultNow[i] == 31)
                {
                    m_bouns03_StatueControls[i].ForceStopAnimNormal(false);
                }
                else
                {
                    m_bouns03_StatueControls[i].ForceStopAnimNormal(true);
                }
            }
        }
    }

    /// <summary>
    /// Draws every statue from its entry and returns the index of the first one holding 31, or -1.
    /// The animation table is read at an enum value plus i, so each statue has its own entry after
    /// BOUNES_ANIMINDEX_BG_3_STATUE01 or BOUNES_ANIMINDEX_BG_3_STATUE05.
    /// </summary>
    private int RefreshStatueState()
    {
        int flagInt = -1;
        for (int i = 0; i < m_bouns03_StatueControls.Length; i++)
        {
            AmazonStar_AnimeInfo tempAnimeInfo;
            if (m_listOfResultNow[i] == 31)
            {
                tempAnimeInfo = AmazonStar_Define.BounsGame_SymbolAnime[(int)AmazonStar_Define.BounsGame_AnimeIndex.BOUNES_ANIMINDEX_BG_3_STATUE01 + i];
                // Loaded paused with the end callback on and held on its first frame.
                m_bouns03_StatueControls[i].PlaySymbolAnime(false, tempAnimeInfo, true, true, 0, 0);
                m_bouns03_StatueControls[i].AnimeResetToBeginning(false);
                m_bouns03_StatueControls[i].ChangeFrame(tempAnimeInfo.m_intOfMinOfAnimeFrame);
                m_bouns03_StatueControls[i].ChangeFrame(tempAnimeInfo.m_intOfMinOfAnimeFrame);
                if (flagInt == -1)
                {
                    flagInt = i;
                }
            }
            else if (m_listOfResultNow[i] == (int)Define.SelectAnimalResultList.Result_Monster)
            {
                tempAnimeInfo = AmazonStar_Define.BounsGame_SymbolAnime[(int)AmazonStar_Define.BounsGame_AnimeIndex.BOUNES_ANIMINDEX_BG_3_STATUE05 + i];
                // Monster and Statue1 results are shown on their last frame; entries with any
                // other value are left as they were.
                m_bouns03_StatueControls[i].PlaySymbolAnime(false, tempAnimeInfo, true, false, 0, 0);
                m_bouns03_StatueControls[i].ChangeFrame(tempAnimeInfo.m_intOfMaxOfAnimeFrame);
                m_bouns03_StatueControls[i].GetComponent<UISprite>().color = Color.white;
            }
            else if (m_listOfResultNow[i] == (int)Define.SelectAnimalResultList.Result_Statue1)
            {
                tempAnimeInfo = AmazonStar_Define.BounsGame_SymbolAnime[(int)AmazonStar_Define.BounsGame_AnimeIndex.BOUNES_ANIMINDEX_BG_3_STATUE01 + i];
                m_bouns03_StatueControls[i].PlaySymbolAnime(false, tempAnimeInfo, true, false, 0, 0);
                m_bouns03_StatueControls[i].ChangeFrame(tempAnimeInfo.m_intOfMaxOfAnimeFrame);
                m_bouns03_StatueControls[i].GetComponent<UISprite>().color = Color.white;
            }
        }
        return flagInt;
    }

    private void ResetListOfResult(bool forceReset)
    {
        bool needSetLock = false;
        // With forceReset false an existing list is kept as it is; a new list gets one 31 per
        // statue.
        if (m_listOfResultNow == null || forceReset)
        {
            m_listOfResultNow = new List<int>();
            needSetLock = true;
        }
        if (m_listOfResultNow == null)
        {
            needSetLock = true;
        }
        for (int i = 0; i < m_bouns03_StatueControls.Length; i++)
        {
            // Wired on every call, whether or not the list was rebuilt.
            m_bouns03_StatueControls[i].bounsSCAnimeDone = AfterStatueAnimeDone;
            if (needSetLock)
            {
                m_listOfResultNow.Add(31);
            }
        }
    }

    public override void ShowEffect(bool nextStage, bool isGameOver, int winInThisSelect)
    {
        // mIndexOfSelect is the picked statue; its glow color is dropped before its result
        // animation plays.
        m_bouns03_StatueControls[mIndexOfSelect].GetComponent<UISprite>().color = Color.white;
        Debug.Log("AmazonStar_Bouns03_GameControl : ShowEffect!!!!!!!!!!!!!!!!");
        getReward = nextStage;
        isGameOverInStage3 = isGameOver;
        winThisTime = winInThisSelect;
        AmazonStar_AnimeInfo tempAnimeInfo;
        AudioClip tempSound;
        // The branches pick the animation, sound and list: an advancing result keeps
        // m_listOfResultNow, while game over and an ordinary pick take m_listOfResultNext. Only
        // game over plays the STATUE05 animation and the game-over sound.
        if (nextStage)
        {
            tempAnimeInfo = AmazonStar_Define.BounsGame_SymbolAnime[(int)AmazonStar_Define.BounsGame_AnimeIndex.BOUNES_ANIMINDEX_BG_3_STATUE01 + mIndexOfSelect];
            tempSound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bouns02StatueOpenMonth;
        }
        else if (isGameOver)
        {
            tempAnimeInfo = AmazonStar_Define.BounsGame_SymbolAnime[(int)AmazonStar_Define.BounsGame_AnimeIndex.BOUNES_ANIMINDEX_BG_3_STATUE05 + mIndexOfSelect];
            m_listOfResultNow = m_listOfResultNext;
            tempSound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsGameOver;
        }
        else
        {
            tempAnimeInfo = AmazonStar_Define.BounsGame_SymbolAnime[(int)AmazonStar_Define.BounsGame_AnimeIndex.BOUNES_ANIMINDEX_BG_3_STATUE01 + mIndexOfSelect];
            m_listOfResultNow = m_listOfResultNext;
            tempSound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bouns02StatueOpenMonth;
        }
        PlaySound(tempSound);
        // Played with the end callback on; ResetListOfResult gave each statue AfterStatueAnimeDone
        // as its bounsSCAnimeDone.
        m_bouns03_StatueControls[mIndexOfSelect].PlaySymbolAnime(false, tempAnimeInfo, true, true, 0, 0);
    }

    private void AfterStatueAnimeDone()
    {
        StartCoroutine(GiftStartFadeIn(winThisTime));
    }

    private IEnumerator GiftStartFadeIn(int winInThisSelect)
    {
        // A nonzero win is shown as its number; otherwise the label shows "Game Over" or nothing.
        if (winInThisSelect != 0)
        {
            m_bounsManager.m_gObjLabelOfThisWin.GetComponent<UILabel>().text = winInThisSelect.ToString();
        }
        else if (isGameOverInStage3)
        {
            m_bounsManager.m_gObjLabelOfThisWin.GetComponent<UILabel>().text = "Game Over";
        }
        else
        {
            m_bounsManager.m_gObjLabelOfThisWin.GetComponent<UILabel>().text = string.Empty;
        }
        m_bounsManager.m_gObjLabelOfThisWin.transform.localPosition = labelPos[mIndexOfSelect] * 2;
        // On an advancing result the key fades in at the statue, then the label fades in and moves
        // off while fading out. After that the total win is updated and selection 0 is sent; each
        // step waits for the previous tween's duration.
        if (getReward)
        {
            AudioClip sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bouns03SpiltMoney;
            PlaySound(sound);

            TweenAlpha taOfKey = m_KeyObj.GetComponent<TweenAlpha>();
            m_KeyObj.SetActive(true);
            m_KeyObj.transform.localPosition = labelPos[mIndexOfSelect];
            taOfKey = m_KeyObj.GetComponent<TweenAlpha>();
            taOfKey.from = 0f;
            taOfKey.to = 1f;
            taOfKey.enabled = true;

            yield return new WaitForSeconds(taOfKey.duration);
            TweenAlpha taOfLabel = m_bounsManager.m_gObjLabelOfThisWin.GetComponent<TweenAlpha>();
            taOfLabel.from = 0f;
            taOfLabel.to = 1f;
            taOfLabel.ResetToBeginning();
            taOfLabel.enabled = true;
            yield return new WaitForSeconds(taOfLabel.duration);
            // tp.to is left as set on the component, so only the start point follows the label.
            TweenPosition tp = m_bounsManager.m_gObjLabelOfThisWin.GetComponent<TweenPosition>();
            tp.from = m_bounsManager.m_gObjLabelOfThisWin.transform.localPosition;
            tp.ResetToBeginning();
            tp.enabled = true;
            sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsNumberMove;
            PlaySound(sound);
            taOfLabel.from = 1f;
            taOfLabel.to = 0f;
            taOfLabel.ResetToBeginning();
            taOfLabel.enabled = true;
            yield return new WaitForSeconds(tp.duration);
            m_bounsManager.ShowTotalWin();
            // The add sound is skipped when the server's next game state is 0.
            if (!isGameOverInStage3)
            {
                sound = m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsNumberAdd;
                PlaySound(sound);
            }
            // Unlike the manager's OnSymbolClick, this send does not clear isSelectSettle or lock
            // the buttons.
            AmazonStar_Join_Send.Instance.Send_SunTempleSelect(0);
            m_bounsManager.m_GameManager.UpdateReghtNow();
        }
        else
        {
            // Without an advancing result the label only fades in, and the stage ends right after
            // that fade.
            TweenAlpha taOfLabel = m_bounsManager.m_gObjLabelOfThisWin.GetComponent<TweenAlpha>();
            taOfLabel.from = 0f;
            taOfLabel.to = 1f;
            taOfLabel.ResetToBeginning();
            taOfLabel.enabled = true;
            yield return new WaitForSeconds(taOfLabel.duration);
            
            EndStage();
        }
    }

    public void AfterGetLevel5FromServer(int winThisTime)
    {
        // The reward effect ends by calling EndStage through boGame_Lv3_EffectEndCB.
        m_bouns03_RewardEffectControl.StartEffect(winThisTime);
    }

    public override void EndStage()
    {
        Debug.Log("Game Over At Stage 3 !!");
        // Both ways out of the stage reach here: GiftStartFadeIn without a reward, and the end of
        // the reward effect.
        m_bounsManager.m_GameManager.UpdateReghtNow();
        m_bounsManager.EndBouns();
    }

    public override void ResetStage()
    {
        base.ResetStage();
        m_KeyObj.GetComponent<TweenAlpha>().ResetToBeginning();
        // The list must be refilled before RefreshStatueState and UnLockAllBtn, which both read
        // it; after the refill every button is enabled again.
        ResetListOfResult(true);
        RefreshStatueState();
        getReward = false;
        isGameOverInStage3 = false;
        // Update does not run while the object is inactive, so the isAnimNormal set by
        // UnLockAllBtn has no effect until the stage is shown again.
        this.gameObject.SetActive(false);
        UnLockAllBtn();
        GetComponent<TweenAlpha>().ResetToBeginning();
        m_bouns03_RewardEffectControl.ResetAllEffect();
    }

    public override void PlayBGM()
    {
        m_bounsManager.m_GameManager.GlobalResource.SoundManager.StopMusic();
        // Bonus music, track 2.
        m_bounsManager.m_GameManager.GlobalResource.SoundManager.PlayBGM(AmazonStar_SoundMgr.GameType.GAME_TYPE_BOUNS, 2);
    }

    void OnDestroy()
    {
        m_bouns03_StatueControls = null;
        m_bouns03_RewardEffectControl = null;
        m_KeyObj = null;
        m_bounsManager = null;
    }
}
