/*
 * Fills a debug cheat panel with named test outcomes and sends the one picked to the server as a
 * numeric cheat request. In release builds Awake hides the panel and disables this component, and
 * in Unity a component disabled before Start does not get its Start call, so no items are added.
 * Start registers onCheatBtn as the click callback and then adds one item per constant, with the
 * constant's decimal text as the item key. A click hands that text back to onCheatBtn, which
 * parses it and sends the request.
 */
using UnityEngine;

public class FaFaFa_CheatKeyHnd : MonoBehaviour 
{
	public IG_CheatPanel_Scroll m_cheatPanel;

	// 作弊專用 0 ~ 0xFFFF;
	public const int YouWin_1 = 1;
	/// <summary>
	/// Like YouWin_1 above, each constant is the code sent with the cheat request. The values must
	/// stay unique and within the 0 to 0xFFFF range noted above, because onCheatBtn parses the key
	/// as a ushort.
	/// </summary>
	public const int YouWin_2 = 2;
	public const int BigWin = 3;
	public const int FreeSpins_1x10 = 4;
	public const int FreeSpins_2x10 = 5;
	public const int FreeSpinsx20 = 6;
	public const int FreeSpinsx50 = 7;
	public const int Featurex2 = 8;
	public const int Featurex3 = 9;
	public const int Featurex4 = 10;

	public const int AllSame_WildGold_1 = 11;
	public const int AllSame_WildGold_2 = 12;
	public const int AllSame_Cai_1 = 13;
	public const int AllSame_Cai_2 = 14;
	public const int AllSame_Fu_1 = 15;
	public const int AllSame_Fu_2 = 16;
	public const int AllSame_Boy_1 = 17;
	public const int AllSame_Boy_2 = 18;
	public const int AllSame_Girl_1 = 19;
	public const int AllSame_Girl_2 = 20;
	public const int AllSame_Drum_1 = 21;
	public const int AllSame_Drum_2 = 22;
	public const int AllSame_Jade_1 = 23;
	public const int AllSame_Jade_2 = 24;
	public const int AllSame_Firecracker_1 = 25;
	public const int AllSame_Firecracker_2 = 26;
	public const int AllSame_Coins_1 = 27;
	public const int AllSame_Coins_2 = 28;

	public const int Caix5 = 29;
	public const int Fux5 = 30;
	public const int Boyx5 = 31;
	public const int Girlx5 = 32;
	public const int Drumx5 = 33;
	public const int Jadex5 = 34;
	public const int Firecrackerx5 = 35;
	public const int Coinsx5 = 36;

	public const int Fux3 = 37;
	public const int Jadex4 = 38;
	public const int Drumx4_Caix3 = 39;

	void Awake()
	{
		if (m_cheatPanel == null)
		{
			Debug.LogWarning("請把IG_CheatPanel拉進來喔!");
		}
		
		if(igamingslib.VersionEx.IS_RELEASE_VERSION)
		{
			m_cheatPanel.gameObject.SetActive(false);
			enabled = false;
		}
	}

	void Start ()
	{
		m_cheatPanel.SetCheatItemBtnClickedCB(onCheatBtn);

		// Each call pairs a display label with the key string. Only the key reaches onCheatBtn, so
		// a label and its constant should be changed together.
		m_cheatPanel.AddItem("YouWin_1", YouWin_1.ToString());
		m_cheatPanel.AddItem("YouWin_2", YouWin_2.ToString());
		m_cheatPanel.AddItem("BigWin", BigWin.ToString());

		m_cheatPanel.AddItem("FreeSpins_1x10", FreeSpins_1x10.ToString());
		m_cheatPanel.AddItem("FreeSpins_2x10", FreeSpins_2x10.ToString());
		m_cheatPanel.AddItem("FreeSpinsx20", FreeSpinsx20.ToString());
		m_cheatPanel.AddItem("FreeSpinsx50", FreeSpinsx50.ToString());

		m_cheatPanel.AddItem("Featurex2", Featurex2.ToString());
		m_cheatPanel.AddItem("Featurex3", Featurex3.ToString());
		m_cheatPanel.AddItem("Featurex4", Featurex4.ToString());

		m_cheatPanel.AddItem("AllSame_WildGold_1", AllSame_WildGold_1.ToString());
		m_cheatPanel.AddItem("AllSame_WildGold_2", AllSame_WildGold_2.ToString());
		m_cheatPanel.AddItem("AllSame_Cai_1", AllSame_Cai_1.ToString());
		m_cheatPanel.AddItem("AllSame_Cai_2", AllSame_Cai_2.ToString());
		m_cheatPanel.AddItem("AllSame_Fu_1", AllSame_Fu_1.ToString());
		m_cheatPanel.AddItem("AllSame_Fu_2", AllSame_Fu_2.ToString());
		m_cheatPanel.AddItem("AllSame_Boy_1", AllSame_Boy_1.ToString());
		m_cheatPanel.AddItem("AllSame_Boy_2", AllSame_Boy_2.ToString());
		m_cheatPanel.AddItem("AllSame_Girl_1", AllSame_Girl_1.ToString());
		m_cheatPanel.AddItem("AllSame_Girl_2", AllSame_Girl_2.ToString());
		m_cheatPanel.AddItem("AllSame_Drum_1", AllSame_Drum_1.ToString());
		m_cheatPanel.AddItem("AllSame_Drum_2", AllSame_Drum_2.ToString());
		m_cheatPanel.AddItem("AllSame_Jade_1", AllSame_Jade_1.ToString());
		m_cheatPanel.AddItem("AllSame_Jade_2", AllSame_Jade_2.ToString());
		m_cheatPanel.AddItem("AllSame_Firecracker_1", AllSame_Firecracker_1.ToString());
		m_cheatPanel.AddItem("AllSame_Firecracker_2", AllSame_Firecracker_2.ToString());
		m_cheatPanel.AddItem("AllSame_Coins_1	", AllSame_Coins_1.ToString());
		m_cheatPanel.AddItem("AllSame_Coins_2	", AllSame_Coins_2.ToString());

		m_cheatPanel.AddItem("Caix5", Caix5.ToString());
		m_cheatPanel.AddItem("Fux5", Fux5.ToString());
		m_cheatPanel.AddItem("Boyx5", Boyx5.ToString());
		m_cheatPanel.AddItem("Girlx5", Girlx5.ToString());
		m_cheatPanel.AddItem("Drumx5", Drumx5.ToString());
		m_cheatPanel.AddItem("Jadex5", Jadex5.ToString());
		m_cheatPanel.AddItem("Firecrackerx5", Firecrackerx5.ToString());
		m_cheatPanel.AddItem("Coinsx5", Coinsx5.ToString());

		m_cheatPanel.AddItem("Fux3", Fux3.ToString());
		m_cheatPanel.AddItem("Jadex4", Jadex4.ToString());
		m_cheatPanel.AddItem("Drumx4_Caix3", Drumx4_Caix3.ToString());
	}
		
	/// <summary>
	/// szCbKey is the key text given to AddItem. For example, clicking BigWin passes "3", which
	/// becomes ushort 3 for Send_CheatReq. Text that is not a whole number from 0 to 65535 makes
	/// ushort.Parse throw.
	/// </summary>
	public void onCheatBtn(string szCbKey)
	{
		FaFaFa_Join_Send.Instance.Send_CheatReq(ushort.Parse(szCbKey));
	}
}
