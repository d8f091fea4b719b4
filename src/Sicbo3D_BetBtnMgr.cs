using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The 50 bet spots, in EM_BET_ID order, and the places their chips slide to. Each spot's press is
/// handed to m_cbBetBtnPressed (the betting state's chip placement) while it is set.
/// </summary>
public class Sicbo3D_BetBtnMgr : MonoBehaviour
{
    public List<Sicbo3D_BetBtnHnd> m_vecBetBtn;
    public GameObject m_CoinLoseMoveTarget;
    public GameObject m_CoinWinMoveTarget;

    public Sicbo3D_BetBtnHnd.cbFunc m_cbBetBtnPressed;

    void Awake()
    {
        for (int i = 0; i < m_vecBetBtn.Count; i++)
            m_vecBetBtn[i].m_cbOnBtnPressed = onBetBtnPressed;
    }

    private void onBetBtnPressed(Sicbo3D_BetBtnHnd btnHnd)
    {
        if (m_cbBetBtnPressed != null)
            m_cbBetBtnPressed(btnHnd);
    }

    /// <summary>Clears every spot: chips, frames, covers, and its stack back in place.</summary>
    public void init()
    {
        for (int i = 0; i < m_vecBetBtn.Count; i++)
            m_vecBetBtn[i].init();
    }

    public void setAllBtnStatus(Sicbo3D_BetBtnHnd.Status stu)
    {
        for (int i = 0; i < m_vecBetBtn.Count; i++)
            m_vecBetBtn[i].setStatus(stu);
    }

    public float getTotalBet()
    {
        float total = 0;
        for (int i = 0; i < m_vecBetBtn.Count; i++)
            total += m_vecBetBtn[i].Bet;
        return total;
    }
}
