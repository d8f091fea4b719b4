using System.Collections.Generic;
using Gt2.Serialization;

/// <summary>
/// The table's limits: the wallet a player needs (gates, 0 = no upper gate), the table's total bet
/// range, and the range of one area per area type (7 types; a maximum of 0 is no limit).
/// </summary>
public class iG29_ThemeSetting : Serializable
{
    public int m_iMinGate;
    public int m_iMaxGate;
    public int m_iMinBet;
    public int m_iMaxBet;
    public List<int> m_vecMinBet = new List<int>();
    public List<int> m_vecMaxBet = new List<int>();

    public void GetObjectData(SerializationInfo info)
    {
        info.AddValue(() => m_iMinGate);
        info.AddValue(() => m_iMaxGate);
        info.AddValue(() => m_iMinBet);
        info.AddValue(() => m_iMaxBet);
        info.AddValue(() => m_vecMinBet);
        info.AddValue(() => m_vecMaxBet);
    }
}
