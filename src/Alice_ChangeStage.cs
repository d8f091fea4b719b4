/*
 * Shows a stage-change overlay. StartChange stores an optional callback, shows the overlay, and
 * starts a coroutine that after 1 s restores the saved main face, removes the symbol darkening and
 * resets the numbers. When the black fade tween finishes, CallBack runs the stored callback if one
 * was given. init hides the overlay and rewinds the fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Alice_ChangeStage : MonoBehaviour
{
	Alice_GlobalResource GlobalResource;

    public delegate void cbFunc();

	//========================================
	public GameObject StageChange;
    public TweenAlpha   m_TwBlackChange;
    public Alice_ChangeStage.cbFunc m_showFinishCb;
    
	//========================================
	void Start () 
    {
        GlobalResource = Alice_GlobalResource.Instance;
	}

	//========================================
	void Update () 
    {
    }

    //========================================
    public void StartChange( cbFunc  cbChangeStage = null )
    {
        m_showFinishCb = cbChangeStage;

        StageChange.SetActive(true);
        StartCoroutine(ChangeMainFace());
        
        // Clearing first keeps repeated StartChange calls from stacking handlers that would fire
        // the callback more than once.
        m_TwBlackChange.onFinished.Clear();
        m_TwBlackChange.onFinished.Add(new EventDelegate(CallBack));
    }

    public void init()
    {
        StageChange.SetActive(false);
        
        m_TwBlackChange.ResetToBeginning();
		m_TwBlackChange.enabled = true;
    }

    void CallBack()
    {
        if( m_showFinishCb != null )
            m_showFinishCb();
    }

	IEnumerator ChangeMainFace()
	{
        yield return new WaitForSeconds(1f);

        GlobalResource.WheelMgr.SetMainFace(Alice_GameData.SaveMainFace);
        GlobalResource.HitBoxMgr.SymbolDark(false);
        GlobalResource.NumberMgr._init();
	}
}
