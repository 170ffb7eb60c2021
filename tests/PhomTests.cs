/*
 * Plays a Phỏm table through the scripted Host. Enter starts in SelectZone, picks Phom and feeds
 * the join answer, so the PhomVC read by the helpers is the one created along that path. Messages
 * are written as JSON with single quotes, which Node swaps for double quotes. Moves are made by
 * picking cards by name and clicking PhomVC methods. The hand, drop piles and laid melds are
 * TUPhom components listed by nameCard, and Sent reads the latest request's parameters.
 */
using System.Collections.Generic;
using System.Linq;
using Telsarex.Electroserver5.Api;
using UnityEngine;
using Xunit;

// Phỏm table (PhomVC): reached as the program does, from the zone list's join answer (cmd 13); me An u1 at Ghe1.
public class PhomTests
{
    static PhomVC Vc => Host.Get<PhomVC>();
    static TUPhom Hand => Vc.mePhom.GetComponent<TUPhom>();
    static playView Seat(int n) => Host.Object("Ghe" + n).GetComponent<playView>();
    static TUPhom Drop(int n) => Seat(n).goPhomDrop.GetComponent<TUPhom>();
    static TUPhom Melds(int n) => Seat(n).goPhomCatch.GetComponent<TUPhom>();
    /// <summary>
    /// Joins the card names with commas in the order the component holds them, so an assertion also
    /// checks the layout.
    /// </summary>
    static string Cards(TUPhom t) => string.Join(",", t.arrCards.Select(c => c.GetComponent<TUCard>().nameCard));
    static string Text(GameObject go) => go.GetComponent<UILabel>().text;
    static string Mess => Text(PelviRexMess.instance.lblMess);
    /// <summary>
    /// Casts the latest request, so that request must be a plugin request.
    /// </summary>
    static EsObject Sent => ((PluginRequest)Host.Server.Requests.Last()).Parameters;
    /// <summary>
    /// Every single quote becomes a double quote, including any inside a value.
    /// </summary>
    static void Node(string json) => Host.Handle("plugin NodePlugin " + json.Replace('\'', '"'));
    /// <summary>
    /// Finds the hand card by name and clicks it by its indexCard, and First throws if no card has
    /// that name. Picking a selected card again unselects it.
    /// </summary>
    static void Pick(string card) => Host.Handle("card " + Hand.arrCards.Select(c => c.GetComponent<TUCard>()).First(c => c.nameCard == card).indexCard);

    /// <summary>
    /// Replaced on each Enter; some tests check it for lines starting with "!".
    /// </summary>
    static List<string> output;

    // An (owner, position 2) and Binh (position 1): Binh sits at Ghe4; Cuc (position 3) would sit at Ghe2
    static void Enter(bool withCuc = false)
    {
        Host.Start("SelectZone", (output = new List<string>()).Add);
        User.uuid = "u1";
        User.userName = "An";
        GameInfo.evInforDealCard = null;   // as the room list's Start leaves it
        Host.Handle("click SelectZoneVC.MyClickFunction 3 \"Phom\"");
        // Cmd 13 lists Binh at position 1 and me at 2, with "11" true on my entry. Since my
        // position is 2, Binh's 1 wraps around to Ghe4.
        Node("{'cmd':13,'b':1000,'88':[1000],'16':3,'18':[{'5':'u2','u':'Binh','6':'40000','9':1},{'5':'u1','u':'An','6':'50000','9':2,'11':true}]}");
        Host.Handle("wait 0.1");
        if (withCuc)
            Node("{'cmd':15,'5':'u3','u':'Cuc','6':'30000','9':3}");
    }

    // 1b 1t 2t 3t 4t 5t 7c 8b 8r; the server names the meld 1t 2t 3t
    static void Deal()
    {
        // Nine card indices make up my hand, with one meld of indices 1, 5 and 9 under "46". By
        // the names shown, index n is rank n/4+1, with suit b, t, r or c for n%4 from 0 to 3.
        Node("{'cmd':20,'20':[0,1,5,9,13,17,27,28,30],'46':[{'47':[1,5,9]}]}");
        // Two simulated seconds pass before the hand is read.
        Host.Handle("wait 2");
    }

