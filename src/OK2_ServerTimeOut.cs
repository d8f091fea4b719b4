using System.Collections.Generic;
using UnityEngine;
using igamingslib;

/// <summary>
/// Waits for the server's answer to a request: StartCD/StopCD for one request at a time,
/// StartCdFromPool/StopCdToPool for one per key (bullet ID). When a wait runs past m_fTimeOut the
/// main game's OnServerTimeout is called and every wait ends.
/// </summary>
public class OK2_ServerTimeOut : MonoBehaviour
{
    public float m_fTimeOut = 10.0f;

    private const int DEF_CD_KEY = int.MinValue;
    private Dictionary<int, float> m_dicEndTime = new Dictionary<int, float>();

    public void StartCD()                { StartCdFromPool( DEF_CD_KEY ); }
    public void StopCD()                 { StopCdToPool( DEF_CD_KEY ); }
    public void StartCdFromPool( int key ) { m_dicEndTime[key] = Time.time + m_fTimeOut; }
    public void StopCdToPool( int key )  { m_dicEndTime.Remove( key ); }

    void Update()
    {
        foreach( float endTime in m_dicEndTime.Values )
        {
            if( Time.time < endTime )
                continue;
            m_dicEndTime.Clear();
            OK2_GlobalResource.Instance.MainGame.OnServerTimeout( (int)m_fTimeOut, GameErrorCode.SERVER_RESPONSE_ERROR );
            return;
        }
    }
}
