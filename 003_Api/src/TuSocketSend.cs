/*
 * Builds, without sending, ElectroServer 5 request messages for the game client: login and
 * registration, room and lobby creation or joins, chat, payments, and in-game moves for several
 * card-game plugins. Every method is static and keeps no state; each constructs a fresh request
 * object and returns it as an EsMessage for the caller to send. Most are PluginRequests whose
 * EsObject parameters use numeric string keys, with an integer under key "1" that differs from
 * method to method to tell requests for the same plugin apart. Room-scoped requests carry the room
 * and zone IDs the caller passes, and argument order varies: some methods take the zone first,
 * others the room.
 */
using System;
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
using System.Collections.Generic;
using Telsarex.Electroserver5.Api;

public class TuSocketSend {
		
	/// <summary>
	/// Parses value as a 64-bit integer, so non-numeric text throws, then groups thousands with
	/// commas whatever the device culture: "1234567" becomes "1,234,567", and "5" becomes "05"
	/// because the format has two digit placeholders.
	/// </summary>
	private static string convertMoney(string value)
	{
		Int64 temp = Convert.ToInt64(value);
		return temp.ToString("0,0", System.Globalization.CultureInfo.InvariantCulture);
	}
	/// <summary>
	/// Returns the MD5 digest of the UTF-8 bytes of input as 32 lowercase hex characters, two per
	/// byte via "x2"; login and regedit send this in place of the typed password.
	/// </summary>
	private static string GetMd5Hash(string input) { 

		MD5 md5 = System.Security.Cryptography.MD5.Create(); 
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes(input);
		byte[] hash = md5.ComputeHash(bytes); 
		StringBuilder sb = new StringBuilder(); 
		for (int i = 0; i < hash.Length; i++) 
		{ 
			sb.Append(hash[i].ToString("x2")); 
		} 
		return sb.ToString(); 

	}
		
	/// <summary>
	/// Key "1" is 1, then email, phone number, card type and card amount under keys "2" to "5";
	/// getListNhanThuong reuses this plugin with key "1" set to 2 and nothing else.
	/// </summary>
	public static EsMessage cashOut(string email, string numberphone, int cardtype, int cardmoney) 
	{
		PluginRequest req = new PluginRequest();
		req.PluginName = "CashOutPlugin";
		EsObject parameters = new EsObject();
		parameters.setInteger ("1", 1); 
		parameters.setString ("2", email); 
		parameters.setString ("3", numberphone); 
		parameters.setInteger ("4", cardtype); 
		parameters.setInteger ("5", cardmoney); 
		req.Parameters = parameters;
		return req;
	}
	public static EsMessage getListNhanThuong() 
	{
		Util.Log ("SEND NHAN THUONG ");
		PluginRequest req = new PluginRequest();
		req.PluginName = "CashOutPlugin";
		EsObject parameters = new EsObject();
		parameters.setInteger ("1", 2);
		req.Parameters = parameters;
		return req;
	}
	public static EsMessage getNewS(int type) 
	{
		// The caller's type goes straight into key "1"; no room, zone or other parameter is set.
		PluginRequest req = new PluginRequest();
		req.PluginName = "NewsGamePlugin";
		EsObject parameters = new EsObject();
		parameters.setInteger ("1", type);
		req.Parameters = parameters;
		return req;
	}
		