    [Fact]
    public void SeatsFollowThePlayerListAndItsJoinsAndLeaves()
    {
        Enter();
        Assert.Equal("Phom", Application.loadedLevelName);
        Assert.Equal(("An", "50,000 $", "Binh"), (Seat(1).username.text, Seat(1).money.text, Seat(4).username.text));
        Assert.True(Seat(1).imgOwner.activeSelf && Vc._btnBatDau.activeSelf);
        Assert.Equal("Phỏm - bàn 1,000 $", Text(Vc.title));

        // Cmd 15 seats a player, cmd 14 clears a seat by uuid, and cmd 21 moves the owner flag to
        // the named player's seat.
        Node("{'cmd':15,'5':'u3','u':'Cuc','6':'30000','9':3}");
        Assert.Equal("Cuc", Seat(2).username.text);
        Node("{'cmd':14,'5':'u2'}");
        Assert.Null(Seat(4).player);
        Assert.Equal("", Seat(4).username.text);
        Node("{'cmd':21,'5':'u3'}");
        Assert.True(Seat(2).imgOwner.activeSelf);
    }

    [Fact]
    public void StartDealsMyHandAndSortingPutsTheMeldFirst()
    {
        Enter();
        Host.Handle("click PhomVC.batDau");
        // batDau sends cmd 30 with "28" 2.
        Assert.Equal((30, 2), (Sent.getInteger("cmd"), Sent.getInteger("28")));
        Deal();
        // The dealt order is kept until the first sort.
        Assert.Equal("1b,1t,2t,3t,4t,5t,7c,8b,8r", Cards(Hand));
        Assert.True(Vc._btnSapXep.activeSelf);
        Assert.False(Vc._btnBatDau.activeSelf);

        // Each sapXep switches between suit order and rank order, and both keep the server's meld
        // at the front.
        Host.Handle("click PhomVC.sapXep");   // by suit
        Assert.Equal("1t,2t,3t,1b,8b,4t,5t,8r,7c", Cards(Hand));
        Host.Handle("click PhomVC.sapXep");   // by rank
        Assert.Equal("1t,2t,3t,1b,4t,5t,7c,8b,8r", Cards(Hand));
    }

    [Fact]
    public void ATurnSendsEachMoveAndShowsTheServersAnswer()
    {
        Enter();
        Deal();
        // Cmd 26 for my uuid shows the drop button and a 20-second ring on Ghe1.
        Node("{'cmd':26,'5':'u1'}");
        Assert.True(Vc._btnDanh.activeSelf);
        Assert.Equal(20, Seat(1).goTuRound.GetComponent<TuProcessRound>().timeRun);
        Pick("1b");
        Host.Handle("click PhomVC.danhBai");
        // danhBai sends "28" 4 with the picked card's index under "19", and the server's cmd 23
        // then puts that card on my drop pile.
        Assert.Equal((4, 0), (Sent.getInteger("28"), Sent.getInteger("19")));
        Node("{'cmd':23,'5':'u1','19':0}");
        Assert.Equal("1b", Cards(Drop(1)));

        Node("{'cmd':23,'5':'u2','19':29}");          // Binh drops 8t
        Assert.Equal("8t", Cards(Drop(4)));
        // Cmd 406 offers eat and draw, and AnBai sends "28" 5.
        Node("{'cmd':406}");
        Assert.True(Vc._btnAn.activeSelf && Vc._btnBoc.activeSelf);
        Host.Handle("click PhomVC.AnBai");
        Assert.Equal(5, Sent.getInteger("28"));
        // Cmd 409 with "50" naming u2 moves 8t from u2's drop pile into my hand, and the meld in
        // "46" goes to the front.
        Node("{'cmd':409,'5':'u1','50':'u2','19':29,'46':[{'47':[28,29,30]}]}");
        Assert.Equal("8b,8t,8r,1t,2t,3t,4t,5t,7c", Cards(Hand));
        Assert.Equal("", Cards(Drop(4)));

        Node("{'cmd':411,'46':[{'47':[1,5,9]},{'47':[28,29,30]}]}");
        Host.Handle("wait 1");
        Assert.True(Vc._btnHabai.activeSelf);
        Host.Handle("click PhomVC.haBai");
        Assert.Equal(7, Sent.getInteger("28"));
        Assert.Equal(new[] { 28, 29, 30, 1, 5, 9 }, Sent.getIntegerArray("52"));
        // Cmd 408 moves the laid melds onto Ghe1's goPhomCatch in the order 411 listed them,
        // leaving three cards in hand.
        Node("{'cmd':408,'5':'u1','46':[{'47':[1,5,9]},{'47':[28,29,30]}]}");
        Assert.Equal("1t,2t,3t,8b,8t,8r", Cards(Melds(1)));
        Assert.Equal("4t,5t,7c", Cards(Hand));

        Node("{'cmd':408,'5':'u2','46':[{'47':[24,25,26]}]}");   // Binh lays 7b 7t 7r
        Assert.Equal("7b,7t,7r", Cards(Melds(4)));
        Node("{'cmd':415,'45':[27]}");
        Host.Handle("wait 1");
        Assert.True(Vc._btnGuiBai.activeSelf);
        Host.Handle("click PhomVC.guiBai");
        Assert.Equal(9, Sent.getInteger("28"));
        Assert.Equal(new[] { 27 }, Sent.getIntegerArray("45"));
        // In each "57" entry, "54" is me, "55" is the seat whose melds receive the card, and "19"
        // is the card, so 7c joins Ghe4's meld.
        Node("{'cmd':416,'57':[{'54':'u1','55':'u2','19':27}]}");
        Assert.Equal("7b,7t,7r,7c", Cards(Melds(4)));

        // bocBai sends "28" 3, and cmd 404 with "19" of 21 adds 6t to my hand.
        Host.Handle("click PhomVC.bocBai");
        Assert.Equal(3, Sent.getInteger("28"));
        Node("{'cmd':404,'5':'u1','19':21}");
        Assert.Equal("4t,5t,6t", Cards(Hand));

        // Cmd 413 offers U, the U click sends "28" 8, and cmd 414 lays the last meld, emptying my
        // hand.
        Node("{'cmd':413,'46':[{'47':[13,17,21]}]}");
        Host.Handle("wait 2");
        Assert.True(Vc._btnU.activeSelf);
        Host.Handle("click PhomVC.U");
        Assert.Equal(8, Sent.getInteger("28"));
        Node("{'cmd':414,'5':'u1','46':[{'47':[13,17,21]}]}");
        Assert.Equal("", Cards(Hand));
        Assert.Equal("1t,2t,3t,8b,8t,8r,4t,5t,6t", Cards(Melds(1)));
    }

