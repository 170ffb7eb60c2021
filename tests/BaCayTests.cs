using System.Collections.Generic;
using System.Linq;
using Telsarex.Electroserver5.Api;
using UnityEngine;
using Xunit;

// The Ba Cây table (BaCayVC, scene "BaCay") through the host: the server's NodePlugin messages as the controller
// reads them, clicks on its handlers, frames pumped.
public class BaCayTests
{
    /// <summary>
    /// The opening table message used by most tests. Player u1/An/5000 matches what Open puts in
    /// User, so that player is me. u2 carries "11":true and is shown as the owner on seat 1. The
    /// "b" of 100 equals GameInfo.betMoney.
    /// </summary>
    const string Table = "plugin NodePlugin {\"cmd\":901,\"b\":100,\"pP\":[{\"5\":\"u1\",\"u\":\"An\",\"6\":\"5000\",\"9\":0},"
        + "{\"5\":\"u2\",\"u\":\"Binh\",\"6\":\"8000\",\"9\":1,\"11\":true},{\"5\":\"u3\",\"u\":\"Cuong\",\"6\":\"3000\",\"9\":2}]}";

    // what the room list leaves when it opens the table (SelectZoneVC.onListPlayerBaCay), then the scene
    static BaCayVC Open(int myPosition = 0)
    {
        // User and GameInfo are static and shared by every test, so each test must set all of
        // these fields again before the scene starts, or the values left by the previous test
        // would leak in.
        User.uuid = "u1"; User.userName = "An"; User.money = "5000"; User.charing = "0"; User.isReconnect = false;
        GameInfo.betMoney = 100; GameInfo.zoneID = 3; GameInfo.roomID = 7; GameInfo.gameState = "";
        GameInfo.name_plugin_select = "LobbyO3cPlugin";
        // myPosition is my server seat. The controller turns the seats so that this seat lands on
        // arrPlayerView[0]; see SeatsTurnSoThatThePlayerSitsInTheFirst.
        GameInfo.arrPlayer = new List<Player> { new Player { uuid = "u1", userName = "An", money = "5000", position = myPosition } };
        Host.Start("BaCay", line => Assert.False(line.StartsWith("! "), line));   // a script's exception fails the test
        return Host.Get<BaCayVC>();
    }

    /// <summary>
    /// Each line goes through Host.Handle in the given order, and each one finishes before the next
    /// starts. A click that depends on a panel opened by a server line must therefore come after
    /// that line.
    /// </summary>
    static void Do(params string[] lines) { foreach (string line in lines) Host.Handle(line); }
    static string Node(string json) => "plugin NodePlugin " + json;
    /// <summary>
    /// Seat 0 is always the local player and seats 1 to 3 are the others, after the rotation the
    /// controller applies.
    /// </summary>
    static playView Seat(BaCayVC vc, int i) => vc.arrPlayerView[i].GetComponent<playView>();
    static string Text(GameObject go) => go.GetComponent<UILabel>().text;
    static string Message() => Text(Host.Object("lblMess"));
    /// <summary>
    /// Reads the parameters of the most recent request. It throws if nothing has been sent yet, or
    /// if the last request is not a PluginRequest (a chat message, for example).
    /// </summary>
    static EsObject Sent() => ((PluginRequest)Host.Server.Requests.Last()).Parameters;
    /// <summary>
    /// Packs a request into one comparable string. For example, cmd 30 with "28" 2, "v" "200" and
    /// no "5" gives "30/2 v=200 to=-". A missing key shows as "-".
    /// </summary>
    static string Bet(EsObject p) => p.getInteger("cmd") + "/" + p.getInteger("28") + " v=" + p.getString("v", "-") + " to=" + p.getString("5", "-");
    /// <summary>
    /// Lists the sprite names of a hand's children in child order, so assertions also check the
    /// order of the cards.
    /// </summary>
    static string[] Cards(GameObject hand) =>
        Enumerable.Range(0, hand.transform.childCount).Select(i => hand.transform.GetChild(i).GetComponent<UISprite>().spriteName).ToArray();

