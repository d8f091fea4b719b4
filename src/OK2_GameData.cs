/*
 * Holds the game's shared client state in one lazily created object. The receive handlers fill it
 * with room, player, script, bullet and blast data from server packets, and the send side reads
 * the player ID and locked fish ID from it when building requests. Instance builds the object on
 * first access and clear drops it, so the next access starts with a fresh object and new empty
 * lists. The class also tests whether a centred screen position lies on the base-resolution
 * screen, and appends text lines to hourly log files.
 */
using UnityEngine;
using System.Collections.Generic;
using System; 
using System.IO;
using iG06;

public class OK2_GameData {

    private static OK2_GameData m_Instance;
    /// <summary>
    /// isInScene uses this base resolution. Both values are even, so halving them is exact: 568 and
    /// 320.
    /// </summary>
    public readonly  int          DEF_SCREEN_WIDTH = 1136;  // 遊戲基本解析度寬
    public readonly int            DEF_SCREEN_HEIGHT = 640;  // 遊戲基本解析度高
    public readonly float DEF_TAGT_BULLET_SHOW_TIME     = 0.5f;  // 子彈顯示時間(s)
    public readonly float DEF_TAGT_BULLET_FADE_OUT_TIME = 0.5f;  // 子彈淡出時間(s)

    public iG06_ThemeSettings    m_sThemeSetting;        // 主題設定

    public int                     m_iRoomID;            // 房間ID
    public int                     m_iPlayerMax;         // 房間玩家數
    public sbyte                   m_cPlayerID;          // 房間玩家ID
    public List<int>               m_vecDieFishSerialID; // 目前劇本中已死亡的魚SID
    public List<iG06_PlayerInfo>   m_vecPlayerInfo;      // 玩家資訊
    public List<iG06_MainScriptInfo> m_vecMainScript;    // 主劇本資訊
    /// <summary>
    /// Stays -1 until a script ID is assigned.
    /// </summary>
    public int                     m_iMainScriptID = -1; // 目前主劇本ID(與小畫面同步值)
    public List<iG06_BulletInfo>   m_vecBulletInfo;      // 子彈資訊
    public List<iG06_BlastResultInfo>   m_vecBlastResult;   // 砲彈爆炸結果 vector

    public int          m_iCurBet;          // 現在的押注值
    public int          m_iCurCredit;       // 現在的購買分數
    public iG06_BulletInfo  m_sBulletInfo;      // 子彈資訊
    public iG06_BlastResultInfo m_sBlastResult;     // 砲彈爆炸結果
    /// <summary>
    /// clear restores this to -1.
    /// </summary>
    public int m_iWaitTagtBlastAck = -1;           // 可以允許送出定標彈Ack的訊息

    public bool           m_bJoinLobbyComplete;
    public sbyte          m_cSetLastFishID;

    public OK2_fishHnd [] m_arrFishHnd;
    public ControlManager.sFishStatus[] m_arrFishInfo;

    private StreamWriter  m_sw; 

    /////////////////////////////////////////////////////////////////////////
    public OK2_GameData()
    {
        // The lists are created only while no shared instance exists yet, which is the case when
        // Instance builds the object.
        if ( m_Instance == null )
        {
            // 玩家資訊
            m_vecPlayerInfo     = new List<iG06_PlayerInfo>();
            // 主劇本資訊
            m_vecMainScript = new List<iG06_MainScriptInfo>();
            // 子彈資訊
            m_vecBulletInfo     = new List<iG06_BulletInfo>();
            // 砲彈爆炸訊息資訊
            m_vecBlastResult    = new List<iG06_BlastResultInfo>();
        }
    }

    /////////////////////////////////////////////////////////////////////////
    public static OK2_GameData Instance {

        get {
            if( m_Instance == null )
                m_Instance = new OK2_GameData();
            return m_Instance;
        }
    }

    /////////////////////////////////////////////////////////////////////////
    public void clear ()
    {
        m_bJoinLobbyComplete = false;
        m_iWaitTagtBlastAck  = -1;
        m_arrFishHnd  = null;
        m_arrFishInfo = null;

        // After this, Instance builds a new object, so every value set by the receive handlers is
        // gone; any caller still holding the old reference keeps the old data.
        m_Instance   = null;
    }

    /// <summary>
    /// 判斷該位置是否在遊戲畫面內
    /// </summary>
    /// <param name="pos">中心點為0的螢幕座標</param>
    /// <param name="offset">誤差值(可給負值)</param>
    /////////////////////////////////////////////////////////////////////////
    public bool isInScene( Vector3 pos, int offset = 0)
    {
        // The bounds are inclusive. With offset 10, x may run from -578 to 578. A negative offset
        // shrinks the area: offset -68 gives x from -500 to 500.
        if( pos.x <=  DEF_SCREEN_WIDTH / 2  + offset &&
            pos.x >= -DEF_SCREEN_WIDTH / 2  - offset &&
            pos.y <=  DEF_SCREEN_HEIGHT / 2 + offset &&
            pos.y >= -DEF_SCREEN_HEIGHT / 2 - offset )
            return true;
   
        return false;
    }

    /// <summary>
    /// 輸出Log至外部檔案
    /// </summary>
    /// <returns>void</returns>
    /// <param name="sz">log內容</param>
    /// <param name="addFileName">log檔名附加字串(預設無)</param>
    /////////////////////////////////////////////////////////////////////////
    public void outputLog( string sz, string addFileName = "" )
    {
        // A suffix "err" makes the file name end in "_err.txt".
        if( addFileName != string.Empty )
            addFileName = "_" + addFileName;
        try
        {
            var folderPath = Application.dataPath + @"\..\Log";
            // The file name changes once an hour, so every line logged within the same hour with
            // the same suffix lands in one file.
            var datafileName = DateTime.Now.ToString("yyyy_MM_dd_HH") + addFileName;

            var filePath = folderPath + @"\" + datafileName + @".txt";
            if( !Directory.Exists(folderPath) )
                Directory.CreateDirectory(folderPath);
            // Each call opens the file, writes one line and disposes the writer through using, so
            // no handle stays open between calls.
            if( !File.Exists(filePath) )
                using( m_sw = File.CreateText(filePath) )
                    m_sw.WriteLine(sz);
            else
                using( m_sw = File.AppendText(filePath) )
                    m_sw.WriteLine(sz);
        }
        catch (Exception ex)
        {
            // Failures only reach the Unity console; the caller never sees an exception.
            Debug.LogError( ex.ToString() );
        }
    }
}
