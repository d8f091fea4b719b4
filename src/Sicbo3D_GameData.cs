using System.Collections.Generic;

/// <summary>
/// The table as the server last described it (filled by Sicbo3D_Join_Recv), and the round flags the
/// state components poll. A dice value packs the three dice as decimal digits.
/// </summary>
public static class Sicbo3D_GameData
{
    public static bool m_bJoinLobbyComplete = false;
    /// <summary>
    /// Set while Sicbo3D_StateWait watches the running round without playing it; its drawing is then
    /// accepted whatever came before.
    /// </summary>
    public static bool m_bWaitNextRound = false;

    public static iG24_ThemeInfo m_ThemeSetting = new iG24_ThemeInfo();
    /// <summary>The last rolls, newest first.</summary>
    public static List<int> m_vecLastDice = new List<int>();
    /// <summary>The history rows, newest first.</summary>
    public static List<int> m_vecDiceHistory = new List<int>();
    /// <summary>Four number and appear-count pairs each.</summary>
    public static List<int> m_vecHotNumber = new List<int>();
    public static List<int> m_vecColdNumber = new List<int>();
    /// <summary>Percent of small, triple and big rolls.</summary>
    public static List<int> m_vecRollCount = new List<int>();

    public static int m_iBetTime = 0;
    public static uint m_uiDice = 0;
    public static uint m_uiTotalWin = 0;

    // Set by the round's messages; GAME_BETTING clears the later three.
    public static bool m_bRecvBetting = false;
    public static bool m_bRecvStopBetting = false;
    public static bool m_bRecvDrawing = false;
    public static bool m_bRecvResulting = false;

    public static string getTimeLogMsg()
    {
        return " - " + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
    }
}
