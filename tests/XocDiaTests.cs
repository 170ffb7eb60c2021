/*
 * Drives the Xóc Đĩa table scene through the Host harness. Each test seeds the static User and
 * GameInfo values, starts a scene, feeds NodePlugin server messages written as JSON with single
 * quotes, and simulates clicks, taps and waits. It then checks labels, active flags and the
 * requests recorded in Host.Server. The helpers build each message shape (state cmd 16, own bet
 * cmd 80, others' totals cmd 87), so a test reads as a round's script. Tests count the requests
 * before an action, and Sent skips to that count so only that action's bets are compared.
 */
using System.Collections.Generic;
using System.Linq;
using Telsarex.Electroserver5.Api;
using UnityEngine;
using Xunit;

// The Xóc Đĩa table (scene "XocDia", Xocdia) through the host: the server's NodePlugin messages, the handlers, frames.
public class XocDiaTests
{
    // what the lobby and the room list leave for the table
    static void Player()
    {
        // The uuid "u1" matches the '5' key sent by Mine and by cmd 81 and 82, so those messages
        // count as the player's own.
        User.uuid = "u1"; User.userName = "An"; User.money = "10000"; User.isReconnect = false; User.charing = "";
        GameInfo.zoneID = 3; GameInfo.roomID = 7; GameInfo.hasBanker = false; GameInfo.gameState = string.Empty;
        // selectMoney1 to selectMoney4 pick these values in order: selectMoney3 then BetChan sends
        // "1:1000".
        GameInfo.rangeBetting = new[] { 100, 500, 1000, 5000 };
    }

    /// <summary>
    /// Player must run before Host.Start so the scene starts with the seeded name and money. The
    /// 0.1 s wait lets the scene finish setting up before its Xocdia component is returned.
    /// </summary>
    static Xocdia Table()
    {
        Player();
        Host.Start("XocDia");
        Host.Handle("wait 0.1");
        return Host.Get<Xocdia>();
    }

    /// <summary>
    /// Single quotes are swapped for double quotes so JSON can be written inline in C# strings.
    /// </summary>
    static void Node(string json) => Host.Handle("plugin NodePlugin " + json.Replace('\'', '"'));
    /// <summary>
    /// The list is padded with zeros to six entries and keyed 21 to 26, with values sent as
    /// strings. Others(3000, 2000, 500) sends '21':'3000', '22':'2000', '23':'500' and '0' for 24
    /// to 26.
    /// </summary>
    static void Others(params int[] floors) => // the totals on even, odd, 3 black, 3 white, 4 black, 4 white
        Node("{'cmd':87," + string.Join(",", floors.Concat(new int[6 - floors.Length]).Select((v, i) => $"'{21 + i}':'{v}'")) + "}");
    static void State(int state) => Node("{'cmd':16,'15':" + state + "}");
    /// <summary>
    /// The door numbers are the bet doors: 1 is even, 2 is odd. '6' is the new balance, and both
    /// '60' and '61' carry the player's amount on that door.
    /// </summary>
    static void Mine(int door, int mine, int money) => Node($"{{'cmd':80,'5':'u1','6':'{money}','27':{door},'61':{mine},'60':{mine}}}");
    static void Click(string handler) => Host.Handle("click Xocdia." + handler);
    static playView Me(Xocdia x) => x.goGheMe.GetComponent<playView>();
    static string Text(GameObject go) => go.GetComponent<UILabel>().text;
    static string Floor(GameObject floor, int label) => Text(floor.transform.GetChild(label).gameObject); // 0 mine, 1 all
    /// <summary>
    /// The cast assumes the last recorded request is a PluginRequest, so it is only read right
    /// after a plugin request.
    /// </summary>
    static EsObject Last => ((PluginRequest)Host.Server.Requests.Last()).Parameters;
    static string Message => Text(PelviRexMess.instance.lblMess);
    static string Talk => Text(Host.Get<TapTalk>().lblChat);
    static EsObject Es(string json) => Host.ToEsObject(System.Text.Json.JsonDocument.Parse(json.Replace('\'', '"')).RootElement);
    // the int arrays under key in the requests sent since the first `from`: bets ("b"), sales ("63")
    static IEnumerable<string> Sent(int from, string key = "b") => Host.Server.Requests.Skip(from).OfType<PluginRequest>()
        .Where(m => m.Parameters.variableExists(key)).Select(m => string.Join(":", m.Parameters.getIntegerArray(key)));

