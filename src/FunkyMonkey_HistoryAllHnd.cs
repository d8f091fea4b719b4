/*
 * Fills a column of history rows, each with a "left-top" result label, an odds label, a
 * banker/player/tie label, an optional free-monkey label and an optional bonus-odds badge. The
 * data comes either from FunkyMonkeyGameData or from the static FunkyMonkey_fakeServer fields.
 * SetHistoryData redraws the rows straight from m_vecGameHistory. ChangeHistoryData is the
 * per-round entry point: it moves the grid to m_iHistoryShow26, refills the rows through one of
 * four helpers chosen by the local flag and atShowWin, then tweens the grid to m_iHistoryShow15
 * over one second. The two show-win helpers push rows down one slot, write the round just played
 * into row 0, and raise m_bChangeAtShowWin on FunkyMonkey_BetMainGameCtrl.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Rows are reached only by index into m_vecHistoryShow, so the inspector list must hold at least
/// as many rows as any data set it is given, and at least six for the show-win shift; in that shift
/// row 0 receives the newest round and older rows move to higher indices.
/// </summary>
public class FunkyMonkey_HistoryAllHnd : MonoBehaviour
{
	//=======================================
	// Params
	//=======================================
	[SerializeField]public List<FunkyMonkey_HistoryShow> m_vecHistoryShow;
	/// <summary>
	/// ChangeHistoryData rewrites this tween's from and to on every call, and also sets its
	/// transform directly so the refilled rows start at the tween's from point.
	/// </summary>
	[SerializeField]public TweenPosition m_tposHistoryGrid;
	/// <summary>
	/// SetHistoryData and ChangeData look up each record's m_iPrizeID in this panel's
	/// m_vecBetPanelShow; the show-win helpers reach the bet panel through
	/// FunkyMonkey_BetMainGameCtrl.Instance instead.
	/// </summary>
	[SerializeField]public FunkyMonkey_BetPanelAllHnd m_BetPanelAllHnd;

	public bool m_bCanChange;

	/// <summary>
	/// Resting Y of the grid: HistoryPanelInitY snaps to it and ChangeHistoryData tweens to it.
	/// </summary>
	public int m_iHistoryShow15 = -256;
	/// <summary>
	/// Y the grid is placed at before the tween; with the defaults the grid slides 75 units, from
	/// -181 to -256.
	/// </summary>
	public int m_iHistoryShow26 = -181;
	/// <summary>
	/// X is held fixed by every positioning call in this class.
	/// </summary>
	public int m_iHistoryShowX = -391;
	
	//Font Color	
	private Color m_clrTIE = new Color (1.0f, 0.0f, 0.0f);
	/// <summary>
	/// Each colour is applied to m_uilBTP_Result together with the matching word, font size,
	/// position and scale in the switches on the result code.
	/// </summary>
	private Color m_clrBANK = new Color (1.0f, 216.0f/255.0f, 0.0f);
	private Color m_clrPLAYER = new Color (0.0f, 1.0f, 1.0f);
	
	//History Result
	private string _hisBank ="BANK";
	private string _hisPlayer = "PLAYER";
	private string _hisTIE = "TIE";
	
	//Bonuse Text
	private string _BonusOdds_5 = "x5"; 
	/// <summary>
	/// Badge texts exist only for multipliers 5, 4 and 3; other positive values match no case in
	/// the switches below.
	/// </summary>
	private string _BonusOdds_4 = "x4";
	private string _BonusOdds_3 = "x3"; 

	//=======================================
	// Unity Function
	//=======================================
	// Use this for initialization
	void Awake()
	{
		// Awake only logs here and carries on, so the first row access in any fill method would
		// then throw ArgumentOutOfRangeException.
		if(m_vecHistoryShow.Count == 0)
		{
			Debug.LogWarning("m_vecHistoryShow.Count = 0");
		}
	}

	void OnDestroy()
	{
		// After destruction these fields are null, so any later call on this component throws
		// NullReferenceException at its first row or grid access.
		m_vecHistoryShow = null;
		m_tposHistoryGrid = null;
		m_BetPanelAllHnd = null;
	}

	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	//=======================================
	// Nromal Function
	//=======================================
	public void HistoryPanelInitY()
	{
		// Snaps the grid to the tween's end Y with no animation and keeps the current z, so the
		// panel rests where a finished slide would leave it.
		m_tposHistoryGrid.gameObject.transform.localPosition = new Vector3(m_iHistoryShowX, m_iHistoryShow15, 
		                                                                    m_tposHistoryGrid.gameObject.transform.localPosition.z);
	}

	public void SetHistoryData()
	{
		
		// Index i selects both the record and the row, so m_vecGameHistory[0] lands in row 0. A
		// history longer than m_vecHistoryShow throws, and rows past the history's length keep
		// whatever they showed before.
		for(int i=0; i<FunkyMonkeyGameData.Instance.m_vecGameHistory.Count; i++)
		{
			//五台一
			m_vecHistoryShow[i].m_lBetResult.text = string.Format("{0}-{1}",m_BetPanelAllHnd
			                                                                .m_vecBetPanelShow[FunkyMonkeyGameData.Instance.m_vecGameHistory[i].m_iPrizeID].m_iLightLeft,
			                                                                m_BetPanelAllHnd
			                                                                .m_vecBetPanelShow[FunkyMonkeyGameData.Instance.m_vecGameHistory[i].m_iPrizeID].m_iLightTop);
			
			// The label set above prints the m_iLightLeft and m_iLightTop of the bet panel entry
			// at m_iPrizeID; if that entry holds 2 and 5 it reads "2-5". A prize ID outside
			// m_vecBetPanelShow throws.
			m_vecHistoryShow[i].m_lBetResult.gameObject.SetActive(true);
			
			//下注賠率
			m_vecHistoryShow[i].m_lBetResultOdds.text = string.Empty + FunkyMonkeyGameData.Instance.m_vecGameHistory[i].m_iPrizeOdds;
			m_vecHistoryShow[i].m_lBetResultOdds.gameObject.SetActive(true);
			
			//Bank?Player?Tie?
			switch(FunkyMonkeyGameData.Instance.m_vecGameHistory[i].m_iBaccaratResult)
			{
			// Codes 15, 17 and 16 select banker, player and tie. One label object shows all three
			// words, so each case must set every style property (size, x offset, scale, colour);
			// otherwise the previous word's styling would carry over. Only the player word is
			// squeezed to 0.9 width.
			case 15://FKM_CacurateResult.FKM_CR_BANKER:
				m_vecHistoryShow[i].m_uilBTP_Result.text = _hisBank;
				m_vecHistoryShow[i].m_uilBTP_Result.fontSize = 18;
				m_vecHistoryShow[i].m_uilBTP_Result.gameObject.transform.localPosition = new Vector3(57, 20, 0);
				m_vecHistoryShow[i].m_uilBTP_Result.gameObject.transform.localScale = new Vector3(1, 1, 1);
				m_vecHistoryShow[i].m_uilBTP_Result.color = m_clrBANK;
				break;
			case 17://FKM_CacurateResult.FKM_CR_PLAYER:
				m_vecHistoryShow[i].m_uilBTP_Result.text = _hisPlayer;
				m_vecHistoryShow[i].m_uilBTP_Result.fontSize = 18;
				m_vecHistoryShow[i].m_uilBTP_Result.gameObject.transform.localPosition = new Vector3(56, 20, 0);
				m_vecHistoryShow[i].m_uilBTP_Result.gameObject.transform.localScale = new Vector3(0.9f, 1, 1);
				m_vecHistoryShow[i].m_uilBTP_Result.color = m_clrPLAYER;
				break;
			case 16://FKM_CacurateResult.FKM_CR_TIE:
				m_vecHistoryShow[i].m_uilBTP_Result.text = _hisTIE;
				m_vecHistoryShow[i].m_uilBTP_Result.fontSize = 19;
				m_vecHistoryShow[i].m_uilBTP_Result.gameObject.transform.localPosition = new Vector3(55, 20, 0);
				m_vecHistoryShow[i].m_uilBTP_Result.gameObject.transform.localScale = new Vector3(1, 1, 1);
				m_vecHistoryShow[i].m_uilBTP_Result.color = m_clrTIE;
				break;
			// Any other code leaves the label's earlier text and style as they were, and the label
			// is still activated just below.
			default:
				break;
			}
			m_vecHistoryShow[i].m_uilBTP_Result.gameObject.SetActive(true);

			//FM_Label
			if(FunkyMonkeyGameData.Instance.m_vecGameHistory[i].m_vecFreeMonkey.Count > 0)
			{
				int _fmNum0 = FunkyMonkeyGameData.Instance.m_vecGameHistory[i].m_vecFreeMonkey[0];
				
				if(FunkyMonkeyGameData.Instance.m_vecGameHistory[i].m_vecFreeMonkey.Count > 1)
				{
					int _fmNum1 = FunkyMonkeyGameData.Instance.m_vecGameHistory[i].m_vecFreeMonkey[1];
					// The numbers are joined as text, not added: string.Empty + 3 + 7 gives "37".
					// Entries after the second are not shown.
					m_vecHistoryShow[i].m_lFM_Label.text = string.Empty + _fmNum0 + _fmNum1;
				}
				else
				{
					m_vecHistoryShow[i].m_lFM_Label.text = string.Empty + _fmNum0;
				}
				m_vecHistoryShow[i].m_goFreeMonkey.SetActive(true);
			}
			else
			{
				//沒有免費 就關起顯示
				m_vecHistoryShow[i].m_goFreeMonkey.SetActive(false);
			}
			

			//Bous
			if(FunkyMonkeyGameData.Instance.m_vecGameHistory[i].m_iBonusOdds > 0)
			{
				// Only 5, 4 and 3 have a case; any other positive value leaves both the badge text
				// and its visibility as they were.
				switch(FunkyMonkeyGameData.Instance.m_vecGameHistory[i].m_iBonusOdds)
				{
				case 5:
					m_vecHistoryShow[i].m_uilBonusOddsNum.text = _BonusOdds_5;
					m_vecHistoryShow[i].m_goBonusOdds.SetActive(true);
					break;
				case 4:
					m_vecHistoryShow[i].m_uilBonusOddsNum.text = _BonusOdds_4;
					m_vecHistoryShow[i].m_goBonusOdds.SetActive(true);
					break;
				case 3:
					m_vecHistoryShow[i].m_uilBonusOddsNum.text = _BonusOdds_3;
					m_vecHistoryShow[i].m_goBonusOdds.SetActive(true);
					break;
				default:
					break;
				}
			}
			else
			{
				//沒有獎勵 關起顯示
				m_vecHistoryShow[i].m_goBonusOdds.SetActive(false);
			}
		}
	}
	//====================================
	//ChangeHistoryData: 顯示倒數第二局歷史記錄
	//====================================
	public void ChangeHistoryData(bool canChange, bool atShowWin)
	{
		// The gate is this argument, not the m_bCanChange field.
		if(!canChange)
		{
			return;
		}
		
		// The grid is moved to the start Y before the rows are refilled, so the new content first
		// appears offset and then slides into place with the tween.
		m_tposHistoryGrid.gameObject.transform.localPosition = new Vector3(m_iHistoryShowX, m_iHistoryShow26, 
		                                                                   m_tposHistoryGrid.gameObject.transform.localPosition.z);
		// Local mode reads the static FunkyMonkey_fakeServer fields, otherwise
		// FunkyMonkeyGameData; atShowWin picks the shift-and-insert helpers over the plain redraw.
		if (FunkyMonkey_BetPanelRecord.Instance.m_bIsLocal)
		{
			if(atShowWin)
				LocalChangeDataAtShowWin();
			else
				LocalChangeData();
		}
		else
		{
			if(atShowWin)
				ChangeDataAtShowWin();
			else
				ChangeData();
		}


		
		// From and to are rebuilt from the current fields on each call, so edits to
		// m_iHistoryShow26 or m_iHistoryShow15 take effect on the next round; z comes from the
		// transform set just above.
		m_tposHistoryGrid.from = new Vector3(m_iHistoryShowX, m_iHistoryShow26, 
		                                     m_tposHistoryGrid.gameObject.transform.localPosition.z);
		m_tposHistoryGrid.to = new Vector3(m_iHistoryShowX, m_iHistoryShow15, 
		                                   m_tposHistoryGrid.gameObject.transform.localPosition.z);
		m_tposHistoryGrid.duration = 1.0f;
		// Rewinding before enabling makes each call play the full one-second slide from the from
		// point, even when the previous slide already finished.
		m_tposHistoryGrid.ResetToBeginning();
		m_tposHistoryGrid.enabled =true;
	}

	/// <summary>
	/// Plain redraw from FunkyMonkeyGameData.m_vecHistoryData, bounded by m_iHistoryCount rather
	/// than the list's own Count, so a count larger than that list also throws.
	/// </summary>
	void ChangeData()
	{	
		// Walks m_iHistoryCount entries of m_vecHistoryData; the rows must be at least that many.
		for(int i=0; i<FunkyMonkeyGameData.Instance.m_iHistoryCount; i++)
		{
			
			//五台一
			m_vecHistoryShow[i].m_lBetResult.text = string.Format("{0}-{1}",m_BetPanelAllHnd
			                                                     .m_vecBetPanelShow[FunkyMonkeyGameData.Instance.m_vecHistoryData[i].m_iPrizeID].m_iLightLeft,
			                                                     m_BetPanelAllHnd
			                                                     .m_vecBetPanelShow[FunkyMonkeyGameData.Instance.m_vecHistoryData[i].m_iPrizeID].m_iLightTop);
			// The left-top pair again comes from the bet panel entry at the record's m_iPrizeID,
			// exactly as in SetHistoryData.
			m_vecHistoryShow[i].m_lBetResult.gameObject.SetActive(true);
			
			//下注賠率
			m_vecHistoryShow[i].m_lBetResultOdds.text = string.Empty + 
				FunkyMonkeyGameData.Instance.m_vecHistoryData[i].m_iPrizeOdds;
			m_vecHistoryShow[i].m_lBetResultOdds.gameObject.SetActive(true);
			
			//Bank?Player?Tie?
			switch(FunkyMonkeyGameData.Instance.m_vecHistoryData[i].m_iBaccaratResult)
			{
			// These style values repeat those in every other result switch in this class; change
			// them together, or rows drawn by different paths will look different.
			case 15://FKM_CacurateResult.FKM_CR_BANKER:
				m_vecHistoryShow[i].m_uilBTP_Result.text = _hisBank;
				m_vecHistoryShow[i].m_uilBTP_Result.fontSize = 18;
				m_vecHistoryShow[i].m_uilBTP_Result.gameObject.transform.localPosition = new Vector3(57, 20, 0);
				m_vecHistoryShow[i].m_uilBTP_Result.gameObject.transform.localScale = new Vector3(1, 1, 1);
				m_vecHistoryShow[i].m_uilBTP_Result.color = m_clrBANK;
				break;
			case 17://FKM_CacurateResult.FKM_CR_PLAYER:
				m_vecHistoryShow[i].m_uilBTP_Result.text = _hisPlayer;
				m_vecHistoryShow[i].m_uilBTP_Result.fontSize = 18;
				m_vecHistoryShow[i].m_uilBTP_Result.gameObject.transform.localPosition = new Vector3(56, 20, 0);
				m_vecHistoryShow[i].m_uilBTP_Result.gameObject.transform.localScale = new Vector3(0.9f, 1, 1);
				m_vecHistoryShow[i].m_uilBTP_Result.color = m_clrPLAYER;
				break;
			case 16://FKM_CacurateResult.FKM_CR_TIE:
				m_vecHistoryShow[i].m_uilBTP_Result.text = _hisTIE;
				m_vecHistoryShow[i].m_uilBTP_Result.fontSize = 19;
				m_vecHistoryShow[i].m_uilBTP_Result.gameObject.transform.localPosition = new Vector3(55, 20, 0);
				m_vecHistoryShow[i].m_uilBTP_Result.gameObject.transform.localScale = new Vector3(1, 1, 1);
				m_vecHistoryShow[i].m_uilBTP_Result.color = m_clrTIE;
				break;
			default:
				break;
			}

			// Activated even when the code matched no case.
			m_vecHistoryShow[i].m_uilBTP_Result.gameObject.SetActive(true);
			

			
			//FM_Label
			if(FunkyMonkeyGameData.Instance.m_vecHistoryData[i].m_vecFreeMonkey.Count > 0)
			{
				int _fmNum0 = FunkyMonkeyGameData.Instance.m_vecHistoryData[i].m_vecFreeMonkey[0];
				
				if(FunkyMonkeyGameData.Instance.m_vecHistoryData[i].m_vecFreeMonkey.Count > 1)
				{
					int _fmNum1 = FunkyMonkeyGameData.Instance.m_vecHistoryData[i].m_vecFreeMonkey[1];
					// Joined as text, so 1 then 4 gives "14".
					m_vecHistoryShow[i].m_lFM_Label.text = string.Empty + _fmNum0 + _fmNum1;
				}
				else
				{
					m_vecHistoryShow[i].m_lFM_Label.text = string.Empty + _fmNum0;
				}
				m_vecHistoryShow[i].m_goFreeMonkey.SetActive(true);
			}
			else
			{
				//沒有免費 就關起顯示
				m_vecHistoryShow[i].m_goFreeMonkey.SetActive(false);
			}
			

			
			//Bous
			if(FunkyMonkeyGameData.Instance.m_vecHistoryData[i].m_iBonusOdds > 0)
			{
				// Unlisted positive values leave the badge text and visibility unchanged.
				switch(FunkyMonkeyGameData.Instance.m_vecHistoryData[i].m_iBonusOdds)
				{
				case 5:
					m_vecHistoryShow[i].m_uilBonusOddsNum.text = _BonusOdds_5;
					m_vecHistoryShow[i].m_goBonusOdds.SetActive(true);
					break;
				case 4:
					m_vecHistoryShow[i].m_uilBonusOddsNum.text = _BonusOdds_4;
					m_vecHistoryShow[i].m_goBonusOdds.SetActive(true);
					break;
				case 3:
					m_vecHistoryShow[i].m_uilBonusOddsNum.text = _BonusOdds_3;
					m_vecHistoryShow[i].m_goBonusOdds.SetActive(true);
					break;
				default:
					break;
				}
			}
			else
			{
				//沒有獎勵 關起顯示
				m_vecHistoryShow[i].m_goBonusOdds.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Shift-and-insert update for the networked path: an optional redraw from stored history, then
	/// rows 0–4 copied into rows 1–5, then row 0 rebuilt from the round held in
	/// FunkyMonkeyGameData.
	/// </summary>
	void ChangeDataAtShowWin() 
	{	
		// With a nonzero count the rows are first redrawn from m_vecHistoryData, so the shift
		// starts from stored history; with zero it shifts whatever the rows already show.
		if(FunkyMonkeyGameData.Instance.m_iHistoryCount != 0)
			ChangeData();
		//0把1的歷史顯示訊息 把2的訊息移給1 最後更新0為資料中的第一首
		for(int i=5; i>=1; i--)
		{
			//結果
			if(m_vecHistoryShow[i-1].m_lBetResult.gameObject.activeInHierarchy)
			{
				// The loop runs from 5 down to 1, so each source row is read before it is
				// overwritten; counting upward would copy row 0 into every row. For result, odds
				// and banker/player/tie, an inactive source leaves the target untouched instead of
				// hiding it, while the free-monkey and bonus parts are switched off to match.
				// activeInHierarchy is also false when an ancestor is inactive, so with a hidden
				// panel these three parts are not copied.
				m_vecHistoryShow[i].m_lBetResult.text = m_vecHistoryShow[i-1].m_lBetResult.text;
				m_vecHistoryShow[i].m_lBetResult.gameObject.SetActive(true);
			}
			//下注賠率
			if(m_vecHistoryShow[i-1].m_lBetResultOdds.gameObject.activeInHierarchy)
			{
				m_vecHistoryShow[i].m_lBetResultOdds.text = m_vecHistoryShow[i-1].m_lBetResultOdds.text;
				m_vecHistoryShow[i].m_lBetResultOdds.gameObject.SetActive(true);
			}
			//Bank?Player?Tie?
			if(m_vecHistoryShow[i-1].m_uilBTP_Result.gameObject.activeInHierarchy)
			{
				// The style is copied with the text because the source row was styled by its own
				// result code.
				m_vecHistoryShow[i].m_uilBTP_Result.text = m_vecHistoryShow[i-1].m_uilBTP_Result.text;
				m_vecHistoryShow[i].m_uilBTP_Result.fontSize = m_vecHistoryShow[i-1].m_uilBTP_Result.fontSize;
				m_vecHistoryShow[i].m_uilBTP_Result.gameObject.transform.localPosition = m_vecHistoryShow[i-1].m_uilBTP_Result.gameObject.transform.localPosition;
				m_vecHistoryShow[i].m_uilBTP_Result.gameObject.transform.localScale = m_vecHistoryShow[i-1].m_uilBTP_Result.gameObject.transform.localScale;
				m_vecHistoryShow[i].m_uilBTP_Result.color = m_vecHistoryShow[i-1].m_uilBTP_Result.color;
				m_vecHistoryShow[i].m_uilBTP_Result.gameObject.SetActive(true);
			}

			//FM_Label
			if(m_vecHistoryShow[i-1].m_goFreeMonkey.activeInHierarchy)
			{
				// The free-monkey group's visibility is copied both ways, so a row with no free
				// monkeys hides the label in the row below.
				m_vecHistoryShow[i].m_lFM_Label.text = m_vecHistoryShow[i-1].m_lFM_Label.text;
				m_vecHistoryShow[i].m_goFreeMonkey.SetActive(true);
			}
			else
			{
				//沒有免費 就關起顯示
				m_vecHistoryShow[i].m_goFreeMonkey.SetActive(false);
			}
			
			//Bous
			if(m_vecHistoryShow[i-1].m_goBonusOdds.activeInHierarchy)
			{
				m_vecHistoryShow[i].m_uilBonusOddsNum.text = m_vecHistoryShow[i-1].m_uilBonusOddsNum.text;
				m_vecHistoryShow[i].m_goBonusOdds.SetActive(true);
			}
			else
			{
				//沒有獎勵 關起顯示
				m_vecHistoryShow[i].m_goBonusOdds.SetActive(false);
			}
		}//for(int i=5; i>=1; i--)
		
		
		//0把1 的訊息移給1 最後顯示0 Object的訊息為第一筆
		FunkyMonkeyGameData _gameDT = FunkyMonkeyGameData.Instance;
		
		//先小後大
		int _min = _gameDT.m_vecMonkeyRank[0];
		int _max = _gameDT.m_vecMonkeyRank[1];
		// _temp holds the larger of the two ranks.
		int _temp = (_min > _max)? _min: _max;

		// If the first rank is the larger or equal, the two swap. For ranks 5 and 2, _temp is 5
		// and equals _min, so they become 2 and 5 and the label reads "2-5". For 2 and 5, _temp is
		// 5, differs from 2, and nothing moves; equal ranks swap to the same values.
		if(_temp == _min)
		{
			_min = _max;
			_max = _temp;
		}
		
		
		//五台一
		m_vecHistoryShow[0].m_lBetResult.text = string.Format("{0}-{1}",_min,_max);
		m_vecHistoryShow[0].m_lBetResult.gameObject.SetActive(true);
		
		//下注賠率
		int _betOdds = 0;
		
		// The odds are looked up, not stored: the first bet panel entry whose m_iLightLeft equals
		// the smaller rank and m_iLightTop the larger supplies m_iOdds, and with no match row 0
		// shows "0". Because the smaller rank is tested against left, an entry stored as left 5
		// and top 2 would never match.
		for(int i=0; i<FunkyMonkey_BetMainGameCtrl.Instance.m_BetPanelAllHnd.m_vecBetPanelShow.Count; i++)
		{
			if( ( _min == FunkyMonkey_BetMainGameCtrl.Instance.m_BetPanelAllHnd.m_vecBetPanelShow[i].m_iLightLeft  ) && 
			   (  _max == FunkyMonkey_BetMainGameCtrl.Instance.m_BetPanelAllHnd.m_vecBetPanelShow[i].m_iLightTop   ) )
			{
				_betOdds = FunkyMonkey_BetMainGameCtrl.Instance.m_BetPanelAllHnd.m_vecBetPanelShow[i].m_iOdds;
				break;
			}
		}//for(int i=0; i<FunkyMonkey_BetMainGameCtrl.Instance.m_BetPanelAllHnd.m_vecBetPanelShow.Count; i++)
		
		m_vecHistoryShow[0].m_lBetResultOdds.text = string.Empty + _betOdds;
		m_vecHistoryShow[0].m_lBetResultOdds.gameObject.SetActive(true);
		
		//Bank?Player?Tie?
		switch(_gameDT.m_iBaccaratResult)
		{
		// Same codes and styles as the redraw switches, read from the live m_iBaccaratResult.
		case 15://FKM_CacurateResult.FKM_CR_BANKER:
			m_vecHistoryShow[0].m_uilBTP_Result.text = _hisBank;
			m_vecHistoryShow[0].m_uilBTP_Result.fontSize = 18;
			m_vecHistoryShow[0].m_uilBTP_Result.gameObject.transform.localPosition = new Vector3(57, 20, 0);
			m_vecHistoryShow[0].m_uilBTP_Result.gameObject.transform.localScale = new Vector3(1, 1, 1);
			m_vecHistoryShow[0].m_uilBTP_Result.color = m_clrBANK;
			break;
		case 17://FKM_CacurateResult.FKM_CR_PLAYER:
			m_vecHistoryShow[0].m_uilBTP_Result.text = _hisPlayer;
			m_vecHistoryShow[0].m_uilBTP_Result.fontSize = 18;
			m_vecHistoryShow[0].m_uilBTP_Result.gameObject.transform.localPosition = new Vector3(56, 20, 0);
			m_vecHistoryShow[0].m_uilBTP_Result.gameObject.transform.localScale = new Vector3(0.9f, 1, 1);
			m_vecHistoryShow[0].m_uilBTP_Result.color = m_clrPLAYER;
			break;
		case 16://FKM_CacurateResult.FKM_CR_TIE:
			m_vecHistoryShow[0].m_uilBTP_Result.text = _hisTIE;
			m_vecHistoryShow[0].m_uilBTP_Result.fontSize = 19;
			m_vecHistoryShow[0].m_uilBTP_Result.gameObject.transform.localPosition = new Vector3(55, 20, 0);
			m_vecHistoryShow[0].m_uilBTP_Result.gameObject.transform.localScale = new Vector3(1, 1, 1);
			m_vecHistoryShow[0].m_uilBTP_Result.color = m_clrTIE;
			break;
		default:
			break;
		}
		
		//FM_Label
		if(_gameDT.m_vecFreeMonkey.Count > 0)
		{			
			m_vecHistoryShow[0].m_lFM_Label.text = string.Empty + _gameDT.m_vecFreeMonkey[0];
			
			if(_gameDT.m_vecFreeMonkey.Count > 1)
			{
				// The single number written above is replaced when a second exists, giving joined
				// digits such as "37".
				m_vecHistoryShow[0].m_lFM_Label.text = string.Empty + _gameDT.m_vecFreeMonkey[0] + _gameDT.m_vecFreeMonkey[1];
			}
			m_vecHistoryShow[0].m_goFreeMonkey.SetActive(true);
		}
		else
		{
			//沒有免費 就關起顯示
			m_vecHistoryShow[0].m_goFreeMonkey.SetActive(false);
		}
		
		//Bous
		if(_gameDT.m_iBonusOdds > 0)
		{
			// Unlike the redraw loops, the badge is shown for any positive value, even one with no
			// case, and then keeps its earlier text.
			switch(_gameDT.m_iBonusOdds)
			{
			case 5:
				m_vecHistoryShow[0].m_uilBonusOddsNum.text = _BonusOdds_5;
				break;
			case 4:
				m_vecHistoryShow[0].m_uilBonusOddsNum.text = _BonusOdds_4;
				break;
			case 3:
				m_vecHistoryShow[0].m_uilBonusOddsNum.text = _BonusOdds_3;
				break;
			default:
				break;
			}
			m_vecHistoryShow[0].m_goBonusOdds.SetActive(true);
		}
		else
		{
			//沒有獎勵 關起顯示
			m_vecHistoryShow[0].m_goBonusOdds.SetActive(false);
		}
		
		// Raised only after row 0 holds the current round, so the flag is set once the shift and
		// insert are both done.
		FunkyMonkey_BetMainGameCtrl.Instance.m_bChangeAtShowWin = true;

	}



	/// <summary>
	/// Local counterpart of ChangeData. Each row's pair is stored directly as m_iHiswin1 and
	/// m_iHiswin2 instead of being looked up through a prize ID, and the fake list's Count bounds
	/// the loop.
	/// </summary>
	void LocalChangeData()
	{	
		for(int i=0; i< FunkyMonkey_fakeServer.m_fakeHistoryPanel.Count; i++)
		{
			
			//五台一
			m_vecHistoryShow[i].m_lBetResult.text = string.Format("{0}-{1}",FunkyMonkey_fakeServer.m_fakeHistoryPanel[i].m_iHiswin1,
			                                                      FunkyMonkey_fakeServer.m_fakeHistoryPanel[i].m_iHiswin2);
			m_vecHistoryShow[i].m_lBetResult.gameObject.SetActive(true);
			
			//下注賠率
			m_vecHistoryShow[i].m_lBetResultOdds.text = string.Empty + 
				FunkyMonkey_fakeServer.m_fakeHistoryPanel[i].m_iHisOdds;
			m_vecHistoryShow[i].m_lBetResultOdds.gameObject.SetActive(true);
			
			
			//Bank?Player?Tie?
			switch(FunkyMonkey_fakeServer.m_fakeHistoryPanel[i].m_iHisBTP)
			{
			// Same codes and styles as ChangeData, taken from m_iHisBTP.
			case 15:	//FKM_CacurateResult.FKM_CR_BANKER:
				m_vecHistoryShow[i].m_uilBTP_Result.text = _hisBank;
				m_vecHistoryShow[i].m_uilBTP_Result.fontSize = 18;
				m_vecHistoryShow[i].m_uilBTP_Result.gameObject.transform.localPosition = new Vector3(57, 20, 0);
				m_vecHistoryShow[i].m_uilBTP_Result.gameObject.transform.localScale = new Vector3(1, 1, 1);
				m_vecHistoryShow[i].m_uilBTP_Result.color = m_clrBANK;
				break;
			case 17:	//FKM_CacurateResult.FKM_CR_PLAYER:
				m_vecHistoryShow[i].m_uilBTP_Result.text = _hisPlayer;
				m_vecHistoryShow[i].m_uilBTP_Result.fontSize = 18;
				m_vecHistoryShow[i].m_uilBTP_Result.gameObject.transform.localPosition = new Vector3(56, 20, 0);
				m_vecHistoryShow[i].m_uilBTP_Result.gameObject.transform.localScale = new Vector3(0.9f, 1, 1);
				m_vecHistoryShow[i].m_uilBTP_Result.color = m_clrPLAYER;
				break;
			case 16:	//FKM_CacurateResult.FKM_CR_TIE:
				m_vecHistoryShow[i].m_uilBTP_Result.text = _hisTIE;
				m_vecHistoryShow[i].m_uilBTP_Result.fontSize = 19;
				m_vecHistoryShow[i].m_uilBTP_Result.gameObject.transform.localPosition = new Vector3(55, 20, 0);
				m_vecHistoryShow[i].m_uilBTP_Result.gameObject.transform.localScale = new Vector3(1, 1, 1);
				m_vecHistoryShow[i].m_uilBTP_Result.color = m_clrTIE;
				break;
			default:
				break;
			}
			
			m_vecHistoryShow[i].m_uilBTP_Result.gameObject.SetActive(true);
			
			
			//FM_Label
			if(FunkyMonkey_fakeServer.m_fakeHistoryPanel[i].m_iFreeMonkey1 > 0)
			{
				// Free-monkey values here are plain ints where 0 means none, so presence is tested
				// with > 0 rather than a list count.
				int _fmNum0 = FunkyMonkey_fakeServer.m_fakeHistoryPanel[i].m_iFreeMonkey1;
				
				// The second value is checked only when the first is positive, so 0 and 6 hides
				// the label entirely.
				if(FunkyMonkey_fakeServer.m_fakeHistoryPanel[i].m_iFreeMonkey2 > 0)
				{
					int _fmNum1 = FunkyMonkey_fakeServer.m_fakeHistoryPanel[i].m_iFreeMonkey2;
					// Joined as text, as in the other paths.
					m_vecHistoryShow[i].m_lFM_Label.text = string.Empty + _fmNum0 + _fmNum1;
				}
				else
				{
					m_vecHistoryShow[i].m_lFM_Label.text = string.Empty + _fmNum0;
				}
				
				m_vecHistoryShow[i].m_goFreeMonkey.SetActive(true);
			}
			else
			{
				//沒有免費 就關起顯示
				m_vecHistoryShow[i].m_goFreeMonkey.SetActive(false);
			}
			
			
			//Bous
			if(FunkyMonkey_fakeServer.m_fakeHistoryPanel[i].m_iHisBonus > 0)
			{
				// Only 5, 4 and 3 change the badge; other positive values leave it as it was.
				switch(FunkyMonkey_fakeServer.m_fakeHistoryPanel[i].m_iHisBonus)
				{
				case 5:
					m_vecHistoryShow[i].m_uilBonusOddsNum.text = _BonusOdds_5;
					m_vecHistoryShow[i].m_goBonusOdds.SetActive(true);
					break;
				case 4:
					m_vecHistoryShow[i].m_uilBonusOddsNum.text = _BonusOdds_4;
					m_vecHistoryShow[i].m_goBonusOdds.SetActive(true);
					break;
				case 3:
					m_vecHistoryShow[i].m_uilBonusOddsNum.text = _BonusOdds_3;
					m_vecHistoryShow[i].m_goBonusOdds.SetActive(true);
					break;
				default:
					break;
				}
			}
			else
			{
				//沒有獎勵 關起顯示
				m_vecHistoryShow[i].m_goBonusOdds.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Same shift as ChangeDataAtShowWin but with no redraw first, so it always starts from what
	/// the rows currently show. The new row 0 comes from the fake server's win fields.
	/// </summary>
	void LocalChangeDataAtShowWin() 
	{	
		//0把1的歷史顯示訊息 把2的訊息移給1 最後更新0為資料中的第一首
		for(int i=5; i>=1; i--)
		{
			//結果
			if(m_vecHistoryShow[i-1].m_lBetResult.gameObject.activeInHierarchy)
			{
				// Same downward order, six-row minimum and keep-if-inactive rule as the networked
				// shift.
				m_vecHistoryShow[i].m_lBetResult.text = m_vecHistoryShow[i-1].m_lBetResult.text;
				m_vecHistoryShow[i].m_lBetResult.gameObject.SetActive(true);
			}
			//下注賠率
			if(m_vecHistoryShow[i-1].m_lBetResultOdds.gameObject.activeInHierarchy)
			{
				m_vecHistoryShow[i].m_lBetResultOdds.text = m_vecHistoryShow[i-1].m_lBetResultOdds.text;
				m_vecHistoryShow[i].m_lBetResultOdds.gameObject.SetActive(true);
			}
			//Bank?Player?Tie?
			if(m_vecHistoryShow[i-1].m_uilBTP_Result.gameObject.activeInHierarchy)
			{
				m_vecHistoryShow[i].m_uilBTP_Result.text = m_vecHistoryShow[i-1].m_uilBTP_Result.text;
				m_vecHistoryShow[i].m_uilBTP_Result.fontSize = m_vecHistoryShow[i-1].m_uilBTP_Result.fontSize;
				m_vecHistoryShow[i].m_uilBTP_Result.gameObject.transform.localPosition = m_vecHistoryShow[i-1].m_uilBTP_Result.gameObject.transform.localPosition;
				m_vecHistoryShow[i].m_uilBTP_Result.gameObject.transform.localScale = m_vecHistoryShow[i-1].m_uilBTP_Result.gameObject.transform.localScale;
				m_vecHistoryShow[i].m_uilBTP_Result.color = m_vecHistoryShow[i-1].m_uilBTP_Result.color;
				m_vecHistoryShow[i].m_uilBTP_Result.gameObject.SetActive(true);
			}
			//FM_Label
			if(m_vecHistoryShow[i-1].m_goFreeMonkey.activeInHierarchy)
			{
				m_vecHistoryShow[i].m_lFM_Label.text = m_vecHistoryShow[i-1].m_lFM_Label.text;
				m_vecHistoryShow[i].m_goFreeMonkey.SetActive(true);
			}
			else
			{
				//沒有免費 就關起顯示
				m_vecHistoryShow[i].m_goFreeMonkey.SetActive(false);
			}
			
			//Bous
			if(m_vecHistoryShow[i-1].m_goBonusOdds.activeInHierarchy)
			{
				m_vecHistoryShow[i].m_uilBonusOddsNum.text = m_vecHistoryShow[i-1].m_uilBonusOddsNum.text;
				m_vecHistoryShow[i].m_goBonusOdds.SetActive(true);
			}
			else
			{
				//沒有獎勵 關起顯示
				m_vecHistoryShow[i].m_goBonusOdds.SetActive(false);
			}
		}//for(int i=5; i>=1; i--)
		
		
		//0把1 的訊息移給1 最後顯示0 Object的訊息為第一筆
		
		//先小後大
		int _min = FunkyMonkey_fakeServer.winMonkey1;
		int _max = FunkyMonkey_fakeServer.winMonkey2;
		// Same ordering as the networked path: winMonkey1 4 and winMonkey2 1 give _temp 4, which
		// equals _min, so they swap and the label reads "1-4".
		int _temp = (_min > _max)? _min: _max;
		
		if(_temp == _min)
		{
			_min = _max;
			_max = _temp;
		}
		
		
		//五台一
		m_vecHistoryShow[0].m_lBetResult.text = string.Format("{0}-{1}",_min,_max);
		m_vecHistoryShow[0].m_lBetResult.gameObject.SetActive(true);
		
		//下注賠率
		int _betOdds = 0;
		
		// Odds come from the first bet panel entry matching left = smaller and top = larger, or 0
		// when none matches.
		for(int i=0; i<FunkyMonkey_BetMainGameCtrl.Instance.m_BetPanelAllHnd.m_vecBetPanelShow.Count; i++)
		{
			if( ( _min == FunkyMonkey_BetMainGameCtrl.Instance.m_BetPanelAllHnd.m_vecBetPanelShow[i].m_iLightLeft  ) && 
			   (  _max == FunkyMonkey_BetMainGameCtrl.Instance.m_BetPanelAllHnd.m_vecBetPanelShow[i].m_iLightTop   ) )
			{
				_betOdds = FunkyMonkey_BetMainGameCtrl.Instance.m_BetPanelAllHnd.m_vecBetPanelShow[i].m_iOdds;
				break;
			}
		}//for(int i=0; i<FunkyMonkey_BetMainGameCtrl.Instance.m_BetPanelAllHnd.m_vecBetPanelShow.Count; i++)
		
		m_vecHistoryShow[0].m_lBetResultOdds.text = string.Empty + _betOdds;
		m_vecHistoryShow[0].m_lBetResultOdds.gameObject.SetActive(true);
		
		//Bank?Player?Tie?
		switch(FunkyMonkey_fakeServer.winBTP)
		{
		// Switches on the fake server's winBTP with the shared codes and styles.
		case 15:	//FKM_CacurateResult.FKM_CR_BANKER:
			m_vecHistoryShow[0].m_uilBTP_Result.text = _hisBank;
			m_vecHistoryShow[0].m_uilBTP_Result.fontSize = 18;
			m_vecHistoryShow[0].m_uilBTP_Result.gameObject.transform.localPosition = new Vector3(57, 20, 0);
			m_vecHistoryShow[0].m_uilBTP_Result.gameObject.transform.localScale = new Vector3(1, 1, 1);
			m_vecHistoryShow[0].m_uilBTP_Result.color = m_clrBANK;
			break;
		case 17:	//FKM_CacurateResult.FKM_CR_PLAYER:
			m_vecHistoryShow[0].m_uilBTP_Result.text = _hisPlayer;
			m_vecHistoryShow[0].m_uilBTP_Result.fontSize = 18;
			m_vecHistoryShow[0].m_uilBTP_Result.gameObject.transform.localPosition = new Vector3(56, 20, 0);
			m_vecHistoryShow[0].m_uilBTP_Result.gameObject.transform.localScale = new Vector3(0.9f, 1, 1);
			m_vecHistoryShow[0].m_uilBTP_Result.color = m_clrPLAYER;
			break;
		case 16:	//FKM_CacurateResult.FKM_CR_TIE:
			m_vecHistoryShow[0].m_uilBTP_Result.text = _hisTIE;
			m_vecHistoryShow[0].m_uilBTP_Result.fontSize = 19;
			m_vecHistoryShow[0].m_uilBTP_Result.gameObject.transform.localPosition = new Vector3(55, 20, 0);
			m_vecHistoryShow[0].m_uilBTP_Result.gameObject.transform.localScale = new Vector3(1, 1, 1);
			m_vecHistoryShow[0].m_uilBTP_Result.color = m_clrTIE;
			break;
		default:
			break;
		}
		
		
		//FM_Label
		if(FunkyMonkey_fakeServer.FreeMonkeyNum1 > 0)
		{			
			m_vecHistoryShow[0].m_lFM_Label.text = string.Empty + FunkyMonkey_fakeServer.FreeMonkeyNum1;
			
			if(FunkyMonkey_fakeServer.FreeMonkeyNum2 > 0)
			{
				// Overwrites the single number with both joined as text, but only when the second
				// value is positive.
				m_vecHistoryShow[0].m_lFM_Label.text = string.Empty + FunkyMonkey_fakeServer.FreeMonkeyNum1 + FunkyMonkey_fakeServer.FreeMonkeyNum2;
			}
			
			m_vecHistoryShow[0].m_goFreeMonkey.SetActive(true);
		}
		else
		{
			//沒有免費 就關起顯示
			m_vecHistoryShow[0].m_goFreeMonkey.SetActive(false);
		}
		
		//Bous
		if(FunkyMonkey_fakeServer.BonusOddsNum > 0)
		{
			switch(FunkyMonkey_fakeServer.BonusOddsNum)
			{
			case 5:
				m_vecHistoryShow[0].m_uilBonusOddsNum.text = _BonusOdds_5;
				break;
			case 4:
				m_vecHistoryShow[0].m_uilBonusOddsNum.text = _BonusOdds_4;
				break;
			case 3:
				m_vecHistoryShow[0].m_uilBonusOddsNum.text = _BonusOdds_3;
				break;
			default:
				break;
			}
			// Shown for any positive BonusOddsNum, including values with no case, which keep the
			// badge's earlier text.
			m_vecHistoryShow[0].m_goBonusOdds.SetActive(true);
		}
		else
		{
			//沒有獎勵 關起顯示
			m_vecHistoryShow[0].m_goBonusOdds.SetActive(false);
		}
		
		// Set on the controller only after row 0 is written, matching the networked show-win path.
		FunkyMonkey_BetMainGameCtrl.Instance.m_bChangeAtShowWin = true;
		
	}
	
}
