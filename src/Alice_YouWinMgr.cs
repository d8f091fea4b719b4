using UnityEngine;

/// <summary>
/// The win presentations, big, middle and plain: a panel whose amount rolls up to the win; the
/// callback runs when the roll ends. The panel stays until init.
/// </summary>
public class Alice_YouWinMgr : MonoBehaviour
{
	public GameObject[] m_WinPanel = null;				// big, middle, you win
	public IG_NumberAnimation[] m_WinNumber = null;		// each panel's amount

	public void init()
	{
		for (int i = 0; i < m_WinPanel.Length; i++)
			m_WinPanel[i].SetActive(false);
	}

	public void PlayBigWinAni(int win, FinishRollingCB cb) { _Play(0, win, cb); }
	public void PlayMiddleWinAni(int win, FinishRollingCB cb) { _Play(1, win, cb); }
	public void PlayYouWinAni(int win, FinishRollingCB cb) { _Play(2, win, cb); }

	void _Play(int index, int win, FinishRollingCB cb)
	{
		init();
		m_WinPanel[index].SetActive(true);
		m_WinNumber[index].SetTargetNumberNow(0);
		m_WinNumber[index].SetFinishRollingCB(cb);
		m_WinNumber[index].SetTargetNumber(win);
	}
}