    [Fact]
    public void JoiningFromTheTableListShowsTheTableItsStateAndItsPlayers()
    {
        Player();
        // With no preset range, the chips must come from the '88' list in the join reply.
        GameInfo.rangeBetting = null;
        GameInfo.gameName = "Xóc Đĩa"; GameInfo.roomGroup = 0;
        // '3' is the table id, 'b' the stake and '4' the player count; these same keys are checked
        // after the list updates below.
        GameInfo.listBanTrongPhong = new List<EsObject> { Es("{'3':11,'b':100,'4':2}"), Es("{'3':12,'b':1000,'4':1}") };
        Host.Start("SelectRoom");
        Host.Handle("tap 100000999/child0");              // the 1,000 table's button
        // Joining sends cmd 3 with table id 12, and the scene loads only on the server's cmd 13
        // reply.
        Assert.Equal((3, 12), (Last.getInteger("cmd"), Last.getInteger("3")));

        Node("{'cmd':13,'b':1000,'88':[1000,5000,10000,50000],'58':true,'16':9}");
        Assert.Equal("XocDia", Application.loadedLevelName);
        Host.Handle("wait 0.1");
        Xocdia x = Host.Get<Xocdia>();
        Assert.Equal(("Thời gian nhận đặt cược", "An", "10,000 V"), (Talk, Me(x).username.text, Me(x).money.text));
        Assert.Equal(new[] { "1,000", "5,000", "10,000", "50,000" }, // the chips
            new[] { x.goMomey1, x.goMomey2, x.goMomey3, x.goMomey4 }.Select(m => Text(m.transform.GetChild(0).gameObject)));

        // The player list is asked for with cmd 30 and '28' 22. The cmd 88 reply fills gridUser
        // with rows whose child 1 is the name and child 2 the money, formatted with thousands
        // separators.
        Click("clickUserOther");
        Assert.Equal((30, 22), (Last.getInteger("cmd"), Last.getInteger("28")));
        Node("{'cmd':88,'18':[{'u':'Binh','6':'2000'},{'u':'Chi','6':'30000'}]}");
        Assert.True(x.goUserInfor.activeSelf);
        Assert.Equal(new[] { "Binh 2,000", "Chi 30,000" }, x.gridUser.transform.GetComponentsInChildren<Transform>()
            .Where(t => t.parent == x.gridUser.transform).Select(t => Text(t.GetChild(1).gameObject) + " " + Text(t.GetChild(2).gameObject)));

        // the room list kept up to date while seated: a table opens, one fills, one closes
        Node("{'cmd':31,'data':{'3':13,'b':100,'4':1}}");
        // cmd 31 adds table 13, cmd 29 sets table 12's count to 2, and cmd 32 removes table 11,
        // which leaves 12 and 13.
        Node("{'cmd':29,'3':12,'4':2}");
        Node("{'cmd':32,'3':11}");
        Assert.Equal(new[] { "12:2", "13:1" }, GameInfo.listBanTrongPhong.Select(t => t.getInteger("3") + ":" + t.getInteger("4")));
    }

