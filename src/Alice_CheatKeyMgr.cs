/*
 * Fills a scroll panel with numbered cheat entries and sends the chosen number to the server.
 * Awake warns if no panel is assigned and hides the panel in release builds. Start still runs
 * _init afterwards, so the items are added to the hidden panel as well. Start then disables this
 * component, which stops only Unity's per-frame calls; the panel callback keeps working.
 */
using UnityEngine;

public class Alice_CheatKeyMgr : MonoBehaviour
{
	/// <summary>
	/// These ids run from 0 to 28 without gaps. Each is registered as a string and parsed back in
	/// onCheatBtn.
	/// </summary>
	public const int DEF_NO_CHEATKEY = 0;
	public const int DEF_CHEATKEY_10 = 1;
	public const int DEF_CHEATKEY_20 = 2;
	public const int DEF_CHEATKEY_30 = 3;

	public const int DEF_FEATURE_BIG = 4;
	public const int DEF_FEATURE_SMAL = 5;

	public const int DEF_FEVER = 6;
	public const int DEF_FEVER_X2 = 7;
	public const int DEF_FEVER_X3 = 8;

	public const int DEF_ALLSAME_M1 = 9;
	public const int DEF_ALLSAME_M2 = 10;
	public const int DEF_ALLSAME_M3 = 11;
	public const int DEF_ALLSAME_M4 = 12;
	public const int DEF_ALLSAME_M5 = 13;
	public const int DEF_ALLSAME_FA = 14;
	public const int DEF_ALLSAME_FK = 15;
	public const int DEF_ALLSAME_FQ = 16;
	public const int DEF_ALLSAME_FJ = 17;
	public const int DEF_ALLSAME_FT = 18;

	public const int DEF_NFALLSAME_M1 = 19;
	public const int DEF_NFALLSAME_M2 = 20;
	public const int DEF_NFALLSAME_M3 = 21;
	public const int DEF_NFALLSAME_M4 = 22;
	public const int DEF_NFALLSAME_M5 = 23;
	public const int DEF_NFALLSAME_FA = 24;
	public const int DEF_NFALLSAME_FK = 25;
	public const int DEF_NFALLSAME_FQ = 26;
	public const int DEF_NFALLSAME_FJ = 27;
	public const int DEF_NFALLSAME_FT = 28;

	public IG_CheatPanel_Scroll m_cheatPanel;

	void Awake()
	{
		if (m_cheatPanel == null)
		{ 
			Debug.LogWarning("請把IG_CheatPanel拉進來喔!"); 
		}

		if (igamingslib.VersionEx.IS_RELEASE_VERSION)
		{
			m_cheatPanel.gameObject.SetActive(false); return;	
		}
	}

	void Start()
	{
		_init();
		this.enabled = false;
	}


	void _init()
	{
		m_cheatPanel.SetCheatItemBtnClickedCB(onCheatBtn);
		
		m_cheatPanel.AddItem("DEF_NO_CHEATKEY", DEF_NO_CHEATKEY.ToString());

		m_cheatPanel.AddItem("DEF_CHEATKEY_10", DEF_CHEATKEY_10.ToString());
		m_cheatPanel.AddItem("DEF_CHEATKEY_20", DEF_CHEATKEY_20.ToString());
		m_cheatPanel.AddItem("DEF_CHEATKEY_30", DEF_CHEATKEY_30.ToString());

		m_cheatPanel.AddItem("DEF_FEATURE_BIG", DEF_FEATURE_BIG.ToString());
		m_cheatPanel.AddItem("DEF_FEATURE_SMAL", DEF_FEATURE_SMAL.ToString());

		m_cheatPanel.AddItem("DEF_FEVER", DEF_FEVER.ToString());
		m_cheatPanel.AddItem("DEF_FEVER_X2", DEF_FEVER_X2.ToString());
		m_cheatPanel.AddItem("DEF_FEVER_X3", DEF_FEVER_X3.ToString());

		m_cheatPanel.AddItem("DEF_ALLSAME_M1", DEF_ALLSAME_M1.ToString());
		m_cheatPanel.AddItem("DEF_ALLSAME_M2", DEF_ALLSAME_M2.ToString());
		m_cheatPanel.AddItem("DEF_ALLSAME_M3", DEF_ALLSAME_M3.ToString());
		m_cheatPanel.AddItem("DEF_ALLSAME_M4", DEF_ALLSAME_M4.ToString());
		m_cheatPanel.AddItem("DEF_ALLSAME_M5", DEF_ALLSAME_M5.ToString());
		m_cheatPanel.AddItem("DEF_ALLSAME_FA", DEF_ALLSAME_FA.ToString());
		m_cheatPanel.AddItem("DEF_ALLSAME_FK", DEF_ALLSAME_FK.ToString());
		m_cheatPanel.AddItem("DEF_ALLSAME_FQ", DEF_ALLSAME_FQ.ToString());
		m_cheatPanel.AddItem("DEF_ALLSAME_FJ", DEF_ALLSAME_FJ.ToString());
		m_cheatPanel.AddItem("DEF_ALLSAME_FT", DEF_ALLSAME_FT.ToString());

		m_cheatPanel.AddItem("DEF_NFALLSAME_M1", DEF_NFALLSAME_M1.ToString());
		m_cheatPanel.AddItem("DEF_NFALLSAME_M2", DEF_NFALLSAME_M2.ToString());
		m_cheatPanel.AddItem("DEF_NFALLSAME_M3", DEF_NFALLSAME_M3.ToString());
		m_cheatPanel.AddItem("DEF_NFALLSAME_M4", DEF_NFALLSAME_M4.ToString());
		m_cheatPanel.AddItem("DEF_NFALLSAME_M5", DEF_NFALLSAME_M5.ToString());
		m_cheatPanel.AddItem("DEF_NFALLSAME_FA", DEF_NFALLSAME_FA.ToString());
		m_cheatPanel.AddItem("DEF_NFALLSAME_FK", DEF_NFALLSAME_FK.ToString());
		m_cheatPanel.AddItem("DEF_NFALLSAME_FQ", DEF_NFALLSAME_FQ.ToString());
		m_cheatPanel.AddItem("DEF_NFALLSAME_FJ", DEF_NFALLSAME_FJ.ToString());
		m_cheatPanel.AddItem("DEF_NFALLSAME_FT", DEF_NFALLSAME_FT.ToString());
	}

	#region CheatButton 被按的的地方
	/// <summary>
	/// int.Parse throws on a non-numeric key. Every key registered in _init is the ToString of one
	/// of the constants.
	/// </summary>
	public void onCheatBtn(string szCbKey)
	{
		Alice_Join_Send.Instance.Send_CheatReq(int.Parse(szCbKey));  /// 發送CheatKey要求
	}
    #endregion
}
