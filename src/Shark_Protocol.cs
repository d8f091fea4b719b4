using System.Collections.Generic;
using Gt2.Serialization;

/// <summary>
/// Command codes between the table and its game server. Codes below 100 come from the server, the
/// others go to it; each Recv_/Send_ method lists the fields in the order they travel.
/// </summary>
public enum Shark_PkCmdType : byte
{
	SHARK_PK_JOIN_LOBBY_COMPLETE = 1,
	SHARK_PK_JOIN_ROOM_ACK,
	SHARK_PK_GAME_BETTING,
	SHARK_PK_UPDATE_BET,
	SHARK_PK_PREPARE_DRAWING,
	SHARK_PK_FINAL_ROLL_ACK,
	SHARK_PK_GAME_DRAWING,
	SHARK_PK_GAME_RESULTING,

	SHARK_PK_JOIN_ROOM_REQ = 101,
	SHARK_PK_ROLL_REQ,
	SHARK_PK_FINISH_EATING_REQ,
	SHARK_PK_CHEAT_REQ,
}

/// <summary>
/// The theme's settings, sent with the lobby-complete message: the chip ratio, the min and max bet of
/// each of the 13 items, the betting seconds, and the money a player needs to bet (a max gate of 0
/// means no upper limit).
/// </summary>
public class Shark_ThemeInfo : Serializable
{
	public uint mRatio;
	public List<uint> mVecMinBet = new List<uint>();
	public List<uint> mVecMaxBet = new List<uint>();
	public uint mBetTime;
	public uint mMinGate;
	public uint mMaxGate;

	public void GetObjectData(SerializationInfo info)
	{
		info.AddValue<uint>(() => mRatio);
		info.AddValue<List<uint>>(() => mVecMinBet);
		info.AddValue<List<uint>>(() => mVecMaxBet);
		info.AddValue<uint>(() => mBetTime);
		info.AddValue<uint>(() => mMinGate);
		info.AddValue<uint>(() => mMaxGate);
	}
}