	//-------------------------------------
	public static EsMessage login (string userName, string pass)
	{
		LoginRequest req = new LoginRequest ();
		req.UserName = userName;
		req.Password = GetMd5Hash (pass);
		// zoneInfo rides along as a user variable on the login; its cpid, device and imei are
		// fixed literals here, whereas regedit takes device and imei from the caller.
		EsObject zoneInfo = new EsObject();
		zoneInfo.setInteger("cpid", 1);
		zoneInfo.setString("device", "window");
		zoneInfo.setString("imei", "testdevice");

		Dictionary<string, EsObject> userVariables = new Dictionary<string, EsObject>();
		userVariables.Add("zoneInfo", zoneInfo);
		req.UserVariables = userVariables;
		return req;
	}
	//-------------------------------------
	public static EsMessage joinChanngLobby(string nameLobby, string nameZone, string pluginName)
	{
		// Builds a CreateRoomRequest for the named room in the named zone with one plugin attached
		// whose handle and name are both pluginName; joinChannel below is identical except that
		// the plugin is fixed to LobbyPluginGold.
		CreateRoomRequest createRoomReq = new CreateRoomRequest ();
		createRoomReq.RoomName = nameLobby;
		createRoomReq.ZoneName = nameZone;
		List<PluginListEntry> plugins = new List<PluginListEntry>();
		PluginListEntry plugin = new PluginListEntry();
		plugin.ExtensionName="BigSkyGame";
		plugin.PluginHandle=pluginName;
		plugin.PluginName=pluginName;
		
		plugins.Add(plugin);
		createRoomReq.Plugins = plugins;
		return createRoomReq;
	}
	//---------------Login Plugin-----------------------------------
	public static EsMessage joinChannel(string nameChannel, string nameZone)
	{
		Util.Log ("SEND JOINCHANNEL ");
		CreateRoomRequest createRoomReq = new CreateRoomRequest ();
		createRoomReq.RoomName = nameChannel;
		createRoomReq.ZoneName = nameZone;
		
		List<PluginListEntry> plugins = new List<PluginListEntry>();
		PluginListEntry plugin = new PluginListEntry();
		plugin.ExtensionName="BigSkyGame";
		plugin.PluginHandle="LobbyPluginGold";
		plugin.PluginName="LobbyPluginGold";

		plugins.Add(plugin);
		createRoomReq.Plugins = plugins;
		return createRoomReq;
	}
	//---------------------------------------------------
	public static EsMessage regedit (string userName, string pass, string avatar,string infoCurrentDevice, string emei)
	{
		// Registration reuses LoginRequest; the "register" user variable in place of "zoneInfo"
		// sets it apart, and repass holds the same hash as Password, so the two always match.
		LoginRequest req = new LoginRequest ();
		req.UserName = userName;
		req.Password = GetMd5Hash (pass);
		EsObject register = new EsObject();
		register.setString("repass", GetMd5Hash (pass));
		register.setInteger("cpid", 1);
		register.setString("imei", emei);
		register.setString("avaType", avatar);
		register.setString("device", infoCurrentDevice);
		Dictionary<string, EsObject> userVariables = new Dictionary<string, EsObject>();
		userVariables.Add("register", register);
		req.UserVariables = userVariables;
		return req;
	}

	public static EsMessage joinLobbyWithRoomID(int roomID, int zoneID, string nameLobby, string namePluginUpdate)
	{
		// Targets LobbyPlugin in an existing room by ID, with the lobby name under key "9" and the
		// plugin name under key "11"; JoinGame builds the same layout but lets the caller choose
		// the plugin.
		PluginRequest pReq = new PluginRequest();
		pReq.RoomId = roomID;
		pReq.ZoneId = zoneID;
		pReq.PluginName = "LobbyPlugin";
		EsObject a = new EsObject ();
		a.setInteger ("1", 1);
		a.setString("9", nameLobby);
		a.setString("11", namePluginUpdate);
		pReq.Parameters = a;
		return pReq;

	}
	//========update with new lib===================
	public static EsMessage createRoom()
	{
		// The same 5000 is sent as text under keys "2", "3" and "4", whereas createRoomWith
		// derives key "4" from its bet.
		int tt = 5000;
		EsObject obj = new EsObject ();
		obj.setString ("1", "Room3tru");
		obj.setString ("2", "" +tt);
		obj.setString ("3", "" +tt);
		obj.setString ("4", "" +tt);
		obj.setInteger ("5", 0);
		obj.setBoolean ("6", false);
		obj.setString ("8", "Lobby1");
		return new QuickJoinGameRequest { GameDetails = obj, CreateOnly = true };

	}
	
	public static EsMessage joinRoom(int gameID, string pass)
	{
		// Joins by game ID; pass is sent as given, not hashed.
		return new JoinGameRequest { GameId = gameID, Password = pass}; 
	}
		
