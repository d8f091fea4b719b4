using System.Collections.Generic;
using Gt2.Common;

/// <summary>
/// Builds the packets the table sends. init() runs on the lobby-complete message and hands the
/// client's send to the shared sender, so it comes before any Send_ call.
/// </summary>
public class Shark_Join_Send
{
	private static Shark_Join_Send m_Instance;

	public static Shark_Join_Send Instance
	{
		get
		{
			if (m_Instance == null)
				m_Instance = new Shark_Join_Send();
			return m_Instance;
		}
	}

	public void init()
	{
		iG_cmdSender.Instance.setSendFunc(Shark.SharkClient.Instance.SendCommand, null);
	}

	/// <summary>
	/// SHARK_PK_JOIN_ROOM_REQ: auto pick (bool), room ID (uint, 0 for any).
	/// </summary>
	public void Send_JoinRoomReq(bool bAutoJoin, uint roomID)
	{
		Command data = new Command((byte)Shark_PkCmdType.SHARK_PK_JOIN_ROOM_REQ);
		data.WriteBool(bAutoJoin);
		data.WriteUint32(roomID);
		sendCommand(data, "Send_JoinRoomReq : room = " + roomID);
	}

	/// <summary>
	/// SHARK_PK_ROLL_REQ: final (bool), total (int), item IDs and amounts (uint vectors). A shark kind
	/// picked on the debug panel goes first, once, as the cheat request.
	/// </summary>
	public void Send_RollReq(bool bFinal, int totalBet, List<uint> betID, List<uint> betAmount)
	{
		if (Shark_GameData.debugSharkKey >= 0)
		{
			Send_CheatReq(Shark_GameData.debugSharkKey);
			Shark_GameData.debugSharkKey = -1;
		}
		Command data = new Command((byte)Shark_PkCmdType.SHARK_PK_ROLL_REQ);
		data.WriteBool(bFinal);
		data.WriteInt32(totalBet);
		data.WriteVector(betID);
		data.WriteVector(betAmount);
		sendCommand(data, "Send_RollReq : final = " + bFinal + ", total = " + totalBet);
	}

	/// <summary>
	/// SHARK_PK_FINISH_EATING_REQ: the shark show has ended here; the server answers with the result.
	/// </summary>
	public void Send_FinishEatingReq()
	{
		sendCommand(new Command((byte)Shark_PkCmdType.SHARK_PK_FINISH_EATING_REQ), "Send_FinishEatingReq");
	}

	/// <summary>
	/// SHARK_PK_CHEAT_REQ: the shark kind (int, 0-5) the next draw must give.
	/// </summary>
	public void Send_CheatReq(int sharkKey)
	{
		Command data = new Command((byte)Shark_PkCmdType.SHARK_PK_CHEAT_REQ);
		data.WriteInt32(sharkKey);
		sendCommand(data, "Send_CheatReq : shark = " + sharkKey);
	}

	private void sendCommand(Command cmd, string msg)
	{
		DebugConsole.Log("▲ " + msg, DebugConsole.MessageType.OUTPUT);
		iG_cmdSender.Instance.SendToServerCommand(cmd);
	}
}
