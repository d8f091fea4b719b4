using UnityEngine;

/// <summary>
/// The winning symbols' animations, one over each of the 15 cells; a symbol's frames are named
/// "Ani_", its sprite name and "_".
/// </summary>
public class Alice_SymbolAniMgr : MonoBehaviour
{
	public iG_UISpriteAnimation[] m_SymbolAni = null;

	public void init()
	{
		for (int i = 0; i < m_SymbolAni.Length; i++)
			m_SymbolAni[i].gameObject.SetActive(false);
	}

	public void Play(int cell, byte symbol)
	{
		iG_UISpriteAnimation ani = m_SymbolAni[cell];
		ani.gameObject.SetActive(true);
		ani.namePrefix = "Ani_" + Alice_WheelMgr.SYMBOL_SPRITE[symbol] + "_";
		ani.ResetToBeginning(false);
	}
}
