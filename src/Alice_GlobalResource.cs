/*
 * Holds the scene's shared managers in one component reached through a static Instance, so other
 * components can reach one another without their own references. Instance is set in Awake, which
 * Unity runs before any Start, so components that read it in Start find it set.
 */
using UnityEngine;

public class Alice_GlobalResource : MonoBehaviour
{
    static Alice_GlobalResource m_Instance = null;

    public static Alice_GlobalResource Instance
    {
        get { return m_Instance; }
    }

    //--------

    //---------------
    public IG_TopBar TopBar;
    public IG_SlotBar SlotBar;
    public Alice_WheelMgr WheelMgr;
    public Alice_SlotBtnMgr SlotBtnMgr;
    public Alice_MainGame MainGameMgr;
    public Alice_FeverGame FeverGameMgr;
    public Alice_CatAnimationMgr CatAnimationMgr;
    public Alice_AliceJumpAniMgr AliceJumpAniMgr;
    public Alice_HoldFrameMgr HoldFrameAniMgr;
    public Alice_FeverNumber FeverNumberMgr;
    public Alice_WatchButtonMgr WatchButtonMgr;
    public Alice_SymbolAniMgr SymbolAniMgr;
    public Alice_NumberMarkMgr NumberMgr;
    public Alice_ShowResult ShowResult;
    public Alice_HitBox HitBoxMgr;
    public Alice_YouWinMgr YouWinMgr;
    public Alice_ChangeStage ChangeStageMgr;
    public Alice_BoomMgr BoomMgr;
    public Alice_SoundMgr SoundMgr;
    public iG_ShakeEffect ShakeMgr;

    private void Awake()
    {
        m_Instance = this;
    }
    //---------------
    // Use this for initialization
    void Start()
    {
        // Only the references are needed, so the component switches itself off and its Update
        // never runs.
        this.enabled = false;
    }
    //---------------
    // Update is called once per frame
    void Update()
    {

    }
    //-------------
    void OnDestroy()
    {
        // Drops the manager references when the object is destroyed.
        SlotBar = null;
        SlotBtnMgr = null;
        WheelMgr = null;
        MainGameMgr = null;
        FeverGameMgr = null;
        CatAnimationMgr = null;
        AliceJumpAniMgr = null;
        HoldFrameAniMgr = null;
        FeverNumberMgr = null;
        WatchButtonMgr = null;
        SymbolAniMgr = null;
        NumberMgr = null;
        ShowResult = null;
        HitBoxMgr = null;
        YouWinMgr = null;
        ChangeStageMgr = null;
        BoomMgr = null;
        SoundMgr = null;
    }
}
