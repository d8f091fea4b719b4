using Gt2.Common;

/// <summary>
/// Builds the game's requests and sends them through iG_cmdSender; init, run on the join, sends
/// them to the server through the game's client (the game has no local server).
/// </summary>
public class Alice_Join_Send
{
	static Alice_Join_Send m_Instance = new Alice_Join_Send();
	public static Alice_Join_Send Instance
	{
		get { return m_Instance; }
	}

	public void init()
	{
		iG_cmdSender.Instance.setSendFunc(Alice.Alice_Client.Instance.SendCommand, null);
	}

	public void Send_SpinReq(short totalBet, int lineCount)
	{
		Command cmd = new Command((byte)Alice_Protocol.ALICE_U2G_MAIN_SPIN_REQ);
		cmd.WriteInt16(totalBet);
		cmd.WriteInt32(lineCount);
		sendCommand(cmd, "Send_SpinReq: " + totalBet + ", " + lineCount);
	}

	public void Send_SettleReq()
	{
		sendCommand(new Command((byte)Alice_Protocol.ALICE_U2G_MAIN_SETTLE_REQ), "Send_SettleReq");
	}

	/// <summary>iRound is the fever spins played so far; iValue is passed on as the game gives it.</summary>
	public void Send_FeverGameSpinReq(int iRound, int iValue)
	{
		Command cmd = new Command((byte)Alice_Protocol.ALICE_U2G_FEVER_SPIN_REQ);
		cmd.WriteInt32(iRound);
		cmd.WriteInt32(iValue);
		sendCommand(cmd, "Send_FeverGameSpinReq: " + iRound + ", " + iValue);
	}

	public void Send_FeverGameSettleReq()
	{
		sendCommand(new Command((byte)Alice_Protocol.ALICE_U2G_FEVER_SETTLE_REQ), "Send_FeverGameSettleReq");
	}

	public void Send_CheatReq(int cheatItem)
	{
		Command cmd = new Command((byte)Alice_Protocol.ALICE_U2G_CHEAT_REQ);
		cmd.WriteInt32(cheatItem);
		sendCommand(cmd, "Send_CheatReq: " + cheatItem);
	}

	private void sendCommand(Command cmd, string msg)
	{
		iG_cmdSender.Instance.SendToServerCommand(cmd);
		DebugConsole.Log(msg, DebugConsole.MessageType.OUTPUT);
	}
}
