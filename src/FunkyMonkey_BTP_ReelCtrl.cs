/*
 * Drives one history reel sprite that cycles among three sprite names to reveal a round result.
 * ReelMove lets Update flip the sprite every m_fChangeRate seconds. ReelStop halts that and seeds
 * the sprite from the result: the fake server's winBTP when m_bIsLocal is set, otherwise the game
 * controller's m_iBaccaratNum. It then starts StopReelChangeSprite, which slows the flips and
 * plays sounds. Finally it lights the win effect on the matching bottom panel if the user bet on
 * it, and enables the word scale tween. ReelInit resets the tween and the panel backgrounds before
 * the next round.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FunkyMonkey_BTP_ReelCtrl : MonoBehaviour {
	/// <summary>
	/// The sprite name is compared against the three fixed names below to track the reel's state. A
	/// sprite with any other name stops ChangeSprite from advancing.
	/// </summary>
	public UISprite m_BTP_Sprite;
	/// <summary>
	/// False while spinning, and Update flips the sprite only then. Start and ReelStop set it true;
	/// ReelMove sets it false.
	/// </summary>
	public bool m_bCanStopReel;
	public TweenScale m_twsBTP_Word;
	/// <summary>
	/// Indexed in step with m_vecBetPanelBTPShow. Index 0 is lit for _Tie, 1 for xianjia and 2 for
	/// zhuangJia.
	/// </summary>
	public List<FunkyMonkey_BotPanelCtrl> m_vecBTP_BotPanel;
	private float m_fNowTimeCount;
	
	private string m_sBankName = "History_bank";
	private string m_sPlayerName = "History_player";
	private string m_sTieName = "History_tie";

	/// <summary>
	/// Seconds between flips while spinning.
	/// </summary>
	private float m_fChangeRate = 0.1f;
	
	void Awake()
	{
		if(m_BTP_Sprite == null)
		{
			Debug.LogWarning("m_BTP_Sprite == null");
		}
		m_fNowTimeCount = 0.0f;
		// Awake dereferences m_twsBTP_Word, so it must be assigned. Disabling it keeps the word
		// from scaling until Word_Scale runs.
		m_twsBTP_Word.enabled = false;
	}
	
	void Start ()
	{
		m_bCanStopReel = true;
	}
	
	void OnDestroy()
	{
		m_BTP_Sprite = null;
		m_twsBTP_Word = null;
		m_vecBTP_BotPanel = null;
	}
	
	void Update ()
	{
		if(!m_bCanStopReel)
		{
			m_fNowTimeCount += Time.deltaTime;
			// The timer is reset to zero rather than reduced by the rate. Any overshoot is
			// dropped, so at low frame rates the flips come slightly less often than every 0.1 s.
			if(m_fNowTimeCount > m_fChangeRate)
			{//變換圖片
				ChangeSprite();
				m_fNowTimeCount = 0.0f;
			}
		}

	}
	
	public void ReelMove()
	{
		m_bCanStopReel = false;
	}
	
	public void ReelStop()
	{
		// Setting this first stops Update from flipping, so from here on only the coroutine
		// changes the sprite.
		m_bCanStopReel = true;
		m_fNowTimeCount = 0.0f;
		if(FunkyMonkey_BetPanelRecord.Instance.m_bIsLocal)
		{//本機端
			// Each case seeds the sprite with the result's own name before the slowdown. A value
			// matching no case starts no coroutine, leaving the reel where it stopped and the word
			// tween off.
			switch(FunkyMonkey_fakeServer.winBTP)
			{
			case FunkyMonkey_UnitNum.U7_Baccarat._Tie:
				m_BTP_Sprite.spriteName = m_sTieName;
				StartCoroutine(StopReelChangeSprite());
				break;
			case FunkyMonkey_UnitNum.U7_Baccarat.zhuangJia:
				m_BTP_Sprite.spriteName = m_sBankName;
				StartCoroutine(StopReelChangeSprite());
				break;
			case FunkyMonkey_UnitNum.U7_Baccarat.xianjia:
				m_BTP_Sprite.spriteName = m_sPlayerName;
				StartCoroutine(StopReelChangeSprite());
				break;
			}
		}
		else
		{//連伺服器
			switch(FunkyMonkey_MonkeyGameCtrl.Instance.m_iBaccaratNum)
			{
			case FunkyMonkey_UnitNum.U7_Baccarat._Tie:
				m_BTP_Sprite.spriteName = m_sTieName;
				StartCoroutine(StopReelChangeSprite());
				break;
			case FunkyMonkey_UnitNum.U7_Baccarat.zhuangJia:
				m_BTP_Sprite.spriteName = m_sBankName;
				StartCoroutine(StopReelChangeSprite());
				break;
			case FunkyMonkey_UnitNum.U7_Baccarat.xianjia:
				m_BTP_Sprite.spriteName = m_sPlayerName;
				StartCoroutine(StopReelChangeSprite());
				break;
			}
		}

	}
	
	/// <summary>
	/// Eleven flips: eight 0.1 s apart, then waits of 0.3 s and 0.5 s, and a last flip with no wait
	/// and the stop sound. With the 0.5 s wait after the loop, the reveal comes 2.1 s after
	/// ReelStop. ChangeSprite cycles bank, tie, player, and 11 mod 3 is 2, so the sprite ends two
	/// steps past its seed. For example, a tie seed goes to player, then bank. That is exactly the
	/// name each case below assigns, so the reveal shows no jump.
	/// </summary>
	IEnumerator StopReelChangeSprite() 
	{//減速轉動
		int i =0;
		while(i < 11)
		{
			
			
			if(i < 8)
			{
				ChangeSprite();
				FunkyMonkey_AudioManager.Instance.playSoundLocal(FunkyMonkey_UnitNum.U7_EffectType.General,
			                                                     FunkyMonkey_AudioManager.Instance.m_vecSound_Climb[(int)(FunkyMonkey_UnitNum.U7_SoundType_Climb.History_Chg)],0);
				yield return new WaitForSeconds(0.1f);
				
			}
			else if(i == 8)
			{
				ChangeSprite();
				FunkyMonkey_AudioManager.Instance.playSoundLocal(FunkyMonkey_UnitNum.U7_EffectType.General,
			                                                     FunkyMonkey_AudioManager.Instance.m_vecSound_Climb[(int)(FunkyMonkey_UnitNum.U7_SoundType_Climb.History_Chg)],0);
				yield return new WaitForSeconds(0.3f);
				
			}
			else if(i == 9)
			{
				ChangeSprite();
				FunkyMonkey_AudioManager.Instance.playSoundLocal(FunkyMonkey_UnitNum.U7_EffectType.General,
			                                                     FunkyMonkey_AudioManager.Instance.m_vecSound_Climb[(int)(FunkyMonkey_UnitNum.U7_SoundType_Climb.History_Chg)],0);
				yield return new WaitForSeconds(0.5f);
				
			}
			else 
			{
				ChangeSprite();
				FunkyMonkey_AudioManager.Instance.playSoundLocal(FunkyMonkey_UnitNum.U7_EffectType.General,
			                                                     FunkyMonkey_AudioManager.Instance.m_vecSound_Climb[(int)(FunkyMonkey_UnitNum.U7_SoundType_Climb.History_Stop_Win)],0);
				
			}
			i++;
		}
		yield return new WaitForSeconds(0.5f);
		if(FunkyMonkey_BetPanelRecord.Instance.m_bIsLocal)
		{//本機端
			switch(FunkyMonkey_fakeServer.winBTP)
			{
			case FunkyMonkey_UnitNum.U7_Baccarat._Tie:
				//開獎圖檔
				m_BTP_Sprite.spriteName = m_sBankName; // 返向的只有莊閒
				//開獎BoxCollider隨動畫同時開啟
				if(FunkyMonkey_BetMainGameCtrl.Instance.m_BetPanelAllHnd.m_vecBetPanelBTPShow[0].m_iUserBet > 0)
				{
					// The win glow plays only when the user's bet at the same index is above zero;
					// the sound plays either way.
					m_vecBTP_BotPanel[0].m_twaWinEffect.ResetToBeginning();
					m_vecBTP_BotPanel[0].m_twaWinEffect.enabled = true;
					m_vecBTP_BotPanel[0].m_goWinBGEffect.SetActive(true);
				}
				FunkyMonkey_AudioManager.Instance.playSoundLocal(FunkyMonkey_UnitNum.U7_EffectType.General,
			                                                     FunkyMonkey_AudioManager.Instance.m_vecSound_Climb[(int)(FunkyMonkey_UnitNum.U7_SoundType_Climb.Zhuang_Win)],0);
				break;
			case FunkyMonkey_UnitNum.U7_Baccarat.zhuangJia:
				m_BTP_Sprite.spriteName = m_sPlayerName; // 返向的只有莊閒
				//開獎BoxCollider隨動畫同時開啟
				if(FunkyMonkey_BetMainGameCtrl.Instance.m_BetPanelAllHnd.m_vecBetPanelBTPShow[2].m_iUserBet > 0)
				{
					m_vecBTP_BotPanel[2].m_twaWinEffect.ResetToBeginning();
					m_vecBTP_BotPanel[2].m_twaWinEffect.enabled = true;
					m_vecBTP_BotPanel[2].m_goWinBGEffect.SetActive(true);
				}
				FunkyMonkey_AudioManager.Instance.playSoundLocal(FunkyMonkey_UnitNum.U7_EffectType.General,
			                                                     FunkyMonkey_AudioManager.Instance.m_vecSound_Climb[(int)(FunkyMonkey_UnitNum.U7_SoundType_Climb.Xian_Win)],0);
				break;
			case FunkyMonkey_UnitNum.U7_Baccarat.xianjia:
				//開獎圖檔
				m_BTP_Sprite.spriteName = m_sTieName; // 返向的只有莊閒
				//開獎BoxCollider隨動畫同時開啟
				if(FunkyMonkey_BetMainGameCtrl.Instance.m_BetPanelAllHnd.m_vecBetPanelBTPShow[1].m_iUserBet > 0)
				{
					m_vecBTP_BotPanel[1].m_twaWinEffect.ResetToBeginning();
					m_vecBTP_BotPanel[1].m_twaWinEffect.enabled = true;
					m_vecBTP_BotPanel[1].m_goWinBGEffect.SetActive(true);
				}
				FunkyMonkey_AudioManager.Instance.playSoundLocal(FunkyMonkey_UnitNum.U7_EffectType.General,
			                                                     FunkyMonkey_AudioManager.Instance.m_vecSound_Climb[(int)(FunkyMonkey_UnitNum.U7_SoundType_Climb.Tie_Win)],0);
				break;
			}
			// The tie sprite sits 3.5 units left of the others. This offset is reapplied after
			// every name change: here, in ChangeSprite and in Word_Init.
			if(m_BTP_Sprite.spriteName == m_sTieName)
			{
				m_BTP_Sprite.gameObject.transform.localPosition = new Vector3(-3.5f,1f,0);
			}
			else
			{
				m_BTP_Sprite.gameObject.transform.localPosition = new Vector3(0f,1f,0);
			}
		}       
		else
		{//連伺服器
			// Same mapping as the local branch, driven by the controller's m_iBaccaratNum instead
			// of the fake server's winBTP.
			switch(FunkyMonkey_MonkeyGameCtrl.Instance.m_iBaccaratNum)
			{
			case FunkyMonkey_UnitNum.U7_Baccarat._Tie: //公椎三角,需求上下相反
				//開獎圖檔
				m_BTP_Sprite.spriteName = m_sBankName; // 返向的只有莊閒
				//開獎BoxCollider隨動畫同時開啟
				if(FunkyMonkey_BetMainGameCtrl.Instance.m_BetPanelAllHnd.m_vecBetPanelBTPShow[0].m_iUserBet > 0)
				{
					m_vecBTP_BotPanel[0].m_twaWinEffect.ResetToBeginning();
					m_vecBTP_BotPanel[0].m_twaWinEffect.enabled = true;
					m_vecBTP_BotPanel[0].m_goWinBGEffect.SetActive(true);
				}
				FunkyMonkey_AudioManager.Instance.playSoundLocal(FunkyMonkey_UnitNum.U7_EffectType.General,
			                                                     FunkyMonkey_AudioManager.Instance.m_vecSound_Climb[(int)(FunkyMonkey_UnitNum.U7_SoundType_Climb.Zhuang_Win)],0);
				break;
			case FunkyMonkey_UnitNum.U7_Baccarat.zhuangJia:
				m_BTP_Sprite.spriteName = m_sPlayerName; // 返向的只有莊閒
				//開獎BoxCollider隨動畫同時開啟
				if(FunkyMonkey_BetMainGameCtrl.Instance.m_BetPanelAllHnd.m_vecBetPanelBTPShow[2].m_iUserBet > 0)
				{
					m_vecBTP_BotPanel[2].m_twaWinEffect.ResetToBeginning();
					m_vecBTP_BotPanel[2].m_twaWinEffect.enabled = true;
					m_vecBTP_BotPanel[2].m_goWinBGEffect.SetActive(true);
				}
				FunkyMonkey_AudioManager.Instance.playSoundLocal(FunkyMonkey_UnitNum.U7_EffectType.General,
			                                                     FunkyMonkey_AudioManager.Instance.m_vecSound_Climb[(int)(FunkyMonkey_UnitNum.U7_SoundType_Climb.Xian_Win)],0);
				break;
			case FunkyMonkey_UnitNum.U7_Baccarat.xianjia:
				//開獎圖檔
				m_BTP_Sprite.spriteName = m_sTieName; // 返向的只有莊閒
				//開獎BoxCollider隨動畫同時開啟
				if(FunkyMonkey_BetMainGameCtrl.Instance.m_BetPanelAllHnd.m_vecBetPanelBTPShow[1].m_iUserBet > 0)
				{
					m_vecBTP_BotPanel[1].m_twaWinEffect.ResetToBeginning();
					m_vecBTP_BotPanel[1].m_twaWinEffect.enabled = true;
					m_vecBTP_BotPanel[1].m_goWinBGEffect.SetActive(true);
				}
				FunkyMonkey_AudioManager.Instance.playSoundLocal(FunkyMonkey_UnitNum.U7_EffectType.General,
			                                                     FunkyMonkey_AudioManager.Instance.m_vecSound_Climb[(int)(FunkyMonkey_UnitNum.U7_SoundType_Climb.Tie_Win)],0);
				break;
			}

			//強制對準
			if(m_BTP_Sprite.spriteName == m_sTieName)
			{
				m_BTP_Sprite.gameObject.transform.localPosition = new Vector3(-3.5f,1f,0);
			}
			else
			{
				m_BTP_Sprite.gameObject.transform.localPosition = new Vector3(0f,1f,0);
			}
		}
		
		//開啟字串Scale
		Word_Scale();
		
	}
	
	/// <summary>
	/// Advances the sprite one step in the fixed cycle bank, tie, player, bank. For any other name
	/// iChoose stays 3, so the sprite is unchanged but still repositioned.
	/// </summary>
	public void ChangeSprite()
	{
		int iChoose = 3;
		if(m_BTP_Sprite.spriteName == m_sBankName)
		{
			iChoose = 0;
		}
		else if(m_BTP_Sprite.spriteName == m_sPlayerName)
		{
			iChoose = 1;
		}
		else if(m_BTP_Sprite.spriteName == m_sTieName)
		{
			iChoose = 2;
		}
		
		switch(iChoose)
		{
		case 0: m_BTP_Sprite.spriteName = m_sTieName;
			break;
		case 1: m_BTP_Sprite.spriteName = m_sBankName;
			break;
		case 2: m_BTP_Sprite.spriteName = m_sPlayerName;
			break;
		default:
			break;
		}
		
		if(m_BTP_Sprite.spriteName == m_sTieName)
		{
			m_BTP_Sprite.gameObject.transform.localPosition = new Vector3(-3.5f,1f,0);
		}
		else
		{
			m_BTP_Sprite.gameObject.transform.localPosition = new Vector3(0f,1f,0);
		}
		
	}
	
	/// <summary>
	/// Call before the next spin: it rewinds the word tween and restores the panel backgrounds,
	/// hiding any win glow from the last round.
	/// </summary>
	public void ReelInit()
	{
		Word_Init();
		BTP_BotPanelInit();
	}
	
	public void Word_Scale () 
	{//開啟字串Scale
		m_twsBTP_Word.enabled = true;
	}

	public void Word_Init()
	{
		m_twsBTP_Word.enabled = false;
		// Disabling the tween before ResetToBeginning and setting scale 1 keeps the word at rest
		// size until Word_Scale enables the tween again.
		m_twsBTP_Word.ResetToBeginning();
		m_twsBTP_Word.gameObject.transform.localScale = new Vector3(1f,1f,1f);
		if(m_BTP_Sprite.spriteName == m_sTieName)
		{
			m_BTP_Sprite.gameObject.transform.localPosition = new Vector3(-3.5f,1f,0);
		}
		else
		{
			m_BTP_Sprite.gameObject.transform.localPosition = new Vector3(0f,1f,0);
		}
	}
	
	public void BTP_BotPanelInit()
	{
		// Uses the same i to index m_vecBetPanelBTPShow, so that list needs at least as many
		// entries as there are panels.
		for(int i = 0 ; i < m_vecBTP_BotPanel.Count ; i++)
		{
			// A panel the user bet on gets its chosen background; every other panel gets the
			// normal one.
			if(FunkyMonkey_BetMainGameCtrl.Instance.m_BetPanelAllHnd.m_vecBetPanelBTPShow[i].m_iUserBet > 0)
			{
				m_vecBTP_BotPanel[i].m_uisBG.spriteName = m_vecBTP_BotPanel[i].m_sBG_NameChose;
			}
			else
			{
				m_vecBTP_BotPanel[i].m_uisBG.spriteName = m_vecBTP_BotPanel[i].m_sBG_NameNor;
			}
			m_vecBTP_BotPanel[i].m_goWinBGEffect.SetActive(false);
		}
	}
}
