using UnityEngine;

/// <summary>
/// Waits for a round to open. While it runs, the table is watched, not played (m_bWaitNextRound),
/// and the wait banner shows; GAME_BETTING ends it.
/// </summary>
public class Sicbo3D_StateWait : MonoBehaviour
{
    public enum State
    {
        NONE,
        WAIT_ROUND,
        NEXT_STATE,
    }

    [HideInInspector]
    public State m_sStu;
    public GameObject m_goWaitNextRound;

    void OnEnable()
    {
        m_sStu = State.WAIT_ROUND;
        Sicbo3D_GameData.m_bWaitNextRound = true;
        m_goWaitNextRound.SetActive(true);
    }

    void OnDisable()
    {
        m_sStu = State.NONE;
        Sicbo3D_GameData.m_bWaitNextRound = false;
        m_goWaitNextRound.SetActive(false);
    }

    void Update()
    {
        if (m_sStu == State.WAIT_ROUND && Sicbo3D_GameData.m_bRecvBetting)
            m_sStu = State.NEXT_STATE;
    }
}
