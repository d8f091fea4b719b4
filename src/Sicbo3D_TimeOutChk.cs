using UnityEngine;

/// <summary>
/// The idle check: after init it calls back once when its time passes without ResetTime. Stop ends
/// it for good.
/// </summary>
public class Sicbo3D_TimeOutChk : MonoBehaviour
{
    public delegate void cbTimeOut(float waitTime);

    private float m_fTimeOut = 0f;
    private float m_fWaitTime = 0f;
    private bool m_bRun = false;
    private cbTimeOut m_cbTimeOut;

    public void init(float timeOut, cbTimeOut cb)
    {
        m_fTimeOut = timeOut;
        m_cbTimeOut = cb;
        m_fWaitTime = 0f;
        m_bRun = true;
    }

    /// <summary>The player did something: the time counts again from now.</summary>
    public void ResetTime()
    {
        m_fWaitTime = 0f;
    }

    public void Stop()
    {
        m_bRun = false;
    }

    void Update()
    {
        if (!m_bRun)
            return;
        m_fWaitTime += Time.deltaTime;
        if (m_fWaitTime >= m_fTimeOut)
        {
            m_bRun = false;
            if (m_cbTimeOut != null)
                m_cbTimeOut(m_fWaitTime);
        }
    }
}