    [Fact]
    public void ARoundCountsDownTakesBetsOnEveryFloorAndShowsTheTotals()
    {
        Xocdia x = Table();
        // State 8 starts a 3-second countdown, and after three seconds the timer is hidden.
        State(8);
        Assert.Equal(("Nhà cái xóc đĩa.", "3"), (Talk, Text(Host.Get<TimerProgress>().lblTime)));
        Host.Handle("wait 3");
        Assert.False(x.goTimer.activeSelf);
        State(9);
        Host.Handle("wait 1");
        // One second after state 9, the betting countdown reads 14 and the repeat and cancel
        // buttons are shown.
        Assert.Equal(("Đặt cược đi anh ơi!", "14"), (Talk, Text(Host.Get<TimerProgress>().lblTime)));
        Assert.True(x._btnDatLai.activeSelf && x._btnHuyCuoc.activeSelf);

        int sent = Host.Server.Requests.Count;
        // Choosing a chip sends nothing, and the chip stays chosen, so BetPhu2, BetPhu3 and
        // BetPhu4 all bet 500. The side floors map to doors 6, 5, 4 and 3 in that order.
        foreach (string click in new[] { "selectMoney3", "BetChan", "selectMoney1", "BetLe", "selectMoney4", "BetPhu1", "selectMoney2", "BetPhu2", "BetPhu3", "BetPhu4" })
            Click(click);
        Assert.Equal(new[] { "1:1000", "2:100", "6:5000", "5:500", "4:500", "3:500" }, Sent(sent));

        // The floor labels follow the server's messages, not the clicks: odd's own label stays
        // empty because no cmd 80 came for door 2.
        Mine(1, 1000, 9000);
        Others(3000, 2000, 500);
        // The third total (key 23) lands on goPhu4.
        Assert.Equal(("1,000", "3,000", "", "2,000", "500", "9,000 V"),
            (Floor(x.goChan, 0), Floor(x.goChan, 1), Floor(x.goLe, 0), Floor(x.goLe, 1), Floor(x.goPhu4, 1), Me(x).money.text));
        Assert.Equal(3 + 1 + 2, x.goChan.transform.childCount); // three labels, my chip, the others' 2000 in chips of 1000
    }

    [Fact]
    public void CancellingGivesTheBetsBackAndRepeatingPlacesLastRoundsBetsAgain()
    {
        Xocdia x = Table();
        State(9);
        Mine(1, 2000, 8000);
        // A result message (cmd 83) and a new round make these bets the last round's bets, which
        // clickDatlai can repeat.
        Node("{'cmd':83,'21':true}");
        State(3);
        State(9);

        int sent = Host.Server.Requests.Count;
        Click("clickDatlai");
        // The second click sends nothing, so one repeat per round.
        Click("clickDatlai"); // once a round
        Assert.Equal(new[] { "1:2000" }, Sent(sent));
        Mine(1, 2000, 6000);

        // Cancelling sends cmd 30 with '28' 18. The cmd 85 reply carries the new balance ('6') and
        // the refund ('39'), which is shown as "+2000".
        Click("clickHuyCuoc");
        Assert.Equal((30, 18), (Last.getInteger("cmd"), Last.getInteger("28")));
        Node("{'cmd':85,'6':'8000','39':'2000'}");
        Assert.Equal(("Bạn đã hủy cược", "8,000 V", "+2000"), (Talk, Me(x).money.text, Text(Me(x).textChat)));
        Assert.Equal(("", ""), (Floor(x.goChan, 0), Floor(x.goChan, 1)));
        // The returned chips are removed after their three-second animation, leaving the three
        // labels.
        Host.Handle("wait 3");
        Assert.Equal(3, x.goChan.transform.childCount); // the chips went back

        sent = Host.Server.Requests.Count;
        Click("clickDatlai"); // after a cancel the round's bets can be repeated
        Assert.Equal(new[] { "1:2000" }, Sent(sent));
    }

