/*
 * Drives the fever-stage animations for a row of rabbits and a row of Alice figures.
 * PlayFeverAnimation turns a step from 1 to 8 into a rabbit jump (steps 1–6, rabbit index step−1)
 * and an Alice jump (steps 3–8, Alice index step−3). Each jump sets callWhenFinished on its sprite
 * animation, so its finish callback shows the next slot and hides the current one. m_RabbitStep
 * and m_AliceStep carry the index into those callbacks. PlayRecoverAnimation uses the same mapping
 * but puts Alice straight into her after-jump state. init rewinds everything and touches 6 entries
 * of each per-slot array and 4 of m_TwPosRabbitJump, so those arrays need at least that many.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Alice_AliceJumpAniMgr : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start; PlayRabbitJump plays sounds through it, so jumps must not start before
	/// Start has run.
	/// </summary>
	Alice_GlobalResource GlobalResource;
	// 兩種Jump 動畫
	// 一直在播放的 Loop動畫
	public iG_UISpriteAnimation[] m_AliceJump;
	public iG_UISpriteAnimation[] m_AliceFrame;
	public iG_UISpriteAnimation[] m_WildStart;
	public iG_UISpriteAnimation[] m_WildLoop;
	public TweenPosition[] m_TwAliceFrameBg;
	public TweenAlpha m_TwAlphaAliceFrameBgFirst;
	public TweenAlpha m_TwAlphaAliceFrameBg;

	public iG_UISpriteAnimation[] m_RabbitJump;
	public iG_UISpriteAnimation[] m_RabbitLoop;

	public bool m_AliceJumpFinish = false;
	public bool m_RabbitFinish = false;

    public TweenAlpha m_TwAlphaRabbitOut;
    public TweenAlpha m_TwAlphaRabbitIn;
    public TweenAlpha m_TwAlphaAliceIn;
    public TweenAlpha m_TwAlphaAliceOut;

	private TweenPosition m_TwPosAliceJump;
	public TweenPosition[] m_TwPosRabbitJump;

	UITexture m_TextAliceFrameBg;

    int m_Step;
	/// <summary>
	/// Index of the Alice jump last started. Callbacks read it when they fire, so a newer jump
	/// started before an older one finishes redirects the older callback to the newer index.
	/// </summary>
	int m_AliceStep;
	/// <summary>
	/// Zero-based index of the last rabbit jump, read later by _PlayRabbitLoop and by the delayed
	/// PlaySound.
	/// </summary>
	int m_RabbitStep;

	// Use this for initialization
	void Start () 
	{
		GlobalResource = Alice_GlobalResource.Instance;
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	/// <summary>
	/// Rewinds every alpha tween, sprite animation and position tween and re-enables them, so a new
	/// fever round can replay animations that switched themselves off at their end.
	/// </summary>
	public void init()
	{
		m_TwAlphaAliceFrameBgFirst.enabled = true;
		m_TwAlphaAliceFrameBgFirst.ResetToBeginning();
		m_TwAlphaAliceFrameBg.ResetToBeginning();
		m_TwAlphaAliceOut.ResetToBeginning();

		m_TwAlphaAliceIn.enabled = true;
		m_TwAlphaAliceIn.ResetToBeginning();

		m_TwAlphaAliceIn.enabled = true;
		m_TwAlphaRabbitIn.ResetToBeginning();

		m_TwAlphaRabbitIn.enabled = true;
		m_TwAlphaRabbitOut.ResetToBeginning();

		m_TwAlphaRabbitOut.enabled = true;

		for(int i = 0;i < 6;i++){
			m_AliceJump[i].ResetToBeginning(false);
			// m_TwPosAliceJump is only scratch space here; PlayAliceJump reassigns it.
			m_TwPosAliceJump = m_AliceJump[i].GetComponent<TweenPosition>();
			// Snaps each Alice back to her tween's start point, so she does not appear at her
			// previous landing spot before the tween replays.
			m_AliceJump[i].gameObject.transform.localPosition = m_TwPosAliceJump.from;
			m_TwPosAliceJump.ResetToBeginning();

			m_AliceFrame[i].ResetToBeginning(false);
			m_WildStart[i].ResetToBeginning(false);
			m_WildStart[i].enabled = true;
			m_WildLoop[i].ResetToBeginning(false);
			m_TwAliceFrameBg[i].ResetToBeginning();
			m_TwAliceFrameBg[i].enabled = true;

			m_RabbitJump[i].ResetToBeginning(false);
			m_RabbitJump[i].enabled = true;
			m_RabbitLoop[i].ResetToBeginning(false);
		}

		for(int i = 0;i < 4;i++){
			m_TwPosRabbitJump[i].ResetToBeginning();
			m_TwPosRabbitJump[i].enabled = true;
		}
	}

	#region Fever Animation
	/// <summary>
	/// Example: Step 4 calls PlayRabbitJump(4), which is rabbit index 3, and PlayAliceJump(1). Step
	/// 0, or any value above 8, plays nothing.
	/// </summary>
	public void PlayFeverAnimation(int Step)
	{
		m_Step = Step;
		switch(m_Step)
		{
		case 0:
		   break;

		case 1:
		   PlayRabbitJump(m_Step);
		   break;
		
		case 2:
		   PlayRabbitJump(m_Step);
		   break;
		
		case 3:
		   PlayRabbitJump(m_Step);
		   PlayAliceJump(m_Step - 3);
		   break;
		
		case 4:
		   PlayRabbitJump(m_Step);
		   PlayAliceJump(m_Step - 3);
		   break;
		
		case 5:
		   PlayRabbitJump(m_Step);
		   PlayAliceJump(m_Step - 3);
		   break;
		
		case 6:
		   PlayRabbitJump(m_Step);
		   PlayAliceJump(m_Step - 3);
		   break;
		
		case 7:
		   PlayAliceJump(m_Step - 3);
		   break;
		
		case 8:
		   PlayAliceJump(m_Step - 3);
		   break;

		}
	}

	// Alice跳躍
	public void PlayAliceJump(int Step)
	{
		// Stays false until _PlayAliceJumpStep2 runs at the end of this jump.
		m_AliceJumpFinish = false;

		m_AliceStep = Step;

		// 設定Alice位移動畫
		m_TwPosAliceJump = m_AliceJump[Step].GetComponent<TweenPosition>();
		m_TwPosAliceJump.enabled = true;

		// 開啟Alice動畫
		m_AliceJump[Step].gameObject.SetActive(true);
		// Like the rabbit's: a recovery of the last round in the same scene replays a finished jump.
		m_AliceJump[Step].ResetToBeginning(false);
		m_AliceJump[Step].enabled = true;

		// 開啟Alice背景動畫
		m_TwAliceFrameBg[Step].gameObject.SetActive(true);

		// 關閉Alice框
		m_AliceFrame[Step].gameObject.SetActive(false);

		// 關閉一直動的Wild動畫
		m_WildLoop[Step].gameObject.SetActive(false);

		// Index 5 is the highest Alice index PlayFeverAnimation reaches (step 8), so only the last
		// jump also fades out the frame background and Alice.
		if(Step == 5)
		{
            m_TwAlphaAliceFrameBg.enabled = true;
            m_TwAlphaAliceOut.enabled = true;
        }

		// 跳躍結束後進行下一步
		m_AliceJump[Step].callWhenFinished = _PlayAliceJumpStep2;
	}

	/// <summary>
	/// Runs when an Alice jump ends. It shows the next slot's frame and Alice and starts that
	/// slot's "!" animation, which chains into _WildLoop. It then hides the current Alice and her
	/// background.
	/// </summary>
	void _PlayAliceJumpStep2()
	{
		m_AliceJumpFinish = true; 


        // On the last slot there is no next one, so only the hiding below runs.
        if ((m_AliceStep + 1) < m_AliceJump.Length)
        {
            // 開啟下一關Alice框
            m_AliceFrame[m_AliceStep + 1].gameObject.SetActive(true);

            // 開啟下一關驚嘆號
            m_WildStart[m_AliceStep + 1].ResetToBeginning(false);
            m_WildStart[m_AliceStep + 1].gameObject.SetActive(true);
            m_WildStart[m_AliceStep + 1].callWhenFinished = _WildLoop;

            m_AliceJump[m_AliceStep + 1].gameObject.SetActive(true);
        }

        // 關閉Alice
        m_AliceJump[m_AliceStep].gameObject.SetActive(false);

        // 關閉Alice背景
        m_TwAliceFrameBg[m_AliceStep].gameObject.SetActive(false);

    }


	// 兔子踩踏
	public void PlayRabbitJump(int Step)
	{
		m_RabbitFinish = false;

        // Callers pass a one-based step, so step 1 drives rabbit index 0.
        Step = Step - 1;

        m_RabbitStep = Step;

		m_RabbitJump[Step].gameObject.SetActive(true);
		// A jump played before (a recovery in the same scene replays it) switched itself off at its end.
		m_RabbitJump[Step].ResetToBeginning(false);
		m_RabbitJump[Step].enabled = true;

        // The jump voice plays at once, and PlaySound adds the landing voice 0.8 s later.
        GlobalResource.SoundMgr.Play(GlobalResource.SoundMgr.VOICE_RABBITJUMP);

        m_RabbitLoop[Step].gameObject.SetActive(false);
		m_RabbitJump[Step].callWhenFinished = _PlayRabbitLoop;

		StartCoroutine(PlaySound());

	}

    /// <summary>
    /// FeverRabbitIndex picks a block of five reel symbols ending at 4, 9 or 14, and the rabbit
    /// step counts down inside it. For example, index 1 with rabbit step 2 hides symbol 7. Any
    /// other FeverRabbitIndex value hides nothing.
    /// </summary>
    void HideWildSymbol()
    {
        switch(Alice_GameData.FeverRabbitIndex)
        {
            case 0:
                GlobalResource.WheelMgr.m_ReelSymbol[4 - m_RabbitStep].gameObject.SetActive(false);
                break;
            case 1:
                GlobalResource.WheelMgr.m_ReelSymbol[9 - m_RabbitStep].gameObject.SetActive(false);
                break;
            case 2:
                GlobalResource.WheelMgr.m_ReelSymbol[14 - m_RabbitStep].gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// m_RabbitStep is read after the wait, so the check uses whichever rabbit started most
    /// recently. The last rabbit gets no landing voice.
    /// </summary>
    IEnumerator PlaySound()
    {
        yield return new WaitForSeconds(0.8f);

        if ((m_RabbitStep + 1) < m_RabbitJump.Length)
        {
            GlobalResource.SoundMgr.Play(GlobalResource.SoundMgr.VOICE_RABBITJUMPEND);
        }

    }


	void _PlayRabbitLoop()
	{
		m_RabbitFinish = true; 

        // The first rabbit's landing switches on the wild display in FeverNumberMgr.
        if(m_RabbitStep == 0)
        {
            GlobalResource.FeverNumberMgr.SetWildActive(true);
        }

        // Only rabbits 0–4 remove a symbol; this keeps the offset inside its block of five.
        if(m_RabbitStep < 5)
        {
            HideWildSymbol();
        }

        if((m_RabbitStep + 1) < m_RabbitJump.Length)
        {
            // Play下一隻兔子的Loop
            m_RabbitLoop[m_RabbitStep + 1].ResetToBeginning(false);
            m_RabbitLoop[m_RabbitStep + 1].gameObject.SetActive(true);
        }

        // 關閉兔子
        m_RabbitJump[m_RabbitStep].gameObject.SetActive(false);
	}


	/// <summary>
	/// Finish callback of a "!" start animation. It uses m_AliceStep as it stands when the
	/// animation ends, not as it stood when the animation was set up.
	/// </summary>
	void _WildLoop()
	{
		m_RabbitFinish = true;
		// 開啟下一關 跳來跳去Loop 的驚嘆號
		m_WildLoop[m_AliceStep + 1].ResetToBeginning(false);
		m_WildLoop[m_AliceStep + 1].gameObject.SetActive(true);
	}
	#endregion

	#region Recover Animation

	/// <summary>
	/// Rabbits still animate here through PlayRabbitJump, while Alice is placed without animation
	/// through RecoverAliceJump.
	/// </summary>
	public void PlayRecoverAnimation(int Step)
	{
		m_Step = Step;
		// The recovered stage is shown once its rabbit has landed or its Alice's "!" appeared (_WildLoop).
		m_RabbitFinish = false;
		switch(m_Step)
		{
		case 0:
		   break;

		case 1:
		   PlayRabbitJump(m_Step);
		   break;
		
		case 2:
		   PlayRabbitJump(m_Step);
		   break;
		
		case 3:
		   PlayRabbitJump(m_Step);
		   RecoverAliceJump(m_Step - 3);
		   break;
		
		case 4:
		   PlayRabbitJump(m_Step);
		   RecoverAliceJump(m_Step - 3);
		   break;
		
		case 5:
		   PlayRabbitJump(m_Step);
		   RecoverAliceJump(m_Step - 3);
		   break;
		
		case 6:
		   PlayRabbitJump(m_Step);
		   RecoverAliceJump(m_Step - 3);
		   break;
		
		case 7:
		   RecoverAliceJump(m_Step - 3);
		   break;
		
		case 8:
		   RecoverAliceJump(m_Step - 3);
		   break;

		}
	}

	// Alice恢復
	public void RecoverAliceJump(int Step)
	{
		// Set true at once because no jump animation is played.
		m_AliceJumpFinish = true;

		// Mirrors _PlayAliceJumpStep2, but also closes this slot's frame and wild loop, and
		// re-enables the next "!" animation explicitly.
		m_AliceStep = Step;

		// 關閉Alice框
		m_AliceFrame[Step].gameObject.SetActive(false);

		// 關閉一直動的Wild動畫
		m_WildLoop[Step].gameObject.SetActive(false);

        if((m_AliceStep + 1) < m_AliceJump.Length)
        {
            // 開啟下一關Alice框
            m_AliceFrame[m_AliceStep + 1].gameObject.SetActive(true);

            // 開啟下一關驚嘆號
            // Like the rabbit's jump, the "!" may have played (and switched itself off) before the reconnect.
            m_WildStart[m_AliceStep + 1].ResetToBeginning(false);
            m_WildStart[m_AliceStep + 1].enabled = true;
            m_WildStart[m_AliceStep + 1].gameObject.SetActive(true);
            m_WildStart[m_AliceStep + 1].callWhenFinished = _WildLoop;

            m_AliceJump[m_AliceStep + 1].gameObject.SetActive(true);
        }

        // 關閉Alice
        m_AliceJump[m_AliceStep].gameObject.SetActive(false);

        // 關閉Alice背景
        m_TwAliceFrameBg[m_AliceStep].gameObject.SetActive(false);
	}


    #endregion
}
