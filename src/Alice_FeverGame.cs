/*
 * Runs the bonus fever round as a per-frame state machine: Update dispatches on m_stu, and each
 * state method polls a flag or another manager before advancing. m_stu starts at NONE, which
 * Update ignores, so FeverStart or RecoverToFever must be called first. The flags are set from
 * outside: the slot bar start button sets the click flag, and network callbacks subscribed in
 * OnEnable set the spin and settle ack flags. One spin goes INIT, click, spin request, wheel stop,
 * line display, settle request and settle ack, then loops to INIT or leaves through EXIT_FEVER to
 * WAIT, which does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using iGaming;

public class Alice_FeverGame : MonoBehaviour {

    /// <summary>
    /// WAIT runs an empty method; it is where the machine parks after exiting or reconnecting until
    /// FeverStart or RecoverToFever picks a new state.
    /// </summary>
    enum State
    {
        NONE = -1,
        WAIT,
        INIT,
        WAIT_SHOW_WATCH,
        WAIT_FEVER_SPIN_CLICK,
        WAIT_FEVER_SPIN_ACK,
        DO_STOP,
        SHOW_LINE,
        SEND_SETTLE,
        WAIT_SETTLE_ACK,
        SHOW_RESULT,
        EXIT_FEVER,
        


    };
    State m_stu = State.NONE;
    //---------------

    //---------------
    Alice_GlobalResource GlobalResource = null;
    Alice_Join_Send JoinSend = null;

    /// <summary>
    /// Set by the start button callback, SetSpinClick, WaitStart or the automatic-round paths;
    /// WaitSpinClick sends a spin request only while it is true.
    /// </summary>
    bool m_bFeverSpintClick = false;
    bool m_bFeverSpinAck = false;

    bool m_bFeverSpinSettleAck;

    bool m_bLineResultShow;

    bool m_bFeverFinish = false;
    //---------------

    //-------------
    //---------------
    int NowWin;
    //---------------
	void Update () {

		switch(m_stu)
        {
            case State.WAIT:
                Wait();
                break;
            case State.INIT:
                init();
                break;
            case State.WAIT_SHOW_WATCH:
                WaitShowWatch();
                break;
            case State.WAIT_FEVER_SPIN_CLICK:
                WaitSpinClick();
                break;
            case State.WAIT_FEVER_SPIN_ACK:
                WaitSpinAck();
                break;
            case State.DO_STOP:
                DoStop();
                break;
            case State.SHOW_LINE:
                ShowLine();
                break;
            case State.SEND_SETTLE:
                SendSettle();
                break;
            case State.WAIT_SETTLE_ACK:
                WaitSettleAck();
                break;
            case State.SHOW_RESULT:
                ShowResult();
                break;
            case State.EXIT_FEVER:
                Exit();
                break;
        }
	}
    //---------------
    void OnEnable()
    {
        // OnDisable removes each callback with a fresh delegate; this works because delegates
        // compare equal by target and method.
        Alice_Join_Recv.Instance.dgFreeGameSpinAck += new Alice_Join_Recv.delegateDef(onRecvFeverSpinAck);
        Alice_Join_Recv.Instance.dgFreeSpinSettleAck += new Alice_Join_Recv.delegateDef(onRecvFeverSpinSettleAck);
        Alice.Alice_Client.Instance.dgOnReconnectNotify += new Alice.Alice_Client.delegateDef(onReconnectNotify);
        Alice.Alice_Client.Instance.m_dgExitThemeCB += new Alice.Alice_Client.dgExitThemeCB(OnExitThemeCB);
    }
    //----
    void OnDisable()
    {
        Alice_Join_Recv.Instance.dgFreeGameSpinAck -= new Alice_Join_Recv.delegateDef(onRecvFeverSpinAck);
        Alice_Join_Recv.Instance.dgFreeSpinSettleAck -= new Alice_Join_Recv.delegateDef(onRecvFeverSpinSettleAck);
        Alice.Alice_Client.Instance.dgOnReconnectNotify -= new Alice.Alice_Client.delegateDef(onReconnectNotify);
        Alice.Alice_Client.Instance.m_dgExitThemeCB -= new Alice.Alice_Client.dgExitThemeCB(OnExitThemeCB);
    }
    //---------------
    // Use this for initialization
    void Start () {
       
        GlobalResource = Alice_GlobalResource.Instance;
        JoinSend = Alice_Join_Send.Instance;
        // Relies on Alice_GlobalResource.Instance having been set in that component's Awake, which
        // Unity runs before any Start.
        GlobalResource.SlotBar.SetStartBtnClickedCB(onFeverSpin);
	}
    //----------------
    public void RecoverToFever()
    {
        // Resumes a fever already in progress: unlike FeverStart it shows the running win on the
        // slot bar, replays the recovery animation for the current round and goes to
        // WAIT_SHOW_WATCH instead of straight to INIT.
        m_bFeverFinish = false;
        Alice_GameData.NowStatus = 1;
        GlobalResource.SoundMgr.Play(GlobalResource.SoundMgr.BGM_FREEGAME_BG, true, 0.3f);
        NowWin = (int)Alice_GameData.Win;
        GlobalResource.SlotBar.SetWinMoneyNow(NowWin);

        GlobalResource.FeverNumberMgr.SetRabbitPosition();
        GlobalResource.AliceJumpAniMgr.PlayRecoverAnimation(Alice_GameData.FeverRound);
        GlobalResource.SlotBtnMgr.setSlotBtnStu(Alice_SlotBtnMgr.SLOT_BTN_FEVER, false);
        Alice.Alice_Client.Instance.SetLoadingBarReady();
        m_stu = State.WAIT_SHOW_WATCH;
        
    
    }
    //---------------
    public void FeverStart()
    {
        // Pre-setting the click flag matters for round 0: init clears flags only when FeverRound
        // is not 0, so the first spin starts without a button press.
        m_bFeverFinish = false;
        Alice_GameData.NowStatus = 1;
        GlobalResource.SoundMgr.Play(GlobalResource.SoundMgr.BGM_FREEGAME_BG, true, 0.3f);
        NowWin = (int)Alice_GameData.Win;
        GlobalResource.FeverNumberMgr.SetRabbitPosition();
        GlobalResource.SlotBtnMgr.setSlotBtnStu(Alice_SlotBtnMgr.SLOT_BTN_FEVER, false);
        m_bFeverSpintClick = true;
        m_stu = State.INIT;
    }
    //---------------
    void WaitShowWatch()
    {
        // Round 0 queues an automatic click one second later; the rabbit check below still runs in
        // the same frame, so both branches can fire and the state ends up INIT either way.
        if (Alice_GameData.FeverRound == 0)
        {
            StartCoroutine(WaitStart());
            m_stu = State.INIT;
        }
        if (GlobalResource.AliceJumpAniMgr.m_RabbitFinish)
        {
            GlobalResource.WatchButtonMgr.ShowWatch(Alice_GameData.FeverRound);
            m_stu = State.INIT;
        }
    }
    //---------------
    IEnumerator WaitStart()
    {
       yield return new WaitForSeconds(1);
       m_bFeverSpintClick = true;
    }
    //---------------
    void Wait()
    {
    }
    //---------------
    void init()
    {
        
        Debug.Log("Alice_GameData.FeverRound =" + Alice_GameData.FeverRound);
        // Round 0 keeps its flags so a click set by FeverStart or WaitStart is not lost; other
        // rounds start each spin with all flags false.
        if (Alice_GameData.FeverRound != 0)
        {
            InitFlags();
        }
        // Rounds 5, 6 and 7 spin on their own by setting the click flag; other rounds wait for the
        // start button. The fever button is disabled in both branches.
        if(Alice_GameData.FeverRound != 5 &&
            Alice_GameData.FeverRound != 6 && 
            Alice_GameData.FeverRound != 7)
        {
            GlobalResource.SlotBtnMgr.setSlotBtnStu(Alice_SlotBtnMgr.SLOT_BTN_FEVER, false);
        }
        else
        {
            m_bFeverSpintClick = true;
            GlobalResource.SlotBtnMgr.setSlotBtnStu(Alice_SlotBtnMgr.SLOT_BTN_FEVER, false);
        }
        m_stu = State.WAIT_FEVER_SPIN_CLICK;
            
    }
    //---------------
    void WaitSpinClick()
    {
        if (m_bFeverSpintClick)
        {
            GlobalResource.SlotBtnMgr.setSlotBtnStu(Alice_SlotBtnMgr.SLOT_BTN_FEVER, false);
            GlobalResource.HitBoxMgr.clear();
            GlobalResource.HitBoxMgr.SymbolDark(false);
            GlobalResource.ShowResult.LineShow.clear();
            GlobalResource.NumberMgr._init();
            GlobalResource.SymbolAniMgr.init();
            GlobalResource.WheelMgr.StartFakeSpin();
            JoinSend.Send_FeverGameSpinReq(Alice_GameData.FeverRound,0);
            m_stu = State.WAIT_FEVER_SPIN_ACK;
            
        }

    }
    //------------
    void WaitSpinAck()
    {
        if(m_bFeverSpinAck)
        {
            // Below round 3 the wheel stops as soon as the ack arrives; from round 3 on, DoStop
            // holds the stop until the jump animation has finished.
            if(Alice_GameData.FeverRound < 3)
            {
                GlobalResource.WheelMgr.Stop();
            }
            
            GlobalResource.AliceJumpAniMgr.PlayFeverAnimation(Alice_GameData.FeverRound);
                m_stu = State.DO_STOP;
            
        }
    }
	//-----------
    void DoStop()
    {
        if(Alice_GameData.FeverRound >= 3)
        {
            if(GlobalResource.AliceJumpAniMgr.m_AliceJumpFinish)
            {
                GlobalResource.WheelMgr.Stop();
                m_stu = State.SHOW_LINE;

            }
        }
        else
        {
            m_stu = State.SHOW_LINE;
        }
    }
    //------
    void ShowLine()
    {
        // With no win there is nothing to animate, so the line-shown flag is set directly;
        // otherwise onLineResultOK sets it when the display ends.
        if(GlobalResource.WheelMgr.GetStopFinish())
        {
            if(Alice_GameData.Win > 0)
            {
                GlobalResource.ShowResult.FevershowLineResult(
              Alice_GameData.MainSymbolFace,
              Alice_GameData.WinLineInfo, onLineResultOK, onPerLineShow);
            }
            else
            {
                m_bLineResultShow = true;
            }

            m_stu = State.SEND_SETTLE;

        }
    }
    //---------
    void SendSettle()
    {
        if (m_bLineResultShow)
        {
            m_stu = State.WAIT_SETTLE_ACK;
            // The spin's win joins the running total only after its lines have been shown, so
            // onPerLineShow, which adds NowWin, does not count it twice. Rounds 2 to 5 also start
            // hiding the wild number, whose end sets FeverNumberMgr.m_bFinish.
            NowWin += (int)Alice_GameData.Win;
            if(Alice_GameData.FeverRound <= 5 && Alice_GameData.FeverRound > 1)
            {
                GlobalResource.FeverNumberMgr.WildNumberHide();
            }
            JoinSend.Send_FeverGameSettleReq();
        }
    }
    //-------
    void WaitSettleAck()
    {
        if(m_bFeverSpinSettleAck)
        {
            // While the fever continues, round 6 and up moves on at once; otherwise it waits frame
            // after frame until the number animation reports finished or FeverRound is 1, then
            // shows the watch for the round. Any other next status leaves the fever.
            if(Alice_GameData.nextStatus == Alice_Protocol.GAME_STU_FEVERGAME)
            {
                if(Alice_GameData.FeverRound >= 6)
                {
                    m_stu = State.SHOW_RESULT;
                }

                if (GlobalResource.FeverNumberMgr.m_bFinish || Alice_GameData.FeverRound-1 == 0)
                {
                    GlobalResource.WatchButtonMgr.ShowWatch(Alice_GameData.FeverRound);
                    m_stu = State.SHOW_RESULT;
                }
            }
            else
            {
                m_stu = State.EXIT_FEVER;
            }
        }
    }
	//--------
    void ShowResult()
    {
        m_stu = State.INIT;
    }
    //--------
    void Exit()
    {
        // onFeverFinish runs when the stage change completes and sets the flag GetFeverFinish
        // reports.
        GlobalResource.ChangeStageMgr.StartChange(onFeverFinish);
        GlobalResource.AliceJumpAniMgr.PlayFeverAnimation(Alice_GameData.FeverRound+1);
        InitFlags();
        m_stu = State.WAIT;
    }
    //--------
    void InitFlags()
    {
        m_bFeverSpintClick = false ;
        m_bFeverSpinAck  = false;
        m_bFeverSpinSettleAck = false;
        m_bLineResultShow = false;

    }
    //---------------
    public void onRecvFeverSpinAck()
    {
        m_bFeverSpinAck = true;
    }
    //---------------
    public void onRecvFeverSpinSettleAck()
    {
        m_bFeverSpinSettleAck = true;
    }
    //------------
    public void onFeverSpin()
    {
        m_bFeverSpintClick = true;
    }
    public void SetSpinClick(bool bFlags)
    {
        m_bFeverSpintClick = bFlags;
    }
    //-------------
    public void onLineResultOK()
    {
        m_bLineResultShow = true;
    }
    //-------------
    public void onPerLineShow(int index)
    {
        int win = 0;
        for (int i=0;i<=index;i++)
        {
            win += Alice_GameData.WinLineInfo[i].LineWin;
            
        }
        GlobalResource.SlotBar.SetWinMoneyNow(win + NowWin);


    }
    //-------------
    public void onReconnectNotify()
    {
        // Clears the lobby-joined flag and sound, re-registers the client with the network layer
        // and parks the machine in WAIT, dropping any spin in progress.
        Alice_GameData.m_bJoinLobbyComplete = false;
        GlobalResource.SoundMgr.clear();
        ClientNetwork.Instance.RegistGameClient(Alice.Alice_Client.Instance, 3214, "IG_Alice");
        m_stu = State.WAIT;
    }
    //--------
    void OnExitThemeCB()
    {
        GlobalResource.SoundMgr.clear();
        Alice_GameData.m_bJoinLobbyComplete = false;
    }
    //-------------
    void onFeverFinish()
    {
        m_bFeverFinish = true;
    }
    public bool GetFeverFinish()
    {
        return m_bFeverFinish;
    }
    public int GetFeverWin()
    {
        return NowWin;
    }
    //-------------
}
