using System.Collections.Generic;

/// <summary>
/// What the server last told the game, filled by AmazonStar_Join_Recv.
/// </summary>
public static class AmazonStar_GameData
{
    /// <summary>
    /// A Sun Temple pick: m_iSunTempleLevel is -1 for none, 0 to 2 the stage, 3 the reward pending
    /// and 4 the reward given; m_vecSunTempleButton is the stage's list of results (31 unopened).
    /// </summary>
    public class SunTemple
    {
        public int m_iSunTempleLevel = -1;
        public List<int> m_vecSunTempleButton = new List<int>();
        public int m_iNextGameState;
        public int m_iThisWin;
        public int m_iTotalWin;
    }

    public class Spin
    {
        public List<int> m_vecWheels = new List<int>();
        public int m_iWin;
        public int m_iNextGameState;
    }

    public static SunTemple m_SunTemple = new SunTemple();
    public static Spin m_Spin = new Spin();
    public static List<int> m_vecBetLevel = new List<int>();
}
