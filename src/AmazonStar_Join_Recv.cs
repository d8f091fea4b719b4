/*
 * Decodes AmazonStar server commands by their type byte into the static fields of
 * AmazonStar_GameData, then invokes the matching callback so listeners read the new data.
 * Listeners assign the public delegates, one field per command, and only the shared instance is
 * ever created here.
 */
using Gt2.Common;

/// <summary>
/// Reads AmazonStar's server commands into AmazonStar_GameData and tells whoever listens. Each reader
/// reads the fields in the order the server writes them.
/// </summary>
public class AmazonStar_Join_Recv
{
    public delegate void dgCallback();

    static AmazonStar_Join_Recv m_Instance = new AmazonStar_Join_Recv();
    public static AmazonStar_Join_Recv Instance
    {
        get { return m_Instance; }
    }

    public dgCallback dgJoin;
    public dgCallback dgSpin;
    public dgCallback dgSunTemple;
    public dgCallback dgSunTempleSettle;

    public void OnCommand(Command cmd)
    {
        // An unknown type falls to the default case, which reads nothing from the body and only
        // logs a warning.
        switch ((AmazonStar_Protocol)cmd.type)
        {
            case AmazonStar_Protocol.AS_G2U_JOIN:
                AmazonStar_GameData.m_vecBetLevel = cmd.ReadVector<int>();
                // The data is stored before the callback runs, so a listener always sees the
                // values from this command.
                Call(dgJoin);
                break;
            case AmazonStar_Protocol.AS_G2U_SPIN_ACK:
                AmazonStar_GameData.m_Spin.m_vecWheels = cmd.ReadVector<int>();
                AmazonStar_GameData.m_Spin.m_iWin = cmd.ReadInt32();
                AmazonStar_GameData.m_Spin.m_iNextGameState = cmd.ReadInt32();
                Call(dgSpin);
                break;
            case AmazonStar_Protocol.AS_G2U_SUN_TEMPLE_SELECT_ACK:
                AmazonStar_GameData.m_SunTemple.m_iSunTempleLevel = cmd.ReadInt32();
                AmazonStar_GameData.m_SunTemple.m_vecSunTempleButton = cmd.ReadVector<int>();
                AmazonStar_GameData.m_SunTemple.m_iNextGameState = cmd.ReadInt32();
                AmazonStar_GameData.m_SunTemple.m_iThisWin = cmd.ReadInt32();
                AmazonStar_GameData.m_SunTemple.m_iTotalWin = cmd.ReadInt32();
                Call(dgSunTemple);
                break;
            // The settle acknowledgement reads no fields; it only signals.
            case AmazonStar_Protocol.AS_G2U_SUN_TEMPLE_SETTLE_ACK:
                Call(dgSunTempleSettle);
                break;
            default:
                DebugConsole.LogWarning("AmazonStar_Join_Recv: unknown command " + cmd.type);
                break;
        }
    }

    void Call(dgCallback cb)
    {
        // A callback that no one has set is skipped instead of throwing.
        if (cb != null)
        {
            cb();
        }
    }
}
