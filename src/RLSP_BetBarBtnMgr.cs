using System;
using UnityEngine;

/// <summary>
/// The bet bar: the total, the chip unit, the win, the bet-result message, the chip buttons and the
/// rebet, clear, undo, double, confirm, track and history buttons, which call the callbacks the
/// betting state sets. The status says which of rebet, clear, undo, double and confirm are enabled.
/// </summary>
public class RLSP_BetBarBtnMgr : MonoBehaviour
{
    public enum Status
    {
        REBET,
        UNREBET,
        REBET_CAN_UNDO,
        UNREBET_CAN_UNDO,
        HADBET,
        HADBET_CANT_CONFIRM,
        UNABLE
    }

    public delegate void cbFunc();

    // Per status: rebet, clear, undo, double, confirm (1 = enabled).
    private static readonly string[] DEF_STATUS_BTN = { "10000", "00000", "10100", "00100", "01111", "01110", "00000" };

    public UILabel m_txtTotalBet;
    public UILabel m_txtBetUnit;
    public UILabel m_txtWin;
    public UILabel m_txtBetResultMsg;
    public UIButton m_btnReBet;
    public UIButton m_btnClear;
    public UIButton m_btnUndo;
    public UIButton m_btnDouble;
    public UIButton m_btnConfirm;
    public UIButton m_btnTrack;
    public UIButton m_btnHistory;
    public UIButton[] m_aryChipBtn;
    public int[] m_aryChipUnit;         // the chip of each chip button

    public cbFunc m_cbReBet;
    public cbFunc m_cbClear;
    public cbFunc m_cbUndo;
    public cbFunc m_cbDouble;
    public cbFunc m_cbConfirm;
    public cbFunc m_cbTrack;
    public cbFunc m_cbHistory;

    private int m_iBetUnit;
    public int BetUnit
    {
        get { return m_iBetUnit; }
        set { m_iBetUnit = value; m_txtBetUnit.text = value.ToString(); }
    }

    public int totalBet
    {
        set { m_txtTotalBet.text = value.ToString(); }
    }

    void Awake()
    {
        _onClick(m_btnReBet, () => m_cbReBet);
        _onClick(m_btnClear, () => m_cbClear);
        _onClick(m_btnUndo, () => m_cbUndo);
        _onClick(m_btnDouble, () => m_cbDouble);
        _onClick(m_btnConfirm, () => m_cbConfirm);
        _onClick(m_btnTrack, () => m_cbTrack);
        _onClick(m_btnHistory, () => m_cbHistory);
        for (int i = 0; i < m_aryChipBtn.Length; i++)
        {
            int unit = m_aryChipUnit[i];
            m_aryChipBtn[i].onClick.Add(new EventDelegate(() => BetUnit = unit));
        }
        BetUnit = m_aryChipUnit[0];
        setStatus(Status.UNABLE);
    }

    private void _onClick(UIButton btn, Func<cbFunc> getCb)
    {
        btn.onClick.Add(new EventDelegate(() => {
            cbFunc cb = getCb();
            if (cb != null)
                cb();
        }));
    }

    public void setStatus(Status status)
    {
        string on = DEF_STATUS_BTN[(int)status];
        m_btnReBet.isEnabled = on[0] == '1';
        m_btnClear.isEnabled = on[1] == '1';
        m_btnUndo.isEnabled = on[2] == '1';
        m_btnDouble.isEnabled = on[3] == '1';
        m_btnConfirm.isEnabled = on[4] == '1';
    }

    public void showBetResultMsg(bool bShow, bool bClosed)
    {
        m_txtBetResultMsg.text = bClosed ? "BETS CLOSED - GOOD LUCK" : "PLACE YOUR BETS";
        m_txtBetResultMsg.gameObject.SetActive(bShow);
    }
}