    [Fact]
    public void SeatsFollowThePlayerListJoinsLeavesAndTheBanker()
    {
        BaCayVC vc = Open();
        // A cmd 902 with "28" "1" seats the new player u4 at server position 3. This fills the
        // fourth seat.
        Do(Table, Node("{\"cmd\":902,\"28\":\"1\",\"p\":{\"5\":\"u4\",\"u\":\"Dung\",\"6\":\"900\",\"9\":3}}"));
        Assert.Equal(new[] { "An", "Binh", "Cuong", "Dung" }, Enumerable.Range(0, 4).Select(i => Seat(vc, i).username.text));
        Assert.Equal(("5,000 $", true), (Seat(vc, 0).money.text, Seat(vc, 1).imgOwner.activeSelf));

        // A 902 with "28" "3" clears u3's seat. A 903 names u1 in "d" and gives each listed player
        // the single card index in "19". The wait lets the deal run.
        Do(Node("{\"cmd\":902,\"28\":\"3\",\"p\":{\"5\":\"u3\"}}"),
           Node("{\"cmd\":903,\"d\":{\"5\":\"u1\",\"u\":\"An\"},\"ps\":[{\"5\":\"u1\",\"19\":44},{\"5\":\"u2\",\"19\":8},{\"5\":\"u4\",\"19\":1}]}"), "wait 1");
        // The seat u3 left shows empty name and money labels, not stale ones.
        Assert.Equal(("", ""), (Seat(vc, 2).username.text, Seat(vc, 2).money.text));
        // The owner marker moves from Binh to An, the player named in the 903's "d".
        Assert.Equal((true, false), (Seat(vc, 0).imgOwner.activeSelf, Seat(vc, 1).imgOwner.activeSelf));
        // u2's "19" of 8 is rank 2, suit 0, which gives the sprite "3b".
        Assert.Equal(new[] { "3b" }, Cards(Seat(vc, 1).goOnHandCardView));
    }

    [Fact]
    public void StakesAndSideBetsAreSentAndTheOtherPlayersInviteAnswered()
    {
        BaCayVC vc = Open();
        // A cmd 20 opens the stake panel, starting at the table bet of 100.
        Do(Table, Node("{\"cmd\":20,\"tS\":10000,\"20\":[0,1,2]}"));
        Assert.Equal((true, "100"), (vc.panelCuoc.activeSelf, Text(vc.goMoneyCuoc.transform.GetChild(0).gameObject)));

        // Stake trace: 100 goes to 200, then 300, then back to 200 before the OK click sends it.
        Do("click BaCayVC.clickAddCuoc", "click BaCayVC.clickAddCuoc", "click BaCayVC.clickSubCuoc", "click BaCayVC.clickOkCuoc");
        Assert.Equal(("30/2 v=200 to=-", false), (Bet(Sent()), vc.panelCuoc.activeSelf));
        // the stake slider spans my 5000
        Do("click BaCayVC.clickRaise", "click BaCayVC.selectMuc1");
        // Amounts on the slider are shown in thousands with a K suffix.
        Assert.Equal(("4 K", "1.5 K"), (Text(vc._lbAllIn), Text(vc.goMuc3.transform.GetChild(0).gameObject)));
        Do("click BaCayVC.selectall", "click BaCayVC.clickConfimBet");
        // Choosing the whole range sends my full 5000 and relabels the button "ALL IN".
        Assert.Equal(("ALL IN", "30/2 v=5000 to=-"), (Text(vc._lbAllIn), Bet(Sent())));

        // each side bet against the player of the seat whose button is tapped
        Do("click BaCayVC.didem @Ghe3", "click BaCayVC.clickAddDD", "click BaCayVC.clickOkDD");
        // The target of a side bet comes from the seat tapped. Ghe3 is u3 at seat index 2, so Ghe
        // objects count from 1. One add raises the side bet from 100 to 200.
        Assert.Equal(("30/4 v=200 to=u3", "Đã gửi yêu cầu đi đêm"), (Bet(Sent()), Message()));
        Do("click BaCayVC.kecua @Ghe2", "click BaCayVC.clickAddDK", "click BaCayVC.clickAddDK", "click BaCayVC.clickOkDK");
        // Two adds from 100 give 300. This side bet is sent with "28" 3 instead of 4.
        Assert.Equal("30/3 v=300 to=u2", Bet(Sent()));

        Do(Node("{\"cmd\":907,\"5\":\"u2\",\"u\":\"Binh\",\"v\":\"200\"}"));
        Assert.Equal("Binh đã mời bạn Đi Đêm 200 $", Text(vc.gO_ConfirmDiDem.transform.GetChild(4).gameObject));
        Do("click BaCayVC.clickAcceptKnockOut");
        // Accepting answers with "28" 5, the inviter in "5" and "iA" true, then hides the invite.
        Assert.Equal(("30/5 v=- to=u2", true, false), (Bet(Sent()), Sent().getBoolean("iA"), vc.gO_ConfirmDiDem.activeSelf));
        Do(Node("{\"cmd\":907,\"5\":\"u3\",\"u\":\"Cuong\",\"v\":\"100\"}"), "click BaCayVC.clickUnAcceptKnockOut");
        // A second invite replaces the first, and refusing it sends "iA" false to the new inviter,
        // u3.
        Assert.Equal(("u3", false), (Sent().getString("5"), Sent().getBoolean("iA")));

        // The 906 sets both players' money from the "6" values it carries. The 905 puts u3's stake
        // "bX" in a pot on that seat and shows "tC" as the seat's chat text.
        Do(Node("{\"cmd\":906,\"fP\":{\"5\":\"u2\",\"u\":\"Binh\",\"6\":\"7800\"},\"tP\":{\"5\":\"u1\",\"u\":\"An\",\"6\":\"4800\"},\"v\":\"200\"}"),
           Node("{\"cmd\":905,\"5\":\"u3\",\"tC\":\"Cược 300\",\"bX\":\"300\",\"ctb\":{\"5\":\"u2\",\"u\":\"Binh\",\"6\":\"7800\"}}"));
        Assert.Equal(("Binh đi đêm 200 với An", "4,800 $", "7,800 $"), (Message(), Seat(vc, 0).money.text, Seat(vc, 1).money.text));
        Assert.Equal(("300 $", "Cược 300"), (Text(Seat(vc, 2).goMoneyBet.GetComponent<Pot>().goMoney), Text(Seat(vc, 2).textChat)));
    }

