using System.Collections.Generic;
using Gt2.Serialization;

/// <summary>
/// The table's record: the hot and cold numbers and the last numbers drawn, the latest first.
/// </summary>
public class iG29_RecordInfo : Serializable
{
    public List<int> m_vecHotBall = new List<int>();
    public List<int> m_vecColdBall = new List<int>();
    public List<int> m_vecGameHistory = new List<int>();

    public void GetObjectData(SerializationInfo info)
    {
        info.AddValue(() => m_vecHotBall);
        info.AddValue(() => m_vecColdBall);
        info.AddValue(() => m_vecGameHistory);
    }
}
