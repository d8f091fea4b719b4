/*
 * Runs the betting-phase countdown. CountDownInit loads the starting time, from m_fWaitBetTime in
 * local mode or from the game data's betting time otherwise. CountDownStart sets the flag that
 * makes Update call CountDownChk every frame. Each call subtracts the frame time, restyles the
 * label and background by the remaining whole seconds, and starts a repeating alarm at 3. When the
 * time runs out it stops counting and, 0.3 seconds later, sets m_bIsTimeOut. CountDownWait zeroes
 * and halts the count, and CountDownShow and CountDownHide toggle the root object.
 */
using UnityEngine;
using System.Collections;

public class FunkyMonkey_BetCountDown : MonoBehaviour {

	public GameObject m_goCountDownRoot = null;
	/// <summary>
	/// The yellow font is used while more than 10 whole seconds remain, and the red font from 10
	/// down to 1.
	/// </summary>
	public UIFont m_uifCountDown_Y = null, m_uifCountDown_R = null;
	public UILabel m_lCountDownNum = null ;
	public UISprite m_uisCountBG = null;

	public string m_sConutDownBG_G = "CountDown_G_Bottom" ;
	public string m_sConutDownBG_R = "CountDown_R_Bottom" ;

	public float m_fWaitBetTime = 30f ;
	public float m_fNowCountTime = 30f ;

	/// <summary>
	/// Set only by waitShowTimeOut, 0.3 seconds after the count reaches zero, and cleared by
	/// CountDownInit and CountDownWait.
	/// </summary>
	public bool m_bIsTimeOut = false;
	public TweenScale m_tsCountNum = null ;
	public bool m_bCanCountDown = false;

	public bool m_bCanUseCheatTime = false;


	/// <summary>
	/// *******************************************
	/// 內部Function
	/// *******************************************
	/// </summary> 

	int m_iCountDownAlarmTimes = 0 ;

	/// <summary>
	/// *******************************************
	/// override Function
	/// *******************************************
	/// </summary> 
	void Awake () {
		m_tsCountNum.enabled = false;
		m_bIsTimeOut = false;
		m_fNowCountTime = 0f;
		m_bCanCountDown = false;
		m_iCountDownAlarmTimes = 0;
	}

	void Start () {
	}

	void OnDestroy () {
		m_goCountDownRoot = null;
		m_uifCountDown_Y = null;
		m_uifCountDown_R = null;
		m_lCountDownNum = null;
		m_uisCountBG = null;
		m_tsCountNum = null;
	}

	void Update () {
		if( m_bCanCountDown )
		{
			CountDownChk();
			if( FunkyMonkey_BetPanelRecord.Instance.m_bIsLocal && m_bCanUseCheatTime )
			{
				// Local-only debug keys: A, S and D jump the remaining time to 1, 3 or 5 seconds,
				// but only while it lies strictly between 0 and 30.
				if( Input.GetKeyDown(KeyCode.A) && m_fNowCountTime > 0f && m_fNowCountTime < 30f ) {
					m_fNowCountTime = 1f;
				}
				if( Input.GetKeyDown(KeyCode.S) && m_fNowCountTime > 0f && m_fNowCountTime < 30f ) {
					m_fNowCountTime = 3f ;
				}
				if( Input.GetKeyDown(KeyCode.D) && m_fNowCountTime > 0f && m_fNowCountTime < 30f ) {
					m_fNowCountTime = 5f ;
				}
			}
		}
	}


	/// <summary>
	/// *******************************************
	/// CallBack Function
	/// *******************************************
	/// </summary> 
	public void CountDownWait()
	{
		m_fNowCountTime = 0f;
		m_bIsTimeOut = false;
		m_bCanCountDown = false;
		// A zero time shows as "0".
		m_lCountDownNum.text = m_fNowCountTime.ToString();
	}



