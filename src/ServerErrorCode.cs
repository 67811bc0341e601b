// The "ret" codes of the server's answers; OK, SUCCESS and NO_ERROR all mean no error, every error is above them.
public enum ServerErrorCode
{
    OK = 0,
    SUCCESS = 0,
    NO_ERROR = 0,
    REQUEST_OVERTIME = 1,
    REQUEST_CLEAN_ONRELOAD = 2,
    MESSAGE_DECODE_FAIL = 3,
    ERROR_APP_VERSION = 4,
    SERVER_MAINTENANCE = 5,
    SOCKET_TOKEN_WRONG = 6,
    RESET_USER_SOCKET_CONNECTION = 7,
    GOLD_NOT_ENOUGH = 101,
    GEM_NOT_ENOUGH = 102,
    OBJECT_NOT_ENOUGH = 103,
    PLATE_IS_FULL = 104,
    LACK_OF_WAITER = 105,
    ADS_NOT_PLAY = 106,
}
