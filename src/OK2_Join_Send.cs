/*
 * Builds outgoing request packets in a fixed byte order and hands them to the shared command
 * sender. The join-complete receive handler calls init and then the game info request; init must
 * run before the shoot and blast requests because they read the GameData and GlobalResource
 * references cached there. The game info and shoot requests start the shoot timeout, which the
 * matching acknowledgements stop. The blast request starts a timeout per bullet, which
 * Recv_BlastAck stops by bullet ID. An invalid blast request is never sent; the player is sent
 * back home instead.
 */
using UnityEngine;
using System;
using Gt2.Common;
using igamingslib;
using iG06;

public class OK2_Join_Send
{
    public OK2_Join_Send ()
    {
    }

    private static OK2_Join_Send m_Instance;

    public static OK2_Join_Send Instance {
        get {
            if( m_Instance == null )
                m_Instance = new OK2_Join_Send();
            return m_Instance;
        }
    }

    private OK2_GlobalResource  GlobalResource;
    private OK2_GameData        GameData;

    public void init()
    {
        // Both the client's send method and the local server's receive handler are registered;
        // iG_cmdSender decides which one receives commands.
        iG_cmdSender.Instance.setSendFunc( OK2.OK2_Client.Instance.SendCommand,
                                           OK2_LocalSever.Instance.OnRecvClientCommand );

        GlobalResource = OK2_GlobalResource.Instance;
        GameData       = OK2_GameData.Instance;
    }

    public void clear()
    {
        // Cached references go with the old object, so init must be called again after this.
        m_Instance = null;
    }

    /// <summary>
    /// OK2_PK_REQ_GAME_INFO                    - 請求遊戲基本資訊
    /// </summary>
    public void Send_Game_Info_Req()
    {
        Command data = new Command( (byte)OK2_PkCmdType.OK2_PK_REQ_GAME_INFO );
        sendCommand( data, "Send_Game_Info_Req" );

        // The timer starts after sending and is stopped in Recv_Game_Info_Ack.
        OK2_GlobalResource.Instance.ServerShootTimeOut.StartCD();
    }

    /// <summary>
    /// OK2_PK_SHOOT_REQ                        - 發射模式
    /// </summary>
    public void Send_Shoot_Req( int Bet, int iLocationX, int iLocationY, int iFishSerialID, sbyte cBulletType, int iStartLocationX, int iStartLocationY, sbyte CrabUseNumber = 0 )
    {
        Command data = new Command( (byte)OK2_PkCmdType.OK2_PK_SHOOT_REQ );
        // GlobalResource is null until init runs.
        OK2_FortCtrl fort = GlobalResource.FortMgr.myFort;

        // 發射者(我)ID     - 1byte
        data.WriteInt8 ( GameData.m_cPlayerID );
        // 炮台號碼         - 1byte
        data.WriteInt8 ( (sbyte) fort.GunID );
        // 押注值           - 4byte
        data.WriteInt32( Bet );
        // 發射者鎖定的目標 - (-1為無鎖定)
        data.WriteInt8 ( GameData.m_cSetLastFishID );
        // 魚的唯一識別碼   - (大於等於300000代表著生成時間, 小於300000代表著類型，動態準備)
        data.WriteInt32( iFishSerialID );
        // X位置            - 4byte
        data.WriteInt32( iLocationX );
        // Y位置            - 4byte
        data.WriteInt32( iLocationY );
        // 子彈屬性         - 1byte
        data.WriteInt8 ( cBulletType );
        // 子彈出現位置X    - 4byte
        data.WriteInt32( iStartLocationX );
        // 子彈出現位置Y    - 4byte
        data.WriteInt32( iStartLocationY );
        // 魚蟹專用數量指示 - 1byte
        data.WriteInt8 ( CrabUseNumber );

        // Only bullet types 3 and above are echoed to the DebugConsole; every request is sent
        // either way.
        sendCommand( data, "Send_Shoot_Req : X = " + iLocationX + ", Y = " + iLocationY + ", Bet = " + Bet + ", m_cSetLastFishID = " + GameData.m_cSetLastFishID + ", BulletType = " + cBulletType + ", CrabNum = " + CrabUseNumber, cBulletType >= 3);

        // Stopped by Recv_ShootAck or Recv_ChargeFailed, whichever arrives.
        OK2_GlobalResource.Instance.ServerShootTimeOut.StartCD();
    }

