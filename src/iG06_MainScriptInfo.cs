using Gt2.Serialization;

namespace iG06
{
    /// <summary>A main script (the fish of one stretch of play) and how long it has run.</summary>
    public class iG06_MainScriptInfo : Serializable
    {
        public int m_iMainScriptID;     // 主劇本ID
        public int m_iElapsedTime;      // 已進行時間(ms)

        public void GetObjectData( SerializationInfo info )
        {
            info.AddValue( () => m_iMainScriptID );
            info.AddValue( () => m_iElapsedTime );
        }

        public string toString()
        {
            return "Script " + m_iMainScriptID + " at " + m_iElapsedTime + " ms";
        }
    }
}
