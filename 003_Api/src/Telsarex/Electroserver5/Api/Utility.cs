/*
 * Keeps three fixed lookup tables that translate between a message's numeric indicator, its
 * MessageType enum value and the API class that models it. The static constructor fills all three
 * once, before any static member is first used. Each of the three public getters then does a
 * single dictionary read. A caller holding an indicator can go to MessageType with getMessageType
 * and then to a class with getApiClass; getMessageTypeIndicator goes from MessageType back to the
 * number. Each getter throws for a key it was never given, so a new message type needs entries in
 * every table that must resolve it.
 */
using System;
using System.Collections.Generic;

using bitCommon = Telsarex.Electroserver5.Api.Helper;
namespace Telsarex.Electroserver5.Api
{
    /// <summary>
    /// This class contains methods that are useful when constructing API objects.
    /// </summary>
    public class Utility
    {
        /// <summary>
        /// Declared static readonly rather than const, so code in other assemblies reads "5.4.1"
        /// from this class at run time instead of copying the literal into its own build; nothing
        /// else in this class uses it.
        /// </summary>
        public static readonly string Version = "5.4.1";
        /// <summary>
        /// Maps a MessageType to the Type of the class that represents it, and getApiClass is its
        /// only reader. It holds fewer keys than the indicator tables. DisconnectedEvent,
        /// GatewayStartupExceptionsMessage, RegistryLoginResponse, RegistryConnectionResponse,
        /// UdpBackchannelEvent, Unknown, MarkGatewayClientLoggedInMessage and the eight Rtmp values
        /// have indicators but no class here.
        /// </summary>
        private static readonly IDictionary<MessageType, Type> messageTypeToApiClass;
        /// <summary>
        /// Indicator-to-enum table read by getMessageType. It and messageTypeToMessageTypeIndicator
        /// hold the same 98 pairs in opposite directions, so for any registered value t,
        /// getMessageType(getMessageTypeIndicator(t)) returns t. The indicators run from 0 up to
        /// 158, with gaps such as 5 to 32 and 123 to 143.
        /// </summary>
        private static readonly IDictionary<short, MessageType> messageTypeIndicatorToMessageType;
        /// <summary>
        /// Enum-to-indicator table read by getMessageTypeIndicator, the exact reverse of
        /// messageTypeIndicatorToMessageType. Every value stored fits in a short; the largest is
        /// 158, for ConnectionClosedEvent.
        /// </summary>
        private static readonly IDictionary<MessageType, short> messageTypeToMessageTypeIndicator;

