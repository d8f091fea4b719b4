using UnityEngine;
using RouletteSP;

/// <summary>
/// The roulette table's start: joins the table through ClientNetwork, enables the betting state
/// when a round opens, has it confirm when betting closes, and takes it back when it reports
/// NEXT_STATE (the wheel is in), showing the win. RLSP_StateBetting must be enabled in the scene
/// so its Start runs at load.
/// </summary>
public class RLSP_MainGame : MonoBehaviour
{
    public int m_iGameID = 3829;
    public string m_sGameName = "IG_RouletteSP";
    public RLSP_StateBetting m_stateBetting;

    private RLSP_UIMgr UIMgr;

    void Start()
    {
        UIMgr = RLSP_UIMgr.Instance;
        iG29_Join_Recv.Instance.cbJoin = _showMoney;
        iG29_Join_Recv.Instance.cbRoundStart = onRoundStart;
        iG29_Join_Recv.Instance.cbStopBet = onStopBet;
        UIMgr.TopBar.SetHomeBtnClickedCB(onBtnHomeClick);
        UIMgr.TopBar.SetInfoBtnClickedCB(UIMgr.InfoHnd.show);
        UIMgr.m_goWaitNewGame.SetActive(true);
        ClientNetwork.Instance.RegistGameClient(RouletteSP_Client.Instance, m_iGameID, m_sGameName);
    }

    void Update()
    {
        if (m_stateBetting.enabled && m_stateBetting.m_sStu == RLSP_StateBetting.State.NEXT_STATE)
        {
            m_stateBetting.enabled = false;
            int win = RLSP_GameData.Instance.m_iWin;
            UIMgr.BetBarBtnMgr.m_txtWin.text = win.ToString();
            UIMgr.RewardMgr.show(win);
            _showMoney();
        }
    }

    private void onRoundStart()
    {
        UIMgr.RouletteCtrl.hide();
        UIMgr.SndMgr.StopDelayPlay();
        UIMgr.BetBarBtnMgr.showBetResultMsg(false, false);
        UIMgr.TopBar.SetAllBtnsDisable(false);
        _showMoney();
        // A round the state has not finished ends here; enabling it starts the new one.
        m_stateBetting.enabled = false;
        m_stateBetting.enabled = true;
    }

    private void onStopBet()
    {
        UIMgr.m_goNoMoreBet.SetActive(true);
        m_stateBetting.m_bBetConfirm = true;
    }

    private void _showMoney()
    {
        UIMgr.TopBar.SetMoneyNow(RouletteSP_Client.Instance.m_userClient.money);
    }

    public void onBtnHomeClick()
    {
        RouletteSP_Client.Instance.Leave();
    }
}
