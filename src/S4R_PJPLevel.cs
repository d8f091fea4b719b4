using Gt2.Serialization;

/// <summary>
/// One progressive jackpot level of iG17_ThemeSetting: the pool's accumulated value, the level it
/// pays at and the fallback value it starts from again after a win.
/// </summary>
public class S4R_PJPLevel : Serializable
{
    public int m_iValue;
    public int m_iLevel;
    public int m_iFallBack;

    public void GetObjectData(SerializationInfo info)
    {
        info.AddValue(() => m_iValue);
        info.AddValue(() => m_iLevel);
        info.AddValue(() => m_iFallBack);
    }
}
