using System.Collections.Generic;
using Gt2.Serialization;

/// <summary>
/// One past round of the table: the winning pair cell and its odds, bank/tie/player (15 bank, 16 tie,
/// 17 player), the Monkey King's free monkeys and bonus (0 when he did not come).
/// </summary>
public class FunkyMonkey_HistoryData : Serializable
{
	public int m_iPrizeID;                                  // 開獎格(0..14)
	public int m_iPrizeOdds;                                // 開獎賠率
	public int m_iBaccaratResult;                           // 莊閒和
	public List<int> m_vecFreeMonkey = new List<int>();     // 免費猴
	public int m_iBonusOdds;                                // 加倍

	public void GetObjectData( SerializationInfo info )
	{
		info.AddValue( () => m_iPrizeID );
		info.AddValue( () => m_iPrizeOdds );
		info.AddValue( () => m_iBaccaratResult );
		info.AddValue( () => m_vecFreeMonkey );
		info.AddValue( () => m_iBonusOdds );
	}
}

/// <summary>The other players' stakes per cell: the 15 pair cells, then bank, tie and player.</summary>
public class FunkyMonkey_MultiBetInfo : Serializable
{
	public List<int> m_vecBetList = new List<int>( new int[18] );

	public void GetObjectData( SerializationInfo info )
	{
		info.AddValue( () => m_vecBetList );
	}
}

/// <summary>
/// What the server told the table (filled by FunkyMonkey_Client). The m_bRecv flags are raised on
/// arrival and cleared by the round loop that takes them.
/// </summary>
public class FunkyMonkeyGameData
{
	private static FunkyMonkeyGameData m_Instance = new FunkyMonkeyGameData();
	public static FunkyMonkeyGameData Instance {
		get { return m_Instance; }
	}

	/// <summary>A new table: every value back to its start.</summary>
	public static void ResetData()
	{
		m_Instance = new FunkyMonkeyGameData();
	}

	public bool m_bRecvJoin;                // 加入完成
	public bool m_bRecvRoundStart;          // 開始押注
	public bool m_bRecvBetAck;              // 押注回應
	public bool m_bRecvResult;              // 開獎結果
	public float m_fRecvTime;               // 收到開始押注的時間

	public int m_iBettingTime;              // 押注剩餘秒數
	public int m_iWaitTime;                 // 等待下一局秒數
	public int m_iTotalBet;                 // 本局總押注
	public List<int> m_vecUserBet = new List<int>( new int[18] );  // 本局各格押注
	public FunkyMonkey_MultiBetInfo m_multiBetInfo = new FunkyMonkey_MultiBetInfo();

	public List<FunkyMonkey_HistoryData> m_vecGameHistory = new List<FunkyMonkey_HistoryData>();   // 加入時的歷史
	public List<FunkyMonkey_HistoryData> m_vecHistoryData = new List<FunkyMonkey_HistoryData>();   // 本局開始時的歷史
	public int m_iHistoryCount;

	public List<int> m_vecMonkeyRank = new List<int>();     // 第一、二名的猴子(1..6)
	public int m_iBaccaratResult;
	public List<int> m_vecFreeMonkey = new List<int>();
	public int m_iBonusOdds;
}