	public static EsMessage startGameWithZoomID(int roomID, int zoneID, string namePlugin)
	{
		// Arguments here are room then zone; pingpongWithZoneID just below takes the zone first.
		PluginRequest pReq = new PluginRequest ();
		pReq.RoomId = roomID;
		pReq.ZoneId = zoneID;
		pReq.PluginName = namePlugin;
		EsObject a = new EsObject ();
		a.setInteger ("1", 1);
		pReq.Parameters = a;
		return pReq;
	}
	public static EsMessage pingpongWithZoneID(int zoneID, int roomID,string namePlugin)
	{
		PluginRequest pluginRequest2 = new PluginRequest ();
		pluginRequest2.RoomId = roomID;
		pluginRequest2.ZoneId = zoneID;
		pluginRequest2.PluginName = namePlugin;
		EsObject params13 = new EsObject ();
		// Key "1001" holds 1001 and there is no key "1", unlike the other plugin requests in this
		// class.
		params13.setInteger ("1001", 1001);
		pluginRequest2.Parameters = params13;
		return pluginRequest2;
	}

	public static EsMessage leaveRoomWithZoneID(int zoneId, int roomId){
		Util.Log("SEND OUT " );
		// Zone comes first in the arguments, but each ID is assigned to its matching field.
		LeaveRoomRequest leaveReq = new LeaveRoomRequest ();
		leaveReq.RoomId = roomId;
		leaveReq.ZoneId = zoneId;
		return leaveReq;
	}
	
	public static EsMessage logout()
	{
		LogOutRequest logoutReq = new LogOutRequest ();
		return logoutReq;
	}
	//----------------------------------------------------------------
	//Send Message Play tienlen
	public static EsMessage danhBai(int []arrCard, int zoneID, int roomID)
	{
		// Takes the card array before zone and room; the cards go under key "5" with key "1" set
		// to 2 for DemLaPlugin.
		PluginRequest danhBaiReq = new PluginRequest ();
		danhBaiReq.RoomId = roomID;
		danhBaiReq.ZoneId = zoneID;
		danhBaiReq.PluginName = "DemLaPlugin";
		EsObject a = new EsObject ();
		a.setInteger ("1", 2);
		a.setIntegerArray ("5", arrCard);
		danhBaiReq.Parameters = a;
		return danhBaiReq;
	}
	public static EsMessage quytWithZoneID(int zoneID, int roomID)
	{
		// Fixed to DemLaPlugin; the three-argument overload below sends the same code 105 to
		// whatever plugin name it is given, and quytBaCayWithZoneID sends it to O3CPlugin.
		PluginRequest quyt = new PluginRequest ();
		quyt.RoomId = roomID;
		quyt.ZoneId = zoneID;
		quyt.PluginName = "DemLaPlugin";
		EsObject a = new EsObject ();
		a.setInteger ("1", 105);
		quyt.Parameters = a;
		return quyt;
	}
	public static EsMessage boLuot(int roomID, int zoneID)
	{
		PluginRequest boluot = new PluginRequest ();
		boluot.RoomId = roomID;
		boluot.ZoneId = zoneID;
		boluot.PluginName = "DemLaPlugin";
		EsObject a = new EsObject ();
		a.setInteger ("1", 3);
		boluot.Parameters = a;
		return boluot;
	}
	/// <summary>
	/// Code 34 with the player name under key "51" is the same layout kickBacayWithRoomID sends,
	/// but here it goes to DemLaPlugin.
	/// </summary>
	public static EsMessage kickPlayer(string namePlayer,int roomID, int zoneID)
	{
		//1_int:34_str:51_{"kickPlayer"}
		PluginRequest kick = new PluginRequest ();
		kick.RoomId = roomID;
		kick.ZoneId = zoneID;
		kick.PluginName = "DemLaPlugin";
		EsObject a = new EsObject ();
		a.setInteger ("1", 34);
		a.setString ("51", namePlayer);
		kick.Parameters = a;
		return kick;
	}
	//----chat rong pho----
	//mobile
	public static EsMessage chatInRoomWithRoomId (int roomId, int zoneId, string message) {

		// Room chat goes out as a PublicMessageRequest instead of a plugin call, so no EsObject
		// parameters are built.
		return new PublicMessageRequest { RoomId = roomId, ZoneId = zoneId, Message =message };
	}

