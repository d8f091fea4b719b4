/*
 * Builds AmazonStar request commands, logs each one, and passes it to iG_cmdSender. init points
 * iG_cmdSender at AmazonStar_Client's SendCommand, which is the path these requests are sent
 * through.
 */
using Gt2.Common;

/// <summary>
/// Sends AmazonStar's requests to the server through iG_cmdSender.
/// </summary>
public class AmazonStar_Join_Send
{
    static AmazonStar_Join_Send m_Instance = new AmazonStar_Join_Send();
    public static AmazonStar_Join_Send Instance
    {
        get { return m_Instance; }
    }

    public void init()
    {
        iG_cmdSender.Instance.setSendFunc(AmazonStar_Client.Instance.SendCommand, null);
    }

    public void Send_Spin(int totalBet)
    {
        Command cmd = new Command((byte)AmazonStar_Protocol.AS_U2G_SPIN_REQ);
        // The body is only the int32 total bet, four little-endian bytes.
        cmd.WriteInt32(totalBet);
        sendCommand(cmd, "Send_Spin: " + totalBet);
    }

    public void Send_SunTempleSelect(int ID)
    {
        Command cmd = new Command((byte)AmazonStar_Protocol.AS_U2G_SUN_TEMPLE_SELECT_REQ);
        cmd.WriteInt32(ID);
        sendCommand(cmd, "Send_SunTempleSelect: " + ID);
    }

    public void Send_SunTempleSelect_Settle()
    {
        // The settle request carries only its type byte and an empty body.
        sendCommand(new Command((byte)AmazonStar_Protocol.AS_U2G_SUN_TEMPLE_SETTLE_REQ), "Send_SunTempleSelect_Settle");
    }

    void sendCommand(Command cmd, string log)
    {
        DebugConsole.Log(log);
        iG_cmdSender.Instance.SendToServerCommand(cmd);
    }
}
