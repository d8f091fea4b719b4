using Gt2.Common;

/// <summary>
/// Takes the roulette table's server packets into RLSP_GameData and tells the game: the join (theme
/// and record), a round opening (record), no more bets, and the draw (number and the player's win).
/// </summary>
public class iG29_Join_Recv
{
    public const byte RLSP_G2U_JOIN_LOBBY_COMPLETE = 1;
    public const byte RLSP_G2U_ROUND_START = 2;
    public const byte RLSP_G2U_STOP_BET = 3;
    public const byte RLSP_G2U_DRAW_ACK = 4;

    public delegate void cbFunc();

    private static iG29_Join_Recv m_Instance = new iG29_Join_Recv();
    public static iG29_Join_Recv Instance
    {
        get { return m_Instance; }
    }

    public cbFunc cbJoin;
    public cbFunc cbRoundStart;
    public cbFunc cbStopBet;
    public cbFunc cbDrawAck;

    public void OnCommand(Command cmd)
    {
        RLSP_GameData data = RLSP_GameData.Instance;
        cbFunc cb = null;
        switch (cmd.type)
        {
            case RLSP_G2U_JOIN_LOBBY_COMPLETE:
                iG29_Join_Send.Instance.init();
                data.m_ThemeSetting = cmd.ReadObject<iG29_ThemeSetting>();
                data.m_RecordInfo = cmd.ReadObject<iG29_RecordInfo>();
                cb = cbJoin;
                break;
            case RLSP_G2U_ROUND_START:
                data.m_RecordInfo = cmd.ReadObject<iG29_RecordInfo>();
                cb = cbRoundStart;
                break;
            case RLSP_G2U_STOP_BET:
                cb = cbStopBet;
                break;
            case RLSP_G2U_DRAW_ACK:
                data.m_iDrawNumber = cmd.ReadInt32();
                data.m_iWin = cmd.ReadInt32();
                cb = cbDrawAck;
                break;
        }
        if (cb != null)
            cb();
    }
}