    [Fact]
    public void ReadyDealAndResultShowEachPlayersCardsPointsAndMoney()
    {
        BaCayVC vc = Open();
        Do(Table, Node("{\"cmd\":16,\"15\":2}"));
        // A cmd 16 with "15" 2 shows the waiting text and also makes the controller send a 30/1
        // request.
        Assert.Equal(("Chờ người chơi sẵn sàng.", "30/1 v=- to=-"), (Text(vc.gameState), Bet(Sent())));
        Do("click BaCayVC.batDau");
        // Start shows the loading view until the server answers. A refusal hides it again, as
        // LateSideBetAndStartByANonOwnerShowTheirMessage checks.
        Assert.True(PelviRexLoadView.instance.gameObject.activeSelf);

        // A "tS" of 10000 and one waited second leave the clock at 9.
        Do(Node("{\"cmd\":16,\"15\":7}"), Node("{\"cmd\":20,\"tS\":10000,\"20\":[0,1,2]}"), "wait 1");
        Assert.Equal(("Đặt cược đi anh em ơi.", "9"), (Text(vc.gameState), vc.lblClock.text));
        // Dealt cards stay face down, for me and for the others.
        Assert.Equal(Enumerable.Repeat("gp_card_up", 3), Cards(vc.mePhom));
        Assert.Equal(Enumerable.Repeat("gp_card_up", 3), Cards(Seat(vc, 2).goOnHandCardView));
        Assert.Equal("100 $", Text(Seat(vc, 0).goMoneyBet.GetComponent<Pot>().goMoney));

        // u3's cards 0, 4 and 8 are A, 2 and 3 of spades, worth 1 + 2 + 3 = 6 points. My cards 32,
        // 1 and 5 are 9, A and 2, and 12 is shown as 2 points, the last digit. "mX" becomes the
        // signed chat text and "6" the new money.
        Do(Node("{\"cmd\":900,\"ps\":[{\"5\":\"u1\",\"u\":\"An\",\"6\":\"5100\",\"mX\":\"100\",\"20\":[32,1,5]},"
            + "{\"5\":\"u3\",\"u\":\"Cuong\",\"6\":\"2900\",\"mX\":\"-100\",\"20\":[0,4,8]}]}"));
        Assert.Equal(new[] { "1b", "2b", "3b" }, Cards(Seat(vc, 2).goOnHandCardView));
        Assert.Equal(("6 Điểm", "2,900 $", "-100"), (Text(Seat(vc, 2).rankOfHand), Seat(vc, 2).money.text, Text(Seat(vc, 2).textChat)));
        Assert.Equal(("2 Điểm", "5,100 $", "+100"), (Text(Seat(vc, 0).rankOfHand), Seat(vc, 0).money.text, Text(Seat(vc, 0).textChat)));
        // The result hides the stake panel, the clock and my bet pot.
        Assert.False(vc.panelCuoc.activeSelf || vc.goClock.activeSelf || Seat(vc, 0).goMoneyBet.activeSelf);
    }

