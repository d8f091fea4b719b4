using Gt2.Common;

/// <summary>
/// Reads the server's packets into Shark_GameData, field by field in the order the server writes
/// them, and tells Shark_MainGame through the delegates.
/// </summary>
public class Shark_Join_Recv
{
	public delegate void delegateDef();

	private static Shark_Join_Recv m_Instance;

	public delegateDef dgUpdateBet;
	public delegateDef dgFinalRollAck;
	public delegateDef dgGameBetting;
	public delegateDef dgGamePrepareDrawing;
	public delegateDef dgGameDrawing;
	public delegateDef dgGameResulting;

	public static Shark_Join_Recv Instance
	{
		get
		{
			if (m_Instance == null)
				m_Instance = new Shark_Join_Recv();
			return m_Instance;
		}
	}

	public void OnCommand(Command command)
	{
		DebugConsole.Log("▼ " + (Shark_PkCmdType)command.type, DebugConsole.MessageType.INPUT);
		switch ((Shark_PkCmdType)command.type)
		{
		case Shark_PkCmdType.SHARK_PK_JOIN_LOBBY_COMPLETE:
			// Theme info.
			Shark_GameData.mThemeInfo = command.ReadObject<Shark_ThemeInfo>();
			Shark_Join_Send.Instance.init();
			Shark_GameData.bJoinLobbyComplete = true;
			break;
		case Shark_PkCmdType.SHARK_PK_JOIN_ROOM_ACK:
			// Room, machine, history fish and sharks (newest first). The history already holds
			// the last result, so none is waiting to be added.
			Shark_GameData.mRoomID = command.ReadUint32();
			Shark_GameData.mMachineID = command.ReadUint32();
			Shark_GameData.mHsTableFish = command.ReadVector<int>();
			Shark_GameData.mHsTableShark = command.ReadVector<int>();
			Shark_GameData.mResultFish = uint.MaxValue;
			Shark_GameData.bJoinRoomComplete = true;
			break;
		case Shark_PkCmdType.SHARK_PK_GAME_BETTING:
			// Round, background, frame, path of each fish, roll counts and odds of each item.
			Shark_GameData.mRoundNo = command.ReadUint32();
			Shark_GameData.mBackGroundPicNo = command.ReadUint32();
			Shark_GameData.mFrameNum = command.ReadUint32();
			Shark_GameData.mListFishPathNo = command.ReadVector<uint>();
			Shark_GameData.mRollCountTable = command.ReadVector<uint>();
			Shark_GameData.mOddsTable = command.ReadVector<uint>();
			call(dgGameBetting);
			break;
		case Shark_PkCmdType.SHARK_PK_UPDATE_BET:
			// The table's stakes: item IDs, amounts and player counts.
			Shark_GameData.mCommonListBetID = command.ReadVector<uint>();
			Shark_GameData.mCommonListBetAmount = command.ReadVector<uint>();
			Shark_GameData.mCommonListBetPlayerNum = command.ReadVector<uint>();
			call(dgUpdateBet);
			break;
		case Shark_PkCmdType.SHARK_PK_PREPARE_DRAWING:
			call(dgGamePrepareDrawing);
			break;
		case Shark_PkCmdType.SHARK_PK_FINAL_ROLL_ACK:
			// The confirmed stake (0: refused).
			Shark_GameData.mTotalBet = command.ReadInt32();
			call(dgFinalRollAck);
			break;
		case Shark_PkCmdType.SHARK_PK_GAME_DRAWING:
			// Fish, shark, gold, king and silver odds, frame.
			Shark_GameData.mResultFish = command.ReadUint32();
			Shark_GameData.mResultShark = command.ReadUint32();
			Shark_GameData.mOddsGoldenShark = command.ReadUint32();
			Shark_GameData.mOddsKingShark = command.ReadUint32();
			Shark_GameData.mOddsSilverShark = command.ReadUint32();
			Shark_GameData.mFrameNum = command.ReadUint32();
			call(dgGameDrawing);
			break;
		case Shark_PkCmdType.SHARK_PK_GAME_RESULTING:
			// Win, then the round's best winners' names and wins.
			Shark_GameData.mTotalWin = command.ReadUint32();
			Shark_GameData.mListRankName = command.ReadVector<string>();
			Shark_GameData.mListRankWin = command.ReadVector<uint>();
			call(dgGameResulting);
			break;
		}
	}

	private void call(delegateDef dg)
	{
		if (dg != null)
			dg();
	}
}
