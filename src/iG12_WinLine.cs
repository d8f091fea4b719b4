/*
 * Holds one winning payline result: the line's index, its win amount and one sbyte per symbol
 * position. GetObjectData hands these three fields to Gt2.Serialization.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq.Expressions;
using Gt2.Serialization;

public class iG12_WinLine : Serializable
{
	public int m_lineIndex;
	public int m_lineWin;
	public List<sbyte> m_isSymbolWin;

	public iG12_WinLine() 
	{
		m_isSymbolWin = new List<sbyte>();
	}

	public void GetObjectData(SerializationInfo info)
	{
		info.AddValue<int>(() => this .m_lineIndex);
		info.AddValue<int>(() => this .m_lineWin);
		info.AddValue<List<sbyte>>(() => this .m_isSymbolWin);
	}

	/// <summary>
	/// Builds debug text in which every symbol entry is followed by ", ", and an empty list leaves
	/// that part blank.
	/// </summary>
	public string toString()
	{
		string isSymbolWin = string.Empty;
		for(int i = 0; i < m_isSymbolWin.Count; i++)
		{
			isSymbolWin += m_isSymbolWin[i] + ", ";
		}

		return "===== WinLine =====\n" +
			"lineIndex = " + m_lineIndex + "\n" +
			"m_lineWin = " + m_lineWin + "\n" +
			"m_isSymbolWin = " + isSymbolWin;
	}
}