        /// <summary>
        /// Runs once, before the first access to any static member of Utility, and is the only
        /// place the three tables are written; after it finishes, the getters only read them. Every
        /// insert uses Add, so a repeated key throws ArgumentException here. An exception escaping
        /// a static constructor leaves the class unusable: each later access throws
        /// TypeInitializationException. A duplicate indicator or enum value therefore breaks every
        /// lookup, not just the new one.
        /// </summary>
        static Utility()
        {
            // All three tables are created before anything is added. The indicator pairs are then
            // filled before the class entries, though no table reads another's contents, so that
            // order carries no dependency.
            messageTypeToApiClass = new Dictionary<MessageType, Type>();
            // Only this table is given a comparer, bitCommon.Comparers.Shorts, instead of the
            // default equality for short. Whatever that comparer decides governs which indicator
            // values getMessageType treats as the same key.
            messageTypeIndicatorToMessageType = new Dictionary<short, MessageType>(bitCommon.Comparers.Shorts);
            // Below, each indicator is registered by two consecutive Adds, one per direction, for
            // example 76 with LoginRequest and 0 with IdleTimeoutWarningEvent. A new message type
            // needs both lines with the same number. Adding only one makes one of the two getters
            // throw for it, and reusing a number already listed throws when the class first loads.
            messageTypeToMessageTypeIndicator = new Dictionary<MessageType, short>();

            (messageTypeIndicatorToMessageType).Add((short)60, MessageType.CrossDomainRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.CrossDomainRequest, (short)60);
            (messageTypeIndicatorToMessageType).Add((short)81, MessageType.CreateRoomRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.CreateRoomRequest, (short)81);
            (messageTypeIndicatorToMessageType).Add((short)74, MessageType.JoinRoomRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.JoinRoomRequest, (short)74);
            (messageTypeIndicatorToMessageType).Add((short)76, MessageType.LoginRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.LoginRequest, (short)76);
            (messageTypeIndicatorToMessageType).Add((short)108, MessageType.LogOutRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.LogOutRequest, (short)108);
            (messageTypeIndicatorToMessageType).Add((short)37, MessageType.ValidateAdditionalLoginRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.ValidateAdditionalLoginRequest, (short)37);
            (messageTypeIndicatorToMessageType).Add((short)38, MessageType.ValidateAdditionalLoginResponse);
            (messageTypeToMessageTypeIndicator).Add(MessageType.ValidateAdditionalLoginResponse, (short)38);
            (messageTypeIndicatorToMessageType).Add((short)80, MessageType.PublicMessageRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.PublicMessageRequest, (short)80);
            (messageTypeIndicatorToMessageType).Add((short)112, MessageType.PrivateMessageRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.PrivateMessageRequest, (short)112);
            (messageTypeIndicatorToMessageType).Add((short)118, MessageType.LeaveRoomRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.LeaveRoomRequest, (short)118);
            (messageTypeIndicatorToMessageType).Add((short)110, MessageType.CreateRoomVariableRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.CreateRoomVariableRequest, (short)110);
            (messageTypeIndicatorToMessageType).Add((short)78, MessageType.DeleteRoomVariableRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.DeleteRoomVariableRequest, (short)78);
            (messageTypeIndicatorToMessageType).Add((short)111, MessageType.UpdateRoomVariableRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.UpdateRoomVariableRequest, (short)111);
            (messageTypeIndicatorToMessageType).Add((short)115, MessageType.GetZonesRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.GetZonesRequest, (short)115);
            (messageTypeIndicatorToMessageType).Add((short)116, MessageType.GetRoomsInZoneRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.GetRoomsInZoneRequest, (short)116);
            (messageTypeIndicatorToMessageType).Add((short)104, MessageType.UpdateRoomDetailsRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.UpdateRoomDetailsRequest, (short)104);
            (messageTypeIndicatorToMessageType).Add((short)65, MessageType.AddRoomOperatorRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.AddRoomOperatorRequest, (short)65);
            (messageTypeIndicatorToMessageType).Add((short)66, MessageType.RemoveRoomOperatorRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.RemoveRoomOperatorRequest, (short)66);
            (messageTypeIndicatorToMessageType).Add((short)68, MessageType.FindZoneAndRoomByNameRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.FindZoneAndRoomByNameRequest, (short)68);
            (messageTypeIndicatorToMessageType).Add((short)107, MessageType.GetUsersInRoomRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.GetUsersInRoomRequest, (short)107);
            (messageTypeIndicatorToMessageType).Add((short)72, MessageType.DeleteUserVariableRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.DeleteUserVariableRequest, (short)72);
            (messageTypeIndicatorToMessageType).Add((short)73, MessageType.UpdateUserVariableRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.UpdateUserVariableRequest, (short)73);
            (messageTypeIndicatorToMessageType).Add((short)75, MessageType.AddBuddiesRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.AddBuddiesRequest, (short)75);
            (messageTypeIndicatorToMessageType).Add((short)77, MessageType.RemoveBuddiesRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.RemoveBuddiesRequest, (short)77);
            (messageTypeIndicatorToMessageType).Add((short)83, MessageType.EvictUserFromRoomRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.EvictUserFromRoomRequest, (short)83);
            (messageTypeIndicatorToMessageType).Add((short)48, MessageType.GetUserCountRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.GetUserCountRequest, (short)48);
            (messageTypeIndicatorToMessageType).Add((short)67, MessageType.PluginRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.PluginRequest, (short)67);
            (messageTypeIndicatorToMessageType).Add((short)40, MessageType.CreateOrJoinGameRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.CreateOrJoinGameRequest, (short)40);
            (messageTypeIndicatorToMessageType).Add((short)52, MessageType.JoinGameRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.JoinGameRequest, (short)52);
            (messageTypeIndicatorToMessageType).Add((short)42, MessageType.FindGamesRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.FindGamesRequest, (short)42);
            (messageTypeIndicatorToMessageType).Add((short)43, MessageType.GetUserVariablesRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.GetUserVariablesRequest, (short)43);
            (messageTypeIndicatorToMessageType).Add((short)51, MessageType.AggregatePluginRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.AggregatePluginRequest, (short)51);
            (messageTypeIndicatorToMessageType).Add((short)45, MessageType.GetServerLocalTimeRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.GetServerLocalTimeRequest, (short)45);
            (messageTypeIndicatorToMessageType).Add((short)3, MessageType.GetGameTypesRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.GetGameTypesRequest, (short)3);
            (messageTypeIndicatorToMessageType).Add((short)99, MessageType.ConnectionResponse);
            (messageTypeToMessageTypeIndicator).Add(MessageType.ConnectionResponse, (short)99);
            (messageTypeIndicatorToMessageType).Add((short)62, MessageType.CrossDomainResponse);
            (messageTypeToMessageTypeIndicator).Add(MessageType.CrossDomainResponse, (short)62);
            (messageTypeIndicatorToMessageType).Add((short)109, MessageType.LoginResponse);
            (messageTypeToMessageTypeIndicator).Add(MessageType.LoginResponse, (short)109);
            (messageTypeIndicatorToMessageType).Add((short)98, MessageType.GetZonesResponse);
            (messageTypeToMessageTypeIndicator).Add(MessageType.GetZonesResponse, (short)98);
            (messageTypeIndicatorToMessageType).Add((short)100, MessageType.GetRoomsInZoneResponse);
            (messageTypeToMessageTypeIndicator).Add(MessageType.GetRoomsInZoneResponse, (short)100);
            (messageTypeIndicatorToMessageType).Add((short)101, MessageType.GenericErrorResponse);
            (messageTypeToMessageTypeIndicator).Add(MessageType.GenericErrorResponse, (short)101);
            (messageTypeIndicatorToMessageType).Add((short)103, MessageType.FindZoneAndRoomByNameResponse);
            (messageTypeToMessageTypeIndicator).Add(MessageType.FindZoneAndRoomByNameResponse, (short)103);
            (messageTypeIndicatorToMessageType).Add((short)70, MessageType.GetUsersInRoomResponse);
            (messageTypeToMessageTypeIndicator).Add(MessageType.GetUsersInRoomResponse, (short)70);
            (messageTypeIndicatorToMessageType).Add((short)49, MessageType.GetUserCountResponse);
            (messageTypeToMessageTypeIndicator).Add(MessageType.GetUserCountResponse, (short)49);
            (messageTypeIndicatorToMessageType).Add((short)95, MessageType.CreateOrJoinGameResponse);
            (messageTypeToMessageTypeIndicator).Add(MessageType.CreateOrJoinGameResponse, (short)95);
            (messageTypeIndicatorToMessageType).Add((short)41, MessageType.FindGamesResponse);
            (messageTypeToMessageTypeIndicator).Add(MessageType.FindGamesResponse, (short)41);
            (messageTypeIndicatorToMessageType).Add((short)61, MessageType.GetUserVariablesResponse);
            (messageTypeToMessageTypeIndicator).Add(MessageType.GetUserVariablesResponse, (short)61);
            (messageTypeIndicatorToMessageType).Add((short)92, MessageType.AddBuddiesResponse);
            (messageTypeToMessageTypeIndicator).Add(MessageType.AddBuddiesResponse, (short)92);
            (messageTypeIndicatorToMessageType).Add((short)47, MessageType.RemoveBuddiesResponse);
            (messageTypeToMessageTypeIndicator).Add(MessageType.RemoveBuddiesResponse, (short)47);
            (messageTypeIndicatorToMessageType).Add((short)44, MessageType.GetServerLocalTimeResponse);
            (messageTypeToMessageTypeIndicator).Add(MessageType.GetServerLocalTimeResponse, (short)44);
            (messageTypeIndicatorToMessageType).Add((short)4, MessageType.GetGameTypesResponse);
            (messageTypeToMessageTypeIndicator).Add(MessageType.GetGameTypesResponse, (short)4);
            (messageTypeIndicatorToMessageType).Add((short)97, MessageType.PublicMessageEvent);
            (messageTypeToMessageTypeIndicator).Add(MessageType.PublicMessageEvent, (short)97);
            (messageTypeIndicatorToMessageType).Add((short)114, MessageType.PrivateMessageEvent);
            (messageTypeToMessageTypeIndicator).Add(MessageType.PrivateMessageEvent, (short)114);
            (messageTypeIndicatorToMessageType).Add((short)105, MessageType.SessionIdleEvent);
            (messageTypeToMessageTypeIndicator).Add(MessageType.SessionIdleEvent, (short)105);
            (messageTypeIndicatorToMessageType).Add((short)82, MessageType.JoinRoomEvent);
            (messageTypeToMessageTypeIndicator).Add(MessageType.JoinRoomEvent, (short)82);
            (messageTypeIndicatorToMessageType).Add((short)90, MessageType.JoinZoneEvent);
            (messageTypeToMessageTypeIndicator).Add(MessageType.JoinZoneEvent, (short)90);
            (messageTypeIndicatorToMessageType).Add((short)85, MessageType.UserUpdateEvent);
            (messageTypeToMessageTypeIndicator).Add(MessageType.UserUpdateEvent, (short)85);
            (messageTypeIndicatorToMessageType).Add((short)86, MessageType.ZoneUpdateEvent);
            (messageTypeToMessageTypeIndicator).Add(MessageType.ZoneUpdateEvent, (short)86);
            (messageTypeIndicatorToMessageType).Add((short)87, MessageType.LeaveRoomEvent);
            (messageTypeToMessageTypeIndicator).Add(MessageType.LeaveRoomEvent, (short)87);
            (messageTypeIndicatorToMessageType).Add((short)88, MessageType.LeaveZoneEvent);
            (messageTypeToMessageTypeIndicator).Add(MessageType.LeaveZoneEvent, (short)88);
            (messageTypeIndicatorToMessageType).Add((short)113, MessageType.RoomVariableUpdateEvent);
            (messageTypeToMessageTypeIndicator).Add(MessageType.RoomVariableUpdateEvent, (short)113);
            (messageTypeIndicatorToMessageType).Add((short)69, MessageType.UpdateRoomDetailsEvent);
            (messageTypeToMessageTypeIndicator).Add(MessageType.UpdateRoomDetailsEvent, (short)69);
            (messageTypeIndicatorToMessageType).Add((short)79, MessageType.BuddyStatusUpdatedEvent);
            (messageTypeToMessageTypeIndicator).Add(MessageType.BuddyStatusUpdatedEvent, (short)79);
            (messageTypeIndicatorToMessageType).Add((short)84, MessageType.UserEvictedFromRoomEvent);
            (messageTypeToMessageTypeIndicator).Add(MessageType.UserEvictedFromRoomEvent, (short)84);
            (messageTypeIndicatorToMessageType).Add((short)89, MessageType.UserVariableUpdateEvent);
            (messageTypeToMessageTypeIndicator).Add(MessageType.UserVariableUpdateEvent, (short)89);
            (messageTypeIndicatorToMessageType).Add((short)102, MessageType.PluginMessageEvent);
            (messageTypeToMessageTypeIndicator).Add(MessageType.PluginMessageEvent, (short)102);
            (messageTypeIndicatorToMessageType).Add((short)71, MessageType.AggregatePluginMessageEvent);
            (messageTypeToMessageTypeIndicator).Add(MessageType.AggregatePluginMessageEvent, (short)71);
            (messageTypeIndicatorToMessageType).Add((short)50, MessageType.RegistryConnectToPreferredGatewayRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.RegistryConnectToPreferredGatewayRequest, (short)50);
            (messageTypeIndicatorToMessageType).Add((short)122, MessageType.DisconnectedEvent);
            (messageTypeToMessageTypeIndicator).Add(MessageType.DisconnectedEvent, (short)122);
            (messageTypeIndicatorToMessageType).Add((short)35, MessageType.GatewayStartupExceptionsMessage);
            (messageTypeToMessageTypeIndicator).Add(MessageType.GatewayStartupExceptionsMessage, (short)35);
            (messageTypeIndicatorToMessageType).Add((short)121, MessageType.RegistryLoginResponse);
            (messageTypeToMessageTypeIndicator).Add(MessageType.RegistryLoginResponse, (short)121);
            (messageTypeIndicatorToMessageType).Add((short)33, MessageType.RegistryConnectionResponse);
            (messageTypeToMessageTypeIndicator).Add(MessageType.RegistryConnectionResponse, (short)33);
            (messageTypeIndicatorToMessageType).Add((short)94, MessageType.GatewayKickUserRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.GatewayKickUserRequest, (short)94);
            (messageTypeIndicatorToMessageType).Add((short)1, MessageType.ServerKickUserEvent);
            (messageTypeToMessageTypeIndicator).Add(MessageType.ServerKickUserEvent, (short)1);
            (messageTypeIndicatorToMessageType).Add((short)63, MessageType.UdpBackchannelEvent);
            (messageTypeToMessageTypeIndicator).Add(MessageType.UdpBackchannelEvent, (short)63);
            (messageTypeIndicatorToMessageType).Add((short)117, MessageType.Unknown);
            (messageTypeToMessageTypeIndicator).Add(MessageType.Unknown, (short)117);
            (messageTypeIndicatorToMessageType).Add((short)144, MessageType.RtmpPlayVideo);
            (messageTypeToMessageTypeIndicator).Add(MessageType.RtmpPlayVideo, (short)144);
            (messageTypeIndicatorToMessageType).Add((short)145, MessageType.RtmpEventResponse);
            (messageTypeToMessageTypeIndicator).Add(MessageType.RtmpEventResponse, (short)145);
            (messageTypeIndicatorToMessageType).Add((short)146, MessageType.RtmpRecordVideo);
            (messageTypeToMessageTypeIndicator).Add(MessageType.RtmpRecordVideo, (short)146);
            (messageTypeIndicatorToMessageType).Add((short)147, MessageType.RtmpPublishVideo);
            (messageTypeToMessageTypeIndicator).Add(MessageType.RtmpPublishVideo, (short)147);
            (messageTypeIndicatorToMessageType).Add((short)148, MessageType.RtmpUnpublishVideo);
            (messageTypeToMessageTypeIndicator).Add(MessageType.RtmpUnpublishVideo, (short)148);
            (messageTypeIndicatorToMessageType).Add((short)149, MessageType.RtmpAppendVideo);
            (messageTypeToMessageTypeIndicator).Add(MessageType.RtmpAppendVideo, (short)149);
            (messageTypeIndicatorToMessageType).Add((short)150, MessageType.RtmpStreamingStart);
            (messageTypeToMessageTypeIndicator).Add(MessageType.RtmpStreamingStart, (short)150);
            (messageTypeIndicatorToMessageType).Add((short)151, MessageType.RtmpStreamingStop);
            (messageTypeToMessageTypeIndicator).Add(MessageType.RtmpStreamingStop, (short)151);
            (messageTypeIndicatorToMessageType).Add((short)152, MessageType.DHInitiate);
            (messageTypeToMessageTypeIndicator).Add(MessageType.DHInitiate, (short)152);
            (messageTypeIndicatorToMessageType).Add((short)153, MessageType.DHPublicNumbers);
            (messageTypeToMessageTypeIndicator).Add(MessageType.DHPublicNumbers, (short)153);
            (messageTypeIndicatorToMessageType).Add((short)154, MessageType.DHSharedModulusRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.DHSharedModulusRequest, (short)154);
            (messageTypeIndicatorToMessageType).Add((short)155, MessageType.DHSharedModulusResponse);
            (messageTypeToMessageTypeIndicator).Add(MessageType.DHSharedModulusResponse, (short)155);
            (messageTypeIndicatorToMessageType).Add((short)156, MessageType.EncryptionStateChange);
            (messageTypeToMessageTypeIndicator).Add(MessageType.EncryptionStateChange, (short)156);
            (messageTypeIndicatorToMessageType).Add((short)157, MessageType.ConnectionAttemptResponse);
            (messageTypeToMessageTypeIndicator).Add(MessageType.ConnectionAttemptResponse, (short)157);
            (messageTypeIndicatorToMessageType).Add((short)158, MessageType.ConnectionClosedEvent);
            (messageTypeToMessageTypeIndicator).Add(MessageType.ConnectionClosedEvent, (short)158);
            (messageTypeIndicatorToMessageType).Add((short)53, MessageType.RegisterUDPConnectionRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.RegisterUDPConnectionRequest, (short)53);
            (messageTypeIndicatorToMessageType).Add((short)54, MessageType.RegisterUDPConnectionResponse);
            (messageTypeToMessageTypeIndicator).Add(MessageType.RegisterUDPConnectionResponse, (short)54);
            (messageTypeIndicatorToMessageType).Add((short)57, MessageType.RemoveUDPConnectionRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.RemoveUDPConnectionRequest, (short)57);
            (messageTypeIndicatorToMessageType).Add((short)46, MessageType.RemoveUDPConnectionResponse);
            (messageTypeToMessageTypeIndicator).Add(MessageType.RemoveUDPConnectionResponse, (short)46);
            (messageTypeIndicatorToMessageType).Add((short)55, MessageType.PingRequest);
            (messageTypeToMessageTypeIndicator).Add(MessageType.PingRequest, (short)55);
            (messageTypeIndicatorToMessageType).Add((short)56, MessageType.PingResponse);
            (messageTypeToMessageTypeIndicator).Add(MessageType.PingResponse, (short)56);
            (messageTypeIndicatorToMessageType).Add((short)0, MessageType.IdleTimeoutWarningEvent);
            (messageTypeToMessageTypeIndicator).Add(MessageType.IdleTimeoutWarningEvent, (short)0);
            (messageTypeIndicatorToMessageType).Add((short)2, MessageType.MarkGatewayClientLoggedInMessage);
            (messageTypeToMessageTypeIndicator).Add(MessageType.MarkGatewayClientLoggedInMessage, (short)2);

            // Class registrations follow, in an order unrelated to the indicator list; order does
            // not matter to a dictionary. Every key here also appears in the indicator tables
            // above, so any class reachable through getApiClass also has an indicator. Example:
            // indicator 76 leads through getMessageType to LoginRequest, and
            // getApiClass(LoginRequest) returns typeof(LoginRequest).
            messageTypeToApiClass.Add(MessageType.LoginRequest, typeof(LoginRequest));
            // IdleTimeoutWarningEvent carries indicator 0, the lowest registered. Zero is a real
            // key here, not a missing value, so getMessageType(0) succeeds and returns this enum
            // value.
            messageTypeToApiClass.Add(MessageType.IdleTimeoutWarningEvent, typeof(IdleTimeoutWarningEvent));
            messageTypeToApiClass.Add(MessageType.GetRoomsInZoneResponse, typeof(GetRoomsInZoneResponse));
            messageTypeToApiClass.Add(MessageType.UpdateRoomDetailsRequest, typeof(UpdateRoomDetailsRequest));
            // The enum value and the class name differ here: DHInitiate maps to
            // DHInitiateKeyExchangeRequest. A class cannot be found from the enum name alone, and
            // this table is the lookup that connects them.
            messageTypeToApiClass.Add(MessageType.DHInitiate, typeof(DHInitiateKeyExchangeRequest));
            // ServerKickUserEvent uses indicator 1 and GatewayKickUserRequest uses 94. The two
            // kick-related values are separate keys with separate classes, not aliases of one
            // another.
            messageTypeToApiClass.Add(MessageType.ServerKickUserEvent, typeof(ServerKickUserEvent));
            messageTypeToApiClass.Add(MessageType.LogOutRequest, typeof(LogOutRequest));
            // CrossDomainResponse, indicator 62, resolves to CrossDomainPolicyResponse, another
            // pair whose names differ. Its counterpart CrossDomainRequest, indicator 60, maps to
            // CrossDomainPolicyRequest further down.
            messageTypeToApiClass.Add(MessageType.CrossDomainResponse, typeof(CrossDomainPolicyResponse));
            messageTypeToApiClass.Add(MessageType.AggregatePluginRequest, typeof(AggregatePluginRequest));
            messageTypeToApiClass.Add(MessageType.GetUserVariablesRequest, typeof(GetUserVariablesRequest));
            messageTypeToApiClass.Add(MessageType.RemoveBuddiesRequest, typeof(RemoveBuddiesRequest));
            messageTypeToApiClass.Add(MessageType.FindZoneAndRoomByNameResponse, typeof(FindZoneAndRoomByNameResponse));
            messageTypeToApiClass.Add(MessageType.SessionIdleEvent, typeof(SessionIdleEvent));
            messageTypeToApiClass.Add(MessageType.GetGameTypesRequest, typeof(GetGameTypesRequest));
            messageTypeToApiClass.Add(MessageType.AddBuddiesResponse, typeof(AddBuddiesResponse));
            messageTypeToApiClass.Add(MessageType.FindGamesResponse, typeof(FindGamesResponse));
            // EncryptionStateChange, indicator 156, resolves to EncryptionStateChangeEvent; the
            // Event suffix is present only on the class name.
            messageTypeToApiClass.Add(MessageType.EncryptionStateChange, typeof(EncryptionStateChangeEvent));
            messageTypeToApiClass.Add(MessageType.RemoveUDPConnectionResponse, typeof(RemoveUDPConnectionResponse));
            // RegisterUDPConnectionRequest (53) and RegisterUDPConnectionResponse (54) each get a
            // class of the same name. So do RemoveUDPConnectionRequest (57) and
            // RemoveUDPConnectionResponse (46), whose indicators are not consecutive.
            messageTypeToApiClass.Add(MessageType.RegisterUDPConnectionRequest, typeof(RegisterUDPConnectionRequest));
            messageTypeToApiClass.Add(MessageType.PublicMessageRequest, typeof(PublicMessageRequest));
            messageTypeToApiClass.Add(MessageType.CreateOrJoinGameResponse, typeof(CreateOrJoinGameResponse));
            // ConnectionAttemptResponse (157) and ConnectionClosedEvent (158) sit at the top of
            // the indicator range. Both have classes, unlike DisconnectedEvent at 122, for which
            // getApiClass throws.
            messageTypeToApiClass.Add(MessageType.ConnectionAttemptResponse, typeof(ConnectionAttemptResponse));
            messageTypeToApiClass.Add(MessageType.PluginMessageEvent, typeof(PluginMessageEvent));
            messageTypeToApiClass.Add(MessageType.RegisterUDPConnectionResponse, typeof(RegisterUDPConnectionResponse));
            messageTypeToApiClass.Add(MessageType.GenericErrorResponse, typeof(GenericErrorResponse));
            messageTypeToApiClass.Add(MessageType.PrivateMessageRequest, typeof(PrivateMessageRequest));
            messageTypeToApiClass.Add(MessageType.GetServerLocalTimeRequest, typeof(GetServerLocalTimeRequest));
            messageTypeToApiClass.Add(MessageType.RemoveRoomOperatorRequest, typeof(RemoveRoomOperatorRequest));
            messageTypeToApiClass.Add(MessageType.LoginResponse, typeof(LoginResponse));
            messageTypeToApiClass.Add(MessageType.JoinRoomEvent, typeof(JoinRoomEvent));
            messageTypeToApiClass.Add(MessageType.GetGameTypesResponse, typeof(GetGameTypesResponse));
            messageTypeToApiClass.Add(MessageType.GetUsersInRoomRequest, typeof(GetUsersInRoomRequest));
            messageTypeToApiClass.Add(MessageType.GetUserCountRequest, typeof(GetUserCountRequest));
            messageTypeToApiClass.Add(MessageType.JoinZoneEvent, typeof(JoinZoneEvent));
            messageTypeToApiClass.Add(MessageType.GetRoomsInZoneRequest, typeof(GetRoomsInZoneRequest));
            messageTypeToApiClass.Add(MessageType.RemoveUDPConnectionRequest, typeof(RemoveUDPConnectionRequest));
            // Of the four DH values at indicators 152 to 155, DHSharedModulusRequest and
            // DHSharedModulusResponse use the same name for enum and class. DHInitiate and
            // DHPublicNumbers do not.
            messageTypeToApiClass.Add(MessageType.DHSharedModulusResponse, typeof(DHSharedModulusResponse));
            messageTypeToApiClass.Add(MessageType.CreateRoomVariableRequest, typeof(CreateRoomVariableRequest));
            messageTypeToApiClass.Add(MessageType.JoinGameRequest, typeof(JoinGameRequest));
            messageTypeToApiClass.Add(MessageType.DeleteRoomVariableRequest, typeof(DeleteRoomVariableRequest));
            messageTypeToApiClass.Add(MessageType.GetZonesResponse, typeof(GetZonesResponse));
            // GatewayKickUserRequest, indicator 94, is one of the gateway-prefixed values that
            // does have a class. GatewayStartupExceptionsMessage (35) is not added here.
            messageTypeToApiClass.Add(MessageType.GatewayKickUserRequest, typeof(GatewayKickUserRequest));
            messageTypeToApiClass.Add(MessageType.AddBuddiesRequest, typeof(AddBuddiesRequest));
            messageTypeToApiClass.Add(MessageType.GetZonesRequest, typeof(GetZonesRequest));
            messageTypeToApiClass.Add(MessageType.UpdateRoomDetailsEvent, typeof(UpdateRoomDetailsEvent));
            messageTypeToApiClass.Add(MessageType.ConnectionClosedEvent, typeof(ConnectionClosedEvent));
            messageTypeToApiClass.Add(MessageType.UserVariableUpdateEvent, typeof(UserVariableUpdateEvent));
            messageTypeToApiClass.Add(MessageType.CreateRoomRequest, typeof(CreateRoomRequest));
            messageTypeToApiClass.Add(MessageType.ValidateAdditionalLoginResponse, typeof(ValidateAdditionalLoginResponse));
            // DHPublicNumbers maps to DHPublicNumbersResponse, so the enum name does not reveal
            // the Response suffix of its class.
            messageTypeToApiClass.Add(MessageType.DHPublicNumbers, typeof(DHPublicNumbersResponse));
            // BuddyStatusUpdatedEvent maps to BuddyStatusUpdateEvent: the enum says Updated and
            // the class says Update. A text search by either spelling finds only one of them.
            messageTypeToApiClass.Add(MessageType.BuddyStatusUpdatedEvent, typeof(BuddyStatusUpdateEvent));
            messageTypeToApiClass.Add(MessageType.PluginRequest, typeof(PluginRequest));
            // RegistryConnectToPreferredGatewayRequest, indicator 50, has a class. The other
            // registry values, RegistryLoginResponse (121) and RegistryConnectionResponse (33),
            // are left out of this table and make getApiClass throw.
            messageTypeToApiClass.Add(MessageType.RegistryConnectToPreferredGatewayRequest, typeof(RegistryConnectToPreferredGatewayRequest));
            messageTypeToApiClass.Add(MessageType.AggregatePluginMessageEvent, typeof(AggregatePluginMessageEvent));
            messageTypeToApiClass.Add(MessageType.GetUserVariablesResponse, typeof(GetUserVariablesResponse));
            messageTypeToApiClass.Add(MessageType.GetServerLocalTimeResponse, typeof(GetServerLocalTimeResponse));
            messageTypeToApiClass.Add(MessageType.UserEvictedFromRoomEvent, typeof(UserEvictedFromRoomEvent));
            messageTypeToApiClass.Add(MessageType.ConnectionResponse, typeof(ConnectionResponse));
            // CreateOrJoinGameRequest, indicator 40, is modelled by QuickJoinGameRequest. Its
            // reply CreateOrJoinGameResponse, indicator 95, keeps the matching class name
            // CreateOrJoinGameResponse.
            messageTypeToApiClass.Add(MessageType.CreateOrJoinGameRequest, typeof(QuickJoinGameRequest));
            messageTypeToApiClass.Add(MessageType.RemoveBuddiesResponse, typeof(RemoveBuddiesResponse));
            messageTypeToApiClass.Add(MessageType.FindGamesRequest, typeof(FindGamesRequest));
            messageTypeToApiClass.Add(MessageType.EvictUserFromRoomRequest, typeof(EvictUserFromRoomRequest));
            messageTypeToApiClass.Add(MessageType.DeleteUserVariableRequest, typeof(DeleteUserVariableRequest));
            messageTypeToApiClass.Add(MessageType.GetUsersInRoomResponse, typeof(GetUsersInRoomResponse));
            messageTypeToApiClass.Add(MessageType.ValidateAdditionalLoginRequest, typeof(ValidateAdditionalLoginRequest));
            messageTypeToApiClass.Add(MessageType.GetUserCountResponse, typeof(GetUserCountResponse));
            // JoinRoomRequest (74) has a class of its own, separate from JoinRoomEvent (82)
            // registered earlier. Each enum value keeps its own indicator and its own class.
            messageTypeToApiClass.Add(MessageType.JoinRoomRequest, typeof(JoinRoomRequest));
            messageTypeToApiClass.Add(MessageType.ZoneUpdateEvent, typeof(ZoneUpdateEvent));
            messageTypeToApiClass.Add(MessageType.PublicMessageEvent, typeof(PublicMessageEvent));
            messageTypeToApiClass.Add(MessageType.LeaveRoomEvent, typeof(LeaveRoomEvent));
            messageTypeToApiClass.Add(MessageType.PrivateMessageEvent, typeof(PrivateMessageEvent));
            // PingResponse (56) and PingRequest (55, registered near the end) both map to classes
            // of the same name, and their indicators are adjacent.
            messageTypeToApiClass.Add(MessageType.PingResponse, typeof(PingResponse));
            messageTypeToApiClass.Add(MessageType.FindZoneAndRoomByNameRequest, typeof(FindZoneAndRoomByNameRequest));
            messageTypeToApiClass.Add(MessageType.LeaveRoomRequest, typeof(LeaveRoomRequest));
            messageTypeToApiClass.Add(MessageType.LeaveZoneEvent, typeof(LeaveZoneEvent));
            messageTypeToApiClass.Add(MessageType.CrossDomainRequest, typeof(CrossDomainPolicyRequest));
            messageTypeToApiClass.Add(MessageType.AddRoomOperatorRequest, typeof(AddRoomOperatorRequest));
            messageTypeToApiClass.Add(MessageType.UpdateUserVariableRequest, typeof(UpdateUserVariableRequest));
            messageTypeToApiClass.Add(MessageType.UpdateRoomVariableRequest, typeof(UpdateRoomVariableRequest));
            messageTypeToApiClass.Add(MessageType.DHSharedModulusRequest, typeof(DHSharedModulusRequest));
            messageTypeToApiClass.Add(MessageType.RoomVariableUpdateEvent, typeof(RoomVariableUpdateEvent));
            messageTypeToApiClass.Add(MessageType.PingRequest, typeof(PingRequest));
            // UserUpdateEvent, indicator 85, is the last entry. Nothing is added after the
            // constructor ends, so the set of types getApiClass can answer for is fixed here.
            messageTypeToApiClass.Add(MessageType.UserUpdateEvent, typeof(UserUpdateEvent));
        }

