/*
 * Plays the Tiến Lên table through Host, entering afresh in each test and feeding JSON server
 * messages, each tagged with cmd, on NodePlugin. Enter starts SelectZone, resets the static user
 * and event state, clicks the TLMN button and sends the join answer. Deal then starts the game and
 * deals a fixed 13-card hand. The helpers read seat labels, cards-left counts, hands and the
 * newest request's parameters, so the checks compare text as the table displays it.
 */
using System.Linq;
using Telsarex.Electroserver5.Api;
using UnityEngine;
using Xunit;

// The Tiến Lên table (scene "TlmnDemLa", TienLenVC), entered as the program does: the zone list's TLMN button, then
// the server's join answer with its player list. I am An (u1), the owner at server position 2, so on Ghe1. A script's
// exception fails the test.
public class TienLenTests
{
    const string An = """{"5":"u1","u":"An","6":"50000","9":2,"11":true}""";
    const string Binh = """{"5":"u2","u":"Binh","6":"30000","9":3}""";
    /// <summary>
    /// Seats are counted from my position: position 2 is on Ghe1, 3 on Ghe2 and 0 on Ghe3, since
    /// (3-2)%4 + 1 = 2 and (0-2+4)%4 + 1 = 3.
    /// </summary>
    const string Chi = """{"5":"u3","u":"Chi","6":"20000","9":0}""";

    static void Enter(params string[] players)
    {
        // This callback asserts on each line as it is written, so a failing script stops the test
        // at the step that caused it.
        Host.Start("SelectZone", line => Assert.False(line.StartsWith("! "), line));
        (User.uuid, User.userName, GameInfo.evInforDealCard, GameInfo.evTurnNext) = ("u1", "An", null, null);
        Host.Handle("click SelectZoneVC.MyClickFunction 0 \"TLMN_DemLa\"");
        // The join answer carries the bet 1,000 under b and the listed players under 18.
        Host.Handle("plugin NodePlugin {\"cmd\":13,\"b\":1000,\"16\":3,\"88\":[1000],\"18\":[" + string.Join(",", players) + "]}");
        Host.Handle("wait 0.2");
    }

    static void Server(string json) => Host.Handle("plugin NodePlugin " + json);
    static TienLenVC Table => Host.Get<TienLenVC>();
    static playView Seat(int n) => Host.Object("Ghe" + n).GetComponent<playView>();
    /// <summary>
    /// Child 1 of a seat's cards-left object is its count label.
    /// </summary>
    static string Left(int n) => Seat(n).goCardConLai.transform.GetChild(1).GetComponent<UILabel>().text;
    /// <summary>
    /// Uses getListAll for a set on the table, while Hand reads arrCards of my own hand.
    /// </summary>
    static string Cards(GameObject phom) => string.Join(",", phom.GetComponent<TUPhom>().getListAll().Select(c => c.GetComponent<TUCard>().nameCard));
    static string Hand => string.Join(",", Table.mePhom.GetComponent<TUPhom>().arrCards.Select(c => c.GetComponent<TUCard>().nameCard));
    /// <summary>
    /// Always the newest request, so each check must come right after the action that sent it.
    /// </summary>
    static EsObject Sent => ((PluginRequest)Host.Server.Requests.Last()).Parameters;
    static string Mess => PelviRexMess.instance.lblMess.GetComponent<UILabel>().text;

    static void Deal()
    {
        Host.Handle("click TienLenVC.batDau");
        // Card ids are sent unsorted, and the table shows them in rank order.
        Server("""{"cmd":20,"20":[51,0,7,12,20,30,33,40,41,44,3,9,18]}""");
        Host.Handle("wait 2.5");
    }

    [Fact]
    public void SeatsFollowThePlayerListAndItsJoinsAndLeaves()
    {
        Enter(An, Binh);
        Assert.Equal(("An", "50,000 $", true), (Seat(1).username.text, Seat(1).money.text, Seat(1).imgOwner.activeSelf));
        Assert.Equal(("Binh", false), (Seat(2).username.text, Seat(2).imgOwner.activeSelf));
        Assert.Equal("TLMN Đếm Lá - bàn 1,000 $", Table.title.GetComponent<UILabel>().text);
        Assert.True(Table._btnBatDau.activeSelf);

        Server("""{"cmd":15,"5":"u3","u":"Chi","6":"20000","9":0}""");
        Assert.Equal(("Chi", "20,000 $"), (Seat(3).username.text, Seat(3).money.text));
        Server("""{"cmd":14,"5":"u2"}""");
        // Leaving (cmd 14) clears only that seat; the player on Ghe3 stays there, so seats do not
        // shift.
        Assert.Null(Seat(2).player);
        Assert.Equal("", Seat(2).username.text);
        Assert.Equal("Chi", Seat(3).username.text);
    }

