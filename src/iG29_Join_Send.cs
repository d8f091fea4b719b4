using System.Collections.Generic;
using Gt2.Common;

/// <summary>
/// Builds the roulette table's requests.
/// </summary>
public class iG29_Join_Send
{
    public const byte RLSP_U2G_BET_REQ = 101;

    private static iG29_Join_Send m_Instance = new iG29_Join_Send();
    public static iG29_Join_Send Instance
    {
        get { return m_Instance; }
    }

    public void init()
    {
        iG_cmdSender.Instance.setSendFunc(RouletteSP.RouletteSP_Client.Instance.SendCommand, null);
    }

    /// <summary>
    /// The round's bet: the total, then the areas and the value on each, in the same order.
    /// </summary>
    public void Send_BetReq(int totalBet, List<int> vBetArea, List<int> vBetValue)
    {
        Command cmd = new Command(RLSP_U2G_BET_REQ);
        cmd.WriteInt32(totalBet);
        cmd.WriteVector(vBetArea);
        cmd.WriteVector(vBetValue);
        iG_cmdSender.Instance.SendToServerCommand(cmd);
    }
}