	public static EsMessage quytWithZoneID(int zoneID, int roomID, string roomName)
	{
		PluginRequest quyt = new PluginRequest ();
		quyt.RoomId = roomID;
		quyt.ZoneId = zoneID;
		// roomName is used as the plugin name, so this one method can send code 105 to any plugin.
		quyt.PluginName = roomName;
		EsObject a = new EsObject ();
		a.setInteger ("1", 105);
		quyt.Parameters = a;
		return quyt;
	}
	public static EsMessage quytBaCayWithZoneID(int zoneID, int roomID, string roomName)
	{
		PluginRequest quyt = new PluginRequest ();
		quyt.RoomId = roomID;
		quyt.ZoneId = zoneID;
		quyt.PluginName = "O3CPlugin";
		EsObject a = new EsObject ();
		a.setInteger ("1", 105);
		quyt.Parameters = a;
		return quyt;
	}
	//---via phom----------- Update
	public static EsMessage betBacay(int roomID, int zoneID, string money)
	{ 
		PluginRequest quyt = new PluginRequest ();
		quyt.RoomId = roomID;
		quyt.ZoneId = zoneID;
		quyt.PluginName = "O3CPlugin";
		EsObject a = new EsObject ();
		a.setInteger ("1", 40);
		// Amounts travel as strings under key "25", as in keCua and diDem, so whatever text the
		// caller formats is what the server receives.
		a.setString ("25", money);
		quyt.Parameters = a;
		return quyt;
	}
	public static EsMessage keCua(int roomID, int zoneID, string money, string player)
	{ 
		PluginRequest quyt = new PluginRequest ();
		quyt.RoomId = roomID;
		quyt.ZoneId = zoneID;
		quyt.PluginName = "O3CPlugin";
		EsObject a = new EsObject ();
		a.setInteger ("1", 45);
		a.setString ("51", player);
		a.setString ("25", money);
		quyt.Parameters = a;
		return quyt;
	}
	public static EsMessage diDem(int roomID, int zoneID, string money, string player, int request)
	{ 
		PluginRequest quyt = new PluginRequest ();
		quyt.RoomId = roomID;
		quyt.ZoneId = zoneID;
		quyt.PluginName = "O3CPlugin";
		EsObject a = new EsObject ();
		a.setInteger ("1", 46);
		// The player goes under key "75" here rather than "51" as in keCua, and the caller's
		// request integer goes under "65".
		a.setString ("75", player);
		a.setInteger ("65", request);
		a.setString ("25", money);
		quyt.Parameters = a;
		return quyt;
	}
	public static EsMessage thitGa(int roomID, int zoneID, string money)
	{ 
		PluginRequest quyt = new PluginRequest ();
		quyt.RoomId = roomID;
		quyt.ZoneId = zoneID;
		quyt.PluginName = "O3CPlugin";
		EsObject a = new EsObject ();
		a.setInteger ("1", 49);
		// The amount uses key "44" rather than the "25" used by the other O3CPlugin betting
		// requests.
		a.setString ("44", money);
		quyt.Parameters = a;
		return quyt;
	}

