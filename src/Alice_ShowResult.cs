using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows a result's win lines one after another: the line, its number lit, its cells boxed with
/// their symbols' animations (in the fever only lit), calling onPerLine for each line and onEnd after
/// the last. showFeverSymbolResult shows the fever's rabbits.
/// </summary>
public class Alice_ShowResult : MonoBehaviour
{
	public delegate void cbFunc();
	public delegate void cbPerLine(int index);

	public Alice_LineShow LineShow;
	public float m_fLineTime = 0.5f;		// each line's time
	public float m_fFeverSymbolTime = 1.5f;	// the fever's rabbits' time

	Alice_GlobalResource GlobalResource;

	void Start()
	{
		GlobalResource = Alice_GlobalResource.Instance;
	}

	/// <summary>Stops the lines' display and takes the lines away.</summary>
	public void clear()
	{
		StopAllCoroutines();
		LineShow.clear();
	}

	public void showLineResult(List<byte> face, List<iG20_WinLine> lines, cbFunc onEnd, cbPerLine onPerLine)
	{
		StartCoroutine(_ShowLineResult(face, lines, onEnd, onPerLine, false));
	}

	public void FevershowLineResult(List<byte> face, List<iG20_WinLine> lines, cbFunc onEnd, cbPerLine onPerLine)
	{
		StartCoroutine(_ShowLineResult(face, lines, onEnd, onPerLine, true));
	}

	public void showFeverSymbolResult(List<byte> face, cbFunc onEnd)
	{
		StartCoroutine(_ShowFeverSymbol(face, onEnd));
	}

	IEnumerator _ShowLineResult(List<byte> face, List<iG20_WinLine> lines, cbFunc onEnd, cbPerLine onPerLine, bool bFever)
	{
		for (int i = 0; i < lines.Count; i++)
		{
			iG20_WinLine line = lines[i];
			LineShow.clear();
			LineShow.ShowLine(line.LineIndex);
			GlobalResource.NumberMgr.ShowLight(line.LineIndex);
			GlobalResource.HitBoxMgr.SymbolDark(true);
			GlobalResource.SymbolAniMgr.init();
			if (bFever)
			{
				GlobalResource.HitBoxMgr.showFeverLineGrid(line.LineIndex, line.SymbolWin, face);
			}
			else
			{
				GlobalResource.HitBoxMgr.showLineGrid(line.LineIndex, line.SymbolWin, face);
				for (int j = 0; j < line.SymbolWin.Count; j++)
				{
					if (line.SymbolWin[j] != 255)
						GlobalResource.SymbolAniMgr.Play(line.SymbolWin[j], face[line.SymbolWin[j]]);
				}
			}
			onPerLine(i);
			yield return new WaitForSeconds(m_fLineTime);
		}
		onEnd();
	}

	IEnumerator _ShowFeverSymbol(List<byte> face, cbFunc onEnd)
	{
		GlobalResource.HitBoxMgr.clear();
		GlobalResource.SymbolAniMgr.init();
		for (int i = 0; i < face.Count; i++)
		{
			if (face[i] == Alice_Protocol.GAME_SYMBOL_RABBIT)
			{
				GlobalResource.HitBoxMgr.HitBoxShow(i, true);
				GlobalResource.SymbolAniMgr.Play(i, face[i]);
			}
		}
		yield return new WaitForSeconds(m_fFeverSymbolTime);
		onEnd();
	}
}