    /// <summary>
    /// Wraps the round's end: kind goes under "41" and the result rows under "18".
    /// </summary>
    static void End(int kind, string rows)
    {
        Node("{'cmd':6,'41':" + kind + ",'18':[" + rows + "]}");
    }

    [Fact]
    public void TheRoundsEndShowsEachPlayersRankAndMoney()
    {
        Enter(withCuc: true);
        Deal();
        // Per row, "6" is the final money, "40" the change, "53" the score, and "42" picks the
        // status word: 1 Nhất, 2 Nhì, 4 Bét.
        End(1, "{'5':'u1','u':'An','6':'53000','40':'3000','42':1,'53':10,'44':[0]},{'5':'u2','u':'Binh','6':'39000','40':'-1000','42':2,'53':20,'44':[2]},"
            + "{'5':'u3','u':'Cuc','6':'28000','40':'-2000','42':4,'53':35,'44':[3]}");
        Assert.True(Vc.goKetQuaVIew.activeSelf);
        KetQua[] rows = Vc.arrKetQuaView.Select(r => r.GetComponent<KetQua>()).ToArray();
        Assert.Equal(new[] { "An Nhất 3,000 10 điểm", "Binh Nhì -1,000 20 điểm", "Cuc Bét -2,000 35 điểm" },
            rows.Take(3).Select(r => r.lblName.text + " " + r.lbStatus.text + " " + r.lblMoney.text + " " + r.lbScore.text));
        // With three result rows, the fourth view is hidden.
        Assert.False(Vc.arrKetQuaView[3].activeSelf);
        // Seat money comes from "6", and the seat's bubble shows "40" signed.
        Assert.Equal(("53,000 $", "+3,000"), (Seat(1).money.text, Text(Seat(1).textChat)));
        Assert.Equal(("28,000 $", "-2,000"), (Seat(2).money.text, Text(Seat(2).textChat)));
        Assert.False(Vc._btnDanh.activeSelf);
    }