	public static EsMessage latBai(int roomID, int zoneID)
	{ 
		PluginRequest quyt = new PluginRequest ();
		quyt.RoomId = roomID;
		quyt.ZoneId = zoneID;
		quyt.PluginName = "O3CPlugin";
		EsObject a = new EsObject ();
		a.setInteger ("1", 43);
		quyt.Parameters = a;
		return quyt;
	}
	public static EsMessage changeBetting(int roomID, int zoneID, string moneyNew)
	{ 
		PluginRequest quyt = new PluginRequest ();
		quyt.RoomId = roomID;
		quyt.ZoneId = zoneID;
		quyt.PluginName = "O3CPlugin";
		EsObject a = new EsObject ();
		a.setInteger ("1", 30);
		// The new bet goes under the named key "bet" rather than a numeric key.
		a.setString ("bet", moneyNew);
		quyt.Parameters = a;
		return quyt;
	}
	public static EsMessage agreeOrNotChangBetting(int roomID, int zoneID, bool cofirm)
	{ 
		PluginRequest quyt = new PluginRequest ();
		quyt.RoomId = roomID;
		quyt.ZoneId = zoneID;
		quyt.PluginName = "O3CPlugin";
		EsObject a = new EsObject ();
		// This request and moiChoiBaCay select their action with a string under "action" instead
		// of an integer under "1"; the confirmation flag uses "104", the same text as the action
		// value, as its key.
		a.setString ("action", "104");
		a.setBoolean ("104", cofirm);
		quyt.Parameters = a;
		return quyt;
	}
	public static EsMessage moiChoiBaCay(int roomID, int zoneID, string looby)
	{ 
		PluginRequest quyt = new PluginRequest ();
		quyt.RoomId = roomID;
		quyt.ZoneId = zoneID;
		quyt.PluginName = "O3CPlugin";
		EsObject a = new EsObject ();
		a.setString ("action", "getListUserInLobby");
		a.setString ("lobbyName", looby);
		quyt.Parameters = a;
		return quyt;
	}
	//---plugin phom---------
	public static EsMessage danhBaiPhom(int card,int zoneID, int roomID) 
	{
		PluginRequest danhBaiReq = new PluginRequest ();
		danhBaiReq.RoomId = roomID;
		danhBaiReq.ZoneId = zoneID;
		danhBaiReq.PluginName = "PhomPlugin";
		EsObject a = new EsObject ();
		a.setInteger ("1", 2);
		// Phom sends one card integer under key "7", whereas danhBai for DemLaPlugin sends an
		// array under "5"; the argument order is again zone before room.
		a.setInteger ("7", card);
		danhBaiReq.Parameters = a;
		return danhBaiReq;
	}
	public static EsMessage bocBai(int roomID,int zoneID)
	{
		PluginRequest danhBaiReq = new PluginRequest ();
		danhBaiReq.RoomId = roomID;
		danhBaiReq.ZoneId = zoneID;
		danhBaiReq.PluginName = "PhomPlugin";
		EsObject a = new EsObject ();
		a.setInteger ("1", 3);
		danhBaiReq.Parameters = a;
		return danhBaiReq;
	}
	public static EsMessage anBai(int roomID,int zoneID)
	{
		PluginRequest danhBaiReq = new PluginRequest ();
		danhBaiReq.RoomId = roomID;
		danhBaiReq.ZoneId = zoneID;
		danhBaiReq.PluginName = "PhomPlugin";
		EsObject a = new EsObject ();
		a.setInteger ("1", 4);
		danhBaiReq.Parameters = a;
		return danhBaiReq;
	}
	public static EsMessage haBai(int roomID,int zoneID, int[] arrPhom)
	{
		PluginRequest danhBaiReq = new PluginRequest ();
		danhBaiReq.RoomId = roomID;
		danhBaiReq.ZoneId = zoneID;
		danhBaiReq.PluginName = "PhomPlugin";
		EsObject a = new EsObject ();
		a.setInteger ("1", 7);
		// All cards go in one call under key "13"; guiBai sends its array under key "30" instead.
		a.setIntegerArray ("13", arrPhom);
		danhBaiReq.Parameters = a;
		return danhBaiReq;
	}
	public static EsMessage uDi(int roomID,int zoneID)
	{
		PluginRequest danhBaiReq = new PluginRequest ();
		danhBaiReq.RoomId = roomID;
		danhBaiReq.ZoneId = zoneID;
		danhBaiReq.PluginName = "PhomPlugin";
		EsObject a = new EsObject ();
		a.setInteger ("1", 9);
		danhBaiReq.Parameters = a;
		return danhBaiReq;
	}
	public static EsMessage guiBai(int roomID,int zoneID, int []arrCard)
	{
		PluginRequest danhBaiReq = new PluginRequest ();
		danhBaiReq.RoomId = roomID;
		danhBaiReq.ZoneId = zoneID;
		danhBaiReq.PluginName = "PhomPlugin";
		EsObject a = new EsObject ();
		a.setInteger ("1", 8);
		a.setIntegerArray ("30", arrCard);
		danhBaiReq.Parameters = a;
		return danhBaiReq;
	}
	////////////
	public static EsMessage moiChoiTienLenWithRoomID(int roomID,int zoneID, string looby)
	{
		PluginRequest danhBaiReq = new PluginRequest ();
		danhBaiReq.RoomId = roomID;
		danhBaiReq.ZoneId = zoneID;
		danhBaiReq.PluginName = "DemLaPlugin";
		EsObject a = new EsObject ();
		a.setInteger ("1", 32);
		// Keys are matched as exact strings: this invite and the Phom and Lieng ones use
		// "loobyName", while moiChoiBaCay uses "lobbyName".
		a.setString ("loobyName", looby);
		danhBaiReq.Parameters = a;
		return danhBaiReq;
	}
	public static EsMessage moiChoiPhomWithRoomID(int roomID,int zoneID, string looby)
	{
		PluginRequest danhBaiReq = new PluginRequest ();
		danhBaiReq.RoomId = roomID;
		danhBaiReq.ZoneId = zoneID;
		danhBaiReq.PluginName = "PhomPlugin";
		EsObject a = new EsObject ();
		a.setInteger ("1", 28);
		a.setString ("loobyName", looby);
		danhBaiReq.Parameters = a;
		return danhBaiReq;
	}
	///////////////liengplugin/////////
	public static EsMessage toWithRoomID(int roomID,int zoneID,string money)
	{
		PluginRequest danhBaiReq = new PluginRequest ();
		danhBaiReq.RoomId = roomID;
		danhBaiReq.ZoneId = zoneID;
		danhBaiReq.PluginName = "LiengPlugin";
		EsObject a = new EsObject ();
		a.setInteger ("1", 5);
		// For LiengPlugin key "5" holds the amount as a string, the same key under which danhBai
		// sends cards to DemLaPlugin; a key's meaning depends on the plugin.
		a.setString ("5", money);
		danhBaiReq.Parameters = a;
		return danhBaiReq;
	}
	public static EsMessage upBoWithRoomID(int roomID,int zoneID)
	{
		PluginRequest danhBaiReq = new PluginRequest ();
		danhBaiReq.RoomId = roomID;
		danhBaiReq.ZoneId = zoneID;
		danhBaiReq.PluginName = "LiengPlugin";
		EsObject a = new EsObject ();
		a.setInteger ("1", 4);
		danhBaiReq.Parameters = a;
		return danhBaiReq;
	}
	public static EsMessage moiChoiLiengWithRoomID(int roomID,int zoneID, string looby)
	{
		PluginRequest danhBaiReq = new PluginRequest ();
		danhBaiReq.RoomId = roomID;
		danhBaiReq.ZoneId = zoneID;
		danhBaiReq.PluginName = "LiengPlugin";
		EsObject a = new EsObject ();
		a.setInteger ("1", 23);
		a.setString ("loobyName", looby);
		danhBaiReq.Parameters = a;
		return danhBaiReq;
	}
	//kick lieng
	public static EsMessage kickLiengWithRoomID(int roomID,int zoneID, string playerName)
	{
		// Each plugin has its own kick layout: Lieng uses code 27 with the name under "57",
		// O3CPlugin 34 with "51", and PhomPlugin 27 with "9".
		PluginRequest danhBaiReq = new PluginRequest ();
		danhBaiReq.RoomId = roomID;
		danhBaiReq.ZoneId = zoneID;
		danhBaiReq.PluginName = "LiengPlugin";
		EsObject a = new EsObject ();
		a.setInteger ("1", 27);
		a.setString ("57", playerName);
		danhBaiReq.Parameters = a;
		return danhBaiReq;
	}
	public static EsMessage kickBacayWithRoomID(int roomID,int zoneID, string playerName)
	{
		PluginRequest danhBaiReq = new PluginRequest ();
		danhBaiReq.RoomId = roomID;
		danhBaiReq.ZoneId = zoneID;
		danhBaiReq.PluginName = "O3CPlugin";
		EsObject a = new EsObject ();
		a.setInteger ("1", 34);
		a.setString ("51", playerName);
		
		danhBaiReq.Parameters = a;
		return danhBaiReq;
	}
	public static EsMessage kickPhomWithRoomID(int roomID,int zoneID, string playerName)
	{
		PluginRequest danhBaiReq = new PluginRequest ();
		danhBaiReq.RoomId = roomID;
		danhBaiReq.ZoneId = zoneID;
		danhBaiReq.PluginName = "PhomPlugin";
		EsObject a = new EsObject ();
		a.setInteger ("1", 27);
		a.setString ("9", playerName);
		danhBaiReq.Parameters = a;
		return danhBaiReq;
	}
	public static EsMessage napTienWithSerial(string serial, string number, string prodiver)
	{
		PluginRequest napThe = new PluginRequest ();
		// Serial, number and provider go as strings under keys "1" to "3" and key "4" carries
		// Constant.CP; no room or zone is set, so the request is not tied to a game room.
		napThe.PluginName = "PayDirectPlugin";
		EsObject a = new EsObject ();
		a.setString ("1", serial);
		a.setString ("2", number);
		a.setString ("3", prodiver);
		a.setInteger ("4", Constant.CP);
		napThe.Parameters = a;
		return napThe;
	}
	public static EsMessage doiTheWithEmail(string email, string phone, int cardType, int moneyCard)
	{
		PluginRequest changeCard = new PluginRequest ();
		// Same parameter layout as cashOut, but the plugin name is written "CashoutPlugin"; plugin
		// names are sent as exact strings.
		changeCard.PluginName = "CashoutPlugin";
		EsObject a = new EsObject();
		a.setInteger ("1", 1);
		a.setString ("2", email);
		a.setString ("3", phone);
		a.setInteger ("4", cardType);
		a.setInteger ("5", moneyCard);
		changeCard.Parameters = a;
		return changeCard;
	}
	public static EsMessage getListCard() 
	{
		Util.Log ("SEND LIST CARD ");
		PluginRequest req = new PluginRequest();
		req.PluginName = "GetCashoutItemsPlugin";
		EsObject parameters = new EsObject();
		// getListCard and getListItem differ only in key "1", 1 versus 2, and in their log text.
		parameters.setInteger ("1", 1);
		req.Parameters = parameters;
		return req;
	}
	public static EsMessage getListItem() 
	{
		Util.Log ("SEND LIST ITEM ");
		PluginRequest req = new PluginRequest();
		req.PluginName = "GetCashoutItemsPlugin";
		EsObject parameters = new EsObject();
		parameters.setInteger ("1", 2);
		req.Parameters = parameters;
		return req;
	}
	public static EsMessage createRoomWith(string namePlugin,string nameZone, string typeLobby, long betBase, string pass)
	{
		EsObject obj = new EsObject ();
		obj.setString ("1", typeLobby);
		// Keys "2" and "3" get betBase and key "4" a thousand times it, all as text: betBase 500
		// gives "500", "500" and "500000".
		obj.setString ("2", "" + betBase);
		obj.setString ("3", "" + betBase);
		obj.setString ("4", "" + (betBase * 1000));
		obj.setInteger ("5", 0);
		// Key "6" is true exactly when a non-empty password is given; a null pass throws here
		// because Equals is called on it.
		if (pass.Equals (string.Empty)) {
			obj.setBoolean ("6", false);
		}else {
			obj.setBoolean ("6", true);
		}
		// typeLobby fills both key "1" and key "8", where createRoom puts different literals in
		// them.
		obj.setString ("8", typeLobby);
		// GameType names the server game plugin and ZoneName the zone; pass goes out as Password
		// alongside the key "6" flag derived from it.
		return new QuickJoinGameRequest{GameType = namePlugin,ZoneName = nameZone, Password = pass, GameDetails = obj, CreateOnly = true};
	}
	public static EsMessage JoinGame(string pluginType,string pluginName, int roomId, int zoneId, string roomName)
	{
		Util.Log ("SEND REQUEST  -- PLUGINTYPE " +pluginType +" -- pluginName " +pluginName +" -- roomId " +roomId +" -- roomName " +roomName);

		PluginRequest pReq = new PluginRequest();
		pReq.RoomId = roomId;
		pReq.ZoneId = zoneId;
		// pluginType, not pluginName, addresses the request; pluginName travels as data under key
		// "11", the same layout joinLobbyWithRoomID sends.
		pReq.PluginName = pluginType;

		EsObject a = new EsObject ();
		a.setInteger ("1", 1);
		a.setString("9", roomName);
		a.setString("11", pluginName);

		pReq.Parameters = a;
		
		return pReq;
	}
}
