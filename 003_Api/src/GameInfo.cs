/*
 * Holds shared game session state as public static fields that other classes read and write
 * directly, with no locking and no reset logic. The fields cover chat rooms, zones, room and zone
 * ids, the player list, plugin events, betting limits, card and item lists and the sound flag. Two
 * helpers format whole-number strings with invariant thousands separators for display;
 * convertMoney also appends a dollar suffix.
 */
using System;
using System.Collections.Generic;
using System.Collections.Generic;
using System.Globalization;
using Telsarex.Electroserver5.Api;
public class GameInfo
{
	public static List<EsObject> arrChatRoom = new List<EsObject>();
	public static  EsObject eoZoneGame;
	public static EsObject[] arrZonesGame;
	public static EsObject[] arrListCardOut;
	public static EsObject[] arrListItemVatPham;
	public static EsObject[] arrListItemNhanThuong;
	public static EsObject[] arrNews;
	public static EsObject[] arrPhong;
	public static EsObject[] arrPacks;
	public static int roomGroup;
	public static List<Player> arrPlayer;
	public static string name_banchoi_select;
	public static PluginMessageEvent evInforDealCard;
	public static PluginMessageEvent evTurnNext;
	public static int roomID;
	public static int zoneID;
	public static string zoneName;
	public static string errorType;
	public static int gameID;
	public static long minbet;
	public static bool isDisWhenFormGame;
	public static bool notReceiInvite = false;
	public static int[] rangeBetting = null;
	public static List<EsObject> listCardOut = new List<EsObject>();
	public static List<EsObject> listItemVatPham = new List<EsObject>();
	public static List<EsObject> listItemNhanThuong = new List<EsObject>();
	public static List<EsObject> listBanTrongPhong = new List<EsObject>();
	public static string name_plugin_select = string.Empty;
	public static string name_zone_select = string.Empty;
	/// <summary>
	/// These start at -1 rather than 0, so no previous room or zone is recorded at first.
	/// </summary>
	public static int roomIDOld = -1;
	public static int zoneIDOld = -1;
	public static string strReason = string.Empty;
	public static bool isDangKy = false;
	public static bool hasBanker = false;
	public static int[] communityCards;
	public static string gameState = string.Empty;
	public static string gameName = string.Empty;
	public static string maxMoney = "0";
	public static string minMoney = "0";
	public static int betMoney = 0;
	public static int remainingTime;
	public static int totalTime;
	public static PluginMessageEvent evReconnect;
	public static int childIdRoom;
	public static string uuidBC = string.Empty;
	public static string uuidCurrent = string.Empty;
	public static bool enableSound = true;

	/// <summary>
	/// add vao dau
	/// </summary>
	/// <param name="value"></param>
	/// <returns></returns>
	public static string convertMoney(string value)
	{
		// Empty input comes back unchanged. A null value throws here, and non-numeric text throws
		// in Convert.ToInt64.
		if(!value.Equals(string.Empty))
		{
			// The "0,0" format always writes at least two digits, so 5 becomes "05", 0 becomes
			// "00" and 1234567 becomes "1,234,567".
			string tmp = Convert.ToInt64(value).ToString("0,0", CultureInfo.InvariantCulture);
			if(tmp.Length == 2)
			{
				// Parsing the two-character result back strips the padding, so "05" becomes "5"
				// and "00" becomes "0", while "12" stays "12".
				tmp = Convert.ToInt32(tmp) + string.Empty;
			}
			return tmp + " $";
		}
		else
		{
			return value;
		}
	}

	public static string convertMoneyNum(string value)
	{
		if(!value.Equals(string.Empty))
		{
			// Same formatting as convertMoney, but the number is returned without a currency
			// suffix.
			string tmp = Convert.ToInt64(value).ToString("0,0", CultureInfo.InvariantCulture);
			if(tmp.Length == 2)
			{
				tmp = Convert.ToInt32(tmp) + string.Empty;
			}
			return tmp;
		}
		else
		{
			return value;
		}
	}
}
