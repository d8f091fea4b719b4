using UnityEngine;
using igamingslib;
using iG06;

/// <summary>
/// The player's fort: its gun, its bet and its message box. Shoot fires at the screen's centre;
/// Blast blows up the last bullet the server charged on a fish of the current main script; Cheat
/// sends the cheat item.
/// </summary>
public class OK2_FortCtrl : MonoBehaviour
{
    public int GunID;               // 炮台號碼
    public int m_iBet = 10;         // 押注值
    public int m_iCheatItem = 1;    // Cheat項目

    public void showMsgBox( uint errCode )
    {
        var strTxt = GameErrorCode.instance.GetMsg( errCode ) + "\n(" + errCode + ")";
        TopViewModel.Instance().ShowMessageUI( TopViewModel.MessageUI_Priority.Normal, TopViewModel.MessageUI_BtnType.OnlyConfirm, strTxt );
    }

    public void Shoot()
    {
        Vector3 pos = transform.localPosition;
        OK2_Join_Send.Instance.Send_Shoot_Req( m_iBet, 0, 0, -1, 0, (int)pos.x, (int)pos.y );
    }

    public void Blast()
    {
        OK2_GameData data = OK2_GameData.Instance;
        if( data.m_sBulletInfo == null || data.m_vecMainScript.Count == 0 )
            return;
        iG06_HitFishInfo fish = new iG06_HitFishInfo();
        fish.m_iMainScriptID = data.m_vecMainScript[0].m_iMainScriptID;
        fish.m_iFishIndexID  = Random.Range( 0, 27 );
        fish.m_iFishAliveNum = 1;
        iG06_BlastInfo blast = new iG06_BlastInfo();
        blast.m_vecHitFishInfo.Add( fish );
        OK2_Join_Send.Instance.Send_Blast_Req( data.m_sBulletInfo.m_iBulletID, data.m_sBulletInfo.m_cBulletProperty, blast );
    }

    public void Cheat()
    {
        OK2_Join_Send.Instance.Send_Cheat_Req( m_iCheatItem );
    }
}
