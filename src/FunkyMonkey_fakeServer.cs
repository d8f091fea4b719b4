using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rounds of local play, drawn at random on the client: two ranked monkeys of six, bank, tie
/// or player (15, 16, 17), and in m_iKingRate percent of the rounds the Monkey King with free
/// monkeys and/or a bonus x3 to x5; and a fake history of such rounds.
/// </summary>
public class FunkyMonkey_fakeServer
{
	public class FakeHistory
	{
		public int m_iHiswin1;
		public int m_iHiswin2;
		public int m_iHisOdds;
		public int m_iHisBTP;
		public int m_iFreeMonkey1;
		public int m_iFreeMonkey2;
		public int m_iHisBonus;
	}

	public static int m_iKingRate = 30;

	public static int winMonkey1;
	public static int winMonkey2;
	public static int winBTP;
	public static int FreeMonkeyNum1;
	public static int FreeMonkeyNum2;
	public static int BonusOddsNum;

	public static List<FakeHistory> m_fakeHistoryPanel = new List<FakeHistory>();

	/// <summary>
	/// Draws this round's result.
	/// </summary>
	public static void FakeResult()
	{
		winMonkey2 = 0;
		FreeMonkeyNum1 = 0;
		FreeMonkeyNum2 = 0;
		BonusOddsNum = 0;
		winMonkey1 = Random.Range( 1, 7 );
		winMonkey2 = OtherMonkey();
		winBTP = 15 + Random.Range( 0, 3 );
		if( Random.Range( 0, 100 ) < m_iKingRate )
		{
			if( Random.Range( 0, 2 ) == 0 )
			{
				BonusOddsNum = Random.Range( 3, 6 );
			}
			if( BonusOddsNum == 0 || Random.Range( 0, 2 ) == 0 )
			{
				FreeMonkeyNum1 = OtherMonkey();
				if( Random.Range( 0, 2 ) == 0 )
				{
					FreeMonkeyNum2 = OtherMonkey();
				}
			}
		}
	}

	static int OtherMonkey()
	{
		int iMonkey;
		do
		{
			iMonkey = Random.Range( 1, 7 );
		} while( iMonkey == winMonkey1 || iMonkey == winMonkey2 || iMonkey == FreeMonkeyNum1 );
		return iMonkey;
	}

	/// <summary>
	/// Six drawn rounds, newest first, with the odds of their pair's cell on the board.
	/// </summary>
	public static void FakeHistoryInit( List<FunkyMonkey_BetPanelShow> vecBetPanelShow )
	{
		m_fakeHistoryPanel.Clear();
		for( int i = 0; i < 6; i++ )
		{
			FakeResult();
			FakeHistory _his = new FakeHistory();
			_his.m_iHiswin1 = Mathf.Min( winMonkey1, winMonkey2 );
			_his.m_iHiswin2 = Mathf.Max( winMonkey1, winMonkey2 );
			foreach( FunkyMonkey_BetPanelShow _show in vecBetPanelShow )
			{
				if( _show.m_iLightLeft == _his.m_iHiswin1 && _show.m_iLightTop == _his.m_iHiswin2 )
				{
					_his.m_iHisOdds = _show.m_iOdds;
				}
			}
			_his.m_iHisBTP = winBTP;
			_his.m_iFreeMonkey1 = FreeMonkeyNum1;
			_his.m_iFreeMonkey2 = FreeMonkeyNum2;
			_his.m_iHisBonus = BonusOddsNum;
			m_fakeHistoryPanel.Add( _his );
		}
	}
}
