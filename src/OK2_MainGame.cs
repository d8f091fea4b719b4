using System.Collections.Generic;
using UnityEngine;
using igamingslib;
using iG06;

/// <summary>
/// The fish game's start: joins game OK2 through ClientNetwork, shows the game info and the room's
/// pushes as they come, and goes home from the top bar's home button or after a server time-out.
/// </summary>
public class OK2_MainGame : MonoBehaviour
{
    public int    m_iGameID   = 3606;
    public string m_sGameName = "IG_OK2";

    public IG_TopBar TopBar;
    public UILabel m_lbRoom;        // 房間, 座位, 已死亡的魚
    public UILabel m_lbPlayers;     // 玩家資訊
    public UILabel m_lbScripts;     // 主劇本資訊
    public UILabel m_lbShoot;       // 押注, 分數, 子彈
    public UILabel m_lbBullets;     // 子彈資訊
    public UILabel m_lbBlast;       // 自己的爆炸結果
    public UILabel m_lbBlasts;      // 房間的爆炸結果

    void Start()
    {
        OK2_Join_Recv recv = OK2_Join_Recv.Instance;
        recv.dgRecvGameInfoAck = refresh;
        recv.dgPlayerUpd       = refresh;
        recv.dgScriptUpd       = refresh;
        recv.dgBulletUpd       = refresh;
        recv.dgBlastUpd        = refresh;
        recv.dgShootAck        = refresh;
        recv.dgChargeFailed    = refresh;
        recv.dgBlastAck        = refresh;

        TopBar.SetHomeBtnClickedCB( onBtnHomeClick );
        ClientNetwork.Instance.RegistGameClient( OK2.OK2_Client.Instance, m_iGameID, m_sGameName );
    }

    private void refresh()
    {
        OK2_GameData data = OK2_GameData.Instance;
        m_lbRoom.text    = "Room " + data.m_iRoomID + "  Seat " + data.m_cPlayerID + " of " + data.m_iPlayerMax
                         + "  Dead " + iG_ArrayToString.toString( data.m_vecDieFishSerialID );
        m_lbPlayers.text = iG_ArrayToString.toString( data.m_vecPlayerInfo.ConvertAll( p => p.toString() ) );
        m_lbScripts.text = iG_ArrayToString.toString( data.m_vecMainScript.ConvertAll( s => s.toString() ) );
        m_lbShoot.text   = "Bet " + data.m_iCurBet + "  Credit " + data.m_iCurCredit
                         + ( data.m_sBulletInfo == null ? "" : "  Bullet " + data.m_sBulletInfo.m_iBulletID );
        m_lbBullets.text = "Bullets " + iG_ArrayToString.toString( data.m_vecBulletInfo.ConvertAll( b => b.m_cPlayerID + ":" + b.m_iBulletID ) );
        m_lbBlast.text   = data.m_sBlastResult == null ? "" : blastText( data.m_sBlastResult );
        m_lbBlasts.text  = "Blasts " + iG_ArrayToString.toString( data.m_vecBlastResult.ConvertAll( blastText ) );
        TopBar.SetMoneyNow( OK2.OK2_Client.Instance.m_userClient.money );
    }

    private static string blastText( iG06_BlastResultInfo r )
    {
        return r.m_cPlayerID + ":" + r.m_iBulletID + " won " + r.m_iWin;
    }

    /// <summary>Leaves the game, drops the session objects and returns to the game selection.</summary>
    public void onBtnHomeClick()
    {
        OK2.OK2_Client.Instance.Leave();
        OK2_Join_Send.Instance.clear();
        OK2_Join_Recv.Instance.clear();
        OK2_GameData.Instance.clear();
    }

    /// <summary>A request went unanswered (iWaitTime seconds) or was answered with bad data (0).</summary>
    public void OnServerTimeout( int iWaitTime, uint errCode )
    {
        Debug.Log( "OK2 server time-out: " + iWaitTime + " s, error " + errCode );
        var strTxt = GameErrorCode.instance.GetMsg( errCode ) + "\n(" + errCode + ")";
        TopViewModel.Instance().ShowMessageUI( TopViewModel.MessageUI_Priority.Critical, TopViewModel.MessageUI_BtnType.OnlyConfirm, strTxt, onBtnHomeClick );
    }
}
