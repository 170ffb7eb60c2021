using UnityEngine;
using Telsarex.Electroserver5.Api;

// the connection to the game server, on the persistent object named "PelviRexSocket": the scenes send through
// sendEsMess and listen to the server's events through the My... events
public class PelviRexSocket : MonoBehaviour
{
    public delegate void DelegatePluginMessageOnProcess(PluginMessageEvent ev);
    public delegate void DelegateJoinRoomEvent(JoinRoomEvent ev);
    public delegate void DelegateLeaveRoomEvent(LeaveRoomEvent ev);
    public delegate void DelegatePrivateMessageEvent(PrivateMessageEvent ev);
    public delegate void DelegatePublicMessageEvent(PublicMessageEvent ev);

    public event DelegatePluginMessageOnProcess MyEventPluginMessage;
    public event DelegateJoinRoomEvent MyJoinRoomEvent;
    public event DelegateLeaveRoomEvent MyLeaveRoomEvent;
    public event DelegatePrivateMessageEvent MyPrivateMessageEvent;
    public event DelegatePublicMessageEvent MyPublicMessageEvent;

    public ElectroServer eser;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        eser = new ElectroServer();
        eser.Engine.PluginMessageEvent += onPluginMessageEvent;
        eser.Engine.JoinRoomEvent += onJoinRoomEvent;
        eser.Engine.LeaveRoomEvent += onLeaveRoomEvent;
        eser.Engine.PrivateMessageEvent += onPrivateMessageEvent;
        eser.Engine.PublicMessageEvent += onPublicMessageEvent;
    }

    public void sendEsMess(EsMessage mess)
    {
        eser.Engine.Send(mess);
    }

    // "LaGenteACB" says "l" = "ok": this account has logged in again somewhere else; this client goes back to Login
    public void handleLoginAgain(PluginMessageEvent ev)
    {
        Debug.Log("handleLoginAgain " + ev.Parameters);
        PelviRexMess.instance.setText("Tài khoản của bạn đã đăng nhập ở nơi khác.");
        Destroy(gameObject);
        Application.LoadLevel("Login");
    }

    void onPluginMessageEvent(PluginMessageEvent ev)
    {
        if (MyEventPluginMessage != null)
        {
            MyEventPluginMessage(ev);
        }
    }

    void onJoinRoomEvent(JoinRoomEvent ev)
    {
        GameInfo.zoneID = ev.ZoneId;
        GameInfo.roomID = ev.RoomId;
        if (MyJoinRoomEvent != null)
        {
            MyJoinRoomEvent(ev);
        }
    }

    void onLeaveRoomEvent(LeaveRoomEvent ev)
    {
        if (MyLeaveRoomEvent != null)
        {
            MyLeaveRoomEvent(ev);
        }
    }

    void onPrivateMessageEvent(PrivateMessageEvent ev)
    {
        if (MyPrivateMessageEvent != null)
        {
            MyPrivateMessageEvent(ev);
        }
    }

    void onPublicMessageEvent(PublicMessageEvent ev)
    {
        if (MyPublicMessageEvent != null)
        {
            MyPublicMessageEvent(ev);
        }
    }

    void OnDestroy()
    {
        eser.Engine.PluginMessageEvent -= onPluginMessageEvent;
        eser.Engine.JoinRoomEvent -= onJoinRoomEvent;
        eser.Engine.LeaveRoomEvent -= onLeaveRoomEvent;
        eser.Engine.PrivateMessageEvent -= onPrivateMessageEvent;
        eser.Engine.PublicMessageEvent -= onPublicMessageEvent;
    }
}
