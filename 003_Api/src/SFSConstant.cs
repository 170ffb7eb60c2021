// Codes and keys of the Phom table's server messages (PhomVC). Where another table (TienLenVC, BinhVC, BaCayVC,
// LiengVC, PockerVC, Xocdia) or a request builder (PelviRexBussinessMessage) reads or sends the same message, the
// value is its literal; the others are marked "no literal".
public class SFSConstant
{
    // ---- keys of the plugin message EsObject
    public const string PLUGIN_NAME = "NodePlugin";    // every table: pluginName.Equals("NodePlugin")
    public const string CMD = "cmd";                   // every table: getInteger("cmd", 7777)
    public const int CMD_NULL = 7777;
    public const string ERROR_CODE = "ec";             // onError of every table: getInteger("ec", 0)
    public const string EC = "4";                      // TienLenVC cmd 28: error code as a string under "4"
    public const string ROOM_QUIT = "r";               // onQuitGame of every table: getString("r")
    public const string MINI_GAME_QUIT_BY_ZONE = "World";
    public const string MON = "40";                    // TienLenVC onMatchEnd: money won/lost of a player
    public const string CARD = "47";                   // PhomVC haBaiThanhCong: cards of a phom in "46"
    // no literal: the reconnect message's eaten, dropped and laid cards of a player; keys no Phom message uses
    public const string CARD_AN = "cA";
    public const string CARD_DANH = "cD";
    public const string CARD_HA = "cH";

    // ---- commands ("cmd"), as TienLenVC/BinhVC/PockerVC... handle the same messages
    public const int ERROR = 4;
    public const int QUIT_GAME = 5;
    public const int MATCH_END = 6;                    // TienLenVC 6: onMatchEnd
    public const int PLAYER_LEVE_ROOM = 14;
    public const int PLAYER_JOIN_ROOM = 15;
    public const int PHASE_CHANGE = 16;                // phase under "15", see PHASE
    public const int GET_POKER = 20;
    public const int GET_MASTER_ROOM = 21;
    public const int DROP_POKER_SUCCESS = 23;          // TienLenVC 23: danhBaiThanhCong
    public const int TURN_NEXT = 26;                   // TienLenVC 26: onPlayerHaveIsTurn
    public const int MATCH_END_EXCEPTION = 27;         // TienLenVC 27: onMatchEnd; BinhVC 27: special hand
    public const int CHAT_CHEM = 46;                   // TienLenVC 46: onChatChem, same keys 37..40
    public const int UPDATE_MONEY = 47;
    public const int BROADCAST_LUCKY_CYCLE = 91;
    public const int UPDATE_NEW_ROOM_VIP = 120;
    public const int DELETE_ROOM_VIP = 121;
    public const int PLAYER_UPDATE_ID_SFS = 128;
    public const int CHANGE_BET_VALUE = 129;
    public const int CHANGE_BET_BEFORE_START = 130;
    public const int GET_ITEM_LUCKY_CYCLE = 706;       // PelviRexBussinessMessage.getItemLuckyCycle, TienLenVC 706
    // no literal: Phom-only messages; numbers no table's switch uses (PhomVC also has 29, 31, 32, 125)
    public const int START_GAME = 401;
    public const int DROP_POKER_URO = 402;
    public const int TAKE_POKER = 403;
    public const int TAKE_POKER_SUCCESS = 404;
    public const int TAKE_POKER_TURN = 405;
    public const int ACTION_TAKE_OVER_POKER = 406;
    public const int ACTION_MEN = 407;
    public const int MELD_SUCCESS = 408;
    public const int TAKE_OVER_POKER_SUCCESS = 409;
    public const int LIST_PHOM = 410;
    public const int TURN_2 = 411;
    public const int NOTIFY_U = 412;
    public const int TURN_3 = 413;
    public const int SUCCESS_U = 414;
    public const int TURN_4 = 415;
    public const int SUCCESS_GUI = 416;
    public const int SUCCESS_CHAT_U = 417;
    public const int SUCCESS_CHUYEN_BAI = 418;
    public const int PHOM_CARD = 419;
    public const int NOTIFY_U_TURN = 420;
    public const int U_CARD = 421;

