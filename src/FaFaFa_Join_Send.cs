/*
 * Sends the slot game's spin, settle and cheat requests to the server through the shared
 * iG_cmdSender, once init has wired that sender to the client's send method and to the local
 * server's receive handler. One field remembers the last spin or settle opcode sent. Each settle
 * must directly follow its matching spin, and a spin is not sent again while it is still the
 * latest request. A rejected call only logs a warning.
 */
using Gt2.Common;

public class FaFaFa_Join_Send
{
	public FaFaFa_Join_Send() 
	{}
		
	static FaFaFa_Join_Send m_Instance = new FaFaFa_Join_Send();
	public static FaFaFa_Join_Send Instance
	{
		get	{ return m_Instance; }
	}
	
	/// <summary>
	/// Last spin or settle opcode sent. A value of -1 means nothing has been sent since init, so
	/// any spin is let through.
	/// </summary>
	private int m_iPre = -1;
	
	public void init()
	{
		iG_cmdSender.Instance.setSendFunc(FaFaFa.FaFaFaClient.Instance.SendCommand, FaFaFa_LocalSever.Instance.OnRecvClientCommand);
		m_iPre = -1;
	}
	
	public void Send_MainSpinReq(ushort totalbet)
	{
		if(m_iPre == FaFaFa_Protocol.FA_U2G_MAIN_SPIN_REQ)
		{
			DebugConsole.Log("Send return! MainSpin Request Already Sent!",DebugConsole.MessageType.WARNING);
			return;
		}		
		
		m_iPre = FaFaFa_Protocol.FA_U2G_MAIN_SPIN_REQ;
		Command cmd = new Command((byte)m_iPre);
		cmd.WriteUint16(totalbet);
		
		sendCommand(cmd,"Send_MainSpinReq: "+totalbet);
	}

	public void Send_MainSettleReq()
	{
		// Settling is allowed only right after a main spin: after 201 it goes through, but after
		// 211 or 202 it does not.
		if(m_iPre != FaFaFa_Protocol.FA_U2G_MAIN_SPIN_REQ)
		{
			DebugConsole.Log("Send return! You Should Send MainSpin First!",DebugConsole.MessageType.WARNING);
			return;
		}		
		
		m_iPre = FaFaFa_Protocol.FA_U2G_MAIN_SETTLE_REQ;
		Command cmd = new Command((byte)m_iPre);
		sendCommand(cmd,"Send_MainSettleReq");
	}
	
	public void Send_FreeSpinReq()
	{
		if(m_iPre == FaFaFa_Protocol.FA_U2G_FREE_SPIN_REQ)
		{
			DebugConsole.Log("Send return! FreeSpin Request Already Sent!",DebugConsole.MessageType.WARNING);
			return;
		}				
		
		m_iPre = FaFaFa_Protocol.FA_U2G_FREE_SPIN_REQ;	
		Command cmd = new Command((byte)m_iPre);
		sendCommand(cmd,"Send_FreeSpinReq");
	}
	
	
	public void Send_FreeSettleReq()
	{
		if(m_iPre != FaFaFa_Protocol.FA_U2G_FREE_SPIN_REQ)
		{
			DebugConsole.Log("Send return! You Should Send FreeSpin First!",DebugConsole.MessageType.WARNING);
			return;
		}		
		
		m_iPre = FaFaFa_Protocol.FA_U2G_FREE_SETTLE_REQ;
		Command cmd = new Command((byte)m_iPre);
		sendCommand(cmd,"Send_FreeSettleReq");
	}
	
	public void Send_CheatReq(ushort cheatItem)
	{
		// Cheat requests skip the ordering check and leave m_iPre unchanged.
		Command cmd = new Command((byte)FaFaFa_Protocol.FA_U2G_CHEAT_REQ);
		cmd.WriteUint16(cheatItem);
		sendCommand(cmd,"Send_CheatReq: "+cheatItem);
	}

    private void sendCommand(Command cmd,string msg)
    {
        iG_cmdSender.Instance.SendToServerCommand(cmd);

        DebugConsole.Log(msg + ", "+System.DateTime.Now, DebugConsole.MessageType.OUTPUT);
    }
}
