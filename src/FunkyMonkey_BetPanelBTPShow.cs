using UnityEngine;

/// <summary>
/// A bank, tie or player cell of the board: an odds cell without a pair, under the names the board
/// calls it by.
/// </summary>
public class FunkyMonkey_BetPanelBTPShow : FunkyMonkey_BetPanelShow
{
	public int m_iBTPPanelState {
		get { return m_iPanelState; }
	}

	public void BTPBtnPress( GameObject go, bool bPressed ) { BetBtnPress( go, bPressed ); }
	public void BetBTPPanelEnable() { BetPanelEnable(); }
	public void BetBTPPanelDisable() { BetPanelDisable(); }
	public void BetBTPBtnSpriteInit() { BetBtnSpriteInit(); }
	public void BetBTPPanelWinShow() { BetPanelWinShow(); }
	public void BetBTPPanelWinNoChoseShow() { BetPanelWinNoChoseShow(); }
	public void BetBTPPanelChoseDisable() { BetPanelChoseDisable(); }
}
