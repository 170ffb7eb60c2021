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
        eser.Engine.PluginMessageEvent += ev => MyEventPluginMessage?.Invoke(ev);
        eser.Engine.JoinRoomEvent += ev =>
        {
            GameInfo.zoneID = ev.ZoneId;
            GameInfo.roomID = ev.RoomId;
            MyJoinRoomEvent?.Invoke(ev);
        };
        eser.Engine.LeaveRoomEvent += ev => MyLeaveRoomEvent?.Invoke(ev);
        eser.Engine.PrivateMessageEvent += ev => MyPrivateMessageEvent?.Invoke(ev);
        eser.Engine.PublicMessageEvent += ev => MyPublicMessageEvent?.Invoke(ev);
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
}
