using System.Collections.Generic;

/// <summary>
/// What the table knows of the server's state, filled by Shark_Join_Recv and read by the scene's
/// scripts. Fish and result numbers follow the bet items: fish 0-7, shark 0 (none) to 5.
/// </summary>
public static class Shark_GameData
{
	public static bool bJoinLobbyComplete;
	public static bool bJoinRoomComplete;
	public static Shark_ThemeInfo mThemeInfo;

	/// <summary>History, newest first.</summary>
	public static List<int> mHsTableFish;
	public static List<int> mHsTableShark;
	/// <summary>The last drawn result; uint.MaxValue while there is none to add to the history.</summary>
	public static uint mResultFish;
	public static uint mResultShark;

	public static uint mRoomID;
	public static uint mMachineID;
	public static uint mRoundNo;
	public static uint mBackGroundPicNo;
	public static uint mFrameNum;
	public static List<uint> mListFishPathNo;
	public static List<uint> mRollCountTable;
	public static List<uint> mOddsTable;

	/// <summary>The stake the server confirmed for this round.</summary>
	public static int mTotalBet;
	public static uint mOddsGoldenShark;
	public static uint mOddsKingShark;
	public static uint mOddsSilverShark;
	public static uint mTotalWin;

	/// <summary>The whole table's stakes: item, amount and number of players, entry by entry.</summary>
	public static List<uint> mCommonListBetID;
	public static List<uint> mCommonListBetAmount;
	public static List<uint> mCommonListBetPlayerNum;
	public static List<string> mListRankName;
	public static List<uint> mListRankWin;

	public static bool debugAutoRebet;
	public static bool debugShowInfo;
	public static bool debugShowRank;
	/// <summary>Shark kind forced on the next draw (cheat request), or -1.</summary>
	public static int debugSharkKey;

	static Shark_GameData()
	{
		ResetDataValue();
	}

	public static void ResetDataValue()
	{
		bJoinLobbyComplete = false;
		bJoinRoomComplete = false;
		mThemeInfo = new Shark_ThemeInfo();
		mHsTableFish = new List<int>();
		mHsTableShark = new List<int>();
		mResultFish = uint.MaxValue;
		mResultShark = uint.MaxValue;
		mRoomID = mMachineID = mRoundNo = mBackGroundPicNo = mFrameNum = 0;
		mListFishPathNo = new List<uint>();
		mRollCountTable = new List<uint>();
		mOddsTable = new List<uint>();
		mTotalBet = 0;
		mOddsGoldenShark = mOddsKingShark = mOddsSilverShark = mTotalWin = 0;
		mCommonListBetID = new List<uint>();
		mCommonListBetAmount = new List<uint>();
		mCommonListBetPlayerNum = new List<uint>();
		mListRankName = new List<string>();
		mListRankWin = new List<uint>();
		debugAutoRebet = debugShowInfo = debugShowRank = false;
		debugSharkKey = -1;
	}
}