    [Fact]
    public void StartDealsMyHandAndSortingTogglesRankAndSuit()
    {
        Enter(An, Binh, Chi);
        Deal();
        // Starting sends cmd 30 with sub-command 2 under key 28.
        Assert.Equal((30, 2), (Sent.getInteger("cmd"), Sent.getInteger("28")));
        Assert.Equal("3b,3c,4c,5t,6b,7r,8b,10r,11t,13b,13t,1b,2c", Hand);
        // Each opponent starts with 13 cards left.
        Assert.Equal(("13", "13"), (Left(2), Left(3)));
        Assert.False(Table._btnBatDau.activeSelf);
        Assert.True(Table._btnXepSap.activeSelf);

        Host.Handle("click TienLenVC.onSapXep");
        // The first sort groups the cards by suit in the order b, t, r, c, ascending within each
        // suit with 1 above 13. The second sort returns to rank order.
        Assert.Equal("3b,6b,8b,13b,1b,5t,11t,13t,7r,10r,3c,4c,2c", Hand);
        Host.Handle("click TienLenVC.onSapXep");
        Assert.Equal("3b,3c,4c,5t,6b,7r,8b,10r,11t,13b,13t,1b,2c", Hand);
    }

    [Fact]
    public void ATurnSendsThePlayOrThePassAndTheTableShowsEveryPlay()
    {
        Enter(An, Binh, Chi);
        Deal();
        Server("""{"cmd":26,"5":"u1"}""");
        Assert.True(Table._btnDanh.activeSelf && Table._btnBoLuot.activeSelf);
        // A turn for u1 (cmd 26) shows both buttons and starts my timer at 20.
        Assert.Equal(20, Seat(1).goTuRound.GetComponent<TuProcessRound>().timeRun);

        Host.Handle("card 0");
        Host.Handle("click TienLenVC.danhBai");
        // Playing sends sub-command 4, with the raised card ids under 45.
        Assert.Equal((30, 4), (Sent.getInteger("cmd"), Sent.getInteger("28")));
        Assert.Equal(new[] { 0 }, Sent.getIntegerArray("45"));
        Server("""{"cmd":23,"5":"u1","19":[0]}""");
        Assert.Equal("3b", Cards(Table.otherPhom));
        // The server's echo of the play moves 3b onto the table and leaves me 12 cards.
        Assert.Equal(12, Table.mePhom.GetComponent<TUPhom>().arrCards.Count);
        Assert.False(Table._btnDanh.activeSelf);

        Server("""{"cmd":26,"5":"u2"}""");
        // The new turn zeroes the previous player's timer and starts u2's at 20.
        Assert.Equal((0f, 20f), (Seat(1).goTuRound.GetComponent<TuProcessRound>().timeRun, Seat(2).goTuRound.GetComponent<TuProcessRound>().timeRun));
        Server("""{"cmd":23,"5":"u2","19":[5,6]}""");
        // u2's play becomes the top set, the earlier set moves to otherNewPhom, and u2's count
        // drops from 13 to 11.
        Assert.Equal(("4t,4r", "3b", "11"), (Cards(Table.otherPhom), Cards(Table.otherNewPhom), Left(2)));

        Server("""{"cmd":26,"5":"u1"}""");
        Host.Handle("click TienLenVC.boLuot");
        // Passing sends sub-command 6.
        Assert.Equal((30, 6), (Sent.getInteger("cmd"), Sent.getInteger("28")));
        Server("""{"cmd":44,"5":"u3"}""");
        Assert.Equal("Bỏ lượt", Seat(3).textChat.GetComponent<UILabel>().text);
        Server("""{"cmd":45,"5":"u2"}""");
        // cmd 45 clears both table sets; since it is not my turn, the play button stays hidden.
        Assert.Equal(("", ""), (Cards(Table.otherPhom), Cards(Table.otherNewPhom)));
        Assert.False(Table._btnDanh.activeSelf);
    }

