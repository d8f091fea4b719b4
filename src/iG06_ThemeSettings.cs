using Gt2.Serialization;

namespace iG06
{
    /// <summary>The fish game's theme: the bet range of a shot.</summary>
    public class iG06_ThemeSettings : Serializable
    {
        public int m_iMinBet;       // 最小押注
        public int m_iMaxBet;       // 最大押注

        public void GetObjectData( SerializationInfo info )
        {
            info.AddValue( () => m_iMinBet );
            info.AddValue( () => m_iMaxBet );
        }

        public string toString()
        {
            return "ThemeSettings: bet " + m_iMinBet + " - " + m_iMaxBet;
        }
    }
}
