using System.Collections.Generic;
using Gt2.Serialization;

/// <summary>
/// The result for one winning line: which line it is, its win and the cells that won.
/// </summary>
public class iG20_WinLine : Serializable
{
	public int LineIndex;			//第幾條線中獎 (0 to 14)
	public int LineWin;				//該線所獲得的分數
	/// <summary>
	/// One entry per reel: the face index of the cell that won there, or 255 where the win stops.
	/// </summary>
	public List<byte> SymbolWin = new List<byte>();

	public void GetObjectData(SerializationInfo info)
	{
		info.AddValue(() => LineIndex);
		info.AddValue(() => LineWin);
		info.AddValue(() => SymbolWin);
	}
}
