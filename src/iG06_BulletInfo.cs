/*
 * Carries a bullet's shooter seat, bullet id and property byte, and GetObjectData adds the three
 * to the SerializationInfo in that order.
 */
using Gt2.Serialization;

namespace iG06
{
    /// <summary>A bullet in flight.</summary>
    public class iG06_BulletInfo : Serializable
    {
        public sbyte m_cPlayerID;           // 發射者ID
        public int   m_iBulletID;           // 子彈ID
        public sbyte m_cBulletProperty;     // 子彈屬性

        public void GetObjectData( SerializationInfo info )
        {
            info.AddValue( () => m_cPlayerID );
            info.AddValue( () => m_iBulletID );
            info.AddValue( () => m_cBulletProperty );
        }
    }
}
