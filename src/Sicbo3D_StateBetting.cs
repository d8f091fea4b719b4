using UnityEngine;
using System.Collections.Generic;
using igamingslib;

/// <summary>
/// The betting stage: clears the spots, opens them, starts the next music of the list and counts the
/// betting time down. Each press places one chip of the bar's unit, unless the round's total would
/// pass the table maximum or the balance. At GAME_PREPARE_DRAWING the spots lock and the stakes are
/// sent, if any.
/// </summary>
public class Sicbo3D_StateBetting : MonoBehaviour
{
    public enum State
    {
        NONE,
        INIT,
        WAIT_BET,
        NEXT_STATE,
    }

    [HideInInspector]
    public State m_sStu;

    private Sicbo3D_GlobalResource GlobalResource;
    private Sicbo3D_SoundMgr SndMgr;
    private Sicbo3D_BetBtnMgr BetBtnMgr;
    private Sicbo3D_BetBarMgr BetBarMgr;

    void OnEnable()
    {
        m_sStu = State.INIT;
    }

    void OnDisable()
    {
        m_sStu = State.NONE;
    }

    void Update()
    {
        switch (m_sStu)
        {
            case State.INIT:
                _init();
                break;
            case State.WAIT_BET:
                if (Sicbo3D_GameData.m_bRecvStopBetting)
                    _stopBetting();
                break;
        }
    }

    private void _init()
    {
        GlobalResource = Sicbo3D_GlobalResource.Instance;
        SndMgr = GlobalResource._sicbo3D_SoundMgr;
        BetBtnMgr = GlobalResource.BetPanelMgr.m_betBtnMgr;
        BetBarMgr = GlobalResource.BetPanelMgr.m_betBarMgr;
        Sicbo3D_GameData.m_bRecvBetting = false;

        BetBtnMgr.init();
        BetBtnMgr.setAllBtnStatus(Sicbo3D_BetBtnHnd.Status.CAN_CLICK);
        BetBtnMgr.m_cbBetBtnPressed = onBetBtnPressed;
        BetBarMgr.totalBet = 0;
        GlobalResource._sicbo3D_WaitCountDown.StartCountDown(Sicbo3D_GameData.m_iBetTime);
        SndMgr.Play(SndMgr._placeYourBet);
        SndMgr.PlayBGM(false);
        m_sStu = State.WAIT_BET;
    }

    /// <summary>
    /// This round's total bet in cents, summed over the spots; 0 before the spots are opened, when
    /// they may still hold the last round's chips.
    /// </summary>
    public float _getTotalBet()
    {
        return m_sStu == State.WAIT_BET ? BetBtnMgr.getTotalBet() : 0f;
    }

    private void onBetBtnPressed(Sicbo3D_BetBtnHnd btnHnd)
    {
        if (m_sStu != State.WAIT_BET || Sicbo3D_GameData.m_bRecvStopBetting)
            return;
        int add = BetBarMgr.CoinUnit;
        float total = _getTotalBet() + add;
        if (_isOverMaxTotalBet(total) || !_isMoneyEnough(total))
            return;

        SndMgr.Play(btnHnd.Bet == 0 ? SndMgr._firstBet : SndMgr._moreBet);
        btnHnd.Bet += add;
        btnHnd.ChangeAndShowCoin();
        btnHnd.SetBetBtnFrameBetMod();
        BetBarMgr.totalBet = total;
        // The shown balance drops at once; the server takes the stakes at the stop.
        GlobalResource.TopBar.AddMoneyNow(-add);
        GlobalResource.TimeOutChk.ResetTime();
    }

    private bool _isOverMaxTotalBet(float totalBet)
    {
        int max = Sicbo3D_GameData.m_ThemeSetting.m_iMaxBet;
        if (totalBet <= max)
            return false;
        _showMsg(GameErrorCode.instance.GetMsg(GameErrorCode.BET_ERROR_MAX_BET).Replace("%s", max.ToString()));
        return true;
    }

    private bool _isMoneyEnough(float totalBet)
    {
        if (Sicbo3D.Sicbo3DClient.Instance.m_userClient.money >= totalBet)
            return true;
        _showMsg(GameErrorCode.instance.GetMsg(GameErrorCode.ERRORID_COIN_NOT_ENOUGH));
        return false;
    }

    private void _showMsg(string msg)
    {
        TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Normal,
                                              TopViewModel.MessageUI_BtnType.OnlyConfirm, msg, null);
    }

    private void _stopBetting()
    {
        BetBtnMgr.m_cbBetBtnPressed = null;
        BetBtnMgr.setAllBtnStatus(Sicbo3D_BetBtnHnd.Status.LOCK_BRIGHT);
        GlobalResource._sicbo3D_WaitCountDown.init();
        SndMgr.Play(SndMgr._noMoreBet);

        if (_getTotalBet() > 0)
        {
            List<int> vecBet = new List<int>();
            for (int i = 0; i < BetBtnMgr.m_vecBetBtn.Count; i++)
                vecBet.Add((int)BetBtnMgr.m_vecBetBtn[i].Bet);
            Sicbo3D_Join_Send.Instance.Send_BetReq(vecBet);
        }
        m_sStu = State.NEXT_STATE;
    }
}
