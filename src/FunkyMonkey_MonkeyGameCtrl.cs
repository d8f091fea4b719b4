using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The monkeys' show after the betting: the clouds close, the round's result is taken (online from
/// FunkyMonkeyGameData, local from FunkyMonkey_fakeServer), the clouds open on the six monkeys
/// climbing, the two ranked monkeys win, the BTP reel stops on the result, and when he comes the
/// Monkey King shows his free monkeys and bonus.
/// </summary>
public class FunkyMonkey_MonkeyGameCtrl : MonoBehaviour
{
	private static FunkyMonkey_MonkeyGameCtrl m_Instance;
	public static FunkyMonkey_MonkeyGameCtrl Instance {
		get { return m_Instance; }
	}

	/// <summary>Monkeys 1..6, each with the clips "Climb" and "Win".</summary>
	public List<Animation> m_vecMonkey;
	/// <summary>The first and second monkey's pictures ("Monkey01".."Monkey06").</summary>
	public List<UISprite> m_vecRankMonkey;
	public FunkyMonkey_BTP_ReelCtrl m_BTP_ReelCtrl;
	public FunkyMonkey_MonkeyKingCtrl m_MonkeyKingCtrl;
	public float m_fRaceTime = 3f;
	public float m_fReelTime = 1f;

	/// <summary>The round's bank/tie/player result (FunkyMonkey_UnitNum.U7_Baccarat).</summary>
	public int m_iBaccaratNum;
	/// <summary>The round's winning monkeys: the two ranked, then the free ones.</summary>
	public List<int> m_vecWinMonkey = new List<int>();

	void Awake()
	{
		m_Instance = this;
	}

	/// <summary>
	/// A new round: the last show's winners and Monkey King go.
	/// </summary>
	public void MonkeyGameInit()
	{
		m_MonkeyKingCtrl.MonkeyKingInitSetFalse();
		foreach( UISprite _rank in m_vecRankMonkey )
		{
			_rank.gameObject.SetActive( false );
		}
	}

	public IEnumerator MonkeyGamePlay()
	{
		FunkyMonkey_CloudInOut.Instance.CloudIn();
		while( FunkyMonkey_CloudInOut.Instance.m_aniCloud.isPlaying )
		{
			yield return null;
		}

		int iFree1, iFree2, iBonus;
		m_vecWinMonkey = new List<int>();
		if( FunkyMonkey_BetPanelRecord.Instance.m_bIsLocal )
		{
			FunkyMonkey_fakeServer.FakeResult();
			m_iBaccaratNum = FunkyMonkey_fakeServer.winBTP;
			m_vecWinMonkey.Add( FunkyMonkey_fakeServer.winMonkey1 );
			m_vecWinMonkey.Add( FunkyMonkey_fakeServer.winMonkey2 );
			iFree1 = FunkyMonkey_fakeServer.FreeMonkeyNum1;
			iFree2 = FunkyMonkey_fakeServer.FreeMonkeyNum2;
			iBonus = FunkyMonkey_fakeServer.BonusOddsNum;
		}
		else
		{
			FunkyMonkeyGameData _data = FunkyMonkeyGameData.Instance;
			while( !_data.m_bRecvResult )
			{
				yield return null;
			}
			_data.m_bRecvResult = false;
			m_iBaccaratNum = _data.m_iBaccaratResult;
			m_vecWinMonkey.AddRange( _data.m_vecMonkeyRank );
			iFree1 = ( _data.m_vecFreeMonkey.Count > 0 ) ? _data.m_vecFreeMonkey[0] : 0;
			iFree2 = ( _data.m_vecFreeMonkey.Count > 1 ) ? _data.m_vecFreeMonkey[1] : 0;
			iBonus = _data.m_iBonusOdds;
		}
		bool bMonkeyKing = ( iFree1 > 0 || iBonus > 0 );

		FunkyMonkey_CloudInOut.Instance.CloudOut();
		foreach( Animation _monkey in m_vecMonkey )
		{
			_monkey.Play( "Climb" );
		}
		if( bMonkeyKing )
		{
			m_MonkeyKingCtrl.MonkeyAniPlayWander();
		}
		yield return new WaitForSeconds( m_fRaceTime );

		for( int i = 0; i < m_vecRankMonkey.Count; i++ )
		{
			m_vecMonkey[m_vecWinMonkey[i] - 1].Play( "Win" );
			m_vecRankMonkey[i].spriteName = "Monkey0" + m_vecWinMonkey[i];
			m_vecRankMonkey[i].gameObject.SetActive( true );
		}
		if( iFree1 > 0 )
			m_vecWinMonkey.Add( iFree1 );
		if( iFree2 > 0 )
			m_vecWinMonkey.Add( iFree2 );

		m_BTP_ReelCtrl.ReelInit();
		m_BTP_ReelCtrl.ReelMove();
		yield return new WaitForSeconds( m_fReelTime );
		m_BTP_ReelCtrl.ReelStop();
		while( !m_BTP_ReelCtrl.m_twsBTP_Word.enabled )
		{
			yield return null;
		}

		if( bMonkeyKing )
		{
			m_MonkeyKingCtrl.SetFreeMonkeyAndBonusOdds( iFree1, iFree2, iBonus );
			m_MonkeyKingCtrl.MonkeyAniPlayWreck();
			while( !m_MonkeyKingCtrl.m_bWuKongShowEnd )
			{
				yield return null;
			}
		}
	}
}
