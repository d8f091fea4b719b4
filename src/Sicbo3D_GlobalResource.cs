using UnityEngine;

/// <summary>
/// The scene's shared parts, set in the inspector. Instance is set in Awake, so every script can
/// read it from Start on. Sicbo3D_SoundMgr sits on the same object.
/// </summary>
public class Sicbo3D_GlobalResource : MonoBehaviour
{
    private static Sicbo3D_GlobalResource m_Instance = null;
    public static Sicbo3D_GlobalResource Instance { get { return m_Instance; } }

    public IG_TopBar TopBar;
    public IG_SlotBar SlotBar;
    public Sicbo3D_TimeOutChk TimeOutChk;
    public Sicbo3D_WaitCountDown _sicbo3D_WaitCountDown;
    public Sicbo3D_TopBarUIMgr _sicbo3D_TopBarUIMgr;
    public Sicbo3D_BetPanelMgr BetPanelMgr;
    public Sicbo3D_SoundMgr _sicbo3D_SoundMgr;
    public Sicbo3D_HistoryControl _sicbo3D_HistoryControl;
    public GameObject InfoPagePanelRoot;
    public GameObject m_BetOddsRoot;

    void Awake()
    {
        m_Instance = this;
    }
}
