/*
 * Runs the free-game bonus round as a per-frame state machine. Update dispatches on m_stu, and
 * each handler either polls a flag or controller status until it can advance, or parks the machine
 * in WAIT while a coroutine plays timed animation and then sets the next state itself. Button,
 * win-display and network callbacks only set boolean flags that the polling states read, and
 * initFlag clears them before each round and each spin. The round plays an intro (scatters,
 * turn-in, gold bats, start click), then repeats spin, request, reel stop, settle and win display
 * until the next status reads main game. It then shows the total win, waits for take, and restores
 * the base-game look. Round data is read from and written to the static FaFaFa_GameData.
 */
using UnityEngine;
using System.Collections;

//  *---How the Game Works---*
//
//  I.
//  SLOT SPIN TO GET GOLDEN SCATTER--------->BG.Switch, Hint for FreeGame--------->Start Click, INIT
//
//  II.
//  INIT--------->SPIN_CLICK-+----------------------------------------------+
//   ^                       |                                              |
//   |                       2                                              1
//   |                       |                                              |
//   +--FreeSpin---->SPIN_ACK----------->GoldBatSpread---->WaitStop---->Settle---->SHOW_FEATURE
//   |                       |                                              |            |
//   |                       |                      +-----------------------+            |
//   |                       v                      v                                    v
//   |             SHOW_LINE_RESULT--------->SHOW_ALL_SAME_WIN------->ADD_FREE_GAME---->WAIT_LOOP
//   |                                                                       |            |
//   +-----------------------------------------------------------------------+            |
//   |                                                                                    |
//   4                                                                                    3
//   |                                                                                    |
//   +-------------------EXIT_FREE_GAME<---------------SHOW_YOU_WIN<----------------------+
//
//
//  III.
//  EXIT_FREE_GAME--------->WaitFreeGameStart--------->GlobalResource->BG.Switch
//

public class FaFaFa_FreeGame : MonoBehaviour
{
    /// <summary>
    /// States of the round. WAIT and NONE have no case in Update, so nothing runs in them until a
    /// coroutine or callback sets another state.
    /// </summary>
    private enum State
    {
        /// <summary>
        /// NONE is -1, so WAIT is 0 and the later members count up from there. NONE is only the
        /// starting value of both state fields before Start runs.
        /// </summary>
        NONE = -1,
        WAIT,
        WAIT_FREE_GAME_START,
        WAIT_FA_TO_SCATTER,
        SHOW_SCATTER,
        SHOW_TURNIN,
        SHOW_GOLDBAT,
        WAIT_START_CLICK,
        INIT,
        SPIN_CLICK,
        SPIN_ACK,
        GOLDBAT_SPREAD,
        WAIT_STOP,
        SEND_SETTLE,
        WAIT_SETTLE_ACK,
        SHOW_FEATURE,
        SHOW_LINE_RESULT,
        SHOW_ALL_SAME_WIN,
        ADD_FREE_GAME,
        WAIT_LOOP_CB,
        SHOW_YOU_WIN,
        WAIT_MONEY_ROLLING,
        WAIT_TAKE_CLICK,
    }

    public GameObject FGTurnInObj;
    public GameObject FGTurnInEffect;
    public iG_UISpriteAnimation FGTurnInAni;

    public GameObject FGCounterObj;
    public GameObject FGCounterBonusAddObj;
    public UILabel FGCountNowLabel;
    public UILabel FGCountAllLabel;
    public iG_UISpriteAnimation FGCounterTitleAni;

    public iG_UISpriteAnimation[] FGGoldBatAni;

    /// <summary>
    /// OrginTexture and NewTexture are paired by index. switchTexture swaps each pair, so
    /// NewTexture needs at least as many entries as OrginTexture, and it always holds whichever set
    /// is not on screen.
    /// </summary>
    public UITexture[] OrginTexture;
    public Texture[] NewTexture;

    private FaFaFa_GlobalResource GlobalResource;

    /// <summary>
    /// m_preStu records the state being left each time a handler advances; m_stu is the one Update
    /// dispatches on.
    /// </summary>
    private State m_preStu = State.NONE;
    private State m_stu = State.NONE;

    /// <summary>
    /// Running total of the round's win. It starts from mTotalGameWin at entry, grows with each
    /// line win in onPerLineShow and each all-same win, and is divided by the bet in ShowYouWin.
    /// </summary>
    private int m_iWinMoney = 0;

    /// <summary>
    /// Each flag is set by a callback and polled by one state. initFlag clears all six, so a flag
    /// left over from an earlier round or spin cannot skip a wait.
    /// </summary>
    private bool m_bStartClicked = false;
    private bool m_bTakeClicked = false;

    private bool m_bShowYouWinOK = false;
    private bool m_bMoneyRollingOK = false;

    private bool m_bFreeSpinAck = false;
    private bool m_bFreeSettleAck = false;

    /// <summary>
    /// True while the swapped textures are on screen. onReconnectNotify reads it to swap back
    /// exactly once.
    /// </summary>
    private bool m_bNewTexture = false;

    void Awake()
    {

    }

    /// <summary>
    /// These callbacks are subscribed once and never removed.
    /// </summary>
    void Start()
    {
        // GlobalResource must be set before any state handler uses it, which is why the machine
        // leaves NONE only at the end of Start.
        GlobalResource = FaFaFa_GlobalResource.Instance;
        GlobalResource.BtnCtrl.SlotBar.SetStartBtnClickedCB(new StartBtnClickedCB(onStartBtnClick));
        GlobalResource.BtnCtrl.SlotBar.SetTakeBtnClickedCB(new TakeBtnClickedCB(onTakeBtnClick));

        GlobalResource.WinCtrl.cbWinNumberRollingOK += new FinishRollingCB(onWinMoneyAniOK);
        GlobalResource.WinCtrl.cbYouWinShow += new FaFaFa_GameWinController.cbFunc(onShowYouWinOK);

        GlobalResource.LineCtrl.cbWinLineShowFin += new FaFaFa_GameLineController.cbFunc(onPerLineShow);

        m_stu = State.WAIT_FREE_GAME_START;
    }

