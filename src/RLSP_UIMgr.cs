using UnityEngine;

/// <summary>
/// Scene registry of the roulette table's UI: the managers, the banners and the top bar.
/// </summary>
public class RLSP_UIMgr : MonoBehaviour
{
    private static RLSP_UIMgr m_Instance;
    public static RLSP_UIMgr Instance
    {
        get { return m_Instance; }
    }

    public RLSP_SoundMgr SndMgr;
    public RLSP_HistoryMgr HistoryMgr;
    public IG_TopBar TopBar;
    public RLSP_BetBtnMgr BetBtnMgr;
    public RLSP_BetBarBtnMgr BetBarBtnMgr;
    public RLSP_RewardMgr RewardMgr;
    public RLSP_ResultMgr Result;
    public RLSP_RouletteCtrl RouletteCtrl;
    public iG_ShowInfoHnd InfoHnd;

    public GameObject m_goWaitNewGame;      // between rounds
    public GameObject m_goNoMoreBet;
    public GameObject m_goPlaceWithTitle;   // with a TweenAlpha, as the next two
    public GameObject m_goTitleBlackBG;
    public GameObject m_goPlaceBets;

    void Awake()
    {
        m_Instance = this;
    }
}
