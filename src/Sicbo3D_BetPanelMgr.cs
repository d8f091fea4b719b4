using UnityEngine;

/// <summary>The bet panel: the bet bar and the 50 bet spots.</summary>
public class Sicbo3D_BetPanelMgr : MonoBehaviour
{
    public Sicbo3D_BetBarMgr m_betBarMgr;
    public Sicbo3D_BetBtnMgr m_betBtnMgr;
}
