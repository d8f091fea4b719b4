/// <summary>
/// The roulette table's session state, filled by iG29_Join_Recv.
/// </summary>
public class RLSP_GameData
{
    private static RLSP_GameData m_Instance = new RLSP_GameData();
    public static RLSP_GameData Instance
    {
        get { return m_Instance; }
    }

    public iG29_ThemeSetting m_ThemeSetting = new iG29_ThemeSetting();
    public iG29_RecordInfo m_RecordInfo = new iG29_RecordInfo();
    public int m_iTotalBet;         // the total sent this round
    public int m_iDrawNumber;       // the number the ball landed on
    public int m_iWin;              // what the player's bet won on it
}