    [Fact]
    public void ChatBetChangeAutoLeaveAndQuitToTheZoneList()
    {
        Enter();
        Host.Handle("click PhomVC.clickChat");
        Host.Handle("type goText xin chao");
        Host.Handle("click TapPannelChat.sendChat");
        Assert.Equal("xin chao", ((PublicMessageRequest)Host.Server.Requests.Last()).Message);
        Host.Handle("public u2 hello");
        Assert.Equal("hello", Text(Seat(4).goTapChat.GetComponent<TapChat>().lblChat));

        // Cmd 129 asks me to accept the table's new bet "b", and accepting puts that bet in the
        // title.
        Node("{'cmd':129,'b':2000,'u':'Binh'}");
        Assert.True(Vc.go_askuser.activeSelf);
        Assert.Equal("Chủ phòng đã thay đổi mức cược bàn chơi là 2,000 $", Text(Vc.go_askuser.transform.GetChild(0).gameObject));
        Host.Handle("click PhomVC.OnAcceptNewBet");
        Assert.Equal("Phỏm - bàn 2,000 $", Text(Vc.title));

        Host.Handle("click PhomVC.autoOut");
        // With autoOut ticked, the round's end sends cmd 120.
        End(1, "{'5':'u1','u':'An','6':'51000','40':'1000','42':1,'44':[0]}");
        Assert.Equal(120, Sent.getInteger("cmd"));
        // Cmd 5 lists one table, and SelectZone loads 0.1 s later.
        Node("{'cmd':5,'7':[{'3':1,'4':2}]}");
        Host.Handle("wait 0.1");
        Assert.Equal("SelectZone", Application.loadedLevelName);
        Assert.Single(GameInfo.listBanTrongPhong);
    }

    [Fact]
    public void DroppingOutOfTurnOrFromAMeldShowsTheServersMessage()
    {
        Enter();
        Deal();
        int sent = Host.Server.Requests.Count;
        // Dropping with nothing picked only shows a prompt, and the request count stays the same.
        Host.Handle("click PhomVC.danhBai");
        Assert.Equal("Chọn 1 quân bài để đánh.", Mess);
        Assert.Equal(sent, Host.Server.Requests.Count);

        Pick("4t");
        Host.Handle("click PhomVC.danhBai");
        Assert.Equal(13, Sent.getInteger("19"));
        // Cmd 402 turns its "4" code into a text: 6 for not your turn, 24 for a card inside a
        // meld.
        Node("{'cmd':402,'4':'6'}");
        Assert.Equal("Chưa đến lượt !", Mess);
        // Picking 4t again unselects it, so only 2t, index 5, is sent.
        Pick("4t");
        Pick("2t");
        Host.Handle("click PhomVC.danhBai");
        Assert.Equal(5, Sent.getInteger("19"));
        Node("{'cmd':402,'4':'24'}");
        Assert.Equal("Bài đánh trong phỏm !", Mess);
        // A refused drop leaves all nine cards in hand and the drop pile empty.
        Assert.Equal(9, Hand.arrCards.Count);
        Assert.Equal("", Cards(Drop(1)));
    }

    [Fact]
    public void OtherRefusalsMapTheirCodesToTheirMessages()
    {
        Enter();
        // Each pair is a refusal and its text, and the same popup label is read again after each
        // one.
        foreach (var (json, text) in new[] {
            ("{'cmd':401,'4':'12'}", "Số người chơi không đủ bắt đầu !"), ("{'cmd':403,'4':'25'}", "Bốc card không hợp lệ"),
            ("{'cmd':417,'4':'27'}", "Ăn card không hợp lệ !"), ("{'cmd':419,'4':'30'}", "Con bài ăn vẫn ở trên bài !"),
            ("{'cmd':4,'ec':21}", "Hạ bài không hợp lệ.."), ("{'cmd':130}", "Phải chờ 5 giây sau khi đổi mức cược mới được bắt đầu") })
        {
            Node(json);
            Assert.Equal(text, Mess);
        }
    }

    [Fact]
    public void MomShowsOnlyInAPlainRoundAndAnUHidesTheScores()
    {
        Enter(withCuc: true);
        // Kind 1 maps status 3 to Ba and 5 to Móm, and a Móm row shows no score.
        End(1, "{'5':'u1','u':'An','40':'3000','42':3,'53':10,'44':[0]},{'5':'u2','u':'Binh','40':'-1000','42':5,'53':20,'44':[2]}");
        // These two views are read once and checked again after the later ends, which rewrite the
        // same rows.
        KetQua me = Vc.arrKetQuaView[0].GetComponent<KetQua>(), binh = Vc.arrKetQuaView[1].GetComponent<KetQua>();
        Assert.Equal(("Ba", "Móm", ""), (me.lbStatus.text, binh.lbStatus.text, binh.lbScore.text));

        // Kind 6 shows Ù for status 1, leaves the other status blank and hides the scores.
        End(6, "{'5':'u1','u':'An','40':'3000','42':1,'53':10,'44':[0]},{'5':'u2','u':'Binh','40':'-1000','42':5,'53':20,'44':[2]}");
        Assert.Equal(("Ù", "", ""), (me.lbStatus.text, binh.lbStatus.text, me.lbScore.text));
        // Kind 7 shows Ù Đền.
        End(7, "{'5':'u1','u':'An','40':'3000','42':1,'44':[0]}");
        Assert.Equal("Ù Đền", me.lbStatus.text);
    }

