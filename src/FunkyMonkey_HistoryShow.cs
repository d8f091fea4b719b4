using UnityEngine;

/// <summary>
/// A row of the history panel: the pair and its odds, bank/tie/player, the free monkeys and the
/// bonus.
/// </summary>
public class FunkyMonkey_HistoryShow : MonoBehaviour
{
	public UILabel m_lBetResult;
	public UILabel m_lBetResultOdds;
	public UILabel m_uilBTP_Result;
	public GameObject m_goFreeMonkey;
	public UILabel m_lFM_Label;
	public GameObject m_goBonusOdds;
	public UILabel m_uilBonusOddsNum;
}