    [Fact]
    public void TheBankerTakesTheBankSellsAFloorAndGivesTheBankUp()
    {
        Xocdia x = Table();
        Node("{'cmd':86}");
        Assert.True(x._btnXinCai.activeSelf);
        // Asking for the bank sends cmd 30 with '28' 20. cmd 81 with the player's id makes them
        // the banker, hides the betting buttons and sets the money to '6'.
        Click("clickXinCai");
        Assert.Equal((30, 20), (Last.getInteger("cmd"), Last.getInteger("28")));
        Node("{'cmd':81,'5':'u1','6':'50000','u':'An'}");
        Assert.Equal("Bạn đã trở thành nhà cái.", Message);
        Assert.True(x._btnHuyCai.activeSelf);
        Assert.False(x._btnXinCai.activeSelf || x._btnDatLai.activeSelf || x._btnHuyCuoc.activeSelf);
        Assert.Equal("50,000 V", Me(x).money.text);

        State(9);
        Others(3000, 2000);
        State(10);
        // State 10 gives the banker a 10-second sale window.
        Assert.Equal(("Thời gian cái thừa thiếu ...", "10"), (Talk, Text(Host.Get<TimerProgress>().lblTime)));
        Assert.True(x._btnBanCuaChan.activeSelf && x._btnBanCuaLe.activeSelf);

        Click("clickBanCuaChan");
        Assert.True(x.goBanCua.activeSelf);
        foreach (string step in new[] { "selectAdd", "selectAdd", "selectSub" })
            Click(step);
        // The step is a tenth of the door's total, starting from 0: add, add, sub leaves one step,
        // 300 of 3000.
        Assert.Equal("300 V", Text(x._lbAllIn)); // a tenth of the 3000 on even
        Click("selectall");
        Assert.Equal("3 K", Text(x._lbAllIn));
        Click("sendBanCua");
        // The sale goes as '28' 19 with '63' holding [door, amount], and the cmd 84 confirmation
        // closes the panel.
        Assert.Equal((19, "1:3000"), (Last.getInteger("28"), Sent(0, "63").Single()));
        Node("{'cmd':84,'27':1,'6':'3000'}");
        Assert.False(x.goBanCua.activeSelf);
        Assert.Equal("Bán cửa thành công", Message);

        // Giving up the bank sends '28' 21. cmd 82 with the player's id restores the betting
        // buttons.
        Click("clickHuyCai");
        Assert.Equal((30, 21), (Last.getInteger("cmd"), Last.getInteger("28")));
        Node("{'cmd':82,'5':'u1'}");
        Assert.Equal("Nhà cái đã rời chỗ", Talk);
        Assert.False(x._btnHuyCai.activeSelf);
        Assert.True(x._btnDatLai.activeSelf);
    }

    [Fact]
    public void TheResultOpensTheBowlShowsTheCoinsPaysTheWinningFloorsAndTheTableResets()
    {
        Xocdia x = Table();
        // Distinct positions let the test check that the highlight overlays move onto the winning
        // floors.
        x.goChan.transform.localPosition = new Vector3(-200, 0, 0);
        x.goPhu3.transform.localPosition = new Vector3(100, -150, 0);
        State(9);
        Mine(1, 1000, 9000);
        Others(3000, 2000, 0, 1000);

        // Keys 21 to 26 flag the winning floors: '21' marks even, moving the big overlay to
        // goChan, and '24' moves the small one to goPhu3.
        Node("{'cmd':83,'21':true,'22':false,'23':false,'24':true,'25':false,'26':false}");
        Node("{'cmd':27,'40':'1000','6':'11000'}");
        Assert.Equal("Mở bát.", Talk);
        Assert.False(x.goTimer.activeSelf);
        Assert.Equal((x.goChan.transform.localPosition, x.goPhu3.transform.localPosition),
            (x.goOverFloorBig.transform.localPosition, x.goOverFloorSmall.transform.localPosition));
        Assert.Equal(new[] { "gp_xucxac_do", "gp_xucxac_trang", "gp_xucxac_trang", "gp_xucxac_trang" }, // three white: even
            x.listHat.Select(h => h.GetComponent<UISprite>().spriteName));
        Assert.Equal("gp_dot_trang", x.gridChanLe.transform.GetChild(0).GetChild(0).GetComponent<UIButton>().normalSprite);

        // After 8.5 s the bowl has faded, odd's chips have gone to the banker and even's have been
        // paid out. The cmd 27 balance and win ('6', '40') are then shown.
        Host.Handle("wait 8.5");
        Assert.Equal(0f, x.goBat.GetComponent<UISprite>().alpha); // the bowl lifted off
        Assert.Equal((3, 3), (x.goLe.transform.childCount, x.goChan.transform.childCount)); // odd's chips to the banker, even's paid out
        Assert.Equal(("11,000 V", "+1000"), (Me(x).money.text, Text(Me(x).textChat)));

        // State 3 clears the overlays, the labels and the chips, and puts the bowl back.
        State(3);
        Assert.Equal("Chuẩn bị ván mới.", Talk);
        Assert.False(x.goOverFloorBig.activeSelf || x.goOverFloorSmall.activeSelf);
        Assert.Equal(("", "", 3), (Floor(x.goChan, 0), Floor(x.goChan, 1), x.goChan.transform.childCount));
        Assert.Equal(1f, x.goBat.GetComponent<UISprite>().alpha);
    }

