/*
 * Turns incoming server packets into updates of the shared game data and into notifications for
 * subscribers. OnCommand dispatches on the packet type to one handler per packet. Each handler
 * first reads a 32-bit result code, and reads the payload only when that code allows it. It then
 * overwrites the matching GameData fields and invokes that packet's delegate, if anyone
 * subscribed. The join-complete handler must run first: it fetches the GameData reference the
 * other handlers use, and it starts the request side by initialising the sender and asking for
 * game info. Several handlers stop the server timeouts that the sender started.
 */
using UnityEngine;
using System;
using Gt2.Common;
using igamingslib;
using iG06;

public class OK2_Join_Recv {

    // 委派
    public delegate void dgCallback ();

    // 變數
    private static OK2_Join_Recv m_Instance;
    private OK2_GameData         GameData;
    private string               m_szBefMsg = string.Empty;

    // 事件訂閱
    public dgCallback dgJoinLobbyComplete;
    public dgCallback dgRecvGameInfoAck;
    public dgCallback dgPlayerUpd;
    public dgCallback dgScriptUpd;
    public dgCallback dgBulletUpd;
    public dgCallback dgBlastUpd;
    public dgCallback dgShootAck;
    public dgCallback dgChargeFailed;
    public dgCallback dgBlastAck;

    /////////////////////////////////////////////////////////////////////////
    public OK2_Join_Recv ()
    {}

    /////////////////////////////////////////////////////////////////////////
    public static OK2_Join_Recv Instance {
        get {
            if( m_Instance == null )
                m_Instance = new OK2_Join_Recv();
            return m_Instance;
        }
    }

    /////////////////////////////////////////////////////////////////////////
    public void OnCommand( Command command )
    {
        // Packet types not listed here are ignored, and a cheat packet is accepted but does
        // nothing.
        switch( (OK2_PkCmdType) command.type )
        {
            case OK2_PkCmdType.OK2_PK_JOIN_LOBBY_COMPLETE:         // [0]
                Recv_JoinLobbyComplete( command );
                break;
            case OK2_PkCmdType.OK2_PK_RECV_GAME_INFO_ACK:          // [1]
                Recv_Game_Info_Ack( command );
                break;
            case OK2_PkCmdType.OK2_PK_PLAYER_UPDATE:               // [10]
                Recv_PlayerUpdate( command );
                break;
            case OK2_PkCmdType.OK2_PK_SCRIPT_UPDATE:               // [11]
                Recv_ScriptUpdate( command );
                break;
            case OK2_PkCmdType.OK2_PK_BULLET_UPDATE:               // [12]
                Recv_BulletUpdate( command );
                break;
            case OK2_PkCmdType.OK2_PK_BLAST_UPDATE:                // [13]
                Recv_BlastUpdate( command );
                break;
            case OK2_PkCmdType.OK2_PK_SHOOT_ACK:                   // [20]
                Recv_ShootAck( command );
                break;
            case OK2_PkCmdType.OK2_PK_CHARGE_FAILED:               // [21]
                Recv_ChargeFailed( command );
                break;
            case OK2_PkCmdType.OK2_PK_BLAST_ACK:                   // [30]
                Recv_BlastAck( command );
                break;
            case OK2_PkCmdType.OK2_PK_CHEAT_REQ:                   // [100]
                break;
        }
    }

    /////////////////////////////////////////////////////////////////////////
    public void clear ()
    {
        // The next Instance access builds a fresh receiver with no delegates subscribed, so
        // subscribers must register again.
        m_Instance = null;
    }

    /// <summary>
    /// [0] OK2_PK_JOIN_LOBBY_COMPLETE             - 遊戲Resource登入完成
    /// </summary>
    /////////////////////////////////////////////////////////////////////////
    public void Recv_JoinLobbyComplete ( Command data )
    {
        // The GameData field is set only here, and every later handler dereferences it, so this
        // packet must arrive before any other.
        GameData = OK2_GameData.Instance;

        // A result other than success skips everything, including the game info request, so the
        // join flow stops here.
        int result = data.ReadInt32();
        if( result == (int)OK2_PkResult.OK2_PK_RESULT_SUCCESS)
        {
            GameData.m_sThemeSetting = data.ReadObject<iG06_ThemeSettings>();

            // The callback fires before the log line and before the game info request is sent.
            if( dgJoinLobbyComplete != null )
                dgJoinLobbyComplete();

            trace("█ Recv_JOIN_LOBBY_COMPLETE -- " + GameData.m_sThemeSetting.toString(), true, false);

            // init must come before any send: it wires the send functions and caches GameData. The
            // request also starts the shoot timeout that Recv_Game_Info_Ack stops.
            OK2_Join_Send.Instance.init();
            OK2_Join_Send.Instance.Send_Game_Info_Req();
        }
    }