	/// <summary>
	/// *******************************************
	/// public Function
	/// *******************************************
	/// </summary> 
	public void CountDownInit()
	{



		m_tsCountNum.gameObject.transform.localScale = new Vector3( 1f, 1f, 1f );
		m_tsCountNum.to = new Vector3( 1.2f, 1.2f, 1.2f );

		if( FunkyMonkey_BetPanelRecord.Instance.m_bIsLocal )
		{
			m_fNowCountTime = m_fWaitBetTime;
		}else{
			// For example, a betting time of 20 starts the count at 20.
			m_fNowCountTime = FunkyMonkeyGameData.Instance.m_iBettingTime;

			Debug.Log("FunkyMonkeyGameData.Instance.m_iBettingTime = " + FunkyMonkeyGameData.Instance.m_iBettingTime );
		}

		int iNowCountTime = Mathf.CeilToInt( m_fNowCountTime );
		m_lCountDownNum.text = iNowCountTime.ToString();

		m_bCanCountDown = false;
		m_bIsTimeOut = false;
	}

	public void CountDownChk()
	{
		m_fNowCountTime -= Time.deltaTime;

		if(!( FunkyMonkey_BetPanelRecord.Instance.m_bIsLocal ))
		{
			// Online, the remaining time is clamped so it never shows more than the betting time.
			if( m_fNowCountTime > FunkyMonkeyGameData.Instance.m_iBettingTime )
			{
				m_fNowCountTime = FunkyMonkeyGameData.Instance.m_iBettingTime ;
			}
		}

		// The ceiling keeps partial seconds visible: 10.3 shows 11 and stays yellow, while 0.4
		// shows 1 in red.
		int iNowCountTime = Mathf.CeilToInt( m_fNowCountTime );
		if( iNowCountTime > 10 ) {
			m_lCountDownNum.bitmapFont = m_uifCountDown_Y ;
			m_uisCountBG.spriteName = m_sConutDownBG_G ;
		}else if( iNowCountTime > 0 ) {
			// Restarts the pulse tween only once, as the count enters the red range.
			if( ! m_tsCountNum.isActiveAndEnabled )
			{
				m_tsCountNum.ResetToBeginning();
				m_tsCountNum.enabled = true;
			}
			m_lCountDownNum.bitmapFont = m_uifCountDown_R;
			m_uisCountBG.spriteName = m_sConutDownBG_R;
		}else if( m_fNowCountTime <= 0f )
		{
			m_tsCountNum.style = UITweener.Style.Once;
			m_bCanCountDown = false;
			StartCoroutine(waitShowTimeOut());
		}

		// A ceiling of 3 spans several frames, and the IsInvoking check keeps the alarm from being
		// scheduled again in each of them.
		if( iNowCountTime == 3 && !IsInvoking("CountDownAlarm") )
		{
			InvokeRepeating("CountDownAlarm" , 0.001f , 1f );
		}

		m_lCountDownNum.text = iNowCountTime.ToString();
	}

	IEnumerator waitShowTimeOut()
	{
		yield return new WaitForSeconds(0.3f);
		m_tsCountNum.to = new Vector3( 1f, 1f, 1f );
		m_tsCountNum.gameObject.transform.localScale = new Vector3( 1f, 1f, 1f );
		m_bIsTimeOut = true ;
		StopCoroutine(waitShowTimeOut());
	}

	void CountDownAlarm()
	{
		// Calls come at about 0, 1, 2 and 3 seconds. The first three play the alarm and raise the
		// count to 3, and the fourth plays the time-out sound, resets the count and cancels.
		if( m_iCountDownAlarmTimes >= 3 )
		{
			FunkyMonkey_AudioManager.Instance.playSoundLocal( (int)AUDIOLOCALSOURCE.BETPANEL, FunkyMonkey_AudioManager.Instance.m_vecSound_Bet[(int)ENSOUND_BET.WAITTIMEOUT] , -0.3f );
			m_iCountDownAlarmTimes = 0 ;
			CancelInvoke("CountDownAlarm");
		}else{
			FunkyMonkey_AudioManager.Instance.playSoundLocal( (int)AUDIOLOCALSOURCE.BETPANEL, FunkyMonkey_AudioManager.Instance.m_vecSound_Bet[(int)ENSOUND_BET.WAITALARM]  , -0.3f);
			m_iCountDownAlarmTimes++ ;
		}
	}

	public void CountDownStart()
	{
		m_bCanCountDown = true;
	}

	public void CountDownStop()
	{
		m_bCanCountDown = false;
	}

	public void CountDownShow()
	{
		m_goCountDownRoot.SetActive( true );
	}

	public void CountDownHide()
	{
		m_goCountDownRoot.SetActive( false );
	}


}
