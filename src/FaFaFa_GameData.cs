using System.Collections.Generic;

/// <summary>
/// The game's state as the server last sent it, shared by the main and free game. The reel face is
/// 15 cells, column-major (cell = column*3 + row). Lines 0..8 read the nine paylines from the left
/// reel, lines 9..17 the same paylines from the right reel.
/// </summary>
public static class FaFaFa_GameData
{
	public const int LINE_MAX = 18;

	// Row of each payline on reels 0..4.
	static readonly int[,] LINE_ROWS = new int[9, 5]
	{
		{1,1,1,1,1}, {0,0,0,0,0}, {2,2,2,2,2}, {0,1,2,1,0}, {2,1,0,1,2},
		{0,0,1,2,2}, {2,2,1,0,0}, {1,0,0,0,1}, {1,2,2,2,1},
	};

	public static bool m_bJoinLobbyComplete = false;
	public static bool m_bFreeGameStart = false;

	public static byte mStatusNow = FaFaFa_Protocol.GAME_STU_MAINGAME;
	public static FaFaFa_GlobalResource.CallbackStatus mStatusNext = FaFaFa_GlobalResource.CallbackStatus.MAIN_GAME;

	public static int mTotalBet = 0;
	public static iG13_ThemeInfo mThemeInfo = new iG13_ThemeInfo();

	public static List<byte> mMainReelFace = new List<byte>();
	// The main game's face kept while the free game runs (set when the free game is won or resumed).
	public static List<byte> mCopyForMainFace = new List<byte>();

	public static List<int> mGoldFaToSCIndex = new List<int>();
	public static List<int> mScatterIndex = new List<int>();
	public static List<int> mPrizeSymbolIndex = new List<int>();
	public static List<int> mPrizeLightIndex = new List<int>();

	public static int[] mLineWins = new int[LINE_MAX];
	public static int[] mLineNums = new int[LINE_MAX];

	public static int mTotalLineWin = 0;
	public static int mTotalAllSameWin = 0;
	public static int mMainHitFGTimes = 0;
	public static int mTotalGameWin = 0;
	public static int mPrizeSoundIndex = 0;
	public static int mFGTimesAlreadyRun = 0;
	public static int mFGTimesTotal = 0;

	/// <summary>
	/// The n-th cell (n = 0..4) of a line, counted from the reel the line starts on.
	/// </summary>
	public static int GetReelIndexByLineInfo(int line, int n)
	{
		int column = (line < 9) ? n : 4 - n;
		return column * 3 + LINE_ROWS[line % 9, column];
	}

	/// <summary>
	/// From the line wins: the cells to box, the lamps to flash (both ends of each winning payline)
	/// and the prize sound (0 for three of a kind, 1 for four, 2 for five).
	/// </summary>
	public static void UpdateLineToPrizeIndex()
	{
		mPrizeSymbolIndex.Clear();
		mPrizeLightIndex.Clear();
		mPrizeSoundIndex = 0;

		for (int i = 0; i < LINE_MAX; i++)
		{
			if (mLineWins[i] <= 0)
				continue;

			for (int j = 0; j < mLineNums[i]; j++)
				addOnce(mPrizeSymbolIndex, GetReelIndexByLineInfo(i, j));

			addOnce(mPrizeLightIndex, i % 9);
			addOnce(mPrizeLightIndex, i % 9 + 9);

			if (mLineNums[i] - 3 > mPrizeSoundIndex)
				mPrizeSoundIndex = mLineNums[i] - 3;
		}
	}

	/// <summary>
	/// The cells holding a scatter.
	/// </summary>
	public static void UpdateScatterIndex()
	{
		mScatterIndex.Clear();
		for (int i = 0; i < mMainReelFace.Count; i++)
		{
			if (mMainReelFace[i] == FaFaFa_Protocol.GAME_SYMBOL_SCATTER)
				mScatterIndex.Add(i);
		}
	}

	/// <summary>
	/// Main game: a reel whose top cell is a gold Fa spreads it over the reel.
	/// </summary>
	public static bool IsContainGoldFaSpreading()
	{
		for (int i = 0; i < 15; i += 3)
		{
			if (mMainReelFace[i] == FaFaFa_Protocol.GAME_SYMBOL_FAGOLD)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Free game: a reel topped by one gold Fa spreads it (two on top are the gold bat's, already
	/// stopped on gold Fa).
	/// </summary>
	public static bool IsContainGoldFaSpreading_FG()
	{
		for (int i = 0; i < 15; i += 3)
		{
			if (mMainReelFace[i] == FaFaFa_Protocol.GAME_SYMBOL_FAGOLD && mMainReelFace[i + 1] != FaFaFa_Protocol.GAME_SYMBOL_FAGOLD)
				return true;
		}
		return false;
	}

	/// <summary>
	/// The symbol of an all-same face: gold Fa stands in for any symbol, so the first other symbol
	/// names it; a face of gold Fa only gives gold Fa.
	/// </summary>
	public static byte GetAllSameWinSymbolID()
	{
		for (int i = 0; i < mMainReelFace.Count; i++)
		{
			if (mMainReelFace[i] != FaFaFa_Protocol.GAME_SYMBOL_FAGOLD)
				return mMainReelFace[i];
		}
		return FaFaFa_Protocol.GAME_SYMBOL_FAGOLD;
	}

	static void addOnce(List<int> list, int value)
	{
		if (!list.Contains(value))
			list.Add(value);
	}
}
