using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The betting table's round loop: the wait for the next game, betting with its countdown, no more
/// bet, the monkeys' show (FunkyMonkey_MonkeyGameCtrl), the win highlight and the new history row.
/// Online the rounds follow the server through FunkyMonkeyGameData; with m_bIsLocal they come
/// from FunkyMonkey_fakeServer.
/// </summary>
public class FunkyMonkey_BetMainGameCtrl : MonoBehaviour
{
	public enum ChkNowState
	{
		WAIT_JOIN,
		WAIT_NEXT,
		BET_START,
		BET_WAIT,
		BET_END,
		SHOW_GAME,
		SHOW_WIN,
	}

	private static FunkyMonkey_BetMainGameCtrl m_Instance;
	public static FunkyMonkey_BetMainGameCtrl Instance {
		get { return m_Instance; }
	}

	public ChkNowState m_ChkStu = ChkNowState.WAIT_JOIN;
	public FunkyMonkey_BetPanelAllHnd m_BetPanelAllHnd;
	public FunkyMonkey_BetCountDown m_BetCountDown;
	public FunkyMonkey_HintCtrl m_HintCtrl;
	public FunkyMonkey_HistoryAllHnd m_HistoryAllHnd;
	public IG_TopBar m_TopBar;

	/// <summary>Set by the history once row 0 holds this round.</summary>
	public bool m_bChangeAtShowWin;
	/// <summary>Joined while the monkeys run: the first round is waited for.</summary>
	public bool m_bWaitNext;
	public float m_fShowWinTime = 3f;

	void Awake()
	{
		m_Instance = this;
	}

	void Start()
	{
		foreach( FunkyMonkey_BetPanelShow _show in m_BetPanelAllHnd.m_vecBetPanelShow )
		{
			FunkyMonkey_BetPanelRecord.Instance.m_vecUserBetRec.Add( new int[] { _show.m_iOdds, 0 } );
		}
		m_BetPanelAllHnd.BetPanelAllDisable();
		m_BetPanelAllHnd.LightEffectInit();
		m_BetCountDown.CountDownHide();
		m_HistoryAllHnd.HistoryPanelInitY();
		FunkyMonkey_BtnBarMgr.Instance.BtnBarEnable( false );
		FunkyMonkeyGameData.ResetData();

		if( FunkyMonkey_BetPanelRecord.Instance.m_bIsLocal )
		{
			FunkyMonkey_fakeServer.FakeHistoryInit( m_BetPanelAllHnd.m_vecBetPanelShow );
			m_HistoryAllHnd.ChangeHistoryData( true, false );
		}
		else
		{
			ClientNetwork.Instance.RegistGameClient( FunkyMonkey_Client.Instance, FunkyMonkey_Client.GAME_ID, FunkyMonkey_Client.GAME_NAME );
		}
		StartCoroutine( GameLoop() );
	}

	void Update()
	{
		// The server's answer to a bet or a clear: the player's stakes as it holds them.
		FunkyMonkeyGameData _data = FunkyMonkeyGameData.Instance;
		if( _data.m_bRecvBetAck )
		{
			_data.m_bRecvBetAck = false;
			for( int i = 0; i < _data.m_vecUserBet.Count; i++ )
			{
				GetCell( i ).SetUserBet( _data.m_vecUserBet[i] );
			}
			FunkyMonkey_BetPanelRecord.Instance.m_iNowTotalBet = _data.m_iTotalBet;
			FunkyMonkey_BtnBarMgr.Instance.SetBetNum( _data.m_iTotalBet );
			m_TopBar.SetMoneyNow( FunkyMonkey_Client.Instance.m_userClient.money );
		}
	}

	/// <summary>
	/// Cell 0..14 is an odds cell, 15..17 bank, tie and player: the server's order.
	/// </summary>
	public FunkyMonkey_BetPanelShow GetCell( int iCell )
	{
		if( iCell < m_BetPanelAllHnd.m_vecBetPanelShow.Count )
			return m_BetPanelAllHnd.m_vecBetPanelShow[iCell];
		return m_BetPanelAllHnd.m_vecBetPanelBTPShow[iCell - m_BetPanelAllHnd.m_vecBetPanelShow.Count];
	}

	/// <summary>
	/// A press on a cell that takes bets: one chip more on it (online the server places it).
	/// </summary>
	public void PlaceBet( FunkyMonkey_BetPanelShow _show )
	{
		int iChip = FunkyMonkey_BtnBarMgr.Instance.m_iChipValue;
		if( FunkyMonkey_BetPanelRecord.Instance.m_bIsLocal )
		{
			_show.SetUserBet( _show.m_iUserBet + iChip );
			FunkyMonkey_BetPanelRecord.Instance.m_iNowTotalBet += iChip;
			FunkyMonkey_BtnBarMgr.Instance.SetBetNum( FunkyMonkey_BetPanelRecord.Instance.m_iNowTotalBet );
			return;
		}
		for( int i = 0; i < 18; i++ )
		{
			if( GetCell( i ) == _show )
			{
				FunkyMonkey_Client.Instance.SendBet( i, iChip );
			}
		}
	}

