/// <summary>
/// Command types: server packets below 100, client requests from 100 (a request's ack is its code
/// minus 100). The server echoes the cheat request with its own code.
/// </summary>
public enum OK2_PkCmdType : byte
{
    OK2_PK_JOIN_LOBBY_COMPLETE  = 0,
    OK2_PK_RECV_GAME_INFO_ACK   = 1,
    OK2_PK_PLAYER_UPDATE        = 10,
    OK2_PK_SCRIPT_UPDATE        = 11,
    OK2_PK_BULLET_UPDATE        = 12,
    OK2_PK_BLAST_UPDATE         = 13,
    OK2_PK_SHOOT_ACK            = 20,
    OK2_PK_CHARGE_FAILED        = 21,
    OK2_PK_BLAST_ACK            = 30,
    OK2_PK_CHEAT_REQ            = 100,
    OK2_PK_REQ_GAME_INFO        = 101,
    OK2_PK_SHOOT_REQ            = 120,
    OK2_PK_BLAST_REQ            = 130,
}

/// <summary>The int32 that starts every server packet.</summary>
public enum OK2_PkResult
{
    OK2_PK_RESULT_SUCCESS               = 0,
    OK2_PK_RESULT_ERROR_ROOM_ID         = 1,
    OK2_PK_RESULT_ERROR_ROOM_IS_FULL    = 2,
    OK2_PK_RESULT_ERROR_ALREADY_IN_ROOM = 3,
    OK2_PK_RESULT_ERROR_ROOM_ALL_FULL   = 4,
    OK2_PK_RESULT_ERROR_INVALID_VERSION = 5,
    OK2_Pragma_BLAST_ACK_CODE           = -2,   // the bullet has already blasted
}

/// <summary>Why a shot was not charged (OK2_PK_CHARGE_FAILED).</summary>
public enum OK2_PkRechargeFailed
{
    OK2_PK_IOCOIN_LESS_THAN_BET = 1,
    OK2_PK_ERROR_REASON_BET     = 2,
    OK2_PK_ERROR_REASON_LIMIT   = 3,
    OK2_PK_ERROR_INVALID_BET    = 4,
}
