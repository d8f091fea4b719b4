/*
 * Carries the fish hit by one blast. GetObjectData gives the whole list to the SerializationInfo
 * as one value, and a new instance starts with an empty list.
 */
using System.Collections.Generic;
using Gt2.Serialization;

namespace iG06
{
    /// <summary>What a bullet's blast hit.</summary>
    public class iG06_BlastInfo : Serializable
    {
        public List<iG06_HitFishInfo> m_vecHitFishInfo = new List<iG06_HitFishInfo>();

        public void GetObjectData( SerializationInfo info )
        {
            info.AddValue( () => m_vecHitFishInfo );
        }
    }
}