    /// <summary>
    /// OK2_PK_BLAST_REQ                        - 子彈爆炸(非處理抓魚)
    /// </summary>
    public void Send_Blast_Req( int iBulletID, sbyte cBulletType, iG06_BlastInfo BlastInfo )
    {
        // 異常資訊則立刻退遊戲回大廳
        bool isErrCmd = false;
        // Accepted ranges: bullet ID at least 0, bullet type 0 to 10.
        if( iBulletID < 0 || cBulletType < 0 || cBulletType > 10 )
            isErrCmd = true;
        var vec_hitFish = BlastInfo.m_vecHitFishInfo;
        for( int i = 0, iCount = vec_hitFish.Count; i < iCount; i++ )
        {
            var eachFish = vec_hitFish[i];
            // One bad fish rejects the whole request. For example, m_cFishKind 3 or m_iFishIndexID
            // 27 fails, while a main script ID of -1 passes.
            if( eachFish.m_iMainScriptID < -1 ||
                eachFish.m_iGroupIndexID < 0 ||
                eachFish.m_iLineID < 0 ||
                eachFish.m_iFishIndexID < 0   || eachFish.m_iFishIndexID > 26 ||
                eachFish.m_cFishKind < 0      || eachFish.m_cFishKind > 2 ||
                eachFish.m_cFishSpecialID < 0 || eachFish.m_cFishSpecialID > 10 ||
                eachFish.m_iFishNowHitIndexID < 0 ||
                eachFish.m_iFishAliveNum < 0
              )
            {
                isErrCmd = true;
                break;
            }
        }

        // A rejected request shows a critical box that goes home on confirm, leaves the client and
        // returns before any packet is built or timer started.
        if( isErrCmd )
        {
            uint errCode = GameErrorCode.LEAVEGAME_COMMAND_ERROR;
            var strTxt = GameErrorCode.instance.GetMsg( errCode ) + "\n(" + errCode + ")";
            TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Critical, TopViewModel.MessageUI_BtnType.OnlyConfirm, strTxt, GlobalResource.MainGame.onBtnHomeClick );
            OK2.OK2_Client.Instance.Leave();
            return;
        }

        Command data = new Command( (byte)OK2_PkCmdType.OK2_PK_BLAST_REQ );

        // 發射者(我)ID   - 1byte
        data.WriteInt8 ( GameData.m_cPlayerID );
        // 存取子彈ID     - 4byte
        data.WriteInt32( iBulletID );
        // 子彈屬性       - 1byte
        data.WriteInt8 ( cBulletType );
        // 砲彈爆炸訊息   - 沒有限制
        data.WriteObject( BlastInfo );

        sendCommand( data, "Send_Blast_Req : 子彈屬性 = " + cBulletType + ", 子彈ID = " + iBulletID, cBulletType >= 3);

        // Keyed by bullet ID, so several blasts can be awaited at once.
        OK2_GlobalResource.Instance.ServerBlastTimeOut.StartCdFromPool( iBulletID );
    }

    /// <summary>
    /// OK2_PK_CHEAT_REQ                        - Cheat專用
    /// </summary>
    public void Send_Cheat_Req( int iCheatItem )
    {
        Command data = new Command( (byte)OK2_PkCmdType.OK2_PK_CHEAT_REQ );

        // 使用Cheat項目 - 4byte
        data.WriteInt32 ( iCheatItem );

        // Cheat requests are always logged, as warnings.
        sendCommand( data, "---◆ Send_CheatReq : " + iCheatItem + "---", true, DebugConsole.MessageType.WARNING);
    }

    /////////////////////////////////////////////////////////////////////////
    /// 傳送主程式，若bDebugConsole時則輸出至DebugConsole
    /////////////////////////////////////////////////////////////////////////
    private void sendCommand ( Command cmd, string msg, bool bDebugConsole = false, DebugConsole.MessageType msgType = DebugConsole.MessageType.OUTPUT )
    {
        string showStr = DateTime.Now + " ▲▲▲▲▲▲▲▲▲ " + msg;
        if( bDebugConsole )
            DebugConsole.Log( showStr, msgType );
        // The command is sent whether or not it was logged.
        iG_cmdSender.Instance.SendToServerCommand( cmd );
    }
}
