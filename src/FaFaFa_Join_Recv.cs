using System.Collections.Generic;
using Gt2.Common;

/// <summary>
/// Reads the server's commands into FaFaFa_GameData and tells the game. Every command starts with
/// an int16 result (FaFaFa_Protocol.ERR_NUM_*); on an error nothing else is read and no one is told.
/// Join: theme info, status, total bet, face, free games run and won, free-game win so far.
/// Spin acks: face, then the winning lines (iG12_WinLine). Settle acks: line win, all-same win,
/// free games hit, total win, next status, free games run and won.
/// </summary>
public class FaFaFa_Join_Recv
{
	public delegate void delegateDef();

	static FaFaFa_Join_Recv m_Instance = new FaFaFa_Join_Recv();
	public static FaFaFa_Join_Recv Instance
	{
		get { return m_Instance; }
	}

	public delegateDef dgMainSpinAck;
	public delegateDef dgMainSettleAck;
	public delegateDef dgFreeSpinAck;
	public delegateDef dgFreeSettleAck;

	public void OnCommand(Command cmd)
	{
		short err = cmd.ReadInt16();
		if (err != FaFaFa_Protocol.ERR_NUM_NULL)
		{
			DebugConsole.Log("Recv " + cmd.type + " error: " + err, DebugConsole.MessageType.WARNING);
			return;
		}

		switch (cmd.type)
		{
		case FaFaFa_Protocol.FA_G2U_JOIN_LOBBY_COMPLETE:
			Recv_JoinLobbyComplete(cmd);
			break;
		case FaFaFa_Protocol.FA_G2U_MAIN_SPIN_ACK:
			recvSpinAck(cmd, dgMainSpinAck);
			break;
		case FaFaFa_Protocol.FA_G2U_FREE_SPIN_ACK:
			recvSpinAck(cmd, dgFreeSpinAck);
			break;
		case FaFaFa_Protocol.FA_G2U_MAIN_SETTLE_ACK:
			recvSettleAck(cmd, dgMainSettleAck);
			// The main face is kept for the end of a free game won here.
			if (FaFaFa_GameData.mStatusNext == FaFaFa_GlobalResource.CallbackStatus.FREE_GAME)
				FaFaFa_GameData.mCopyForMainFace = FaFaFa_GameData.mMainReelFace;
			break;
		case FaFaFa_Protocol.FA_G2U_FREE_SETTLE_ACK:
			recvSettleAck(cmd, dgFreeSettleAck);
			break;
		}
	}

	void Recv_JoinLobbyComplete(Command cmd)
	{
		FaFaFa_GameData.mThemeInfo = cmd.ReadObject<iG13_ThemeInfo>();
		FaFaFa_GameData.mStatusNow = cmd.ReadUint8();
		FaFaFa_GameData.mStatusNext = (FaFaFa_GlobalResource.CallbackStatus)FaFaFa_GameData.mStatusNow;
		FaFaFa_GameData.mTotalBet = cmd.ReadInt32();
		FaFaFa_GameData.mMainReelFace = cmd.ReadVector<byte>();
		FaFaFa_GameData.mCopyForMainFace = FaFaFa_GameData.mMainReelFace;
		// The server's face shows no gold Fa spread over its scatters.
		FaFaFa_GameData.mGoldFaToSCIndex.Clear();
		FaFaFa_GameData.mFGTimesAlreadyRun = cmd.ReadInt32();
		FaFaFa_GameData.mFGTimesTotal = cmd.ReadInt32();
		FaFaFa_GameData.mTotalGameWin = cmd.ReadInt32();

		DebugConsole.Log("Recv_JoinLobbyComplete: status " + FaFaFa_GameData.mStatusNow + FaFaFa_GameData.mThemeInfo.toString(), DebugConsole.MessageType.INPUT);

		// The sender is registered (and its spin/settle order reset) before the game may spin.
		FaFaFa_Join_Send.Instance.init();
		FaFaFa_GameData.m_bJoinLobbyComplete = true;
	}

	void recvSpinAck(Command cmd, delegateDef dg)
	{
		FaFaFa_GameData.mMainReelFace = cmd.ReadVector<byte>();
		// A new face: the gold Fa spread of the last one is over.
		FaFaFa_GameData.mGoldFaToSCIndex.Clear();

		System.Array.Clear(FaFaFa_GameData.mLineWins, 0, FaFaFa_GameData.LINE_MAX);
		System.Array.Clear(FaFaFa_GameData.mLineNums, 0, FaFaFa_GameData.LINE_MAX);
		foreach (iG12_WinLine line in cmd.ReadVector<iG12_WinLine>())
		{
			FaFaFa_GameData.mLineWins[line.m_lineIndex] = line.m_lineWin;
			FaFaFa_GameData.mLineNums[line.m_lineIndex] = line.m_isSymbolWin.FindAll(x => x != 0).Count;
		}

		DebugConsole.Log("Recv spin ack " + cmd.type + ": " + string.Join(", ", FaFaFa_GameData.mMainReelFace), DebugConsole.MessageType.INPUT);
		if (dg != null)
			dg();
	}

	void recvSettleAck(Command cmd, delegateDef dg)
	{
		FaFaFa_GameData.mTotalLineWin = cmd.ReadInt32();
		FaFaFa_GameData.mTotalAllSameWin = cmd.ReadInt32();
		FaFaFa_GameData.mMainHitFGTimes = cmd.ReadInt32();
		FaFaFa_GameData.mTotalGameWin = cmd.ReadInt32();
		FaFaFa_GameData.mStatusNext = (FaFaFa_GlobalResource.CallbackStatus)cmd.ReadUint8();
		FaFaFa_GameData.mFGTimesAlreadyRun = cmd.ReadInt32();
		FaFaFa_GameData.mFGTimesTotal = cmd.ReadInt32();

		DebugConsole.Log("Recv settle ack " + cmd.type + ": win " + FaFaFa_GameData.mTotalGameWin + ", next " + FaFaFa_GameData.mStatusNext, DebugConsole.MessageType.INPUT);
		if (dg != null)
			dg();
	}
}