    [Fact]
    public void TheRoundsEndShowsRanksCardsLeftAndMoneyPerPlayer()
    {
        Enter(An, Binh, Chi);
        Deal();
        Server("""{"cmd":6,"18":[{"5":"u1","u":"An","6":"52000","40":"2000","44":[]},{"5":"u2","u":"Binh","6":"49000","40":"-1000","44":[1,2]},{"5":"u3","u":"Chi","6":"19000","40":"-1000","44":[4]}]}""");
        Assert.True(Table.goKetQuaVIew.activeSelf);
        KetQua[] rows = Table.arrKetQuaView.Select(r => r.GetComponent<KetQua>()).ToArray();
        Assert.Equal(("An", "2,000", "Thắng"), (rows[0].lblName.text, rows[0].lblMoney.text, rows[0].lbStatus.text));
        // The score counts the ids under 44: two ids give "Còn 2 lá".
        Assert.Equal(("Binh", "-1,000", "Thua", "Còn 2 lá"), (rows[1].lblName.text, rows[1].lblMoney.text, rows[1].lbStatus.text, rows[1].lbScore.text));
        Assert.Equal(("4b", "Còn 1 lá"), (Cards(rows[2].goPhom), rows[2].lbScore.text));
        // With three players the fourth result row stays hidden.
        Assert.False(Table.arrKetQuaView[3].activeSelf);
        // Each seat's money becomes the result's value, and its chat label shows the signed
        // change.
        Assert.Equal(("52,000 $", "+2,000"), (Seat(1).money.text, Seat(1).textChat.GetComponent<UILabel>().text));
        Assert.Equal(("49,000 $", "-1,000"), (Seat(2).money.text, Seat(2).textChat.GetComponent<UILabel>().text));
        Assert.False(Table._btnXepSap.activeSelf || Seat(2).goCardConLai.activeSelf);
    }

    [Fact]
    public void ChatAndAChangeOfBet()
    {
        Enter(An, Binh);
        Host.Handle("public u2 chao ban");
        Assert.Equal("chao ban", Seat(2).goTapChat.GetComponent<TapChat>().lblChat.GetComponent<UILabel>().text);
        Host.Handle("click TienLenVC.clickChat");
        Host.Handle("type goText xin chao");
        Host.Handle("click TapPannelChat.sendChat");
        Assert.Equal("xin chao", ((PublicMessageRequest)Host.Server.Requests.Last()).Message);

        Host.Handle("click TienLenVC.OnShowChangeBet");
        Host.Handle("slide go_slider 0.5");
        Host.Handle("click ChangeMucCuoc.OnSendToChangeBet");
        // Slider 0.5 picks 5,000, sent with sub-command 31 and the bet under b.
        Assert.Equal((30, 31, 5000), (Sent.getInteger("cmd"), Sent.getInteger("28"), Sent.getInteger("b")));

        // Entering again with u2 as owner, so the bet change in cmd 129 asks me to accept it.
        Enter(An.Replace("true", "false"), Binh.Replace("}", ",\"11\":true}"));
        Server("""{"cmd":129,"u":"Binh","b":5000}""");
        Assert.Equal("Chủ phòng đã thay đổi mức cược bàn chơi là 5,000 $", Table.go_askuser.transform.GetChild(0).GetComponent<UILabel>().text);
        Host.Handle("click TienLenVC.OnAcceptNewBet");
        Assert.False(Table.go_askuser.activeSelf);
        Assert.Equal("TLMN Đếm Lá - bàn 5,000 $", Table.title.GetComponent<UILabel>().text);
    }

    [Fact]
    public void AutoLeaveQuitsWhenTheRoundEndsAndQuittingGoesBackToTheRoomList()
    {
        Enter(An, Binh);
        Host.Handle("click TienLenVC.autoOut");
        // Child 0 of btnAuto is the tick sprite.
        Assert.Equal("lg_check_on", Table.btnAuto.transform.GetChild(0).GetComponent<UISprite>().spriteName);
        Server("""{"cmd":6,"18":[{"5":"u1","u":"An","6":"51000","40":"1000","44":[]},{"5":"u2","u":"Binh","6":"29000","40":"-1000","44":[7]}]}""");
        // With auto leave on, the round's end sends cmd 120 with 30 set to false, and no click is
        // needed.
        Assert.Equal((120, false), (Sent.getInteger("cmd"), Sent.getBoolean("30")));
        Host.Handle("join 1 2");
        Assert.Equal("SelectZone", Application.loadedLevelName);

        Enter(An, Binh);
        Host.Handle("click TienLenVC.clickQuitGame");
        Host.Handle("click TienLenVC.quytGame");
        Assert.Equal(120, Sent.getInteger("cmd"));
        // cmd 5 brings the room's table list, which is kept in GameInfo.listBanTrongPhong in the
        // order sent.
        Server("""{"cmd":5,"7":[{"3":11,"4":2},{"3":12,"4":0}]}""");
        Assert.Equal("SelectZone", Application.loadedLevelName);
        Assert.Equal(new[] { 11, 12 }, GameInfo.listBanTrongPhong.Select(t => t.getInteger("3")));
    }

