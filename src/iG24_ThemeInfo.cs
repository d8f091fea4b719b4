using Gt2.Serialization;

/// <summary>
/// Serializable settings of a table theme: the money ratio (cents per credit) and the table's
/// limits on the total bet of a round, in cents.
/// </summary>
public class iG24_ThemeInfo : Serializable
{
    public uint m_uiMoneyRatio;
    public int  m_iMinBet;
    public int  m_iMaxBet;

    public void GetObjectData(SerializationInfo info)
    {
        // Fields are added in this order; reordering them changes the serialized layout.
        info.AddValue<uint>(() => m_uiMoneyRatio);
        info.AddValue<int>(() => m_iMinBet);
        info.AddValue<int>(() => m_iMaxBet);
    }
}
