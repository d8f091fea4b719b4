/*
 * Plays a special-win sequence: a character animation, then panels that reveal one or two
 * free-spin counts and a bonus multiplier. The caller stores the values with
 * SetFreeMonkeyAndBonusOdds and then calls MonkeyAniPlayWreck, which starts the animations and the
 * SpecialWinUIPlay coroutine. The coroutine shows each panel, lets Update roll a random
 * placeholder number for two seconds through the m_bCanRandom* flags, and then writes the real
 * value. It then tweens the panels toward the upper left, starts a looping pulse and sets
 * m_bWuKongShowEnd. ReturnPositionScale tweens the panels back, and MonkeyKingInitSetFalse hides
 * everything again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FunkyMonkey_MonkeyKingCtrl : MonoBehaviour
{
	/// <summary>
	/// Parent panel of the win display. SpecialWinUIPlay checks its activeSelf to tell whether the
	/// bonus appears alone or after a free-count panel that is already showing.
	/// </summary>
	public GameObject m_goSpecialWinPanel;

	public GameObject m_goBonusUIRoot;
	public TweenScale m_tsBonusUIRoot;
	public TweenPosition m_tpBonusBG;
	public TweenScale m_tsBonusBG;
	public TweenPosition m_tpBonusWord;
	public TweenScale m_tsBonusWord;
	public UILabel m_uilBonusOdds;
	public TweenPosition m_tpBonusOdds;
	public TweenScale m_tsBonusOdds;

	public GameObject m_goFreeUIRR;
	public GameObject m_goFreeMonkeyUIRoot;
	public TweenScale m_tsFreeMonkeyUIRoot;
	public TweenPosition m_tpFreeMonkeyBG;
	public TweenScale m_tsFreeMonkeyBG;
	public TweenPosition m_tpFreeMonkeyWord;
	public TweenScale m_tsFreeMonkeyWord;
	public UILabel m_uilFreeMonkeyNum1;
	public UILabel m_uilFreeMonkeyNum2;
	public TweenPosition m_tpFreeMonkeyNum1;
	public TweenScale m_tsFreeMonkeyNum1;
	public TweenPosition m_tpFreeMonkeyNum2;
	public TweenScale m_tsFreeMonkeyNum2;

	public GameObject m_goFreeSmall;
	public GameObject m_goBonusSmall;

	public GameObject m_goWuKong;
	/// <summary>
	/// Plays the character's clips: the list clip chosen by m_iAniID, plus the named states
	/// "Idle1", "Shoot" and "Wreck" used by the coroutine and by Update.
	/// </summary>
	public Animation m_aniMonkeyKingAni;
	/// <summary>
	/// Effect animations. TextureAnimationChange and TextureAnimationChangeTime2 give entry i the
	/// clip at the same index i, so the clip list needs at least as many entries as this list.
	/// </summary>
	public List<Animation> m_vecMonkeyKingEffectAni;
	/// <summary>
	/// Indexed by m_iAniID: 0 for wander and 1 for wreck. A wreck therefore needs at least two
	/// entries.
	/// </summary>
	public List<AnimationClip> m_vecMonkeyKingAniClip;
	public List<AnimationClip> m_vecMonkeyKingEffectAniClip;

	/// <summary>
	/// While true, Update drives the idle ping-pong on "Idle1". Setting m_bChkFirstIdleState
	/// together with it restarts the loop with a crossfade.
	/// </summary>
	private bool m_bChkWuKongIdle;
	private bool m_bChkFirstIdleState = true;
	private bool m_bChkIdleSpeed = true;
	/// <summary>
	/// Set true only in the last step of SpecialWinUIPlay, so callers can poll it for the end of
	/// the sequence.
	/// </summary>
	public bool m_bWuKongShowEnd;

	/// <summary>
	/// Pause after the last number is revealed and before the Wreck animation and the panel move
	/// start.
	/// </summary>
	public float m_fWaitToMoveTime = 0.5f;
	public bool m_bCanShowOtherPointer;

	private int m_iAniID;
	private int m_iBonusOdds;
	private int m_iFreeMonkeyNum1;
	private int m_iFreeMonkeyNum2;
	/// <summary>
	/// The first free count as finally shown. ChangeFreeNumTwo avoids it so the rolling second
	/// number never matches the first.
	/// </summary>
	private int m_iTempFree1;
	private int m_iTempFree2;

	private bool m_bCanRandomBonus;
	private bool m_bCanRandomFree1;
	private bool m_bCanRandomFree2;
	/// <summary>
	/// One timer shared by all three roll flags. The coroutine turns on only one flag at a time, so
	/// the timer is never split between two rolls.
	/// </summary>
	private float m_fRandomTime;

	public bool TestSpecial;
	public bool InitSpecial;


	// Use this for initialization
	void Start ()
	{
		MonkeyKingInitSetFalse ();
		TestSpecial = false;
		InitSpecial = false;
		m_bCanShowOtherPointer = false;

		m_goFreeSmall.SetActive (false);
		m_goBonusSmall.SetActive (false);

		m_bCanRandomBonus = false;
		m_bCanRandomFree1 = false;
		m_bCanRandomFree2 = false;
		m_fRandomTime = 0f;
	}
	
	void OnDestroy()
	{
		// The move tweens add FreeMoveFinish and BonusMoveFinish as callbacks on every run.
		// Clearing them here drops those references before teardown.
		m_tsFreeMonkeyBG.onFinished.Clear ();
		m_tsBonusBG.onFinished.Clear ();

		m_goSpecialWinPanel = null;

		m_goBonusUIRoot = null;
		m_tsBonusUIRoot = null;
		m_tpBonusBG = null;
		m_tsBonusBG = null;
		m_tpBonusWord = null;
		m_tsBonusWord = null;
		m_uilBonusOdds = null;
		m_tpBonusOdds = null;
		m_tsBonusOdds = null;

		m_goFreeUIRR = null;
		m_goFreeMonkeyUIRoot = null;
		m_tsFreeMonkeyUIRoot = null;
		m_tpFreeMonkeyBG = null;
		m_tsFreeMonkeyBG = null;
		m_tpFreeMonkeyWord = null;
		m_tsFreeMonkeyWord = null;
		m_uilFreeMonkeyNum1 = null;
		m_uilFreeMonkeyNum2 = null;
		m_tpFreeMonkeyNum1 = null;
		m_tsFreeMonkeyNum1 = null;
		m_tpFreeMonkeyNum2 = null;
		m_tsFreeMonkeyNum2 = null;

		m_goFreeSmall = null;
		m_goBonusSmall = null;

		m_goWuKong = null;
		m_aniMonkeyKingAni = null;
		m_vecMonkeyKingEffectAni = null;
		m_vecMonkeyKingAniClip = null;
		m_vecMonkeyKingEffectAniClip = null;
	}

	// Update is called once per frame
	void Update ()
	{
		// Each active flag adds the frame time and changes the number once the total passes 0.1 s.
		// At 60 fps (about 0.0167 s a frame) that is every 7th frame, or about 8 changes per
		// second.
		if(m_bCanRandomBonus)
		{
			m_fRandomTime += Time.deltaTime;
			
			if(m_fRandomTime > 0.1f)
			{
				ChangeBonusOdds();
				m_fRandomTime = 0f;
			}
		}

		if(m_bCanRandomFree1)
		{
			m_fRandomTime += Time.deltaTime;
			
			if(m_fRandomTime > 0.1f)
			{
				ChangeFreeNumOne();
				m_fRandomTime = 0f;
			}
		}

		if(m_bCanRandomFree2)
		{
			m_fRandomTime += Time.deltaTime;
			
			if(m_fRandomTime > 0.1f)
			{
				ChangeFreeNumTwo();
				m_fRandomTime = 0f;
			}
		}
		
		// Idle ping-pong. The first pass crossfades "Idle1" at normal speed. After that, each time
		// playback stops, the clip is replayed backward at -0.4 from its end and then forward at
		// 0.4 from zero, alternating.
		if (m_bChkWuKongIdle) {
			if (m_bChkFirstIdleState) {
				m_bChkFirstIdleState = false;
				m_bChkIdleSpeed = true;
				m_aniMonkeyKingAni ["Idle1"].speed = 1f;
				m_aniMonkeyKingAni.CrossFade ("Idle1");
			} else if (!m_aniMonkeyKingAni.isPlaying) {
					if (m_bChkIdleSpeed) {
						// Reverse playback has to begin at the clip's end. Starting at time 0 with
						// a negative speed would end the clip at once.
						m_aniMonkeyKingAni ["Idle1"].time = m_aniMonkeyKingAni ["Idle1"].clip.length;
						m_aniMonkeyKingAni ["Idle1"].speed = -0.4f;
						m_aniMonkeyKingAni.Play ("Idle1");
						m_bChkIdleSpeed = false;
					} else {
						m_aniMonkeyKingAni ["Idle1"].time = 0f;
						m_aniMonkeyKingAni ["Idle1"].speed = 0.4f;
						m_aniMonkeyKingAni.Play ("Idle1");
						m_bChkIdleSpeed = true;
					}
				} 
			}
	}

	/// <summary>
	/// Hides both panels and the small icons and disables every tween. Nothing then drives the
	/// transforms until SpecialWinUIPlay sets new from/to values and re-enables the tweens.
	/// </summary>
	public void MonkeyKingInitSetFalse()
	{
		m_bCanShowOtherPointer = false;
		m_bWuKongShowEnd = false;

		m_goSpecialWinPanel.SetActive (false);

		m_goWuKong.SetActive (false);

		m_goBonusUIRoot.SetActive (false);
		m_tsBonusUIRoot.enabled = false;
		m_tpBonusBG.enabled = false;
		m_tsBonusBG.enabled = false;
		m_tpBonusWord.enabled = false;
		m_tsBonusWord.enabled = false;
		m_tpBonusOdds.enabled = false;
		m_tsBonusOdds.enabled = false;

		m_goFreeMonkeyUIRoot.SetActive (false);
		m_tsFreeMonkeyUIRoot.enabled = false;
		m_tpFreeMonkeyBG.enabled = false;
		m_tsFreeMonkeyBG.enabled = false;
		m_tpFreeMonkeyWord.enabled = false;
		m_tsFreeMonkeyWord.enabled = false;
		m_tpFreeMonkeyNum1.enabled = false;
		m_tsFreeMonkeyNum1.enabled = false;
		m_uilFreeMonkeyNum2.gameObject.SetActive (false);
		m_tpFreeMonkeyNum2.enabled = false;
		m_tsFreeMonkeyNum2.enabled = false;

		m_goFreeSmall.SetActive (false);
		m_goBonusSmall.SetActive (false);
	}

	public void MonkeyAniPlayWander()
	{
		// Index 0 of m_vecMonkeyKingAniClip; AnimationChange restarts that clip from the
		// beginning.
		m_iAniID = 0;
		AnimationChange ();
	}

	/// <summary>
	/// Plays clip 1 and all effect clips from the start, then starts the UI coroutine. Each call
	/// starts a new coroutine, and that coroutine reads the values stored by
	/// SetFreeMonkeyAndBonusOdds.
	/// </summary>
	public void MonkeyAniPlayWreck()
	{
		m_iAniID = 1;
		AnimationChange ();
		TextureAnimationChange ();

		StartCoroutine (SpecialWinUIPlay ());
	}

	/// <summary>
	/// Timeline with all three values above zero and the default 0.5 s wait: 2 s + first roll 2.6 +
	/// shoot and second roll 3.7 + shoot and bonus roll 3.7 + 0.5 + 0.3 + 0.8, which is 13.6 s
	/// until m_bWuKongShowEnd is set.
	/// </summary>
	IEnumerator SpecialWinUIPlay()
	{
		yield return new WaitForSeconds(2f);

		// Starting container offsets put the free panel above the bonus panel. The later branches
		// move them depending on which panels end up visible.
		m_goFreeUIRR.transform.localPosition = new Vector3(0,-90,0);
		m_goBonusUIRoot.transform.localPosition = new Vector3(0,-170,0);


		// Resets the free panel's tween targets to their centered layout before showing it. The
		// label is seeded with "1" so the int.Parse in ChangeFreeNumOne has a number on its first
		// tick.
		if(m_iFreeMonkeyNum1 > 0)
		{
			m_tsFreeMonkeyUIRoot.ResetToBeginning();
			
			m_tpFreeMonkeyBG.gameObject.transform.localPosition = new Vector3(0,0,0);
			m_tsFreeMonkeyBG.gameObject.transform.localScale = new Vector3(1,1,1);
			
			m_tpFreeMonkeyWord.gameObject.transform.localPosition = new Vector3(-85,-3,0);
			m_tsFreeMonkeyWord.gameObject.transform.localScale = new Vector3(1,1,1);
			
			m_tpFreeMonkeyNum1.gameObject.transform.localPosition = new Vector3(209,0,0);
			m_tsFreeMonkeyNum1.gameObject.transform.localScale = new Vector3(1,1,1);
			
			m_uilFreeMonkeyNum1.text = "1";
			
			
			m_tsFreeMonkeyWord.gameObject.SetActive (true);
			
			m_tsFreeMonkeyUIRoot.enabled = true;
			
			m_goFreeMonkeyUIRoot.SetActive (true);
			
			m_goSpecialWinPanel.SetActive (true);

			m_bChkWuKongIdle = true;
			m_bChkFirstIdleState = true;
		}


		// Rolls for two seconds, then writes the real count. The final value comes from
		// m_iFreeMonkeyNum1, not from the roll.
		if(m_iFreeMonkeyNum1 > 0)
		{
			m_bCanRandomFree1 = true;
			yield return new WaitForSeconds(2.0f);
			m_bCanRandomFree1 = false;

			m_iTempFree1 = m_iFreeMonkeyNum1;
			
			m_uilFreeMonkeyNum1.text = m_iTempFree1.ToString();
			
			FreeNum1StopSacle();
			
			yield return new WaitForSeconds(0.6f);
		}

		
		// A second count is shown only when both counts are above zero. "Shoot" and the effects
		// (from 1.1 s in) play first, and the label appears after the 1.1 s wait.
		if(m_iFreeMonkeyNum1 > 0 && m_iFreeMonkeyNum2 > 0)
		{
			m_bChkWuKongIdle = false;

			m_aniMonkeyKingAni ["Shoot"].time = 0;
			m_aniMonkeyKingAni ["Shoot"].speed = 1;
			m_aniMonkeyKingAni.CrossFade ("Shoot");
			TextureAnimationChangeTime2 ();

			FunkyMonkey_AudioManager.Instance.playSoundLocal(4, FunkyMonkey_AudioManager.Instance.m_vecSound_Climb[13], 0f);


			yield return new WaitForSeconds(1.1f);

			// Shifts the first number left from 209 to 170 so the two labels sit 76 units apart,
			// 170 and 246.
			m_uilFreeMonkeyNum1.transform.localPosition = new Vector3(170,0,0);
			
			m_tpFreeMonkeyNum2.gameObject.transform.localPosition = new Vector3(246,0,0);
			m_tsFreeMonkeyNum2.gameObject.transform.localScale = new Vector3(1,1,1);
			
			// ChangeFreeNumTwo parses this label's existing text on every tick, so the text must
			// already be a valid integer when the roll starts.
			m_uilFreeMonkeyNum2.gameObject.SetActive (true);

			m_bChkWuKongIdle = true;
			m_bChkFirstIdleState = true;

			m_bCanRandomFree2 = true;
			yield return new WaitForSeconds (2.0f);
			m_bCanRandomFree2 = false;

			m_iTempFree2 = m_iFreeMonkeyNum2;
			
			m_uilFreeMonkeyNum2.text = m_iTempFree2.ToString();			

			FreeNum2StopSacle ();
			
			yield return new WaitForSeconds(0.6f);
		}

		
		
		// The bonus label is seeded with "x3" so ChangeBonusOdds starts its x3, x4, x5 cycle from
		// a known value.
		if(m_iBonusOdds > 0)
		{

			m_goBonusUIRoot.transform.localPosition = new Vector3(0,-170,0);

			m_tsBonusUIRoot.ResetToBeginning();
			
			m_tpBonusBG.gameObject.transform.localPosition = new Vector3(0,0,0);
			m_tsBonusBG.gameObject.transform.localScale = new Vector3(1,1,1);
			
			m_tpBonusWord.gameObject.transform.localPosition = new Vector3(-85,-5,0);
			m_tsBonusWord.gameObject.transform.localScale = new Vector3(1,1,1);
			
			m_tpBonusOdds.gameObject.transform.localPosition = new Vector3(209,0,0);
			m_tsBonusOdds.gameObject.transform.localScale = new Vector3(1,1,1);
			
			m_uilBonusOdds.text = "x3";
			
			m_tsBonusWord.gameObject.SetActive (true);
			
			m_tsBonusUIRoot.enabled = true;
			
			// With no free panel showing, the bonus panel appears at once. Otherwise "Shoot" plays
			// first, and after 1.1 s the free container is moved to 0 so the bonus panel sits
			// below it at -170.
			if(m_goSpecialWinPanel.activeSelf == false)
			{
				m_goBonusUIRoot.SetActive (true);
				
				m_goSpecialWinPanel.SetActive (true);

				m_bChkWuKongIdle = true;
				m_bChkFirstIdleState = true;
			}
			else
			{
				m_bChkWuKongIdle = false;

				m_aniMonkeyKingAni ["Shoot"].time = 0;
				m_aniMonkeyKingAni ["Shoot"].speed = 1;
				m_aniMonkeyKingAni.CrossFade ("Shoot");
				TextureAnimationChangeTime2 ();

				FunkyMonkey_AudioManager.Instance.playSoundLocal(4, FunkyMonkey_AudioManager.Instance.m_vecSound_Climb[13], 0f);
				
				
				yield return new WaitForSeconds(1.1f);

				m_goFreeUIRR.transform.localPosition = new Vector3(0,0,0);

				m_goBonusUIRoot.SetActive (true);
				m_bChkWuKongIdle = true;
				m_bChkFirstIdleState = true;
			}

			m_bCanRandomBonus = true;
			yield return new WaitForSeconds(2.0f);
			m_bCanRandomBonus = false;

			// The final text uses the real odds, whatever the roll showed. For example, 7 gives
			// "x7", even though the roll only cycles through x3 to x5.
			m_uilBonusOdds.text = "x" + m_iBonusOdds.ToString();
			
			BonusStopSacle();
			
			yield return new WaitForSeconds(0.6f);
		}

		yield return new WaitForSeconds(m_fWaitToMoveTime);
		m_bChkWuKongIdle = false;

		// Starts "Wreck" 3 seconds into the clip.
		m_aniMonkeyKingAni ["Wreck"].time = 3f;
		m_aniMonkeyKingAni ["Wreck"].speed = 1;
		m_aniMonkeyKingAni.CrossFade ("Wreck");
		FunkyMonkey_AudioManager.Instance.playSoundLocal(4, FunkyMonkey_AudioManager.Instance.m_vecSound_Climb[14], 0f);

		// Sends the free panel toward the upper left. The background moves to (-385,280) and
		// narrows to 0.3 width, and the word shrinks to half size.
		if(m_goFreeMonkeyUIRoot.activeInHierarchy == true)
		{

			m_tpFreeMonkeyBG.from = new Vector3(0,0,0);
		m_tpFreeMonkeyBG.to = new Vector3(-385,280,0);
		m_tpFreeMonkeyBG.ResetToBeginning ();
		
		m_tsFreeMonkeyBG.from = new Vector3(1,1,1);
		m_tsFreeMonkeyBG.to = new Vector3(0.3f,1,1);
		m_tsFreeMonkeyBG.ResetToBeginning ();
		
		m_tpFreeMonkeyWord.from = new Vector3(-85,-3,0);
		m_tpFreeMonkeyWord.to = new Vector3(-385,250,0);
		m_tpFreeMonkeyWord.ResetToBeginning ();
		
		m_tsFreeMonkeyWord.from = new Vector3(1,1,1);
		m_tsFreeMonkeyWord.to = new Vector3(0.5f,0.5f,1);
		m_tsFreeMonkeyWord.ResetToBeginning ();
		
		// With two numbers, both keep their 76-unit spacing on arrival: -424 and -348, matching
		// 170 and 246. With one number, the first label moves from its centered 209 to -385.
		if(m_iFreeMonkeyNum2 > 0)
		{
			m_tpFreeMonkeyNum1.from = new Vector3(170,0,0);
			m_tpFreeMonkeyNum1.to = new Vector3(-424,290,0);
			m_tpFreeMonkeyNum1.ResetToBeginning ();
			
			m_tpFreeMonkeyNum2.from = new Vector3(246,0,0);
			m_tpFreeMonkeyNum2.to = new Vector3(-348,290,0);
			m_tpFreeMonkeyNum2.ResetToBeginning ();
		}
		else
		{
			m_tpFreeMonkeyNum1.from = new Vector3(209,0,0);
			m_tpFreeMonkeyNum1.to = new Vector3(-385,290,0);
			m_tpFreeMonkeyNum1.ResetToBeginning ();

			m_tpFreeMonkeyNum2.from = new Vector3(246,0,0);
			m_tpFreeMonkeyNum2.to = new Vector3(-348,290,0);
			m_tpFreeMonkeyNum2.ResetToBeginning ();
		}
		
		// When the background scale tween finishes, FreeMoveFinish swaps in the small icon.
		// ReturnPositionScale clears this callback before tweening back, so the icon is not shown
		// again on the return trip.
		m_tsFreeMonkeyBG.onFinished.Add(new EventDelegate(FreeMoveFinish));

		m_tpFreeMonkeyBG.enabled = true;
		m_tsFreeMonkeyBG.enabled = true;
		m_tpFreeMonkeyWord.enabled = true;
		m_tsFreeMonkeyWord.enabled = true;
		m_tpFreeMonkeyNum1.enabled = true;
		m_tpFreeMonkeyNum2.enabled = true;
			m_goFreeUIRR.transform.localPosition = new Vector3(0,0,0);
		}

		if(m_goBonusUIRoot.activeInHierarchy == true)
		{
		m_tpBonusBG.from = new Vector3(0,0,0);
		m_tpBonusBG.to = new Vector3(-385,280,0);
		m_tpBonusBG.ResetToBeginning ();
		
		m_tsBonusBG.from = new Vector3(1,1,1);
		m_tsBonusBG.to = new Vector3(0.3f,1,1);
		m_tsBonusBG.ResetToBeginning ();
		
		m_tpBonusWord.from = new Vector3(-85,-5,0);
		m_tpBonusWord.to = new Vector3(-385,250,0);
		m_tpBonusWord.ResetToBeginning ();
		
		m_tsBonusWord.from = new Vector3(1,1,1);
		m_tsBonusWord.to = new Vector3(0.5f,0.5f,1);
		m_tsBonusWord.ResetToBeginning ();
		
		m_tpBonusOdds.from = new Vector3(209,0,0);
		m_tpBonusOdds.to = new Vector3(-385,290,0);
		m_tpBonusOdds.ResetToBeginning ();


		m_tsBonusBG.onFinished.Add(new EventDelegate(BonusMoveFinish));


		m_tpBonusBG.enabled = true;
		m_tsBonusBG.enabled = true;
		m_tpBonusWord.enabled = true;
		m_tsBonusWord.enabled = true;
		m_tpBonusOdds.enabled = true;

			if(m_goFreeMonkeyUIRoot.activeInHierarchy == false)
			{
				// A bonus shown without a free panel is raised from -170 to -80.
				m_goBonusUIRoot.transform.localPosition = new Vector3(0,-80,0);
			}
		}

		FunkyMonkey_AudioManager.Instance.playSoundLocal(3, FunkyMonkey_AudioManager.Instance.m_vecSound_Climb[22], 0f);

		yield return new WaitForSeconds(0.3f);

		if(m_iFreeMonkeyNum1 > 0)
		{
			m_bCanShowOtherPointer = true;
		}
		// After the move, all three number labels get a looping pulse between scale 1 and 1.1.
		// This includes labels whose panels are hidden.
		if(m_goFreeMonkeyUIRoot.activeInHierarchy == true || m_goBonusUIRoot.activeInHierarchy == true)
		{
			m_tsFreeMonkeyNum1.from = new Vector3(1,1,1);
			m_tsFreeMonkeyNum1.to = new Vector3(1.1f,1.1f,1.1f);
			m_tsFreeMonkeyNum1.style = UITweener.Style.Loop;
		
			m_tsFreeMonkeyNum2.from = new Vector3(1,1,1);
			m_tsFreeMonkeyNum2.to = new Vector3(1.1f,1.1f,1.1f);
			m_tsFreeMonkeyNum2.style = UITweener.Style.Loop;

			m_tsBonusOdds.from = new Vector3(1,1,1);
			m_tsBonusOdds.to = new Vector3(1.1f,1.1f,1.1f);
			m_tsBonusOdds.style = UITweener.Style.Loop;

		m_tsFreeMonkeyNum1.ResetToBeginning ();
		m_tsFreeMonkeyNum2.ResetToBeginning ();
		m_tsBonusOdds.ResetToBeginning ();

		m_tsFreeMonkeyNum1.enabled = true;
		m_tsFreeMonkeyNum2.enabled = true;
		m_tsBonusOdds.enabled = true;
		}
		
		yield return new WaitForSeconds(0.8f);
		
		m_bWuKongShowEnd = true;
	}

	/// <summary>
	/// Parses the current label, then draws from 1 to 6 (the integer Range excludes 7) until the
	/// draw differs from the shown value, so the label changes on every tick. For example, a shown
	/// "3" is redrawn until the result is 1, 2, 4, 5 or 6.
	/// </summary>
	private void ChangeFreeNumOne()
	{
		int tempNum = 0;
		int iRandNum = 0;
		
		if(m_uilFreeMonkeyNum1.text != null)
		{
			tempNum = int.Parse(m_uilFreeMonkeyNum1.text);
		}
		
		do
		{
			iRandNum = UnityEngine.Random.Range(1,7);
		}while(iRandNum == tempNum);
		
		m_uilFreeMonkeyNum1.text = iRandNum.ToString();

		FunkyMonkey_AudioManager.Instance.playSoundLocal(3, FunkyMonkey_AudioManager.Instance.m_vecSound_Climb[20], 0.5f);
	}

	/// <summary>
	/// Avoids both the currently shown value and the first count. For example, with a first count
	/// of 4 and a label of 2, the draw ends on 1, 3, 5 or 6. When the parsed label is 0 or less,
	/// tempNum stays 0, which never matches a draw.
	/// </summary>
	private void ChangeFreeNumTwo()
	{
		int tempNum = 0;
		int iRandNum = 0;
		
		if(int.Parse(m_uilFreeMonkeyNum2.text) > 0 )
		{
			tempNum = int.Parse(m_uilFreeMonkeyNum2.text);
		}
		
		do
		{
			iRandNum = UnityEngine.Random.Range(1,7);
		}while((iRandNum == m_iTempFree1) || (iRandNum == tempNum));
		
		m_uilFreeMonkeyNum2.text = iRandNum.ToString();

		FunkyMonkey_AudioManager.Instance.playSoundLocal(3, FunkyMonkey_AudioManager.Instance.m_vecSound_Climb[20], 0.5f);
	}

	/// <summary>
	/// Cycles x3 to x4 to x5 and back to x3. Any other text, such as a final value like "x7",
	/// restarts the cycle at x3.
	/// </summary>
	private void ChangeBonusOdds()
	{
		if(m_uilBonusOdds.text == "x3")
		{
			m_uilBonusOdds.text = "x4";
		}
		else if(m_uilBonusOdds.text == "x4")
		{
			m_uilBonusOdds.text = "x5";
		}
		else
		{
			m_uilBonusOdds.text = "x3";
		}

		FunkyMonkey_AudioManager.Instance.playSoundLocal(3, FunkyMonkey_AudioManager.Instance.m_vecSound_Climb[20], 0.5f);
	}

	/// <summary>
	/// One-shot pop to 1.5 on x and y that marks the moment the rolled number settles. It replaces
	/// the settings, and later the looping pulse replaces these in turn.
	/// </summary>
	private void FreeNum1StopSacle()
	{
		m_tsFreeMonkeyNum1.from = new Vector3(1,1,1);
		m_tsFreeMonkeyNum1.to = new Vector3(1.5f,1.5f,1.1f);
		m_tsFreeMonkeyNum1.style = UITweener.Style.Once;
		m_tsFreeMonkeyNum1.ResetToBeginning ();
		
		m_tsFreeMonkeyNum1.enabled = true;

		FunkyMonkey_AudioManager.Instance.playSoundLocal(3, FunkyMonkey_AudioManager.Instance.m_vecSound_Climb[21], 0.5f);
	}

	private void FreeNum2StopSacle()
	{
		m_tsFreeMonkeyNum2.from = new Vector3(1,1,1);
		m_tsFreeMonkeyNum2.to = new Vector3(1.5f,1.5f,1.1f);
		m_tsFreeMonkeyNum2.style = UITweener.Style.Once;
		m_tsFreeMonkeyNum2.ResetToBeginning ();
		
		m_tsFreeMonkeyNum2.enabled = true;

		FunkyMonkey_AudioManager.Instance.playSoundLocal(3, FunkyMonkey_AudioManager.Instance.m_vecSound_Climb[21], 0.5f);
	}

	private void BonusStopSacle()
	{
		m_tsBonusOdds.from = new Vector3(1,1,1);
		m_tsBonusOdds.to = new Vector3(1.5f,1.5f,1.1f);
		m_tsBonusOdds.style = UITweener.Style.Once;
		m_tsBonusOdds.ResetToBeginning ();
		
		m_tsBonusOdds.enabled = true;

		FunkyMonkey_AudioManager.Instance.playSoundLocal(3, FunkyMonkey_AudioManager.Instance.m_vecSound_Climb[21], 0.5f);
	}

	/// <summary>
	/// Runs when the free background's scale tween finishes. It shows the small free icon and hides
	/// the large word.
	/// </summary>
	public void FreeMoveFinish()
	{
		m_goFreeSmall.SetActive (true);

		m_tsFreeMonkeyWord.gameObject.SetActive(false);
	}

	public void BonusMoveFinish()
	{
		m_goBonusSmall.SetActive (true);
		
		m_tsBonusWord.gameObject.SetActive (false);
	}

	/// <summary>
	/// Reverses the move for each visible panel: the pieces tween from left-side positions back to
	/// their centered layout, and the large word returns while the small icon hides. Clearing
	/// onFinished first keeps the move-finish callbacks from firing on the way back. With a single
	/// free number, only the first number's position tween is given new endpoints.
	/// </summary>
	public void ReturnPositionScale()
	{

		if(m_goFreeMonkeyUIRoot.activeInHierarchy == true)
		{
			m_tpFreeMonkeyBG.from = new Vector3(-400,0,0);
		m_tpFreeMonkeyBG.to = new Vector3(0,0,0);
		m_tpFreeMonkeyBG.ResetToBeginning ();

		m_tsFreeMonkeyBG.from = new Vector3(0.3f,1,1);
		m_tsFreeMonkeyBG.to = new Vector3(1,1,1);
		m_tsFreeMonkeyBG.ResetToBeginning ();
		
		m_tpFreeMonkeyWord.from = new Vector3(-400,-30,0);
		m_tpFreeMonkeyWord.to = new Vector3(-85,-3,0);
		m_tpFreeMonkeyWord.ResetToBeginning ();
		
		m_tsFreeMonkeyWord.from = new Vector3(0.5f,0.5f,1);
		m_tsFreeMonkeyWord.to = new Vector3(1,1,1);
		m_tsFreeMonkeyWord.ResetToBeginning ();
		
		if(m_iFreeMonkeyNum2 > 0)
		{
			m_tpFreeMonkeyNum1.from = new Vector3(-439,10,0);
			m_tpFreeMonkeyNum1.to = new Vector3(170,0,0);
			m_tpFreeMonkeyNum1.ResetToBeginning ();
			
			m_tpFreeMonkeyNum2.from = new Vector3(-363,10,0);
			m_tpFreeMonkeyNum2.to = new Vector3(246,0,0);
			m_tpFreeMonkeyNum2.ResetToBeginning ();
		}
		else
		{
			m_tpFreeMonkeyNum1.from = new Vector3(-400,10,0);
			m_tpFreeMonkeyNum1.to = new Vector3(209,0,0);
			m_tpFreeMonkeyNum1.ResetToBeginning ();
		}
		

		m_tsFreeMonkeyBG.onFinished.Clear();
		m_tpFreeMonkeyBG.enabled = true;
		m_tsFreeMonkeyBG.enabled = true;
		m_tpFreeMonkeyWord.enabled = true;
		m_tsFreeMonkeyWord.enabled = true;
		m_tpFreeMonkeyNum1.enabled = true;
		m_tpFreeMonkeyNum2.enabled = true;
		
		m_tsFreeMonkeyWord.gameObject.SetActive(true);
		m_goFreeSmall.SetActive(false);
		}

		if(m_goBonusUIRoot.activeInHierarchy == true)
		{
		m_tpBonusBG.from = new Vector3(-400,0,0);
		m_tpBonusBG.to = new Vector3(0,0,0);
		m_tpBonusBG.ResetToBeginning ();
		
		m_tsBonusBG.from = new Vector3(0.3f,1,1);
		m_tsBonusBG.to = new Vector3(1,1,1);
		m_tsBonusBG.ResetToBeginning ();
		
		m_tpBonusWord.from = new Vector3(-400,-30,0);
		m_tpBonusWord.to = new Vector3(-85,-5,0);
		m_tpBonusWord.ResetToBeginning ();
		
		m_tsBonusWord.from = new Vector3(0.5f,0.5f,1);
		m_tsBonusWord.to = new Vector3(1,1,1);
		m_tsBonusWord.ResetToBeginning ();
		
		m_tpBonusOdds.from = new Vector3(-400,10,0);
		m_tpBonusOdds.to = new Vector3(209,0,0);
		m_tpBonusOdds.ResetToBeginning ();
		
		m_tsBonusBG.onFinished.Clear();
		m_tpBonusBG.enabled = true;
		m_tsBonusBG.enabled = true;
		m_tpBonusWord.enabled = true;
		m_tsBonusWord.enabled = true;
		m_tpBonusOdds.enabled = true;
		
		m_tsBonusWord.gameObject.SetActive(true);
		m_goBonusSmall.SetActive(false);
		}

		// Turning the panel off and on again makes Unity run OnDisable and then OnEnable on the
		// panel's active components.
		m_goSpecialWinPanel.SetActive (false);
		m_goSpecialWinPanel.SetActive (true);
	}
	
	/// <summary>
	/// Must be called before MonkeyAniPlayWreck. The coroutine reads these values at several
	/// points, so changing them during a run changes the branches taken after that point.
	/// </summary>
	public void SetFreeMonkeyAndBonusOdds(int iFreeNum1, int iFreeNum2, int iBonusOdds)
	{
		m_iFreeMonkeyNum1 = iFreeNum1;
		m_iFreeMonkeyNum2 = iFreeNum2;
		m_iBonusOdds = iBonusOdds;
	}

	public bool MonkeyKingWreckEnd()
	{
		// True once the character's Animation is not playing anything. While the idle ping-pong
		// runs, Update restarts "Idle1" whenever it stops, so this is true only in the gap before
		// that restart.
		return (!m_aniMonkeyKingAni.isPlaying);
	}

	private void AnimationChange()
	{

		// Does nothing when the clip list is empty. Otherwise m_iAniID must be a valid index.
		// Stop, then Rewind, then Play restarts the chosen default clip from frame zero.
		if(m_vecMonkeyKingAniClip.Count > 0)
		{
			m_aniMonkeyKingAni.gameObject.SetActive(true);
			
			m_aniMonkeyKingAni.clip = m_vecMonkeyKingAniClip[m_iAniID];
			
			m_aniMonkeyKingAni.Stop ();
			m_aniMonkeyKingAni.Rewind ();
			m_aniMonkeyKingAni.Play ();	
		}		
	}
	
	private void TextureAnimationChange()
	{
		if(m_vecMonkeyKingEffectAniClip.Count > 0)
		{
			for(int i = 0; i < m_vecMonkeyKingEffectAni.Count; i++)
			{
				m_vecMonkeyKingEffectAni[i].gameObject.SetActive(true);
				
				m_vecMonkeyKingEffectAni[i].clip = m_vecMonkeyKingEffectAniClip[i];
				// Sets the named state's time to 0 before Stop and Rewind, so each effect restarts
				// from its first frame.
				m_vecMonkeyKingEffectAni[i][m_vecMonkeyKingEffectAniClip[i].name].time = 0;
				m_vecMonkeyKingEffectAni[i].Stop ();
				m_vecMonkeyKingEffectAni[i].Rewind ();
				m_vecMonkeyKingEffectAni[i].Play ();
			}
		}
	}

	private void TextureAnimationChangeTime2()
	{
		if (m_vecMonkeyKingEffectAniClip.Count > 0) {
			for (int i = 0; i < m_vecMonkeyKingEffectAni.Count; i++) {
				m_vecMonkeyKingEffectAni [i].gameObject.SetActive (true);
				
					m_vecMonkeyKingEffectAni [i].clip = m_vecMonkeyKingEffectAniClip [i];
				// Unlike TextureAnimationChange, this neither stops nor rewinds. Each effect jumps
				// 1.1 s into its clip to line up with the "Shoot" animation.
				m_vecMonkeyKingEffectAni [i] [m_vecMonkeyKingEffectAniClip [i].name].time = 1.1f;
					m_vecMonkeyKingEffectAni [i].Play ();
				}
			}	
		}
}
