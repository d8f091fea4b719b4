using UnityEngine;
using Gt2.Common;

/// <summary>
/// Reads the table's messages into Sicbo3D_GameData, in the order the server writes them.
/// Sicbo3D_MainGame.OnCommand calls each Recv_ only for a message that comes in round order.
/// </summary>
public class Sicbo3D_Join_Recv
{
    public delegate void dgCallback();

    private static Sicbo3D_Join_Recv m_Instance = new Sicbo3D_Join_Recv();
    public static Sicbo3D_Join_Recv Instance {
        get { return m_Instance; }
    }

    public dgCallback dgJoinLobbyComplete;
    public dgCallback dgJoinRoomAck;

    /// <summary>
    /// SICBO_G2U_JOIN_LOBBY_COMPLETE: theme, last dice, then the record. The send function is set
    /// and the room asked for here; the room's ack completes the join.
    /// </summary>
    public void Recv_JoinLobbyComplete(Command data)
    {
        Sicbo3D_GameData.m_ThemeSetting = data.ReadObject<iG24_ThemeInfo>();
        Sicbo3D_GameData.m_vecLastDice = data.ReadVector<int>();
        _readRecord(data);

        if (dgJoinLobbyComplete != null)
            dgJoinLobbyComplete();

        Sicbo3D_Join_Send.Instance.init();
        Sicbo3D_Join_Send.Instance.Send_JoinRoomReq();
    }

    public void Recv_JoinRoomAck(Command data)
    {
        if (dgJoinRoomAck != null)
            dgJoinRoomAck();
    }

    /// <summary>SICBO_G2U_GAME_BETTING: the seconds left to bet. A new round clears the later flags.</summary>
    public void Recv_GameBetting(Command data)
    {
        Sicbo3D_GameData.m_iBetTime = data.ReadInt32();
        Sicbo3D_GameData.m_bRecvStopBetting = false;
        Sicbo3D_GameData.m_bRecvDrawing = false;
        Sicbo3D_GameData.m_bRecvResulting = false;
        Sicbo3D_GameData.m_bRecvBetting = true;
    }

    /// <summary>SICBO_G2U_ROLL_ACK: the bets sent at the stop were taken (result 0) or refused.</summary>
    public void Recv_BetAck(Command data)
    {
        int result = data.ReadInt32();
        int totalBet = data.ReadInt32();
        Debug.Log("Recv_BetAck result = " + result + " , totalBet = " + totalBet);
    }

    public void Recv_StopBetting(Command data)
    {
        Sicbo3D_GameData.m_bRecvStopBetting = true;
    }

    public void Recv_Drawing(Command data)
    {
        Sicbo3D_GameData.m_uiDice = data.ReadUint32();
        Sicbo3D_GameData.m_bRecvDrawing = true;
    }

    /// <summary>SICBO_G2U_GAME_RESULTING: the player's total win (stakes back included), then the record.</summary>
    public void Recv_Resulting(Command data)
    {
        Sicbo3D_GameData.m_uiTotalWin = data.ReadUint32();
        _readRecord(data);
        Sicbo3D_GameData.m_bRecvResulting = true;
    }

    private void _readRecord(Command data)
    {
        Sicbo3D_GameData.m_vecDiceHistory = data.ReadVector<int>();
        Sicbo3D_GameData.m_vecHotNumber = data.ReadVector<int>();
        Sicbo3D_GameData.m_vecColdNumber = data.ReadVector<int>();
        Sicbo3D_GameData.m_vecRollCount = data.ReadVector<int>();
    }
}
