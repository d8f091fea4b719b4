using System.Collections.Generic;

/// <summary>
/// What the server told the game, filled by Alice_Join_Recv. A board is 15 cells, face index
/// row * 5 + column. Each answer brings new lists, so a list kept by reference (SaveMainFace) holds.
/// </summary>
public static class Alice_GameData
{
	public const byte FireCatSymbol = Alice_Protocol.GAME_SYMBOL_FIRECAT;

	/// <summary>Set by the game's join answer; cleared when the game leaves or must join again.</summary>
	public static bool m_bJoinLobbyComplete = false;
	public static iG20_ThemeSetting m_themeSetting = new iG20_ThemeSetting();
	/// <summary>The line bet of the last spin, as the join tells it (a recovered fever plays on it).</summary>
	public static int MainGameBet;

	/// <summary>The spin's board as drawn.</summary>
	public static List<byte> MainSymbolFace = new List<byte>();
	/// <summary>The board shown after the spin: after the normal cats' wilds; in the fever, the fever's board.</summary>
	public static List<byte> LastMainSymbolFace = new List<byte>();
	/// <summary>The board after the fire cat's all-same; the same as LastMainSymbolFace without one.</summary>
	public static List<byte> AllSameSymbolFace = new List<byte>();
	public static List<byte> SaveMainFace = new List<byte>();
	public static List<byte> BoomSymbolFace = new List<byte>();

	/// <summary>1: the main game follows; 2: the fever.</summary>
	public static byte nextStatus = Alice_Protocol.GAME_STU_MAINGAME;
	public static int NowStatus;

	/// <summary>The spin's whole win (its lines and the all-same's), and the all-same's part of it.</summary>
	public static uint Win;
	public static uint AllSameWin;
	public static List<iG20_WinLine> WinLineInfo = new List<iG20_WinLine>();
	public static List<iG20_WinLine> WinLineInfoAllSame = new List<iG20_WinLine>();

	/// <summary>Fever spins played so far (1 to 8), the rabbit's row (0 to 2) and the odds of its numbers (1 to 3).</summary>
	public static int FeverRound;
	public static int FeverRabbitIndex;
	public static int FeverOdds;
}