        /// <summary>
        /// Returns the Type for the class in the Electroserver5 API that represents a particular MessageType.
        /// </summary>
        /// <param name="messageType">MessageType to retrieve Type for.</param>
        /// <returns>Type object for the class.</returns>
        public static Type getApiClass(MessageType messageType)
        {
            // A single dictionary read: a registered type returns its class, so ConnectionResponse
            // gives typeof(ConnectionResponse). A MessageType that has an indicator but no entry
            // in messageTypeToApiClass, such as RtmpPlayVideo or Unknown, makes the indexer throw
            // KeyNotFoundException. The caller gets that exception, never null.
            return messageTypeToApiClass[messageType];
        }

        /// <summary>
        /// Returns the corresponding MessageType for a message type indicator.
        /// </summary>
        /// <param name="messageTypeIndicator">The message type indicator</param>
        /// <returns>The type of the message enumeration</returns>
        public static MessageType getMessageType(short messageTypeIndicator)
        {
            // Looks the short up in messageTypeIndicatorToMessageType with that table's comparer.
            // For 109 it returns LoginResponse, and for 2 it returns
            // MarkGatewayClientLoggedInMessage. A number with no key, such as 91, throws
            // KeyNotFoundException. There is no fallback to MessageType.Unknown, which is itself
            // just the value stored under 117.
            return messageTypeIndicatorToMessageType[messageTypeIndicator];
        }

        /// <summary>
        /// Returns the message type indicator for a MessageType.
        /// </summary>
        /// <param name="messageType">The type of the message enumeration</param>
        /// <returns>The message type indicator</returns>
        public static Int16 getMessageTypeIndicator(MessageType messageType)
        {
            // The reverse of getMessageType: reads messageTypeToMessageTypeIndicator with default
            // enum equality. LoginRequest returns 76 and GetGameTypesResponse returns 4. Int16 is
            // the same type as short, so the result can be passed straight back to getMessageType.
            // Any MessageType value not listed in the constructor throws KeyNotFoundException.
            return messageTypeToMessageTypeIndicator[messageType];
        }
    }
}
