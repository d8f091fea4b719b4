/*
 * Runs the client side of a round-based dice game, from joining a room through repeated rounds.
 * Start connects this object to the command source, which is either the local sender or the
 * network client, and hooks up the client events. Update then moves m_iStu through 0 (joining), 1
 * (wait), 2 (betting), 3 (play) and 4 (result). It does this by switching which state component is
 * enabled each time the active one reports its next-state value. OnCommand checks each server
 * command against m_rcBefRecvStu, the last command it accepted, and forwards only commands that
 * arrive in the expected order to Sicbo3D_Join_Recv. The join callbacks set flags that
 * _waitJoinRoom polls. OnExitThemeCB and onReconnectNotify reset this shared state so the sequence
 * can start again.
 */
using UnityEngine;
using igamingslib;
using Sicbo3D;
using igaming.Sicbo3D;

public class Sicbo3D_MainGame : MonoBehaviour {

    /// <summary>
    /// Records the last server command that OnCommand accepted; each case there compares against it
    /// to drop or report commands that arrive out of sequence.
    /// </summary>
    private enum RecvCmd {
        NONE = 0,
        JOIN_LOBBY_COMPLETE,
        JOIN_ROOM,
        BETTING,
        STOP_BETTING,
        DRAW,
        RESULT,
    }

    /// <summary>
    /// Assigned in Awake to the most recently awakened instance and exposed through Instance.
    /// </summary>
    private static Sicbo3D_MainGame m_Instance = null;
    public static Sicbo3D_MainGame Instance { get { return m_Instance; } }

    /// <summary>
    /// State components are assigned in the inspector; Update, _waitJoinRoom and onReconnectNotify
    /// switch which of them is enabled.
    /// </summary>
    public Sicbo3D_StateWait m_stateWait;
    public Sicbo3D_StateBetting m_stateBetting;
    public Sicbo3D_StatePlay m_statePlay;
    public Sicbo3D_StateResult m_stateResult;

    /// <summary>
    /// -1 before Start and after OnExitThemeCB, when Update matches no case; 0 while waiting for
    /// the lobby and room join; 1 to 4 are the wait, betting, play and result states.
    /// </summary>
    private int m_iStu = -1; public int stu { get { return m_iStu; } }
    /// <summary>
    /// Set by onJoinRoom and polled by _waitJoinRoom; cleared whenever the join sequence restarts.
    /// </summary>
    private bool m_bJoinRoom = false;
    private Sicbo3D_GlobalResource GlobalResource;

    /// <summary>
    /// Starts at NONE, so the first command OnCommand accepts is JOIN_LOBBY_COMPLETE.
    /// </summary>
    private RecvCmd m_rcBefRecvStu = RecvCmd.NONE;
    /// <summary>
    /// DRAWING after STOP_BETTING is accepted only once this is true, either because a bet ack
    /// arrived or because no ack is expected.
    /// </summary>
    private bool m_bRecvBetAck = false;
    /// <summary>
    /// Makes _showStateErr show its dialog and stop the timeout check only once, until
    /// OnExitThemeCB clears it.
    /// </summary>
    private bool m_bStateErr = false;

    private void Awake()
    {
        // Stored before the reference checks, so Instance is set even when a state reference is
        // missing; a missing reference is only logged, and execution continues.
        m_Instance = this;

        if (m_stateWait == null)
            UnityEngine.Debug.LogError("請將 Sicbo3D_StateWait 拖進來");
        if (m_stateBetting == null)
            UnityEngine.Debug.LogError("請將 Sicbo3D_StateBetting 拖進來");
        if (m_statePlay == null)
            UnityEngine.Debug.LogError("請將 Sicbo3D_StatePlay 拖進來");
        if (m_stateResult == null)
            UnityEngine.Debug.LogError("請將 Sicbo3D_StateResult 拖進來");

    }