    /// <summary>
    /// Runs one state handler per frame. Handlers that hand off to a coroutine switch to WAIT
    /// first, so the same handler does not start it again on the next frame.
    /// </summary>
    void Update()
    {
        switch (m_stu)
        {
            case State.WAIT_FREE_GAME_START: WaitFreeGameStart(); break; 

            case State.WAIT_FA_TO_SCATTER: WaitFaToScatter(); break;
            case State.SHOW_SCATTER: ShowScatter(); break;
            case State.SHOW_TURNIN: ShowTurnIn(); break;
            case State.SHOW_GOLDBAT: ShowGoldBat(); break;
            case State.WAIT_START_CLICK: WaitStartClick(); break; 

            case State.INIT: GameInit(); break;
            case State.SPIN_CLICK: SpinClick(); break;
            case State.SPIN_ACK: SpinAck(); break;
            case State.GOLDBAT_SPREAD: GoldBatSpread(); break;
            case State.WAIT_STOP: WaitStop(); break;
            case State.SEND_SETTLE: SendSettle(); break;
            case State.WAIT_SETTLE_ACK: WaitSettleAck(); break;
            case State.SHOW_FEATURE: ShowFeature(); break;
            case State.SHOW_LINE_RESULT: ShowLineResult(); break;
            case State.SHOW_ALL_SAME_WIN: ShowAllSameWin(); break;
            case State.ADD_FREE_GAME: AddFreeGame(); break;
            case State.WAIT_LOOP_CB: WaitLoopCb(); break;
            case State.SHOW_YOU_WIN: ShowYouWin(); break;
            case State.WAIT_MONEY_ROLLING: WaitMoneyRolling(); break;
            case State.WAIT_TAKE_CLICK: WaitTakeClick(); break;
        }
    }

    void OnEnable()
    {
        // These network and client subscriptions follow the enabled state. Removing them with a
        // new delegate instance in OnDisable works because delegates compare equal by target and
        // method.
        FaFaFa_Join_Recv.Instance.dgFreeSpinAck += new FaFaFa_Join_Recv.delegateDef(onRecvFreeSpinAck);
        FaFaFa_Join_Recv.Instance.dgFreeSettleAck += new FaFaFa_Join_Recv.delegateDef(onRecvFreeSettleAck);
        FaFaFa.FaFaFaClient.Instance.dgOnReconnectNotify += new FaFaFa.FaFaFaClient.delegateDef(onReconnectNotify);
		FaFaFa.FaFaFaClient.Instance.m_dgExitThemeCB += new FaFaFa.FaFaFaClient.dgExitThemeCB(OnExitThemeCB);
    }

    void OnDisable()
    {
        FaFaFa_Join_Recv.Instance.dgFreeSpinAck -= new FaFaFa_Join_Recv.delegateDef(onRecvFreeSpinAck);
        FaFaFa_Join_Recv.Instance.dgFreeSettleAck -= new FaFaFa_Join_Recv.delegateDef(onRecvFreeSettleAck);
        FaFaFa.FaFaFaClient.Instance.dgOnReconnectNotify -= new FaFaFa.FaFaFaClient.delegateDef(onReconnectNotify);
		FaFaFa.FaFaFaClient.Instance.m_dgExitThemeCB -= new FaFaFa.FaFaFaClient.dgExitThemeCB(OnExitThemeCB);
    }

    // I.
    void WaitFreeGameStart()
    {
        // Entry needs both the free-game flag and a next status of FREE_GAME; until then the
        // machine keeps polling here every frame.
        if (FaFaFa_GameData.m_bFreeGameStart && FaFaFa_GameData.mStatusNext == FaFaFa_GlobalResource.CallbackStatus.FREE_GAME)
        {
            // WAIT parks the machine while flags, effects and reels are reset. One of the three
            // branches below then picks the intro path.
            m_preStu = m_stu;
            m_stu = State.WAIT;

            initFlag();
            initShow();

            // Puts the saved main reel face on the reels directly, without a spin, so they show
            // the result that triggered the round.
            GlobalResource.ReelCtrl.SetReelFaceDirectly(FaFaFa_GameData.mMainReelFace);

            m_iWinMoney = FaFaFa_GameData.mTotalGameWin;
            GlobalResource.BtnCtrl.SlotBar.SetWinMoneyNow(m_iWinMoney);
            // The top bar is set at once to the client's current money, so the round's additions
            // start from the server value.
            updateUserMoney(FaFaFa.FaFaFaClient.Instance.m_userClient.money, true);

            // There are three intro paths: gold symbols first turn back into scatters and then the
            // scatters play, or the scatters play directly, or, with neither, the turn-in starts
            // at once.
            if (FaFaFa_GameData.mGoldFaToSCIndex.Count > 0)
            {
                for (int i = 0; i < FaFaFa_GameData.mGoldFaToSCIndex.Count; i++)
                {
                    // Every cell is masked and the listed cells are then unmasked, so only the
                    // animating symbols stay bright.
                    GlobalResource.ReelCtrl.SetMaskAll(true);
                    GlobalResource.ReelCtrl.SetMaskOnIndex(FaFaFa_GameData.mGoldFaToSCIndex, false);
                    GlobalResource.ReelCtrl.StartGoldFaBackToScatter(FaFaFa_GameData.mGoldFaToSCIndex[i]);
                }
                m_stu = State.WAIT_FA_TO_SCATTER;
                GlobalResource.SndMgr.PlaySE(GlobalResource.SndMgr.Reel_GoldFaToSC, 0.85f);
                msgTrace("█ FreeGameStart OK ->FaToScatter.");
            }
            else if (FaFaFa_GameData.mScatterIndex.Count > 0)
            {
                GlobalResource.ReelCtrl.SetMaskAll(true);
                GlobalResource.ReelCtrl.SetMaskOnIndex(FaFaFa_GameData.mScatterIndex, false);
                for (int i = 0; i < FaFaFa_GameData.mScatterIndex.Count; i++)
                {
                    GlobalResource.ReelCtrl.StartScatterPlay(FaFaFa_GameData.mScatterIndex[i]);
                }
                m_stu = State.SHOW_SCATTER;
                GlobalResource.SndMgr.PlaySE(GlobalResource.SndMgr.Reel_ScatterPrize, 0.9f);

                msgTrace("█ FreeGameStart OK ->ScatterPlay.");
            }
            else
            {
                m_stu = State.SHOW_TURNIN;
                msgTrace("█ FreeGameStart OK ->TurnIn.");
            }
        }
    }