    [Fact]
    public void ChatAndAutoLeaveAtTheEndOfTheHandReturnToTheRoomList()
    {
        BaCayVC vc = Open();
        // The typed text goes out as a PublicMessageRequest for room 7, the roomID Open set, and
        // sending closes the chat panel.
        Do(Table, "click BaCayVC.clickChat", "type goText chao ca nha", "click TapPannelChat.sendChat");
        var chat = (PublicMessageRequest)Host.Server.Requests.Last();
        Assert.Equal((7, "chao ca nha", false), (chat.RoomId, chat.Message, vc.goChat.activeSelf));
        Do("public u2 xin chao");
        // A public message from u2 appears in the chat bubble of u2's seat.
        Assert.Equal("xin chao", Text(Seat(vc, 1).goTapChat.GetComponent<TapChat>().lblChat));
        Do("private u2 vao ban 5 di");
        // A private message opens the notification with its text.
        Assert.Equal((true, "vao ban 5 di"), (vc.goNotify.activeSelf, vc.lbNotify.text));

        Do("click BaCayVC.autoOut");
        Assert.Equal("lg_check_on", vc.btnAuto.transform.GetChild(0).GetComponent<UISprite>().spriteName);
        // With auto-leave ticked, the result message itself makes the controller send cmd 120 with
        // "30" false.
        Do(Node("{\"cmd\":900,\"ps\":[{\"5\":\"u1\",\"u\":\"An\",\"6\":\"5100\",\"mX\":\"100\",\"20\":[32,1,5]}]}"));
        Assert.Equal((120, false), (Sent().getInteger("cmd"), Sent().getBoolean("30")));
        Do("join 3 1");
        // Loading levels are recorded in order, so Last is the scene loaded after the join reply.
        Assert.Equal("SelectZone", PlayerLoop.LoadedLevels.Last());
    }

    [Fact]
    public void LateSideBetAndStartByANonOwnerShowTheirMessage()
    {
        Open();
        // A cmd 4 carries its error code in "ec", and each code has its own text in lblMess.
        Do(Table, Node("{\"cmd\":4,\"ec\":906}"));
        Assert.Equal("Hết thời gian đi đêm hoặc ké cửa.", Message());
        Do("click BaCayVC.batDau", Node("{\"cmd\":4,\"ec\":10}"));
        Assert.Equal("Chỉ chủ phòng mới được  thực hiện", Message());
        // The start refusal also takes down the loading view that batDau showed.
        Assert.False(PelviRexLoadView.instance.gameObject.activeSelf);
    }

    [Fact]
    public void SeatsTurnSoThatThePlayerSitsInTheFirst()
    {
        BaCayVC vc = Open(2);
        Do(Node("{\"cmd\":901,\"pP\":[{\"5\":\"u3\",\"u\":\"Cuong\",\"9\":0},{\"5\":\"u1\",\"u\":\"An\",\"9\":2},{\"5\":\"u2\",\"u\":\"Binh\",\"9\":3}]}"));
        Assert.Equal(new[] { "An", "Binh", "Cuong", "" }, Enumerable.Range(0, 4).Select(i => Seat(vc, i).username.text));
    }