	IEnumerator GameLoop()
	{
		bool bLocal = FunkyMonkey_BetPanelRecord.Instance.m_bIsLocal;
		FunkyMonkeyGameData _data = FunkyMonkeyGameData.Instance;
		// The hints and the reel set themselves up in their Start first.
		yield return null;
		if( !bLocal )
		{
			while( !_data.m_bRecvJoin )
			{
				yield return null;
			}
			m_TopBar.SetMoneyNow( FunkyMonkey_Client.Instance.m_userClient.money );
			m_HistoryAllHnd.SetHistoryData();
			m_bWaitNext = !_data.m_bRecvRoundStart;
		}

		while( true )
		{
			m_ChkStu = ChkNowState.WAIT_NEXT;
			if( bLocal )
			{
				m_HintCtrl.StartWaitForNext( true );
				while( !m_HintCtrl.m_bWaitTimeOver )
				{
					yield return null;
				}
			}
			else
			{
				if( m_bWaitNext )
				{
					m_HintCtrl.StartWaitForNext( false );
				}
				while( !_data.m_bRecvRoundStart )
				{
					yield return null;
				}
				_data.m_bRecvRoundStart = false;
				// The server opened the betting when its message came: the show may have held it up.
				_data.m_iBettingTime -= Mathf.FloorToInt( Time.time - _data.m_fRecvTime );
			}
			m_HintCtrl.CloseWaitHint();

			yield return StartCoroutine( BetPlay() );

			m_ChkStu = ChkNowState.SHOW_GAME;
			yield return StartCoroutine( FunkyMonkey_MonkeyGameCtrl.Instance.MonkeyGamePlay() );

			m_ChkStu = ChkNowState.SHOW_WIN;
			ShowWin();
			if( !bLocal )
			{
				m_TopBar.SetMoney( FunkyMonkey_Client.Instance.m_userClient.money );
			}
			yield return new WaitForSeconds( m_fShowWinTime );
		}
	}

	IEnumerator BetPlay()
	{
		m_ChkStu = ChkNowState.BET_START;
		FunkyMonkey_MonkeyGameCtrl.Instance.MonkeyGameInit();
		m_BetPanelAllHnd.BetPanelAllClear();
		m_BetPanelAllHnd.MultiBetInit();
		m_BetPanelAllHnd.BetBtnSpriteAllInit();
		m_BetPanelAllHnd.BetPanelAllEnable();
		m_BetPanelAllHnd.AddBetBtnListener();
		m_BetPanelAllHnd.LightEffectInit();
		FunkyMonkey_BtnBarMgr.Instance.SetBetNum( 0 );
		FunkyMonkey_BtnBarMgr.Instance.BtnBarEnable( true );
		m_BetCountDown.CountDownInit();
		m_BetCountDown.CountDownShow();
		m_BetCountDown.CountDownStart();
		m_HintCtrl.StartPressBet();
		yield return null;

		m_ChkStu = ChkNowState.BET_WAIT;
		while( !m_BetCountDown.m_bIsTimeOut )
		{
			yield return null;
		}

		m_ChkStu = ChkNowState.BET_END;
		m_BetPanelAllHnd.RemoveBetBtnListener();
		m_BetPanelAllHnd.BetPanelNoBetDisable();
		FunkyMonkey_BtnBarMgr.Instance.BtnBarEnable( false );
		m_BetCountDown.CountDownHide();
		if( FunkyMonkey_BetPanelRecord.Instance.m_iNowTotalBet > 0 )
		{
			m_BetPanelAllHnd.BetToLocalRecord();
		}
		m_HintCtrl.StartNoMoreBet();
		while( !m_HintCtrl.m_bCanCloudIn )
		{
			yield return null;
		}
		m_HintCtrl.m_bCanCloudIn = false;
		m_HintCtrl.CloseNoBet();
	}

	/// <summary>
	/// A pair cell wins when both its monkeys are among the ranked and free monkeys, a bank, tie or
	/// player cell when it is the result; then the board's highlight and the new history row.
	/// </summary>
	void ShowWin()
	{
		List<int> _vecWinMonkey = FunkyMonkey_MonkeyGameCtrl.Instance.m_vecWinMonkey;
		foreach( FunkyMonkey_BetPanelShow _show in m_BetPanelAllHnd.m_vecBetPanelShow )
		{
			_show.SetPanelState( _vecWinMonkey.Contains( _show.m_iLightLeft ) && _vecWinMonkey.Contains( _show.m_iLightTop ) );
		}
		for( int i = 0; i < m_BetPanelAllHnd.m_vecBetPanelBTPShow.Count; i++ )
		{
			m_BetPanelAllHnd.m_vecBetPanelBTPShow[i].SetPanelState( 15 + i == FunkyMonkey_MonkeyGameCtrl.Instance.m_iBaccaratNum );
		}
		m_BetPanelAllHnd.ChkPanelShow();
		m_HistoryAllHnd.ChangeHistoryData( true, true );
	}
}
