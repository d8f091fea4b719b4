using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The five reels of three cells. m_ReelSymbol holds the 15 cells by face index (row * 5 + column,
/// row 0 at the bottom); a reel index counts each reel from its top cell (column * 3 + 2 - row), as
/// StopSymbol takes it. StartFakeSpin blurs every cell until Stop stops the reels one by one on the
/// last face; the last reel holds on when a rabbit lands there, and no quick stop (DoStop) is taken
/// while it holds. A cell stopped by itself (StopSymbol) keeps the face it was given.
/// </summary>
public class Alice_WheelMgr : MonoBehaviour
{
	/// <summary>The sprite of each symbol id, and the blur of a spinning cell.</summary>
	public static readonly string[] SYMBOL_SPRITE = { "Wild", "M1", "M2", "M3", "M4", "M5", "FA", "FK", "FQ", "FJ", "FT", "FireCat", "Rabbit" };
	public const string SPRITE_BLUR = "Blur";

	public UISprite[] m_ReelSymbol = null;
	public float m_fReelStopTime = 0.15f;		// between one reel's stop and the next
	public float m_fHoldTime = 1f;				// the last reel's hold
	public Color m_DarkColor = Color.gray;
	public Color m_AllSameDarkColor = new Color(0.3f, 0.3f, 0.3f);

	bool[] m_bStop = new bool[15];
	bool m_bStopFinish = true;
	bool m_bHoldStart = false;

	public void SetMainFace(List<byte> face)
	{
		StopAllCoroutines();
		for (int i = 0; i < m_ReelSymbol.Length; i++)
		{
			m_bStop[i] = true;
			m_ReelSymbol[i].spriteName = SYMBOL_SPRITE[face[i]];
		}
		m_bStopFinish = true;
		m_bHoldStart = false;
	}

	public void StartFakeSpin()
	{
		StopAllCoroutines();
		for (int i = 0; i < m_ReelSymbol.Length; i++)
		{
			m_bStop[i] = false;
			m_ReelSymbol[i].spriteName = SPRITE_BLUR;
		}
		m_bStopFinish = false;
		m_bHoldStart = false;
	}

	public void Stop()
	{
		StartCoroutine(_Stop());
	}

	IEnumerator _Stop()
	{
		List<byte> face = Alice_GameData.LastMainSymbolFace;
		for (int reel = 0; reel < 5; reel++)
		{
			yield return new WaitForSeconds(m_fReelStopTime);
			if (reel == 4 && (face[4] == Alice_Protocol.GAME_SYMBOL_RABBIT || face[9] == Alice_Protocol.GAME_SYMBOL_RABBIT || face[14] == Alice_Protocol.GAME_SYMBOL_RABBIT))
			{
				m_bHoldStart = true;
				yield return new WaitForSeconds(m_fHoldTime);
				m_bHoldStart = false;
			}
			StopReel(reel);
		}
		m_bStopFinish = true;
	}

	/// <summary>Quick stop: every reel stops at once.</summary>
	public void DoStop()
	{
		StopAllCoroutines();
		for (int reel = 0; reel < 5; reel++)
			StopReel(reel);
		m_bStopFinish = true;
	}

	void StopReel(int reel)
	{
		for (int row = 0; row < 3; row++)
		{
			int cell = row * 5 + reel;
			if (!m_bStop[cell])
			{
				m_bStop[cell] = true;
				m_ReelSymbol[cell].spriteName = SYMBOL_SPRITE[Alice_GameData.LastMainSymbolFace[cell]];
			}
		}
	}

	public bool GetStopFinish() { return m_bStopFinish; }
	public bool GetHoldStart() { return m_bHoldStart; }
	public bool GetHoldFinish() { return !m_bHoldStart; }

	/// <summary>Stops one cell, by reel index, on the face it shows.</summary>
	public void StopSymbol(int reelIdx)
	{
		m_bStop[(2 - reelIdx % 3) * 5 + reelIdx / 3] = true;
	}

	/// <summary>The cell (face index) shows its face after the normal cats' wilds.</summary>
	public void SetMainFaceForWild(int cell)
	{
		m_ReelSymbol[cell].spriteName = SYMBOL_SPRITE[Alice_GameData.LastMainSymbolFace[cell]];
	}

	/// <summary>The cell (face index) shows its face after the all-same.</summary>
	public void SetMainFaceForAllSame(int cell)
	{
		m_ReelSymbol[cell].spriteName = SYMBOL_SPRITE[Alice_GameData.AllSameSymbolFace[cell]];
	}

	/// <summary>Shows the cells again that the fever's rabbit hid.</summary>
	public void ShowReelSymbol()
	{
		for (int i = 0; i < m_ReelSymbol.Length; i++)
			m_ReelSymbol[i].gameObject.SetActive(true);
	}

	public void setSymbolDarkColor(int cell, bool dark)
	{
		m_ReelSymbol[cell].color = dark ? m_DarkColor : Color.white;
	}

	/// <summary>The all-same's darker shade, for the cells the fire cat does not hold.</summary>
	public void setAllSameSymbolDarkColor(int cell, bool dark)
	{
		m_ReelSymbol[cell].color = dark ? m_AllSameDarkColor : Color.white;
	}
}
