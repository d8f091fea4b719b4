using System.Collections.Generic;
using Gt2.Common;

/// <summary>
/// Builds the table's requests. init() must run before any Send_ call: it gives the shared sender
/// the client's send function.
/// </summary>
public class Sicbo3D_Join_Send
{
    private static Sicbo3D_Join_Send m_Instance = new Sicbo3D_Join_Send();
    public static Sicbo3D_Join_Send Instance {
        get { return m_Instance; }
    }

    public void init()
    {
        // The table has no local server, so local mode has no receiver.
        iG_cmdSender.Instance.setSendFunc(Sicbo3D.Sicbo3DClient.Instance.SendCommand, null);
    }

    public void Send_JoinRoomReq()
    {
        sendCommand(new Command((byte)Sicbo3DProtocol.SICBO_U2G_JOIN_ROOM_REQ), "Send_JoinRoomReq");
    }

    /// <summary>The stake in cents on each bet kind, in EM_BET_ID order.</summary>
    public void Send_BetReq(List<int> vecBet)
    {
        Command cmd = new Command((byte)Sicbo3DProtocol.SICBO_U2G_ROLL_REQ);
        cmd.WriteVector(vecBet);
        sendCommand(cmd, "Send_BetReq");
    }

    public void Send_Client_Log(string msg)
    {
        Command cmd = new Command((byte)Sicbo3DProtocol.SICBO_U2G_CLIENT_LOG);
        cmd.WriteString(msg);
        sendCommand(cmd, "Send_Client_Log");
    }

    private void sendCommand(Command cmd, string log)
    {
        DebugConsole.Log(log);
        iG_cmdSender.Instance.SendToServerCommand(cmd);
    }
}
