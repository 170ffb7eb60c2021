// Replacement for ElectroServer 5's client API (the requests the game sends), written for this project from its callers; not the vendor's code.
using System.Collections.Generic;

namespace Telsarex.Electroserver5.Api
{
    public class PluginRequest : EsMessage
    {
        public PluginRequest() { MessageType = MessageType.PluginRequest; }
        public string PluginName { get; set; }
        public int ZoneId { get; set; }
        public int RoomId { get; set; }
        public EsObject Parameters { get; set; }
    }

    public class LoginRequest : EsMessage
    {
        public LoginRequest() { MessageType = MessageType.LoginRequest; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public Dictionary<string, EsObject> UserVariables { get; set; }
    }

    public class LogOutRequest : EsMessage
    {
        public LogOutRequest() { MessageType = MessageType.LogOutRequest; }
    }

    public class PingRequest : EsMessage
    {
        public PingRequest() { MessageType = MessageType.PingRequest; }
    }

    public class PluginListEntry
    {
        public string ExtensionName { get; set; }
        public string PluginHandle { get; set; }
        public string PluginName { get; set; }

        public override string ToString() { return ExtensionName + "/" + PluginName + " (" + PluginHandle + ")"; }
    }

    public class CreateRoomRequest : EsMessage
    {
        public CreateRoomRequest() { MessageType = MessageType.CreateRoomRequest; }
        public string ZoneName { get; set; }
        public string RoomName { get; set; }
        public List<PluginListEntry> Plugins { get; set; }
    }

    public class JoinRoomRequest : EsMessage
    {
        public JoinRoomRequest() { MessageType = MessageType.JoinRoomRequest; }
        public int ZoneId { get; set; }
        public int RoomId { get; set; }
        public string ZoneName { get; set; }
        public string RoomName { get; set; }
    }

    public class LeaveRoomRequest : EsMessage
    {
        public LeaveRoomRequest() { MessageType = MessageType.LeaveRoomRequest; }
        public int ZoneId { get; set; }
        public int RoomId { get; set; }
    }

    // Utility.cs maps MessageType.CreateOrJoinGameRequest to this class.
    public class QuickJoinGameRequest : EsMessage
    {
        public QuickJoinGameRequest() { MessageType = MessageType.CreateOrJoinGameRequest; }
        public string GameType { get; set; }
        public string ZoneName { get; set; }
        public string Password { get; set; }
        public EsObject GameDetails { get; set; }
        public bool CreateOnly { get; set; }
    }

    public class JoinGameRequest : EsMessage
    {
        public JoinGameRequest() { MessageType = MessageType.JoinGameRequest; }
        public int GameId { get; set; }
        public string Password { get; set; }
    }

    public class PublicMessageRequest : EsMessage
    {
        public PublicMessageRequest() { MessageType = MessageType.PublicMessageRequest; }
        public int ZoneId { get; set; }
        public int RoomId { get; set; }
        public string Message { get; set; }
    }

    public class PrivateMessageRequest : EsMessage
    {
        public PrivateMessageRequest() { MessageType = MessageType.PrivateMessageRequest; }
        public string[] UserNames { get; set; }
        public string Message { get; set; }
    }
}
