using Gt2.Common;

/// <summary>
/// Reads the server's answers into Alice_GameData, in the order the server writes them, and tells
/// the game through its delegates. An answer whose result is not success is only logged.
/// </summary>
public class Alice_Join_Recv
{
	public delegate void delegateDef();

	static Alice_Join_Recv m_Instance = new Alice_Join_Recv();
	public static Alice_Join_Recv Instance
	{
		get { return m_Instance; }
	}

	public delegateDef dgJoinLobbyComplete;
	public delegateDef dgSpinAck;
	public delegateDef dgSpinSettleAck;
	public delegateDef dgFreeGameSpinAck;
	public delegateDef dgFreeSpinSettleAck;

	public void OnCommand(Command cmd)
	{
		int result = cmd.ReadInt32();
		if (result != Alice_Protocol.RESULT_SUCCESS)
		{
			DebugConsole.Log("Alice answer " + cmd.type + " failed: " + result, DebugConsole.MessageType.WARNING);
			return;
		}
		switch (cmd.type)
		{
			case Alice_Protocol.ALICE_G2U_JOIN_LOBBY_COMPLETE:	Recv_JoinLobbyComplete(cmd);	break;
			case Alice_Protocol.ALICE_G2U_MAIN_SPIN_ACK:		Recv_SpinAck(cmd);				break;
			case Alice_Protocol.ALICE_G2U_MAIN_SETTLE_ACK:		Recv_Settle(cmd, dgSpinSettleAck);		break;
			case Alice_Protocol.ALICE_G2U_FEVER_SPIN_ACK:		Recv_FeverSpinAck(cmd);			break;
			case Alice_Protocol.ALICE_G2U_FEVER_SETTLE_ACK:		Recv_Settle(cmd, dgFreeSpinSettleAck);	break;
		}
	}

	/// <summary>
	/// The theme, the line bet, the board shown last and the spin's board, the status, and the fever
	/// as far as it has gone (its win so far in Win).
	/// </summary>
	void Recv_JoinLobbyComplete(Command cmd)
	{
		Alice_GameData.m_themeSetting = cmd.ReadObject<iG20_ThemeSetting>();
		Alice_GameData.MainGameBet = cmd.ReadInt32();
		Alice_GameData.LastMainSymbolFace = cmd.ReadVector<byte>();
		Alice_GameData.MainSymbolFace = cmd.ReadVector<byte>();
		Alice_GameData.nextStatus = cmd.ReadUint8();
		Alice_GameData.FeverRound = cmd.ReadInt32();
		Alice_GameData.FeverRabbitIndex = cmd.ReadInt32();
		Alice_GameData.FeverOdds = cmd.ReadInt32();
		Alice_GameData.Win = cmd.ReadUint32();
		Alice_GameData.m_bJoinLobbyComplete = true;

		// The requests go to the server from now on.
		Alice_Join_Send.Instance.init();
		Fire(dgJoinLobbyComplete);
	}

	void Recv_SpinAck(Command cmd)
	{
		Alice_GameData.MainSymbolFace = cmd.ReadVector<byte>();
		Alice_GameData.LastMainSymbolFace = cmd.ReadVector<byte>();
		Alice_GameData.AllSameSymbolFace = cmd.ReadVector<byte>();
		Alice_GameData.Win = cmd.ReadUint32();
		Alice_GameData.AllSameWin = cmd.ReadUint32();
		Alice_GameData.WinLineInfo = cmd.ReadVector<iG20_WinLine>();
		Alice_GameData.WinLineInfoAllSame = cmd.ReadVector<iG20_WinLine>();
		Alice_GameData.nextStatus = cmd.ReadUint8();
		Alice_GameData.FeverRabbitIndex = cmd.ReadInt32();
		Alice_GameData.FeverOdds = cmd.ReadInt32();
		Fire(dgSpinAck);
	}

	/// <summary>The fever spin played (FeverRound moves on), its board and its lines.</summary>
	void Recv_FeverSpinAck(Command cmd)
	{
		Alice_GameData.FeverRound = cmd.ReadInt32();
		Alice_GameData.MainSymbolFace = cmd.ReadVector<byte>();
		Alice_GameData.LastMainSymbolFace = Alice_GameData.MainSymbolFace;
		Alice_GameData.Win = cmd.ReadUint32();
		Alice_GameData.WinLineInfo = cmd.ReadVector<iG20_WinLine>();
		Fire(dgFreeGameSpinAck);
	}

	/// <summary>A settle answer: what follows. The balance comes with it from the platform.</summary>
	void Recv_Settle(Command cmd, delegateDef dg)
	{
		Alice_GameData.nextStatus = cmd.ReadUint8();
		Fire(dg);
	}

	void Fire(delegateDef dg)
	{
		if (dg != null)
			dg();
	}
}
