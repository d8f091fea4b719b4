/*
 * Runs the main-game round of a slot machine scene as a state machine polled every frame: Update
 * dispatches on m_stu, and most handlers first park the machine in WAIT so they run once, then
 * pick the next state directly or through a delay coroutine. Network acks, button presses and
 * win-animation callbacks only raise boolean flags, which the handlers poll. A round goes from
 * join wait to INIT, spin click, spin request and reel start, spin ack with staggered stops, stop,
 * settle and settle ack. It then branches into feature, line result, all-same win or free game, or
 * goes straight back to INIT. Round data lives in the static FaFaFa_GameData, and network
 * delegates are subscribed in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using FaFaFa;
using igamingslib;

public class FaFaFa_MainGame : MonoBehaviour
{
	/// <summary>
	/// WAIT and NONE have no case in Update, so in either state nothing runs until a coroutine or a
	/// callback assigns a new state.
	/// </summary>
	private enum State
	{
		NONE 		= -1
		,
		WAIT,
		WAIT_JOIN_COMPLETE
		,
		INIT
		,
		WAIT_SPIN_CLICK
		,
		WAIT_SPIN_ACK
		,
		DO_STOP
		,
		SEND_SETTLE
		,
		WAIT_SETTLE_ACK
		,
		SHOW_FEATURE			// "Gold Fa Spread" etc...
		,
		SHOW_LINE_RESULT		// Play Each Line If Win
		,
		SHOW_ALL_SAME_WIN		// Play "5" Symbols Win Animation
		,
		SHOW_FREE_GAME			// "Free Game" - Start
		,
		WAIT_FREE_END			// "Free Game" - End
		,
		SHOW_YOU_WIN			// Play "YouWin" Animation
		,
		WAIT_MONEY_ROLLING		// Float Point Rolling ...
		,
		WAIT_LOOP_CB			// Animation OK , Start Loop CallBack.
	};
	
	// -----------------------------------------------------------
	private FaFaFa_GlobalResource GlobalResource;
	
	// <Params> Next Spin Need.
	private int m_iAddMoney = 0;
	/// <summary>
	/// Set from the slot bar's auto-spin toggle. It decides whether a finished round passes through
	/// WAIT_LOOP_CB and its 1.95 s delay, and it is handed to every SetBtnState call.
	/// </summary>
	private bool m_bAutoSpin = false;
	
	// <Flag> GamePlay Flag.
	private bool m_bSpinStartClicked = false;
	/// <summary>
	/// Raised by onSpinClick only while in DO_STOP, so the player can end the stop wait before the
	/// reels finish on their own.
	/// </summary>
	private bool m_bSpinStopClicked = false;
	/// <summary>
	/// WaitMoneyRolling needs both this flag and m_bMoneyRollingOK before it leaves; the
	/// all-same-win path sets this one itself.
	/// </summary>
	private bool m_bShowYouWinOK = false;
	private bool m_bMoneyRollingOK = false;
	/// <summary>
	/// Spin and settle ack flags are set only by the FaFaFa_Join_Recv callbacks and cleared by
	/// initFlag at each GameInit.
	/// </summary>
	private bool m_bMainSpinAck = false;
	private bool m_bMainSettleAck = false;
	/// <summary>
	/// Written as the out value of SlotBar.SetMoney and read by onSpinClick; initFlag does not
	/// reset it.
	/// </summary>
	private bool m_bCanSpinNext = false;
	/// <summary>
	/// Passed to SlotBar.SetMoney. It is true from spin start until GameInit or WaitLoopCb reset it
	/// to m_bAutoSpin.
	/// </summary>
	private bool m_bIgnoreCheckBtn = false;
	
	// <State> Normal States.
	private State m_stu = State.NONE;
	private State m_preStu = State.NONE;

	// -----------------------------------------------------------
    // -----------------------------------------------------------
    private int m_iGameID = 3213;
    /// <summary>
    /// Game id and name are used only when registering the game client, in Start and again in
    /// onReconnectNotify.
    /// </summary>
    private string m_sGameName = "IG_FaFaFa";
    
    
    void Awake()
	{

	}
	
	void Start()
	{
		// Registration is skipped in local mode and when the lobby join has already completed.
		if (!iG_cmdSender.Instance.isLocalMode)
		{
            if (!FaFaFa_GameData.m_bJoinLobbyComplete) {
                ClientNetwork.Instance.RegistGameClient(FaFaFa.FaFaFaClient.Instance, m_iGameID, m_sGameName);
            }
		}
		
		// -----
		GlobalResource = FaFaFa_GlobalResource.Instance;
		
		// Top-bar buttons start disabled, and onRecvJoin disables them again on every join.
		GlobalResource.BtnCtrl.TopBar.SetAllBtnsDisable(true);
		GlobalResource.BtnCtrl.TopBar.SetHomeBtnClickedCB(onBtnHomeClick);
		GlobalResource.BtnCtrl.TopBar.SetInfoBtnClickedCB(onInfoClick);
		
		GlobalResource.BtnCtrl.SlotBar.SetSpinBtnClickedCB(onSpinClick);
		GlobalResource.BtnCtrl.SlotBar.SetChangeAutoSpinStateCB(onAutoSpinStateChg);
		GlobalResource.BtnCtrl.SlotBar.SetPositiveBtnClickedCB(onBetRangeBtnClick);
		GlobalResource.BtnCtrl.SlotBar.SetNegativeBtnClickedCB(onBetRangeBtnClick);
		
		// These callbacks from the win and line controllers only set flags or update money
		// displays; the state machine reads the flags.
		GlobalResource.WinCtrl.cbWinNumberRollingOK += onWinMoneyAniOK;
		GlobalResource.WinCtrl.cbYouWinShow += onShowYouWinOK;
		
		GlobalResource.LineCtrl.cbWinLineShowFin += onPerLineShow;
        
        iG_ScreenSleepCtrl.Instance.PushScreenLockPrevent();
        
		// <Wait> Join Game Complete.
		m_stu = State.WAIT_JOIN_COMPLETE;
	}
	
	/// <summary>
	/// Only one handler runs per frame. Handlers that wait for a flag simply return until it is
	/// set.
	/// </summary>
	void Update()
	{
		switch(m_stu)
		{
		case State.WAIT_JOIN_COMPLETE: WaitJoinComplete(); break;
		
		case State.INIT: GameInit(); break;
		
		case State.WAIT_SPIN_CLICK: WaitSpinClick(); break;
		
		case State.WAIT_SPIN_ACK: WaitSpinAck(); break;
		
		case State.DO_STOP: DoStop(); break;
		
		case State.SEND_SETTLE: SendSettle(); break;
		
		case State.WAIT_SETTLE_ACK: WaitSettleAck(); break;
		
		case State.SHOW_FEATURE: ShowFeature(); break;
		
		case State.SHOW_LINE_RESULT: ShowLineResult(); break;
		
		case State.SHOW_ALL_SAME_WIN: ShowAllSameWin(); break;
		
		case State.SHOW_FREE_GAME: ShowFreeGame(); break;
		
		case State.WAIT_FREE_END: WaitFreeEnd(); break;
		
		case State.WAIT_LOOP_CB: WaitLoopCb(); break;
		
		case State.SHOW_YOU_WIN: ShowYouWin(); break;
		
		case State.WAIT_MONEY_ROLLING: WaitMoneyRolling(); break;

		default: break;
		}
	}

    /// <summary>
    /// Subscriptions here must mirror the removals in OnDisable, or disabled instances would keep
    /// getting network callbacks.
    /// </summary>
    void OnEnable()
    {
        FaFaFa_Join_Recv.Instance.dgMainSpinAck += onRecvMainSpinAck;
        FaFaFa_Join_Recv.Instance.dgMainSettleAck += onRecvMainSettleAck;

        FaFaFaClient.Instance.delegateJoinOK += onRecvJoin;
        FaFaFaClient.Instance.dgOnMoneyChange += onMoneyChange;
        FaFaFaClient.Instance.dgOnMoneyAdded += onMoneyAdded;

        FaFaFaClient.Instance.dgOnLiveMoneyAdded += onLiveMoneyAdded;

        FaFaFaClient.Instance.dgOnReconnectNotify += onReconnectNotify;

        FaFaFaClient.Instance.m_dgExitThemeCB += OnExitThemeCB;
    }
    
    void OnDisable()
    {
        FaFaFa_Join_Recv.Instance.dgMainSpinAck -= onRecvMainSpinAck;
        FaFaFa_Join_Recv.Instance.dgMainSettleAck -= onRecvMainSettleAck;

        FaFaFaClient.Instance.delegateJoinOK -= onRecvJoin;
        FaFaFaClient.Instance.dgOnMoneyChange -= onMoneyChange;
        FaFaFaClient.Instance.dgOnMoneyAdded -= onMoneyAdded;

        FaFaFaClient.Instance.dgOnLiveMoneyAdded -= onLiveMoneyAdded;

        FaFaFaClient.Instance.dgOnReconnectNotify -= onReconnectNotify;

        FaFaFaClient.Instance.m_dgExitThemeCB -= OnExitThemeCB;
    }

	void WaitJoinComplete()
	{
		if (FaFaFa_GameData.m_bJoinLobbyComplete)
		{
			m_preStu = m_stu;
			m_stu = State.WAIT;
			
			// The reels are shown with the face held in game data at join time, without a spin
			// animation.
			GlobalResource.ReelCtrl.SetReelFaceDirectly(FaFaFa_GameData.mMainReelFace);
			// The bet range arrives as UInt16 values and is widened into an int array for the slot
			// bar.
			List<UInt16> lstBetLevel = FaFaFa_GameData.mThemeInfo.m_vecLineBetRange;
			int[] iBetLevel = new int[lstBetLevel.Count];
			for(int i = 0; i < lstBetLevel.Count; ++i)
				iBetLevel[i] = lstBetLevel[i];

			GlobalResource.BtnCtrl.SlotBar.SetBetLevel(iBetLevel);
			// The first bet level becomes the default. An empty range list would throw
			// IndexOutOfRangeException here.
			GlobalResource.BtnCtrl.SlotBar.SetBetForce(iBetLevel[0]);

			updateUserMoney(FaFaFaClient.Instance.m_userClient.money, true);

			// <Audio> BGM - Main
			GlobalResource.SndMgr.PlayBGM(GlobalResource.SndMgr.BGM_Main);
			FaFaFaClient.Instance.SetLoadingBarReady();

			// [Free Game - Start]
			if (FaFaFa_GameData.mStatusNow == FaFaFa_Protocol.GAME_STU_FREEGAME)
			{
				// When resuming into a free game, the bet shown is mTotalBet / 9 with integer
				// division (mTotalBet 90 gives 10). The machine skips INIT and waits for the free
				// game to clear m_bFreeGameStart.
				GlobalResource.BtnCtrl.SlotBar.SetBetForce(FaFaFa_GameData.mTotalBet / 9);
				FaFaFa_GameData.m_bFreeGameStart = true;
				m_stu = State.WAIT_FREE_END;
				
				msgTrace("█ GameJoinComplete OK. (FreeGame)");
				return;
			}
			// [Main Game - Start]
			m_stu = State.INIT;

			msgTrace("█ GameJoinComplete OK. (MainGame)");
		}
	}
	
	void GameInit()
	{
		m_preStu = m_stu;
		m_stu = State.WAIT;

		// Per-round flags are cleared before buttons are enabled, so stale acks or clicks from the
		// last round cannot advance the new one.
		initFlag();
		m_bIgnoreCheckBtn = m_bAutoSpin;
		// SetMoney reports through m_bCanSpinNext whether the player can afford another spin,
		// which onSpinClick checks.
		GlobalResource.BtnCtrl.SlotBar.SetMoney(FaFaFaClient.Instance.m_userClient.money, out m_bCanSpinNext, m_bIgnoreCheckBtn);
		GlobalResource.BtnCtrl.SlotBar.SetSpinState(IG_SlotBar.SpinState.State_SpinFinish);
		GlobalResource.BtnCtrl.SetBtnState(FaFaFa_BtnController.BtnState.WAIT_SPIN, m_bAutoSpin);

		msgTrace("█ GameInit OK.");
		m_stu = State.WAIT_SPIN_CLICK;
	}
	
	void WaitSpinClick()
	{
		if (m_bSpinStartClicked)
		{
			m_preStu = m_stu;
			m_stu = State.WAIT;
            
			GlobalResource.BtnCtrl.SetBtnState(FaFaFa_BtnController.BtnState.DISABLE, m_bAutoSpin);
			
			// The button money check is bypassed for the rest of the round.
			m_bIgnoreCheckBtn = true;
			initShow();
			// The same division by 9 as on free-game resume, narrowed to ushort. For example, 95
			// becomes 10, and quotients above 65535 wrap.
			FaFaFa_Join_Send.Instance.Send_MainSpinReq((ushort)(FaFaFa_GameData.mTotalBet / 9));
			// Reels start spinning before the server answers; WaitSpinAck later schedules where
			// they land.
			GlobalResource.ReelCtrl.StartMainSpin();
			GlobalResource.SndMgr.PlaySE(GlobalResource.SndMgr.MG_Spin, 1f);
			
			msgTrace("█ MainSpinClick OK.");
			m_stu = State.WAIT_SPIN_ACK;
		}
	}
	
	void WaitSpinAck()
	{
		if (m_bMainSpinAck)
		{
			m_preStu = m_stu;
			m_stu = State.WAIT;
			
			// The bet is taken from the top-bar display only once the server has acked the spin.
			GlobalResource.BtnCtrl.TopBar.AddMoneyNow(-1 * FaFaFa_GameData.mTotalBet);
			
			FaFaFa_GameData.UpdateLineToPrizeIndex();
			FaFaFa_GameData.UpdateScatterIndex();

			float t = 0.5f;
			// Each reel cell gets its stop time, starting at 0.5 s and growing 0.16 s per cell.
			// Cells 0, 1 and 2 stop at 0.5, 0.66 and 0.82 s.
			for(int i = 0; i < FaFaFa_GameData.mMainReelFace.Count; i++)
			{
				GlobalResource.ReelCtrl.StopMainSpinOnIndex(i, FaFaFa_GameData.mMainReelFace[i], t, true);
				// On every third cell (the last of each group of three), the reel-stop sound plays
				// 0.12 s before that cell stops, so cell 2's sound plays at 0.70 s.
				if(i%3 == 2)
				{
					GlobalResource.SndMgr.PlaySEAfterDelay(GlobalResource.SndMgr.Reel_Stop, t-0.12f, 0.63f);
				}
				t += 0.16f;
			}
			
			GlobalResource.BtnCtrl.SetBtnState(FaFaFa_BtnController.BtnState.WAIT_STOP, m_bAutoSpin);
			
			m_stu = State.DO_STOP;
			
			msgTrace("█ MainSpinAck OK.");
		}
	}

	void DoStop()
	{
		// The stop happens on a player stop click or once all reels report finished, whichever
		// comes first.
		if (m_bSpinStopClicked || GlobalResource.ReelCtrl.ReelListSpinFin)
		{
			m_preStu = m_stu;
			m_stu = State.WAIT;
            
			GlobalResource.BtnCtrl.SetBtnState(FaFaFa_BtnController.BtnState.DISABLE, m_bAutoSpin);
			// Forces every reel onto the server face at once, so a player stop cannot leave reels
			// mid-animation.
			GlobalResource.ReelCtrl.StopMainSpinNow(FaFaFa_GameData.mMainReelFace);
			
			// The 0.5 s pause lets the forced stop settle before the settle request is sent.
			StartCoroutine(ieDelayToNextState(State.SEND_SETTLE, 0.5f));
			
			msgTrace("█ DoStop OK.");
		}
	}

	void SendSettle()
	{
		// The state changes at once, so the request is sent only once per round.
		FaFaFa_Join_Send.Instance.Send_MainSettleReq();
		
		m_preStu = m_stu;
		m_stu = State.WAIT_SETTLE_ACK;
		
		msgTrace("█ SendSettle OK.");
	}

	void WaitSettleAck()
	{
		if (m_bMainSettleAck)
		{
			// The branches follow a fixed priority: gold-fa spread, then line wins, then all-same
			// win, then free game, and otherwise no win.
			m_preStu = m_stu;
			m_stu = State.WAIT;
			
			// [Section 1]
			if (FaFaFa_GameData.IsContainGoldFaSpreading())
			{
				m_stu = State.SHOW_FEATURE;
					
				msgTrace("█ SettleAck OK -> Feature");
					
				GlobalResource.SndMgr.PlaySE(GlobalResource.SndMgr.Reel_GoldFaSpread, 0.8f);
					
				// Checks cells 0, 3, 6, 9 and 12, the first cell of each of the five reels, and
				// starts the spread on reel i / 3 wherever the gold symbol sits.
				for (int i = 0; i < 5 * 3; i += 3)
				{
					if (FaFaFa_GameData.mMainReelFace[i] == FaFaFa_Protocol.GAME_SYMBOL_FAGOLD)
					{
						GlobalResource.ReelCtrl.StartGoldFaSpread(i / 3);
					}
				}
			}
			// [Section 2]
			else if (FaFaFa_GameData.mTotalLineWin > 0)
			{
				m_stu = State.SHOW_LINE_RESULT;
				msgTrace("█ SettleAck OK -> LineResult");
			}
			// [Section 3]
			else if (FaFaFa_GameData.mTotalAllSameWin > 0)
			{
				m_stu = State.SHOW_ALL_SAME_WIN;
				msgTrace("█ SettleAck OK -> AllSameWin");
			}
			// [Section 4]
			else if (FaFaFa_GameData.mMainHitFGTimes > 0)
			{
				m_stu = State.SHOW_FREE_GAME;
				msgTrace("█ SettleAck OK -> ShowFreeGame");
			}
			else // [Section 5]
			{
				m_stu = State.INIT;
				msgTrace("█ SettleAck OK -> GameInit(NoWin)");
			}
		}
	}
	
	void ShowFeature()
	{
        // Once the spread ends, the rest of the settle priority is applied, with 0.5, 0.25 or 0.5
        // s delays. With no further win the machine returns to INIT directly.
        if( GlobalResource.ReelCtrl.GoldFaSpreadFin)
		{
			m_preStu = m_stu;
			m_stu = State.WAIT;
			
			// [Section 2]
			if (FaFaFa_GameData.mTotalLineWin > 0)
			{
				StartCoroutine(ieDelayToNextState(State.SHOW_LINE_RESULT, 0.5f));
				msgTrace("█ ShowFeature OK -> LineResult");
			}
			// [Section 3]
			else if (FaFaFa_GameData.mTotalAllSameWin > 0)
			{
				StartCoroutine(ieDelayToNextState(State.SHOW_ALL_SAME_WIN, 0.25f));
				msgTrace("█ ShowFeature OK -> AllSameWin");
			}
			// [Section 4]
			else if (FaFaFa_GameData.mMainHitFGTimes > 0)
			{
				StartCoroutine(ieDelayToNextState(State.SHOW_FREE_GAME, 0.5f));
				msgTrace("█ ShowFeature OK -> ShowFreeGame");
			}
			else
				m_stu = State.INIT;
		}
	}

	void ShowLineResult()
	{
		// iePlayEachLine picks the next state itself when it ends.
		m_preStu = m_stu;
		m_stu = State.WAIT;
			
		// Start Play "Each WinLine In Sequence"
		StartCoroutine(iePlayEachLine(0.45f));
	}
	
	void ShowAllSameWin()
	{
		m_preStu = m_stu;
		m_stu = State.WAIT;
		
		// The prize cells loop for 2.8 s with border animation while iePlayAllSameWin waits.
		GlobalResource.ReelCtrl.StartAllPrizeLoopOnIndex(FaFaFa_GameData.mPrizeSymbolIndex, 2.8f);
		GlobalResource.LineCtrl.SetAllBoarderLoopAniActive(FaFaFa_GameData.mPrizeSymbolIndex, true);
		
		StartCoroutine(iePlayAllSameWin());
	}
	
	void ShowFreeGame()
	{
		// WaitFreeEnd holds until this static flag goes false again; OnExitThemeCB also clears it.
		FaFaFa_GameData.m_bFreeGameStart = true;
		
		m_preStu = m_stu;
		m_stu = State.WAIT_FREE_END;
		
		msgTrace("█ ShowFreeGame OK.");
	}
	
	void WaitFreeEnd()
	{
		if (!FaFaFa_GameData.m_bFreeGameStart)
		{
			m_stu = State.INIT;
			msgTrace("█ FreeGameEnd OK.");
		}
	}

	void ShowYouWin()
	{
		m_preStu = m_stu;
		m_stu = State.WAIT;

		// Multiplier of the round: a win of 900 on a bet of 100 gives 9, which exceeds 8 and plays
		// YouWin. A win of exactly 800 gives 8 and skips it.
		float FloatTotalMul = (float)FaFaFa_GameData.mTotalGameWin / FaFaFa_GameData.mTotalBet;
		if (FloatTotalMul > 8f)
		{
			GlobalResource.WinCtrl.ShowYouWin(FloatTotalMul);
			GlobalResource.WinCtrl.PlayWinNumRoll(FaFaFa_GameData.mTotalGameWin, FloatTotalMul, 0.5f);

			m_stu = State.WAIT_MONEY_ROLLING;
			msgTrace("█ ShowYouWin Start.");
		}
		else
		{
			// No need to play "YouWin" animation.
			m_stu = State.WAIT_LOOP_CB;
			msgTrace("█ ShowYouWin OK. (NoAnimate)");
		}
	}
	
	void WaitMoneyRolling()
	{
		if (m_bShowYouWinOK && m_bMoneyRollingOK)
		{
			// The top-bar money is resynced from the client's value after the rolling animation.
			updateUserMoney(FaFaFaClient.Instance.m_userClient.money, true);
			
			m_preStu = m_stu;
			// Auto spin goes through WAIT_LOOP_CB to pick up its delay, while manual play goes
			// straight to INIT.
			m_stu = (m_bAutoSpin)? State.WAIT_LOOP_CB : State.INIT;
			
			msgTrace("█ ShowYouWin/Money OK -> GameInit.");
		}
	}

	void WaitLoopCb()
	{
		m_preStu = m_stu;
		m_stu = State.WAIT;
		
		// The money check is again skipped only in auto spin, as GameInit also does.
		m_bIgnoreCheckBtn = m_bAutoSpin;
		
		// [AutoSpin Flow]
		if (m_bAutoSpin)
		{
			// Delay 1.95 Seconds -> GameInit.
			StartCoroutine(ieDelayToNextState(State.INIT, 1.95f));
		}
		else
		{
			m_stu = State.INIT;
		}
		
		msgTrace("█ WaitLoopCb OK -> GameInit.");
	}

	// -----------------------------------------------------------
	
	IEnumerator ieDelayToNextState(State nextState, float second)
	{
		// Parking in WAIT keeps Update from re-running the caller during the wait.
		// StopAllCoroutines in the exit and reconnect handlers drops any pending transition.
		m_stu = State.WAIT;
		
		yield return new WaitForSeconds(second);
		
		m_stu = nextState;
	}
	
	/// <summary>
	/// For each winning line in turn, all reels are masked, the line is drawn and only that line's
	/// cells are unmasked. Each line holds for eachLineSecond plus 0.01 s, so three winning lines
	/// at 0.45 s take 1.38 s.
	/// </summary>
	IEnumerator iePlayEachLine(float eachLineSecond)
	{
		// <Play> [Each LineWin (00 ~ 17)]
		for (int i = 0; i < FaFaFa_GameData.LINE_MAX; i++)
		{
			// Lines with no win are skipped without any wait.
			if (FaFaFa_GameData.mLineWins[i] > 0)
			{
				// <Mask> All Reels.
				GlobalResource.ReelCtrl.SetMaskAll(true);
				
				GlobalResource.LineCtrl.ShowWinLine(i
													, FaFaFa_GameData.mLineWins[i]
											        , FaFaFa_GameData.mLineNums[i]
											        , eachLineSecond);
				
				// <UnMask> Each Reel Index
				for (int j = 0; j < FaFaFa_GameData.mLineNums[i]; j++)
				{
					// GetReelIndexByLineInfo maps position j on line i to a reel cell index. Only
					// the first mLineNums[i] positions are unmasked.
					GlobalResource.ReelCtrl.SetMaskOnIndex(FaFaFa_GameData.GetReelIndexByLineInfo(i, j), false);
				}
				
				yield return new WaitForSeconds(eachLineSecond+ 0.01f);
			}
		}
		
		// <Play> [All Prize Symbol Combine]
		GlobalResource.ReelCtrl.SetMaskAll(true);
		// After the single lines, every prize cell is unmasked and looped together with borders
		// and win lights.
		GlobalResource.ReelCtrl.StartAllPrizeLoopOnIndex(FaFaFa_GameData.mPrizeSymbolIndex, 2.8f);
		GlobalResource.ReelCtrl.SetMaskOnIndex(FaFaFa_GameData.mPrizeSymbolIndex, false);
		
		GlobalResource.LineCtrl.SetAllBoarderLoopAniActive(FaFaFa_GameData.mPrizeSymbolIndex, true);
		GlobalResource.LineCtrl.SetAllWinLightFlashActive(FaFaFa_GameData.mPrizeLightIndex, true);
		
		yield return new WaitForSeconds(0.05f);
		
		// <Complete> [Play LineSpecial - After All Line Combine Complete]
		if (FaFaFa_GameData.mMainHitFGTimes > 0)
		{
			// A free-game hit takes priority over the YouWin check and waits 2 s before switching.
			yield return new WaitForSeconds(2f);
			
			m_stu = State.SHOW_FREE_GAME;
			msgTrace("█ LineResult OK -> ShowFreeGame");
			
			yield break;
		}
		
		// <Show> [Play YouWin Animation Directly]
		float TotalMul = (float)FaFaFa_GameData.mTotalGameWin / FaFaFa_GameData.mTotalBet;
		// The same greater-than-8 multiplier check as in ShowYouWin. Only a big win reaches
		// SHOW_YOU_WIN; otherwise the coroutine ends in WAIT_LOOP_CB.
		if (TotalMul > 8f)
		{
			yield return new WaitForSeconds(1.5f);
			
			m_stu = State.SHOW_YOU_WIN;
			msgTrace("█ LineResult OK -> ShowYouWin");
			
			yield break;
		}
		
		// <Loop> - NoNeedToPlay Animation Directly -> [WinCB - Show Money Rolling]
		m_stu = State.WAIT_LOOP_CB;
		
		msgTrace("█ LineResult OK -> WaitLoopCB");
	}

	IEnumerator iePlayAllSameWin()
	{
		// Waits 2.2 s for the prize loop started in ShowAllSameWin, then shows the all-same banner
		// for 3.5 s before rolling the number.
		yield return new WaitForSeconds(2.2f);
		
		GlobalResource.WinCtrl.ShowAllSameWin(FaFaFa_GameData.GetAllSameWinSymbolID());
		
		yield return new WaitForSeconds(3.5f);

		GlobalResource.WinCtrl.PlayWinNumRoll(FaFaFa_GameData.mTotalGameWin, 100f, 0.5f);
		
		GlobalResource.BtnCtrl.SlotBar.SetWinMoneyNow(FaFaFa_GameData.mTotalAllSameWin);
		
		// WaitMoneyRolling starts polling here, but it cannot leave until onShowYouWinOK below and
		// the roll-finished callback have both fired.
		m_stu = State.WAIT_MONEY_ROLLING;
		
		msgTrace("█ PlayAllSameWin OK.");
		
		yield return new WaitForSeconds(2f);
		
		// This path never calls WinCtrl.ShowYouWin, so it raises the YouWin flag itself after 2 s.
		onShowYouWinOK();
	}
	
	// -----------------------------------------------------------
	
	// <Console> MessageTrace.
	private void msgTrace(string msg)
	{
		DebugConsole.Log(msg, Color.white);
	}
	
	private void updateUserMoney(int money, bool rightNow)
	{
		msgTrace("Private: UpdateUserMoney()");
		
		// Every caller shown here passes true and takes the SetMoneyNow path.
		if (rightNow)
		{
			GlobalResource.BtnCtrl.TopBar.SetMoneyNow(money);
		}
		else
		{
			GlobalResource.BtnCtrl.TopBar.SetMoney(money);
		}
	}
	
	// <Init> Initial All Flag.
	private void initFlag()
	{
		// Called only from GameInit. It resets ack, click and animation flags but leaves
		// m_bCanSpinNext and m_bIgnoreCheckBtn.
		msgTrace("Private: InitFlag()");
		
		m_bMainSpinAck = false;
		m_bMainSettleAck = false;
		
		m_bSpinStartClicked = false;
		m_bSpinStopClicked = false;
		
		m_bShowYouWinOK = false;
		m_bMoneyRollingOK = false;
	}
	
	// <Init> Initial All Show.
	private void initShow()
	{
		// Clears the previous round's win display, sounds, prize loops, reel state, YouWin panel,
		// borders and lights. It runs at spin start and on bet change.
		msgTrace("Private: InitShow()");
		GlobalResource.BtnCtrl.SlotBar.SetWinMoneyNow(0);

		// <Audio> All SE - Stop & WinLine - Sound reset
		GlobalResource.SndMgr.StopAllSE();
		GlobalResource.SndMgr.ResetLineSound();
		
        GlobalResource.ReelCtrl.StopAllPrizeLooping(FaFaFa_GameData.mMainReelFace);

        GlobalResource.ReelCtrl.ReelListInit();
		
		GlobalResource.WinCtrl.CloseYouWin();
		
		GlobalResource.LineCtrl.SetAllBoarderLoopAniActive(FaFaFa_GameData.mPrizeSymbolIndex, false);
		GlobalResource.LineCtrl.SetAllWinLightFlashActive(FaFaFa_GameData.mPrizeLightIndex, false);
	}
	
    /// <summary>
    /// A balance below m_minGate fails. A positive m_maxGate fails when the balance is at or above
    /// it (max 1000, balance 1000 fails), and a maxGate of 0 or less means no upper limit.
    /// </summary>
    private bool checkMaxMinGate(bool bShowMsg = true)
    {
        // check lower limit
        if (FaFaFa_GameData.mThemeInfo.m_minGate > FaFaFaClient.Instance.m_userClient.money)
        {
            if(bShowMsg)
                TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Critical, TopViewModel.MessageUI_BtnType.OnlyConfirm, GameErrorCode.instance.GetMsg(GameErrorCode.JOINGAME_MONEY_IS_BELOW_MINIMUM));
            return false;
        }

        // check upper limit
        if (FaFaFa_GameData.mThemeInfo.m_maxGate > 0 && FaFaFa_GameData.mThemeInfo.m_maxGate <= FaFaFaClient.Instance.m_userClient.money)
        {
            if(bShowMsg)
                TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Critical, TopViewModel.MessageUI_BtnType.OnlyConfirm, GameErrorCode.instance.GetMsg(GameErrorCode.JOINGAME_MONEY_IS_ABOVE_MAXIMUM));
            return false;
        }
        return true;
    }

	// =======================================================
	
	public void onSpinClick(int totalbet)
	{
		// [Spin - Start]
		if (m_stu == State.WAIT_SPIN_CLICK)
		{
			// [Check Money Enough - Max & Min]
            if (!m_bCanSpinNext || !checkMaxMinGate(true))
            {
				// Because of short-circuit evaluation, the gate check and its message run only
				// when SetMoney allowed the spin.
				msgTrace("<Button> OnSpinClick: Can't Spin.");
				
				return;
			}
			
			// The bet set here is used for the spin request, the deduction and the win multiplier
			// of this round.
			FaFaFa_GameData.mTotalBet = totalbet;
			GlobalResource.GameInfoObj.SetActive(false);
			m_bSpinStartClicked = true;
			
			msgTrace("<Button> OnSpinClick: StartSpin.");
		}
		
		// [Spin - Stop]
		if (m_stu == State.DO_STOP)
		{
			// Outside WAIT_SPIN_CLICK and DO_STOP, presses are ignored.
			m_bSpinStopClicked = true;
			
			GlobalResource.SndMgr.StopAllSE();
			GlobalResource.SndMgr.PlaySE(GlobalResource.SndMgr.MG_DoStop, 0.63f);
			
			msgTrace("<Button> OnSpinClick: DoStop.");
		}
	}
	
	public void onAutoSpinStateChg(bool bInAutoSpin)
	{
		msgTrace("<Button> OnAutoSpinState:" + bInAutoSpin);
		
		// The new mode takes effect at the next GameInit or round end; the current round keeps
		// running.
		m_bAutoSpin = bInAutoSpin;
		GlobalResource.GameInfoObj.SetActive(false);
		
		GlobalResource.BtnCtrl.SlotBar.SetAutoSpinBtnActive(bInAutoSpin);
	}

    public void onBtnHomeClick()
    {
        FaFaFaClient.Instance.Leave();

        // Reconnect is enabled again after leaving the game.
        ClientNetwork.Instance.m_bEnableReconnect = true;
    }

	public void onBetRangeBtnClick()
	{
		// Bet changes are accepted only between rounds. Re-running SetMoney refreshes
		// m_bCanSpinNext for the new bet.
		if (m_stu == State.WAIT_SPIN_CLICK)
		{
			initShow();
			GlobalResource.BtnCtrl.SlotBar.SetMoney(FaFaFaClient.Instance.m_userClient.money, out m_bCanSpinNext, m_bIgnoreCheckBtn);
			GlobalResource.GameInfoObj.SetActive(false);
			GlobalResource.SndMgr.PlaySE(GlobalResource.SndMgr.MG_Bet, 0.63f);
		}
	}
	
	public void onInfoClick()
	{
		GlobalResource.SndMgr.PlaySE(GlobalResource.SndMgr.MG_InfoClose, 0.3f);

		// Toggles the info panel; spin, bet and auto-spin actions also hide it.
		if (GlobalResource.GameInfoObj.activeSelf)
			GlobalResource.GameInfoObj.SetActive(false);
		else
			GlobalResource.GameInfoObj.SetActive(true);
	}

    private void OnExitThemeCB()
    {
        // Pending coroutines are stopped and the machine parks in WAIT. With the join flag
        // cleared, only onReconnectNotify restarts it here.
        StopAllCoroutines();
        FaFaFa_GameData.m_bJoinLobbyComplete = false;
        FaFaFa_GameData.m_bFreeGameStart = false;
        m_stu = State.WAIT;
    }

	public void onPerLineShow(int index)
	{
		// if in free game, don't need to show.
		if (m_stu == State.WAIT_FREE_END)
			return;
		
		int total = 0;
		for(int i = 0; i <= index; i++)
		{
			total += FaFaFa_GameData.mLineWins[i];
		}
		
		GlobalResource.BtnCtrl.SlotBar.SetWinMoneyNow(total);
		GlobalResource.BtnCtrl.TopBar.AddMoneyNow(FaFaFa_GameData.mLineWins[index]);
	}
	
	public void onShowYouWinOK()
	{
		m_bShowYouWinOK = true;
	}
	
	public void onWinMoneyAniOK()
	{
		m_bMoneyRollingOK = true;
	}

    public void onReconnectNotify()
    {
        // Drops any pending timed transition, re-registers the client and waits for the join to
        // complete again.
        StopAllCoroutines();
        FaFaFa_GameData.m_bJoinLobbyComplete = false;

        ClientNetwork.Instance.RegistGameClient(FaFaFaClient.Instance, m_iGameID, m_sGameName);
        m_stu = State.WAIT_JOIN_COMPLETE;
    }

    public void onRecvJoin()
    {
        updateUserMoney(FaFaFaClient.Instance.m_userClient.money, true);
        GlobalResource.BtnCtrl.TopBar.SetAllBtnsDisable(true);
    }
	
	public void onRecvMainSpinAck()
	{
		// Both ack handlers only set flags; the waiting handler acts on the next Update.
		m_bMainSpinAck = true;
	}
	
	public void onRecvMainSettleAck()
	{
		m_bMainSettleAck = true;
	}

	public void onMoneyChange(int money)
	{

	}
	
	public void onMoneyAdded(int money, int addMoney)
	{
		// Stores the amount, then applies it at once through addUserMoney.
		m_iAddMoney = addMoney;
        addUserMoney();
	}

	public void onLiveMoneyAdded(int money, int addMoney) {
		m_iAddMoney = addMoney;
		// The live top-up is held in m_iAddMoney and addUserMoney is passed as the confirm
		// dialog's callback.
		TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Critical, TopViewModel.MessageUI_BtnType.OnlyConfirm, "LiveMoneyAdded : "+addMoney , addUserMoney );
	}
	
	private void addUserMoney() {
		// The pending amount is zeroed after it is added, and SetMoney recomputes m_bCanSpinNext
		// for the new balance.
		GlobalResource.BtnCtrl.TopBar.AddMoney(m_iAddMoney);
		m_iAddMoney = 0;
		GlobalResource.BtnCtrl.SlotBar.SetMoney(FaFaFaClient.Instance.m_userClient.money, out m_bCanSpinNext, m_bIgnoreCheckBtn);
	}
}