    // phase under "15" of PHASE_CHANGE: every table pings at 2 and shows "start" to the owner at 3
    public static class PHASE
    {
        public const int DEALING_CARD = 2;
        public const int PREPARE = 3;
    }

    // ---- error codes under EC (strings), as TienLenVC cmd 28 names them
    public const string EC_START_GAME_NOT_OWNER = "7";
    public const string EC_START_GAME_PLAYING = "11";
    public const string EC_START_GAME_PLAYER_NOT_ENOUGH = "12";
    public const string EC_NOT_TURN = "6";
    public const string EC_DROP_POKER_AGAIN = "9";             // "bai danh khong hop le"
    public const string EC_SUCCESS_MELD_POKER_TURN = "6";      // not the player's turn
    // no literal: distinct from the other codes of the same check in PhomVC (and from its "23")
    public const string EC_DROP_IN_MELT = "24";
    public const string EC_TAKE_POKER_NO_DROP = "25";
    public const string EC_TAKE_OVER_UO_NO_CARD = "26";
    public const string EC_TAKE_OVER_IN_MELT_UO = "27";
    public const string EC_SUCCESS_MELD_POKER_EMPTY = "28";
    public const string EC_SUCCESS_MELD_POKER_INVALID = "29";
    public const string EC_SUCCESS_CARD_UO_IN_HAND = "30";

    // ---- error codes under ERROR_CODE, as the onError of TienLenVC/PockerVC/LiengVC
    public const int ERROR_CODE_NOT_MASTER_ROOM = 10;
    public const int ERROR_CODE_PUT_SMALLEST_SET = 11;
    public const int ERROR_CODE_PLAYER_WIN_CAN_NOT_NEXTTURN = 12;
    public const int ERROR_CODE_PLAYER_NOT_ENOUGH = 13;
    public const int ERROR_CODE_ROD_NOT_STANDING = 14;
    public const int ERROR_CODE_TURN_INVALID = 15;
    public const int ERROR_CODE_POKER_PUT_INVALID = 16;
    public const int ERROR_CODE_PHOM_CARD_INVALID = 20;
    public const int ERROR_CODE_MELD_POKER_FAIL = 21;
    public const int ERROR_CODE_CHANGE_BET = 90;
    public const int ERROR_CODE_CHANGE_BET_NO_OWNER = 91;
    public const int ERROR_CODE_CHANGE_BET_NO_MONERY = 92;

    // ---- turn and result
    public const int COUNT_DOWN = 1000;                // "rmT" is in ms: LiengVC/PockerVC/TienLenVC divide by 1000
    public const int TIME_TURN = 20;                   // TienLenVC: a turn runs 20 s
    // no literal: "40" of the take-turn message, 1 = the player may eat; "pS" of the current player
    public const int CO_THE_TAN = 1;
    public const int WAITING_DROP = 1;
    public const int WAITING_TAKE_POKER = 2;
    // rank under "41"/"42": TienLenVC convertGameState 1 Nhất, 2 Nhì, 3 Ba, 4 Bét
    public const int PHOM_TYPE_NHAT = 1;
    public const int PHOM_TYPE_NHI = 2;
    public const int PHOM_TYPE_BA = 3;
    public const int PHOM_TYPE_BET = 4;
    // no literal: distinct from the ranks above
    public const int PHOM_TYPE_MOM = 5;
    public const int PHOM_TYPE_U = 6;
    public const int PHOM_TYPE_U_DEN = 7;
    public const int PHOM_TYPE_U_TRON = 8;
    // the status words KetQua shows (it colours "Nhất", "Ù", "Ù Đền" as winners)
    public const string RESULT_TYPE_NHAT = "Nhất";
    public const string RESULT_TYPE_NHI = "Nhì";
    public const string RESULT_TYPE_BA = "Ba";
    public const string RESULT_TYPE_BET = "Bét";
    public const string RESULT_TYPE_MOM = "Móm";
    public const string RESULT_TYPE_U = "Ù";
    public const string RESULT_TYPE_U_DEN = "Ù Đền";
    public const int SCORE_INITIALIZED = 0;
    public const string SCORE_TITLE = " điểm";
}
