using UnityEngine;

/// <summary>
/// Scene registry that gives the network layer the time-outs, the forts and the main game.
/// </summary>
public class OK2_GlobalResource : MonoBehaviour
{
    private static OK2_GlobalResource m_Instance;
    public static OK2_GlobalResource Instance {
        get { return m_Instance; }
    }

    public OK2_ServerTimeOut ServerShootTimeOut;    // game info and shoot requests
    public OK2_ServerTimeOut ServerBlastTimeOut;    // blast requests, one per bullet
    public OK2_FortMgr       FortMgr;
    public OK2_MainGame      MainGame;

    void Awake()
    {
        m_Instance = this;
    }
}