    /// <summary>
    /// When the gold-to-scatter animation reports done, the scatters play on mScatterIndex with the
    /// same masking as the direct path in WaitFreeGameStart.
    /// </summary>
    void WaitFaToScatter()
    {
        if(GlobalResource.ReelCtrl.GoldFaBackToSCFin)
        {
            GlobalResource.ReelCtrl.SetMaskAll(true);
            GlobalResource.ReelCtrl.SetMaskOnIndex(FaFaFa_GameData.mScatterIndex, false);
            for (int i = 0; i < FaFaFa_GameData.mScatterIndex.Count; i++)
            {
                GlobalResource.ReelCtrl.StartScatterPlay(FaFaFa_GameData.mScatterIndex[i]);
            }
            m_preStu = m_stu;
            m_stu = State.SHOW_SCATTER;
            GlobalResource.SndMgr.PlaySE(GlobalResource.SndMgr.Reel_ScatterPrize, 0.9f);
            msgTrace("█ FaToScatter OK ->ScatterPlay.");
        }
    }

    void ShowScatter()
    {
        // Polled every frame until the reel controller reports that the scatter animation has
        // ended.
        if(GlobalResource.ReelCtrl.ScatterPlayFin)
        {
            m_preStu = m_stu;
            m_stu = State.SHOW_TURNIN;
            msgTrace("█ ShowScatter OK.");
        }
    }

    /// <summary>
    /// Hands off to ieShowTurnIn, which sets SHOW_GOLDBAT when its sequence ends.
    /// </summary>
    void ShowTurnIn()
    {
        m_preStu = m_stu;
        m_stu = State.WAIT;
        StartCoroutine(ieShowTurnIn());
    }

    /// <summary>
    /// Starts two coroutines. ieShowGoldBat advances the state after 1.5 s. ieFreeGameTitleAniLoop
    /// keeps running through the whole round until FGCounterObj is hidden.
    /// </summary>
    void ShowGoldBat()
    {
        m_preStu = m_stu;
        m_stu = State.WAIT;
        StartCoroutine(ieShowGoldBat());

        StartCoroutine(ieFreeGameTitleAniLoop());
    }

    void WaitStartClick()
    {
        if(m_bStartClicked)
        {
            m_preStu = m_stu;
            m_stu = State.INIT;
            // Switches the button bar to WAIT_FREE_END for the spins that follow.
            GlobalResource.BtnCtrl.SetBtnState(FaFaFa_BtnController.BtnState.WAIT_FREE_END, false);
            msgTrace("█ StartClick OK.");
        }
    }

    // II.
    void GameInit()
    {
        // Runs at the start of every spin cycle. Clearing the flags here stops an ack from the
        // previous spin from satisfying SpinAck or WaitSettleAck. SPIN_CLICK is set in the same
        // call, so SpinClick runs on the next frame.
        m_preStu = m_stu;
        m_stu = State.WAIT;

        initFlag();
        msgTrace("█ GameInit OK.");

        m_stu = State.SPIN_CLICK;
    }

    void SpinClick()
    {
        m_preStu = m_stu;
        m_stu = State.WAIT;

        // Clears the sounds, prize loops, win popup and line effects left from the previous spin.
        initShow();

        // The next status from the last settle decides whether another spin runs. Once it reads
        // MAIN_GAME, no request is sent and the loop ends with the total-win display.
        if (FaFaFa_GameData.mStatusNext == FaFaFa_GlobalResource.CallbackStatus.MAIN_GAME)
        {
            m_stu = State.SHOW_YOU_WIN;
            msgTrace("█ NextStatus: MainGame -> ShowYouWin.");
        }
        else
        {
            // The reels start spinning as soon as the request is sent, so the spin animation
            // covers the wait for the ack.
            FaFaFa_Join_Send.Instance.Send_FreeSpinReq();
            GlobalResource.ReelCtrl.StartMainSpin();
            GlobalResource.SndMgr.PlaySE(GlobalResource.SndMgr.MG_Spin, 1f);
            m_stu = State.SPIN_ACK;
            msgTrace("█ SpinStart OK.");
        }
    }

    void SpinAck()
    {
        if (m_bFreeSpinAck)
        {
            m_preStu = m_stu;
            m_stu = State.WAIT;

            // The played count is advanced by parsing the label text, so the label must hold an
            // integer. updateFreeGameCounter rewrites it from game data when extra games are
            // added.
            FGCountNowLabel.text = (int.Parse(FGCountNowLabel.text) + 1).ToString();

            //Change scatter index after GS update.
            FaFaFa_GameData.UpdateLineToPrizeIndex();
            FaFaFa_GameData.UpdateScatterIndex();

            // iePlayGoldBatSpread sets GOLDBAT_SPREAD itself: after 0.1 s, or after 1.6 s when any
            // column fires a bat.
            StartCoroutine(iePlayGoldBatSpread());

            msgTrace("█ SpinAck OK.");
        }
    }

