using UnityEngine;

/// <summary>
/// The 15 line numbers beside the reels (m_LineMark[i] shows line i): all normal, all dark, or one
/// line lit among dark ones.
/// </summary>
public class Alice_NumberMarkMgr : MonoBehaviour
{
	public Alice_LineMark[] m_LineMark = null;

	public void _init()
	{
		_Show(Alice_LineMark.emLineMarkType.Normal, -1);
	}

	public void _Dark()
	{
		_Show(Alice_LineMark.emLineMarkType.Dark, -1);
	}

	public void ShowLight(int lineIndex)
	{
		_Show(Alice_LineMark.emLineMarkType.Dark, lineIndex);
	}

	void _Show(Alice_LineMark.emLineMarkType type, int lightIndex)
	{
		for (int i = 0; i < m_LineMark.Length; i++)
			m_LineMark[i].showLineMark(i == lightIndex ? Alice_LineMark.emLineMarkType.Light : type);
	}
}