    /// <summary>
    /// [1] OK2_PK_RECV_GAME_INFO_ACK              - 收到資料成功
    /// </summary>
    /////////////////////////////////////////////////////////////////////////
    public void Recv_Game_Info_Ack ( Command data )
    {
        /// 更新Server timeout值
        OK2_GlobalResource.Instance.ServerShootTimeOut.StopCD();

        // The timeout is stopped before the result is checked, so it ends on failure too.
        int result = data.ReadInt32();
        if( result == (int)OK2_PkResult.OK2_PK_RESULT_SUCCESS)
        {
            // These reads must follow the server's field order: room, player count, own seat, main
            // scripts, players, dead fish serial IDs.
            GameData.m_iRoomID            = data.ReadInt32();
            GameData.m_iPlayerMax         = data.ReadInt32();
            GameData.m_cPlayerID          = data.ReadInt8();
            GameData.m_vecMainScript = data.ReadVector<iG06_MainScriptInfo>();
            GameData.m_vecPlayerInfo      = data.ReadVector<iG06_PlayerInfo>();
            GameData.m_vecDieFishSerialID = data.ReadVector<int>();

            if( dgRecvGameInfoAck != null )
                dgRecvGameInfoAck();

            // log顯示
            string logPlayerInfo = string.Empty;
            // Players are joined with ", " except after the last one. The script log below keeps a
            // trailing separator.
            for (int i = 0, iCount = GameData.m_vecPlayerInfo.Count; i < iCount; i++)
                logPlayerInfo += GameData.m_vecPlayerInfo[i].toString() + ( i == (iCount - 1) ? string.Empty : ", ");
            string logMainScript = string.Empty;
            GameData.m_vecMainScript.ForEach( i => {
                    logMainScript += i.toString() + ", ";
            });
            trace("█ Recv_GAME_INFO_ACK -- \n這次分到的房間號碼 = " + GameData.m_iRoomID
                                    + "\n目前房間玩家的總數量 = " + GameData.m_iPlayerMax
                                    + "\n自己在房間裡面的ID( 坐位 ) = " + GameData.m_cPlayerID
                                    + "\n目前的主劇本狀況 = " + logMainScript
                                    + "\n房間裡面玩家資訊 = " + logPlayerInfo
                                    + "\n目前劇本中已死亡的魚SID = " + iG_ArrayToString.toString( GameData.m_vecDieFishSerialID )
                                    , true, false);
        }
        else
        {
            // A result code not listed here leaves errCode at 0, and the message box is still
            // shown with that code.
            uint errCode = 0;
            switch( result )
            {
                case (int) OK2_PkResult.OK2_PK_RESULT_ERROR_ROOM_ID:
                    errCode = (uint)GameErrorCode.ERRORID_THIS_ROOM_ID_IS_INVALID;
                    break;
                case (int) OK2_PkResult.OK2_PK_RESULT_ERROR_ROOM_IS_FULL:
                    errCode = (uint)GameErrorCode.ERRORID_THIS_ROOM_IS_FULL;
                    break;
                case (int) OK2_PkResult.OK2_PK_RESULT_ERROR_ALREADY_IN_ROOM:
                    errCode = (uint)GameErrorCode.ERRORID_PLAYER_ALREADY_IN_ROOM;
                    break;
                case (int) OK2_PkResult.OK2_PK_RESULT_ERROR_ROOM_ALL_FULL:
                    errCode = (uint)GameErrorCode.ERRORID_ALL_ROOMS_ARE_FULL;
                    break;
                case (int) OK2_PkResult.OK2_PK_RESULT_ERROR_INVALID_VERSION:
                    errCode = GameErrorCode.INVALID_PROTOCOL_VERSION;
                    break;
            }
            var strTxt = GameErrorCode.instance.GetMsg( errCode ) + "\n(" + errCode + ")";

            // The box has no callback, and the game returns home at once instead of waiting for
            // the confirm button.
            TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Critical, TopViewModel.MessageUI_BtnType.OnlyConfirm, strTxt, null );
            OK2_GlobalResource.Instance.MainGame.onBtnHomeClick();
        }
    }

    /// <summary>
    /// [10] OK2_PK_PLAYER_UPDATE                  - 房間有人進來或離開
    /// </summary>
    /////////////////////////////////////////////////////////////////////////
    public void Recv_PlayerUpdate ( Command data )
    {
        int result = data.ReadInt32();
        if( result == (int)OK2_PkResult.OK2_PK_RESULT_SUCCESS ) {
            // The whole list is replaced rather than merged, so players who left simply vanish
            // from it.
            GameData.m_vecPlayerInfo = data.ReadVector<iG06_PlayerInfo>();

            if( dgPlayerUpd != null )
                dgPlayerUpd();
        }
    }

    /// <summary>
    /// [11] OK2_PK_SCRIPT_UPDATE                  - 主劇本已改變
    /// </summary>
    /////////////////////////////////////////////////////////////////////////
    public void Recv_ScriptUpdate( Command data )
    {
        int result = data.ReadInt32();
        if( result == (int) OK2_PkResult.OK2_PK_RESULT_SUCCESS)
        {
            GameData.m_vecMainScript = data.ReadVector<iG06_MainScriptInfo>();

            // log顯示
            string msgMS = string.Empty;
            GameData.m_vecMainScript.ForEach( i => {
                msgMS += i.toString() + ", ";
            });
            // isUpdate is true, so this text is not printed to the console; trace only stores it.
            trace("OCEANKING2_G2U_SCRIPT_UPDATE -- \n▃▅▇ 目前主劇本狀況 ▇▅▃ " + msgMS, true, true);

            if( dgScriptUpd != null )
                dgScriptUpd();

        }
    }

    /// <summary>
    /// [12] OK2_PK_BULLET_UPDATE                  - 定時更新子彈資訊
    /// </summary>
    /////////////////////////////////////////////////////////////////////////
    public void Recv_BulletUpdate( Command data )
    {
        int result = data.ReadInt32();
        if( result == (int)OK2_PkResult.OK2_PK_RESULT_SUCCESS)
        {
            // Each periodic update replaces the previous bullet list entirely.
            GameData.m_vecBulletInfo = data.ReadVector<iG06_BulletInfo>();

            if( dgBulletUpd != null )
                dgBulletUpd();
        }
    }

    /// <summary>
    /// [13] OK2_PK_BLAST_UPDATE                   - 定時更新爆炸砲彈訊息
    /// </summary>
    /////////////////////////////////////////////////////////////////////////
    public void Recv_BlastUpdate( Command data )
    {
        int result = data.ReadInt32();
        if( result == (int)OK2_PkResult.OK2_PK_RESULT_SUCCESS)
        {
            // Replaced as a whole on each update, just like the bullet list.
            GameData.m_vecBlastResult = data.ReadVector<iG06_BlastResultInfo>();

            if( dgBlastUpd != null )
                dgBlastUpd();
        }
    }

    /// <summary>
    /// [20] OK2_PK_SHOOT_ACK                      - 發射模式Ack
    /// </summary>
    /////////////////////////////////////////////////////////////////////////
    public void Recv_ShootAck( Command data )
    {
        /// 更新Server timeout值
        OK2_GlobalResource.Instance.ServerShootTimeOut.StopCD();

        int result = data.ReadInt32();
        if( result == (int)OK2_PkResult.OK2_PK_RESULT_SUCCESS )
        {
            // The server's bet and credit overwrite the local values before subscribers run.
            GameData.m_iCurBet    = data.ReadInt32();
            GameData.m_iCurCredit = data.ReadInt32();
            GameData.m_sBulletInfo= data.ReadObject<iG06_BulletInfo>();
            trace("█ OCEANKING2_G2U_SHOOT_ACK -- 子彈屬性 = " + GameData.m_sBulletInfo.m_cBulletProperty + ", BulletID = " + GameData.m_sBulletInfo.m_iBulletID, true );

            // With no subscriber the shot result is stored but nothing reacts, so an error is
            // logged.
            if( dgShootAck != null )
                dgShootAck();
            else
                Debug.LogError("dgShootAck is null!");
        }
    }

    /// <summary>
    /// [21] OK2_PK_CHARGE_FAILED                  - 押注失敗
    /// </summary>
    /////////////////////////////////////////////////////////////////////////
    public void Recv_ChargeFailed( Command data )
    {
        /// 更新Server timeout值
        OK2_GlobalResource.Instance.ServerShootTimeOut.StopCD();

        int result = data.ReadInt32();
        if( result == (int)OK2_PkResult.OK2_PK_RESULT_SUCCESS)
        {
            // Reason, bet and credit are read only under a success result. Bet and credit are
            // logged but not stored in GameData.
            int reason   = data.ReadInt32();
            int curBet   = data.ReadInt32();
            int curCredit= data.ReadInt32();
            trace("█ 回應押注失敗: reason = " + reason
                            + "\ncurBet = " + curBet
                            + "\ncurCredit = " + curCredit
                            , true );

            uint errCode = 0;
            // For example, a reason of coin less than bet maps to the coin-not-enough message.
            switch( reason ) {
                case (int)OK2_PkRechargeFailed.OK2_PK_IOCOIN_LESS_THAN_BET:
                    errCode = (uint)GameErrorCode.ERRORID_COIN_NOT_ENOUGH;
                    break;
                case (int)OK2_PkRechargeFailed.OK2_PK_ERROR_REASON_BET:
                    errCode = (uint)GameErrorCode.BET_ERROR_DATA;
                    break;
                case (int)OK2_PkRechargeFailed.OK2_PK_ERROR_REASON_LIMIT:
                    errCode = GameErrorCode.JOINGAME_MONEY_IS_ABOVE_MAXIMUM;
                    break;
                case (int)OK2_PkRechargeFailed.OK2_PK_ERROR_INVALID_BET:
                    // Server不刷信用額度，故無此QAQ
                    break;
            }

            // An invalid-bet reason leaves errCode at 0, so no box is shown, but dgChargeFailed
            // still fires.
            if( errCode != 0 )
                OK2_GlobalResource.Instance.FortMgr.myFort.showMsgBox( errCode );

            if( dgChargeFailed != null )
                dgChargeFailed();
        }
    }

    /// <summary>
    /// [30] OK2_PK_BLAST_ACK                      - 子彈爆炸回應
    /// </summary>
    /////////////////////////////////////////////////////////////////////////
    public void Recv_BlastAck( Command data )
    {
        int result = data.ReadInt32();
        // Besides success, the special blast-ack code is also accepted, and its payload is read
        // the same way.
        if( result == (int)OK2_PkResult.OK2_PK_RESULT_SUCCESS || result == (int)OK2_PkResult.OK2_Pragma_BLAST_ACK_CODE )
        {
            // The stored bullet ID selects which pooled blast timeout to stop, matching the
            // StartCdFromPool call in Send_Blast_Req.
            GameData.m_sBlastResult  = data.ReadObject<iG06_BlastResultInfo>();

            /// 更新Server timeout值
            OK2_GlobalResource.Instance.ServerBlastTimeOut.StopCdToPool(  GameData.m_sBlastResult.m_iBulletID );

            trace("█ OCEANKING2_G2U_BLAST_ACK -- 玩家狀態 = " + GameData.m_sBlastResult.m_iPlayerState
                             + ", 子彈屬性 = " + GameData.m_sBlastResult.m_cBulletProperty
                             + ", 子彈ID = " + GameData.m_sBlastResult.m_iBulletID, true );

            // With the special code the result is stored and the timer stopped, but subscribers
            // are not notified.
            if( result == (int)OK2_PkResult.OK2_Pragma_BLAST_ACK_CODE ) {
                trace("█████████ BlastAck result is -2!!!!!!!!!!!!!!!!!!!!!!!!", true );
            } else {
                if( dgBlastAck != null )
                    dgBlastAck();
            }
        }
        else
        {
            // Any other result is handled as a server timeout carrying the data-error code, and no
            // payload is read.
            OK2_GlobalResource.Instance.MainGame.OnServerTimeout( 0, GameErrorCode.SERVER_RESPONSE_DATA_ERROR );
        }
    }

    /// <summary>
    /// Only isUpdate and bShowTime affect the output; bShowSameMsg is not read.
    /// </summary>
    private void trace( string msg, bool bShowTime = true, bool isUpdate = false, bool bShowSameMsg = true, DebugConsole.MessageType msgType = DebugConsole.MessageType.INPUT )
    {
        string showMsg = ( bShowTime ? DateTime.Now + " " : string.Empty ) + msg;
        if( !isUpdate )
            DebugConsole.Log( showMsg, msgType );

        // The text is stored without its timestamp, even when it was not printed.
        m_szBefMsg = msg;
    }
}
