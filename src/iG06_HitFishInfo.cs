using Gt2.Serialization;

namespace iG06
{
    /// <summary>A fish a bullet hit: where it swims in the script, its kind and hit count.</summary>
    public class iG06_HitFishInfo : Serializable
    {
        public int   m_iMainScriptID;       // 主劇本ID
        public int   m_iGroupIndexID;       // 魚群
        public int   m_iLineID;             // 路線
        public int   m_iFishIndexID;        // 魚種
        public sbyte m_cFishKind;           // 魚類別
        public sbyte m_cFishSpecialID;      // 特殊魚ID
        public int   m_iFishNowHitIndexID;  // 被擊中次數
        public int   m_iFishAliveNum;       // 存活數量

        public void GetObjectData( SerializationInfo info )
        {
            info.AddValue( () => m_iMainScriptID );
            info.AddValue( () => m_iGroupIndexID );
            info.AddValue( () => m_iLineID );
            info.AddValue( () => m_iFishIndexID );
            info.AddValue( () => m_cFishKind );
            info.AddValue( () => m_cFishSpecialID );
            info.AddValue( () => m_iFishNowHitIndexID );
            info.AddValue( () => m_iFishAliveNum );
        }
    }
}
