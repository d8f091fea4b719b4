/*
 * Maps the platform's numeric error codes to the text shown to the player. The codes are grouped
 * by hundreds: the 200s for server and session faults, the 300s for money, the 400s for rooms and
 * the 500s for bets. One shared instance holds the table. GetMsg looks a code up and falls back to
 * a generic text when the table does not hold it, so it always returns a string.
 */
using System.Collections.Generic;

namespace igamingslib
{
    /// <summary>
    /// The platform's error codes and their texts for the message box. A BET_ERROR text holds "%s"
    /// where the caller puts the limit.
    /// </summary>
    public class GameErrorCode
    {
        public const uint SERVER_RESPONSE_ERROR = 200;
        public const uint SERVER_RESPONSE_DATA_ERROR = 201;
        public const uint INVALID_PROTOCOL_VERSION = 202;
        public const uint LEAVEGAME_COMMAND_ERROR = 203;
        public const uint CLIENT_IDLE_TOO_LONG_CLOSED = 204;
        public const uint JOINGAME_MONEY_IS_BELOW_MINIMUM = 301;
        public const uint JOINGAME_MONEY_IS_ABOVE_MAXIMUM = 302;
        public const uint ERRORID_CLIENT_MONEY_ERROR = 303;
        public const uint ERRORID_COIN_NOT_ENOUGH = 304;
        public const uint INSUFFICIENT_AMOUNT = 305;
        public const uint ERRORID_THIS_ROOM_ID_IS_INVALID = 401;
        public const uint ERRORID_THIS_ROOM_IS_FULL = 402;
        public const uint ERRORID_PLAYER_ALREADY_IN_ROOM = 403;
        public const uint ERRORID_ALL_ROOMS_ARE_FULL = 404;
        public const uint BET_ERROR_DATA = 501;
        public const uint BET_ERROR_MAX_BET = 502;
        public const uint BET_ERROR_MIN_BET = 503;

        /// <summary>
        /// This is the shared instance callers use. The constructor is the default public one, so
        /// any other new GameErrorCode builds its own copy of the table.
        /// </summary>
        public static readonly GameErrorCode instance = new GameErrorCode();

        /// <summary>
        /// The keys are the constants above, each one once. A code left out of this table is not an
        /// error, because GetMsg falls back for it.
        /// </summary>
        readonly Dictionary<uint, string> m_dicMsg = new Dictionary<uint, string> {
            { SERVER_RESPONSE_ERROR, "The server did not answer as expected." },
            { SERVER_RESPONSE_DATA_ERROR, "The server's data is not valid." },
            { INVALID_PROTOCOL_VERSION, "This version of the game is out of date." },
            { LEAVEGAME_COMMAND_ERROR, "The game had to close." },
            { CLIENT_IDLE_TOO_LONG_CLOSED, "The game was closed after a long time without play." },
            { JOINGAME_MONEY_IS_BELOW_MINIMUM, "Your money is below the minimum of this game." },
            { JOINGAME_MONEY_IS_ABOVE_MAXIMUM, "Your money is above the maximum of this game." },
            { ERRORID_CLIENT_MONEY_ERROR, "Your money does not agree with the server's." },
            { ERRORID_COIN_NOT_ENOUGH, "Not enough money." },
            { INSUFFICIENT_AMOUNT, "Not enough money for this bet." },
            { ERRORID_THIS_ROOM_ID_IS_INVALID, "This room does not exist." },
            { ERRORID_THIS_ROOM_IS_FULL, "This room is full." },
            { ERRORID_PLAYER_ALREADY_IN_ROOM, "You are already in this room." },
            { ERRORID_ALL_ROOMS_ARE_FULL, "All rooms are full." },
            { BET_ERROR_DATA, "The bet is not valid." },
            { BET_ERROR_MAX_BET, "The total bet may not be more than %s." },
            { BET_ERROR_MIN_BET, "The total bet may not be less than %s." },
        };

        /// <summary>
        /// Returns the stored text unchanged, so the caller must still fill in the %s of the two
        /// bet-limit texts. An unknown code gives "Error " and the number: GetMsg(999) gives "Error
        /// 999".
        /// </summary>
        public string GetMsg(uint code) {
            string msg;
            return m_dicMsg.TryGetValue(code, out msg) ? msg : "Error " + code;
        }
    }
}
