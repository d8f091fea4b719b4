/// <summary>
/// AmazonStar's command codes. G2U: server to client; U2G: client to server.
/// </summary>
public enum AmazonStar_Protocol : byte
{
    AS_G2U_JOIN = 1,                    // bet levels (List<int>)
    AS_U2G_SPIN_REQ,                    // total bet
    AS_G2U_SPIN_ACK,                    // wheels (List<int>), win, next game state
    AS_U2G_SUN_TEMPLE_SELECT_REQ,       // picked symbol
    AS_G2U_SUN_TEMPLE_SELECT_ACK,       // level, buttons (List<int>), next game state, this win, total win
    AS_U2G_SUN_TEMPLE_SETTLE_REQ,
    AS_G2U_SUN_TEMPLE_SETTLE_ACK,
}
