/// <summary>
/// Numeric protocol constants for the slot game. Lobby join (11) and acknowledgements (101–112)
/// travel one way, and requests (201–251) travel the other. FaFaFa_Join_Send casts the request
/// codes to a byte, so they must stay below 256. Each settle code is its spin code plus 10. Error
/// numbers are zero or negative shorts. The game state is 1 for the main game and 2 for the free
/// game, and symbol ids run from 0 to 10, with the scatter last.
/// </summary>
public class FaFaFa_Protocol
{
	public const int FA_G2U_JOIN_LOBBY_COMPLETE = 11;

	public const int FA_G2U_MAIN_SPIN_ACK = 101;
	public const int FA_G2U_FREE_SPIN_ACK = 102;
	public const int FA_G2U_MAIN_SETTLE_ACK = 111;
	public const int FA_G2U_FREE_SETTLE_ACK = 112;

	public const int FA_U2G_MAIN_SPIN_REQ = 201;
	public const int FA_U2G_FREE_SPIN_REQ = 202;
	public const int FA_U2G_MAIN_SETTLE_REQ = 211;
	public const int FA_U2G_FREE_SETTLE_REQ = 212;
	public const int FA_U2G_CHEAT_REQ = 251;

	public const short ERR_NUM_NULL = 0;
	public const short ERR_NUM_PLAYER_STATE = -1;
	public const short ERR_NUM_PLAYER_STATE2 = -2;
	public const short ERR_NUM_PLAYER_BET_OUT_OF_RANGE = -3;
	public const short ERR_NUM_PLAYER_MONEY_WRONG_BET = -4;
	public const short ERR_NUM_PLAYER_MONEY_NOT_ENOUGH_BET = -5;
	public const short ERR_NUM_PLAYER_BANKRUPTCY = -6;
	public const short ERR_NUM_PLAYER_MONEY_OUT_OF_RANGE = -7;

	public const byte GAME_STU_MAINGAME = 1;
	public const byte GAME_STU_FREEGAME = 2;

	public const byte GAME_SYMBOL_FAGOLD    = 0;
	public const byte GAME_SYMBOL_FASILVER  = 1;
	public const byte GAME_SYMBOL_GODTSAI   = 2;
	public const byte GAME_SYMBOL_GODFU     = 3;
	public const byte GAME_SYMBOL_BOY	    = 4;
	public const byte GAME_SYMBOL_GIRL	    = 5;
	public const byte GAME_SYMBOL_DRUM	    = 6;
	public const byte GAME_SYMBOL_JADE	    = 7;
	public const byte GAME_SYMBOL_CRACKER   = 8;
	public const byte GAME_SYMBOL_COIN	    = 9;
	public const byte GAME_SYMBOL_SCATTER   = 10;
}
