/*
 * Carries a seated player's seat, name and credit, and GetObjectData adds the three to the
 * SerializationInfo in that order. toString formats them as "[seat] name credit": seat 2, name
 * "P1" and credit 500 give "[2] P1 500".
 */
using Gt2.Serialization;

namespace iG06
{
    /// <summary>A player seated in the room.</summary>
    public class iG06_PlayerInfo : Serializable
    {
        public sbyte  m_cPlayerID;  // 座位
        public string m_szName;     // 玩家名稱
        public int    m_iCredit;    // 分數

        public void GetObjectData( SerializationInfo info )
        {
            info.AddValue( () => m_cPlayerID );
            info.AddValue( () => m_szName );
            info.AddValue( () => m_iCredit );
        }

        /// <summary>
        /// This does not override ToString, so only an explicit call to toString() gives this text;
        /// string concatenation of the object does not.
        /// </summary>
        public string toString()
        {
            return "[" + m_cPlayerID + "] " + m_szName + " " + m_iCredit;
        }
    }
}
