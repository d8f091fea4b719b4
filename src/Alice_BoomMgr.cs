/*
 * Plays explosion effects over 15 grid positions. ShowBoom and ShowFireBoom store a per-position
 * flag list and start a coroutine. The coroutine waits 2 s (normal) or 1.5 s (fire), then visits
 * the 15 effect slots one every 0.08 s. Where the flag at the mapped face index is 1, it shows
 * that slot's effect and updates the wheel. GetBoomFinsih reports when a pass has ended, and init
 * clears that flag and rewinds all 15 effects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Alice_BoomMgr : MonoBehaviour
{
    Alice_GlobalResource GlobalResource;

    public iG_UISpriteAnimation[] m_SprAniBoomNormal;
    public iG_UISpriteAnimation[] m_SprAniBoomFire;

    List<Byte> m_BoomSymbolFace;

    /// <summary>
    /// Set true at the end of either coroutine and cleared only by init, so init must run before
    /// the next show if callers poll for completion.
    /// </summary>
    bool m_bBoomFinish = false;


	// Use this for initialization
	void Start () 
    {
        GlobalResource = Alice_GlobalResource.Instance;
	}
	
	// Update is called once per frame
	void Update () 
    {

	}


    public void init()
    {
        m_bBoomFinish = false;
        for(int i = 0; i < 15; i++)
        {
            m_SprAniBoomNormal[i].ResetToBeginning(false);
            m_SprAniBoomNormal[i].enabled = true;
            m_SprAniBoomFire[i].ResetToBeginning(false);
            m_SprAniBoomFire[i].enabled = true;
        }
    }

    public void ShowBoom(List<Byte> BoomPosition)
    {
        // The list is kept as given and read later, and it needs at least 15 entries, since
        // ChangeIndex returns values up to 14.
        m_BoomSymbolFace = BoomPosition;
        StartCoroutine(_ShowBoom());
    }

    IEnumerator _ShowBoom()
    {
        yield return new WaitForSeconds(2f);

        for(int i = 0; i < 15; i++)
        {
            yield return new WaitForSeconds(0.08f);

            // Effect slot 0 reads flag 13. The first effect can appear at 2.08 s and the last
            // check happens at 2 + 15 × 0.08 = 3.2 s.
            if(m_BoomSymbolFace[ChangeIndex(i)] == 1)
            {
                m_SprAniBoomNormal[i].gameObject.SetActive(true);
                GlobalResource.SoundMgr.Play(GlobalResource.SoundMgr.VOICE_NORMALCATBOOM);
                GlobalResource.WheelMgr.SetMainFaceForWild(ChangeIndex(i));
                
                // Only the normal boom stops a reel symbol, and it uses a separate mapping; for
                // example, slot 0 stops reel 9.
                GlobalResource.WheelMgr.StopSymbol(ChangeReelIndex(i));
            }
        }

        m_bBoomFinish = true;
        
    }

    public void ShowFireBoom(List<Byte> BoomPosition)
    {
        m_BoomSymbolFace = BoomPosition;
        StartCoroutine(_ShowFireBoom());
    }

    IEnumerator _ShowFireBoom()
    {
        yield return new WaitForSeconds(1.5f);

        for(int i = 0; i < 15; i++)
        {
            yield return new WaitForSeconds(0.08f);

            if(m_BoomSymbolFace[ChangeIndex(i)] == 1 )
            {
                m_SprAniBoomFire[i].gameObject.SetActive(true);
                GlobalResource.SoundMgr.Play(GlobalResource.SoundMgr.VOICE_FIRECATBOOM);
                // The fire variant changes the face to all-same and removes the dark tint, but
                // stops no reel symbol.
                GlobalResource.WheelMgr.SetMainFaceForAllSame(ChangeIndex(i));
                GlobalResource.WheelMgr.setSymbolDarkColor(ChangeIndex(i), false);
            }
        }

        m_bBoomFinish = true;
    }

    public bool GetBoomFinsih()
    {
        return m_bBoomFinish;
    }

    /// <summary>
    /// Maps effect slot to face index as a permutation of 0–14, so each face is checked exactly
    /// once per pass. Inputs outside 0–14 fall back to 0.
    /// </summary>
    int ChangeIndex(int i)
    {
        switch (i)
        {
            case 0:
                return 13;
            case 1:
                return 12;
            case 2:
                return 7;
            case 3:
                return 1;
            case 4:
                return 0;
            case 5:
                return 5;
            case 6:
                return 10;
            case 7:
                return 11;
            case 8:
                return 6;
            case 9:
                return 2;
            case 10:
                return 3;
            case 11:
                return 4;
            case 12:
                return 9;
            case 13:
                return 14;
            case 14:
                return 8;
        }

        return 0;
    }

    /// <summary>
    /// Maps effect slot to reel index, also a permutation of 0–14, with 0 returned for inputs
    /// outside that range.
    /// </summary>
    int ChangeReelIndex(int i)
    {
        switch (i)
        {
            case 0:
                return 9;
            case 1:
                return 6;
            case 2:
                return 7;
            case 3:
                return 5;
            case 4:
                return 2;
            case 5:
                return 1;
            case 6:
                return 0;
            case 7:
                return 3;
            case 8:
                return 4;
            case 9:
                return 8;
            case 10:
                return 11;
            case 11:
                return 14;
            case 12:
                return 13;
            case 13:
                return 12;
            case 14:
                return 10;
        }

        return 0;
    }
}