    void GoldBatSpread()
    {
        // Stop times start at 0.35 s and grow by 0.15 s per cell. With no bat columns, column 0
        // stops at 0.35, 0.50 and 0.65, its stop sound plays at 0.53, and column 1 starts at 0.80.
        float time = 0.35f;

        for(int i = 0; i < FaFaFa_GameData.mMainReelFace.Count; i += 3)
        {
            // A column whose first two cells are gold was already stopped by iePlayGoldBatSpread,
            // so it is skipped and takes no stop time.
            if(FaFaFa_GameData.mMainReelFace[i] == FaFaFa_Protocol.GAME_SYMBOL_FAGOLD && FaFaFa_GameData.mMainReelFace[i+1] == FaFaFa_Protocol.GAME_SYMBOL_FAGOLD)
            {
                continue;
            }

            // With a step of 3, cells i, i+1 and i+2 form one column, so the face count must be a
            // multiple of 3 for the reads at i+1 and i+2 to stay in range.
            GlobalResource.ReelCtrl.StopMainSpinOnIndex(i, FaFaFa_GameData.mMainReelFace[i], time, true);
            time += 0.15f;
            GlobalResource.ReelCtrl.StopMainSpinOnIndex(i + 1, FaFaFa_GameData.mMainReelFace[i + 1], time, true);
            time += 0.15f;
            GlobalResource.ReelCtrl.StopMainSpinOnIndex(i + 2, FaFaFa_GameData.mMainReelFace[i + 2], time, true);
            GlobalResource.SndMgr.PlaySEAfterDelay(GlobalResource.SndMgr.Reel_Stop, time - 0.12f, 0.63f);
            time += 0.15f;
        }

        // Every stop has only been scheduled at this point; WaitStop waits until the reels report
        // that they have all finished.
        m_stu = State.WAIT_STOP;
        msgTrace("█ GoldBatSpread OK.");
    }

    void WaitStop()
    {
        if (GlobalResource.ReelCtrl.ReelListSpinFin)
        {
            m_preStu = m_stu;
            m_stu = State.WAIT;

            // Puts the final face on every cell, including columns that stopped early, before the
            // settle request goes out 0.5 s later.
            GlobalResource.ReelCtrl.StopMainSpinNow(FaFaFa_GameData.mMainReelFace);
            StartCoroutine(ieDelayToNextState(State.SEND_SETTLE, 0.5f));
            msgTrace("█ WaitStop OK.");
        }
    }

    void SendSettle()
    {
        // Sent exactly once, because the state moves on to WAIT_SETTLE_ACK in the same call.
        FaFaFa_Join_Send.Instance.Send_FreeSettleReq();
        m_preStu = m_stu;
        m_stu = State.WAIT_SETTLE_ACK;
        msgTrace("█ SendSettle OK.");
    }

    void WaitSettleAck()
    {
        if (m_bFreeSettleAck)
        {
            m_preStu = m_stu;
            m_stu = State.WAIT;

            // Outcomes are checked in priority order: gold spread, line win, all-same win, extra
            // free games, otherwise the loop. Later outcomes are reached afterward through
            // ShowFeature, iePlayEachLine or iePlayAllSameWin.
            if (FaFaFa_GameData.IsContainGoldFaSpreading_FG())
            {
                m_stu = State.SHOW_FEATURE;
                msgTrace("█ SettleAck OK -> Feature");
                GlobalResource.SndMgr.PlaySE(GlobalResource.SndMgr.Reel_GoldFaSpread, 0.8f);
                // Scans the five columns of a 15-cell face. Spread starts on column i/3 when its
                // top cell is gold and the second is not; for example, i = 6 starts column 2.
                for (int i = 0; i < 15; i += 3)
                {
                    if (FaFaFa_GameData.mMainReelFace[i] == FaFaFa_Protocol.GAME_SYMBOL_FAGOLD && FaFaFa_GameData.mMainReelFace[i + 1] != FaFaFa_Protocol.GAME_SYMBOL_FAGOLD)
                    {
                        GlobalResource.ReelCtrl.StartGoldFaSpread(i / 3);
                    }
                }
            }
            else if (FaFaFa_GameData.mTotalLineWin > 0)
            {
                m_stu = State.SHOW_LINE_RESULT;
                msgTrace("█ SettleAck OK -> LineResult");
            }
            else if (FaFaFa_GameData.mTotalAllSameWin > 0)
            {
                m_stu = State.SHOW_ALL_SAME_WIN;
                msgTrace("█ SettleAck OK -> AllSameWin");
            }
            else if (FaFaFa_GameData.mMainHitFGTimes > 0)
            {
                m_stu = State.ADD_FREE_GAME;
                msgTrace("█ SettleAck OK -> AddFreeGame");
            }
            else
            {
                m_stu = State.WAIT_LOOP_CB;
                msgTrace("█ SettleAck OK -> LoopCB");
            }
        }
    }

    void ShowFeature()
    {
        // Polled until the reel controller reports that the spread animation has ended.
        if (GlobalResource.ReelCtrl.GoldFaSpreadFin)
        {
            m_preStu = m_stu;
            m_stu = State.WAIT;

            // Uses the same priority as WaitSettleAck, but each next state is reached after a
            // short delay. With no win at all the loop continues at once.
            if (FaFaFa_GameData.mTotalLineWin > 0)
            {
                StartCoroutine(ieDelayToNextState(State.SHOW_LINE_RESULT, 0.5f));
                msgTrace("█ ShowFeature OK -> LineResult");
            }
            else if (FaFaFa_GameData.mTotalAllSameWin > 0)
            {
                StartCoroutine(ieDelayToNextState(State.SHOW_ALL_SAME_WIN, 0.25f));
                msgTrace("█ ShowFeature OK -> AllSameWin");
            }
            else if (FaFaFa_GameData.mMainHitFGTimes > 0)
            {
                StartCoroutine(ieDelayToNextState(State.ADD_FREE_GAME, 0.5f));
                msgTrace("█ ShowFeature OK -> AddFreeGame");
            }
            else
                m_stu = State.WAIT_LOOP_CB;
        }
    }

    void ShowLineResult()
    {
        m_preStu = m_stu;
        m_stu = State.WAIT;

        // Each winning line gets 0.45 s, and the coroutine sets the next state itself.
        StartCoroutine(iePlayEachLine(0.45f));
    }

