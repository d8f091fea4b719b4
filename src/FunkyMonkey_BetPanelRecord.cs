using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's stakes of this round and of the last one saved for rebet, and the table's mode:
/// m_bIsLocal plays the rounds of FunkyMonkey_fakeServer with no server.
/// </summary>
public class FunkyMonkey_BetPanelRecord : MonoBehaviour
{
	private static FunkyMonkey_BetPanelRecord m_Instance;
	public static FunkyMonkey_BetPanelRecord Instance {
		get { return m_Instance; }
	}

	public bool m_bIsLocal = false;

	/// <summary>One row per odds cell: [0] its odds, [1] the saved stake.</summary>
	public List<int[]> m_vecUserBetRec = new List<int[]>();
	public int m_iUserBet_Bank;
	public int m_iUserBet_Tie;
	public int m_iUserBet_Player;

	public int m_iNowTotalBet;
	public int m_iLastTotalBet;

	void Awake()
	{
		m_Instance = this;
	}
}
