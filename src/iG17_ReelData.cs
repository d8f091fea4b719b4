using System.Collections.Generic;
using Gt2.Serialization;

/// <summary>
/// One reel strip: the symbol on each stop, top to bottom, as carried in iG17_ReelInfo.
/// </summary>
public class iG17_ReelData : Serializable
{
    public List<byte> m_vecSymbol = new List<byte>();

    public void GetObjectData(SerializationInfo info)
    {
        info.AddValue(() => m_vecSymbol);
    }
}