    void ShowAllSameWin()
    {
        m_preStu = m_stu;
        m_stu = State.WAIT;

        // All prize cells loop for 2.8 s with their borders lit, while iePlayAllSameWin times the
        // popup and the win count.
        GlobalResource.ReelCtrl.StartAllPrizeLoopOnIndex(FaFaFa_GameData.mPrizeSymbolIndex, 2.8f);
        GlobalResource.LineCtrl.SetAllBoarderLoopAniActive(FaFaFa_GameData.mPrizeSymbolIndex, true);
        StartCoroutine(iePlayAllSameWin());
    }

    void AddFreeGame()
    {
        m_preStu = m_stu;
        m_stu = State.WAIT;

        // Only the scatter cells stay unmasked, which marks the symbols that awarded the extra
        // games.
        GlobalResource.ReelCtrl.SetMaskAll(true);
        GlobalResource.ReelCtrl.SetMaskOnIndex(FaFaFa_GameData.mScatterIndex, false);
        GlobalResource.SndMgr.PlaySE(GlobalResource.SndMgr.Reel_ScatterPrize, 0.9f);
        GlobalResource.SndMgr.PlaySEAfterDelay(GlobalResource.SndMgr.FG_FreeExtraAdd, 1f, 0.63f);
        for (int i = 0; i < FaFaFa_GameData.mScatterIndex.Count; i++)
        {
            GlobalResource.ReelCtrl.StartScatterPlay(FaFaFa_GameData.mScatterIndex[i]);
        }
        // The sprite name is built from the count, so 3 extra games gives "FGPlus3"; a sprite must
        // exist for each count the server can send.
        FGCounterBonusAddObj.GetComponent<UISprite>().spriteName = "FGPlus" + FaFaFa_GameData.mMainHitFGTimes.ToString();
        // The badge starts invisible at five times its size, and the alpha tween and the 0.6 s
        // scale tween bring it to full size.
        FGCounterBonusAddObj.GetComponent<UISprite>().alpha = 0f;
        FGCounterBonusAddObj.GetComponent<UISprite>().transform.localScale = Vector3.one * 5f;
        FGCounterBonusAddObj.GetComponent<TweenAlpha>().enabled = true;
        FGCounterBonusAddObj.GetComponent<TweenAlpha>().ResetToBeginning();
        FGCounterBonusAddObj.GetComponent<TweenAlpha>().PlayForward();
        TweenScale.Begin(FGCounterBonusAddObj, 0.6f, Vector3.one);
        StartCoroutine(ieDelayToNextState(State.WAIT_LOOP_CB, 2f));

        // Rewrites both counter labels from game data, so the total shown includes the games just
        // added.
        updateFreeGameCounter();
        msgTrace("█ ShowFreeGame OK.");
    }

    void WaitLoopCb()
    {
        // Each spin cycle ends here, with a 1.5 s pause before GameInit starts the next one.
        m_preStu = m_stu;
        m_stu = State.WAIT;

        // every free game circle end.
        StartCoroutine(ieDelayToNextState(State.INIT, 1.5f));
        msgTrace("█ WaitLoopCb OK -> GameInit.");
    }

    void ShowYouWin()
    {
        m_preStu = m_stu;
        m_stu = State.WAIT;

        // The win is passed as a multiple of the total bet, so 1500 won at a bet of 50 gives 30.
        // The cast makes this float division.
        float mutiNum = (float)m_iWinMoney / FaFaFa_GameData.mTotalBet;
        GlobalResource.WinCtrl.ShowYouWin(mutiNum);
        GlobalResource.WinCtrl.PlayWinNumRoll(m_iWinMoney, mutiNum, 0.5f);

        m_stu = State.WAIT_MONEY_ROLLING;
        msgTrace("█ ShowYouWin Start.");
    }

    void WaitMoneyRolling()
    {
        // The popup and the number roll must both report done, in either order, before take is
        // offered.
        if (m_bShowYouWinOK && m_bMoneyRollingOK)
        {
            GlobalResource.BtnCtrl.SetBtnState(FaFaFa_BtnController.BtnState.WAIT_FREE_TAKE, false);

            // The top bar is set directly to the client's money value, replacing the amounts added
            // step by step during the round.
            updateUserMoney(FaFaFa.FaFaFaClient.Instance.m_userClient.money, true);

            m_preStu = m_stu;
            m_stu = State.WAIT_TAKE_CLICK;
            msgTrace("█ ShowYouWin/Money OK.");
        }
    }

    void WaitTakeClick()
    {
        if(m_bTakeClicked)
        {
            m_preStu = m_stu;
            m_stu = State.WAIT;
            GlobalResource.BtnCtrl.SetBtnState(FaFaFa_BtnController.BtnState.WAIT_FREE_TAKE_FIN, false);

            // The take flag is consumed by moving to WAIT, and ieLeaveFreeGame then sets the next
            // state at its end.
            StartCoroutine(ieLeaveFreeGame());
        }
    }

    /// <summary>
    /// Parks the machine in WAIT for the given seconds and then sets the state. StopAllCoroutines
    /// in OnExitThemeCB or onReconnectNotify drops any pending change.
    /// </summary>
    IEnumerator ieDelayToNextState(State nextState, float second)
    {
        m_stu = State.WAIT;

        yield return new WaitForSeconds(second);

        m_stu = nextState;
    }

