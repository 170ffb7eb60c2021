// Stand-in for the game's ElectroServer server: records requests, delivers what the host or a test sends; no game rules.
using System;
using System.Collections.Generic;
using Telsarex.Electroserver5.Core;

namespace Telsarex.Electroserver5.Api
{
    public class GameServerStandIn
    {
        private readonly EsEngine engine;

        // Every message the client sent, in order.
        public List<EsMessage> Requests { get; } = new List<EsMessage>();

        public event Action<EsMessage> RequestReceived;

        public GameServerStandIn(ElectroServer client)
        {
            engine = client.Engine;
            engine.Server = Receive;
        }

        /// <summary>
        /// Records and reports each request only; a real ElectroServer server answers a login
        /// itself, but here replies come only from the Send methods.
        /// </summary>
        private void Receive(EsMessage message)
        {
            Requests.Add(message);
            if (RequestReceived != null) RequestReceived(message);
        }

        public void SendPluginMessage(string pluginName, EsObject parameters)
        {
            engine.Dispatch(new PluginMessageEvent { PluginName = pluginName, Parameters = parameters });
        }

        public void SendJoinRoom(JoinRoomEvent ev) { engine.Dispatch(ev); }

        public void SendLeaveRoom(LeaveRoomEvent ev) { engine.Dispatch(ev); }

        public void SendPrivateMessage(string userName, string message)
        {
            engine.Dispatch(new PrivateMessageEvent { UserName = userName, Message = message });
        }

        public void SendPublicMessage(string userName, string message)
        {
            engine.Dispatch(new PublicMessageEvent { UserName = userName, Message = message });
        }
    }
}