    [Fact]
    public void PointsOfAHandNameSapTitAtRoAndNineOfDiamonds()
    {
        BaCayVC vc = Open();
        // u1's cards 8, 9 and 10 are three 3s, which gives "Sáp 3". u3's cards 2, 4 and 8 are A♦,
        // 2♠ and 3♠, which sum to 6 and show "6 Át cụ". u4 holds index 34, the 9♦.
        Do(Table, Node("{\"cmd\":902,\"28\":\"1\",\"p\":{\"5\":\"u4\",\"u\":\"Dung\",\"9\":3}}"),
           Node("{\"cmd\":900,\"ps\":[{\"5\":\"u1\",\"mX\":\"0\",\"20\":[8,9,10]},{\"5\":\"u2\",\"mX\":\"0\",\"20\":[32,33,8]},"
            + "{\"5\":\"u3\",\"mX\":\"0\",\"20\":[2,4,8]},{\"5\":\"u4\",\"mX\":\"0\",\"20\":[34,33,4]}]}"));
        Assert.Equal(new[] { " Sáp 3", " Tịt lòi", "6 Át cụ", "10 Cửu sừng" }, Enumerable.Range(0, 4).Select(i => Text(Seat(vc, i).rankOfHand)));
    }

    [Fact]
    public void AfterAReconnectLatBaiTurnsOverTheOwnCards()
    {
        BaCayVC vc = Open();
        // A cmd 125 rebuilds the table after a reconnect. The title takes its bet from "b", and my
        // own cards come from the "20" of "p".
        Do(Node("{\"cmd\":125,\"b\":200,\"p\":{\"5\":\"u1\",\"u\":\"An\",\"20\":[32,1,5]},\"pP\":[{\"5\":\"u1\",\"u\":\"An\",\"9\":0},{\"5\":\"u2\",\"u\":\"Binh\",\"9\":1}]}"));
        Assert.Equal(("Ba Cây - bàn 200 $", "Binh"), (Text(vc.title), Seat(vc, 1).username.text));
        Assert.Equal(Enumerable.Repeat("gp_card_up", 3), Cards(vc.mePhom));
        Do("click BaCayVC.latBai");
        // Both sides are sorted, so only the set of turned cards is compared: 32 is "9b", 1 is
        // "1t" and 5 is "2t".
        Assert.Equal(new[] { "2t", "9b", "1t" }.OrderBy(s => s), Cards(vc.mePhom).OrderBy(s => s));
    }

    [Fact]
    public void TheStakeStaysBetweenOnceAndTenTimesTheTableBet()
    {
        BaCayVC vc = Open();
        Do(Table, Node("{\"cmd\":20,\"tS\":10000,\"20\":[0,1,2]}"));
        var shown = new List<string>();
        // Each add raises the stake by one table bet of 100 until 800. The next add shows 1000,
        // ten times the bet, and further adds stay there.
        for (int i = 0; i < 10; i++) { Do("click BaCayVC.clickAddCuoc"); shown.Add(Text(vc.goMoneyCuoc.transform.GetChild(0).gameObject)); }
        Assert.Equal(new[] { "200", "300", "400", "500", "600", "700", "800", "1000", "1000", "1000" }, shown);
        // Eleven subtractions are more than enough to reach the floor, which is the table bet of
        // 100.
        for (int i = 0; i < 11; i++) Do("click BaCayVC.clickSubCuoc");
        Assert.Equal("100", Text(vc.goMoneyCuoc.transform.GetChild(0).gameObject));
    }

    [Fact]
    public void FromTheLobbyTheDealIsFaceDownAndLatBaiTurnsOverTheDealtCards()
    {
        User.uuid = "u1"; User.userName = "An"; User.money = "5000"; User.charing = "0"; User.isReconnect = false;
        Host.Start("SelectZone", line => Assert.False(line.StartsWith("! "), line));
        // This path runs through the real room list instead of Open. The zone click, my own 902
        // and the table message build the scene state, and the deal's 33, 26 and 8 become "9t",
        // "7r" and "3b".
        Do("click SelectZoneVC.MyClickFunction 0 \"ThreeCards\"", Node("{\"cmd\":902,\"p\":{\"5\":\"u1\",\"u\":\"An\",\"6\":\"5000\",\"9\":0}}"),
           Table, Node("{\"cmd\":20,\"tS\":10000,\"20\":[33,26,8]}"), "wait 1");
        BaCayVC vc = Host.Get<BaCayVC>();
        Assert.Equal(Enumerable.Repeat("gp_card_up", 3), Cards(vc.mePhom));
        Do("click BaCayVC.latBai");
        // Here the order is compared as well, so the cards turn over in the dealt order.
        Assert.Equal(new[] { "9t", "7r", "3b" }, Cards(vc.mePhom));
    }
}