    /// <summary>
    /// Fades the bats and counter out under the turn-in effect, resets everything while the effect
    /// covers the screen, then fades the effect out, about 3.8 s in all.
    /// </summary>
    IEnumerator ieLeaveFreeGame()
    {
        GlobalResource.BtnCtrl.SlotBar.SetWinMoney(0);

        yield return new WaitForSeconds(1f);
        FGTurnInEffect.SetActive(true);
        FGTurnInEffect.GetComponent<UITexture>().color = Color.white;
        FGTurnInEffect.GetComponent<UITexture>().alpha = 0f;
        for(int i = 0; i < FGGoldBatAni.Length;i++)
        {
            TweenAlpha.Begin(FGGoldBatAni[i].gameObject, 1.5f, 0f);
        }
        TweenAlpha.Begin(FGTurnInEffect, 1.5f, 1f);
        FGCounterObj.SetActive(true);
        FGCounterObj.GetComponent<UILabel>().alpha = 1f;
        TweenAlpha.Begin(FGCounterObj, 1.5f, 0f);
        yield return new WaitForSeconds(1.8f);
        // The reset runs 2.8 s in, when FGTurnInEffect has finished fading fully in.
        initFlag();
        initShow();
        switchTexture();

        // Clears the run count and restores the main face from mCopyForMainFace, so the base game
        // shows its own result again.
        FaFaFa_GameData.mFGTimesAlreadyRun = 0;
        FaFaFa_GameData.mMainReelFace = FaFaFa_GameData.mCopyForMainFace;
        GlobalResource.ReelCtrl.SetReelFaceDirectly(FaFaFa_GameData.mMainReelFace);
		GlobalResource.BtnCtrl.SetBtnState(FaFaFa_BtnController.BtnState.DISABLE, false);

        for (int i = 0; i < FGGoldBatAni.Length; i++)
        {
            // Alpha is restored before the bat is hidden, so the next round's bats are not left
            // transparent from the fade above.
            FGGoldBatAni[i].gameObject.GetComponent<UISprite>().alpha = 1f;
            FGGoldBatAni[i].gameObject.SetActive(false);
        }
        // Hiding FGCounterObj also ends ieFreeGameTitleAniLoop at its next check.
        FGCounterObj.SetActive(false);

        TweenAlpha.Begin(FGTurnInEffect, 1f, 0f);
        yield return new WaitForSeconds(1f);

        GlobalResource.SndMgr.StopBGM();
        GlobalResource.SndMgr.PlayBGM(GlobalResource.SndMgr.BGM_Main);

        // The state is set before the flag is cleared, and WaitFreeGameStart then waits for the
        // flag to be set again.
        m_stu = State.WAIT_FREE_GAME_START;
        FaFaFa_GameData.m_bFreeGameStart = false;
    }

    IEnumerator ieShowTurnIn()
    {
        // All steps scale from 1.1 s. The effect fades in from 0.55 s, the banner from 1.1 s and
        // the animation from 1.65 s. The textures swap at 4.4 s, the fade to black ends at 5.5 s,
        // the effect is gone at 6.6 s, and SHOW_GOLDBAT is set at 7.1 s.
        float eachDurationTime = 1.1f;

        GlobalResource.SndMgr.StopBGM();
        GlobalResource.SndMgr.PlaySE(GlobalResource.SndMgr.FG_TurnIn, 0.85f);
        yield return new WaitForSeconds(eachDurationTime * 0.5f);
        FGTurnInEffect.SetActive(true);
        FGTurnInEffect.GetComponent<UITexture>().color = Color.white;
        FGTurnInEffect.GetComponent<UITexture>().alpha = 0f;
        TweenAlpha.Begin(FGTurnInEffect, eachDurationTime * 0.5f, 1f);

        yield return new WaitForSeconds(eachDurationTime * 0.5f);
        FGTurnInObj.SetActive(true);
        FGTurnInObj.GetComponent<UITexture>().color = Color.white;
        FGTurnInObj.GetComponent<UITexture>().alpha = 0f;
        TweenAlpha.Begin(FGTurnInObj, eachDurationTime * 0.5f, 1f);
        yield return new WaitForSeconds(eachDurationTime * 0.5f);
        FGTurnInAni.gameObject.SetActive(true);
        FGTurnInAni.gameObject.GetComponent<UISprite>().color = Color.white;
        FGTurnInAni.enabled = true;
        FGTurnInAni.ResetToBeginning(false);
        FGTurnInAni.Play(false, null);

        yield return new WaitForSeconds(eachDurationTime * 2.5f);
        // The texture swap and unmasking happen while the effect still covers the reels.
        switchTexture();
        GlobalResource.ReelCtrl.SetMaskAll(false);
        TweenColor.Begin(FGTurnInEffect, eachDurationTime, Color.black);
        TweenColor.Begin(FGTurnInObj, eachDurationTime, Color.black);
        TweenColor.Begin(FGTurnInAni.gameObject, eachDurationTime, Color.black);
        yield return new WaitForSeconds(eachDurationTime );
        FGTurnInObj.SetActive(false);
        FGTurnInAni.gameObject.SetActive(false);
        TweenAlpha.Begin(FGTurnInEffect, eachDurationTime, 0f);
        yield return new WaitForSeconds(eachDurationTime);
        FGTurnInEffect.SetActive(false);

        GlobalResource.SndMgr.PlayBGM(GlobalResource.SndMgr.BGM_Free);

        yield return new WaitForSeconds(0.5f);
        m_stu = State.SHOW_GOLDBAT;
        msgTrace("█ ShowTurnIn OK.");
    }

    IEnumerator ieShowGoldBat()
    {
        for (int i = 0; i < FGGoldBatAni.Length; i++)
        {
            FGGoldBatAni[i].gameObject.SetActive(true);
            FGGoldBatAni[i].enabled = true;
            // Each bat is reset to the appear sequence at 13 frames per second.
            // iePlayGoldBatSpread later reuses the same components for the fire sequence.
            FGGoldBatAni[i].m_iStartIndex = 0;
            FGGoldBatAni[i].m_iEndIndex = 0;
            FGGoldBatAni[i].namePrefix = "GoldBat_Appear_";
            FGGoldBatAni[i].framesPerSecond = 13;
            FGGoldBatAni[i].ResetToBeginning(false);
            FGGoldBatAni[i].Play(false, null);
        }
        GlobalResource.SndMgr.PlaySE(GlobalResource.SndMgr.FG_BatDrop, 0.8f);

        yield return new WaitForSeconds(1.5f);

        GlobalResource.BtnCtrl.SetBtnState(FaFaFa_BtnController.BtnState.WAIT_FREE_START, false);
        m_stu = State.WAIT_START_CLICK;
        msgTrace("█ ShowGoldBat OK.");
    }