    void Start()
    {

        UnityEngine.Debug.Log("Sicbo3D_MainGame enter !!");

		iG_ScreenSleepCtrl.Instance.PushScreenLockPrevent();
        // Registered before any command source is connected, so the join acks reach
        // onJoinLobbyComplete and onJoinRoom.
        _setCbFunc();
        if (iG_cmdSender.Instance.isLocalMode)
        {
            UnityEngine.Debug.Log("isLocalMode is true !!!");
            iG_cmdSender.Instance.setRecvFunc(OnCommand);
            m_bJoinRoom = false;
        }
        else
        {
            UnityEngine.Debug.Log("isLocalMode is false !!!");
            Sicbo3DClient.Instance.dgOnCommand = this.OnCommand;
            // The lobby flag is static on Sicbo3D_GameData, so registration is skipped when an
            // earlier join is still recorded.
            if (!Sicbo3D_GameData.m_bJoinLobbyComplete)
            {
                ClientNetwork.Instance.RegistGameClient(Sicbo3DClient.Instance, 3804, "IG_SicBo3D");
                m_bJoinRoom = false;
            }
        }

        GlobalResource = Sicbo3D_GlobalResource.Instance;

        // Top bar buttons stay disabled until _waitJoinRoom enables them after the room is joined.
        GlobalResource.TopBar.SetAllBtnsDisable(true);
		GlobalResource.TopBar.SetHomeBtnClickedCB(onBtnHomeClick);
		GlobalResource.TopBar.SetInfoBtnClickedCB(onInfoClick);
        // The timeout check calls _OnServerTimeout with the elapsed wait when it fires.
        GlobalResource.TimeOutChk.init(150.0f, this._OnServerTimeout);
        GlobalResource._sicbo3D_WaitCountDown.init();

        Sicbo3DClient.Instance.m_dgExitThemeCB = this.OnExitThemeCB;
        Sicbo3DClient.Instance.dgOnMoneyAdded = this.onMoneyAdded;
        Sicbo3DClient.Instance.dgOnLiveMoneyAdded = this.onLiveMoneyAdded;
        Sicbo3DClient.Instance.dgOnReconnectNotify = this.onReconnectNotify;

        // Set last, so Update begins polling _waitJoinRoom only after all callbacks above are
        // wired.
        m_iStu = 0;
    }

    void Update()
    {
        // In each case the code waits for the active state to report its NEXT_STATE value, then
        // disables that state, enables the next one and advances m_iStu: 1→2→3→4, then 4 back to 1
        // or straight to 2.
        switch (m_iStu)
        {
            case 0:
                _waitJoinRoom();
                break;
			case 1:
				if (m_stateWait.m_sStu == Sicbo3D_StateWait.State.NEXT_STATE)
				{
					UnityEngine.Debug.Log(" ================ GAME_STATE_BETTING !! ================ ");

					m_stateWait.enabled = false;
					m_stateBetting.enabled = true;
					m_iStu = 2;
				}
				break;
			case 2:
				if (m_stateBetting.m_sStu == Sicbo3D_StateBetting.State.NEXT_STATE)
				{
					UnityEngine.Debug.Log(" ================ GAME_STATE_PLAY !! ================ ");

					m_stateBetting.enabled = false;
					m_statePlay.enabled = true;
					m_iStu = 3;
				}
                break;
			case 3:
				if (m_statePlay.m_sStu == Sicbo3D_StatePlay.State.NEXT_STATE)
				{
					UnityEngine.Debug.Log(" ================ GAME_STATE_SETTLE !! ================ ");

					m_statePlay.enabled = false;
					m_stateResult.enabled = true;
					m_iStu = 4;
				}
                break;
			case 4:
				// m_sStu holds a single value, so at most one of these two branches fires in a
				// frame.
				if (m_stateResult.m_sStu == Sicbo3D_StateResult.State.NEXT_STATE_WAIT)
				{
					UnityEngine.Debug.Log(" ================ GAME_STATE_SETTLE --- GAME_STATE_WAIT !! ================ ");

					m_stateResult.enabled = false;
					m_stateWait.enabled = true;
					m_iStu = 1;
				}
				if (m_stateResult.m_sStu == Sicbo3D_StateResult.State.NEXT_STATE_BETTING)
				{
					UnityEngine.Debug.Log(" ================ GAME_STATE_SETTLE --- GAME_STATE_BETTING !! ================ ");

					m_stateResult.enabled = false;
					m_stateBetting.enabled = true;
					m_iStu = 2;
				}
                break;
        }
    }