    [Fact]
    public void PlayingOutOfTurnOrAnInvalidSetShowsItsMessageAndKeepsTheHand()
    {
        Enter(An, Binh);
        Deal();
        Server("""{"cmd":26,"5":"u2"}""");
        Assert.False(Table._btnDanh.activeSelf);
        Host.Handle("click TienLenVC.danhBai");
        // Error codes under ec each have their own text; a code without one, such as 99, gets the
        // general message.
        Server("""{"cmd":4,"ec":15}""");
        Assert.Equal("Chưa đến lượt", Mess);
        Server("""{"cmd":4,"ec":16}""");
        Assert.Equal("Bài đánh không hợp lệ.", Mess);
        Server("""{"cmd":28,"4":"9"}""");
        Assert.Equal("bai danh khong hop le", Mess);
        Server("""{"cmd":4,"ec":99}""");
        Assert.Equal("Lỗi khác.", Mess);
        // None of these errors removes a card from my hand.
        Assert.Equal(13, Table.mePhom.GetComponent<TUPhom>().arrCards.Count);
    }

    [Fact]
    public void ASpecialWinNamesTheHandBeforeTheMoney()
    {
        Enter(An, Binh);
        // Key 41 names a special hand, which is put before the winner's amount; the loser's text
        // stays plain.
        Server("""{"cmd":27,"41":2,"18":[{"5":"u1","u":"An","6":"52000","40":"2000","44":[48,49,50,51]},{"5":"u2","u":"Binh","6":"28000","40":"-2000","44":[1]}]}""");
        KetQua won = Table.arrKetQuaView[0].GetComponent<KetQua>();
        Assert.Equal(("Tứ quý 2 2,000", "Thắng"), (won.lblMoney.text, won.lbStatus.text));
        Assert.Equal("-2,000", Table.arrKetQuaView[1].GetComponent<KetQua>().lblMoney.text);
    }

    [Fact]
    public void ReconnectRestoresSeatsCardsLeftMyHandTheTurnAndTheTable()
    {
        Enter(An, Binh);
        // Reconnect state: cP gives the current turn, rmT 15000 becomes 15 on u2's timer, cDC
        // gives the table cards, nCs the counts left, and 20 my own ids.
        Server("""{"cmd":125,"p":{"5":"u1","u":"An"},"16":4,"b":2000,"cP":"u2","rmT":15000,"cDC":[8,9],"18":[{"5":"u1","u":"An","6":"50000","9":2,"nCs":5,"20":[5,1,3,2,4]},{"5":"u2","u":"Binh","6":"30000","9":3,"11":true,"nCs":7}]}""");
        Assert.Equal(("An", "Binh", "7"), (Seat(1).username.text, Seat(2).username.text, Left(2)));
        // My five ids (5, 1, 3, 2, 4) are shown sorted.
        Assert.Equal("3t,3r,3c,4b,4t", Hand);
        Assert.Equal(("5b,5t", "TLMN Đếm Lá - bàn 2,000 $"), (Cards(Table.otherPhom), Table.title.GetComponent<UILabel>().text));
        Assert.Equal(15, Seat(2).goTuRound.GetComponent<TuProcessRound>().timeRun);
        Assert.False(Table._btnDanh.activeSelf);
        Assert.True(Table._btnXepSap.activeSelf);
    }

    [Fact]
    public void TheNewOwnerMayStartAndAServerPingIsAnswered()
    {
        Enter(An.Replace("true", "false"), Binh);
        Assert.False(Table._btnBatDau.activeSelf);
        // cmd 21 makes u1 the owner, which brings up the start button, the change-bet button and
        // the owner badge.
        Server("""{"cmd":21,"5":"u1"}""");
        Assert.True(Table._btnBatDau.activeSelf && Table.go_btnChangeBet.activeSelf && Seat(1).imgOwner.activeSelf);
        // The ping in cmd 16 is answered at once with cmd 30, sub-command 1.
        Server("""{"cmd":16,"15":2}""");
        Assert.Equal((30, 1), (Sent.getInteger("cmd"), Sent.getInteger("28")));
    }
}