    IEnumerator ieFreeGameTitleAniLoop()
    {
        // Counter
        FGCounterObj.SetActive(true);
        FGCounterObj.GetComponent<UILabel>().alpha = 0f;
        updateFreeGameCounter();
        TweenAlpha.Begin(FGCounterObj, 1f, 1f);

        // Replays the title animation every 5 s for as long as the counter stays active.
        while (FGCounterObj.activeSelf)
        {
            FGCounterTitleAni.enabled = true;
            FGCounterTitleAni.ResetToBeginning(false);
            FGCounterTitleAni.Play(false, null);
            yield return new WaitForSeconds(5f);
        }
    }

    IEnumerator iePlayGoldBatSpread()
    {
        bool isGoldBatSpread = false;

        for (int i = 0; i < 15; i += 3)
        {
            // A column whose first two cells are gold fires bat i/3, so FGGoldBatAni needs an
            // entry for each of the five columns. All three of its cells are forced to gold and
            // stop after 1 s.
            if (FaFaFa_GameData.mMainReelFace[i] == FaFaFa_Protocol.GAME_SYMBOL_FAGOLD && FaFaFa_GameData.mMainReelFace[i + 1] == FaFaFa_Protocol.GAME_SYMBOL_FAGOLD)
            {
                isGoldBatSpread = true;

                FGGoldBatAni[i / 3].enabled = true;
                FGGoldBatAni[i / 3].m_iStartIndex = 0;
                FGGoldBatAni[i / 3].m_iEndIndex = 0;
                FGGoldBatAni[i / 3].namePrefix = "GoldBat_Fire_";
                FGGoldBatAni[i / 3].framesPerSecond = 10;
                FGGoldBatAni[i / 3].ResetToBeginning(false);
                FGGoldBatAni[i / 3].Play(false, null);

                GlobalResource.ReelCtrl.StopMainSpinOnIndex(i, FaFaFa_Protocol.GAME_SYMBOL_FAGOLD, 1f, false);
                GlobalResource.ReelCtrl.StopMainSpinOnIndex(i + 1, FaFaFa_Protocol.GAME_SYMBOL_FAGOLD, 1f, false);
                GlobalResource.ReelCtrl.StopMainSpinOnIndex(i + 2, FaFaFa_Protocol.GAME_SYMBOL_FAGOLD, 1f, false);
            }
        }
        if (isGoldBatSpread)
        {
            GlobalResource.SndMgr.PlaySE(GlobalResource.SndMgr.FG_BatFire, 0.8f);
            yield return new WaitForSeconds(1.5f);
        }

        // This 0.1 s pause runs on every spin, so the earliest GOLDBAT_SPREAD comes 0.1 s after
        // the ack and the latest 1.6 s after it.
        yield return new WaitForSeconds(0.1f);

        m_stu = State.GOLDBAT_SPREAD;
    }

    IEnumerator iePlayEachLine(float eachLineSecond)
    {
        // Plays winning lines in index order. Each line's money is added when LineCtrl calls back
        // onPerLineShow, not here.
        for (int i = 0; i < FaFaFa_GameData.LINE_MAX; i++)
        {
            if (FaFaFa_GameData.mLineWins[i] > 0)
            {
                GlobalResource.ReelCtrl.SetMaskAll(true);
                GlobalResource.LineCtrl.ShowWinLine(i, FaFaFa_GameData.mLineWins[i], FaFaFa_GameData.mLineNums[i], eachLineSecond);
                for (int j = 0; j < FaFaFa_GameData.mLineNums[i]; j++)
                {
                    // GetReelIndexByLineInfo maps the j-th cell of line i to a reel index, and
                    // only the first mLineNums[i] cells are unmasked.
                    GlobalResource.ReelCtrl.SetMaskOnIndex(FaFaFa_GameData.GetReelIndexByLineInfo(i, j), false);
                }
                // The extra 0.01 s keeps each wait just past the line's display time, so two
                // winning lines take 0.92 s.
                yield return new WaitForSeconds(eachLineSecond + 0.01f);
            }
        }

        // After the single lines, every prize cell loops together with its border and light.
        GlobalResource.ReelCtrl.SetMaskAll(true);
        GlobalResource.ReelCtrl.StartAllPrizeLoopOnIndex(FaFaFa_GameData.mPrizeSymbolIndex, 2.8f);
        GlobalResource.ReelCtrl.SetMaskOnIndex(FaFaFa_GameData.mPrizeSymbolIndex, false);
        GlobalResource.LineCtrl.SetAllBoarderLoopAniActive(FaFaFa_GameData.mPrizeSymbolIndex, true);
        GlobalResource.LineCtrl.SetAllWinLightFlashActive(FaFaFa_GameData.mPrizeLightIndex, true);
        yield return new WaitForSeconds(0.5f);

        if (FaFaFa_GameData.mTotalAllSameWin > 0)
        {
            m_stu = State.SHOW_ALL_SAME_WIN;
            msgTrace("█ LineResult OK -> AllSameWin");
        }
        else if (FaFaFa_GameData.mMainHitFGTimes > 0)
        {
            // Extra games wait an extra 2 s here, while the all-same path continues at once.
            yield return new WaitForSeconds(2f);
            m_stu = State.ADD_FREE_GAME;
            msgTrace("█ LineResult OK -> ShowFreeGame");
        }
        else
        {
            m_stu = State.WAIT_LOOP_CB;
            msgTrace("█ LineResult OK -> Loop");
        }
    }

