/*
 * In debug builds, fills the cheat panel with entries and turns their clicks into Shark_GameData
 * debug settings. In release builds, Awake hides the panel and disables this component.
 */
using UnityEngine;

public class Shark_DebugKey : MonoBehaviour
{
	public IG_CheatPanel_Scroll m_cheatPanel;

	private void Awake()
	{
		if (m_cheatPanel == null)
		{
			// Only logs a warning; execution continues either way.
			Debug.LogWarning("請把IG_CheatPanel拉進來喔!");
		}
		if (igamingslib.VersionEx.IS_RELEASE_VERSION)
		{
			m_cheatPanel.gameObject.SetActive(false);
			base.enabled = false;
		}
	}

	private void Start()
	{
		m_cheatPanel.SetCheatItemBtnClickedCB(onCheatBtn);
		m_cheatPanel.AddItem("SharkNormal", "0");
		m_cheatPanel.AddItem("SharkSilver", "1");
		m_cheatPanel.AddItem("SharkGold", "2");
		m_cheatPanel.AddItem("SharkKing", "3");
		m_cheatPanel.AddItem("SharkGoldPlus", "4");
		m_cheatPanel.AddItem("SharkKingPlus", "5");
		m_cheatPanel.AddItem("ShowInfo", "6");
		m_cheatPanel.AddItem("ShowRank", "7");
		m_cheatPanel.AddItem("AutoRebet", "8");
	}

	public void onCheatBtn(string szCbKey)
	{
		// Keys come from the AddItem strings above. Keys 0–5 select the shark value, while 6–8
		// toggle flags.
		int key = int.Parse(szCbKey);
		if (key <= 5)
		{
			Shark_GameData.debugSharkKey = key;
		}
		else if (key == 6)
		{
			Shark_GameData.debugShowInfo = !Shark_GameData.debugShowInfo;
		}
		else if (key == 7)
		{
			Shark_GameData.debugShowRank = !Shark_GameData.debugShowRank;
		}
		else if (key == 8)
		{
			Shark_GameData.debugAutoRebet = !Shark_GameData.debugAutoRebet;
		}
	}
}
