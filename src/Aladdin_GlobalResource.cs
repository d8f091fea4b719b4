/*
 * Holds one scene-wide instance that exposes inspector-assigned references to the slot game's
 * managers, so other components reach them through Instance; the info button, for example, plays
 * its click sound through SoundMgr. Awake publishes the instance and logs errors for missing
 * result or win handlers. Start disables the component, and OnDestroy drops the references.
 */
using UnityEngine;
using We5;

public class Aladdin_GlobalResource : MonoBehaviour
{
    //單一模式
    static Aladdin_GlobalResource m_Instance;
    public static Aladdin_GlobalResource Instance
    {
        get
        {
            // This is null until Awake has run, so callers must not use it earlier.
            return m_Instance;
        }
    }
    public IG_TopBar TopBar;
    public IG_SlotBar SlotBar;
    public Aladdin_ShowResultMgr ShowResultMgr;
    public Aladdin_WheelSrcollMgr SpinReelCtrl;
    public Aladdin_YouWinHnd YouWinHnd;
    public Aladdin_SoundMgr SoundMgr;
    public Aladdin_MainGame MainGameMgr;
    public Aladdin_FreeGame FreeGameMgr;
    public Aladdin_FGAnimation FGAnimationMgr;
    public Aladdin_FGEffect FGEffect;
    public Aladdin_FreeAgainAni FreeGameAgainMgr;
    public Aladdin_Feature FeatureMgr;
    public Aladdin_FeatureWild FeatureWildMgr;
    public Aladdin_NumMark NumMarkMgr;
    public Aladdin_ChangeStage ChangeStageMgr;
    public Aladdin_SymbolAnimation SymbolAnimationMgr;

    

    void Awake()
    {
        m_Instance = this;
        if(ShowResultMgr == null)
        {
            Debug.LogError("請先把控制報獎顯示的Aladdin_ShowResultMgr拉進來");
        }
        if(YouWinHnd == null)
        {
            Debug.LogError("請先把控制YouWin顯示的Aladdin_YouWinHnd拉進來");
        }
    }

    // Use this for initialization
    void Start()
    {
        // Disabling only stops the per-frame calls; the instance and its references stay usable.
        this.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnDestroy()
    {
        SlotBar = null;
        ShowResultMgr = null;
        SpinReelCtrl = null;
        MainGameMgr = null;
        YouWinHnd = null;
        SoundMgr = null;
        FreeGameMgr = null;
        FGAnimationMgr = null;
        FGEffect = null;
        FreeGameAgainMgr = null;
        FeatureMgr = null;
        FeatureWildMgr = null;
        NumMarkMgr = null;
        ChangeStageMgr = null;
        SymbolAnimationMgr = null;
    }
}