	/// <summary>
	/// command.type selects the case. Each case accepts the command only from certain previous
	/// states, updates m_rcBefRecvStu and forwards the command to the matching Recv_ handler. A
	/// rejected command is either ignored or reported through _showStateErr.
	/// </summary>
	public void OnCommand(Gt2.Common.Command command)
	{
        uint eSubCmd = command.type;

        switch (eSubCmd)
        {
            case Sicbo3DProtocol.SICBO_G2U_JOIN_LOBBY_COMPLETE:
                UnityEngine.Debug.Log(" OnCommand ----------- Sicbo3DProtocol.SICBO_G2U_JOIN_LOBBY_COMPLETE !!");
                // A repeated JOIN_LOBBY_COMPLETE is ignored, because the state is no longer NONE.
                if (m_rcBefRecvStu == RecvCmd.NONE)
                {
                    m_rcBefRecvStu = RecvCmd.JOIN_LOBBY_COMPLETE;
                    Sicbo3D_Join_Recv.Instance.Recv_JoinLobbyComplete(command);
                }
                break;
            case Sicbo3DProtocol.SICBO_G2U_JOIN_ROOM_ACK:
                UnityEngine.Debug.Log(" OnCommand ----------- Sicbo3DProtocol.SICBO_G2U_JOIN_ROOM_ACK !!");
                if (m_rcBefRecvStu == RecvCmd.JOIN_LOBBY_COMPLETE)
                {
                    m_rcBefRecvStu = RecvCmd.JOIN_ROOM;
                Sicbo3D_Join_Recv.Instance.Recv_JoinRoomAck(command);
                }
                break;
            case Sicbo3DProtocol.SICBO_G2U_GAME_BETTING:
                UnityEngine.Debug.Log(" OnCommand ----------- Sicbo3DProtocol.SICBO_G2U_GAME_BETTING !!  --- m_rcBefRecvStu = " + m_rcBefRecvStu + " , m_iStu = " + m_iStu);
                // Accepted right after joining, or after a result only while Update is in wait (1)
                // or result (4). For example, RESULT with m_iStu 3 drops the command silently.
                // Each accepted betting phase clears the ack flag for the new round.
                if (m_rcBefRecvStu == RecvCmd.JOIN_ROOM || (m_rcBefRecvStu==RecvCmd.RESULT && (m_iStu == 1 || m_iStu == 4)))
                {
                    m_rcBefRecvStu = RecvCmd.BETTING;
                    m_bRecvBetAck = false;
                    Sicbo3D_Join_Recv.Instance.Recv_GameBetting(command);
                }
                
                break;
            case Sicbo3DProtocol.SICBO_G2U_ROLL_ACK:
                UnityEngine.Debug.Log(" OnCommand ----------- Sicbo3DProtocol.SICBO_G2U_ROLL_ACK !!");
                // 這是因為斷線後重連進遊戲時，在同一筆訊息收到下注確認後馬上收到停止時間確認，造成收到訊息時狀態是非預期的順序
                if (m_rcBefRecvStu == RecvCmd.BETTING || m_rcBefRecvStu == RecvCmd.STOP_BETTING)
                {
                    // The ack leaves m_rcBefRecvStu unchanged; it only unlocks the DRAWING
                    // transition.
                    m_bRecvBetAck = true;
                    Sicbo3D_Join_Recv.Instance.Recv_BetAck(command);
                }
                break;
            case Sicbo3DProtocol.SICBO_G2U_GAME_PREPARE_DRAWING:
                UnityEngine.Debug.Log(" OnCommand ----------- Sicbo3DProtocol.SICBO_G2U_GAME_PREPARE_DRAWING !!");
                // 這個狀態等同下註時間 停止下注時間會打開搖骰子按鈕
                if (m_rcBefRecvStu == RecvCmd.BETTING ||m_rcBefRecvStu == RecvCmd.JOIN_ROOM)
                {
                    // 這是因為斷線後重連進遊戲時，剛開始狀態是JOIN_ROOM而不是BETTING，而收到停止下注時也沒下任何注
                    if (m_rcBefRecvStu == RecvCmd.JOIN_ROOM)
                    {
                        m_bRecvBetAck = true; // 隨便把這變數設為true 反正沒有下注 免的影響到後面的運作
                    }
                    
                    // With a total bet of zero no ack will arrive, so the flag is set here to keep
                    // DRAWING from being rejected.
                    if (m_rcBefRecvStu == RecvCmd.BETTING && m_stateBetting._getTotalBet() == 0.0f)
                        m_bRecvBetAck = true;
                    m_rcBefRecvStu = RecvCmd.STOP_BETTING;
                    
                    Sicbo3D_Join_Recv.Instance.Recv_StopBetting(command);
                }
                else if (m_rcBefRecvStu != RecvCmd.JOIN_ROOM && m_rcBefRecvStu != RecvCmd.RESULT)
                {
                    _showStateErr(m_rcBefRecvStu, "GAME_STOP_BETTING");
                }
                break;
            case Sicbo3DProtocol.SICBO_G2U_GAME_DRAWING:
                UnityEngine.Debug.Log(" OnCommand ----------- Sicbo3DProtocol.SICBO_G2U_GAME_DRAWING !!");
                // 這個狀態等同搖三顆骰子
                if ((m_rcBefRecvStu == RecvCmd.STOP_BETTING && m_bRecvBetAck) || Sicbo3D_GameData.m_bWaitNextRound || m_rcBefRecvStu == RecvCmd.JOIN_ROOM)
                {
                    m_rcBefRecvStu = RecvCmd.DRAW;
                    Sicbo3D_Join_Recv.Instance.Recv_Drawing(command);
                }
                else if (m_rcBefRecvStu != RecvCmd.RESULT)
                {
                    _showStateErr(m_rcBefRecvStu, "GAME_DRAWING");
                }
                break;
            case Sicbo3DProtocol.SICBO_G2U_GAME_RESULTING:
                UnityEngine.Debug.Log(" OnCommand ----------- Sicbo3DProtocol.SICBO_G2U_GAME_RESULTING !!");
                // 這個狀態等同派發獎金
                if (m_rcBefRecvStu == RecvCmd.DRAW )
                {
                    m_rcBefRecvStu = RecvCmd.RESULT;
                    Sicbo3D_Join_Recv.Instance.Recv_Resulting(command);
               }
                else if (m_rcBefRecvStu != RecvCmd.JOIN_ROOM && m_rcBefRecvStu != RecvCmd.RESULT)
                {
                    _showStateErr(m_rcBefRecvStu, "GAME_RESULTING");
                }
                break;
            
        }
	}

