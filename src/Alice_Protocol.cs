/// <summary>
/// The Alice game's command codes, results, statuses and symbols. G2U codes come from the server and
/// U2G codes go to it; every answer starts with an int result.
/// </summary>
public class Alice_Protocol
{
	public const int ALICE_G2U_JOIN_LOBBY_COMPLETE = 11;

	public const int ALICE_G2U_MAIN_SPIN_ACK = 101;
	public const int ALICE_G2U_FEVER_SPIN_ACK = 102;
	public const int ALICE_G2U_MAIN_SETTLE_ACK = 111;
	public const int ALICE_G2U_FEVER_SETTLE_ACK = 112;

	public const int ALICE_U2G_MAIN_SPIN_REQ = 201;
	public const int ALICE_U2G_FEVER_SPIN_REQ = 202;
	public const int ALICE_U2G_MAIN_SETTLE_REQ = 211;
	public const int ALICE_U2G_FEVER_SETTLE_REQ = 212;
	public const int ALICE_U2G_CHEAT_REQ = 251;

	/// <summary>Zero means no error; every failure code is negative.</summary>
	public const int RESULT_SUCCESS = 0;
	public const int RESULT_ERROR_STATE = -1;
	public const int RESULT_ERROR_BET = -3;
	public const int RESULT_ERROR_MONEY = -5;

	public const byte GAME_STU_MAINGAME = 1;
	public const byte GAME_STU_FEVERGAME = 2;

	/// <summary>
	/// Symbol ids run from 0 to 12. The wild and the fire cat stand in for any symbol on a line; a
	/// rabbit on the last reel starts the fever.
	/// </summary>
	public const byte GAME_SYMBOL_WILD    = 0;
	public const byte GAME_SYMBOL_M1      = 1;
	public const byte GAME_SYMBOL_M5      = 5;
	public const byte GAME_SYMBOL_FT      = 10;
	public const byte GAME_SYMBOL_FIRECAT = 11;
	public const byte GAME_SYMBOL_RABBIT  = 12;
}
