/// <summary>
/// The three-dice table's command codes (G2U: server to client, U2G: client to server) and its 50
/// bet kinds. A dice value packs the three dice as decimal digits: 356 is 3, 5 and 6.
/// </summary>
public class Sicbo3DProtocol
{
    public const uint SICBO_G2U_JOIN_LOBBY_COMPLETE  = 0;   // theme, last dice, history, hot, cold, roll rates
    public const uint SICBO_U2G_JOIN_ROOM_REQ        = 1;
    public const uint SICBO_G2U_JOIN_ROOM_ACK        = 2;
    public const uint SICBO_G2U_GAME_BETTING         = 10;  // betting seconds left
    public const uint SICBO_U2G_ROLL_REQ             = 11;  // the stake on each bet kind, in EM_BET_ID order
    public const uint SICBO_G2U_ROLL_ACK             = 12;  // result (0 or a GameErrorCode), total bet taken
    public const uint SICBO_G2U_GAME_PREPARE_DRAWING = 13;  // betting stops
    public const uint SICBO_G2U_GAME_DRAWING         = 14;  // dice
    public const uint SICBO_G2U_GAME_RESULTING       = 15;  // total win, history, hot, cold, roll rates
    public const uint SICBO_U2G_CLIENT_LOG           = 20;  // text

    /// <summary>The bet kinds, in the order of Sicbo3D_BetBtnMgr.m_vecBetBtn and of the stakes sent.</summary>
    public enum EM_BET_ID
    {
        BET_ID_BIG = 0,
        BET_ID_SMALL,
        BET_ID_SINGLE_1, BET_ID_SINGLE_2, BET_ID_SINGLE_3, BET_ID_SINGLE_4, BET_ID_SINGLE_5, BET_ID_SINGLE_6,
        BET_ID_MATCH_1_2, BET_ID_MATCH_1_3, BET_ID_MATCH_1_4, BET_ID_MATCH_1_5, BET_ID_MATCH_1_6,
        BET_ID_MATCH_2_3, BET_ID_MATCH_2_4, BET_ID_MATCH_2_5, BET_ID_MATCH_2_6,
        BET_ID_MATCH_3_4, BET_ID_MATCH_3_5, BET_ID_MATCH_3_6,
        BET_ID_MATCH_4_5, BET_ID_MATCH_4_6,
        BET_ID_MATCH_5_6,
        BET_ID_SUM_4, BET_ID_SUM_5, BET_ID_SUM_6, BET_ID_SUM_7, BET_ID_SUM_8, BET_ID_SUM_9, BET_ID_SUM_10,
        BET_ID_SUM_11, BET_ID_SUM_12, BET_ID_SUM_13, BET_ID_SUM_14, BET_ID_SUM_15, BET_ID_SUM_16, BET_ID_SUM_17,
        BET_ID_DOUBLE_1, BET_ID_DOUBLE_2, BET_ID_DOUBLE_3, BET_ID_DOUBLE_4, BET_ID_DOUBLE_5, BET_ID_DOUBLE_6,
        BET_ID_TRIPLE_1, BET_ID_TRIPLE_2, BET_ID_TRIPLE_3, BET_ID_TRIPLE_4, BET_ID_TRIPLE_5, BET_ID_TRIPLE_6,
        BET_ID_TRIPLE_ALL,
    }
}