    [Fact]
    public void AnOpponentsEatIsShownOnHisMeldsWhetherOrNotTheCardIsOnTheDropPile()
    {
        Enter();
        Deal();
        Node("{'cmd':23,'5':'u1','19':0}");
        // u2 eating 1b from my pile takes it off Ghe1's drop pile and puts it on Ghe4's melds.
        Node("{'cmd':409,'5':'u2','50':'u1','19':0}");
        Assert.Equal(("", "1b"), (Cards(Drop(1)), Cards(Melds(4))));
        Node("{'cmd':409,'5':'u2','50':'u1','19':44}");   // 12b is not on my drop pile
        Assert.Equal("1b,12b", Cards(Melds(4)));
    }

    [Fact]
    public void TheOthersTurnsDrawEatAndLayAndShowTheirMelds()
    {
        Enter(withCuc: true);
        Deal();
        Node("{'cmd':23,'5':'u1','19':0}");             // I drop 1b
        Node("{'cmd':26,'5':'u2'}");
        Node("{'cmd':409,'5':'u2','50':'u1','19':0}");  // Binh eats it
        Node("{'cmd':23,'5':'u2','19':29}");
        Node("{'cmd':26,'5':'u3'}");
        // Cmd 404 for another player carries no card.
        Node("{'cmd':404,'5':'u3'}");                   // Cuc draws
        Node("{'cmd':23,'5':'u3','19':44}");
        Host.Handle("wait 1");
        // Laying 0, 2 and 3 after eating card 0 shows 1b only once, in the listed order.
        Node("{'cmd':408,'5':'u2','46':[{'47':[0,2,3]}]}");
        Node("{'cmd':408,'5':'u3','46':[{'47':[24,25,26]}]}");
        Assert.Equal(("1b,1r,1c", "7b,7t,7r"), (Cards(Melds(4)), Cards(Melds(2))));
        // My 1b was eaten, so only 8t and 12b remain on their droppers' piles.
        Assert.Equal(("", "8t", "12b"), (Cards(Drop(1)), Cards(Drop(4)), Cards(Drop(2))));
        Assert.DoesNotContain(output, l => l.StartsWith("!"));
    }

    [Fact]
    public void TheWheelSellsATurnOnlyIfTenTimesTheTablesBetIsLeft()
    {
        Enter();   // the lobby's game button leaves the plugin's name where the room list leaves the bet
        // Cmd 47 sets my money to 15000.
        Node("{'cmd':47,'5':'u1','6':'15000'}");
        Host.Handle("click PhomVC.clickVQGD");
        // Cmd 706 lists three packs with quantities and gold prices, and after half a second the
        // buttons buy them by position.
        Host.Handle("plugin LuckyCyclePlugin {\"cmd\":706,\"packs\":[{\"n\":\"p1\",\"quantity\":1,\"gold\":\"1000\"},"
            + "{\"n\":\"p5\",\"quantity\":5,\"gold\":\"4500\"},{\"n\":\"p10\",\"quantity\":10,\"gold\":\"8000\"}]}");
        Host.Handle("wait 0.5");
        Host.Handle("click VongQuayGiaiDenVC.clickMua1");
        // p1 at 1000 leaves 14,000, at least ten bets of 1,000, so cmd 705 goes out with the
        // pack's name.
        Assert.Equal((705, "p1"), (Sent.getInteger("cmd"), Sent.getString("n")));
        int sent = Host.Server.Requests.Count;
        Host.Handle("click VongQuayGiaiDenVC.clickMua3");   // 8000 of the 15000 would leave less than 10 x 1000
        Assert.Equal(("Tiền còn lại sau mua phải lớn hơn 10 lần mức cược", sent), (Mess, Host.Server.Requests.Count));
        Assert.DoesNotContain(output, l => l.StartsWith("!"));
    }
}
