using UnityEngine;

/// <summary>
/// The bottom bar: the round's total bet, the chip each press places, and the clear and rebet
/// buttons, which work while the board takes bets.
/// </summary>
public class FunkyMonkey_BtnBarMgr : MonoBehaviour
{
	private static FunkyMonkey_BtnBarMgr m_Instance;
	public static FunkyMonkey_BtnBarMgr Instance {
		get { return m_Instance; }
	}

	public int m_iBetNum;
	public UILabel m_lBetNumLabel;
	public int m_iChipValue = 100;
	public UIButton m_btnClear;
	public UIButton m_btnRebet;

	void Awake()
	{
		m_Instance = this;
	}

	public void BtnBarEnable( bool bEnable )
	{
		m_btnClear.isEnabled = bEnable;
		m_btnRebet.isEnabled = bEnable;
	}

	public void SetBetNum( int iBetNum )
	{
		m_iBetNum = iBetNum;
		m_lBetNumLabel.text = m_iBetNum.ToString();
	}

	/// <summary>
	/// 下注清除: online the server takes the stakes back.
	/// </summary>
	public void OnClearClick()
	{
		FunkyMonkey_BetMainGameCtrl.Instance.m_BetPanelAllHnd.BetPanelAllClear();
		SetBetNum( 0 );
		if( !FunkyMonkey_BetPanelRecord.Instance.m_bIsLocal )
		{
			FunkyMonkey_Client.Instance.SendClear();
		}
	}

	/// <summary>
	/// 重覆下注: the stakes saved from the last round take this round's place; online they are bet
	/// again cell by cell.
	/// </summary>
	public void OnRebetClick()
	{
		OnClearClick();
		FunkyMonkey_BetMainGameCtrl.Instance.m_BetPanelAllHnd.BetPanelRebet();
		if( !FunkyMonkey_BetPanelRecord.Instance.m_bIsLocal )
		{
			for( int i = 0; i < 18; i++ )
			{
				FunkyMonkey_BetPanelShow _show = FunkyMonkey_BetMainGameCtrl.Instance.GetCell( i );
				if( _show.m_iUserBet > 0 )
				{
					FunkyMonkey_Client.Instance.SendBet( i, _show.m_iUserBet );
				}
			}
		}
	}
}
