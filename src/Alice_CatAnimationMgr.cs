/*
 * Plays a two-part cat intro, with the parts chained through callWhenFinished. The normal cat
 * plays a sound and cat 0; when cat 0 ends, cat 1 appears and the normal boom starts. The fire cat
 * does the same with the fire boom, and when fire cat 1 ends, the hold-frame ending plays. init
 * rewinds both pairs.
 */
using UnityEngine;

public class Alice_CatAnimationMgr : MonoBehaviour
{
    Alice_GlobalResource GlobalResourceMgr;

    public iG_UISpriteAnimation[] NormalCat;
	public iG_UISpriteAnimation[] FireCat;

	void Start () 
    {
        GlobalResourceMgr = Alice_GlobalResource.Instance;
	}
    
	// Update is called once per frame
	void Update () 
    {
	}

    public void PlayNormalCat()
    {
        GlobalResourceMgr.SoundMgr.Play(GlobalResourceMgr.SoundMgr.VOICE_NORMALCATSHOW);
        NormalCat[0].gameObject.SetActive(true);
        NormalCat[0].callWhenFinished = NormalCat2;
    }

    void NormalCat2()
    {
        NormalCat[1].gameObject.SetActive(true);
        // The boom starts as soon as the second cat appears; BoomMgr adds its own 2 s delay before
        // the first effect.
        GlobalResourceMgr.BoomMgr.ShowBoom(Alice_GameData.BoomSymbolFace);
    }

    public void PlayFireCat()
    {
        FireCat[0].gameObject.SetActive(true);
        FireCat[0].callWhenFinished = FireCat2;
    }

    void FireCat2()
    {
		FireCat[1].gameObject.SetActive(true);
        FireCat[1].callWhenFinished = _FireCatFinish;
        GlobalResourceMgr.BoomMgr.ShowFireBoom(Alice_GameData.BoomSymbolFace);
    }

    void _FireCatFinish()
    {
		GlobalResourceMgr.HoldFrameAniMgr.PlayHoldFrameEnd(Alice_GameData.BoomSymbolFace);
    }
    
    public void init()
    {
        for(int i = 0; i < 2; i++)
        {
            NormalCat[i].ResetToBeginning(false);
            NormalCat[i].enabled = true;
            FireCat[i].ResetToBeginning(false);
            FireCat[i].enabled = true;
        }	
    }

}
