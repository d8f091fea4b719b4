/*
 * Runs the betting phase of a roulette round as a per-frame state machine. When the component is
 * enabled it enters INIT: _init resets flags and UI, attaches the button callbacks and moves to
 * WAIT_BET. From there, a confirmed bet is sent and the machine waits in WAIT_DRAWACK for the
 * draw-ack callback before a coroutine brings in the wheel and parks in NEXT_STATE. Every bet
 * handler shares m_bBetLock. Each one checks limits and the balance, then updates chips, displayed
 * money, the total and the bet-bar status. Update also drives the history panel's auto-scroll and
 * bounce animation.
 */
using UnityEngine;
using System.Collections;
using iGamingDll;
using igamingslib;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class RLSP_StateBetting : MonoBehaviour
{
    /* ================ Public Field ================ */
    public enum State
    {
        NONE,
        WAIT,

        INIT,
        WAIT_BET,
        WAIT_DRAWACK,
        NEXT_STATE
    }

    [HideInInspector]
    public State m_sStu;                    //現在狀態
    [HideInInspector]
    public State m_sBefStu;               //上一個狀態

    /// <summary>
    /// Handlers that set this clear it on every return path. The exception is onConfirm, whose lock
    /// stays set until the next _init resets it.
    /// </summary>
    private bool m_bBetLock;                //下注一些按鈕的控管，按下後要等按鈕反饋結束才能再按下旁邊其它按鈕
    /// <summary>
    /// Set by _send_BET_REQ so a round sends at most one bet request. _onMsgBoxEnd also reads it,
    /// so closing a message box after confirming does not re-enable the bet buttons.
    /// </summary>
    private bool m_bConfirm;                //confirm的傳送請求控管
    private bool _bBetConfirm;              //確認下注
    /// <summary>
    /// Set by the network callback onRecvDrawAck and polled each frame by _recvDrawAck.
    /// </summary>
    private bool m_bWaitDrawAck;            //是否推送結果

    private RLSP_UIMgr UIMgr;
    private RLSP_SoundMgr SndMgr;

    /// <summary>
    /// Rounds started since Start. _init shows the titled banner when this is a multiple of 10 (the
    /// 1st, 11th, 21st round...) and the plain banner otherwise.
    /// </summary>
    private int m_iPlayTimes;               //玩的次數

    /// <summary>
    /// Written by onConfirm and _init and polled every frame by _waitBet while in WAIT_BET.
    /// </summary>
    public bool m_bBetConfirm
    {
        get
        {
            return _bBetConfirm;
        }
        set
        {
            _bBetConfirm = value;
        }
    }
    /// <summary>
    /// Caches the manager references from the RLSP_UIMgr singleton, then disables the component, so
    /// Update runs only after something enables it again.
    /// </summary>
    void Start()
    {
        m_iPlayTimes = 0;
        UIMgr = RLSP_UIMgr.Instance;
        SndMgr = UIMgr.SndMgr;
        enabled = false;
    }

    /// <summary>
    /// Runs at most one state step per frame, then advances the history animation regardless of the
    /// betting state.
    /// </summary>
    void Update()
    {
        switch (m_sStu)
        {
            case State.INIT:
                _init();
                break;
            case State.WAIT_BET:
                _waitBet();
                break;
            case State.WAIT_DRAWACK:
                _recvDrawAck();
                break;
        }
        //彈自己設定的回彈捲軸的效果
        if (UIMgr.HistoryMgr.m_bShowHistory)
        {
            // The bounce runs in steps. Step 0 moves the view down 400 units/s until y < -30; at
            // 60 fps that is about 6.7 units a frame, so roughly 5 frames. Step 1 moves it up 300
            // units/s until y > 0. Step 2 restores the saved position, resets the timer and
            // scrollbar, and clears both flags, ending the animation.
            if (UIMgr.HistoryMgr.m_bHisRollShake)
            {
                if (UIMgr.HistoryMgr.m_iShakeStep == 0)
                {
                    UIMgr.HistoryMgr.m_scrollView.gameObject.transform.localPosition -= new UnityEngine.Vector3(0, 400f * UnityEngine.Time.deltaTime, 0f);
                    if (UIMgr.HistoryMgr.m_scrollView.gameObject.transform.localPosition.y < -30f)
                    {
                        UIMgr.HistoryMgr.m_iShakeStep = 1;
                    }
                }
                else if (UIMgr.HistoryMgr.m_iShakeStep == 1)
                {
                    UIMgr.HistoryMgr.m_scrollView.gameObject.transform.localPosition += new UnityEngine.Vector3(0f, 300f * UnityEngine.Time.deltaTime, 0f);
                    if (UIMgr.HistoryMgr.m_scrollView.gameObject.transform.localPosition.y > 0f)
                    {
                        UIMgr.HistoryMgr.m_iShakeStep = 2;
                    }
                }
                else
                {
                    UIMgr.HistoryMgr.m_scrollView.gameObject.transform.localPosition = UIMgr.HistoryMgr.m_v3scrollView;
                    UIMgr.HistoryMgr.m_fHisScrolTimeN = 0f;
                    UIMgr.HistoryMgr.m_scrollBar.value = 0f;
                    UIMgr.HistoryMgr.m_iShakeStep = 0;
                    UIMgr.HistoryMgr.m_bShowHistory = false;
                    UIMgr.HistoryMgr.m_bHisRollShake = false;
                }
            }
            else
            {
                // Auto-scroll phase: the scrollbar runs from 1 to 0 over m_fHistoryScrollTime. For
                // example, with a 2 s duration and 0.5 s elapsed, the value is 1 - 0.25 = 0.75.
                if (UIMgr.HistoryMgr.m_fHisScrolTimeN < UIMgr.HistoryMgr.m_fHistoryScrollTime)
                {
                    UIMgr.HistoryMgr.m_scrollBar.value = 1f - UIMgr.HistoryMgr.m_fHisScrolTimeN / UIMgr.HistoryMgr.m_fHistoryScrollTime;
                    UIMgr.HistoryMgr.m_fHisScrolTimeN += UnityEngine.Time.deltaTime;
                }
                else if (UIMgr.HistoryMgr.m_fHisScrolTimeN > UIMgr.HistoryMgr.m_fHistoryScrollTime || UIMgr.HistoryMgr.m_scrollBar.value <= 0f)
                {
                    // The timer is reset and the bounce flag raised, so the next frame starts
                    // bounce step 0.
                    UIMgr.HistoryMgr.m_fHisScrolTimeN = 0f;
                    UIMgr.HistoryMgr.m_bHisRollShake = true;
                }
            }
        }
    }

    void OnEnable()
    {
        // Assigns with = rather than +=, so this handler replaces whatever the delegate held.
        iG29_Join_Recv.Instance.cbDrawAck = new iG29_Join_Recv.cbFunc(onRecvDrawAck);
        // The next Update therefore runs _init, which also re-attaches the button listeners that
        // OnDisable removed.
        m_sStu = State.INIT;    // 直接清大廳Status。
    }

    void OnDisable()
    {
        // Detaching here and re-attaching in _init keeps each callback subscribed once per enable
        // cycle.
        iG29_Join_Recv.Instance.cbDrawAck -= new iG29_Join_Recv.cbFunc(onRecvDrawAck);
        _rmBetListener();   // use in disable, enable re-listen
        clear();
    }

    public void clear()
    {
        // Keeps the interrupted state in m_sBefStu. Setting NONE stops all state dispatch, and the
        // pending ack flag is dropped.
        m_sBefStu = m_sStu;
        m_sStu = State.NONE;
        m_bWaitDrawAck = false;
    }

    public void onRecvDrawAck()
    {
        // Only records the arrival; the work happens on the next Update while the state is
        // WAIT_DRAWACK.
        m_bWaitDrawAck = true;
    }


    /// <summary>
    /// Runs for a single frame per round. It resets the round flags, shows the start banner,
    /// refreshes hot/cold/history data, clears the bet, reward and result managers, switches to
    /// WAIT_BET, attaches listeners, enables the bet buttons and picks the rebet status.
    /// </summary>
    private void _init()
    {
        trace("### BetState ###");
        m_sBefStu = m_sStu;                       //Do once
        m_bWaitDrawAck = false;
        m_bBetLock = false;
        m_bConfirm = false;
        m_bBetConfirm = false;

        UIMgr.TopBar.SetHomeBtnDisable(false);
        UIMgr.m_goWaitNewGame.SetActive(false);
        UIMgr.m_goNoMoreBet.SetActive(false);
        //退到AD就回來會被hide，需要show
        if (m_iPlayTimes % 10 == 0)
        {
            // Each tween is reset to its start before being enabled, so the fade replays every
            // round instead of staying at its end value.
            UIMgr.m_goPlaceWithTitle.GetComponent<TweenAlpha>().ResetToBeginning();
            UIMgr.m_goPlaceWithTitle.GetComponent<TweenAlpha>().enabled = true;
            UIMgr.m_goPlaceWithTitle.SetActive(true);
            UIMgr.m_goTitleBlackBG.GetComponent<TweenAlpha>().ResetToBeginning();
            UIMgr.m_goTitleBlackBG.GetComponent<TweenAlpha>().enabled = true;
            UIMgr.m_goTitleBlackBG.SetActive(true);
            m_iPlayTimes++;
        }
        else
        {
            UIMgr.m_goPlaceBets.GetComponent<TweenAlpha>().ResetToBeginning();
            UIMgr.m_goPlaceBets.GetComponent<TweenAlpha>().enabled = true;
            UIMgr.m_goPlaceBets.SetActive(true);
            m_iPlayTimes++;
        }
        
        SndMgr.Play(SndMgr.VOICE_BET_START);

        UIMgr.HistoryMgr.updateData_Hot_Ball(RLSP_GameData.Instance.m_RecordInfo.m_vecHotBall);
        UIMgr.HistoryMgr.updateData_Cold_Ball(RLSP_GameData.Instance.m_RecordInfo.m_vecColdBall);
        UIMgr.HistoryMgr.updateHistory();

        // These strings are built only for the warning logs. Cold balls are read with the same
        // index range as hot balls, and the history string takes m_vecGameHistory.Count entries
        // from HistoryMgr.m_listHistory.
        string strH = string.Empty;
        string strC = string.Empty;
        string str20 = string.Empty;
        for (int i = 0; i < RLSP_GameData.Instance.m_RecordInfo.m_vecHotBall.Count; i++)
        {
            strH += RLSP_GameData.Instance.m_RecordInfo.m_vecHotBall[i] + ", ";
            strC += RLSP_GameData.Instance.m_RecordInfo.m_vecColdBall[i] + ", ";
        }
        for (int i = 0; i < RLSP_GameData.Instance.m_RecordInfo.m_vecGameHistory.Count; i++)
        {
            str20 += UIMgr.HistoryMgr.m_listHistory[i] + ", ";
        }
        Debug.LogWarning("歷史紀錄更新 HOT = " + strH);
        Debug.LogWarning("歷史紀錄更新 COLD = " + strC);
        Debug.LogWarning("歷史紀錄更新 20球 = " + str20);

        UIMgr.BetBtnMgr.clear();
        UIMgr.RewardMgr.clear();
        UIMgr.Result.clear();

        // From the next frame on, _waitBet polls for the confirm flag.
        m_sStu = State.WAIT_BET;

        _addBetListener();
        UIMgr.BetBtnMgr.setAllBtnEnable(true);
        // Zeroing the total through the bet bar clears the displayed total, as the existing note
        // says; m_txtWin is reset separately below.
        UIMgr.BetBarBtnMgr.totalBet = 0;                       // this is for clear UI

        UIMgr.BetBarBtnMgr.m_txtWin.text = "0";

        // The rebet array holds the previous round's sent bets. The checks pass false so no
        // message box appears at round start. For example, a stored total of 300 with a balance of
        // 250 gives UNREBET.
        int totalReBet = _getTotalBet(UIMgr.BetBtnMgr.m_aryReBetValue);
        if (totalReBet > 0 && _isMoneyEnough(totalReBet, false) && _chkMaxMinGate(false))
        {
            UIMgr.BetBarBtnMgr.setStatus(RLSP_BetBarBtnMgr.Status.REBET);
        }
        else
        {
            UIMgr.BetBarBtnMgr.setStatus(RLSP_BetBarBtnMgr.Status.UNREBET);
        }

        trace("◎◎◎◎◎目前進行第 " + m_iPlayTimes + " 局", true, DebugConsole.MessageType.NORMAL);
        SndMgr.Play(SndMgr.BGM_BET, true, 0.8f);
    }

    /// <summary>
    /// Both state writes happen within this one call, so Update never sees WAIT. The state becomes
    /// WAIT_DRAWACK even when _send_BET_REQ sends nothing.
    /// </summary>
    private void _waitBet()
    {
        if (m_bBetConfirm)
        {
            m_sBefStu = m_sStu;
            m_sStu = State.WAIT;    //lock

            // The history, track overlay and banners are hidden before sending, so no betting UI
            // stays visible while waiting for the draw.
            UIMgr.HistoryMgr.hide();
            UIMgr.BetBtnMgr.hideTrack();
            UIMgr.m_goPlaceWithTitle.SetActive(false);
            UIMgr.m_goTitleBlackBG.SetActive(false);
            UIMgr.m_goPlaceBets.SetActive(false);

            trace("=== BetConfirm ===");
            _send_BET_REQ();

            m_sBefStu = m_sStu;
            m_sStu = State.WAIT_DRAWACK;      //Initial a state
            return;
        }
    }

    private void _recvDrawAck()
    {
        if (m_bWaitDrawAck)
        {
            trace("=== _recvDrawAck ===");
            // Starts the coroutine by name, which is what lets _CanShowWheel stop it with the
            // matching string overload.
            UIMgr.BetBarBtnMgr.showBetResultMsg(true, true);
            StartCoroutine("_CanShowWheel");
        }
    }

    /// <summary>
    /// Disables the top-bar buttons and waits 2 s. It then plays the ball-start sound and schedules
    /// the ball-around loop to begin after the start clip's length. Finally it shows the wheel and
    /// result music and moves to NEXT_STATE, which Update does not handle.
    /// </summary>
    private IEnumerator _CanShowWheel()
    {
        UIMgr.TopBar.SetAllBtnsDisable(true);
        yield return new WaitForSeconds(2f);
        SndMgr.Play(SndMgr.SE_BALL_START, false, -1f, 2, -0.3f);
        SndMgr.DelayPlay(SndMgr.SE_BALL_AROUND, SndMgr.SE_BALL_START.length, false, -1f, 2, -0.3f, true);
        UIMgr.RouletteCtrl.showIn();
        SndMgr.Play(SndMgr.SE_WHEEL_IN);
        SndMgr.Play(SndMgr.BGM_RESULT, true, 0.6f);
        m_sBefStu = m_sStu;
        m_sStu = State.NEXT_STATE;      //this means that already recv the DrawAck
        StopCoroutine("_CanShowWheel");
    }



    /// <summary>
    /// Subscribes this state's handlers to each bet button (press and release), to BetBtnMgr's
    /// track and release callbacks, and to seven bet-bar callbacks. Because += adds a subscription
    /// each time, every call must be matched by _rmBetListener.
    /// </summary>
    private void _addBetListener()
    {
        foreach (RLSP_BetBtnHnd btn in UIMgr.BetBtnMgr.m_aryBetBtn)
        {
            btn.m_cbBetButton += new RLSP_BetBtnHnd.cbFunc(onBetBtnPressed);
            btn.m_cbUnPressed += new RLSP_BetBtnHnd.cbUnFunc(onBetBtnUnPressed);
        }
        UIMgr.BetBtnMgr.m_cbTrack += new RLSP_BetBtnMgr.cbFunc(onTrackBtnPressed);
        UIMgr.BetBtnMgr.m_cbUnPressed += new RLSP_BetBtnMgr.cbUnFunc(onBetBtnUnPressed);

        UIMgr.BetBarBtnMgr.m_cbReBet += new RLSP_BetBarBtnMgr.cbFunc(onRebet);
        UIMgr.BetBarBtnMgr.m_cbClear += new RLSP_BetBarBtnMgr.cbFunc(onClear);
        UIMgr.BetBarBtnMgr.m_cbUndo += new RLSP_BetBarBtnMgr.cbFunc(onUndo);
        UIMgr.BetBarBtnMgr.m_cbDouble += new RLSP_BetBarBtnMgr.cbFunc(onDouble);
        UIMgr.BetBarBtnMgr.m_cbConfirm += new RLSP_BetBarBtnMgr.cbFunc(onConfirm);
        UIMgr.BetBarBtnMgr.m_cbTrack += new RLSP_BetBarBtnMgr.cbFunc(onTrack);
        UIMgr.BetBarBtnMgr.m_cbHistory += new RLSP_BetBarBtnMgr.cbFunc(onHistory);
    }

    /// <summary>
    /// Removes the same handlers. A delegate built from the same method on this instance matches
    /// the subscription that _addBetListener added. The button loop ends at the first null entry.
    /// </summary>
    public void _rmBetListener()
    {
        foreach (RLSP_BetBtnHnd btn in UIMgr.BetBtnMgr.m_aryBetBtn)
        {
            if (btn == null)
                break;
            btn.m_cbBetButton -= new RLSP_BetBtnHnd.cbFunc(onBetBtnPressed);
            btn.m_cbUnPressed -= new RLSP_BetBtnHnd.cbUnFunc(onBetBtnUnPressed);
        }
        UIMgr.BetBtnMgr.m_cbTrack -= new RLSP_BetBtnMgr.cbFunc(onTrackBtnPressed);
        UIMgr.BetBtnMgr.m_cbUnPressed -= new RLSP_BetBtnMgr.cbUnFunc(onBetBtnUnPressed);

        UIMgr.BetBarBtnMgr.m_cbReBet -= new RLSP_BetBarBtnMgr.cbFunc(onRebet);
        UIMgr.BetBarBtnMgr.m_cbClear -= new RLSP_BetBarBtnMgr.cbFunc(onClear);
        UIMgr.BetBarBtnMgr.m_cbUndo -= new RLSP_BetBarBtnMgr.cbFunc(onUndo);
        UIMgr.BetBarBtnMgr.m_cbDouble -= new RLSP_BetBarBtnMgr.cbFunc(onDouble);
        UIMgr.BetBarBtnMgr.m_cbConfirm -= new RLSP_BetBarBtnMgr.cbFunc(onConfirm);
        UIMgr.BetBarBtnMgr.m_cbTrack -= new RLSP_BetBarBtnMgr.cbFunc(onTrack);
        UIMgr.BetBarBtnMgr.m_cbHistory -= new RLSP_BetBarBtnMgr.cbFunc(onHistory);
    }

    /// <summary>
    /// Sends at most once per round. Non-zero areas become parallel index/value lists; for example,
    /// bets [0,50,0,100] give areas [1,3], values [50,100] and a total of 150. A non-zero total
    /// below the minimum is refunded and cleared instead. Buttons and the bar are disabled in both
    /// cases.
    /// </summary>
    private void _send_BET_REQ()
    {
        if (m_bConfirm)
            return;
        m_bConfirm = true;

        UIMgr.BetBtnMgr.clearUnDoHistory();
        int totalBet = _getTotalBet(UIMgr.BetBtnMgr.m_aryBetValue);
        Debug.Log("本局總押注 = " + totalBet);
        int iLength = UIMgr.BetBtnMgr.m_aryBetValue.Length;
        List<int> vBetArea = new List<int>();
        List<int> vBetValue = new List<int>();

        //在送confirm時一併檢查本局總押注是否足最低總押注限制
        if (_isOverMinTotalBet(true))
        {
            for (int i = 0; i < iLength; i++)
            {
                int value = UIMgr.BetBtnMgr.m_aryBetValue[i];
                if (value != 0)
                {
                    vBetArea.Add(i);
                    vBetValue.Add(value);
                }
            }
        }
        else
        {
            // Adds the table total back to the displayed money, reversing the deductions made when
            // the chips were placed. The 0 entries added to the lists are never sent, because
            // totalBet becomes 0.
            UIMgr.TopBar.AddMoneyNow(_getTotalBet(UIMgr.BetBtnMgr.m_aryBetValue));
            _clearBet();
            totalBet = 0;
            vBetArea.Add(0);
            vBetValue.Add(0);
        }
        UIMgr.BetBtnMgr.setAllBtnEnable(false);
        UIMgr.BetBarBtnMgr.setStatus(RLSP_BetBarBtnMgr.Status.UNABLE);

        // Only a positive total produces a request. After sending, the bets are copied into the
        // rebet array that onRebet and the next _init read.
        if (totalBet > 0)
        {
            iG29_Join_Send.Instance.Send_BetReq(totalBet, vBetArea, vBetValue);
            RLSP_GameData.Instance.m_iTotalBet = totalBet;
            System.Array.Clear(UIMgr.BetBtnMgr.m_aryReBetValue, 0, UIMgr.BetBtnMgr.m_aryReBetValue.Length);
            for (int i = 0; i < iLength; i++)
            {
                UIMgr.BetBtnMgr.m_aryReBetValue[i] = UIMgr.BetBtnMgr.m_aryBetValue[i];
            }

            SndMgr.Play(SndMgr.SE_CONFIRM);
        }
    }

    /// <summary>
    /// Plain sum of every entry; an empty array gives 0.
    /// </summary>
    private int _getTotalBet(int[] vecBetValue)
    {
        int i;
        int length = vecBetValue.Length;
        int total = 0;
        for (i = 0; i < length; ++i)
            total += vecBetValue[i];
        return total;
    }

    /// <summary>
    /// 判斷 [1]是否進得了洗子的最小金額門檻，[2]或因當前余額判斷是否為貴賓限制區
    /// </summary>
    /// <param name="bShowMsg">是否show訊息框</param>
    /// <returns></returns>
    private bool _chkMaxMinGate(bool bShowMsg = true)
    {
        // Uses a balance of 10000 in local mode and the client's money otherwise. The check fails
        // below m_iMinGate, or at or above m_iMaxGate when that is positive; a max gate of 0 means
        // no upper limit. For example, with gates 100 and 5000, a balance of 4999 passes and 5000
        // fails. A shown message disables the bet buttons until _onMsgBoxEnd.
        iG29_ThemeSetting setting = RLSP_GameData.Instance.m_ThemeSetting;
        int moneyNow = iG_cmdSender.Instance.isLocalMode ? 10000 : RouletteSP.RouletteSP_Client.Instance.m_userClient.money;
        if (moneyNow < setting.m_iMinGate)
        {
            if (bShowMsg)
            {
                UIMgr.BetBtnMgr.setAllBtnEnable(false);
                TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Critical
                    , TopViewModel.MessageUI_BtnType.OnlyConfirm
                    , igamingslib.GameErrorCode.instance.GetMsg(igamingslib.GameErrorCode.JOINGAME_MONEY_IS_BELOW_MINIMUM)
                    , _onMsgBoxEnd);
            }
            return false;
        }

        if (setting.m_iMaxGate > 0 && moneyNow >= setting.m_iMaxGate)
        {
            if (bShowMsg)
            {
                UIMgr.BetBtnMgr.setAllBtnEnable(false);
                TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Critical
                    , TopViewModel.MessageUI_BtnType.OnlyConfirm
                    , igamingslib.GameErrorCode.instance.GetMsg(igamingslib.GameErrorCode.JOINGAME_MONEY_IS_ABOVE_MAXIMUM)
                    , _onMsgBoxEnd);
            }
            return false;
        }
        return true;
    }
    /// <summary>
    /// 若不夠的話，顯示錯誤與return false
    /// </summary>
    private bool _isMoneyEnough(int totalBet, bool bShowBox = true)
    {
        // Same balance source as _chkMaxMinGate. A balance equal to the total passes: 500 against
        // 500 returns true. Callers pass the whole table total, not just the increment.
        int moneyNow = iG_cmdSender.Instance.isLocalMode ? 10000 : RouletteSP.RouletteSP_Client.Instance.m_userClient.money;
        if (moneyNow < totalBet)
        {
            if (bShowBox)
            {
                UIMgr.BetBtnMgr.setAllBtnEnable(false);
                TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Critical
                    , TopViewModel.MessageUI_BtnType.OnlyConfirm
                    , igamingslib.GameErrorCode.instance.GetMsg((uint)igamingslib.GameErrorCode.ERRORID_COIN_NOT_ENOUGH)
                    , _onMsgBoxEnd);
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// 若超過已下注的總金額大於server給的限額
    /// </summary>
    /// <param name="totalBet"></param>
    /// <param name="bShowBox"></param>
    /// <returns></returns>
    private bool _isOverMaxTotalBet(int totalBet, bool bShowBox = true)
    {
        // Returns true when the total strictly exceeds m_iMaxBet, meaning the bet is rejected. The
        // message template is split on "%s" and rebuilt with the limit in between, so "A%sB"
        // becomes "A" + limit + "B".
        int max = RLSP_GameData.Instance.m_ThemeSetting.m_iMaxBet;
        if (totalBet > max)
        {
            if (bShowBox)
            {
                UIMgr.BetBtnMgr.setAllBtnEnable(false);
                string str = igamingslib.GameErrorCode.instance.GetMsg((uint)igamingslib.GameErrorCode.BET_ERROR_MAX_BET);
                string[] arySpace = Regex.Split(str, @"%s", RegexOptions.IgnoreCase);
                string str2 = arySpace[0] + RLSP_GameData.Instance.m_ThemeSetting.m_iMaxBet + arySpace[1];
                TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Critical
                    , TopViewModel.MessageUI_BtnType.OnlyConfirm
                    , str2
                    , _onMsgBoxEnd);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 已下注的區域的總金額小於server給的限額
    /// </summary>
    /// <param name="bShowBox"></param>
    /// <returns></returns>
    private bool _isOverMinTotalBet(bool bShowBox = true)
    {
        // Returns true when the table total reaches m_iMinBet or is zero. With min 100: a total of
        // 0 gives true, 50 gives false and 100 gives true. No message is shown in local mode.
        int totalBet = _getTotalBet(UIMgr.BetBtnMgr.m_aryBetValue);
        int min = RLSP_GameData.Instance.m_ThemeSetting.m_iMinBet;
        if (totalBet >= min || totalBet == 0)
        {
            return true;
        }
        if (bShowBox && iG_cmdSender.Instance.isLocalMode == false)
        {
            UIMgr.BetBtnMgr.setAllBtnEnable(false);
            string str = igamingslib.GameErrorCode.instance.GetMsg((uint)igamingslib.GameErrorCode.BET_ERROR_MIN_BET);
            string[] arySpace = Regex.Split(str, @"%s", RegexOptions.IgnoreCase);
            string str2 = arySpace[0] + RLSP_GameData.Instance.m_ThemeSetting.m_iMinBet + arySpace[1];
            TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Critical
                , TopViewModel.MessageUI_BtnType.OnlyConfirm
                , str2
                , _onMsgBoxEnd);
        }
        return false;
    }

    private void _onMsgBoxEnd()
    {
        // Runs when a message box is dismissed. Betting reopens only if the bet request has not
        // yet been sent this round.
        if (!this.m_bConfirm)
        {
            UIMgr.BetBtnMgr.setAllBtnEnable(true);
        }
    }

    /// <summary>
    /// Zeroes every chip and area value and the displayed total. It then picks one of four bar
    /// statuses from two things: whether the stored rebet is positive, affordable and within the
    /// gates, and whether undo history remains. It also re-enables the home button and releases
    /// m_bBetLock, which onClear relies on.
    /// </summary>
    private void _clearBet()
    {
        int i = 0;
        int iLen = UIMgr.BetBtnMgr.m_aryBetBtn.Length;
        for (i = 0; i < iLen; i++)
        {
            UIMgr.BetBtnMgr.m_aryBetBtn[i].clear();
            UIMgr.BetBtnMgr.m_aryBetValue[i] = 0;
        }

        UIMgr.BetBarBtnMgr.totalBet = 0;

        int unDoLength = UIMgr.BetBtnMgr.getUnDoHistoryLengh();
        int totalReBet = _getTotalBet(UIMgr.BetBtnMgr.m_aryReBetValue);
        if (totalReBet > 0 && _isMoneyEnough(totalReBet, false) && _chkMaxMinGate(false))
        {
            if (unDoLength > 0)
            {
                UIMgr.BetBarBtnMgr.setStatus(RLSP_BetBarBtnMgr.Status.REBET_CAN_UNDO);
            }
            else
            {
                UIMgr.BetBarBtnMgr.setStatus(RLSP_BetBarBtnMgr.Status.REBET);
            }
        }
        else
        {
            if (unDoLength > 0)
            {
                UIMgr.BetBarBtnMgr.setStatus(RLSP_BetBarBtnMgr.Status.UNREBET_CAN_UNDO);
            }
            else
            {
                UIMgr.BetBarBtnMgr.setStatus(RLSP_BetBarBtnMgr.Status.UNREBET);
            }
        }
        UIMgr.TopBar.SetHomeBtnDisable(false);
        m_bBetLock = false;
    }

    private void trace(string msg, bool bShowTime = true, DebugConsole.MessageType msgType = DebugConsole.MessageType.NORMAL)
    {
        // Adds the local time as a prefix when bShowTime is set, then writes to both the Unity
        // console and DebugConsole.
        msg = (bShowTime ? System.DateTime.Now + " " : string.Empty) + msg;
        Debug.LogWarning(msg);
        DebugConsole.Log(msg, msgType);
    }

    /// <summary>
    /// Maps a bet-area ID to an index into m_vecMaxBet/m_vecMinBet by range: 0–36 gives 0, 37–96
    /// gives 1, 97–110 gives 2, 111–133 gives 3, 134–144 gives 4, 145–150 gives 5, and anything
    /// above gives 6. A negative ID fails the first test and lands in index 1.
    /// </summary>
    private int _getVecTypeIndex(int btnID)
    {
        int typeIndex = -1;
        if (btnID >= 0 && btnID <= 36)
        {
            typeIndex = 0;
        }
        else if (btnID <= 96)
        {
            typeIndex = 1;
        }
        else if (btnID <= 110)
        {
            typeIndex = 2;
        }
        else if (btnID <= 133)
        {
            typeIndex = 3;
        }
        else if (btnID <= 144)
        {
            typeIndex = 4;
        }
        else if (btnID <= 150)
        {
            typeIndex = 5;
        }
        else
        {
            typeIndex = 6;
        }
        return typeIndex;
    }

    #region struct
    /// <summary>
    /// Result of one area check; a betAdd of 0 tells callers the press adds nothing.
    /// </summary>
    public struct chkBetInfo
    {
        public int betAdd;          //實際要增加下注值(可能為0導致不實際增加當前的下注籌碼UI或是金額)
        public int thisBetValue;    //本次下注後的目前該區總下注值
    }
    #endregion

    /// <summary>
    /// Adds one bet unit to the area, raises the result to the area minimum if below it, and caps
    /// it at the area maximum; a limit of 0 disables that bound. With unit 10, min 50 and max 200:
    /// current 0 gives add 50, value 50; current 195 gives add 5, value 200; current 200 is
    /// rejected with zeros.
    /// </summary>
    private chkBetInfo _chkBet(int btnID, int curBetValue)
    {
        int typeIndex = _getVecTypeIndex(btnID);
        int max = RLSP_GameData.Instance.m_ThemeSetting.m_vecMaxBet[typeIndex];
        int min = RLSP_GameData.Instance.m_ThemeSetting.m_vecMinBet[typeIndex];
        int iBetUnit = UIMgr.BetBarBtnMgr.BetUnit;
        int thisBetValue = curBetValue + iBetUnit;
        int iBetAdd = iBetUnit;
        chkBetInfo r;
        r.betAdd = 0;
        r.thisBetValue = 0;
        
        // The tip is shown before the limit checks, so it also appears for a rejected press.
        UIMgr.Result.onPressedBetBtnShowTipsBg(btnID);

        if (max > 0 && curBetValue >= max)
        {
            return r;
        }
        if (min > 0 && thisBetValue < min)
        {
            iBetAdd = min; 
            thisBetValue = min;
        }
        if (max > 0 && thisBetValue >= max)
        {
            iBetAdd -= (thisBetValue - max);
            thisBetValue = max;
        }
        r.betAdd = iBetAdd;
        r.thisBetValue = thisBetValue;

        return r;
    }



    #region 按下下注區按鈕
    /// <summary>
    /// Rejects the press when the area adds nothing, the new table total exceeds the max, or the
    /// balance cannot cover that total. Short-circuiting means at most one message box appears. On
    /// success it records undo, shows the chip, deducts only the increment from the displayed
    /// money, and sets HADBET or, below the minimum total (e.g. 50 of 100), HADBET_CANT_CONFIRM.
    /// </summary>
    public void onBetBtnPressed(int btnID)
    {
        if (m_bBetLock || UIMgr.InfoHnd.m_goInfo.activeInHierarchy)
            return;
        m_bBetLock = true;          // unlock when all label UI finished

        if (!_chkMaxMinGate(true))
        {
            m_bBetLock = false;
            return;
        }
        chkBetInfo chkBetInfo = _chkBet(btnID, UIMgr.BetBtnMgr.m_aryBetValue[btnID]);
        int iBetAdd = chkBetInfo.betAdd;
        int thisBetValue = chkBetInfo.thisBetValue;
        int currTotalBet = this._getTotalBet(UIMgr.BetBtnMgr.m_aryBetValue) + iBetAdd;

        if (iBetAdd == 0 || this._isOverMaxTotalBet(currTotalBet) || !this._isMoneyEnough(currTotalBet))
        {
            m_bBetLock = false;
            return;
        }
        //設定最後下注小於4次以內的話就可以重新定義一個值,如果沒有增加則不做任何動作
        UIMgr.BetBtnMgr.setUnDoHistory(new int[] { btnID });
        UIMgr.BetBtnMgr.callBetBtnShowChip(btnID, thisBetValue);
        UIMgr.TopBar.AddMoneyNow(-1 * iBetAdd);
        UIMgr.BetBarBtnMgr.totalBet = currTotalBet;
        if (this._isOverMinTotalBet(false))
        {
            UIMgr.BetBarBtnMgr.setStatus(RLSP_BetBarBtnMgr.Status.HADBET);
        }
        else
        {
            UIMgr.BetBarBtnMgr.setStatus(RLSP_BetBarBtnMgr.Status.HADBET_CANT_CONFIRM);
        }
        UIMgr.TopBar.SetHomeBtnDisable(true);
        
        m_bBetLock = false;
    }

    public void onBetBtnUnPressed()
    {
        UIMgr.Result.onUnPressedBetBtn();
    }
    #endregion

    #region 按下Track
    /// <summary>
    /// Places one unit on each listed area as a single undoable step. Unlike onBetBtnPressed, it
    /// always sets HADBET without checking the minimum total.
    /// </summary>
    public void onTrackBtnPressed(int[] betBtnIndex)
    {
        if (m_bBetLock || UIMgr.InfoHnd.m_goInfo.activeInHierarchy)
            return;
        m_bBetLock = true;          // lock until all label UI finished

        if (!_chkMaxMinGate(true))
        {
            m_bBetLock = false;
            return;
        }

        int btnCount = betBtnIndex.Length;
        int iBetAdd_All = 0;
        chkBetInfo[] chkBetInfos = new chkBetInfo[btnCount];
        // Trial values are worked out on a copy, so the real array changes only through
        // callBetBtnShowChip after every check passes. A repeated ID stacks: the same area listed
        // twice from 0 with unit 10 gives 10 and then 20.
        int[] nowBetValue = (int[])UIMgr.BetBtnMgr.m_aryBetValue.Clone();

        for (int i = 0; i < btnCount; i++)
        {
            int btnIndex = betBtnIndex[i];
            chkBetInfos[i] = _chkBet(btnIndex, nowBetValue[btnIndex]);
            int iBetAdd = chkBetInfos[i].betAdd;
            int thisBetValue = chkBetInfos[i].thisBetValue;
            iBetAdd_All += iBetAdd;

            if (iBetAdd > 0)
            {
                nowBetValue[btnIndex] = thisBetValue;
            }
        }
        int totalBet = _getTotalBet(UIMgr.BetBtnMgr.m_aryBetValue) + iBetAdd_All;
        if (iBetAdd_All == 0 || this._isOverMaxTotalBet(totalBet) || !this._isMoneyEnough(totalBet))
        {
            m_bBetLock = false;
            return;
        }
        //設定最後下注小於4次以內的話就可以重新定義一個值,如果沒有增加則不做任何動作
        UIMgr.BetBtnMgr.setUnDoHistory(betBtnIndex);

        for (int i = 0; i < btnCount; i++)
        {
            int btnIndex = betBtnIndex[i];
            if (chkBetInfos[i].betAdd > 0)
            {
                UIMgr.BetBtnMgr.callBetBtnShowChip(btnIndex, chkBetInfos[i].thisBetValue);
            }
        }


        UIMgr.TopBar.AddMoneyNow(-1 * iBetAdd_All);
        UIMgr.BetBarBtnMgr.totalBet = totalBet;
        UIMgr.BetBarBtnMgr.setStatus(RLSP_BetBarBtnMgr.Status.HADBET);
        UIMgr.TopBar.SetHomeBtnDisable(true);
        m_bBetLock = false;
    }
    #endregion

    #region 按下Double

    /// <summary>
    /// Doubles every non-empty area: the increment equals the current value, raised to the area
    /// minimum and capped at the maximum. For example, current 60 with max 100 doubles to 120 and
    /// is capped, giving add 40 and value 100. Areas at 0 or exactly at max are skipped. Undo is
    /// saved as a whole-table snapshot, not a list of IDs.
    /// </summary>
    public void onDouble()
    {
        if (m_bBetLock || UIMgr.InfoHnd.m_goInfo.activeInHierarchy)
            return;
        m_bBetLock = true;          // lock until all label UI finished

        if (!_chkMaxMinGate(true))
        {
            m_bBetLock = false;
            return;
        }

        int i = 0;
        int iLength = UIMgr.BetBtnMgr.m_aryBetBtn.Length;       
        int iBetAdd_All = 0;
        chkBetInfo[] chkBetInfos = new chkBetInfo[iLength];
       

        for (i = 0; i < iLength; i++)
        {
            // The loop index serves as the area ID here, so array position must match bet-area ID
            // for the limits to line up.
            int typeIndex = _getVecTypeIndex(i);
            int max = RLSP_GameData.Instance.m_ThemeSetting.m_vecMaxBet[typeIndex];
            int min = RLSP_GameData.Instance.m_ThemeSetting.m_vecMinBet[typeIndex];
            int curBetValue = UIMgr.BetBtnMgr.m_aryBetValue[i];

            int doubleValue = curBetValue * 2;
            int iBetAdd = curBetValue;
            chkBetInfo r;
            r.betAdd = 0;
            r.thisBetValue = 0;
            if (curBetValue == max || curBetValue == 0)
            {
                chkBetInfos[i] = r;
                continue;
            }
            if (min > 0 && doubleValue < min)
            {
                iBetAdd = min;
                doubleValue = min;
            }
            if (max > 0 && doubleValue >= max)
            {
                iBetAdd -= (doubleValue - max);
                doubleValue = max;
            }
            r.betAdd = iBetAdd;
            r.thisBetValue = doubleValue;
            chkBetInfos[i] = r;
            iBetAdd_All += iBetAdd;
        }
        int totalBet = _getTotalBet(UIMgr.BetBtnMgr.m_aryBetValue) + iBetAdd_All;
        if (iBetAdd_All == 0 || this._isOverMaxTotalBet(totalBet) || !this._isMoneyEnough(totalBet) )
        {
            m_bBetLock = false;
            return;
        }

        //設定最後下注小於4次以內的話就可以重新定義一個值,如果沒有增加則不做任何動作
        UIMgr.BetBtnMgr.setUnDoHistoryNow();

        for (i = 0; i < iLength; i++)
        {
            if (chkBetInfos[i].betAdd > 0)
            {
                UIMgr.BetBtnMgr.callBetBtnShowChip(i, chkBetInfos[i].thisBetValue);
            }
        }

        UIMgr.TopBar.AddMoneyNow(-1 * iBetAdd_All);
        UIMgr.BetBarBtnMgr.totalBet = totalBet;
        if (this._isOverMinTotalBet(false))
        {
            UIMgr.BetBarBtnMgr.setStatus(RLSP_BetBarBtnMgr.Status.HADBET);
        }
        else
        {
            UIMgr.BetBarBtnMgr.setStatus(RLSP_BetBarBtnMgr.Status.HADBET_CANT_CONFIRM);
        }
        SndMgr.Play(SndMgr.SE_BET_DOUBLE);
        m_bBetLock = false;
    }
    #endregion

    #region 按下ReBet

    /// <summary>
    /// Re-places the stored previous-round bets on every area, including zero values. It checks
    /// affordability and the max total with messages, but not per-area limits or the minimum total.
    /// The displayed money drops by the rebet total, and the bar stays UNABLE while the chips are
    /// drawn.
    /// </summary>
    public void onRebet()
    {
        if (m_bBetLock || UIMgr.InfoHnd.m_goInfo.activeInHierarchy)
            return;
        m_bBetLock = true;          // lock until all label UI finished

        if (!_chkMaxMinGate(true))
        {
            m_bBetLock = false;
            return;
        }
        int[] reBetValue = UIMgr.BetBtnMgr.m_aryReBetValue;
        int totalBet = _getTotalBet(reBetValue);
        if (!_isMoneyEnough(totalBet) || _isOverMaxTotalBet(totalBet) )
        {
            m_bBetLock = false;
            return;
        }
        UIMgr.BetBarBtnMgr.setStatus(RLSP_BetBarBtnMgr.Status.UNABLE);

        UIMgr.TopBar.AddMoneyNow(-1 * totalBet);
        UIMgr.BetBtnMgr.setUnDoHistoryNow();
        int i = 0;
        int iLength = UIMgr.BetBtnMgr.m_aryBetBtn.Length;
        for (i = 0; i < iLength; i++)
        {
            UIMgr.BetBtnMgr.callBetBtnShowChip(i, reBetValue[i]);
        }

        UIMgr.BetBarBtnMgr.totalBet = totalBet;
        UIMgr.BetBarBtnMgr.setStatus(RLSP_BetBarBtnMgr.Status.HADBET);
        UIMgr.TopBar.SetHomeBtnDisable(true);

        m_bBetLock = false;
    }
    #endregion

    #region 按下Clear
    /// <summary>
    /// Snapshots the table for undo, refunds the whole table total to the displayed money, then
    /// _clearBet resets the bets and releases the lock taken above.
    /// </summary>
    public void onClear()
    {
        if (m_bBetLock || UIMgr.InfoHnd.m_goInfo.activeInHierarchy)
            return;
        m_bBetLock = true;          // lock until all label UI finished

        UIMgr.BetBarBtnMgr.setStatus(RLSP_BetBarBtnMgr.Status.UNABLE);
        SndMgr.Play(SndMgr.SE_BET_CLEAR, false, -1f, 1, 0.3f);
        UIMgr.BetBtnMgr.setUnDoHistoryNow();
        UIMgr.TopBar.AddMoneyNow(_getTotalBet(UIMgr.BetBtnMgr.m_aryBetValue));
        _clearBet();
    }
    #endregion

    #region 按下Undo
    /// <summary>
    /// A return of 0 from callUnDoHistory, or an undo that leaves nothing on the table, clears
    /// everything. The displayed money gets back the difference: going from 150 to 100 returns 50,
    /// and a full clear returns all 150, because afterUndoBet stays 0.
    /// </summary>
    public void onUndo()
    {
        if (m_bBetLock || UIMgr.InfoHnd.m_goInfo.activeInHierarchy)
            return;
        m_bBetLock = true;          // lock until all label UI finished

        int totalBet = _getTotalBet(UIMgr.BetBtnMgr.m_aryBetValue);
        int afterUndoBet = 0;
        if (UIMgr.BetBtnMgr.callUnDoHistory() == 0)
        {
            _clearBet();
        }
        else
        {
            afterUndoBet = _getTotalBet(UIMgr.BetBtnMgr.m_aryBetValue);
            if (afterUndoBet > 0)
            {
                if (this._isOverMinTotalBet(false))
                {
                    UIMgr.BetBarBtnMgr.setStatus(RLSP_BetBarBtnMgr.Status.HADBET);
                }
                else
                {
                    UIMgr.BetBarBtnMgr.setStatus(RLSP_BetBarBtnMgr.Status.HADBET_CANT_CONFIRM);
                }
            }
            else
            {
                _clearBet();
            }
        }
        UIMgr.BetBarBtnMgr.totalBet = afterUndoBet;
        UIMgr.TopBar.AddMoneyNow(totalBet - afterUndoBet);

        SndMgr.Play(SndMgr.SE_BET_UNDO);
        m_bBetLock = false;
    }
    #endregion

    #region 按下Confirm
    /// <summary>
    /// Leaves m_bBetLock set, so no bet handler runs again until the next _init. _waitBet picks up
    /// the flag on the next frame.
    /// </summary>
    public void onConfirm()
    {
        if (m_bBetLock || UIMgr.InfoHnd.m_goInfo.activeInHierarchy)
            return;
        m_bBetLock = true;          // lock until all label UI finished
        m_bBetConfirm = true;
    }
    #endregion

    #region 按下Track
    /// <summary>
    /// Toggles the track overlay based on the sprite the track button currently shows, and always
    /// hides history. It checks only the info panel, not m_bBetLock.
    /// </summary>
    public void onTrack()
    {
        if (UIMgr.InfoHnd.m_goInfo.activeInHierarchy)
            return;
        string imgStr = UIMgr.BetBarBtnMgr.m_btnTrack.normalSprite;
        if (imgStr == "topBar_track_no") //Untrack change to track
        {
            UIMgr.BetBtnMgr.showTrack();
        }
        else
        {
            UIMgr.BetBtnMgr.hideTrack();
        }
        UIMgr.HistoryMgr.hide();
        SndMgr.Play(SndMgr.SE_BTN);
    }
    #endregion

    #region 按下History
    /// <summary>
    /// Shows or hides history based on the history button's current sprite, and always hides the
    /// track overlay so the two never overlap.
    /// </summary>
    public void onHistory()
    {
        if (UIMgr.InfoHnd.m_goInfo.activeInHierarchy)
            return;
        string imgStr = UIMgr.BetBarBtnMgr.m_btnHistory.normalSprite;
        if (imgStr == "topBar_history_no")            //history按下後使track消失
        {
            UIMgr.HistoryMgr.show();
        }
        else
        {
            UIMgr.HistoryMgr.hide();
        }
        UIMgr.BetBtnMgr.hideTrack();
        SndMgr.Play(SndMgr.SE_BTN);
    }
    #endregion
}
