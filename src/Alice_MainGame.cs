/*
 * Runs one slot game's main screen as a per-frame state machine: Update calls the handler for the
 * current m_stu, and each handler polls flags that network callbacks, bar callbacks or coroutines
 * have set before it moves to the next state. A normal round runs from spin click through spin
 * request and ack, an optional feature animation, reel stop, line display and an optional all-same
 * display, to settle request and ack, then the win tiers or the fever game, then money rolling and
 * back to INIT. Callbacks only raise booleans, so _initFlag must clear them before each round.
 * m_preStu keeps the prior state, and the win coroutines read it to tell a fever win from a normal
 * one. Start wires the bar callbacks, OnEnable and OnDisable add and remove the network handlers,
 * and Alice_GameData carries the server's faces, wins and next status between them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Alice_MainGame : MonoBehaviour
{
    /// <summary>
    /// Each named value except NONE and WAIT has a case in Update; NONE (before Start) and WAIT hit
    /// the default, so the machine idles there while a coroutine or a one-shot handler holds
    /// control.
    /// </summary>
    private enum State
    {
        NONE = -1,
        WAIT = 0,
        WAIT_JOIN_COMPLETE,
        INIT,
        WAIT_SPIN_CLICK,
        WAIT_SPIN_ACK,
        WAIT_FEATURE,
        DO_STOP,
        SHOW_LINE,
        WAIT_ALLSAME,
        SHOW_ALLSAMELINE,
        SEND_SETTLE,
        WAIT_SETTLE_ACK,
        SHOW_RESULT,
        SHOW_FEVERGAME_START,
        SHOW_FEVERGAME,
        CHK_FEVERGAME_END,
        SHOW_FEVER_YOU_WIN,
        SHOW_YOU_WIN,
        WAIT_SHOW_YOU_WIN,
        WAIT_MONEY_ROLLING,
    }

    private const int WHEEL_NUM = 5;


    private Alice_GlobalResource GlobalResource;
    Alice_SoundMgr SoundMgr;
    Alice_SlotBtnMgr SlotBtnMgr;
    Alice_WheelMgr ReelCtrl;        /// 轉輪
    Alice_Join_Send JoinSend;       /// Join 封包
    
    /// Flag
    bool m_bJoinLobbyComplete;      //是否建立連線成功
    bool m_bSpinAck;                //是否拉霸
    bool m_bSettleAck;              //是否接收結算
    State m_stu = State.NONE;
    /// <summary>
    /// State held before the last transition that recorded it; WaitYouWin and _WaitShowYouWin check
    /// it for SHOW_FEVER_YOU_WIN, and ShowYouWin and ChkFerverEnd do not update it.
    /// </summary>
    State m_preStu = State.NONE;
    int m_iTotalBet;                //單次下注量
    bool m_bAutoSpin;               //是否自動轉
    bool m_bSpinStartClick;         //是否Spin Button 被點擊
    bool m_bSpinStopClick;          //是否Spin Button 在轉輪中被點擊
    bool m_bFeature;                //是否繪製symbol
    bool m_bAllSame;                //是否繪製AllSame Symbol

    

    
    bool m_bLineResultShow;         //是否線獎顯示結束
    bool m_bFeverAniShow;           //是否畫QTE顯示結束
    bool m_bShowYouWinOK;           //是否YouWin顯示結束
    bool m_bMoneyRolling;           //是否結束MoneyRolling
    bool m_bCanSpinNext;            //是否可以Spin下一次
    /// <summary>
    /// Pending credit from the money-added callbacks, kept until _addUsrMoney applies it to the top
    /// bar and zeroes it.
    /// </summary>
    int  m_iAddMoney;
    /// <summary>
    /// Passed to every SlotBar.SetMoney call; set true when a spin starts and reset to m_bAutoSpin
    /// once money rolling ends.
    /// </summary>
    bool m_bIgnoreCheckBtn;

    public List<int> m_TempMainReel = new List<int>();

    public delegate void cbFunc();

    /// <summary>
    /// Info panel that onInfoClick toggles; a spin ack and the bet buttons hide it.
    /// </summary>
    public GameObject m_Info;
    /// <summary>
    /// Gets the shared singletons, registers with the network unless local mode is on or a join has
    /// already completed, wires the top bar and slot bar callbacks, subscribes to the exit event
    /// and finally starts polling for the join.
    /// </summary>
    private void Start()
    {
        /////遊戲數據初始化
        GlobalResource   = Alice_GlobalResource.Instance;
        SoundMgr         = GlobalResource.SoundMgr;
        SlotBtnMgr       = Alice_SlotBtnMgr.Instance;
        JoinSend         = Alice_Join_Send.Instance;


        #region iGaming單機測試模式檢查
            // 如果有強制單機模式脫機測試程序開啟，略過以下流程 ClientNetwork.Instance.RegistGameClient
        if ( iG_cmdSender.Instance.isLocalMode == false )
        {
            // The static join flag survives scene reloads, so registration happens only while no
            // join has completed; OnExitThemeCB and onReconnectNotify clear it.
            if( Alice_GameData.m_bJoinLobbyComplete == false )
                ClientNetwork.Instance.RegistGameClient( Alice.Alice_Client.Instance , 3214, "IG_Alice" );
        }
        #endregion

        /// 初始化外框outGame的設定
        GlobalResource.TopBar.SetFinishRollingCB( new FinishRollingCB( onMoneyAniOK ) );
        // Roll time handed to the top bar; when a roll finishes, the bar calls onMoneyAniOK, which
        // was registered just above.
        GlobalResource.TopBar.SetMoneyRollingTime( 0.2 );
        // All top-bar buttons stay disabled until init enables them for the first idle round.
        GlobalResource.TopBar.SetAllBtnsDisable( true );
        GlobalResource.TopBar.SetHomeBtnClickedCB( onBtnHomeClick );
        GlobalResource.TopBar.SetInfoBtnClickedCB( onInfoClick );

        GlobalResource.SlotBar.SetSpinBtnClickedCB( new SpinBtnClickedCB( onSpinClick ) );
        GlobalResource.SlotBar.SetChangeAutoSpinStateCB( onAutoSpinStateChg );
        GlobalResource.SlotBar.SetPositiveBtnClickedCB( onPositiveBtnClick );
        GlobalResource.SlotBar.SetNegativeBtnClickedCB( onNegativeBtnClick );

        // 監聽離開遊戲事件
        // 當大廳切換遊戲時Alice_Client會呼叫 dgExitThemeCB
        Alice.Alice_Client.Instance.m_dgExitThemeCB += OnExitThemeCB;

        // 鎖定螢幕常亮代碼必須成對出現
        iG_ScreenSleepCtrl.Instance.PushScreenLockPrevent();

        m_stu = State.WAIT_JOIN_COMPLETE;   //遊戲初始化
    }

    /// <summary>
    /// Each handler runs once per frame until it changes m_stu, so the handlers must not block; any
    /// wait is done by polling a flag or by a coroutine.
    /// </summary>
    void Update()
    {
        switch ( m_stu )
        {
            case State.WAIT_JOIN_COMPLETE:      WaitJoinComplete();     break;
            case State.INIT:                    init();                 break;
            case State.WAIT_SPIN_CLICK:         WaitSpinClick();        break;
            case State.WAIT_SPIN_ACK:           WaitSpinAck();          break;
            case State.WAIT_FEATURE:            WaitFeatureShow();      break;
            case State.DO_STOP:                 DoStop();               break;
            case State.SHOW_LINE:               ShowLine();             break;
            case State.WAIT_ALLSAME:            WaitAllSame();          break;
            case State.SHOW_ALLSAMELINE:        ShowAllSameLine();      break;
            case State.SEND_SETTLE:             SendSettle();           break;
            case State.WAIT_SETTLE_ACK:         WaitSettleAck();        break;
            case State.SHOW_RESULT:             ShowResult();           break;
            case State.SHOW_FEVERGAME_START:    FeverStart();           break;
            case State.SHOW_FEVERGAME:          RecoverFever();         break;
            case State.CHK_FEVERGAME_END:       ChkFerverEnd();         break;
            case State.SHOW_FEVER_YOU_WIN:      ShowFeverWin();         break;
            case State.SHOW_YOU_WIN :           ShowYouWin();           break;
            case State.WAIT_SHOW_YOU_WIN:       WaitYouWin();           break;
            case State.WAIT_MONEY_ROLLING:      WaitMoneyRolling();     break;
            default:break;
        }
    }

    /// <summary>
    /// onRecvJoinLobbyComplete sets only the instance flag, while WaitJoinComplete polls the static
    /// Alice_GameData flag; the instance flag is used to detect a reconnect into a running fever
    /// game.
    /// </summary>
    void OnEnable()
    {
        Alice.Alice_Client.Instance.delegateJoinOK += onRecvJoin;
        Alice_Join_Recv.Instance.dgJoinLobbyComplete += onRecvJoinLobbyComplete;                                                  ///< 進入遊戲
        Alice_Join_Recv.Instance.dgSpinAck += onRecvSpinAck;                                                                      ///< 拉霸回應
        Alice_Join_Recv.Instance.dgSpinSettleAck += onRecvSpinSettleAck;
        Alice.Alice_Client.Instance.dgOnMoneyChange += onMoneyChange;                                                           ///< 金錢監聽
        Alice.Alice_Client.Instance.dgOnMoneyAdded += onMoneyAdded;
        Alice.Alice_Client.Instance.dgOnLiveMoneyAdded += onLiveMoneyAdded;
        Alice.Alice_Client.Instance.dgOnReconnectNotify += onReconnectNotify;                                                   ///< 重新連線
    }

    /// <summary>
    /// Removes the same handlers that OnEnable added, plus the exit-theme handler added in Start.
    /// </summary>
    void OnDisable()
    {
        Alice.Alice_Client.Instance.delegateJoinOK -= onRecvJoin;
        Alice_Join_Recv.Instance.dgJoinLobbyComplete -= onRecvJoinLobbyComplete;
        Alice_Join_Recv.Instance.dgSpinAck -= onRecvSpinAck;
        Alice_Join_Recv.Instance.dgSpinSettleAck -= onRecvSpinSettleAck;
        Alice.Alice_Client.Instance.dgOnMoneyChange -= onMoneyChange;
        Alice.Alice_Client.Instance.dgOnMoneyAdded -= onMoneyAdded;
        Alice.Alice_Client.Instance.dgOnLiveMoneyAdded -= onLiveMoneyAdded;
        Alice.Alice_Client.Instance.dgOnReconnectNotify -= onReconnectNotify;

        // 離開遊戲事件
        Alice.Alice_Client.Instance.m_dgExitThemeCB -= OnExitThemeCB;
    }

    //-------------------------------------------------------------------------
    //  遊戲流程
    //-------------------------------------------------------------------------
    /// <summary>
    /// 等待加入遊戲
    /// </summary>
    void WaitJoinComplete()
    {
        // Polled every frame until the shared join flag is set.
        if( Alice_GameData.m_bJoinLobbyComplete  )
        {
            m_preStu = m_stu;
            m_stu = State.WAIT;


            // Shows the last result's face on the reels, so the player sees the previous spin on
            // entry.
            List<byte> face = Alice_GameData.LastMainSymbolFace;
            GlobalResource.WheelMgr.SetMainFace( face );
            

            /// 設定下注級距
            List<ushort> Arr = Alice_GameData.m_themeSetting.BetLevel;
            // The theme's ushort levels are copied into an int array, which is the type
            // SetBetLevel takes.
            int count = Arr.Count;
            int[] BetLevel = new int[ count ];
            for ( int i = 0; i < count; i++ ) { BetLevel[ i ] = Arr[ i ]; }
            // The total bet then starts as MainGameBet times 15, so a MainGameBet of 2 gives 30;
            // onSpinClick later replaces it with the bar's value.
            GlobalResource.SlotBar.SetBetLevel( BetLevel );
            /// 計算總下注量
            m_iTotalBet = ( Alice_GameData.MainGameBet * 15 );

            /// 更新金錢
            _updUsrMoney( Alice.Alice_Client.Instance.m_userClient.money , true );
            // On a reconnect (instance flag set by onRecvJoinLobbyComplete) while the server says
            // a fever game is next, control goes straight to SHOW_FEVERGAME with the saved face
            // and a forced bet; m_stu is then no longer WAIT, so the loading-bar and INIT block
            // below is skipped.
            if ( ( m_bJoinLobbyComplete == true ) && ( Alice_GameData.nextStatus == Alice_Protocol.GAME_STU_FEVERGAME ) )         /// 重連時需要加押
            {
                m_stu = State.SHOW_FEVERGAME;
                GlobalResource.WheelMgr.SetMainFace( Alice_GameData.LastMainSymbolFace );
                GlobalResource.SlotBar.SetBetForce( Alice_GameData.MainGameBet );
                GlobalResource.TopBar.SetAllBtnsDisable( true );
                
            }

            // Normal entry: the loading bar is told the game is ready, and the next frame runs
            // init.
            if ( m_stu == State.WAIT )
            {
                Alice.Alice_Client.Instance.SetLoadingBarReady();
                m_stu = State.INIT;
            }
        }

    }

    /// <summary>
    /// 初始化
    /// </summary>
    void init()
    {
        // Sets WAIT first so no other handler runs if init is re-entered mid-way; it ends in
        // WAIT_SPIN_CLICK.
        m_stu = State.WAIT;         /// 等待
        _initFlag();                /// 初始化Flag

        // In auto mode the spin button stays in its disabled look and the top bar stays locked,
        // because the slot bar will raise the next spin itself; in manual mode both are enabled.
        GlobalResource.SlotBar.SetSpinState ( IG_SlotBar.SpinState.State_SpinFinish );
        /// Button 是否在AutoMode
        if ( m_bAutoSpin == true )
        {
            SlotBtnMgr.setSlotBtnStu ( Alice_SlotBtnMgr.SLOT_BTN_SPIN_NOHOVER_DIS , m_bAutoSpin );
            GlobalResource.TopBar.SetAllBtnsDisable( true );
        }
        else
        {
            SlotBtnMgr.setSlotBtnStu ( Alice_SlotBtnMgr.SLOT_BTN_SPIN_CANSTOP , m_bAutoSpin );
            GlobalResource.TopBar.SetAllBtnsDisable( false );
        }
        // From here onSpinClick and the bet buttons are accepted, since they check for this state.
        m_stu = State.WAIT_SPIN_CLICK;
    }

    /// <summary>
    /// Flag初始化
    /// </summary>
    void _initFlag()
    {
        // Clears every per-round completion flag; m_bSpinStopClick and m_bAutoSpin are not touched
        // here, since DoStop and the slot bar own them.
        m_bSpinStartClick = false;
        m_bSpinAck = false;
        m_bSettleAck = false;
        m_bLineResultShow = false;
        m_bShowYouWinOK = false;
        m_bMoneyRolling = false;
        m_bFeverAniShow = false;
        m_bFeature = false;
        m_bAllSame = false;
    }

    /// <summary>
    /// 等待Click
    /// </summary>
    void WaitSpinClick()
    {
        // m_bSpinStartClick is raised by onSpinClick only after the money gate has passed.
        if ( m_bSpinStartClick == true )
        {
            m_preStu = m_stu;
            m_stu = State.WAIT_SPIN_ACK;

            ///---------------------------------------
            GlobalResource.HitBoxMgr.clear();
            // Removes every leftover of the previous round (hit boxes, line display, numbers,
            // symbol, cat, boom and frame animations) and zeroes the shown win before the new
            // spin.
            GlobalResource.HitBoxMgr.SymbolDark( false );
            GlobalResource.ShowResult.LineShow.clear();
            GlobalResource.NumberMgr._init();
            GlobalResource.SymbolAniMgr.init();
            GlobalResource.YouWinMgr.init();
            GlobalResource.CatAnimationMgr.init();
            GlobalResource.BoomMgr.init();
            GlobalResource.HoldFrameAniMgr.init();
            GlobalResource.SlotBar.SetWinMoneyNow( 0 );

            SoundMgr.StopSound();
            // The spin is now running, so later SetMoney calls pass true until WaitMoneyRolling
            // resets the flag.
            m_bIgnoreCheckBtn = true;
            
            /// 按鈕區狀態更新
            SlotBtnMgr.setSlotBtnStu ( Alice_SlotBtnMgr.SLOT_BTN_SPIN_NOHOVER_DIS , m_bAutoSpin );  ///< 等spin返回後直接轉換成停損
            GlobalResource.TopBar.SetAllBtnsDisable( true );

            /// 發送拉霸Ack
            SoundMgr.Play ( SoundMgr.VOICE_SPIN_START, false, -1f );
            SoundMgr.Play ( SoundMgr.BGM_MAINGAME_BG, true, 1f );
            // The fake spin keeps the reels moving while the request is in flight; the real stop
            // comes after the ack.
            GlobalResource.WheelMgr.StartFakeSpin();

            // The total is cast to short, so it must fit in 16 bits for the request to carry it
            // unchanged.
            JoinSend.Send_SpinReq( ( short )m_iTotalBet , 15 );
        }
    }

    /// <summary>
    /// 等待拉霸Ack成功
    /// </summary>
    void WaitSpinAck()
    {
        // Raised by onRecvSpinAck when the server answers the spin request.
        if ( m_bSpinAck == true )
        {
            // 拉霸回傳
            m_Info.SetActive( false );

            // The money shown is updated at once from the client's balance after the ack.
            _updUsrMoney( Alice.Alice_Client.Instance.m_userClient.money , true );


            // Compares the new face with the previous one; any differing cell sets m_bFeature and
            // is marked in BoomSymbolFace.
            CheckFeature();

            // With a feature, the reels keep spinning while the cat and boom animations play, and
            // WaitFeatureShow stops them later; without one, the reels stop now and the button
            // switches to its no-stop look.
            if ( m_bFeature == true )
            {
                SoundMgr.Play ( SoundMgr.VOICE_NORMALCAT, false, -1f );

                GlobalResource.CatAnimationMgr.PlayNormalCat();
                m_preStu = m_stu;
                m_stu = State.WAIT_FEATURE;
                
            }
            else
            {
                GlobalResource.WheelMgr.Stop();
                /// 更新按鈕區
                SlotBtnMgr.setSlotBtnStu ( Alice_SlotBtnMgr.SLOT_BTN_SPIN_NOSTOP_DIS , m_bAutoSpin );

                m_preStu = m_stu;
                m_stu = State.DO_STOP;
            }
        }
    }

    /// <summary>
    /// Waits for the boom animation; the state moves to DO_STOP at once, but the reels get their
    /// stop call one second later from the coroutine, and DoStop keeps polling until they report
    /// finished.
    /// </summary>
    void WaitFeatureShow()
    {
        if ( GlobalResource.BoomMgr.GetBoomFinsih() == true )
        {
            m_preStu = m_stu;
            m_stu = State.DO_STOP;
            StartCoroutine( _WaitFeatureShow() );
        }
    }
    
    IEnumerator _WaitFeatureShow()
    {
        yield return new WaitForSeconds( 1f );

        GlobalResource.WheelMgr.Stop();
        /// 更新按鈕區
        SlotBtnMgr.setSlotBtnStu ( Alice_SlotBtnMgr.SLOT_BTN_SPIN_NOSTOP_DIS , m_bAutoSpin );
    }

    /// <summary>
    /// 執行轉輪停損
    /// </summary>
    void DoStop()
    {
        // Natural finish: both the reel stop and the hold animation must be done before the line
        // display starts.
        if ( GlobalResource.WheelMgr.GetStopFinish() == true && GlobalResource.WheelMgr.GetHoldFinish() == true )
        {
                // Clearing the stop flag here keeps the stop-click block below from also running
                // in the same frame.
                m_bSpinStopClick = false;
                m_preStu = m_stu;
                /// 更新按鈕區
                SlotBtnMgr.setSlotBtnStu( Alice_SlotBtnMgr.SLOT_BTN_SPIN_NOHOVER_DIS, m_bAutoSpin );

                m_stu = State.SHOW_LINE;                                    ///< 去畫線獎
        }

        /// 滾輪沒停止
        if ( m_bSpinStopClick == true )                             ///< 點下stopBtn
        {
            UnityEngine.MonoBehaviour.print( "Do Stop" );
            // A stop click from onSpinClick forces WheelMgr.DoStop and jumps to SHOW_LINE without
            // waiting for the stop flags.
            m_bSpinStopClick = false;
            /// 更新按鈕區
            SlotBtnMgr.setSlotBtnStu( Alice_SlotBtnMgr.SLOT_BTN_SPIN_NOHOVER_DIS, m_bAutoSpin );

            GlobalResource.WheelMgr.DoStop();


            m_preStu = m_stu;

            m_stu = State.SHOW_LINE;
        }
    }

    /// <summary>
    /// 畫線獎
    /// </summary>
    void ShowLine()
    {
        // 停止背景音樂,淡出時間這邊固定為2秒
        SoundMgr.SetPlayFadeMusic( SoundMgr.BGM_MAINGAME_BG, 2f, 0f );

        // ShowLine runs only once per round: it starts the displays and then leaves at once for
        // WAIT_ALLSAME or SEND_SETTLE.
        if ( Alice_GameData.nextStatus == Alice_Protocol.GAME_STU_FEVERGAME )
        {
            SoundMgr.Play ( SoundMgr.VOICE_LISTENBOOM, false, -1f );
        }
        /// 線獎檢查
        if ( Alice_GameData.Win > 0UL )     ///>線獎存在
        {
            // With a fever following, onLineResultOK shows its rabbits after the lines.
            m_bFeverAniShow = ( Alice_GameData.nextStatus != Alice_Protocol.GAME_STU_FEVERGAME );
            // onPerLineShow updates the shown running total as each line appears, and
            // onLineResultOK fires at the end, setting m_bLineResultShow and, when a fever
            // follows, starting the fever symbol animation.
            GlobalResource.ShowResult.showLineResult( Alice_GameData.LastMainSymbolFace , Alice_GameData.WinLineInfo , onLineResultOK , onPerLineShow );
        }
        else                                ///<線獎不存在
        {
            // With no line win, the line step is done at once; a following fever starts its symbol
            // animation now, and otherwise the fever flag is raised so SendSettle need not wait
            // for it.
            m_bLineResultShow = true;
            if ( Alice_GameData.nextStatus == Alice_Protocol.GAME_STU_FEVERGAME )
            {
                //加押
                GlobalResource.ShowResult.showFeverSymbolResult( Alice_GameData.MainSymbolFace , onFeverSymbolAniOK );
            }
            else
            {
                m_bFeverAniShow = true;
            }
        }

        /// AllSame檢查
        CheckAllSame();
        // CheckAllSame has just marked every cell where LastMainSymbolFace differs from
        // AllSameSymbolFace; the all-same display runs only when a cell differs and the main game
        // continues, and otherwise the round goes straight to settling.
        if ( m_bAllSame == true && Alice_GameData.nextStatus == Alice_Protocol.GAME_STU_MAINGAME)
        {
            m_preStu = m_stu;
            m_stu = State.WAIT_ALLSAME;
        }
        else
        {
            m_preStu = m_stu;
            m_stu = State.SEND_SETTLE;
        }
    }

    /// <summary>
    /// Waits for the normal line display to end, then starts the delayed fire-cat highlighting; the
    /// state moves on now while the coroutine runs.
    /// </summary>
    void WaitAllSame()
    {
        if ( m_bLineResultShow == true )
        {
            m_preStu = m_stu;
            m_stu = State.SHOW_ALLSAMELINE;
            StartCoroutine( _WaitAllSame() );
        }
    }

    /// <summary>
    /// Waits 2.5 seconds so the normal line display can be seen. It then highlights every cell that
    /// is either the fire-cat symbol or the wild and darkens all the others, and 1 second later
    /// it shows the word animation for the changed cells.
    /// </summary>
    IEnumerator _WaitAllSame()
    {
        yield return new WaitForSeconds( 2.5f );
        GlobalResource.HitBoxMgr.clear();
        GlobalResource.NumberMgr._init();

        SoundMgr.Play( SoundMgr.VOICE_FIRECATSHOW , false , -1f );

        // Checks each of the 15 cells of the last face.
        for ( int i = 0; i < 15; i++ )
        {
            if ( Alice_GameData.LastMainSymbolFace[ i ] == Alice_GameData.FireCatSymbol || Alice_GameData.LastMainSymbolFace[ i ] == Alice_Protocol.GAME_SYMBOL_WILD )
            {
                GlobalResource.WheelMgr.setAllSameSymbolDarkColor( i , false );
                GlobalResource.HitBoxMgr.HitBoxShow( i , true );
            }
            else
            {
                GlobalResource.WheelMgr.setAllSameSymbolDarkColor( i , true );
            }
        }
        yield return new WaitForSeconds( 1f );
        // BoomSymbolFace here is the mask from CheckAllSame, with 1 at each cell that changes to
        // its all-same symbol.
        GlobalResource.HoldFrameAniMgr.ShowWord( Alice_GameData.BoomSymbolFace );
    }

    /// <summary>
    /// Polled until the word animation started by _WaitAllSame reports finished.
    /// </summary>
    void ShowAllSameLine()
    {
        if ( GlobalResource.HoldFrameAniMgr.GetFinish() == true )
        {
            // With no all-same win, the cells are un-darkened and the round settles.
            if ( Alice_GameData.AllSameWin == 0 )
            {
                GlobalResource.HitBoxMgr.SymbolDark( false );
                m_preStu = m_stu;
                m_stu = State.SEND_SETTLE;
            }

            else
            {
                // Otherwise the fire-cat lines are shown on the all-same face; m_bLineResultShow
                // is reset so SendSettle waits for onLineResultOK again, and onFireCatPerLineShow
                // adds each of these lines to the win already shown.
                GlobalResource.SymbolAniMgr.init();
                GlobalResource.ShowResult.showLineResult( Alice_GameData.AllSameSymbolFace , Alice_GameData.WinLineInfoAllSame , onLineResultOK , onFireCatPerLineShow );
                m_bLineResultShow = false;
                m_preStu = m_stu;
                m_stu = State.SEND_SETTLE;
            }
        }
    }

    void SendSettle()
    {
        // Settles only when both the line display and the fever symbol animation are done; with a
        // line win and a fever next, the second flag rises only after onLineResultOK has run the
        // fever animation.
        if ( ( m_bLineResultShow == true ) && ( m_bFeverAniShow == true ) )
        {
            m_preStu = m_stu;
            m_stu = State.WAIT_SETTLE_ACK;
            JoinSend.Send_SettleReq();
        }
    }

    void WaitSettleAck()
    {
        // Raised by onRecvSpinSettleAck; the settled nextStatus picks the normal result path or
        // the fever game.
        if ( m_bSettleAck == true )
        {
            if ( Alice_GameData.nextStatus == Alice_Protocol.GAME_STU_MAINGAME )
            {
                m_preStu = m_stu;
                m_stu = State.SHOW_RESULT;
            }
            else    //加押
            {
                m_preStu = m_stu;
                m_stu = State.SHOW_FEVERGAME_START;
            }
        }
    }

    /// <summary>
    /// 加押開始
    /// </summary>
    void FeverStart()
    {
        // Moves to CHK_FEVERGAME_END at once and saves the current main face; the fever manager is
        // started half a second later by the coroutine.
        m_preStu = m_stu;
        m_stu = State.CHK_FEVERGAME_END;
        Alice_GameData.SaveMainFace = Alice_GameData.MainSymbolFace;

        StartCoroutine( WaitFerverStart() );
    }
    IEnumerator WaitFerverStart()
    {
        yield return new WaitForSeconds( 0.5f );
        GlobalResource.FeverGameMgr.FeverStart();
    }

    /// <summary>
    /// 加押畫面重新連線
    /// </summary>
    void RecoverFever()
    {
        // Reconnect path into a running fever: unlike FeverStart, it has no delay and calls
        // RecoverToFever, and it raises m_bMoneyRolling.
        m_preStu = m_stu;
        m_stu = State.CHK_FEVERGAME_END;
        Alice_GameData.SaveMainFace = Alice_GameData.MainSymbolFace;
        m_bMoneyRolling = true;
        GlobalResource.FeverGameMgr.RecoverToFever();
    }

    /// <summary>
    /// 檢查FerverEnd
    /// </summary>
    void ChkFerverEnd()
    {
        // The fever is over only when the server status is back to the main game and the fever
        // manager has finished; neither one alone is enough.
        if ( ( Alice_GameData.nextStatus == Alice_Protocol.GAME_STU_MAINGAME ) && ( GlobalResource.FeverGameMgr.GetFeverFinish() == true ) )
        {
            SlotBtnMgr.setSlotBtnStu ( Alice_SlotBtnMgr.SLOT_BTN_SPIN_NOHOVER_DIS , false );
            m_stu = State.SHOW_FEVER_YOU_WIN;
            Alice_GameData.NowStatus = 0;
        }
    }

    /// <summary>
    /// The tier is based on the total bet: 50 times or more gives the big win, from 20 up to below
    /// 50 times gives the middle win, and anything else above 0 gives the plain win; no win plays none.
    /// With a total bet of 30, a fever win of 1500 is a big win and 600 is a middle win.
    /// </summary>
    void ShowFeverWin()
    {
        /// 檢查分數執行YouWin
        if ( GlobalResource.FeverGameMgr.GetFeverWin() >= m_iTotalBet * 50 )     ///> 50倍以上BigWin
        {
            GlobalResource.YouWinMgr.PlayBigWinAni( GlobalResource.FeverGameMgr.GetFeverWin() , onShowYouWinOK );
            //聲音
            SoundMgr.Play( SoundMgr.BGM_BIGWIN, true, -1f );
        }
        else if ( GlobalResource.FeverGameMgr.GetFeverWin() >= m_iTotalBet * 20 ) ///> 大於等於20倍、 小於50倍MiddleWin
        {
            GlobalResource.YouWinMgr.PlayMiddleWinAni( GlobalResource.FeverGameMgr.GetFeverWin() , onShowYouWinOK );
            //聲音
            SoundMgr.Play( SoundMgr.BGM_MIDWIN, true, -1f );
        }
        else if ( GlobalResource.FeverGameMgr.GetFeverWin() > 0 )                                                        ///> 大於0倍、 小於20倍YouWin
        {
            GlobalResource.YouWinMgr.PlayYouWinAni( GlobalResource.FeverGameMgr.GetFeverWin() , onShowYouWinOK );
            //聲音
            SoundMgr.Play( SoundMgr.BGM_YOUWIN, true, -1f );
        }
        else ///沒線獎
        {
            m_bShowYouWinOK = true;
        }

        // Whatever the tier, the reels are darkened and cleared, the fever managers are reset and
        // the fever round count goes back to 0.
        ClearAndDark();
        GlobalResource.WatchButtonMgr.init();
        GlobalResource.AliceJumpAniMgr.init();
        GlobalResource.FeverNumberMgr.init();
        GlobalResource.ChangeStageMgr.init();
        Alice_GameData.FeverRound = 0;
        
        // Recording SHOW_FEVER_YOU_WIN here lets WaitYouWin and _WaitShowYouWin pick the fever
        // timing later.
        m_preStu = m_stu;
        m_stu = State.WAIT_SHOW_YOU_WIN;
    }

    /// <summary>
    /// 顯示結果
    /// </summary>
    void ShowResult()
    {
        // Pass-through state; ShowYouWin starts the tier coroutine on the next frame.
        DebugConsole.Log("ShowResult");
        m_preStu = m_stu;
        m_stu = State.SHOW_YOU_WIN;
    }

    /// <summary>
    /// m_preStu is not updated here, so after a normal round it stays SHOW_RESULT, which WaitYouWin
    /// reads.
    /// </summary>
    void ShowYouWin()
    {
        DebugConsole.Log("ShowYouWin");
        StartCoroutine( WaitShowYouWin() );
        m_stu = State.WAIT_SHOW_YOU_WIN;
    }

    /// <summary>
    /// 等待YouWin顯示成功
    /// </summary>
    void WaitYouWin()
    {
        // m_bShowYouWinOK comes from onShowYouWinOK when a tier animation ends, or is set directly
        // when no tier applies.
        if ( m_bShowYouWinOK == true )
        {
            DebugConsole.Log("WaitYouWin");
            
            // A fever win or any main-game win goes through _WaitShowYouWin, which updates the
            // top-bar money after an auto-mode pause; on that path the only setter of
            // m_bMoneyRolling is onMoneyAniOK, the top bar's finish callback. With no win,
            // _WaitMoneyRolling raises the flag itself.
            if ( m_preStu == State.SHOW_FEVER_YOU_WIN )
            {
                StartCoroutine( _WaitShowYouWin() );

            }
            else if ( Alice_GameData.Win > 0 )
            {
                StartCoroutine( _WaitShowYouWin() );
            }
            else
            {
                StartCoroutine( _WaitMoneyRolling() );
            }
            
            m_stu = State.WAIT_MONEY_ROLLING;
        }
    }

    IEnumerator _WaitMoneyRolling()
    {
        // In auto mode a half-second pause separates rounds; in manual mode the flag is raised on
        // the first step.
        if ( m_bAutoSpin == true )
        {
            yield return new WaitForSeconds( 0.5f );
        }
        m_bMoneyRolling = true;
    }

    /// <summary>
    /// 等待錢錢動態結束
    /// </summary>
    void WaitMoneyRolling()
    {
        // Returns to INIT for the next round and restores m_bIgnoreCheckBtn to the auto-spin
        // setting before the slot bar re-checks the balance.
        if ( m_bMoneyRolling == true )
        {
            DebugConsole.Log("WaitMoneyRolling");
            m_preStu = m_stu;
            m_stu = State.INIT;
            m_bIgnoreCheckBtn = m_bAutoSpin;
            GlobalResource.SlotBar.SetMoney( Alice.Alice_Client.Instance.m_userClient.money , out m_bCanSpinNext , m_bIgnoreCheckBtn );
        }
    }

    /// <summary>
    /// rightNow true sets the top-bar figure at once, while false goes through SetMoney; in both
    /// cases the slot bar then re-checks whether the balance allows the next spin.
    /// </summary>
    void _updUsrMoney( int money , bool rightNow )
    {
        if ( rightNow == true )
        {
            GlobalResource.TopBar.SetMoneyNow(money);
        }
        else
        {
            GlobalResource.TopBar.SetMoney(money);
        }
    
        ///< 禁用還是啟動Spin鈕
        GlobalResource.SlotBar.SetMoney( money , out m_bCanSpinNext , m_bIgnoreCheckBtn );
    }

    //-------------------------------------------------------------------------
    //  按鈕事件
    //-------------------------------------------------------------------------
    /// <summary>
    /// Spin按鈕被按下
    /// </summary>
    public void onSpinClick( int totalbet )
    {
        // A click starts a spin only in WAIT_SPIN_CLICK; if the money is outside the theme's gate,
        // the top bar is re-enabled and no spin flag is raised.
        if ( m_stu == State.WAIT_SPIN_CLICK )
        {
            UnityEngine.Debug.Log( "●●●●onSpinClick●●●●" );

            /// 檢查上下限
            if ( _chkMaxMinGate( true ) == false )
            {
                GlobalResource.TopBar.SetAllBtnsDisable( false );
                return ;
            }
            // The bar's total bet replaces the value computed at join, and it becomes the base for
            // every win-tier threshold.
            m_iTotalBet = totalbet;
            m_bSpinStartClick = true;
        }
        /// Spin關閉按鈕
        if ( m_stu == State.DO_STOP )
        {
            // During DO_STOP a click requests an early stop, but only before the hold animation
            // has begun.
            if ( GlobalResource.WheelMgr.GetHoldStart() == false )
            {
                m_bSpinStopClick = true;
            }
        }
    }

    /// <summary>
    /// AutoSpin 狀態改變
    /// <param name="bInAutoSpin">是否正在AutoSpin</param>
    /// </summary>
    public void onAutoSpinStateChg( bool bInAutoSpin )
    {
        // Stored for init, the coroutines and the button state, and mirrored onto the auto-spin
        // button.
        m_bAutoSpin = bInAutoSpin;
        GlobalResource.SlotBar.SetAutoSpinBtnActive( m_bAutoSpin );
    }



    /// <summary>
    /// 是否為AutoSpin狀態
    /// <returns>是否為AutoSpin狀態 </returns>
    /// </summary>
    public bool GetAutoSpinStatus()
    {
        return m_bAutoSpin;
    }

    /// <summary>
    /// 離開遊戲
    /// </summary>
    public void onBtnHomeClick()
    {
        UnityEngine.Debug.Log("●●●●onBtnHomeClick●●●●");
        // Stops the sounds before leaving the game and returning to game selection.
        SoundMgr.clear();
        Alice.Alice_Client.Instance.Leave();
        Alice.Alice_Client.Instance.OnReturnSelectGame();
    }

    private void OnExitThemeCB()
    {
        // Clearing the shared join flag makes the next Start register again and WaitJoinComplete
        // wait for a new join.
        SoundMgr.clear();
        Alice_GameData.m_bJoinLobbyComplete = false;
    }

    public void onPositiveBtnClick()
    {
        UnityEngine.Debug.Log( "●●●●onBynBetClick●●●●" );
        // Bet changes have an effect only while idle; they play the increase sound, hide the info
        // panel and clear the previous round's animations, hit boxes and shown win.
        if ( m_stu == State.WAIT_SPIN_CLICK )
        {
            SoundMgr.clear();
            SoundMgr.Play ( SoundMgr.VOICE_INCREASE_BET, false );
            m_Info.SetActive( false );

            /// 清空動畫數據
            GlobalResource.YouWinMgr.init();
            GlobalResource.NumberMgr._init();
            GlobalResource.SymbolAniMgr.init();
            GlobalResource.WheelMgr.ShowReelSymbol();
            GlobalResource.HitBoxMgr.clear();
            GlobalResource.HitBoxMgr.SymbolDark( false );
            GlobalResource.ShowResult.clear();
            GlobalResource.SlotBar.SetWinMoneyNow( 0 );
        }
    }

    public void onNegativeBtnClick()
    {
        UnityEngine.Debug.Log( "●●●●onBynBetClick●●●●" );
        // Same reset as onPositiveBtnClick, with the decrease sound.
        if ( m_stu == State.WAIT_SPIN_CLICK )
        {
            SoundMgr.clear();
            SoundMgr.Play ( SoundMgr.VOICE_DECREASE_BET, false );
            m_Info.SetActive( false );

            /// 清空動畫數據
            GlobalResource.YouWinMgr.init();
            GlobalResource.NumberMgr._init();
            GlobalResource.WheelMgr.ShowReelSymbol();
            GlobalResource.HitBoxMgr.clear();
            GlobalResource.HitBoxMgr.SymbolDark( false );
            GlobalResource.SymbolAniMgr.init();
            GlobalResource.ShowResult.clear();
            GlobalResource.SlotBar.SetWinMoneyNow( 0 );
        }
    }

    /// <summary>
    /// 顯示遊戲資訊介面
    /// </summary>
    public void onInfoClick()
    {
        UnityEngine.Debug.Log("●●●●onBtnInfoClick●●●●");
        // Toggles the panel and plays the matching open or close sound.
        if ( m_Info.activeInHierarchy == true )
        {
            //狀態是開啟, 就關閉
            m_Info.SetActive( false );
            SoundMgr.Play( SoundMgr.VOICE_CANCEL_INFO, false, -1f );
        }
        else
        {
            //狀態是關閉, 就開啟
            m_Info.SetActive( true );
            SoundMgr.Play( SoundMgr.VOICE_CLICK_INFO, false, -1f );
        }
    }
    //----------------------------------
    // Private
    //----------------------------------
    private bool _chkMaxMinGate( bool bShowMsg = true )
    {
        // Fails when the money is below MinGate, or when MaxGate is positive and the money is at
        // or above it, so a MaxGate of 0 means no upper limit; with MinGate 100 and MaxGate 0,
        // money 50 fails and 1,000,000 passes.
        iG20_ThemeSetting ThemeSetting    = Alice_GameData.m_themeSetting;
        int               t_iMyMoney    = Alice.Alice_Client.Instance.m_userClient.money;

        // 低額限制
        if ( t_iMyMoney < ThemeSetting.MinGate )
        {
            // With bShowMsg set, the spin button is shown disabled and a critical confirm box
            // shows the limit message; _onMsgBoxEnd restores the button when it closes.
            if ( bShowMsg )
            {
                // 按鈕啟動
                SlotBtnMgr.setSlotBtnStu ( Alice_SlotBtnMgr.SLOT_BTN_SPIN_NOHOVER_DIS , m_bAutoSpin );

                // 已經去lobby
                TopViewModel.Instance().ShowMessageUI(  TopViewModel.MessageUI_Priority.Critical
                                                      , TopViewModel.MessageUI_BtnType.OnlyConfirm
                                                      , igamingslib.GameErrorCode.instance.GetMsg( igamingslib.GameErrorCode.JOINGAME_MONEY_IS_BELOW_MINIMUM )
                                                      , _onMsgBoxEnd );
            }
            return false;
        }

        // 高額限制
        if ( ThemeSetting.MaxGate > 0
          && t_iMyMoney        >= ThemeSetting.MaxGate )
        {
            if ( bShowMsg )
            {
                // 按鈕啟動
                SlotBtnMgr.setSlotBtnStu ( Alice_SlotBtnMgr.SLOT_BTN_SPIN_NOHOVER_DIS , m_bAutoSpin );  

                // 已經去lobby
                TopViewModel.Instance().ShowMessageUI(  TopViewModel.MessageUI_Priority.Critical
                                                      , TopViewModel.MessageUI_BtnType.OnlyConfirm
                                                      , igamingslib.GameErrorCode.instance.GetMsg( igamingslib.GameErrorCode.JOINGAME_MONEY_IS_ABOVE_MAXIMUM )
                                                      , _onMsgBoxEnd );
            }
            return false;            
        }
        return true;
    }

    private void _onMsgBoxEnd()
    {
        // Puts the spin button back in its clickable look after the limit message is confirmed.
        SlotBtnMgr.setSlotBtnStu ( Alice_SlotBtnMgr.SLOT_BTN_SPIN_CANSTOP , m_bAutoSpin );         
    }

    //-------------------------------------------------------------------------
    //  Coroutine
    //-------------------------------------------------------------------------
    IEnumerator _WaitShowYouWin()
    {
        // Only auto mode pauses before the money update; with a total bet of 30, a win of 1500 or
        // a fever win waits 4.5 s, 300 up to 1499 waits 5 s, and below 300 waits 1.1 s.
        if ( m_bAutoSpin == true )
        {
             if ( Alice_GameData.Win >= m_iTotalBet * 10 || m_preStu == State.SHOW_FEVER_YOU_WIN )
             {
                 if ( Alice_GameData.Win >= m_iTotalBet * 50 || m_preStu == State.SHOW_FEVER_YOU_WIN )
                 {
                     yield return new WaitForSeconds( 4.5f );
                 }
                 else
                 {
                     yield return new WaitForSeconds( 5f );
                 }
             }
            else
            {
                yield return new WaitForSeconds( 1.1f );
            }

        }


        // The top bar then rolls to the client's balance; its finish callback, onMoneyAniOK, lets
        // WaitMoneyRolling continue.
        GlobalResource.TopBar.SetMoney(Alice.Alice_Client.Instance.m_userClient.money);
    }

    IEnumerator WaitShowYouWin()
    {
        // Main-game tiers: 50x the total bet or more is the big win, 20x up to below 50x the
        // middle win, 10x up to below 20x the plain win; with a total bet of 30, a win of 200
        // plays none and marks the step done at once.
        yield return new WaitForSeconds( 0.3f );

        if ( Alice_GameData.Win >= m_iTotalBet * 50 )
        {
            // Before the big win, the pause is 1.5 s with no all-same win and 1.05 s with one.
            if ( Alice_GameData.AllSameWin == 0UL )
            {
                yield return new WaitForSeconds( 1.5f );
            }
            else
            {
                yield return new WaitForSeconds( 1.05f );
            }
            
            ClearAndDark();

            // The shown win and the animation take Win cast to int.
            GlobalResource.SlotBar.SetWinMoneyNow( (int)Alice_GameData.Win );

            GlobalResource.YouWinMgr.PlayBigWinAni( (int)Alice_GameData.Win , onShowYouWinOK );
            //聲音
            SoundMgr.Play( SoundMgr.BGM_BIGWIN, true, -1f );
        }

        else if ( Alice_GameData.Win >= m_iTotalBet * 20 )
        {
            yield return new WaitForSeconds( 1.5f );

            ClearAndDark();

            GlobalResource.SlotBar.SetWinMoneyNow( (int)Alice_GameData.Win );

            GlobalResource.YouWinMgr.PlayMiddleWinAni( (int)Alice_GameData.Win , onShowYouWinOK );
            //聲音
            SoundMgr.Play( SoundMgr.BGM_MIDWIN, true, -1f );
        }

        else if ( Alice_GameData.Win >= m_iTotalBet * 10 )
        {
            yield return new WaitForSeconds( 1.5f );

            ClearAndDark();

            GlobalResource.SlotBar.SetWinMoneyNow( (int)Alice_GameData.Win );

            GlobalResource.YouWinMgr.PlayYouWinAni( (int)Alice_GameData.Win , onShowYouWinOK );
            //聲音
            SoundMgr.Play( SoundMgr.BGM_YOUWIN, true, -1f );
        }
        else ///沒線獎
        {
            m_bShowYouWinOK = true;
        }
    }


    /// <sumary>
    /// CallBackFun
    /// </sumary>
    public void onLineResultOK()
    {
        // When a fever follows, ShowLine left m_bFeverAniShow false, so the fever symbol animation
        // starts only after the lines end.
        m_bLineResultShow = true;
        if ( m_bFeverAniShow == false )
        {
            //加押
            GlobalResource.ShowResult.showFeverSymbolResult( Alice_GameData.MainSymbolFace , onFeverSymbolAniOK );
        }
    }

    public void onFeverSymbolAniOK()
    {
        m_bFeverAniShow = true;
    }

    public void onShowYouWinOK()
    {
        m_bShowYouWinOK = true;
    }

    public void onMoneyAniOK() { m_bMoneyRolling = true; }
    public void onReconnectNotify()
    {
        // Clears both join flags, stops sounds, registers again and goes back to
        // WAIT_JOIN_COMPLETE, which can then resume a fever game.
        Alice_GameData.m_bJoinLobbyComplete = false;
        m_bJoinLobbyComplete = false;
        SoundMgr.clear();
        ClientNetwork.Instance.RegistGameClient( Alice.Alice_Client.Instance , 3214 , "IG_Alice" );
        m_stu = State.WAIT_JOIN_COMPLETE;
    }

    public void onPerLineShow( int index )
    {
        // Sums every line up to and including index and sets the shown win to that total; with
        // line wins 10, 20 and 5, index 2 shows 35.
        int LineWin = 0;

        for ( int i = 0; i <= index; i++ )
        {
            LineWin += Alice_GameData.WinLineInfo[ i ].LineWin;
        }
        GlobalResource.SlotBar.SetWinMoneyNow( LineWin );
    }

    public void onFireCatPerLineShow( int index )
    {
        // Adds only this all-same line to the amount already shown, so it builds on the normal
        // line total.
        GlobalResource.SlotBar.AddWinMoneyNow( Alice_GameData.WinLineInfoAllSame[ index ].LineWin );
    }

    public void onRecvJoin()
    {
        // Refreshes the money as soon as the join succeeds.
        _updUsrMoney( Alice.Alice_Client.Instance.m_userClient.money , true );
    }
    public void onRecvJoinLobbyComplete()
    {
        // These ack handlers only raise flags; the matching state handler reads each flag on its
        // next Update.
        m_bJoinLobbyComplete = true;
    }
    public void onRecvSpinAck()
    {
        m_bSpinAck = true;
    }
    public void onRecvSpinSettleAck()
    {
        m_bSettleAck = true;
    }
    public void onMoneyChange( int money )
    {
    }
    public void onMoneyAdded( int money , int addMoney )
    {
        // Credit from the server is applied at once.
        m_iAddMoney = addMoney;
        _addUsrMoney();
    }

    public void onLiveMoneyAdded( int money , int addMoney )
    {
        m_iAddMoney = addMoney;
        // The credit is held until the player confirms the message box, which then calls
        // _addUsrMoney.
        TopViewModel.Instance().ShowMessageUI(  TopViewModel.MessageUI_Priority.Critical
                                              , TopViewModel.MessageUI_BtnType.OnlyConfirm
                                              , "LiveMoneyAdded : " + addMoney
                                              , _addUsrMoney  );
    }

    private void _addUsrMoney()
    {
        // Zeroing after use means that a repeated call adds nothing until a new amount arrives.
        GlobalResource.TopBar.AddMoney( m_iAddMoney );
        m_iAddMoney = 0;

        ///< 禁用還是啟動下注按紐
        GlobalResource.SlotBar.SetMoney( Alice.Alice_Client.Instance.m_userClient.money , out m_bCanSpinNext , m_bIgnoreCheckBtn );
    }

    /// <summary>
    /// 拉霸完 Symbol全部 Dark 不畫線
    /// </summary>
    void ClearAndDark()
    {
        // Restores the plain reel symbols, then darkens the numbers and symbols and removes hit
        // boxes and symbol animations, so a win banner can show over a dim board.
        GlobalResource.WheelMgr.ShowReelSymbol();
        GlobalResource.NumberMgr._Dark();
        GlobalResource.HitBoxMgr.SymbolDark( true );
        GlobalResource.HitBoxMgr.clear();
        GlobalResource.SymbolAniMgr.init();
    }

    void CheckFeature()      ///突進旅途判定
    {
        // Builds a fresh 15-entry mask with 1 where the new face differs from the last one; if
        // only cell 7 differs, the mask has a single 1 at index 7 and m_bFeature becomes true.
        // CheckAllSame later overwrites this list.
        Alice_GameData.BoomSymbolFace = new List<byte>();
        for ( int i = 0; i < 15; i++ )
        {
            if ( Alice_GameData.MainSymbolFace[ i ] == Alice_GameData.LastMainSymbolFace[ i ] )
            {
                Alice_GameData.BoomSymbolFace.Add( 0 );
            }
            
            else
            {
                Alice_GameData.BoomSymbolFace.Add( 1 );
                m_bFeature = true;
            }
        }
    }

    void CheckAllSame()
    {
        // Same mask idea, comparing the last face with the all-same face; any difference sets
        // m_bAllSame, and the mask feeds the word animation in _WaitAllSame.
        Alice_GameData.BoomSymbolFace = new List<byte>();
        for ( int i = 0; i < 15; i++ )
        {
            if ( Alice_GameData.LastMainSymbolFace[ i ] == Alice_GameData.AllSameSymbolFace[ i ] )
            {
                Alice_GameData.BoomSymbolFace.Add( 0 );
            }

            else
            {
                Alice_GameData.BoomSymbolFace.Add( 1 );
                m_bAllSame = true;
            }
        }
    }


    //-------------------------------------------------------------------------
    //  Get/Set
    //-------------------------------------------------------------------------
    public bool GetSpinAck()
    {
        // Reports whether the current round's spin ack has arrived.
        return m_bSpinAck;
    }

    public int GetTotalBet()
    {
        // Current total bet, which the win-tier checks use.
        return m_iTotalBet;
    }
}
