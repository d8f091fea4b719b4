using Gt2.Common;
using UnityEngine;

/// <summary>
/// Command types: server packets below 100, the player's requests from 100.
/// </summary>
public enum FunkyMonkey_PkCmdType : byte
{
	FKM_PK_JOIN_INFO    = 1,    // bool betting, int betting seconds, int wait seconds, history
	FKM_PK_ROUND_START  = 2,    // the same, betting: a new round
	FKM_PK_BET_ACK      = 3,    // the player's 18 stakes, his total bet
	FKM_PK_MULTI_BET    = 4,    // FunkyMonkey_MultiBetInfo
	FKM_PK_RESULT       = 5,    // the two ranked monkeys, bank/tie/player, free monkeys, bonus
	FKM_PK_BET_REQ      = 100,  // int cell (0..17), int amount
	FKM_PK_CLEAR_REQ    = 101,  // takes back this round's stakes
}

/// <summary>
/// The betting table's client on the platform: the server's commands fill FunkyMonkeyGameData,
/// and the player's bets go out from here.
/// </summary>
public class FunkyMonkey_Client : GameClient
{
	public const int GAME_ID = 3710;
	public const string GAME_NAME = "IG_FunkyMonkey";

	private static FunkyMonkey_Client m_Instance = new FunkyMonkey_Client();
	public static FunkyMonkey_Client Instance {
		get { return m_Instance; }
	}

	public override void OnCommand( Command cmd )
	{
		FunkyMonkeyGameData _data = FunkyMonkeyGameData.Instance;
		switch( (FunkyMonkey_PkCmdType)cmd.type )
		{
		case FunkyMonkey_PkCmdType.FKM_PK_JOIN_INFO:
		case FunkyMonkey_PkCmdType.FKM_PK_ROUND_START:
			_data.m_bRecvRoundStart = cmd.ReadBool();
			_data.m_iBettingTime = cmd.ReadInt32();
			_data.m_iWaitTime = cmd.ReadInt32();
			_data.m_fRecvTime = Time.time;
			_data.m_vecHistoryData = cmd.ReadVector<FunkyMonkey_HistoryData>();
			_data.m_iHistoryCount = _data.m_vecHistoryData.Count;
			if( cmd.type == (byte)FunkyMonkey_PkCmdType.FKM_PK_JOIN_INFO )
			{
				_data.m_vecGameHistory = _data.m_vecHistoryData;
				_data.m_bRecvJoin = true;
			}
			break;
		case FunkyMonkey_PkCmdType.FKM_PK_BET_ACK:
			_data.m_vecUserBet = cmd.ReadVector<int>();
			_data.m_iTotalBet = cmd.ReadInt32();
			_data.m_bRecvBetAck = true;
			break;
		case FunkyMonkey_PkCmdType.FKM_PK_MULTI_BET:
			_data.m_multiBetInfo = cmd.ReadObject<FunkyMonkey_MultiBetInfo>();
			break;
		case FunkyMonkey_PkCmdType.FKM_PK_RESULT:
			_data.m_vecMonkeyRank = cmd.ReadVector<int>();
			_data.m_iBaccaratResult = cmd.ReadInt32();
			_data.m_vecFreeMonkey = cmd.ReadVector<int>();
			_data.m_iBonusOdds = cmd.ReadInt32();
			_data.m_bRecvResult = true;
			break;
		}
	}

	public void SendBet( int iCell, int iAmount )
	{
		Command cmd = new Command( (byte)FunkyMonkey_PkCmdType.FKM_PK_BET_REQ );
		cmd.WriteInt32( iCell );
		cmd.WriteInt32( iAmount );
		SendCommand( cmd );
	}

	public void SendClear()
	{
		SendCommand( new Command( (byte)FunkyMonkey_PkCmdType.FKM_PK_CLEAR_REQ ) );
	}
}