    [Fact]
    public void ChatAutoLeaveAndQuittingBackToTheRoomList()
    {
        Xocdia x = Table();
        // A private message from Admin shows in the notice bar, which hides itself within ten
        // seconds.
        Host.Handle("private Admin Bảo trì lúc 22h");
        Assert.Equal((true, "Bảo trì lúc 22h"), (x.goNotify.activeSelf, x.lbNotify.text));
        Host.Handle("wait 10");
        Assert.False(x.goNotify.activeSelf);

        Click("clickChat");
        Assert.True(x.goChat.activeSelf);
        Host.Handle("type goText xin chào");
        Host.Handle("click TapPannelChat.sendChat");
        PublicMessageRequest chat = (PublicMessageRequest)Host.Server.Requests.Last();
        // The chat request takes its room and zone from GameInfo (7 and 3).
        Assert.Equal(("xin chào", 7, 3), (chat.Message, chat.RoomId, chat.ZoneId));
        Assert.False(x.goChat.activeSelf);
        Click("clickChat");
        Host.Handle("click ButtonChat.OnClick");
        Assert.Equal("Nhanh lên!", ((PublicMessageRequest)Host.Server.Requests.Last()).Message);
        Assert.False(x.goChat.activeSelf);

        // With auto-leave on, the next state 3 sends the leave request (cmd 120) with no click.
        Click("autoOut");
        Assert.Equal("lg_check_on", x.btnAuto.transform.GetChild(0).GetComponent<UISprite>().spriteName);
        State(3); // the round over, the table is left by itself
        Assert.Equal(120, Last.getInteger("cmd"));

        Click("clickQuitGame");
        Assert.True(x.goQuitGame.activeSelf);
        Click("quytGame");
        // Quitting sends cmd 120 with '30' false. The cmd 5 reply loads SelectZone and replaces
        // the table list with its '7' entries.
        Assert.Equal((120, false), (Last.getInteger("cmd"), Last.getBoolean("30")));
        Node("{'cmd':5,'7':[{'3':21,'b':100},{'3':22,'b':500}]}");
        Assert.Equal("SelectZone", PlayerLoop.LoadedLevels.Last());
        Assert.Equal(new[] { 21, 22 }, GameInfo.listBanTrongPhong.Select(t => t.getInteger("3")));
    }

    [Fact]
    public void HarmlessMistakesShowTheirMessages()
    {
        Table();
        State(9);
        int sent = Host.Server.Requests.Count;
        // With no bet on the table, cancelling only shows a message; the request count is
        // unchanged.
        Click("clickHuyCuoc");
        Assert.Equal("Bạn chưa đặt cược.", Message);
        Assert.Equal(sent, Host.Server.Requests.Count);

        Mine(2, 1000, 9000);
        Click("clickDatlai");
        Assert.Equal("Bạn đã đặt cược rồi.", Message);

        // selling odd when not the banker: sent, and the server's refusal shown
        Others(0, 2000);
        Click("clickBanCuaLe");
        Click("selectall");
        Click("sendBanCua");
        Assert.Equal("2:2000", Sent(0, "63").Single());
        // Error code 34 in a cmd 4 message is shown as the not-banker text.
        Node("{'cmd':4,'ec':34}");
        Assert.Equal("Bạn không phải nhà cái ", Message);
    }

    [Fact]
    public void TheSalePanelShowsTheChosenDoorsMarksAndSellsTheAmountShown()
    {
        Xocdia x = Table();
        Others(3000, 2000);
        Click("clickBanCuaLe");
        // For odd's 2000, the marks read 600 and 1,000.
        Assert.Equal(("600 V", "1 K"), (Text(x.goMuc1.transform.GetChild(0).gameObject), Text(x.goMuc2.transform.GetChild(0).gameObject)));
        // Sending at the starting amount of 0 still goes out, as "2:0".
        Click("sendBanCua");
        foreach (string step in new[] { "selectAdd", "sendBanCua" })
            Click(step);
        // One add on 2000 is 200, sent after the earlier "2:0".
        Assert.Equal(("200 V", "2:0,2:200"), (Text(x._lbAllIn), string.Join(",", Sent(0, "63"))));
    }
}