    IEnumerator iePlayAllSameWin()
    {
        // Timeline: popup at 2.2 s, number roll at 3.7 s, money added at 5.7 s, next state at 8.2
        // s.
        yield return new WaitForSeconds(2.2f);
        GlobalResource.WinCtrl.ShowAllSameWin(FaFaFa_GameData.GetAllSameWinSymbolID());

        yield return new WaitForSeconds(1.5f);
        GlobalResource.WinCtrl.PlayWinNumRoll(FaFaFa_GameData.mTotalAllSameWin, 100f, 0.5f);

        yield return new WaitForSeconds(2f);
        // All-same wins are added only here, and line wins only in onPerLineShow; together they
        // build m_iWinMoney.
        m_iWinMoney += FaFaFa_GameData.mTotalAllSameWin;
        GlobalResource.BtnCtrl.SlotBar.AddWinMoneyNow(FaFaFa_GameData.mTotalAllSameWin);
        GlobalResource.BtnCtrl.TopBar.AddMoneyNow(FaFaFa_GameData.mTotalAllSameWin);

        yield return new WaitForSeconds(2.5f);
        m_stu = (FaFaFa_GameData.mMainHitFGTimes > 0) ? State.ADD_FREE_GAME : State.WAIT_LOOP_CB;
        msgTrace("█ PlayAllSameWin OK.");
    }



    // Work Function.
    private void msgTrace(string msg)
    {
        DebugConsole.Log("[FreeGame] " + msg, Color.white);
    }

    private void updateUserMoney(int money, bool rightNow)
    {
        msgTrace("Private: UpdateUserMoney()");
        // rightNow chooses SetMoneyNow over SetMoney on the top bar.
        if (rightNow)
        {
            GlobalResource.BtnCtrl.TopBar.SetMoneyNow(money);
        }
        else
        {
            GlobalResource.BtnCtrl.TopBar.SetMoney(money);
        }
    }

    private void updateFreeGameCounter()
    {
        msgTrace("Private: UpdateCounter()");

        // Both labels come from game data, replacing the label-parsed increment that SpinAck
        // makes.
        FGCountNowLabel.text = FaFaFa_GameData.mFGTimesAlreadyRun.ToString();
        FGCountAllLabel.text = FaFaFa_GameData.mFGTimesTotal.ToString();
    }

    private void initFlag()
    {
        msgTrace("Private: InitFlag()");
        m_bFreeSpinAck = false;
        m_bFreeSettleAck = false;
        m_bStartClicked = false;
        m_bTakeClicked = false;
        m_bShowYouWinOK = false;
        m_bMoneyRollingOK = false;
    }

    private void initShow()
    {
        msgTrace("Private: InitShow()");
        // Called at round entry, before every spin, and when leaving the round.
        GlobalResource.SndMgr.StopAllSE();
        GlobalResource.SndMgr.ResetLineSound();
        GlobalResource.ReelCtrl.StopAllPrizeLooping(FaFaFa_GameData.mMainReelFace);
        GlobalResource.ReelCtrl.ReelListInit();
        GlobalResource.WinCtrl.CloseYouWin();
        GlobalResource.LineCtrl.SetAllBoarderLoopAniActive(FaFaFa_GameData.mPrizeSymbolIndex, false);
        GlobalResource.LineCtrl.SetAllWinLightFlashActive(FaFaFa_GameData.mPrizeLightIndex, false);
    }

    private void switchTexture()
    {
        // Swapping each pair means a second call restores the first set; m_bNewTexture flips to
        // track which set is shown.
        for (int i = 0; i < OrginTexture.Length; i++)
        {
            Texture tempTex = OrginTexture[i].mainTexture;

            OrginTexture[i].mainTexture = NewTexture[i];

            NewTexture[i] = tempTex;
        }
        m_bNewTexture = !m_bNewTexture;
    }

    // Button Callback.
    public void onStartBtnClick()
    {
        // Clicks in any other state are ignored, so a stray press cannot skip part of the round.
        if (m_stu == State.WAIT_START_CLICK)
        {
			m_bStartClicked = true;
			msgTrace("<Button> OnStartClick.");
        }
    }

    public void onTakeBtnClick()
    {
        // The take sound plays only for an accepted click.
        if (m_stu == State.WAIT_TAKE_CLICK)
        {
			m_bTakeClicked = true;
            GlobalResource.SndMgr.PlaySE(GlobalResource.SndMgr.FG_Take, 0.95f);
			msgTrace("<Button> OnTakeClick.");
        }
    }
	
	private void OnExitThemeCB()
	{
		// Drops every pending delay and animation coroutine and parks the machine in WAIT, where
		// it stays until onReconnectNotify resets it.
		this.StopAllCoroutines();
		m_stu = State.WAIT;
	}

    // BaseGame Call-out when play line-win end.
    public void onPerLineShow(int index)
    {
        // LineCtrl also reports lines outside the round, so those are ignored here.
        if(!FaFaFa_GameData.m_bFreeGameStart)
        {
            return;
        }
        // Adds line index's win to the round total and to both bars as each line's display ends.
        m_iWinMoney += FaFaFa_GameData.mLineWins[index];
        GlobalResource.BtnCtrl.SlotBar.AddWinMoneyNow(FaFaFa_GameData.mLineWins[index]);
        GlobalResource.BtnCtrl.TopBar.AddMoneyNow(FaFaFa_GameData.mLineWins[index]);
    }

    // ShowYouWin Rolling End CallBack.
    public void onShowYouWinOK()
    {
        m_bShowYouWinOK = true;
    }

    public void onWinMoneyAniOK()
    {
        m_bMoneyRollingOK = true;
    }

    // Network Response.
    public void onRecvFreeSpinAck()
    {
        m_bFreeSpinAck = true;
    }

    public void onRecvFreeSettleAck()
    {
        m_bFreeSettleAck = true;
    }

    public void onReconnectNotify()
    {
        // Pending transitions are stopped so none can overwrite the reset below. The textures are
        // swapped back only if they are currently swapped, and the machine then waits for a new
        // free-game start.
        StopAllCoroutines();
        if (m_bNewTexture)
            switchTexture();
        FaFaFa_GameData.m_bFreeGameStart = false;
        m_stu = State.WAIT_FREE_GAME_START;
    }
}
