using System.Collections.Generic;
using Gt2.Serialization;

namespace iG06
{
    /// <summary>The server's result of a blast: the fish that died, the win and the credit after it.</summary>
    public class iG06_BlastResultInfo : Serializable
    {
        public sbyte m_cPlayerID;           // 發射者ID
        public int   m_iBulletID;           // 子彈ID
        public sbyte m_cBulletProperty;     // 子彈屬性
        public int   m_iPlayerState;        // 玩家狀態
        public int   m_iWin;                // 贏分
        public int   m_iCredit;             // 分數
        public List<iG06_HitFishInfo> m_vecDieFishInfo = new List<iG06_HitFishInfo>();  // 死亡的魚

        public void GetObjectData( SerializationInfo info )
        {
            info.AddValue( () => m_cPlayerID );
            info.AddValue( () => m_iBulletID );
            info.AddValue( () => m_cBulletProperty );
            info.AddValue( () => m_iPlayerState );
            info.AddValue( () => m_iWin );
            info.AddValue( () => m_iCredit );
            info.AddValue( () => m_vecDieFishInfo );
        }
    }
}
