/*
 * Builds the outgoing requests a client sends over the Electroserver5 API, one static factory
 * method per server action. Each public method creates a new EsMessage, fills it from its
 * arguments, the Constant and GameInfo statics and fixed codes, and returns it without sending it,
 * so the caller must send it. Most results are PluginRequest objects: a server plugin chosen by
 * name, an EsObject of parameters under short string keys and, when zone and room ids are given,
 * those ids. NodePlugin actions usually carry "cmd" 30 with a sub-action under "28". The login
 * builders clear the shared GameInfo.isDangKy flag and regedit sets it, while the lucky-cycle
 * builders read GameInfo.gameName, zoneID and roomID to choose where their request goes. Passwords
 * go through GetMd5Hash before they are placed on a request.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Telsarex.Electroserver5.Api;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// All members are static, so callers use the type directly and never need an instance; the
/// constructor does nothing.
/// </summary>
public class PelviRexBussinessMessage : MonoBehaviour {
	public PelviRexBussinessMessage () {

    }

    

	/// <summary>
	/// Returns a PingRequest with no fields set; it carries no zone, room or payload.
	/// </summary>
	public static EsMessage pingElec() {
		PingRequest request = new PingRequest();
		return request;
	}

	/// <summary>
	/// Returns the MD5 digest of the UTF-8 bytes of input as lowercase hex. The 16 digest bytes
	/// become exactly 32 characters; for example, the bytes 0x0A and 0xFF become "0a" and "ff".
	/// login, regedit and changePass call it, so the server only ever gets this hex form of a
	/// password, never the plain text. A null input throws from Encoding.UTF8.GetBytes before any
	/// hashing.
	/// </summary>
	private static string GetMd5Hash(string input)
	{
		// Create a new instance of the MD5 hash algorithm.
		MD5 md5Hasher = MD5.Create();

		// Convert the input string to a byte array and compute the hash.
		byte[] data = md5Hasher.ComputeHash(Encoding.UTF8.GetBytes(input));

		// Create a new Stringbuilder to collect the bytes
		// and create a string.
		StringBuilder sBuilder = new StringBuilder();

		// Loop through each byte of the hashed data 
		// and format each one as a hexadecimal string.
		for (int i = 0; i < data.Length; i++)
		{
			// "x2" pads every byte to two digits, which keeps the result at a fixed length:
			// without the padding, byte 5 would give "5" and the string length would depend on the
			// data.
			sBuilder.Append(data[i].ToString("x2"));
		}

		// Return the hexadecimal string.
		return sBuilder.ToString();
	}

	/// <summary>
	/// Picks the target by numeric zone and room ids, while joinZone picks it by names; the caller
	/// must pass ids that are already known.
	/// </summary>
	public static EsMessage joinZoneNew(int ZoneId, int RoomId){
		return new JoinRoomRequest () {
			ZoneId = ZoneId,
			RoomId = RoomId
		};
	}

	/// <summary>
	/// Builds the same LeaveRoomRequest as leaveRoomWithZoneID, but logs through
	/// UnityEngine.Debug.Log directly rather than Util.Log.
	/// </summary>
	public static EsMessage leaveZoneNew(int ZoneId, int RoomId){
		Debug.Log ("leave zone Old " + ZoneId + "rooo" + RoomId);
		return new LeaveRoomRequest () {
			ZoneId = ZoneId,
			RoomId = RoomId
		}; 
	}

    /// <summary>
    /// Sends a flat EsObject with the fixed marker 1 under "1", then the contact fields and the
    /// card type and amount under "2" to "5". Unlike chuyenKhoan, it has no "cmd" key and no nested
    /// "data" object. The plugin name here is written "CashOutPlugin", with a capital O, and the
    /// server gets it exactly as written.
    /// </summary>
    public static EsMessage cashOut(String email,String numberphone,int cardtype,int cardmoney) {
        PluginRequest req = new PluginRequest();
        req.PluginName = "CashOutPlugin";
        EsObject obj = new EsObject();
        obj.setInteger("1", 1);
        obj.setString("2", email);
        obj.setString("3", numberphone);
        obj.setInteger("4", cardtype);
        obj.setInteger("5", cardmoney);
        req.Parameters = obj;
        return req;
    }

	/// <summary>
	/// Nests the transfer fields under "data", inside a root that carries "cmd" 500, and puts 3
	/// under "1" where cashOut puts 1. The argument order does not follow the key order:
	/// numberBankAcc goes to "5" and ownerAcc to "6", so check the keys when adding or reordering
	/// parameters.
	/// </summary>
	public static EsMessage chuyenKhoan(String ownerAcc, String numberBankAcc, String nameOrCodeBank, String agency, String numberphone, int itemID) {
        PluginRequest req = new PluginRequest();
        req.PluginName = "CashoutPlugin";
        
        EsObject root = new EsObject();
        root.setInteger("cmd", 500);

        EsObject obj = new EsObject();
        obj.setInteger("1", 3);
        // Slot "2" is always sent, as an empty string, so the nested object has every key from "1"
        // to "8".
        obj.setString("2", string.Empty);
        obj.setString("3", numberphone);
        obj.setInteger("4", itemID);
        obj.setString("5", numberBankAcc);
        obj.setString("6", ownerAcc);
        obj.setString("7", nameOrCodeBank);
        obj.setString("8", agency);
        
        root.setEsObject("data", obj);
        req.Parameters = root;
        return req;
    }

    /// <summary>
    /// Uses the common NodePlugin form: the request is scoped to the given zone and room, "cmd" is
    /// 30 and the sub-action under "28" is 1. The many builders below that share this form differ
    /// only in the "28" value and any extra keys.
    /// </summary>
    public static EsMessage pingPong(int ZONE_ID, int ROOM_ID)
    {
        PluginRequest dang_ky = new PluginRequest();
        dang_ky.PluginName = "NodePlugin";
        dang_ky.ZoneId = ZONE_ID;
        dang_ky.RoomId = ROOM_ID;
        EsObject obj2 = new EsObject();
        obj2.setInteger("cmd", 30);
        obj2.setInteger("28", 1);
        dang_ky.Parameters = obj2;
        return dang_ky;
    }

    /// <summary>
    /// Has no zone or room, so the request is not tied to any room. It uses "cmd" 501 on the same
    /// "CashoutPlugin" name as chuyenKhoan.
    /// </summary>
    public static EsMessage getListNhanThuong()
    {
        Util.Log("SEND NHAN THUONG ");
        PluginRequest dang_ky = new PluginRequest();
        dang_ky.PluginName = "CashoutPlugin";
        EsObject obj = new EsObject();
        obj.setInteger("cmd", 501);
        dang_ky.Parameters = obj;
        return dang_ky;
    }
    /// <summary>
    /// Uses "cmd" 7 itself, with no "28" sub-action. The log labels the numeric room id as a room
    /// name.
    /// </summary>
    public static EsMessage getListGameXocDia(int ZONE_ID, int ROOM_ID)
    {
        Util.Log("SEND getListGameXocDia " + ZONE_ID + " ROOM NAME " + ROOM_ID);
        PluginRequest request = new PluginRequest();
        request.PluginName = "NodePlugin";
        request.ZoneId = ZONE_ID;
        request.RoomId = ROOM_ID;
        EsObject obj = new EsObject();
        obj.setInteger("cmd", 7);
        request.Parameters = obj;
        return request;
    }
    /// <summary>
    /// Puts the child id under "3" with "cmd" 1. joinChild (cmd 12) and joinGameByChild (cmd 3) use
    /// the same "3" key, so only the cmd value tells these three requests apart.
    /// </summary>
    public static EsMessage joinGameXocDia(int ZONE_ID, int ROOM_ID, int CHILD_ID)
    {
        Util.Log("SEND joinGameXocDia " + ZONE_ID + " ROOM NAME " + ROOM_ID);

        PluginRequest request = new PluginRequest();
        request.PluginName = "NodePlugin";
        request.ZoneId = ZONE_ID;
        request.RoomId = ROOM_ID;

        EsObject obj = new EsObject();
        obj.setInteger("cmd", 1);
        obj.setInteger("3", CHILD_ID);
        request.Parameters = obj;

        return request;
    }
    /// <summary>
    /// Sends "cmd" 3, the same value as joinGameByChild, but with no child id under "3"; the only
    /// difference between the two requests is whether that key is present.
    /// </summary>
    public static EsMessage playNowGameXocDia(int ZONE_ID, int ROOM_ID)
    {
        Util.Log("SEND playNowGameXocDia " + ZONE_ID + " ROOM NAME " + ROOM_ID);

        PluginRequest request = new PluginRequest();
        request.PluginName = "NodePlugin";
        request.ZoneId = ZONE_ID;
        request.RoomId = ROOM_ID;

        EsObject obj = new EsObject();
        obj.setInteger("cmd", 3);
        request.Parameters = obj;

        return request;
    }
    /// <summary>
    /// The xoc dia sub-actions under "28" in this class are 16 (datCuocXocDia), 18 (here), 19
    /// (banCuaXocDia), 20 (xinCaiXocDia), 21 (huyCaiXocDia) and 22 (getUserXocDia); all of them use
    /// "cmd" 30 on NodePlugin.
    /// </summary>
    public static EsMessage huyCuocXocDia(int ZONE_ID, int ROOM_ID)
    {
        Util.Log("SEND HỦY CƯỢC");
        PluginRequest request = new PluginRequest();
        request.PluginName = "NodePlugin";
        request.ZoneId = ZONE_ID;
        request.RoomId = ROOM_ID;

        EsObject obj = new EsObject();
        obj.setInteger("cmd", 30);
        obj.setInteger("28", 18);
        request.Parameters = obj;

        return request;
    }
    public static EsMessage xinCaiXocDia(int ZONE_ID, int ROOM_ID)
    {
        Util.Log("SEND XinCaiXocDia");
        PluginRequest request = new PluginRequest();
        request.PluginName = "NodePlugin";
        request.ZoneId = ZONE_ID;
        request.RoomId = ROOM_ID;

        EsObject obj = new EsObject();
        obj.setInteger("cmd", 30);
        obj.setInteger("28", 20);
        request.Parameters = obj;

        return request;
    }
    public static EsMessage huyCaiXocDia(int ZONE_ID, int ROOM_ID)
    {
        Util.Log("SEND HUYCaiXocDia");
        PluginRequest request = new PluginRequest();
        request.PluginName = "NodePlugin";
        request.ZoneId = ZONE_ID;
        request.RoomId = ROOM_ID;

        EsObject obj = new EsObject();
        obj.setInteger("cmd", 30);
        obj.setInteger("28", 21);
        request.Parameters = obj;

        return request;
    }
    /// <summary>
    /// Adds the caller's integer array under "63" next to sub-action 19. The array goes in as
    /// given, with no length or content checks here.
    /// </summary>
    public static EsMessage banCuaXocDia(int ZONE_ID, int ROOM_ID , int[] transfer)
    {
        Util.Log("SEND BÁN CUAQW");
        PluginRequest request = new PluginRequest();
        request.PluginName = "NodePlugin";
        request.ZoneId = ZONE_ID;
        request.RoomId = ROOM_ID;

        EsObject obj = new EsObject();
        obj.setInteger("cmd", 30);
        obj.setInteger("28", 19);
        obj.setIntegerArray("63", transfer);
        request.Parameters = obj;

        return request;
    }
    /// <summary>
    /// Puts the bet array under "b". changeBetInRoom also uses "b", but for a single integer, so
    /// what a key holds depends on the sub-action it travels with.
    /// </summary>
    public static EsMessage datCuocXocDia(int ZONE_ID, int ROOM_ID,int[] betting)
    {
        Util.Log("SEND datCuocXocDia" + ZONE_ID + " ROOM NAME " + ROOM_ID);

        PluginRequest request = new PluginRequest();
        request.PluginName = "NodePlugin";
        request.ZoneId = ZONE_ID;
        request.RoomId = ROOM_ID;

        EsObject obj = new EsObject();
        obj.setInteger("cmd", 30);
        obj.setInteger("28", 16);
        obj.setIntegerArray("b", betting);
        request.Parameters = obj;

        return request;
    }

    public static EsMessage getUserXocDia(int ZONE_ID, int ROOM_ID)
    {
        Util.Log("SEND getUserXocDia" + ZONE_ID + " ROOM NAME " + ROOM_ID);

        PluginRequest request = new PluginRequest();
        request.PluginName = "NodePlugin";
        request.ZoneId = ZONE_ID;
        request.RoomId = ROOM_ID;

        EsObject obj = new EsObject();
        obj.setInteger("cmd", 30);
        obj.setInteger("28", 22);
        request.Parameters = obj;

        return request;
    }

    /// <summary>
    /// Uses "cmd" 505 with the caller's type under "27". Key "27" also selects a type or list in
    /// getListTop, getListItem and the IAP builders.
    /// </summary>
    public static EsMessage getNewS(int type)
    {
        Util.Log("SEND TIN TƯC " + type);
        PluginRequest info = new PluginRequest();
        info.PluginName = "NewsPlugin";

        EsObject objectRoot = new EsObject();
        objectRoot.setInteger("cmd", 505);
        objectRoot.setInteger("27", type);
        info.Parameters = objectRoot;

        return info;
    }
	/// <summary>
	/// Clears the shared GameInfo.isDangKy flag before building, as loginQuick and loginFacebook
	/// also do; regedit is the only builder that sets it to true. The password is hashed with
	/// GetMd5Hash, and the log shows the user name and version but not the password. The client
	/// fields go into one EsObject: CP under "79", bundle id under "90", device "78", emei "77",
	/// version "89" and OS type "91".
	/// </summary>
	public static EsMessage login(String userName,String pass,String emei,String device,string version,int typeOS){
		GameInfo.isDangKy = false;
		Util.Log ("SEND LOGIN " + userName + " VERSION  "+ version + " BUNDLE "+ Constant.BUNDLE_ID  + "  CP "+ Constant.CP);
		LoginRequest request = new LoginRequest ();
		request.UserName = userName ;
		request.Password = GetMd5Hash(pass);
		EsObject objectAuth = new EsObject ();
		objectAuth.setInteger ("79", Constant.CP);
		objectAuth.setString ("90", Constant.BUNDLE_ID);
		objectAuth.setString ("78", device);
		objectAuth.setString ("77", emei);
		objectAuth.setString ("89", version);
		objectAuth.setInteger ("91", typeOS);

		// The single UserVariables key names the login mode: "zoneInfo" here, "quickPlay",
		// "facebook" or "register" in the other builders. Each builder adds exactly one entry to a
		// new dictionary, so Add cannot hit a duplicate key.
		Dictionary<String, EsObject> dictionary = new Dictionary<String, EsObject>();
		dictionary.Add("zoneInfo",objectAuth);
		
		request.UserVariables = dictionary;
		return request;
	}
	
	/// <summary>
	/// Sends the fixed text "default" as both user name and password, without hashing, so the
	/// account is identified only by the device fields under the "quickPlay" entry.
	/// </summary>
	public static EsMessage loginQuick(String emei,String device,string version,int typeOS){
		GameInfo.isDangKy = false;
		LoginRequest request = new LoginRequest ();
		request.UserName = "default";
		request.Password = "default";
		EsObject objectAuth = new EsObject ();
		objectAuth.setInteger ("79", Constant.CP);
		objectAuth.setString ("90", Constant.BUNDLE_ID);
		objectAuth.setString ("78", device);
		objectAuth.setString ("77", emei);
		objectAuth.setString ("89", version);
		objectAuth.setInteger ("91", typeOS);
		
		Dictionary<String, EsObject> dictionary = new Dictionary<String, EsObject>();
		dictionary.Add("quickPlay",objectAuth);
		
		request.UserVariables = dictionary;
		return request;
	}
	/// <summary>
	/// Creates a room by name in the named zone, with one plugin entry whose handle and name are
	/// both the caller's pluginName. joinChannel builds the same shape with "LobbyPluginGold"
	/// fixed.
	/// </summary>
	public static EsMessage joinChanngLobby1(String nameLobby,string nameZone,String pluginName){
		CreateRoomRequest request = new CreateRoomRequest ();
		request.RoomName = nameLobby;
		request.ZoneName = nameZone;
		List<PluginListEntry> listPlugintemp = new List<PluginListEntry> ();
		PluginListEntry pluginListEntry = new PluginListEntry ();
		pluginListEntry.ExtensionName = "BigSkyGame";
		pluginListEntry.PluginHandle = pluginName;
		pluginListEntry.PluginName = pluginName;
		listPlugintemp.Add (pluginListEntry);
		request.Plugins = listPlugintemp;
		return request;
		
	}
	/// <summary>
	/// Same as joinChanngLobby1 but with the plugin handle and name fixed; the caller supplies only
	/// the room and zone names.
	/// </summary>
	public static EsMessage joinChannel(String nameChannel, string nameZone){
		Util.Log ("SEND JOINCHANNEL ");
		CreateRoomRequest request = new CreateRoomRequest ();
		request.RoomName = nameChannel;
		request.ZoneName = nameZone;
		List<PluginListEntry> listPlugintemp = new List<PluginListEntry> ();
		PluginListEntry pluginListEntry = new PluginListEntry ();
		pluginListEntry.ExtensionName = "BigSkyGame";
		pluginListEntry.PluginHandle = "LobbyPluginGold";
		pluginListEntry.PluginName = "LobbyPluginGold";
		listPlugintemp.Add (pluginListEntry);
		request.Plugins = listPlugintemp;
		return request;
		
	}

	public static EsMessage joinWorldRoom(String zoneName, string roomName) {
		Util.Log ("SEND JOINWORLD ROOM " + zoneName + " ROOM NAME " + roomName);

		return new JoinRoomRequest () {
			ZoneName = "ROOT",
			RoomName = "World",
		};
	}

	/// <summary>
	/// Sends "cmd" 38 to BuddyManagerPlugin. Calling getListBubbyWithType(38) would build an
	/// identical request.
	/// </summary>
	public static EsMessage getlistFriends(){
		Util.Log ("SEND LIST FRIENS");
		PluginRequest request = new PluginRequest ();
		request.PluginName = "BuddyManagerPlugin";
		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 38);
		request.Parameters = obj;
		return request;
	}
	/// <summary>
	/// Not scoped to a room. The recipient name goes under "u" and the amount, as an int, under
	/// "6", so the amount is limited to the int range.
	/// </summary>
	public static EsMessage chuyenTien(String toName,int money ){
		Util.Log ("SEND  chuyenTien " + toName);
		PluginRequest request = new PluginRequest ();
		request.PluginName = "RemittancePlugin";
		EsObject obj  = new EsObject ();
		obj.setInteger ("cmd", 91);
		obj.setString ("u", toName);
		obj.setInteger ("6", money);
		request.Parameters = obj;
		return request;
	}
	/// <summary>
	/// Uses "cmd" 93 with the caller's text under "110" and no zone or room.
	/// </summary>
	public static EsMessage getUserChuyenTien(String text){
		Util.Log ("SEND  getUserChuyenTien");
		PluginRequest request = new PluginRequest ();
		request.PluginName = "RemittancePlugin";
		EsObject obj  = new EsObject ();
		obj.setInteger ("cmd", 93);
		obj.setString ("110", text);
		request.Parameters = obj;
		return request;
	}
	/// <summary>
	/// Sends chat as a NodePlugin command ("cmd" 92, text under "109") in the given room.
	/// chatInRoomWithRoomId instead uses the API's own PublicMessageRequest.
	/// </summary>
	public static EsMessage sendChatRoom(int ZONE_ID, int ROOM_ID,string content){
		Util.Log ("SEND  sendChatRoom");
		PluginRequest request = new PluginRequest ();
		request.PluginName = "NodePlugin";
		request.ZoneId = ZONE_ID;
		request.RoomId = ROOM_ID;
		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 92);
		obj.setString ("109", content);
		request.Parameters = obj;
		return request;
	}
	/// <summary>
	/// Joins by zone and room names; joinZoneNew is the numeric-id form.
	/// </summary>
	public static EsMessage joinZone(String zoneName, string roomName) {
		Util.Log ("SEND joinZone " + zoneName + " ROOM NAME " + roomName);
		
		return new JoinRoomRequest () {
			ZoneName = zoneName,
			RoomName = roomName,
		};
	}
	/// <summary>
	/// Uses "cmd" 12 with the child id under "3" in the given zone and room.
	/// </summary>
	public static EsMessage joinChild(int ZONE_ID, int ROOM_ID, int CHILD_ID) {
		Util.Log ("SEND JOIN CHILD " + ZONE_ID + " ROOM NAME " + ROOM_ID + " CHILD ID "+ CHILD_ID );

		PluginRequest request = new PluginRequest ();
		request.PluginName= "NodePlugin";
		request.ZoneId = ZONE_ID;
		request.RoomId = ROOM_ID;

		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 12);
		obj.setInteger ("3", CHILD_ID);
		request.Parameters = obj;
		
		return request;
	}
	

	/// <summary>
	/// Uses "cmd" 105 and adds the zone name under "z"; joinRoomACB sends the same cmd without "z".
	/// </summary>
	public static EsMessage joinGameACB(int ZONE_ID, int ROOM_ID,String zoneName) {
		Util.Log ("SEND JOIN CHILD " + ZONE_ID + " ROOM NAME " + ROOM_ID + " zoneName "+ zoneName );
		
		PluginRequest request = new PluginRequest ();
		request.PluginName= "NodePlugin";
		request.ZoneId = ZONE_ID;
		request.RoomId = ROOM_ID;
		
		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 105);
		obj.setString ("z", zoneName);

		request.Parameters = obj;
		
		return request;
	}
	/// <summary>
	/// Identical to joinGameACB except that it has no "z" key.
	/// </summary>
	public static EsMessage joinRoomACB(int ZONE_ID, int ROOM_ID) {
		Util.Log ("SEND JOIN CHILD " + ZONE_ID + " ROOM NAME " + ROOM_ID );
		
		PluginRequest request = new PluginRequest ();
		request.PluginName= "NodePlugin";
		request.ZoneId = ZONE_ID;
		request.RoomId = ROOM_ID;
		
		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 105);

		request.Parameters = obj;
		
		return request;
	}


	

	/// <summary>
	/// Uses "cmd" 3 with the child id under "3"; without that key it would be the playNowGameXocDia
	/// payload.
	/// </summary>
	public static EsMessage joinGameByChild(int ZONE_ID, int ROOM_ID,int CHILD_ID) {
		Util.Log ("SEND joinGameByChild " + ZONE_ID + " ROOM NAME " + ROOM_ID + " CHILD ID "+ CHILD_ID );

		PluginRequest request = new PluginRequest ();
		request.PluginName= "NodePlugin";
		request.ZoneId = ZONE_ID;
		request.RoomId = ROOM_ID;
		
		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 3);
		obj.setInteger ("3", CHILD_ID);
		request.Parameters = obj;
		
		return request;
	}

	/// <summary>
	/// Unlike the other NodePlugin builders, it uses a text "command" key with the value
	/// "joinOrCreate" instead of an integer "cmd". It also attaches an empty nested "config"
	/// object, so the key is present but has no entries.
	/// </summary>
	public static EsMessage joinOrCreateGame(int ZONE_ID, int ROOM_ID) {
		Util.Log ("SEND joinOrCreateGame" + ZONE_ID + " ROOM NAME " + ROOM_ID );

		PluginRequest request = new PluginRequest ();
		request.PluginName = "NodePlugin";
		request.ZoneId = ZONE_ID;
		request.RoomId = ROOM_ID;

		EsObject obj = new EsObject ();
		obj.setString ("command", "joinOrCreate");

		EsObject config = new EsObject ();
		obj.setEsObject ("config", config);
		request.Parameters = obj;

		return request;
	}

	/// <summary>
	/// UpdateUserInfoPlugin commands in this class are 507 (read, here), 508 (changeUserInfo) and
	/// 509 (changePass).
	/// </summary>
	public static EsMessage getUserInfo() {
		Util.Log ("SEND USER INFO ");
		PluginRequest info = new PluginRequest ();
		info.PluginName = "UpdateUserInfoPlugin";
		EsObject objectRoot = new EsObject ();
		objectRoot.setInteger ("cmd", 507);
		info.Parameters = objectRoot;
		return info;
	}
	/// <summary>
	/// int.Parse runs before the request is finished, so a birth string that is empty, non-numeric
	/// or outside the int range throws here and nothing is returned. A digit string such as
	/// "19900101" fits and is sent as that integer under "2". Mail goes under "4" and phone under
	/// "5", the reverse of the parameter order. Slots "6" and "7" are always empty strings. The log
	/// shows the phone and mail values.
	/// </summary>
	public static EsMessage changeUserInfo(String fullname,String birth,String cmnd,String phone,String mail) {
		Util.Log ("[SEND ] CHANGE INFO " + phone + "  -- MAI " + mail);
		PluginRequest changeInfo = new PluginRequest ();
		changeInfo.PluginName = "UpdateUserInfoPlugin";
		EsObject objectRoot = new EsObject ();
		objectRoot.setInteger ("cmd", 508);
		EsObject objectData = new EsObject ();
		objectData.setString ("1", fullname);
		objectData.setInteger ("2", int.Parse( birth));
		objectData.setString ("3", cmnd);
		objectData.setString ("4", mail);
		objectData.setString ("5", phone);
		objectData.setString ("6", string.Empty);
		objectData.setString ("7", string.Empty);
		objectRoot.setEsObject ("data", objectData);
		changeInfo.Parameters = objectRoot;
		return changeInfo;
		

	}
	/// <summary>
	/// Hashes the old and new passwords separately with GetMd5Hash and puts them at the root under
	/// "1" and "2", with no nested "data" object, unlike changeUserInfo.
	/// </summary>
	public static EsMessage changePass(String passOld, string passNew) {
		Util.Log ("[SEND ] DOI PASS ");
		PluginRequest changeInfo = new PluginRequest ();
		changeInfo.PluginName = "UpdateUserInfoPlugin";
		EsObject objectRoot = new EsObject ();
		objectRoot.setInteger ("cmd", 509);
		objectRoot.setString ("1", GetMd5Hash(passOld));
		objectRoot.setString ("2", GetMd5Hash(passNew));
		changeInfo.Parameters = objectRoot;
		return changeInfo;
		
	}


	/// <summary>
	/// Sends only "giftCode", with no "cmd" or numeric command key, to GiftCodePlugin.
	/// </summary>
	public static EsMessage getGiftCode(String GIFT_CODE) {
		Util.Log ("[SEND ] getGiftCode ");
		PluginRequest info = new PluginRequest ();
		info.PluginName = "GiftCodePlugin";
		EsObject objectRoot = new EsObject ();
		objectRoot.setString ("giftCode", GIFT_CODE);
		info.Parameters = objectRoot;
		return info;		
	}

	
	/// <summary>
	/// Uses the same "default" credentials as loginQuick, but adds the token under "76" and
	/// registers the fields under the "facebook" entry. The log shows neither the token nor the
	/// device fields.
	/// </summary>
	public static EsMessage loginFacebook(String token, String device, String imei,string version,int typeOS) {
		GameInfo.isDangKy = false;
		Util.Log ("SEND LOGIN Facebook" );
		LoginRequest request = new LoginRequest ();
		request.UserName = "default";
		request.Password = "default";
		EsObject objectAuth = new EsObject ();
		objectAuth.setInteger ("79", Constant.CP);
		objectAuth.setString ("90", Constant.BUNDLE_ID);
		objectAuth.setString ("78", device);
		objectAuth.setString ("77", imei);
		objectAuth.setString ("76", token);
		objectAuth.setString ("89", version);
		objectAuth.setInteger ("91", typeOS);

		Dictionary<String, EsObject> dictionary = new Dictionary<String, EsObject>();
		dictionary.Add("facebook",objectAuth);
		
		request.UserVariables = dictionary;
		
		return request;
	}
	/// <summary>
	/// quitGame, quitGameXocdia and quitRoom build identical payloads: "cmd" 120 with false under
	/// "30" in the given zone and room. Only their log text differs.
	/// </summary>
	public static EsMessage quitGame(int ZONE_ID,int ROOM_ID)
	{
		Util.Log ("SEND quitGame" + ZONE_ID + " ROOM NAME " + ROOM_ID );
		PluginRequest request = new PluginRequest ();
		request.PluginName = "NodePlugin";
		request.ZoneId = ZONE_ID;
		request.RoomId = ROOM_ID;
		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 120);
		obj.setBoolean ("30", false);
		request.Parameters = obj;
		
		return request;
	}

	public static EsMessage quitGameXocdia(int ZONE_ID,int ROOM_ID)
	{
		Util.Log ("SEND quitGame XOC DIA" + ZONE_ID + " ROOM NAME " + ROOM_ID );
		PluginRequest request = new PluginRequest ();
		request.PluginName = "NodePlugin";
		request.ZoneId = ZONE_ID;
		request.RoomId = ROOM_ID;
		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 120);
		obj.setBoolean ("30", false);
		request.Parameters = obj;
		
		return request;
	}

	public static EsMessage quitRoom(int ZONE_ID,int ROOM_ID)
	{
		Util.Log ("SEND quitRoom" + ZONE_ID + " ROOM NAME " + ROOM_ID );
		PluginRequest request = new PluginRequest ();
		request.PluginName = "NodePlugin";
		request.ZoneId = ZONE_ID;
		request.RoomId = ROOM_ID;
		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 120);
		obj.setBoolean ("30", false);
		request.Parameters = obj;
		
		return request;
	}



	/// <summary>
	/// The four builders from here to guiXepLai use sub-actions 200 to 203. guiBaiXep (200) and
	/// guiBaoLang (203) carry a card array under "20", while this one (202) and guiXepLai (201)
	/// carry nothing else.
	/// </summary>
	public static EsMessage sanSangBinh(int ZONE_ID, int ROOM_ID){
		PluginRequest request = new PluginRequest ();
		request.PluginName = "NodePlugin";
		request.ZoneId = ZONE_ID;
		request.RoomId = ROOM_ID;
		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 30);
		obj.setInteger ("28", 202);
		request.Parameters = obj;
		
		return request;
	}
	/// <summary>
	/// Sends the caller's card array under "20" with sub-action 200; the array is not checked here.
	/// </summary>
	public static EsMessage guiBaiXep(int ZONE_ID, int ROOM_ID, int[] arrCard){
		PluginRequest request = new PluginRequest ();
		request.PluginName = "NodePlugin";
		request.ZoneId = ZONE_ID;
		request.RoomId = ROOM_ID;
		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 30);
		obj.setInteger ("28", 200);

		obj.setIntegerArray ("20",arrCard);
		request.Parameters = obj;
		
		return request;
	}
	/// <summary>
	/// Same layout as guiBaiXep, with sub-action 203 instead of 200.
	/// </summary>
	public static EsMessage guiBaoLang(int ZONE_ID, int ROOM_ID, int[] arrCard){
		PluginRequest request = new PluginRequest ();
		request.PluginName = "NodePlugin";
		request.ZoneId = ZONE_ID;
		request.RoomId = ROOM_ID;
		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 30);
		obj.setInteger ("28", 203);
		
		obj.setIntegerArray ("20",arrCard);
		request.Parameters = obj;
		
		return request;
	}
	public static EsMessage guiXepLai(int ZONE_ID, int ROOM_ID){
		PluginRequest request = new PluginRequest ();
		request.PluginName = "NodePlugin";
		request.ZoneId = ZONE_ID;
		request.RoomId = ROOM_ID;
		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 30);
		obj.setInteger ("28", 201);
		request.Parameters = obj;
		
		return request;
	}
	/// <summary>
	/// Convert.ToInt64 rounds the float to the nearest whole number, with ties to even: 2.5f gives
	/// 2, 3.5f gives 4 and 1999.6f gives 2000. The result is sent as a decimal string under "v". A
	/// float holds every integer exactly only up to 16,777,216, so larger amounts may already be
	/// approximate when passed in. NaN or an out-of-range value makes Convert throw.
	/// </summary>
	public static EsMessage muaVaoBanPoker(int ZONE_ID, int ROOM_ID, float money){
		Util.Log ("SEND MUA VAO BAN POKER: money " + money);
		PluginRequest request = new PluginRequest ();
		request.PluginName = "NodePlugin";
		request.ZoneId = ZONE_ID;
		request.RoomId = ROOM_ID;
		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 30);
		obj.setInteger ("28", 7);
		obj.setString ("v", Convert.ToInt64( money).ToString());
		request.Parameters = obj;
		
		return request;
	}

	/// <summary>
	/// Sends sub-action 30 with the caller's flag under "100".
	/// </summary>
	public static EsMessage BaoHuySam(int ZONE_ID, int ROOM_ID,bool isbao){
		Util.Log ("SEND BaoHuySam :"+ isbao);
		PluginRequest request = new PluginRequest ();
		request.PluginName = "NodePlugin";
		request.ZoneId = ZONE_ID;
		request.RoomId = ROOM_ID;
		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 30);
		obj.setInteger ("28", 30);
		obj.setBoolean ("100", isbao);
		request.Parameters = obj;
		
		return request;
	}
	/// <summary>
	/// Uses the caller's action directly as the "28" sub-action. It always sends the rounded money
	/// under "v", and it adds the uuid under "5" only when the action is not 2. So playBaCay(z, r,
	/// 2, 100f, "x") sends "v" = "100" and no "5".
	/// </summary>
	public static EsMessage playBaCay(int ZONE_ID, int ROOM_ID, int action, float money,String uuid){
		Util.Log ("SEND playBaCay: ZONEID "+ ZONE_ID +"  ROOMID "+ ROOM_ID + " AC TION "+ action + " money " + money + " UUID " + uuid);
		PluginRequest request = new PluginRequest ();
		request.PluginName = "NodePlugin";
		request.ZoneId = ZONE_ID;
		request.RoomId = ROOM_ID;
		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 30);
		obj.setInteger ("28", action);
		obj.setString ("v", Convert.ToInt64( money).ToString());
		if (action != 2) {
			obj.setString("5", uuid);
		}
		request.Parameters = obj;
		
		return request;
	}

	/// <summary>
	/// Always sends the uuid under "5" and the accept flag under "iA", with no money; the log line
	/// uses the same "playBaCay" label as playBaCay.
	/// </summary>
	public static EsMessage playConfirmBaCay(int ZONE_ID, int ROOM_ID, int action, bool isAccept,string uuid){
		Util.Log ("SEND playBaCay: ZONEID "+ ZONE_ID +"  ROOMID "+ ROOM_ID + " AC TION "+ action + " UUID " + uuid);
		PluginRequest request = new PluginRequest ();
		request.PluginName = "NodePlugin";
		request.ZoneId = ZONE_ID;
		request.RoomId = ROOM_ID;
		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 30);
		obj.setInteger ("28", action);
		obj.setString ("5", uuid);
		obj.setBoolean ("iA", isAccept);
		request.Parameters = obj;

		return request;
	}

	/// <summary>
	/// The money reaches the server only when action is 3; for any other action the money argument
	/// is ignored. The rounding is the same as in muaVaoBanPoker.
	/// </summary>
	public static EsMessage playLieng(int ZONE_ID, int ROOM_ID, int action,float money){
		Util.Log ("SEND playLieng:" + action + " money " + money);
		PluginRequest request = new PluginRequest ();
		request.PluginName = "NodePlugin";
		request.ZoneId = ZONE_ID;
		request.RoomId = ROOM_ID;
		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 30);
		obj.setInteger ("28", action);
		if (action == 3) {
			obj.setString ("v", Convert.ToInt64( money).ToString());
		}
		request.Parameters = obj;
		
		return request;
	}
	


	/// <summary>
	/// Same as playLieng, except that the money is added under "v" only for action 9.
	/// </summary>
	public static EsMessage playPoker(int ZONE_ID, int ROOM_ID, int action, float money){
		Util.Log ("SEND POKER:" + action + " money " + money);
		PluginRequest request = new PluginRequest ();
		request.PluginName = "NodePlugin";
		request.ZoneId = ZONE_ID;
		request.RoomId = ROOM_ID;
		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 30);
		obj.setInteger ("28", action);
		if (action == 9) {
			obj.setString ("v", Convert.ToInt64( money).ToString());
		}
		request.Parameters = obj;
		
		return request;
	}


	/// <summary>
	/// Sub-action 5 with the slot index under "sI". anBai also sends sub-action 5, but with no "sI"
	/// key.
	/// </summary>
	public static EsMessage sitDown(int ZONE_ID, int ROOM_ID, int slotIndex){
		PluginRequest request = new PluginRequest ();
		request.PluginName = "NodePlugin";
		request.ZoneId = ZONE_ID;
		request.RoomId = ROOM_ID;
		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 30);
		obj.setInteger ("28", 5);
		obj.setInteger ("sI", slotIndex);
		request.Parameters = obj;
		
		return request;
	}
	/// <summary>
	/// Sub-action 6 with no extra keys. boLuot builds the same payload but takes roomID before
	/// zoneID.
	/// </summary>
	public static EsMessage standUp(int ZONE_ID, int ROOM_ID){
		PluginRequest request = new PluginRequest ();
		request.PluginName = "NodePlugin";
		request.ZoneId = ZONE_ID;
		request.RoomId = ROOM_ID;
		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 30);
		obj.setInteger ("28", 6);
		request.Parameters = obj;
		
		return request;
	}
	/// <summary>
	/// Sub-action 2 in the given zone and room.
	/// </summary>
	public static EsMessage startGame(int ZONE_ID, int ROOM_ID) {
		Util.Log ("SEND startGame" + ZONE_ID + " ROOM NAME " + ROOM_ID );

		PluginRequest request = new PluginRequest ();
		request.PluginName = "NodePlugin";
		request.ZoneId = ZONE_ID;
		request.RoomId = ROOM_ID;

		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 30);
		obj.setInteger ("28", 2);
		request.Parameters = obj;
		
		return request;
	}
	/// <summary>
	/// Sets GameInfo.isDangKy to true, the only builder that does, so the flag tells later code
	/// that the last login request was a registration. The hash of pass is computed twice, for
	/// Password and for "repass", and both calls give the same 32-character value. Unlike the login
	/// builders, it sends no bundle id, version or OS type. The phone goes under "32" and the
	/// avatar under "a".
	/// </summary>
	public static EsMessage regedit(String userName,String pass,String avatar,String infoCurrentDevice,String emei,String phone){

		GameInfo.isDangKy = true;
		LoginRequest request = new LoginRequest ();
		request.UserName = userName ;
		request.Password = GetMd5Hash(pass);
		EsObject objectAuth = new EsObject ();
		objectAuth.setString ("repass", GetMd5Hash(pass));
		objectAuth.setInteger ("79", Constant.CP);
		objectAuth.setString ("77", emei);
		objectAuth.setString ("a", avatar);
		objectAuth.setString ("78", infoCurrentDevice);
		objectAuth.setString ("32", phone);
		Dictionary<String, EsObject> dictionary = new Dictionary<String, EsObject>();
		dictionary.Add("register",objectAuth);
		
		request.UserVariables = dictionary;
		return request;
	}
	/// <summary>
	/// Sends "1" = 1 with the lobby name under "9" and a plugin name under "11" to LobbyPlugin.
	/// JoinGame builds the same payload but lets the caller choose the plugin.
	/// </summary>
	public static EsMessage joinLobbyWithRoomID1(int roomID, int zoneID,string nameLobby,string namePluginUpdate) {
		PluginRequest request = new PluginRequest ();
		request.RoomId = roomID;
		request.ZoneId = zoneID;
		request.PluginName = "LobbyPlugin";
		EsObject es = new EsObject ();
		es.setInteger ("1",1);
		es.setString ("9", nameLobby);
		es.setString ("11",namePluginUpdate);
		request.Parameters = es;
		return request;
	}
	/// <summary>
	/// Everything is fixed: the room name "Room3tru", 5000 written as a string into slots "2", "3"
	/// and "4", "5" = 0, "6" = false and "Lobby1" under "8". CreateOnly asks for creation, not for
	/// joining an existing game. createRoomWith is the form that takes parameters.
	/// </summary>
	public static EsMessage createRoom1() {
		int betting = 5000;
		EsObject apartment = new EsObject ();
		apartment.setString ("1", "Room3tru");
		apartment.setString ("2", betting.ToString ());
		apartment.setString ("3", betting.ToString ());
		apartment.setString ("4", betting.ToString ());
		apartment.setInteger ("5", 0);
		apartment.setBoolean ("6", false);
		apartment.setString ("8", "Lobby1");
		return new QuickJoinGameRequest () {
			GameDetails = apartment,
			CreateOnly = true,
		};
		
	}
	/// <summary>
	/// Joins an existing game by its numeric id; the password is passed through as given.
	/// </summary>
	public static EsMessage joinRoom1(int gameID,string pass){
		return new JoinGameRequest(){
			GameId = gameID,
			Password = pass
		};
		
	}
	/// <summary>
	/// The plugin name comes from the caller, and the only parameter is "1" = 1.
	/// </summary>
	public static EsMessage startGameWithZoomID(int roomID, int zoneID,string namePlugin){
		PluginRequest request = new PluginRequest ();
		request.RoomId = roomID;
		request.ZoneId = zoneID;
		request.PluginName = namePlugin;
		EsObject es = new EsObject ();
		es.setInteger ("1",1);
		request.Parameters = es;
		return request;
		
	}
	/// <summary>
	/// Same request as leaveZoneNew, logged with Util.Log.
	/// </summary>
	public static EsMessage leaveRoomWithZoneID(int zoneId, int roomId) {
		Util.Log ("SEND OUT ");
		return new LeaveRoomRequest () {
			RoomId = roomId,
			ZoneId = zoneId
		};
	}

	/// <summary>
	/// A LogOutRequest with no fields set.
	/// </summary>
	public static EsMessage logout() {
		LogOutRequest request = new LogOutRequest ();

		return request;
	}


	/// <summary>
	/// Takes the card array first and zoneID before roomID, an argument order other builders here
	/// do not share. The cards go under "45" with sub-action 4; guiBai uses the same key with
	/// sub-action 9.
	/// </summary>
	public static EsMessage danhBai(int[] arrCard, int zoneID, int roomID){
		Util.Log ("Send danhBai " + zoneID + "   RoomId  " + roomID);
		PluginRequest request = new PluginRequest ();
		request.PluginName = "NodePlugin";
		request.ZoneId = zoneID;
		request.RoomId = roomID;
		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 30);
		obj.setInteger ("28", 4);
		obj.setIntegerArray ("45",arrCard);
		request.Parameters = obj;

		return request;
	}


	/// <summary>
	/// Older plugin form: the command goes under "1" (105 here) instead of "cmd". The overload that
	/// also takes roomName uses that string as the plugin name in place of "DemLaPlugin".
	/// </summary>
	public static EsMessage quytWithZoneID(int zoneID,int roomID)
	{
		PluginRequest request = new PluginRequest ();
		request.RoomId = roomID;
		request.ZoneId = zoneID;
		request.PluginName = "DemLaPlugin";
		EsObject es = new EsObject ();
		es.setInteger ("1",105);
		request.Parameters = es;
		return request;
	}

	/// <summary>
	/// Takes roomID before zoneID. Apart from that, the payload equals standUp's: sub-action 6 and
	/// no other keys.
	/// </summary>
	public static EsMessage boLuot(int roomID, int zoneID) {
		PluginRequest request = new PluginRequest ();
		request.PluginName = "NodePlugin";
		request.ZoneId = zoneID;
		request.RoomId = roomID;
		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 30);
		obj.setInteger ("28", 6);
		request.Parameters = obj;

		return request;
	}

	/// <summary>
	/// DemLaPlugin command 34 with the player name under "51". kickBacayWithRoomID is the same
	/// except for the plugin name.
	/// </summary>
	public static EsMessage kickPlayer(string namePlayer, int roomID, int zoneID) {
		PluginRequest request = new PluginRequest ();
		request.RoomId = roomID;
		request.ZoneId = zoneID;
		request.PluginName = "DemLaPlugin";
		EsObject es = new EsObject ();
		es.setInteger ("1",34);
		es.setString ("51", namePlayer);
		request.Parameters = es;
		return request;
	}
    /// <summary>
    /// The log line calls Equals on GameInfo.gameName, so a null gameName throws here even though
    /// the request never depends on it. The request always goes to LuckyCyclePlugin with "cmd"
    /// 705's neighbour 706 and no zone or room.
    /// </summary>
    public static EsMessage getItemLuckyCycle()
    {
        Util.Log("SEND REQUEST GET ITEM LUCKY CYCLE " + GameInfo.gameName.Equals("Vòng Quay Giải Đen"));
        PluginRequest request = new PluginRequest();
        request.PluginName = "LuckyCyclePlugin";        
        EsObject es = new EsObject();
        es.setInteger("cmd", 706);
        request.Parameters = es;
        return request;
    }

	public static EsMessage buyTurnLuckyCycle(string name) {
        PluginRequest request = new PluginRequest();
        // string.Equals is an ordinal, case-sensitive match. Any other value, even the same words
        // in different case, sends the request to NodePlugin in GameInfo.zoneID/roomID; only the
        // exact text sends it unscoped to LuckyCyclePlugin. The payload, "cmd" 705 with the name
        // under "n", is the same on both paths.
        if (!GameInfo.gameName.Equals("Vòng Quay Giải Đen"))
        {
            request.PluginName = "NodePlugin";
            request.ZoneId = GameInfo.zoneID;
            request.RoomId = GameInfo.roomID;
        }
        else { 
            request.PluginName = "LuckyCyclePlugin";
        }
		EsObject es = new EsObject ();
		es.setInteger ("cmd", 705);
		es.setString ("n", name);
		request.Parameters = es;
		return request;
	}

	/// <summary>
	/// Always sends "cmd" 703 to LuckyCyclePlugin. The gameName check only feeds the log, unlike in
	/// buyTurnLuckyCycle and QuayLuckyCycle.
	/// </summary>
	public static EsMessage getCountTurnLuckyCycle() {
		Util.Log ("SEND getCountTurnLuckyCycle " + GameInfo.gameName.Equals("Vòng Quay Giải Đen"));		
		PluginRequest request = new PluginRequest ();
		request.PluginName = "LuckyCyclePlugin";
		EsObject es = new EsObject ();
		es.setInteger ("cmd", 703);
		request.Parameters = es;
		return request;
	}

	public static EsMessage QuayLuckyCycle() {
		Util.Log ("SEND QuayLuckyCycle " + GameInfo.gameName.Equals("Vòng Quay Giải Đen"));
        PluginRequest request = new PluginRequest();
        // Same routing rule as buyTurnLuckyCycle: an exact match on gameName selects
        // LuckyCyclePlugin, and anything else selects NodePlugin in the room stored in GameInfo.
        // Only "cmd" 704 is sent.
        if (!GameInfo.gameName.Equals("Vòng Quay Giải Đen"))
        {
            request.PluginName = "NodePlugin";
            request.ZoneId = GameInfo.zoneID;
            request.RoomId = GameInfo.roomID;
        }
        else
        { 
            request.PluginName = "LuckyCyclePlugin";
        }
		

		EsObject es = new EsObject ();
		es.setInteger ("cmd", 704);
		request.Parameters = es;
		return request;
	}
	
	/// <summary>
	/// Uses the API's PublicMessageRequest, not a plugin command, so the text goes to the given
	/// room as a standard public message.
	/// </summary>
	public static EsMessage chatInRoomWithRoomId(int roomId, int zoneId,string message) {

		
		return new PublicMessageRequest () {
			RoomId = roomId,
			ZoneId = zoneId,
			Message = message
		};
	}

	/// <summary>
	/// Overload of quytWithZoneID: the roomName argument becomes the plugin name, and the payload
	/// is "1" = 105.
	/// </summary>
	public static EsMessage quytWithZoneID(int zoneID,int roomID,String roomName)
	{
		PluginRequest request = new PluginRequest ();
		request.RoomId = roomID;
		request.ZoneId = zoneID;
		request.PluginName = roomName;
		EsObject es = new EsObject ();
		es.setInteger ("1",105);
		request.Parameters = es;
		return request;
	}

	/// <summary>
	/// Always targets O3CPlugin with "1" = 105.
	/// </summary>
	public static EsMessage quytBaCayWithZoneID(int zoneID,int roomID,String roomName)
	{
		PluginRequest request = new PluginRequest ();
		request.RoomId = roomID;
		request.ZoneId = zoneID;
		request.PluginName = "O3CPlugin";
		EsObject es = new EsObject ();
		es.setInteger ("1",105);
		request.Parameters = es;
		return request;
	}

	/// <summary>
	/// O3CPlugin commands under "1" in this class: 40 (here), 43 latBai, 45 keCua, 46 diDem, 49
	/// thitGa and 30 changeBetting. Money is passed as a string and sent unchanged under "25", so
	/// any formatting is up to the caller.
	/// </summary>
	public static EsMessage betBacay(int roomID, int zoneID,string money)
	{
		PluginRequest request = new PluginRequest ();
		request.RoomId = roomID;
		request.ZoneId = zoneID;
		request.PluginName = "O3CPlugin";
		EsObject es = new EsObject ();
		es.setInteger ("1",40);
		es.setString ("25",money);
		request.Parameters = es;
		return request;
	}
	/// <summary>
	/// Command 45 with the player under "51" and the money under "25".
	/// </summary>
	public static EsMessage keCua(int roomID, int zoneID,string money,string player)
	{
		PluginRequest request = new PluginRequest ();
		request.RoomId = roomID;
		request.ZoneId = zoneID;
		request.PluginName = "O3CPlugin";
		EsObject es = new EsObject ();
		es.setInteger ("1",45);
		es.setString ("51",player);
		es.setString ("25",money);
		request.Parameters = es;
		return request;
	}
	/// <summary>
	/// The int parameter is named request, so the builder is called request1. Command 46 puts the
	/// player under "75", the int under "65" and the money under "25".
	/// </summary>
	public static EsMessage diDem(int roomID, int zoneID,string money,string player, int request)
	{
		PluginRequest request1 = new PluginRequest ();
		request1.RoomId = roomID;
		request1.ZoneId = zoneID;
		request1.PluginName = "O3CPlugin";
		EsObject es = new EsObject ();
		es.setInteger ("1",46);
		es.setString ("75",player);
		es.setInteger ("65",request);
		es.setString ("25",money);
		request1.Parameters = es;
		return request1;
	}
	/// <summary>
	/// Command 49 carries its money under "44", not under the "25" used by the other O3CPlugin
	/// money commands.
	/// </summary>
	public static EsMessage thitGa(int roomID, int zoneID,string money)
	{
		PluginRequest request = new PluginRequest ();
		request.RoomId = roomID;
		request.ZoneId = zoneID;
		request.PluginName = "O3CPlugin";
		EsObject es = new EsObject ();
		es.setInteger ("1",49);
		es.setString ("44",money);
		request.Parameters = es;
		return request;
	}
	/// <summary>
	/// Command 43 with no other parameters.
	/// </summary>
	public static EsMessage latBai(int roomID, int zoneID)
	{
		PluginRequest request = new PluginRequest ();
		request.RoomId = roomID;
		request.ZoneId = zoneID;
		request.PluginName = "O3CPlugin";
		EsObject es = new EsObject ();
		es.setInteger ("1",43);
		request.Parameters = es;
		return request;
	}
	/// <summary>
	/// Command 30 with the new value as a string under "bet".
	/// </summary>
	public static EsMessage changeBetting(int roomID, int zoneID,String moneyNew)
	{
		PluginRequest request = new PluginRequest ();
		request.RoomId = roomID;
		request.ZoneId = zoneID;
		request.PluginName = "O3CPlugin";
		EsObject es = new EsObject ();
		es.setInteger ("1",30);
		es.setString ("bet",moneyNew);
		request.Parameters = es;
		return request;
	}
	/// <summary>
	/// Unlike its O3CPlugin siblings it has no "1" command key. It sends the text "104" under "28"
	/// and the confirmation flag under the key "104".
	/// </summary>
	public static EsMessage agreeOrNotChangBetting(int roomID, int zoneID, bool cofirm)
	{
		PluginRequest request = new PluginRequest ();
		request.RoomId = roomID;
		request.ZoneId = zoneID;
		request.PluginName = "O3CPlugin";
		EsObject es = new EsObject ();
		es.setString ("28","104");
		es.setBoolean ("104",cofirm);
		request.Parameters = es;
		return request;
	}
	/// <summary>
	/// Also has no "1" key: it sends the text "getListUserInLobby" under "28" and the lobby under
	/// "lobbyName". The Tien Len, Phom and Lieng invite builders spell their key "loobyName", and
	/// each key must be sent exactly as the server reads it.
	/// </summary>
	public static EsMessage moiChoiBaCay(int roomID, int zoneID,string looby)
	{
		PluginRequest request = new PluginRequest ();
		request.RoomId = roomID;
		request.ZoneId = zoneID;
		request.PluginName = "O3CPlugin";
		EsObject es = new EsObject ();
		es.setString ("28","getListUserInLobby");
		es.setString ("lobbyName",looby);
		request.Parameters = es;
		return request;
	}
	
	/// <summary>
	/// Shares sub-action 4 with danhBai but sends a single card int under "19" instead of an array
	/// under "45".
	/// </summary>
	public static EsMessage danhBaiPhom(int card, int zoneID, int roomID){
		Util.Log ("Send Danh Bai Phom " + card);
		PluginRequest request = new PluginRequest ();
		request.PluginName = "NodePlugin";
		request.ZoneId = zoneID;
		request.RoomId = roomID;
		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 30);
		obj.setInteger ("28", 4);
		obj.setInteger ("19",card);
		request.Parameters = obj;
		
		return request;
	}
	
	/// <summary>
	/// Phom-style NodePlugin sub-actions in this class: 3 (here), 4 danhBaiPhom, 5 anBai, 7 haBai,
	/// 8 uDi and 9 guiBai; each takes roomID before zoneID.
	/// </summary>
	public static EsMessage bocBai(int roomID, int zoneID){
		Util.Log ("Send boc Bai Phom ");
		PluginRequest request = new PluginRequest ();
		request.PluginName = "NodePlugin";
		request.ZoneId = zoneID;
		request.RoomId = roomID;
		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 30);
		obj.setInteger ("28", 3);
		request.Parameters = obj;
		
		return request;
	}
	
	/// <summary>
	/// Sub-action 5 with no other keys.
	/// </summary>
	public static EsMessage anBai(int roomID, int zoneID){
		Util.Log ("Send An Bai Phom ");
		PluginRequest request = new PluginRequest ();
		request.PluginName = "NodePlugin";
		request.ZoneId = zoneID;
		request.RoomId = roomID;
		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 30);
		obj.setInteger ("28", 5);
		request.Parameters = obj;
		
		return request;
	}

	/// <summary>
	/// Logs the length and every card before building, so a null array throws here before any
	/// request exists. The array goes under "52" with sub-action 7.
	/// </summary>
	public static EsMessage haBai(int roomID, int zoneID, int[] arrPhom){
		Util.Log ("SEND HA BAI " + arrPhom.Length );
		for(int i =0;i< arrPhom.Length;i++){
			Util.Log ("QUAN BAI HA THU " + i + " LA " + arrPhom[i]);
		}
		PluginRequest request = new PluginRequest ();
		request.PluginName = "NodePlugin";
		request.ZoneId = zoneID;
		request.RoomId = roomID;
		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 30);
		obj.setInteger ("28", 7);
		obj.setIntegerArray ("52",arrPhom);
		request.Parameters = obj;
		
		return request;
	}
	
	/// <summary>
	/// Sub-action 8 with no other keys.
	/// </summary>
	public static EsMessage uDi(int roomID, int zoneID){
		PluginRequest request = new PluginRequest ();
		request.PluginName = "NodePlugin";
		request.ZoneId = zoneID;
		request.RoomId = roomID;
		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 30);
		obj.setInteger ("28", 8);
		request.Parameters = obj;
		
		return request;
	}
	
	/// <summary>
	/// Sub-action 9 with the card array under "45", the same key danhBai uses.
	/// </summary>
	public static EsMessage guiBai(int roomID, int zoneID, int[] arrCard){
		PluginRequest request = new PluginRequest ();
		request.RoomId = roomID;
		request.ZoneId = zoneID;
		request.PluginName = "NodePlugin";
		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 30);
		obj.setInteger ("28", 9);
		obj.setIntegerArray ("45",arrCard);
		request.Parameters = obj;
		
		return request;
	}
	/// <summary>
	/// DemLaPlugin command 32 with the lobby name under "loobyName".
	/// </summary>
	public static EsMessage moiChoiTienLenWithRoomID(int roomID, int zoneID,String looby)
	{
		PluginRequest request = new PluginRequest ();
		request.RoomId = roomID;
		request.ZoneId = zoneID;
		request.PluginName = "DemLaPlugin";
		EsObject es = new EsObject ();
		es.setInteger ("1",32);
		es.setString ("loobyName", looby);
		request.Parameters = es;
		return request;
	}
	
	/// <summary>
	/// Same layout as moiChoiTienLenWithRoomID, sent to PhomPlugin with command 28.
	/// </summary>
	public static EsMessage moiChoiPhomWithRoomID(int roomID, int zoneID,String looby)
	{
		PluginRequest request = new PluginRequest ();
		request.RoomId = roomID;
		request.ZoneId = zoneID;
		request.PluginName = "PhomPlugin";
		EsObject es = new EsObject ();
		es.setInteger ("1",28);
		es.setString ("loobyName", looby);
		request.Parameters = es;
		return request;
	}
	/// <summary>
	/// LiengPlugin commands under "1": 5 (here, money under "5" as a string), 4 upBoWithRoomID, 23
	/// invite and 27 kick.
	/// </summary>
	public static EsMessage toWithRoomID(int roomID, int zoneID, string money)
	{
		PluginRequest request = new PluginRequest ();
		request.RoomId = roomID;
		request.ZoneId = zoneID;
		request.PluginName = "LiengPlugin";
		EsObject es = new EsObject ();
		es.setInteger ("1",5);
		es.setString ("5",money);
		request.Parameters = es;
		return request;
	}
	/// <summary>
	/// Command 4 with no other parameters.
	/// </summary>
	public static EsMessage upBoWithRoomID(int roomID, int zoneID)
	{
		PluginRequest request = new PluginRequest ();
		request.RoomId = roomID;
		request.ZoneId = zoneID;
		request.PluginName = "LiengPlugin";
		EsObject es = new EsObject ();
		es.setInteger ("1",4);
		request.Parameters = es;
		return request;
	}
	/// <summary>
	/// Command 23 with the lobby name under "loobyName".
	/// </summary>
	public static EsMessage moiChoiLiengWithRoomID(int roomID, int zoneID,String looby)
	{
		PluginRequest request = new PluginRequest ();
		request.RoomId = roomID;
		request.ZoneId = zoneID;
		request.PluginName = "LiengPlugin";
		EsObject es = new EsObject ();
		es.setInteger ("1",23);
		es.setString ("loobyName", looby);
		request.Parameters = es;
		return request;
	}
	
	/// <summary>
	/// Command 27 puts the player name under "57"; the O3CPlugin and DemLaPlugin kicks use "51",
	/// and the PhomPlugin kick uses "9".
	/// </summary>
	public static EsMessage kickLiengWithRoomID(int roomID, int zoneID, string playerName)
	{
		PluginRequest request = new PluginRequest ();
		request.RoomId = roomID;
		request.ZoneId = zoneID;
		request.PluginName = "LiengPlugin";
		EsObject es = new EsObject ();
		es.setInteger ("1",27);
		es.setString ("57", playerName);
		request.Parameters = es;
		return request;
	}
	/// <summary>
	/// Identical to kickPlayer except that it targets O3CPlugin.
	/// </summary>
	public static EsMessage kickBacayWithRoomID(int roomID, int zoneID, string playerName)
	{
		PluginRequest request = new PluginRequest ();
		request.RoomId = roomID;
		request.ZoneId = zoneID;
		request.PluginName = "O3CPlugin";
		EsObject es = new EsObject ();
		es.setInteger ("1",34);
		es.setString ("51", playerName);
		request.Parameters = es;
		return request;
	}
	/// <summary>
	/// PhomPlugin command 27, the same number as the Lieng kick, with the player under "9".
	/// </summary>
	public static EsMessage kickPhomWithRoomID(int roomID, int zoneID, string playerName)
	{
		PluginRequest request = new PluginRequest ();
		request.RoomId = roomID;
		request.ZoneId = zoneID;
		request.PluginName = "PhomPlugin";
		EsObject es = new EsObject ();
		es.setInteger ("1",27);
		es.setString ("9",playerName);
		request.Parameters = es;
		return request;
	}

	/// <summary>
	/// Key "27" = 1 marks the receipt kind; muaAndroi sends 2 with a signature and data instead of
	/// "receiptData".
	/// </summary>
	public static EsMessage muaApple(String receiptData) {
		PluginRequest request = new PluginRequest ();
		request.PluginName = "IAPPlugin";		
		EsObject objectRoot = new EsObject ();
		objectRoot.setInteger ("27", 1);
		objectRoot.setString ("receiptData", receiptData);
		request.Parameters = objectRoot;				
		return request;		
	}

	/// <summary>
	/// The first parameter, called receiptData, is sent under "signature", and the second under
	/// "data"; callers must pass them in that order.
	/// </summary>
	public static EsMessage muaAndroi(String receiptData,string data) {
		PluginRequest request = new PluginRequest ();
		request.PluginName = "IAPPlugin";		
		EsObject objectRoot = new EsObject ();
		objectRoot.setInteger ("27", 2);
		objectRoot.setString ("signature", receiptData);
		objectRoot.setString ("data", data);
		request.Parameters = objectRoot;				
		return request;		
	}

	/// <summary>
	/// Convert.ToInt32 turns provider into an int: a null string gives 0, and non-numeric text
	/// throws before the request is returned. The log shows the serial and provider but not mathe.
	/// CP comes from Constant, not from the caller.
	/// </summary>
	public static EsMessage napTienWithSerial(String serial, String mathe, string provider)
	{
		Util.Log ("SEND NAP THE " + serial + "  PROVIDER " + provider + "  CP " + Constant.CP);
		PluginRequest dang_ky = new PluginRequest();
		dang_ky.PluginName = "ChargingPlugin";
		EsObject obj = new EsObject();
		obj.setString("1", serial);
		obj.setString("2", mathe);
		obj.setInteger("3", Convert.ToInt32(provider));
		obj.setInteger("4", Constant.CP);
		dang_ky.Parameters = obj;
		return dang_ky;
	}
	
	/// <summary>
	/// Uses "cmd" 500, like chuyenKhoan, but flat: email, phone and item id go under "1" to "3" at
	/// the root, with no nested "data" object.
	/// </summary>
	public static EsMessage doiTheWithEmail(int type, string email,string phone,int itemId)
	{
		Util.Log ("SEND DOI THE " + phone );

		PluginRequest request = new PluginRequest();
		request.PluginName = "CashoutPlugin";
		EsObject obj = new EsObject();
		obj.setInteger("cmd", 500);		
		obj.setString ("1", email);
		obj.setString ("2", phone);
		obj.setInteger ("3", itemId);
		request.Parameters = obj;
		return request;
	}
	
	/// <summary>
	/// Produces the same request as getListItem(1).
	/// </summary>
	public static EsMessage getListCard()
	{
		Util.Log ("SEND LIST CARD ");
		PluginRequest request = new PluginRequest();
		request.PluginName = "CashoutPlugin";
		EsObject obj = new EsObject();
		obj.setInteger("cmd", 502);		
		obj.setInteger ("27", 1);
		request.Parameters = obj;
		return request;
	}

    /// <summary>
    /// Sends "cmd" 502 with the caller's type under "27". getListCard and getListItemChuyenKhoan
    /// are this request with the type fixed at 1 and 3.
    /// </summary>
    public static EsMessage getListItem(int type)
    {
        Util.Log("SEND LIST ITEM ");
        PluginRequest request = new PluginRequest();
        request.PluginName = "CashoutPlugin";
        EsObject obj = new EsObject();
        obj.setInteger("cmd", 502);
        obj.setInteger("27", type);
        request.Parameters = obj;
        return request;
    }
	/// <summary>
	/// Same as getListItem(3).
	/// </summary>
	public static EsMessage getListItemChuyenKhoan()
	{
		Util.Log ("SEND LIST ITEM ");
		PluginRequest request = new PluginRequest();
		request.PluginName = "CashoutPlugin";
		EsObject obj = new EsObject();
		obj.setInteger("cmd", 502);
		obj.setInteger ("27", 3);
		request.Parameters = obj;
		return request;
	}
	
	/// <summary>
	/// Slots "2" and "3" hold betBase as text, and slot "4" holds 1000 times betBase: for example,
	/// 500 gives "500", "500" and "500000". Slot "6" is true exactly when pass is not the empty
	/// string, and pass must not be null, since Equals is called on it. typeLobby fills both "1"
	/// and "8". CreateOnly requests a new game of the namePlugin type in nameZone.
	/// </summary>
	public static EsMessage createRoomWith(string namePlugin,string nameZone, string typeLobby, long betBase, string pass)
	{
		EsObject apartment = new EsObject ();
		apartment.setString ("1", typeLobby);
		apartment.setString ("2", betBase.ToString ());
		apartment.setString ("3", betBase.ToString ());
		apartment.setString ("4", (1000 *betBase).ToString ());
		apartment.setInteger ("5", 0);
		if (pass.Equals (string.Empty)) {
			apartment.setBoolean ("6", false);
		} else {
			apartment.setBoolean ("6", true);
		}
		apartment.setString ("8", typeLobby);
		
		return new QuickJoinGameRequest () {
			GameType = namePlugin,
			ZoneName = nameZone,
			Password = pass,
			GameDetails = apartment,
			CreateOnly = true,
		};
	}



	/// <summary>
	/// The parameter pluginType becomes the request's PluginName, while pluginName is sent as data
	/// under "11"; swapping the two arguments sends the request to a different plugin.
	/// </summary>
	public static EsMessage JoinGame(string pluginType, string pluginName, int roomId, int zoneId, string roomName) {
		Util.Log ("SEND REQUEST  -- PLUGINTYPE "+ pluginType+ " -- pluginName "+ pluginName +" -- roomId " + roomId + " -- roomName " + roomName);
		PluginRequest request = new PluginRequest ();
		request.RoomId = roomId;
		request.ZoneId = zoneId;
		request.PluginName = pluginType;
		EsObject es = new EsObject ();
		es.setInteger ("1",1);
		es.setString ("9",roomName);
		es.setString ("11",pluginName);
		request.Parameters = es;
		return request;
		
	}
	


	/// <summary>
	/// Sends "cmd" 511 in the given zone and room; AcceptInvite uses 512.
	/// </summary>
	public static EsMessage GetListInvite(int ZONE_ID, int ROOM_ID) {
		Util.Log ("SEND GetListInvite " + ZONE_ID + " ROOM NAME " + ROOM_ID);
		PluginRequest request = new PluginRequest ();
		request.PluginName = "NodePlugin";
		request.ZoneId = ZONE_ID;
		request.RoomId = ROOM_ID;
		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 511);
		request.Parameters = obj;
		
		return request;
	}
	/// <summary>
	/// Reads arrUser[0] for the log before building, so an empty array throws
	/// IndexOutOfRangeException and a null one throws NullReferenceException. It uses the API's
	/// PrivateMessageRequest to send one message to every listed user name.
	/// </summary>
	public static EsMessage InvitePlayers(String[] arrUser, string message) {
		Util.Log ("SEND InvitePlayers " + arrUser [0] + " message " +  message);
		return new PrivateMessageRequest () {
			UserNames = arrUser,
			Message = message
		};
	}
	/// <summary>
	/// The first zone/room pair scopes the request. The second pair travels as data under "1" and
	/// "2", with the zone name under "z".
	/// </summary>
	public static EsMessage AcceptInvite(int ZONE_ID, int ROOM_ID, int ZONE_ID1, int ROOM_ID1, string ZoneName) {
		Util.Log ("SEND AcceptInvite " + ZONE_ID + " ROOM NAME " + ROOM_ID + " ZONE NAME " + ZoneName );
		
		PluginRequest request = new PluginRequest ();
		request.PluginName = "NodePlugin";
		request.ZoneId = ZONE_ID;
		request.RoomId = ROOM_ID;
		EsObject obj = new EsObject ();
		obj.setInteger ("cmd", 512);
		obj.setString("z", ZoneName);
		obj.setInteger ("1", ZONE_ID1);
		obj.setInteger("2", ROOM_ID1);
		request.Parameters = obj;
		
		return request;
	}

	/// <summary>
	/// The caller's key becomes "cmd" unchanged; for example, 38 gives the getlistFriends request.
	/// </summary>
	public static EsMessage getListBubbyWithType(int key) {
		PluginRequest request = new PluginRequest ();
		request.PluginName = "BuddyManagerPlugin";
		EsObject es = new EsObject ();
		es.setInteger ("cmd", key);
		
		request.Parameters = es;
		return request;
	}
	
	/// <summary>
	/// BuddyManagerPlugin commands here all carry the other user's name under "86": 96 (here), 34
	/// addFriend, 35 removeFriend, 36 cancelInvite and 37 confirmInvite.
	/// </summary>
	public static EsMessage checkIsFriend(string name) {
		PluginRequest request = new PluginRequest ();
		request.PluginName = "BuddyManagerPlugin";
		EsObject es = new EsObject ();
		es.setInteger ("cmd", 96);
		es.setString ("86",name);
		request.Parameters = es;
		return request;
	}
	
	/// <summary>
	/// Command 34 with the name under "86".
	/// </summary>
	public static EsMessage addFriend(string name) {
		PluginRequest request = new PluginRequest ();
		request.PluginName = "BuddyManagerPlugin";
		EsObject es = new EsObject ();
		es.setInteger ("cmd", 34);
		es.setString ("86",name);
		request.Parameters = es;
		return request;
	}
	
	/// <summary>
	/// Command 35 with the name under "86".
	/// </summary>
	public static EsMessage removeFriend(string name) {
		PluginRequest request = new PluginRequest ();
		request.PluginName = "BuddyManagerPlugin";
		EsObject es = new EsObject ();
		es.setInteger ("cmd", 35);
		es.setString ("86",name);
		request.Parameters = es;
		return request;
	}
	
	/// <summary>
	/// Command 36 with the name under "86".
	/// </summary>
	public static EsMessage cancelInvite(string name) {
		PluginRequest request = new PluginRequest ();
		request.PluginName = "BuddyManagerPlugin";
		EsObject es = new EsObject ();
		es.setInteger ("cmd", 36);
		es.setString ("86",name);
		request.Parameters = es;
		return request;
	}
	
	/// <summary>
	/// Command 37 with the name under "86".
	/// </summary>
	public static EsMessage confirmInvite(string name) {
		PluginRequest request = new PluginRequest ();
		request.PluginName = "BuddyManagerPlugin";
		EsObject es = new EsObject ();
		es.setInteger ("cmd", 37);
		es.setString ("86",name);
		request.Parameters = es;
		return request;
	}
	/// <summary>
	/// Sends "cmd" 506 with the list type under "27".
	/// </summary>
	public static EsMessage getListTop(int type){
		PluginRequest request = new PluginRequest ();
		request.PluginName = "TopGamerPlugin";
		EsObject es = new EsObject ();
		es.setInteger ("cmd", 506);
		es.setInteger("27", type);
		
		request.Parameters = es;
		return request;
	}
	
	/// <summary>
	/// Takes newBet first, then roomID before zoneID. It sends sub-action 31 with the bet as an int
	/// under "b", the key datCuocXocDia uses for an array.
	/// </summary>
	public static EsMessage changeBetInRoom(int newBet, int roomID, int zoneID)
	{
		PluginRequest request = new PluginRequest ();
		request.RoomId = roomID;
		request.ZoneId = zoneID;
		request.PluginName = "NodePlugin";		
		EsObject es = new EsObject ();
		es.setInteger ("cmd", 30);
		es.setInteger ("28", 31);
		es.setInteger ("b", newBet);
		request.Parameters = es;
		return request;
	}
	
}
