/*
 * Refreshes every panel's display of all players' combined bets from FunkyMonkeyGameData and
 * resets their coin displays. Entries 0–14 of m_vecBetList feed the regular panels by position,
 * and entries from 15 on feed the BTP panels.
 */
using UnityEngine;

public partial class FunkyMonkey_BetPanelAllHnd : MonoBehaviour 
{
	#region Fun

	/// <summary>
	/// 面板多玩家的下注更新
	/// </summary>
	private void _MultiBetUpDate()
	{
		for(int i=0;i < m_vecBetPanelShow.Count;i++)
		{
			// A coin drop plays only when a panel's amount has risen since the last refresh; the
			// stored value is then overwritten even if it fell.
			if(FunkyMonkeyGameData.Instance.m_multiBetInfo.m_vecBetList[i] > m_vecBetPanelShow[i].m_iMultiBet)
			{
				m_vecBetPanelShow[i].PlayCoinDrop();
			}
			m_vecBetPanelShow[i].m_iMultiBet = FunkyMonkeyGameData.Instance.m_multiBetInfo.m_vecBetList[i];
			m_vecBetPanelShow[i].ChkMultiCoin(m_vecBetPanelShow[i].m_iMultiBet);
		}
		
		for(int i=0;i < m_vecBetPanelBTPShow.Count;i++)
		{
			if(FunkyMonkeyGameData.Instance.m_multiBetInfo.m_vecBetList[15 + i] > m_vecBetPanelBTPShow[i].m_iMultiBet)
			{
				m_vecBetPanelBTPShow[i].PlayCoinDrop();
			}
			m_vecBetPanelBTPShow[i].m_iMultiBet = FunkyMonkeyGameData.Instance.m_multiBetInfo.m_vecBetList[15 + i];
			m_vecBetPanelBTPShow[i].ChkMultiCoin(m_vecBetPanelBTPShow[i].m_iMultiBet);
		}
	}
	
	/// <summary>
	/// 面板注碼初始
	/// </summary>
	public void MultiBetInit()
	{
		for(int i=0;i < m_vecBetPanelShow.Count;i++)
		{
			m_vecBetPanelShow[i].InitMultiCoin();
		}
		
		for(int i=0;i < m_vecBetPanelBTPShow.Count;i++)
		{
			m_vecBetPanelBTPShow[i].InitMultiCoin();
		}
	}
	
	#endregion
}
