/*
 * Checks that the static request builders put their arguments under the expected request fields
 * and parameter keys, that Utility maps a message type to its number and its class and back, and
 * that an EsObject read from JSON keeps typed values. Each test builds a request, casts it to its
 * concrete type and compares fields. No connection or scene is involved.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Telsarex.Electroserver5.Api;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RequestTests
{
    /// <summary>
    /// Lowercase hex of the MD5 of the UTF-8 bytes, so the expected digest is computed here rather
    /// than taken from the code under test.
    /// </summary>
    static string Md5(string s) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant();

    [Fact]
    public void AccountRequestsCarryTheHashedPasswordAndTheDevice()
    {
        // The builders return a base request type, so the cast both checks the concrete type and
        // reaches its fields; a wrong type throws and fails the test.
        LoginRequest login = (LoginRequest)PelviRexBussinessMessage.login("an", "secret", "imei1", "phone", "1.0", 2);
        Assert.Equal("an", login.UserName);
        Assert.Equal(Md5("secret"), login.Password);
        // The device details travel as a nested EsObject under the user variable zoneInfo and are
        // read back with typed getters by string key.
        EsObject auth = login.UserVariables["zoneInfo"];
        Assert.Equal(Constant.CP, auth.getInteger("79"));
        Assert.Equal("imei1", auth.getString("77"));
        Assert.Equal(2, auth.getInteger("91"));

        LoginRequest register = (LoginRequest)PelviRexBussinessMessage.regedit("an", "secret", "a1", "phone", "imei1", "0900");
        // Registration also builds a LoginRequest, and its digest is checked inside the register
        // object.
        Assert.Equal(Md5("secret"), register.UserVariables["register"].getString("repass"));
        Assert.Equal("0900", register.UserVariables["register"].getString("32"));
    }

    [Fact]
    public void LobbyRoomAndTableRequestsNameTheirRoom()
    {
        JoinRoomRequest join = (JoinRoomRequest)PelviRexBussinessMessage.joinZoneNew(3, 7);
        Assert.Equal((3, 7), (join.ZoneId, join.RoomId));

        PluginRequest child = (PluginRequest)PelviRexBussinessMessage.joinChild(3, 7, 12);
        // One tuple compares all five values; the table number 12 is expected both as the command
        // and under key 3.
        Assert.Equal(("NodePlugin", 3, 7, 12, 12), (child.PluginName, child.ZoneId, child.RoomId, child.Parameters.getInteger("cmd"), child.Parameters.getInteger("3")));

        PluginRequest arranged = (PluginRequest)PelviRexBussinessMessage.guiBaiXep(3, 7, new[] { 1, 2, 3 });
        Assert.Equal(30, arranged.Parameters.getInteger("cmd"));
        Assert.Equal(new[] { 1, 2, 3 }, arranged.Parameters.getIntegerArray("20"));
    }

    [Fact]
    public void CashOutTransferAndFriendRequestsGoToTheirPlugins()
    {
        PluginRequest cash = (PluginRequest)TuSocketSend.cashOut("a@b.c", "0900", 2, 50000);
        Assert.Equal("CashOutPlugin", cash.PluginName);
        Assert.Equal(("a@b.c", "0900", 2, 50000), (cash.Parameters.getString("2"), cash.Parameters.getString("3"), cash.Parameters.getInteger("4"), cash.Parameters.getInteger("5")));

        PluginRequest transfer = (PluginRequest)PelviRexBussinessMessage.chuyenTien("binh", 1000);
        Assert.Equal(("RemittancePlugin", 91, "binh", 1000), (transfer.PluginName, transfer.Parameters.getInteger("cmd"), transfer.Parameters.getString("u"), transfer.Parameters.getInteger("6")));

        PluginRequest friends = (PluginRequest)PelviRexBussinessMessage.getlistFriends();
        Assert.Equal(("BuddyManagerPlugin", 38), (friends.PluginName, friends.Parameters.getInteger("cmd")));
    }

    [Fact]
    public void UtilityMapsMessageTypesBothWays()
    {
        // Both directions are checked, so a number changed on only one side fails.
        Assert.Equal(76, Utility.getMessageTypeIndicator(MessageType.LoginRequest));
        Assert.Equal(MessageType.LoginRequest, Utility.getMessageType(76));
        Assert.Equal(typeof(LoginRequest), Utility.getApiClass(MessageType.LoginRequest));
    }

    [Fact]
    public void EsObjectKeepsTypedValuesAndGivesDefaults()
    {
        // The key m:long carries a type after the colon, so 5000000000, which does not fit an int,
        // is stored as a long and read by getLong under the bare key m.
        EsObject o = Host.ToEsObject(System.Text.Json.JsonDocument.Parse("{\"5\":\"u1\",\"m:long\":5000000000,\"ps\":[{\"9\":2}],\"20\":[4,5]}").RootElement);
        Assert.Equal("u1", o.getString("5"));
        Assert.Equal(5000000000L, o.getLong("m"));
        Assert.Equal(2, o.getEsObjectArray("ps")[0].getInteger("9"));
        Assert.Equal(new[] { 4, 5 }, o.getIntegerArray("20"));
        // Absent keys give back the default passed in, and reading one does not create it.
        Assert.Equal(7, o.getInteger("x", 7));
        Assert.Null(o.getEsObjectArray("y", null));
        Assert.False(o.variableExists("y"));
    }
}
