/*
 * Coordinates one table's bet panels: the regular odds panels, the BTP panels (index 0 bank, 1
 * tie, 2 player), and two rows of light sprites. Each public method applies one action to every
 * panel, such as clearing, enabling, disabling, restoring button sprites or starting win effects.
 * BetToLocalRecord copies the bets into the FunkyMonkey_BetPanelRecord singleton, and
 * BetPanelRebet later copies them back. While bets are open in non-local play, Update polls the
 * game controller and periodically refreshes other players' bets through _MultiBetUpDate in the
 * other part of this class.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public partial class FunkyMonkey_BetPanelAllHnd : MonoBehaviour 
{
	/// <summary>
	/// Regular odds panels, in the same order as the first 15 entries of the multi-player bet list
	/// and the 15 listeners wired in AddBetBtnListener.
	/// </summary>
	public List<FunkyMonkey_BetPanelShow> m_vecBetPanelShow;
	/// <summary>
	/// BTP panels, where index 0 is read and written as bank, 1 as tie and 2 as player; other
	/// indexes are ignored by the record methods.
	/// </summary>
	public List<FunkyMonkey_BetPanelBTPShow> m_vecBetPanelBTPShow;

	/// <summary>
	/// Light sprite rows; LightEffectInit walks m_vecLightEft_L by index and also indexes
	/// m_vecLightEft_T, so T needs at least as many entries.
	/// </summary>
	public List<UISprite> m_vecLightEft_L;
	public List<UISprite> m_vecLightEft_T;

	/// <summary>
	/// Countdown in seconds to the next multi-player bet refresh, reset to 4 whenever the
	/// controller is in BET_START.
	/// </summary>
	private float m_fChkTime = 4f;
	
    #region Unity 內建
	// Use this for instantiation
	void Awake () 
	{
		// An empty list only logs a warning here; methods with fixed counts (AddBetBtnListener,
		// LightEffectInit) would still index past it later.
		if(m_vecBetPanelShow.Count == 0)
		{
			Debug.LogWarning("m_vecBetPanelShow is null");
		}
		if(m_vecBetPanelBTPShow.Count == 0)
		{
			Debug.LogWarning("m_vecBetPanelBTPShow is null");
		}
		
		if(m_vecLightEft_L.Count == 0)
		{
			Debug.LogWarning("m_vecLightEft_L is null");
		}
		if(m_vecLightEft_T.Count == 0)
		{
			Debug.LogWarning("m_vecLightEft_T is null");
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	/// <summary>
	/// Drops the references to the panel and sprite lists when the component is destroyed.
	/// </summary>
	void OnDestroy()
	{
		m_vecBetPanelShow = null;
		m_vecBetPanelBTPShow = null;
		m_vecLightEft_L = null;
		m_vecLightEft_T = null;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(FunkyMonkey_BetMainGameCtrl.Instance.m_ChkStu == FunkyMonkey_BetMainGameCtrl.ChkNowState.BET_START)
		{
			// Each new betting round rearms the delay, so the first refresh waits a full 4
			// seconds.
			m_fChkTime = 4f;
		}
		
		
		if(FunkyMonkey_BetMainGameCtrl.Instance.m_ChkStu == FunkyMonkey_BetMainGameCtrl.ChkNowState.BET_WAIT)
		{
			if(!FunkyMonkey_BetPanelRecord.Instance.m_bIsLocal)
			{
				// Example: the first refresh comes about 4 s into BET_WAIT, then every 1 s after
				// that until the state changes.
				m_fChkTime -= Time.deltaTime;
				if(m_fChkTime <= 0)
				{
					_MultiBetUpDate();
					m_fChkTime = 1f;
				}
			}
		}
	}
    #endregion
	
	#region Fun_本機下注紀錄
	
	/// <summary>
	/// 把下注資訊存至本機紀錄
	/// </summary>
	public void BetToLocalRecord()
	{
		// Saves each regular panel's bet into the record row whose column 0 equals the panel's
		// odds, overwriting column 1; only the first matching row is written, and panels with no
		// matching row are skipped.
		for(int i=0;i < m_vecBetPanelShow.Count;i++)
		{
			for(int j=0;j < FunkyMonkey_BetPanelRecord.Instance.m_vecUserBetRec.Count;j++)
			{
				if(m_vecBetPanelShow[i].m_iOdds == FunkyMonkey_BetPanelRecord.Instance.m_vecUserBetRec[j][0])
				{
					FunkyMonkey_BetPanelRecord.Instance.m_vecUserBetRec[j][1] = m_vecBetPanelShow[i].m_iUserBet;
					break;
				}
			}
		}
		
		for(int i=0;i < m_vecBetPanelBTPShow.Count;i++)
		{
			if(i == 0)
			{
				FunkyMonkey_BetPanelRecord.Instance.m_iUserBet_Bank = m_vecBetPanelBTPShow[i].m_iUserBet;
			}
			else if(i == 1)
			{
				FunkyMonkey_BetPanelRecord.Instance.m_iUserBet_Tie = m_vecBetPanelBTPShow[i].m_iUserBet;
			}
			else if(i == 2)
			{
				FunkyMonkey_BetPanelRecord.Instance.m_iUserBet_Player = m_vecBetPanelBTPShow[i].m_iUserBet;
			}
		}
		
		// The last total comes from the locally accumulated m_iNowTotalBet in local play, but from
		// FunkyMonkeyGameData's total otherwise.
		if(FunkyMonkey_BetPanelRecord.Instance.m_bIsLocal)
		{
			FunkyMonkey_BetPanelRecord.Instance.m_iLastTotalBet = FunkyMonkey_BetPanelRecord.Instance.m_iNowTotalBet;
		}
		else
		{
			FunkyMonkey_BetPanelRecord.Instance.m_iLastTotalBet = FunkyMonkeyGameData.Instance.m_iTotalBet;
		}
		
	}
	
	#endregion
	
    #region Fun_下注面板邏輯
	
	/// <summary>
	/// 下注清除
	/// </summary>
	public void BetPanelAllClear()
	{
		// Zeroes both the stored bet and its label on every panel, then resets the running total
		// that BetPanelRebet adds onto.
		foreach(FunkyMonkey_BetPanelShow _show in m_vecBetPanelShow)
		{
			_show.m_iUserBet = 0;
			_show.m_lUserBet.text =  "0";
		}
		
		foreach(FunkyMonkey_BetPanelBTPShow _show in m_vecBetPanelBTPShow)
		{
			_show.m_iUserBet = 0;
			_show.m_lUserBet.text =  "0";
		}
		
		FunkyMonkey_BetPanelRecord.Instance.m_iNowTotalBet = 0;
	}
	
	
	
    /// <summary>
	/// 重覆下注，同步局注面板資訊
	/// </summary>
	public void BetPanelRebet()
	{
		// Matches by the odds label text rather than m_iOdds: a row with odds 5 matches a panel
		// showing "x5". The restored amount is added to m_iNowTotalBet, which is not reset here.
		for(int i=0;i < m_vecBetPanelShow.Count;i++)
		{
			for(int j=0;j < FunkyMonkey_BetPanelRecord.Instance.m_vecUserBetRec.Count;j++)
			{
				if(m_vecBetPanelShow[i].m_lOdds.text == "x" + FunkyMonkey_BetPanelRecord.Instance.m_vecUserBetRec[j][0])
				{
					m_vecBetPanelShow[i].m_iUserBet = FunkyMonkey_BetPanelRecord.Instance.m_vecUserBetRec[j][1];
					m_vecBetPanelShow[i].m_lUserBet.text =  m_vecBetPanelShow[i].m_iUserBet.ToString();
					m_vecBetPanelShow[i].chkBetShow();
					
					FunkyMonkey_BetPanelRecord.Instance.m_iNowTotalBet += FunkyMonkey_BetPanelRecord.Instance.m_vecUserBetRec[j][1];
					break;
				}
			}
		}
		
		for(int i=0;i < m_vecBetPanelBTPShow.Count;i++)
		{
			if(i == 0)
			{
				m_vecBetPanelBTPShow[i].m_iUserBet = FunkyMonkey_BetPanelRecord.Instance.m_iUserBet_Bank;
				m_vecBetPanelBTPShow[i].m_lUserBet.text =  m_vecBetPanelBTPShow[i].m_iUserBet.ToString();
				FunkyMonkey_BetPanelRecord.Instance.m_iNowTotalBet += FunkyMonkey_BetPanelRecord.Instance.m_iUserBet_Bank;
			}
			else if(i == 1)
			{
				m_vecBetPanelBTPShow[i].m_iUserBet = FunkyMonkey_BetPanelRecord.Instance.m_iUserBet_Tie;
				m_vecBetPanelBTPShow[i].m_lUserBet.text =  m_vecBetPanelBTPShow[i].m_iUserBet.ToString();
				FunkyMonkey_BetPanelRecord.Instance.m_iNowTotalBet += FunkyMonkey_BetPanelRecord.Instance.m_iUserBet_Tie;
			}
			else if(i == 2)
			{
				m_vecBetPanelBTPShow[i].m_iUserBet = FunkyMonkey_BetPanelRecord.Instance.m_iUserBet_Player;
				m_vecBetPanelBTPShow[i].m_lUserBet.text =  m_vecBetPanelBTPShow[i].m_iUserBet.ToString();
				FunkyMonkey_BetPanelRecord.Instance.m_iNowTotalBet += FunkyMonkey_BetPanelRecord.Instance.m_iUserBet_Player;
			}
			
			// Runs for every BTP index, including any beyond 2 whose bet was not restored.
			m_vecBetPanelBTPShow[i].chkBetShow();
		}
		
		// Pushes the rebuilt total to the button bar so its bet counter matches the panels.
		FunkyMonkey_BtnBarMgr.Instance.m_iBetNum = FunkyMonkey_BetPanelRecord.Instance.m_iNowTotalBet;
		FunkyMonkey_BtnBarMgr.Instance.m_lBetNumLabel.text = FunkyMonkey_BtnBarMgr.Instance.m_iBetNum.ToString();
		
	}
	
	
	
	/// <summary>
	/// 下注面板全開
	/// </summary>
	public void BetPanelAllEnable()
	{
		foreach(FunkyMonkey_BetPanelShow _show in m_vecBetPanelShow)
		{
			_show.BetPanelEnable();
			
		}
		
		foreach(FunkyMonkey_BetPanelBTPShow _show in m_vecBetPanelBTPShow)
		{
			_show.BetBTPPanelEnable();
		}
	}
	
	/// <summary>
	/// 下注面板全關
	/// </summary>
	public void BetPanelAllDisable()
	{
		foreach(FunkyMonkey_BetPanelShow _show in m_vecBetPanelShow)
		{
			_show.BetPanelDisable();
			
		}
		
		foreach(FunkyMonkey_BetPanelBTPShow _show in m_vecBetPanelBTPShow)
		{
			_show.BetBTPPanelDisable();
		}
	}
	
	/// <summary>
	/// 下注面板只關沒注碼的
	/// </summary>
	public void BetPanelNoBetDisable()
	{
		foreach(FunkyMonkey_BetPanelShow _show in m_vecBetPanelShow)
		{
			// Panels that hold a bet only lose button input and keep their current look; empty
			// panels get the full disabled treatment.
			if(_show.m_iUserBet > 0)
			{
				_show.m_uibBetBG.isEnabled = false;
			}
			else
			{
				_show.BetPanelDisable();
			}
		}
		
		foreach(FunkyMonkey_BetPanelBTPShow _show in m_vecBetPanelBTPShow)
		{
			if(_show.m_iUserBet > 0)
			{
				_show.m_uibBetBG.isEnabled = false;
			}
			else
			{
				_show.BetBTPPanelDisable();
			}
		}
	}
	
	/// <summary>
	/// 下注面板全BTN還原(主要是強制式關閉時)
	/// </summary>
	public void BetBtnSpriteAllInit()
	{
		foreach(FunkyMonkey_BetPanelShow _show in m_vecBetPanelShow)
		{
			_show.BetBtnSpriteInit();
		}
		
		foreach(FunkyMonkey_BetPanelBTPShow _show in m_vecBetPanelBTPShow)
		{
			_show.BetBTPBtnSpriteInit();
		}
	}
	

	
    #endregion
	
	#region Fun_BTN走馬燈光
	
	public void LightEffectInit()
	{
		// Lights the two rows in opposite order: at i = 0, T gets "Light06_Nor" and L gets
		// "Light01_Nor"; at i = 5, T gets "Light01_Nor" and L gets "Light06_Nor".
		for(int i=0;i < m_vecLightEft_L.Count;i++)
		{
			m_vecLightEft_T[i].spriteName = "Light0" + (6-i) + "_Nor";
			m_vecLightEft_L[i].spriteName = "Light0" + (i+1) + "_Nor";	
		}
	}
	
	#endregion
	
	#region Fun_獎勵動畫相關
	
	/// <summary>
	/// 檢查下注面板中贏分動畫
	/// </summary>
	public void ChkPanelShow()
	{
		// Frames and tweens of winning panels are gathered first and started together after both
		// loops.
		List<GameObject> _vecPanelFrame = new List<GameObject>();
		List<TweenScale> _vecPanelScale = new List<TweenScale>();
		
		for(int i=0;i < m_vecBetPanelShow.Count;i++)
		{
			int _i = m_vecBetPanelShow[i].m_iPanelState;
			
			// State 1 plays the win display at full frame scale. State 2 plays the no-chose win
			// display with a slightly shrunk frame. State 3 runs the chose-disable display, and
			// state 4 disables the panel. Any other state leaves the panel untouched.
			if(_i == 1)
			{
				m_vecBetPanelShow[i].BetPanelWinShow();
				m_vecBetPanelShow[i].m_goOutFrame.transform.localScale = new Vector3(1f,1f,1f);
				_vecPanelFrame.Add(m_vecBetPanelShow[i].m_goOutFrame);
				_vecPanelScale.Add(m_vecBetPanelShow[i].m_twsWinScale);
			}
			
			if(_i == 2)
			{
				m_vecBetPanelShow[i].BetPanelWinNoChoseShow();
				m_vecBetPanelShow[i].m_goOutFrame.transform.localScale = new Vector3(0.97f,0.95f,1f);
				_vecPanelFrame.Add(m_vecBetPanelShow[i].m_goOutFrame);
				_vecPanelScale.Add(m_vecBetPanelShow[i].m_twsWinScale);
			}
			
			if(_i == 3)
			{
				m_vecBetPanelShow[i].BetPanelChoseDisable();
			}
			
			if(_i == 4)
			{
				m_vecBetPanelShow[i].BetPanelDisable();
			}
			
		}
		
		for(int i=0;i < m_vecBetPanelBTPShow.Count;i++)
		{
			int _i = m_vecBetPanelBTPShow[i].m_iBTPPanelState;
			
			if(_i == 1)
			{
				m_vecBetPanelBTPShow[i].BetBTPPanelWinShow();
				m_vecBetPanelBTPShow[i].m_goOutFrame.transform.localScale = new Vector3(1f,1f,1f);
				_vecPanelFrame.Add(m_vecBetPanelBTPShow[i].m_goOutFrame);
				_vecPanelScale.Add(m_vecBetPanelBTPShow[i].m_twsWinScale);
			}
			
			if(_i == 2)
			{
				m_vecBetPanelBTPShow[i].BetBTPPanelWinNoChoseShow();
				m_vecBetPanelBTPShow[i].m_goOutFrame.transform.localScale = new Vector3(0.97f,0.95f,1f);
				_vecPanelFrame.Add(m_vecBetPanelBTPShow[i].m_goOutFrame);
				_vecPanelScale.Add(m_vecBetPanelBTPShow[i].m_twsWinScale);
			}
			
			if(_i == 3)
			{
				m_vecBetPanelBTPShow[i].BetBTPPanelChoseDisable();
			}
			
			if(_i == 4)
			{
				m_vecBetPanelBTPShow[i].BetBTPPanelDisable();
			}
			
		}
		
		for(int i=0;i < _vecPanelFrame.Count;i++)
		{
			_vecPanelFrame[i].SetActive(true);
		}
		
		for(int i=0;i < _vecPanelScale.Count;i++)
		{
			// Rewinding before enabling makes each win scale tween start from its beginning.
			_vecPanelScale[i].ResetToBeginning();
			_vecPanelScale[i].enabled = true;
		}
	}
	
	
	#endregion
	
	#region Fun_下注面板呼叫
	
	public void AddBetBtnListener()
	{
		// Requires at least 15 regular and 3 BTP panels, since the counts are fixed, not taken
		// from the lists; assignment replaces any onPress handler already set.
		for(int i=0;i < 15;i++)
		{
			UIEventListener.Get(m_vecBetPanelShow[i].gameObject).onPress = m_vecBetPanelShow[i].BetBtnPress;
		}
		
		for(int i=0;i < 3;i++)
		{
			UIEventListener.Get(m_vecBetPanelBTPShow[i].gameObject).onPress = m_vecBetPanelBTPShow[i].BTPBtnPress;
		}
	}
	
	public void RemoveBetBtnListener()
	{
		// Unhooks with -=, so it removes only the handler that AddBetBtnListener assigned.
		for(int i=0;i < 15;i++)
		{
			UIEventListener.Get(m_vecBetPanelShow[i].gameObject).onPress -= m_vecBetPanelShow[i].BetBtnPress;
		}
		
		for(int i=0;i < 3;i++)
		{
			UIEventListener.Get(m_vecBetPanelBTPShow[i].gameObject).onPress -= m_vecBetPanelBTPShow[i].BTPBtnPress;
		}
	}
	
	
	#endregion
	
	
}
