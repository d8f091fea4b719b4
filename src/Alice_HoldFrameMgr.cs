/*
 * Plays the fire-cat hold sequence over 15 cells. ShowWord stores the hold list and, after a
 * second, dims the reels and starts the intro animation; its end shows the loop animation, and the
 * loop's TweenScale finish calls PlayHoldFrame, which frames the held cells and lights the fire
 * frames. PlayHoldFrameEnd later removes those frames, and init resets everything for the next
 * run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Alice_HoldFrameMgr : MonoBehaviour
{
    private Alice_GlobalResource GlobalResource = null;
    public iG_UISpriteAnimation[] m_HoldFrameAni = null;
    public iG_UISpriteAnimation[] m_HoldFrameEnd = null;

    public TweenAlpha m_SprMask = null;
    public iG_UISpriteAnimation m_SprAniFireCatStart = null;
    public iG_UISpriteAnimation m_SprAniFireCatLoop = null;
    public iG_UISpriteAnimation[] m_FireFrame = null;
    public GameObject[] m_FireHoldFrame = null;
    /// <summary>
    /// Hold list read by cell index 0 to 14, supplied by ShowWord or PlayHoldFrameEnd.
    /// </summary>
    private List<byte> m_HoldeFace = null;
    private TweenScale TwScale = null;
    private bool m_bFinish = false;
	// Use this for initialization
	void Start ()
    {
        GlobalResource = Alice_GlobalResource.Instance;
	}

    // Update is called once per frame
    void Update ()
    {
        
    }

    public void ShowFireFrame()
    {
        StartCoroutine(_ShowFireFrame());
    }
    IEnumerator _ShowFireFrame()
    {
        // Fire frames light in three steps 0.3 seconds apart: entry 0, then 1 and 2, then 3 and 4.
        m_FireFrame[0].gameObject.SetActive(true);
        m_FireHoldFrame[0].gameObject.SetActive(true);
        
        yield return new WaitForSeconds(0.3f);
        m_FireHoldFrame[1].gameObject.SetActive(true);
        m_FireHoldFrame[2].gameObject.SetActive(true);
        m_FireFrame[1].gameObject.SetActive(true);
        m_FireFrame[2].gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        m_FireHoldFrame[3].gameObject.SetActive(true);
        m_FireHoldFrame[4].gameObject.SetActive(true);
        m_FireFrame[3].gameObject.SetActive(true);
        m_FireFrame[4].gameObject.SetActive(true);
    }

    public void ShowWord(List<byte> HoldFace)
    {
        m_HoldeFace = HoldFace;
        StartCoroutine(_ShowWord());
    }
    IEnumerator _ShowWord()
    {
        yield return new WaitForSeconds(1);
        GlobalResource.SoundMgr.Play(GlobalResource.SoundMgr.VOICE_FIRECAT);
        GlobalResource.HitBoxMgr.clear();
        GlobalResource.HitBoxMgr.SymbolDark(true);
        GlobalResource.NumberMgr._init();
        m_SprMask.gameObject.SetActive(true);
        m_SprAniFireCatStart.gameObject.SetActive(true);
        m_SprAniFireCatStart.callWhenFinished = WordFinish;
        TwScale = m_SprAniFireCatLoop.GetComponent<TweenScale>();
        // Clearing before adding keeps repeated runs from calling PlayHoldFrame more than once per
        // tween end.
        TwScale.onFinished.Clear();
        TwScale.onFinished.Add(new EventDelegate(PlayHoldFrame));
    }
    private void WordFinish()
    {
        m_SprAniFireCatLoop.gameObject.SetActive(true);
    }
    public void init()
    {
        for(int i=0;i<15;i++)
        {
            m_HoldFrameAni[i].gameObject.SetActive(false);
            m_HoldFrameAni[i].ResetToBeginning(false);
            m_HoldFrameAni[i].sprite.spriteName = "FireHold_000";
            // Only the first five indexes have fire frames, so those arrays are reset inside the
            // 15-cell loop.
            if (i<5)
            {
                m_FireHoldFrame[i].SetActive(false);
                m_FireFrame[i].ResetToBeginning(false);
                m_FireFrame[i].enabled = true;
            }
        }
        m_SprAniFireCatStart.ResetToBeginning(false);
        m_SprAniFireCatStart.enabled = true;
        m_SprAniFireCatLoop.ResetToBeginning(false);
        m_SprMask.gameObject.SetActive(false);
        m_SprMask.ResetToBeginning();
        // TwScale stays null until ShowWord has run once.
        if (TwScale != null)
        {
            TwScale.ResetToBeginning();
            TwScale.enabled = true;
        }
        m_bFinish = false;
    }
    public void PlayHoldFrame()
    {
        for (int i=0;i<15;i++)
        {
           
            // A hold value of 0 marks a cell to frame. It stays lit only if its face is the
            // fire-cat symbol or the wild; every other cell is dimmed.
            if(m_HoldeFace[i] == 0 )
            {
                if (Alice_GameData.AllSameSymbolFace[i] == Alice_GameData.FireCatSymbol||
                    Alice_GameData.AllSameSymbolFace[i] == Alice_Protocol.GAME_SYMBOL_WILD)
                {
                    m_HoldFrameAni[i].gameObject.SetActive(true);
                    GlobalResource.WheelMgr.setSymbolDarkColor(i, false);
                    continue;
                }
                
            }
            GlobalResource.WheelMgr.setSymbolDarkColor(i, true);
        }
        // After framing, the loop animation is hidden, the fire frames start their staggered
        // reveal, the mask tween runs and the cat animation plays.
        m_SprAniFireCatLoop.gameObject.SetActive(false);
        StartCoroutine(_ShowFireFrame());
        m_SprMask.enabled = true;
        GlobalResource.CatAnimationMgr.PlayFireCat();

    }
    public void PlayHoldFrameEnd(List<byte> HoldFace)
    {
        m_HoldeFace = HoldFace;
        // The flag is set before the coroutine runs, so GetFinish reports true while the boom and
        // frame removal may still be pending.
        m_bFinish = true;
        StartCoroutine(_PlayHoldFrameEnd());
        
    }
    IEnumerator _PlayHoldFrameEnd()
    {
        // A non-zero AllSameWin adds a voice, a shake and a 1.6 second pause before the frames go.
        if (Alice_GameData.AllSameWin > 0)
        {
            GlobalResource.SoundMgr.Play(GlobalResource.SoundMgr.VOICE_ALLSAMEBOOM);
            GlobalResource.ShakeMgr.doShake(15, 8, false, null);
            yield return new WaitForSeconds(1.6f);
        }
        for (int i=0;i<15;i++)
        {
            // Only cells with hold value 0 can have a frame, so only those are hidden.
            if (m_HoldeFace[i] == 0)
            {
                m_HoldFrameAni[i].gameObject.SetActive(false);
            }
                
        }
    }
    private void _HoldFrameEnd()
    {

    }
    public bool GetFinish()
    {
        return m_bFinish;
    }
}