    /// <summary>
    /// Every call sends the log line to the server and the console, but only the first call since
    /// the last reset stops the timeout check and shows the critical dialog, whose confirm returns
    /// to game selection.
    /// </summary>
    private void _showStateErr(RecvCmd stateID, string recvType)
    {
        // The line holds the rejected command name, the previous accepted state and the time log
        // text from Sicbo3D_GameData.
        string logMsgHead = "*** Recv state err!(" + recvType + "), pre:";
        string logMsg = Sicbo3D_GameData.getTimeLogMsg();
        Sicbo3D_Join_Send.Instance.Send_Client_Log(logMsgHead + "(" + stateID + ")" + logMsg);
        UnityEngine.Debug.LogError(logMsgHead + "(" +stateID +")"+ logMsg);

        if (!m_bStateErr)
        {
            m_bStateErr = true;
            if (GlobalResource.TimeOutChk != null)
            {
                GlobalResource.TimeOutChk.Stop();
            }
            TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Critical,
                                                 TopViewModel.MessageUI_BtnType.OnlyConfirm,
                                                GameErrorCode.instance.GetMsg(GameErrorCode.SERVER_RESPONSE_ERROR) + "(200)",
                                                 Sicbo3DClient.Instance.OnReturnSelectGame);
        }
    }

    /// <summary>
    /// Must run before any join command can arrive, which Start ensures by calling it first.
    /// </summary>
    private void _setCbFunc()
    {
        Sicbo3D_Join_Recv.Instance.dgJoinLobbyComplete =  this.onJoinLobbyComplete;
        Sicbo3D_Join_Recv.Instance.dgJoinRoomAck = this.onJoinRoom;
    }

    public void onJoinLobbyComplete()
    {
        UnityEngine.Debug.Log("onJoinLobbyComplete !!");
        // Static flag; it survives this instance until OnExitThemeCB or onReconnectNotify clears
        // it.
        Sicbo3D_GameData.m_bJoinLobbyComplete = true;
    }

    public void onJoinRoom()
    {
        UnityEngine.Debug.Log("onJoinRoom !!");
        m_bJoinRoom = true;
    }

    /// <summary>
    /// Polled every frame while m_iStu is 0; the body runs once per join, because it moves m_iStu
    /// to 1 and enables the wait state.
    /// </summary>
    private void _waitJoinRoom()
    {
        if (Sicbo3D_GameData.m_bJoinLobbyComplete == true && m_bJoinRoom == true)
        {
			UnityEngine.Debug.Log(" ================ Game enter room ok  !! ================ ");

			m_iStu = 1;
			m_stateWait.enabled = true;
            // The ratio is set before CentToCredit is called below.
            iG_RatioCtrl.Instance.Ratio = (int)Sicbo3D_GameData.m_ThemeSetting.m_uiMoneyRatio;

            if (!iG_cmdSender.Instance.isLocalMode)
            {
                UnityEngine.Debug.Log(" +++++++++++++++++++++++++++ test 1 !!!!");
                GlobalResource.TopBar.SetMoneyNow(Sicbo3DClient.Instance.m_userClient.money);
			}

            GlobalResource.TopBar.SetAllBtnsDisable(false);
            iG24_ThemeInfo tmpTheme = Sicbo3D_GameData.m_ThemeSetting;
            int tempint = iG_RatioCtrl.Instance.CentToCredit(tmpTheme.m_iMinBet);
            // The bet unit comes from the converted minimum bet: below 1 gives 0.5, 1 to 4 gives
            // 1, and 5 or more gives 5; for example, a converted value of 3 gives 1.
            GlobalResource.BetPanelMgr.m_betBarMgr.BetUnit = (tempint < 1) ? 0.5f : ((tempint < 5) ? 1 : 5);


            IG_SlotBar slotbar = GlobalResource.SlotBar;
            slotbar.SetBetLevel(new int[] { 1 });
            bool tmpInsufficientFlg;
            // The insufficient-money result is not used here.
            slotbar.SetMoney(Sicbo3DClient.Instance.m_userClient.money, out tmpInsufficientFlg,false);
            slotbar.SetSpinBtnActive(false);
            slotbar.SetAutoSpinBtnActive(false);
            slotbar.SetTakeBtnActive(false);
            slotbar.SetStartBtnActive(false);
            slotbar.SetPositiveNegativeBtnsDisable(true);

            GlobalResource.BetPanelMgr.m_betBarMgr.totalBet = 0;
            GlobalResource.BetPanelMgr.m_betBarMgr.setCoinUnitSent();
            GlobalResource.BetPanelMgr.m_betBarMgr.m_txtTotalBet.gameObject.SetActive(false);
            GlobalResource.BetPanelMgr.m_betBarMgr.BetLimitRoot.SetActive(true);

            // Limits above 999 are shown in thousands with a K suffix, for example 1000 as "1K";
            // 999 and below are shown as they are.
            if (tmpTheme.m_iMinBet > 999)
            {
                GlobalResource.BetPanelMgr.m_betBarMgr.m_txtMinBet.text = (tmpTheme.m_iMinBet / 1000).ToString() + "K";
            }
            else
            {
                GlobalResource.BetPanelMgr.m_betBarMgr.m_txtMinBet.text = tmpTheme.m_iMinBet.ToString();
            }

            if (tmpTheme.m_iMaxBet > 999)
            {
                GlobalResource.BetPanelMgr.m_betBarMgr.m_txtMaxBet.text = (tmpTheme.m_iMaxBet / 1000).ToString() + "K";
            }
            else
            {
                GlobalResource.BetPanelMgr.m_betBarMgr.m_txtMaxBet.text = tmpTheme.m_iMaxBet.ToString();
            }            

            GlobalResource._sicbo3D_TopBarUIMgr.init();
            // Shows the first entry of the last dice results in the top bar.
            GlobalResource._sicbo3D_TopBarUIMgr._setDiceResult(Sicbo3D_GameData.m_vecLastDice[0]);

            // The loading bar is marked ready only after all the UI above is set up.
            Sicbo3DClient.Instance.SetLoadingBarReady();

        }
    }

    /// <summary>
    /// Stops all audio before leaving and returning to game selection; _CloseGame also goes through
    /// here.
    /// </summary>
    public void onBtnHomeClick()
    {
        GlobalResource._sicbo3D_SoundMgr.StopSound();
        GlobalResource._sicbo3D_SoundMgr.StopMusic();
        Sicbo3DClient.Instance.Leave();

        Sicbo3DClient.Instance.OnReturnSelectGame();
    }

    /// <summary>
    /// Resets every join and round field to its initial value. m_iStu becomes -1, which no case in
    /// Update handles, so the state machine stays idle until onReconnectNotify sets it back to 0.
    /// </summary>
    private void OnExitThemeCB() 
    {
        GlobalResource._sicbo3D_SoundMgr.StopSound();
        GlobalResource._sicbo3D_SoundMgr.StopMusic();
        Sicbo3D_GameData.m_bJoinLobbyComplete = false;

        m_iStu = -1;
        m_rcBefRecvStu = RecvCmd.NONE;
        m_bRecvBetAck = false;
        m_bStateErr = false;
        m_bJoinRoom = false;
    }

    /// <summary>
    /// Toggles the info page. Opening it also reinitialises the history view and hides the bet odds
    /// root.
    /// </summary>
    public void onInfoClick()
    {
        if (GlobalResource.InfoPagePanelRoot.active == true)
        {
            GlobalResource._sicbo3D_SoundMgr.Play(GlobalResource._sicbo3D_SoundMgr._TopBarClickClose);
            GlobalResource.InfoPagePanelRoot.SetActive(false);
        }
        else
        {
            GlobalResource._sicbo3D_SoundMgr.Play(GlobalResource._sicbo3D_SoundMgr._TopBarClickOpen);
            GlobalResource.InfoPagePanelRoot.SetActive(true);
            GlobalResource._sicbo3D_HistoryControl.init();
            GlobalResource.m_BetOddsRoot.SetActive(false);
        }
    }

    /// <summary>
    /// Stops the checker so it does not fire again, then shows a critical dialog with the idle
    /// error code and the wait time; confirming leads to _CloseGame.
    /// </summary>
    private void _OnServerTimeout( float waitTime){
        if (GlobalResource.TimeOutChk != null)
        {
            GlobalResource.TimeOutChk.Stop();
        }
        uint ergCode = GameErrorCode.CLIENT_IDLE_TOO_LONG_CLOSED;
        string strMsg = GameErrorCode.instance.GetMsg(ergCode) + "\n(" + ergCode + ") - TimeOut " + waitTime;
		TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Critical,
										      TopViewModel.MessageUI_BtnType.OnlyConfirm,
			                                  strMsg,
			                                  this._CloseGame);
	}

    private void _CloseGame()
    {
		// The home button is re-enabled before running the same path that a home button click
		// takes.
		GlobalResource.TopBar.SetHomeBtnDisable(false);
        onBtnHomeClick();
    }



    /// <summary>
    /// Restarts the join sequence without leaving. Clearing the lobby flag and m_bJoinRoom makes
    /// _waitJoinRoom wait again, disabling all states stops the round display, and NONE makes
    /// OnCommand accept JOIN_LOBBY_COMPLETE first.
    /// </summary>
    public void onReconnectNotify()
    {
        Sicbo3D_GameData.m_bJoinLobbyComplete = false;
        ClientNetwork.Instance.RegistGameClient(Sicbo3DClient.Instance, 3804, "IG_SicBo3D");
        m_bJoinRoom = false;
        m_stateWait.enabled = m_stateBetting.enabled = m_statePlay.enabled = m_stateResult.enabled = false;
        
        m_rcBefRecvStu = RecvCmd.NONE;
        m_iStu = 0;
    }


    /// <summary>
    /// Both money callbacks add only the increment to the top bar; the money argument is not used.
    /// </summary>
    public void onMoneyAdded(int money, int addMoney)
    {
        UnityEngine.Debug.Log(" +++++++++++++++++++++++++++ onMoneyAdded ----- addMoney = " + addMoney);
        GlobalResource.TopBar.AddMoney(addMoney);
    }

    public void onLiveMoneyAdded(int money, int addMoney)
    {
        UnityEngine.Debug.Log(" +++++++++++++++++++++++++++ onLiveMoneyAdded ----- addMoney = " + addMoney);
        GlobalResource.TopBar.AddMoney(addMoney);
    }

    public bool IsJoinRoom() { return m_bJoinRoom; }
}
