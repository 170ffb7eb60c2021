// Replacement for ElectroServer 5's client API (EsEngine), written for this project from its callers; not the vendor's code.
using System;
using Telsarex.Electroserver5.Api;

namespace Telsarex.Electroserver5.Core
{
    // The client's connection: Send hands a request to the attached server stand-in; the server's messages
    // come back through the events.
    public class EsEngine
    {
        public delegate void EsDelegate<T>(T e);

        public event EsDelegate<PluginMessageEvent> PluginMessageEvent;
        public event EsDelegate<JoinRoomEvent> JoinRoomEvent;
        public event EsDelegate<LeaveRoomEvent> LeaveRoomEvent;
        public event EsDelegate<PrivateMessageEvent> PrivateMessageEvent;
        public event EsDelegate<PublicMessageEvent> PublicMessageEvent;

        // Set by GameServerStandIn; with no server attached a request goes nowhere.
        internal Action<EsMessage> Server;

        public void Send(EsMessage message)
        {
            if (Server != null) Server(message);
        }

        internal void Dispatch(EsMessage message)
        {
            if (message is Api.PluginMessageEvent pm) { if (PluginMessageEvent != null) PluginMessageEvent(pm); }
            else if (message is Api.JoinRoomEvent jr) { if (JoinRoomEvent != null) JoinRoomEvent(jr); }
            else if (message is Api.LeaveRoomEvent lr) { if (LeaveRoomEvent != null) LeaveRoomEvent(lr); }
            else if (message is Api.PrivateMessageEvent pr) { if (PrivateMessageEvent != null) PrivateMessageEvent(pr); }
            else if (message is Api.PublicMessageEvent pu) { if (PublicMessageEvent != null) PublicMessageEvent(pu); }
            else throw new ArgumentException("EsEngine has no event for " + message.GetType().Name);
        }
    }
}
