/*
 * Runs one client's side of a repeating betting round as a per-frame state machine. Update looks
 * only at mStateNow: each state handler polls a flag and moves to the next state once its
 * condition is met. The flags are set by network callbacks wired in OnEnable, and coroutines
 * handle timed steps. While the state is WAIT, Update does nothing and a coroutine or callback
 * sets the next state. Each round goes through betting, a final bet send and acknowledgement, the
 * drawing, shark playback, the result and an optional win display, then a fade back to waiting for
 * the next begin-bet message.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Drives the round flow across the panel, food, shark, history, effect and win controllers
/// assigned in the Inspector. Only this class writes mStateNow.
/// </summary>
public class Shark_MainGame : MonoBehaviour
{
	public Shark_BetPanelCtrl BetPanelCtrl;
	public Shark_FoodInstanceCtrl FoodCtrl;
	public Shark_SharkCtrl SharkCtrl;
	public Shark_HistoryCtrl HistoryCtrl;
	public Shark_EffectCtrl EffectCtrl;
	public Shark_WinCtrl WinCtrl;
	public GameObject InfoPageObj;
	/// <summary>
	/// Passed with m_sGameName to RegistGameClient in Start and again in onReconnectNotify.
	/// </summary>
	private int m_iGameID = 3703;
	private string m_sGameName = "IG_CrazyShark";
	/// <summary>
	/// Starts true so the first begin-bet message is accepted. It is false only while a bet timer
	/// is counting. The round moves out of betting once it is true again.
	/// </summary>
	private bool bIsTimeUp = true;
	/// <summary>
	/// Read by Update and by the network callbacks, which ignore messages that arrive in the wrong
	/// state. Written both by the state handlers and by coroutines.
	/// </summary>
	private Shark_MainGame.State mStateNow = Shark_MainGame.State.NONE;
	/// <summary>
	/// Written on each transition made by a state handler. Transitions made by coroutines leave it
	/// unchanged.
	/// </summary>
	private Shark_MainGame.State mStatePrev = Shark_MainGame.State.NONE;
	/// <summary>
	/// Holds a pending amount to add until addUserMoney applies it and sets it back to zero.
	/// </summary>
	private int m_iAddMoney;
	/// <summary>
	/// Seconds left in the current bet timer. It is set to the full bet time when ieBetTimer starts
	/// and counts down to 0.
	/// </summary>
	private uint remainTime;
	/// <summary>
	/// Each bRecv flag is set by a network callback and consumed by polling in Update. initFlag
	/// clears them all at the start of each round.
	/// </summary>
	private bool bRecvGameBeginBet;
	private bool bRecvGamePrepareDraw;
	private bool bRecvGameDraw;
	private bool bRecvGameResult;
	private bool bRecvUpdateBet;
	private bool bRecvFinalRollAck;
	private void Start()
	{
		// Registers the network client only outside local mode, and only if the lobby is not
		// already joined. onReconnectNotify repeats this after the join flags are cleared.
		if (!iG_cmdSender.Instance.isLocalMode)
		{
			if (!Shark_GameData.bJoinLobbyComplete)
			{
				ClientNetwork.Instance.RegistGameClient(Shark.SharkClient.Instance, this.m_iGameID, this.m_sGameName);
			}
		}
		this.BetPanelCtrl.TopBar.SetAllBtnsDisable(true);
		this.BetPanelCtrl.TopBar.SetHomeBtnClickedCB(new HomeBtnClickedCB(this.onBtnHomeClick));
		this.BetPanelCtrl.TopBar.SetInfoBtnClickedCB(new InfoBtnClickedCB(this.onInfoClick));
		iG_ScreenSleepCtrl.Instance.PushScreenLockPrevent();
		this.mStateNow = Shark_MainGame.State.WAIT_JOIN_LOBBY_COMPLETE;
	}
	/// <summary>
	/// There is no case for WAIT or NONE, so those states keep the machine idle until something
	/// outside Update changes mStateNow.
	/// </summary>
	private void Update()
	{
		switch (this.mStateNow)
		{
		case Shark_MainGame.State.WAIT_JOIN_LOBBY_COMPLETE:
			this.WaitJoinLobbyComplete();
			break;
		case Shark_MainGame.State.WAIT_JOIN_ROOM_COMPLETE:
			this.WaitJoinRoomComplete();
			break;
		case Shark_MainGame.State.INIT:
			this.GameInit();
			break;
		case Shark_MainGame.State.WAIT_NEXT_ROUND:
			this.WaitNextRound();
			break;
		case Shark_MainGame.State.GAME_BETTING:
			this.GameBetting();
			break;
		case Shark_MainGame.State.GAME_PREPAREDRAWING:
			this.GamePrepareDrawing();
			break;
		case Shark_MainGame.State.WAIT_ROLL_ACK:
			this.WaitRollAck();
			break;
		case Shark_MainGame.State.GAME_DRAWING:
			this.GameDrawing();
			break;
		case Shark_MainGame.State.GAME_SHARK_PLAYING:
			this.GameSharkPlaying();
			break;
		case Shark_MainGame.State.GAME_RESULTING:
			this.GameResulting();
			break;
		case Shark_MainGame.State.SHOW_YOU_WIN:
			this.ShowYowWin();
			break;
		case Shark_MainGame.State.WAIT_MONEY_ROLLING:
			this.WaitMoneyRolling();
			break;
		case Shark_MainGame.State.WAIT_FADEIN:
			this.WaitFadeIn();
			break;
		}
	}
	/// <summary>
	/// Resets shared game data and then subscribes to every client and receiver event this class
	/// handles. OnDisable undoes both steps in the same order. Removal with a new delegate instance
	/// works because delegates compare equal by target and method.
	/// </summary>
	private void OnEnable()
	{
		Shark_GameData.ResetDataValue();
		Shark.SharkClient.Instance.delegateJoinOK += new Shark.SharkClient.delegateDef(this.onRecvJoin);
		Shark.SharkClient.Instance.dgOnMoneyChange += new Shark.SharkClient.dgMoneyChange(this.onMoneyChange);
		Shark.SharkClient.Instance.dgOnMoneyAdded += new Shark.SharkClient.dgMoneyAdd(this.onMoneyAdded);
		Shark.SharkClient.Instance.dgOnLiveMoneyAdded += new Shark.SharkClient.dgMoneyAdd(this.onLiveMoneyAdded);
		Shark.SharkClient.Instance.dgOnReconnectNotify += new Shark.SharkClient.delegateDef(this.onReconnectNotify);
		Shark.SharkClient.Instance.m_dgExitThemeCB += new Shark.SharkClient.dgExitThemeCB(this.OnExitThemeCB);
		Shark_Join_Recv.Instance.dgUpdateBet += new Shark_Join_Recv.delegateDef(this.onRecvUpdateBet);
		Shark_Join_Recv.Instance.dgFinalRollAck += new Shark_Join_Recv.delegateDef(this.onRecvFinalRollAck);
		Shark_Join_Recv.Instance.dgGameBetting += new Shark_Join_Recv.delegateDef(this.onRecvBeginBet);
		Shark_Join_Recv.Instance.dgGamePrepareDrawing += new Shark_Join_Recv.delegateDef(this.onRecvPrepareDraw);
		Shark_Join_Recv.Instance.dgGameDrawing += new Shark_Join_Recv.delegateDef(this.onRecvDraw);
		Shark_Join_Recv.Instance.dgGameResulting += new Shark_Join_Recv.delegateDef(this.onRecvResult);
	}
	private void OnDisable()
	{
		Shark_GameData.ResetDataValue();
		Shark.SharkClient.Instance.delegateJoinOK -= new Shark.SharkClient.delegateDef(this.onRecvJoin);
		Shark.SharkClient.Instance.dgOnMoneyChange -= new Shark.SharkClient.dgMoneyChange(this.onMoneyChange);
		Shark.SharkClient.Instance.dgOnMoneyAdded -= new Shark.SharkClient.dgMoneyAdd(this.onMoneyAdded);
		Shark.SharkClient.Instance.dgOnLiveMoneyAdded -= new Shark.SharkClient.dgMoneyAdd(this.onLiveMoneyAdded);
		Shark.SharkClient.Instance.dgOnReconnectNotify -= new Shark.SharkClient.delegateDef(this.onReconnectNotify);
		Shark.SharkClient.Instance.m_dgExitThemeCB -= new Shark.SharkClient.dgExitThemeCB(this.OnExitThemeCB);
		Shark_Join_Recv.Instance.dgUpdateBet -= new Shark_Join_Recv.delegateDef(this.onRecvUpdateBet);
		Shark_Join_Recv.Instance.dgFinalRollAck -= new Shark_Join_Recv.delegateDef(this.onRecvFinalRollAck);
		Shark_Join_Recv.Instance.dgGameBetting -= new Shark_Join_Recv.delegateDef(this.onRecvBeginBet);
		Shark_Join_Recv.Instance.dgGamePrepareDrawing -= new Shark_Join_Recv.delegateDef(this.onRecvPrepareDraw);
		Shark_Join_Recv.Instance.dgGameDrawing -= new Shark_Join_Recv.delegateDef(this.onRecvDraw);
		Shark_Join_Recv.Instance.dgGameResulting -= new Shark_Join_Recv.delegateDef(this.onRecvResult);
	}
	/// <summary>
	/// Sends the join-room request once the lobby join is done, then sets up the bet buttons before
	/// moving on to wait for the room.
	/// </summary>
	private void WaitJoinLobbyComplete()
	{
		if (Shark_GameData.bJoinLobbyComplete)
		{
			Shark_Join_Send.Instance.Send_JoinRoomReq(true, 0u);
			// Chip values are fixed multiples of the theme ratio. For example, a ratio of 5 gives
			// 5, 50, 100, 250 and 500.
			int ratio = (int)Shark_GameData.mThemeInfo.mRatio;
			this.BetPanelCtrl.SetBetRange(new int[]
			{
				1 * ratio,
				10 * ratio,
				20 * ratio,
				50 * ratio,
				100 * ratio
			}, (int)Shark_GameData.mThemeInfo.mRatio);
			this.BetPanelCtrl.SetBtnState(Shark_BetPanelCtrl.BtnState.DISABLE);
			this.mStatePrev = this.mStateNow;
			this.mStateNow = Shark_MainGame.State.WAIT_JOIN_ROOM_COMPLETE;
			this.msgTrace("★ JoinLobbyComplete.");
		}
	}
	/// <summary>
	/// Marks the loading bar ready once the room is joined, then hands over to INIT.
	/// </summary>
	private void WaitJoinRoomComplete()
	{
		if (Shark_GameData.bJoinRoomComplete)
		{
			Shark.SharkClient.Instance.SetLoadingBarReady();
			this.mStatePrev = this.mStateNow;
			this.mStateNow = Shark_MainGame.State.INIT;
			this.msgTrace("★ JoinRoomComplete.");
		}
	}
	/// <summary>
	/// Waits until the food objects are generated, because the shark controller and the food
	/// callbacks both need FoodList filled.
	/// </summary>
	private void GameInit()
	{
		if (this.FoodCtrl.GenerateFin)
		{
			Shark_SoundMgr.Instance.PlayBGM(Shark_SoundMgr.Instance.BGM_Wait, 0.7f);
			this.EffectCtrl.StartBlackFadeOut(1f);
			this.EffectCtrl.SetMsgBoardInfo(Shark_EffectCtrl.MsgType.WAIT_NEXT);
			this.BetPanelCtrl.SetBtnState(Shark_BetPanelCtrl.BtnState.WAIT_NEXT);
			this.HistoryCtrl.GenerateHistory(Shark_GameData.mHsTableFish, Shark_GameData.mHsTableShark);
			this.updateUserMoney(Shark.SharkClient.Instance.m_userClient.money, true);
			this.SharkCtrl.SetFoodList(this.FoodCtrl.FoodList);
			this.SharkCtrl.dgOnSilverSharkEmit = new Shark_SharkCtrl.delegateDef(this.onSilverSharkItemEmit);
			// Hooks every food item's die and emit events, so those events update the matching bet
			// items through onFoodItemDie and onFoodItemEmit.
			for (int i = 0; i < this.FoodCtrl.FoodList.Count; i++)
			{
				this.FoodCtrl.FoodList[i].dgOnFoodDie = new Shark_FoodInstance.delegateDef(this.onFoodItemDie);
				this.FoodCtrl.FoodList[i].dgOnFoodEmit = new Shark_FoodInstance.delegateDef(this.onFoodItemEmit);
			}
			this.mStatePrev = this.mStateNow;
			this.mStateNow = Shark_MainGame.State.WAIT_NEXT_ROUND;
			this.msgTrace("★ GameInit.");
		}
	}
	/// <summary>
	/// Starts a round once a begin-bet message has been received, which also covers a message that
	/// arrived earlier during WaitFadeIn. It resets the round's visuals, odds, history and food
	/// motion, then enters betting.
	/// </summary>
	private void WaitNextRound()
	{
		if (this.bRecvGameBeginBet)
		{
			// Clears every receive flag, bRecvGameBeginBet included, so the next round needs a new
			// begin-bet message.
			this.initFlag();
			Shark_SoundMgr.Instance.PlayBGM(Shark_SoundMgr.Instance.BGM_Bet[Shark_GameData.mBackGroundPicNo], 0.7f);
			this.BetPanelCtrl.ClearAllBet();
			this.EffectCtrl.ClearAllInfo();
			this.SharkCtrl.ClearAllShark();
			this.EffectCtrl.StartBlackFadeOut(0.5f);
			this.EffectCtrl.SetMsgBoardInfo(Shark_EffectCtrl.MsgType.PLACE_BET);
			this.EffectCtrl.SetMapIndex(Shark_GameData.mBackGroundPicNo);
			this.EffectCtrl.SetMinBetMsg(true, (int)Shark_GameData.mThemeInfo.mVecMinBet[0]);
			this.EffectCtrl.UpdateGameBetInfo();
			this.EffectCtrl.UpdateRoomInfo();
			this.BetPanelCtrl.SetBetPanelInCorner(false);
			this.BetPanelCtrl.SetOddsTable(Shark_GameData.mOddsTable);
			this.BetPanelCtrl.SetBtnState(Shark_BetPanelCtrl.BtnState.BET);
			this.HistoryCtrl.SetHistoryActive(true);
			// uint.MaxValue in mResultFish means there is no earlier result yet, so no history
			// entry is added.
			if (Shark_GameData.mResultFish != uint.MaxValue)
			{
				this.HistoryCtrl.UpdateNewHistoryInfo(Shark_GameData.mResultFish, Shark_GameData.mResultShark, 0.5f);
			}
			// Pairs each bet item with the roll-count table by index, so the table needs at least
			// as many entries as BetItemList.
			for (int i = 0; i < this.BetPanelCtrl.BetItemList.Count; i++)
			{
				this.BetPanelCtrl.BetItemList[i].SetRecordInfo((int)Shark_GameData.mRollCountTable[i]);
			}
			// Picks each fish's starting path frame from the shared frame number, the fish index
			// and the elapsed bet seconds, so clients that join partway through still line up.
			for (int j = 0; j < this.FoodCtrl.FoodList.Count; j++)
			{
				// Elapsed seconds are mBetTime minus remainTime. For example, with mFrameNum 100,
				// j = 2, bet time 30 and remainTime 28, the value is 100 + 176 + 48 = 324, and 324
				// % 1800 = 324. That result is then divided by CutOffNumber.
				int fNum = (int)(Shark_GameData.mFrameNum + j * 88 + (Shark_GameData.mThemeInfo.mBetTime - this.remainTime) * 24u) % 1800;
				this.FoodCtrl.FoodList[j].StartWandering((int)Shark_GameData.mListFishPathNo[j], fNum / this.FoodCtrl.CutOffNumber);
			}
			this.EffectCtrl.SetTimerActive(true);
			this.mStatePrev = this.mStateNow;
			this.mStateNow = Shark_MainGame.State.GAME_BETTING;
			this.msgTrace("★ NextRound Start.");
		}
	}
	/// <summary>
	/// Betting ends when the local timer runs out or the server sends prepare-draw, whichever comes
	/// first.
	/// </summary>
	private void GameBetting()
	{
		if (this.bIsTimeUp || this.bRecvGamePrepareDraw)
		{
			this.EffectCtrl.SetTimerActive(false);
			this.EffectCtrl.SetMinBetMsg(false, 0);
			this.mStatePrev = this.mStateNow;
			this.mStateNow = Shark_MainGame.State.GAME_PREPAREDRAWING;
			this.msgTrace("★ No More Bet.");
		}
	}
	/// <summary>
	/// Once prepare-draw has arrived, sends the final bet and records whether this client placed
	/// one.
	/// </summary>
	private void GamePrepareDrawing()
	{
		if (this.bRecvGamePrepareDraw)
		{
			// A positive total clears the change flag so the timer does not send again, and saves
			// the bet for later reuse.
			if (this.BetPanelCtrl.CurrentTotalBetMoney > 0)
			{
				this.BetPanelCtrl.IsBetChange = false;
				this.BetPanelCtrl.SetBtnState(Shark_BetPanelCtrl.BtnState.DRAW_HAVEBET);
				this.BetPanelCtrl.SavePreviousBet();
			}
			else
			{
				this.BetPanelCtrl.SetBtnState(Shark_BetPanelCtrl.BtnState.DRAW_NOBET);
			}
			// The first argument is true here for the final send. The periodic sends in ieBetTimer
			// pass false.
			Shark_Join_Send.Instance.Send_RollReq(true, this.BetPanelCtrl.CurrentTotalBetMoney, this.BetPanelCtrl.CurrentBetID, this.BetPanelCtrl.CurrentBetAmount);
			this.EffectCtrl.SetMinBetMsg(false, 0);
			this.mStatePrev = this.mStateNow;
			this.mStateNow = Shark_MainGame.State.WAIT_ROLL_ACK;
			this.msgTrace("★ Game Prepare Draw. (Bet Sent)");
		}
	}
	/// <summary>
	/// Waits for the server's acknowledgement of the final bet. If a draw message arrives before
	/// the acknowledgement, the client leaves the game with an error instead.
	/// </summary>
	private void WaitRollAck()
	{
		if (this.bRecvFinalRollAck)
		{
			// The server's confirmed total decides success. A local bet with a zero confirmed
			// total is taken as rejected, given back on the top bar and cleared.
			if (Shark_GameData.mTotalBet > 0)
			{
				this.EffectCtrl.SetMsgBoardInfo(Shark_EffectCtrl.MsgType.BET_SENT_SUCCESS);
				this.msgTrace("★ Roll Ack. (Have Bet)");
			}
			else
			{
				if (this.BetPanelCtrl.CurrentTotalBetMoney > 0)
				{
					this.BetPanelCtrl.TopBar.AddMoneyNow(this.BetPanelCtrl.CurrentTotalBetMoney);
					this.BetPanelCtrl.ClearAllBet();
					this.EffectCtrl.SetMsgBoardInfo(Shark_EffectCtrl.MsgType.BET_SENT_FAILED);
					TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Critical, TopViewModel.MessageUI_BtnType.OnlyConfirm, igamingslib.GameErrorCode.instance.GetMsg((uint)igamingslib.GameErrorCode.ERRORID_CLIENT_MONEY_ERROR), null, null, 0, null);
					this.msgTrace("★ Roll Ack. (Bet Error)");
				}
				else
				{
					this.msgTrace("★ Roll Ack. (No Bet)");
				}
			}
			// Stops the bet timer coroutine if it is still running. bIsTimeUp is then set by hand,
			// so the next begin-bet is accepted.
			base.StopAllCoroutines();
			this.bIsTimeUp = true;
			this.mStatePrev = this.mStateNow;
			this.mStateNow = Shark_MainGame.State.WAIT;
			base.StartCoroutine(this.iePrepareDrawing());
		}
		// This check runs only when the acknowledgement is still missing. The state goes to WAIT
		// without any coroutine, so only the callbacks in the message or a reconnect move on from
		// here.
		if (!this.bRecvFinalRollAck && this.bRecvGameDraw)
		{
			Shark.SharkClient.Instance.Leave();
			TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Critical, TopViewModel.MessageUI_BtnType.OnlyConfirm, igamingslib.GameErrorCode.instance.GetMsg((uint)igamingslib.GameErrorCode.SERVER_RESPONSE_ERROR), new TopViewModel.TopMenuEventDelegate(Shark.SharkClient.Instance.OnReturnSelectGame), null, 0, null);
			this.mStateNow = Shark_MainGame.State.WAIT;
			this.msgTrace("★ Error: No Bet Ack.(Recv Game Drawing)");
		}
	}
	/// <summary>
	/// Updates the draw info and the odds of bet items 11 and 12, scatters the food, then starts
	/// the shark sequence. It moves straight to polling for the end of shark playback.
	/// </summary>
	private void GameDrawing()
	{
		if (this.bRecvGameDraw)
		{
			this.EffectCtrl.UpdateGameDrawInfo();
			// Bet items 11 and 12 take their values from mOddsGoldenShark and mOddsKingShark,
			// which arrive with the draw message.
			this.BetPanelCtrl.BetItemList[11].SetNewBetValue((int)Shark_GameData.mOddsGoldenShark);
			this.BetPanelCtrl.BetItemList[12].SetNewBetValue((int)Shark_GameData.mOddsKingShark);
			for (int i = 0; i < this.FoodCtrl.FoodList.Count; i++)
			{
				this.FoodCtrl.FoodList[i].StartEscaping();
			}
			base.StartCoroutine(this.iePrepareForSharkPlaying());
			this.mStatePrev = this.mStateNow;
			this.mStateNow = Shark_MainGame.State.GAME_SHARK_PLAYING;
			this.msgTrace("★ Game Drawing.");
		}
	}
	/// <summary>
	/// When the shark controller reports it has finished, picks the win music, keeps the result
	/// fish alive, tells the server, and schedules the result state for 2 s later.
	/// </summary>
	private void GameSharkPlaying()
	{
		if (this.SharkCtrl.SharkPlayingFinish)
		{
			if (Shark_GameData.mResultShark == 0u)
			{
				// mResultShark 0 takes the normal win music. Any other value takes the shark win
				// music.
				Shark_SoundMgr.Instance.PlayBGMAfterDelay(Shark_SoundMgr.Instance.BGM_WinNormal, 0.5f, 0.6f);
			}
			else
			{
				Shark_SoundMgr.Instance.PlayBGM(Shark_SoundMgr.Instance.BGM_WinShark, 0.55f);
			}
			// mResultFish is used directly as an index into FoodList.
			this.FoodCtrl.FoodList[(int)Shark_GameData.mResultFish].Survive();
			Shark_Join_Send.Instance.Send_FinishEatingReq();
			this.mStatePrev = this.mStateNow;
			this.mStateNow = Shark_MainGame.State.WAIT;
			base.StartCoroutine(this.ieDelayToNextState(2f, Shark_MainGame.State.GAME_RESULTING));
			this.msgTrace("★ Shark Playing Finish.");
		}
	}
	/// <summary>
	/// Highlights the winning items once the result message arrives. It then sends the flow either
	/// through the win display or straight to the fade-in.
	/// </summary>
	private void GameResulting()
	{
		if (this.bRecvGameResult)
		{
			this.mStatePrev = this.mStateNow;
			this.mStateNow = Shark_MainGame.State.WAIT;
			this.BetPanelCtrl.ShowPrizeEffectOnIndex((int)Shark_GameData.mResultFish);
			this.BetPanelCtrl.CloseSharkFlash();
			// Fish indices below 4 also light item 8, and higher ones light item 9. onFoodItemEmit
			// uses the same split.
			if (Shark_GameData.mResultFish < 4u)
			{
				this.BetPanelCtrl.ShowPrizeEffectOnIndex(8);
			}
			else
			{
				this.BetPanelCtrl.ShowPrizeEffectOnIndex(9);
			}
			this.EffectCtrl.UpdateGameResultInfo();
			this.WinCtrl.ShowResult(Shark_GameData.mResultShark, Shark_GameData.mResultFish);
			Shark_SoundMgr.Instance.PlayWinWord(Shark_GameData.mResultFish, Shark_GameData.mResultShark);
			// With a win, the steps take 4 s to SHOW_YOU_WIN, 4 s more to WAIT_MONEY_ROLLING and
			// 1.5 s more to WAIT_FADEIN, 9.5 s in all. With no win, WAIT_FADEIN follows after 5.5
			// s.
			if (Shark_GameData.mTotalWin > 0u)
			{
				base.StartCoroutine(this.ieDelayToNextState(4f, Shark_MainGame.State.SHOW_YOU_WIN));
				this.msgTrace("★ Game Result - ShowYouWin.");
			}
			else
			{
				base.StartCoroutine(this.ieDelayToNextState(5.5f, Shark_MainGame.State.WAIT_FADEIN));
				this.msgTrace("★ Game Result - NoWin.");
			}
		}
	}
	/// <summary>
	/// Runs for one frame only, because it switches to WAIT straight away. It shows the total win
	/// and starts the money-rolling sound.
	/// </summary>
	private void ShowYowWin()
	{
		this.BetPanelCtrl.SetWinMoney((int)Shark_GameData.mTotalWin, true);
		this.WinCtrl.ShowYouWin((int)Shark_GameData.mTotalWin, 0f);
		Shark_SoundMgr.Instance.PlayMoneyRolling(0.9f);
		this.mStatePrev = this.mStateNow;
		this.mStateNow = Shark_MainGame.State.WAIT;
		base.StartCoroutine(this.ieDelayToNextState(4f, Shark_MainGame.State.WAIT_MONEY_ROLLING));
		this.msgTrace("★ ShowYouWin.");
	}
	/// <summary>
	/// Runs for one frame only. It hides the win display and adds mTotalWin to the top bar's money.
	/// </summary>
	private void WaitMoneyRolling()
	{
		this.BetPanelCtrl.SetBtnState(Shark_BetPanelCtrl.BtnState.WAIT_NEXT);
		this.WinCtrl.FadeOutYouWin();
		this.BetPanelCtrl.SetWinMoney(0, false);
		this.BetPanelCtrl.TopBar.AddMoney((int)Shark_GameData.mTotalWin);
		this.mStatePrev = this.mStateNow;
		this.mStateNow = Shark_MainGame.State.WAIT;
		base.StartCoroutine(this.ieDelayToNextState(1.5f, Shark_MainGame.State.WAIT_FADEIN));
		this.msgTrace("★ WaitMoneyRolling.");
	}
	/// <summary>
	/// Waits here until the next begin-bet arrives. It then syncs money from the client, closes the
	/// result views, fades in, and returns to WAIT_NEXT_ROUND after 0.5 s.
	/// </summary>
	private void WaitFadeIn()
	{
		if (this.bRecvGameBeginBet)
		{
			this.updateUserMoney(Shark.SharkClient.Instance.m_userClient.money, true);
			this.WinCtrl.CloseResult();
			this.WinCtrl.CloseYouWin();
			this.EffectCtrl.StartBlackFadeIn(0.5f);
			this.mStatePrev = this.mStateNow;
			this.mStateNow = Shark_MainGame.State.WAIT;
			base.StartCoroutine(this.ieDelayToNextState(0.5f, Shark_MainGame.State.WAIT_NEXT_ROUND));
			this.msgTrace("★ WaitFadeIn. (Prepare Next Game)");
		}
	}
	/// <summary>
	/// Used to park the machine in WAIT for a fixed time. The caller must set WAIT first, or Update
	/// keeps running the old state's handler.
	/// </summary>
	private IEnumerator ieDelayToNextState(float time, Shark_MainGame.State pState)
	{
		yield return new WaitForSeconds(time);
		this.mStateNow = pState;
		yield break;
	}
	/// <summary>
	/// Counts down once per second and updates the timer display. Every third second it sends a
	/// non-final bet update, but only if the bet changed and the round is still betting.
	/// </summary>
	private IEnumerator ieBetTimer(uint betTime)
	{
		this.remainTime = betTime;
		while (this.remainTime > 0u)
		{
			yield return new WaitForSeconds(1f);
			this.remainTime -= 1u;
			this.EffectCtrl.SetRemainTimerNow(this.remainTime);
			// For example, with a bet time of 30, sends may happen at 27, 24, and so on down to 0,
			// each only if IsBetChange is set.
			if (this.remainTime % 3u == 0u && this.BetPanelCtrl.IsBetChange && this.mStateNow == Shark_MainGame.State.GAME_BETTING)
			{
				this.BetPanelCtrl.IsBetChange = false;
				Shark_Join_Send.Instance.Send_RollReq(false, this.BetPanelCtrl.CurrentTotalBetMoney, this.BetPanelCtrl.CurrentBetID, this.BetPanelCtrl.CurrentBetAmount);
			}
		}
		// One more second after the display reaches 0, before time-up is set.
		yield return new WaitForSeconds(1f);
		this.EffectCtrl.SetRemainTimerNow(this.remainTime);
		this.bIsTimeUp = true;
		// Reaching these states before the timer ends means the draw came without the normal
		// acknowledgement path, so the client leaves with an error.
		if (this.mStateNow == Shark_MainGame.State.GAME_DRAWING || this.mStateNow == Shark_MainGame.State.GAME_RESULTING)
		{
			Shark.SharkClient.Instance.Leave();
			TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Critical, TopViewModel.MessageUI_BtnType.OnlyConfirm, igamingslib.GameErrorCode.instance.GetMsg((uint)igamingslib.GameErrorCode.SERVER_RESPONSE_ERROR), new TopViewModel.TopMenuEventDelegate(Shark.SharkClient.Instance.OnReturnSelectGame), null, 0, null);
		}
		yield break;
	}
	/// <summary>
	/// Hides the history, waits 1 s, plays the ready-go effect and moves the bet panel to the
	/// corner. After 1.25 s more it enters GAME_DRAWING, which then waits for the draw message.
	/// </summary>
	private IEnumerator iePrepareDrawing()
	{
		this.HistoryCtrl.SetHistoryActive(false);
		yield return new WaitForSeconds(1f);
		this.EffectCtrl.StartReadyGoEffect();
		this.BetPanelCtrl.SetBetPanelInCorner(true);
		yield return new WaitForSeconds(1.25f);
		this.EffectCtrl.SetMsgBoardInfo(Shark_EffectCtrl.MsgType.NONE);
		this.mStateNow = Shark_MainGame.State.GAME_DRAWING;
		this.msgTrace("★ Drawing Begin.");
		yield break;
	}
	/// <summary>
	/// Chooses music by the shark result and disables bet items 10 to 12. For a shark result it
	/// flashes the matching gate and plays the rush-out effect before handing the result to the
	/// shark controller.
	/// </summary>
	private IEnumerator iePrepareForSharkPlaying()
	{
		if (Shark_GameData.mResultShark == 0u)
		{
			Shark_SoundMgr.Instance.PlayBGM(Shark_SoundMgr.Instance.BGM_Play[Shark_GameData.mBackGroundPicNo], 0.7f);
		}
		else
		{
			Shark_SoundMgr.Instance.PlayBGM(Shark_SoundMgr.Instance.BGM_SharkPlay, 0.7f);
			Shark_SoundMgr.Instance.PlaySEAfterDelay(Shark_SoundMgr.Instance.Word[Shark_SoundMgr.Instance.Word.Length - 1], 1.7f, 0.5f);
			Shark_SoundMgr.Instance.PlaySEAfterDelay(Shark_SoundMgr.Instance.Eat, 2.9f, 0.5f);
		}
		this.BetPanelCtrl.SetBetItemDieOnIndex(10);
		this.BetPanelCtrl.SetBetItemDieOnIndex(11);
		this.BetPanelCtrl.SetBetItemDieOnIndex(12);
		yield return new WaitForSeconds(1f);
		// The gate is 10 for result 1, 11 for results 2 and 4, and 12 for results 3 and 5. Result
		// 0, or any other value, goes straight to RunSharkResult after the first 1 s wait.
		uint mResultShark = Shark_GameData.mResultShark;
		if (mResultShark != 0u)
		{
			if (mResultShark != 1u)
			{
				if (mResultShark == 2u || mResultShark == 4u)
				{
					this.BetPanelCtrl.SetSharkGateFlash(11u, 1.5f);
					this.EffectCtrl.StartSharkRushOutEffect(Shark_GameData.mResultShark, 2f);
					yield return new WaitForSeconds(2.4f);
				}
				else
				{
					if (mResultShark == 3u || mResultShark == 5u)
					{
						this.BetPanelCtrl.SetSharkGateFlash(12u, 1.5f);
						this.EffectCtrl.StartSharkRushOutEffect(Shark_GameData.mResultShark, 2f);
						yield return new WaitForSeconds(2.4f);
					}
				}
			}
			else
			{
				this.BetPanelCtrl.SetSharkGateFlash(10u, 1.5f);
				this.EffectCtrl.StartSharkRushOutEffect(Shark_GameData.mResultShark, 2f);
				yield return new WaitForSeconds(2.4f);
			}
		}
		this.SharkCtrl.RunSharkResult(Shark_GameData.mResultFish, Shark_GameData.mResultShark);
		this.msgTrace("★ Shark Prepare Finish.");
		yield break;
	}
	private void msgTrace(string msg)
	{
		DebugConsole.Log(msg, Color.white);
	}
	/// <summary>
	/// rightNow chooses SetMoneyNow over SetMoney on the top bar.
	/// </summary>
	private void updateUserMoney(int money, bool rightNow)
	{
		this.msgTrace("Private: UpdateUserMoney()");
		if (rightNow)
		{
			this.BetPanelCtrl.TopBar.SetMoneyNow(money);
		}
		else
		{
			this.BetPanelCtrl.TopBar.SetMoney(money);
		}
	}
	private void initFlag()
	{
		this.msgTrace("Private: InitFlag()");
		this.bRecvGameBeginBet = false;
		this.bRecvGamePrepareDraw = false;
		this.bRecvGameDraw = false;
		this.bRecvGameResult = false;
		this.bRecvFinalRollAck = false;
		this.bRecvUpdateBet = false;
	}
	/// <summary>
	/// Leaves the game and turns reconnect back on in the network client.
	/// </summary>
	public void onBtnHomeClick()
	{
		Shark.SharkClient.Instance.Leave();
		ClientNetwork.Instance.m_bEnableReconnect = true;
	}
	/// <summary>
	/// Plays a click and toggles the info page.
	/// </summary>
	public void onInfoClick()
	{
		Shark_SoundMgr.Instance.PlaySE(Shark_SoundMgr.Instance.ClearBtnClick, 0.5f);
		if (this.InfoPageObj.activeSelf)
		{
			this.InfoPageObj.SetActive(false);
		}
		else
		{
			this.InfoPageObj.SetActive(true);
		}
	}
	/// <summary>
	/// Stops every coroutine and clears both join flags, then parks the machine in WAIT. Only
	/// onReconnectNotify restarts the flow.
	/// </summary>
	private void OnExitThemeCB()
	{
		base.StopAllCoroutines();
		Shark_GameData.bJoinLobbyComplete = false;
		Shark_GameData.bJoinRoomComplete = false;
		this.mStateNow = Shark_MainGame.State.WAIT;
	}
	/// <summary>
	/// Clears the join flags and registers again, restarting the flow at the lobby-join wait.
	/// </summary>
	public void onReconnectNotify()
	{
		Shark_GameData.bJoinLobbyComplete = false;
		Shark_GameData.bJoinRoomComplete = false;
		ClientNetwork.Instance.RegistGameClient(Shark.SharkClient.Instance, this.m_iGameID, this.m_sGameName);
		this.mStateNow = Shark_MainGame.State.WAIT_JOIN_LOBBY_COMPLETE;
	}
	/// <summary>
	/// index chooses both the bet item and the matching entry in the Die sound array.
	/// </summary>
	public void onFoodItemDie(int index)
	{
		this.BetPanelCtrl.SetBetItemDieOnIndex(index);
		Shark_SoundMgr.Instance.PlaySE(Shark_SoundMgr.Instance.Die[index], 0.5f);
	}
	/// <summary>
	/// Brings back the bet item for the fish and the item that goes with it: 8 for indices 0 to 3,
	/// otherwise 9.
	/// </summary>
	public void onFoodItemEmit(int index)
	{
		this.BetPanelCtrl.BetItemList[index].Reborn();
		if (index <= 3)
		{
			this.BetPanelCtrl.BetItemList[8].Reborn();
		}
		else
		{
			this.BetPanelCtrl.BetItemList[9].Reborn();
		}
	}
	/// <summary>
	/// Opens the gate on bet item 10 when the shark controller reports a silver shark emit.
	/// </summary>
	public void onSilverSharkItemEmit()
	{
		this.BetPanelCtrl.BetItemList[10].SetGateOpen();
	}
	/// <summary>
	/// Only used during betting or prepare-draw. It zeroes every item's shared-bet info, then fills
	/// it from the parallel ID, amount and player-count lists. Each ID is an index into
	/// BetItemList.
	/// </summary>
	public void onRecvUpdateBet()
	{
		if (this.mStateNow == Shark_MainGame.State.GAME_BETTING || this.mStateNow == Shark_MainGame.State.GAME_PREPAREDRAWING)
		{
			this.bRecvUpdateBet = true;
			for (int i = 0; i < this.BetPanelCtrl.BetItemList.Count; i++)
			{
				this.BetPanelCtrl.BetItemList[i].SetCommonInfo(0, 0);
			}
			for (int j = 0; j < Shark_GameData.mCommonListBetID.Count; j++)
			{
				this.BetPanelCtrl.BetItemList[(int)Shark_GameData.mCommonListBetID[j]].SetCommonInfo((int)Shark_GameData.mCommonListBetAmount[j], (int)Shark_GameData.mCommonListBetPlayerNum[j]);
			}
		}
	}
	/// <summary>
	/// The acknowledgement is also accepted in GAME_PREPAREDRAWING, because it can arrive before
	/// Update has moved on to WAIT_ROLL_ACK.
	/// </summary>
	public void onRecvFinalRollAck()
	{
		if (this.mStateNow == Shark_MainGame.State.WAIT_ROLL_ACK || this.mStateNow == Shark_MainGame.State.GAME_PREPAREDRAWING)
		{
			this.bRecvFinalRollAck = true;
		}
	}
	/// <summary>
	/// A begin-bet that arrives while a timer is still counting is treated as a server error.
	/// Otherwise it starts a new timer, whose first step sets remainTime right away, and flags the
	/// round start.
	/// </summary>
	public void onRecvBeginBet()
	{
		if (!this.bIsTimeUp)
		{
			Shark.SharkClient.Instance.Leave();
			TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Critical, TopViewModel.MessageUI_BtnType.OnlyConfirm, igamingslib.GameErrorCode.instance.GetMsg((uint)igamingslib.GameErrorCode.SERVER_RESPONSE_ERROR), new TopViewModel.TopMenuEventDelegate(Shark.SharkClient.Instance.OnReturnSelectGame), null, 0, null);
		}
		else
		{
			this.bIsTimeUp = false;
			this.EffectCtrl.SetRemainTimerNow(Shark_GameData.mThemeInfo.mBetTime);
			base.StartCoroutine(this.ieBetTimer(Shark_GameData.mThemeInfo.mBetTime));
			this.bRecvGameBeginBet = true;
		}
	}
	/// <summary>
	/// Ignored outside betting and prepare-draw, so a late message cannot end the next round early.
	/// </summary>
	public void onRecvPrepareDraw()
	{
		if (this.mStateNow == Shark_MainGame.State.GAME_PREPAREDRAWING || this.mStateNow == Shark_MainGame.State.GAME_BETTING)
		{
			this.bRecvGamePrepareDraw = true;
		}
	}
	/// <summary>
	/// Set in any state. WaitRollAck and GameDrawing read it, and initFlag clears it.
	/// </summary>
	public void onRecvDraw()
	{
		this.bRecvGameDraw = true;
	}
	public void onRecvResult()
	{
		this.bRecvGameResult = true;
	}
	/// <summary>
	/// Refreshes money right away on join and keeps the top-bar buttons disabled.
	/// </summary>
	public void onRecvJoin()
	{
		this.updateUserMoney(Shark.SharkClient.Instance.m_userClient.money, true);
		this.BetPanelCtrl.TopBar.SetAllBtnsDisable(true);
	}
	public void onMoneyChange(int money)
	{
	}
	/// <summary>
	/// Applies the added amount straight away through addUserMoney.
	/// </summary>
	public void onMoneyAdded(int money, int addMoney)
	{
		this.m_iAddMoney = addMoney;
		this.addUserMoney();
	}
	/// <summary>
	/// Holds the amount until the player confirms the message. The confirm callback, addUserMoney,
	/// then adds it.
	/// </summary>
	public void onLiveMoneyAdded(int money, int addMoney)
	{
		this.m_iAddMoney = addMoney;
		TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Critical, TopViewModel.MessageUI_BtnType.OnlyConfirm, "LiveMoneyAdded : " + addMoney, new TopViewModel.TopMenuEventDelegate(this.addUserMoney), null, 0, null);
	}
	/// <summary>
	/// Adds the pending amount to the top bar and sets it to zero, so a second call adds nothing.
	/// </summary>
	private void addUserMoney()
	{
		this.BetPanelCtrl.TopBar.AddMoney(this.m_iAddMoney);
		this.m_iAddMoney = 0;
	}
	/// <summary>
	/// Enum order does not follow the round order, with INIT after WAIT_NEXT_ROUND. Only the names
	/// are compared.
	/// </summary>
	private enum State
	{
		NONE = -1,
		/// <summary>
		/// The parking state. Update has no case for it.
		/// </summary>
		WAIT,
		WAIT_JOIN_LOBBY_COMPLETE,
		WAIT_JOIN_ROOM_COMPLETE,
		WAIT_NEXT_ROUND,
		INIT,
		GAME_BETTING,
		GAME_PREPAREDRAWING,
		WAIT_ROLL_ACK,
		GAME_DRAWING,
		GAME_SHARK_PLAYING,
		GAME_RESULTING,
		SHOW_YOU_WIN,
		WAIT_MONEY_ROLLING,
		WAIT_FADEIN
	}
}
