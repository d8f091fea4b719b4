/*
 * Holds theme settings: a ratio, a list of line-bet values and two gate bounds. It registers each
 * field with the Gt2 serializer in the order ratio, bet list, max gate, min gate.
 */
using Gt2.Serialization;

public class iG13_ThemeInfo : Serializable
{
    public ushort           m_Ratio;
    public System.Collections.Generic.List<ushort> m_vecLineBetRange;
    public int              m_maxGate;
    public int              m_minGate;

    public iG13_ThemeInfo()
    {
        // The list starts empty rather than null, so toString can read its Count before any data
        // arrives.
        m_vecLineBetRange = new System.Collections.Generic.List<ushort>();
    }

    public void GetObjectData(SerializationInfo info)
    {
        info.AddValue<ushort>(() => m_Ratio);
        info.AddValue<System.Collections.Generic.List<ushort>>(() => m_vecLineBetRange);
        info.AddValue<int>(() => m_maxGate);
        info.AddValue<int>(() => m_minGate);
    }

    public string toString()
    {
        string s = string.Empty;
        // Each bet is followed by a comma and a space, so bets 5 and 10 give "5, 10, " with a
        // trailing separator.
        for (int i = 0; i < m_vecLineBetRange.Count; ++i)
        {
            s += m_vecLineBetRange[i] + ", ";
        }

        return "\n===== ThemeSetting =====" +
               "\nm_Ratio = " + m_Ratio +
               "\nm_maxGate = " + m_maxGate +
               "\nm_minGate = " + m_minGate +
               "\nm_vecLineBetRange = " + s;
    }
}
