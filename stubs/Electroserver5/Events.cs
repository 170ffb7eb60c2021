// Replacement for ElectroServer 5's client API (the events the server sends), written for this project from its callers; not the vendor's code.
namespace Telsarex.Electroserver5.Api
{
    public class PluginMessageEvent : EsMessage
    {
        public PluginMessageEvent() { MessageType = MessageType.PluginMessageEvent; }
        public string PluginName { get; set; }
        public EsObject Parameters { get; set; }
    }

    public class JoinRoomEvent : EsMessage
    {
        public JoinRoomEvent() { MessageType = MessageType.JoinRoomEvent; }
        public int ZoneId { get; set; }
        public int RoomId { get; set; }
    }

    public class LeaveRoomEvent : EsMessage
    {
        /// <summary>
        /// Carries no fields here, while ElectroServer's LeaveRoomEvent names the zone and room
        /// that were left, so a handler cannot tell which room it was.
        /// </summary>
        public LeaveRoomEvent() { MessageType = MessageType.LeaveRoomEvent; }
    }

    public class PrivateMessageEvent : EsMessage
    {
        public PrivateMessageEvent() { MessageType = MessageType.PrivateMessageEvent; }
        public string UserName { get; set; }
        public string Message { get; set; }
    }

    public class PublicMessageEvent : EsMessage
    {
        public PublicMessageEvent() { MessageType = MessageType.PublicMessageEvent; }
        public string UserName { get; set; }
        public string Message { get; set; }
    }
}
