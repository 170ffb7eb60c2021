/*
 * Poker tests seat the player on the table the way the program gets there. Enter seeds User,
 * starts SelectZone, picks Poker from the zone list and feeds the room state, cmd 114, through
 * NodePlugin. Server messages are fed with P, and outgoing requests are read from the end of
 * Host.Server.Requests by Sent. Seats are the scene objects Ghe1 to Ghe9, and once the player
 * sits, his position is drawn on Ghe1 with the others rotated after it. EnterHand builds on Enter
 * with a three-player hand whose blinds are posted.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Telsarex.Electroserver5.Api;
using UnityEngine;
using Xunit;

// The Poker table (scene "Pocker", PockerVC with nine seats, the community cards and the pots), driven through the
// host as the program reaches it: the zone list picks Poker and the server's room state (cmd 114) loads the table.
public class PokerTests
{
    /// <summary>
    /// An instance field, so each test gets its own list, since xUnit creates a new class instance
    /// per test.
    /// </summary>
    readonly List<string> output = new List<string>();
    static PockerVC vc => Host.Get<PockerVC>();
    static void P(string json) => Host.Handle("plugin NodePlugin " + json);
    /// <summary>
    /// Builds one player: id "5", name "u", total money "6", table money "mU" (5000 by default) and
    /// position "9". The $$ raw string keeps single braces literal.
    /// </summary>
    static string Pl(string id, string name, int pos, string mU = "5000") =>
        $$"""{"5":"{{id}}","u":"{{name}}","6":"50000","mU":"{{mU}}","9":{{pos}},"cB":"0","16":"0"}""";
    static playView Seat(int n) => Host.Object("Ghe" + n).GetComponent<playView>();
    static string Cards(GameObject phom) => string.Join(",", phom.GetComponent<TUPhom>().arrCards.Select(c => c.GetComponent<TUCard>().nameCard));
    /// <summary>
    /// Counts back from the newest request of any type, with 1 as the last. The cast fails if that
    /// request is not a plugin request.
    /// </summary>
    static EsObject Sent(int back = 1) => ((PluginRequest)Host.Server.Requests[^back]).Parameters;
    static string Mess => PelviRexMess.instance.lblMess.GetComponent<UILabel>().text;
    /// <summary>
    /// Error lines are those starting with "! ", with the space.
    /// </summary>
    void NoErrors() => Assert.DoesNotContain(output, line => line.StartsWith("! "));

    // I am An (u1); the table has the players ps and the waiting players wP.
    void Enter(string ps, string wP)
    {
        User.uuid = "u1"; User.userName = "An"; User.money = "50000";
        Host.Start("SelectZone", output.Add);
        Host.Handle("click SelectZoneVC.MyClickFunction 0 \"Poker\"");
        // "gD" holds the big blind "b" and the buy-in bounds "mM" and "MM". Those bounds drive the
        // slider, and the blind drives the title "50/100".
        P($$"""{"cmd":114,"16":4,"cCs":[],"rmT":0,"gD":{"b":100,"mM":"1000","MM":"10000"},"ps":[{{ps}}],"wP":[{{wP}}]}""");
        Host.Handle("wait 1");
    }

    // An, Binh and Chi play (An on Ghe1), Dung waits; Binh and Chi have posted the blinds, An deals.
    void EnterHand()
    {
        // Positions 2, 3 and 4 play and position 7 waits. Because u1 is seated at position 2, that
        // position shows on Ghe1.
        Enter(Pl("u1", "An", 2) + "," + Pl("u2", "Binh", 3) + "," + Pl("u3", "Chi", 4), Pl("u4", "Dung", 7));
        // Cmd 109 names the dealer and both blinds, with their bets "cB" of 50 and 100 and their
        // remaining "mU".
        P("""{"cmd":109,"dl":"u1","sb":{"5":"u2","6":"40000","mU":"2950","16":"1","cB":"50"},"bb":{"5":"u3","6":"30000","mU":"3900","16":"2","cB":"100"}}""");
    }

    [Fact]
    public void AWatcherBuysInSitsDownAndStandsUp()
    {
        Enter(Pl("u2", "Binh", 0) + "," + Pl("u3", "Chi", 3), Pl("u4", "Dung", 5));
        // Before the player sits, seat n shows position n - 1, so positions 0, 3 and 5 land on
        // Ghe1, Ghe4 and Ghe6.
        Assert.Equal(new[] { "Binh", "", "", "Chi", "", "Dung" }, Enumerable.Range(1, 6).Select(n => Seat(n).username.text));
        Assert.Equal("Poker - bàn 50/100 $", vc.title.GetComponent<UILabel>().text);

        Host.Handle("click PockerVC.clickSitDown 1");          // no money on this table yet: the buy-in first
        Assert.True(vc.goUserMua.activeSelf);
        Host.Handle("slide _goSliderMua 0.25");
        // The slider maps linearly between the bounds: 1000 + 0.25 × (10000 − 1000) = 3250.
        Assert.Equal("3,250 $", vc.lblMoneyBuyChange.text);
        // The title shows what stays outside the table: 50000 − 3250 = 46,750.
        Assert.Equal("46,750 $", vc.goTextTitleMua.GetComponent<UILabel>().text);
        Host.Handle("click PockerVC.sendMuaVao");
        // The buy-in sends action "28" 7 with the amount as the string "v".
        Assert.Equal(("7", "3250"), (Sent().getInteger("28").ToString(), Sent().getString("v")));

        P("""{"cmd":118,"p":{"5":"u1","u":"An","6":"46750","mU":"3250","9":1}}""");
        Assert.False(vc.goUserMua.activeSelf);
        // The 118 confirmation closes the buy-in panel. The screen then sends cmd 30 with action 5
        // and the seat chosen at the sit-down click as "sI".
        Assert.Equal((30, 5, 1), (Sent().getInteger("cmd"), Sent().getInteger("28"), Sent().getInteger("sI")));
        P("""{"cmd":111,"28":"2","p":{"5":"u1","u":"An","6":"46750","mU":"3250","9":1}}""");
        // my seat is shown first: everyone turns with me
        Assert.Equal(new[] { "An", "", "Chi", "", "Dung", "", "", "", "Binh" }, Enumerable.Range(1, 9).Select(n => Seat(n).username.text));
        // While the player is seated, the empty seats hide their invite button.
        Assert.False(Seat(2).goMoiChoi.activeSelf);

        Host.Handle("click PockerVC.clickStandUp 0");
        // Standing up sends action 6.
        Assert.Equal(6, Sent().getInteger("28"));
        P("""{"cmd":111,"28":"5","p":{"5":"u1"}}""");
        Assert.Null(Seat(1).player);
        // After action "28" 5 for the player, his seat is cleared and the empty seats show the
        // invite button again. The occupied Ghe3 does not.
        Assert.True(Seat(1).goMoiChoi.activeSelf && Seat(2).goMoiChoi.activeSelf && !Seat(3).goMoiChoi.activeSelf);
        NoErrors();
    }

    [Fact]
    public void TheDealAndEachBettingRound()
    {
        EnterHand();
        // The blind seats' name labels show the blind in place of the name, and their bet chips
        // show the amount.
        Assert.Equal(("smallBlind", "50 $"), (Seat(2).username.text, Seat(2).goMoneyBet.transform.GetChild(0).GetComponent<UILabel>().text));
        Assert.Equal(("bigBlind", "100 $"), (Seat(3).username.text, Seat(3).goMoneyBet.transform.GetChild(0).GetComponent<UILabel>().text));
        Assert.True(Seat(1).imgOwner.activeSelf);

        P("""{"cmd":106,"20":[0,13]}""");
        Host.Handle("wait 1");
        Assert.Equal("1b,4t", Cards(vc.mePhom));
        // The other seats get two face-down cards of their own.
        Assert.Equal("111,111", Cards(Seat(2).goCardPoker));        // the others' cards face down

        // my turn: 100 to call, so call, raise and fold
        P("""{"cmd":110,"tA":15000,"mB1":"100","tP":{"5":"u1","6":"50000","mU":"5000","cB":"0"},"fP":{"5":"u3","6":"30000","mU":"3900","cB":"100","16":"2"}}""");
        // Check is hidden because "mB1", 100, is more than the player's bet "cB" of 0.
        Assert.Equal((true, true, false, true), (vc._btnRaise.activeSelf, vc._btnCall.activeSelf, vc._btnCheck.activeSelf, vc._btnFold.activeSelf));
        // The turn time "tA" is in milliseconds, so the timer runs 15000 / 1000 = 15 seconds.
        Assert.Equal(15, Seat(1).goTuRound.GetComponent<TuProcessRound>().timeRun);
        Host.Handle("click PockerVC.clickCall");
        Assert.Equal(0, Sent().getInteger("28"));
        Host.Handle("click PockerVC.clickRaise");
        Host.Handle("click PockerVC.selectMuc1");
        // The first preset shows 4000 in short form as "4 K" and sends exactly that.
        Assert.Equal("4 K", vc._lbAllIn.GetComponent<UILabel>().text);
        Host.Handle("click PockerVC.clickConfimBet");
        Assert.Equal((9, "4000"), (Sent().getInteger("28"), Sent().getString("v")));
        Host.Handle("click PockerVC.clickRaise");
        Host.Handle("click PockerVC.selectall");
        // All-in bets the whole table money "mU", 5000.
        Assert.Equal("ALL IN", vc._lbAllIn.GetComponent<UILabel>().text);
        Host.Handle("click PockerVC.clickConfimBet");
        Assert.Equal((9, "5000"), (Sent().getInteger("28"), Sent().getString("v")));
        Host.Handle("click PockerVC.clickFold");
        Assert.Equal(3, Sent().getInteger("28"));

        // what each player did, shown on his seat
        P("""{"cmd":110,"tA":15000,"mB1":"3920","tP":{"5":"u2","6":"40000","mU":"2950","cB":"50"},"fP":{"5":"u1","6":"50000","mU":"1080","cB":"3920","16":"4"}}""");
        // "fP" is the player who has just acted. His seat shows the action named by "16" in place
        // of his name, with his bet and what he has left.
        Assert.Equal(("Thêm cược", "3,920 $", "1,080 $"), (Seat(1).username.text, Seat(1).goMoneyBet.transform.GetChild(0).GetComponent<UILabel>().text, Seat(1).money.text));
        P("""{"cmd":110,"tA":15000,"mB1":"3920","tP":{"5":"u3","6":"30000","mU":"3900","cB":"100"},"fP":{"5":"u2","6":"40000","mU":"2950","cB":"50","16":"6"}}""");
        Assert.Equal("Bỏ Bài", Seat(2).username.text);

        // Each cmd 113 carries every community card so far, growing from three to four to five.
        // The table is rebuilt from the whole list.
        P("""{"cmd":113,"cCs":[4,21,38]}""");
        Assert.Equal("2b,6t,10r", Cards(vc.communityPhom));
        P("""{"cmd":113,"cCs":[4,21,38,50]}""");
        P("""{"cmd":113,"cCs":[4,21,38,50,7]}""");
        Assert.Equal("2b,6t,10r,13r,2c", Cards(vc.communityPhom));

        // nothing to call now: check instead of call
        P("""{"cmd":110,"tA":15000,"mB1":"0","tP":{"5":"u1","6":"50000","mU":"1080","cB":"0"},"fP":{"5":"u3","6":"30000","mU":"80","cB":"3920","16":"3"}}""");
        // With nothing to call ("mB1" 0), check replaces call.
        Assert.Equal((true, false), (vc._btnCheck.activeSelf, vc._btnCall.activeSelf));
        Host.Handle("click PockerVC.clickCheck");
        Assert.Equal(2, Sent().getInteger("28"));
        // Cmd 116 shows the player's own hand rank, from "rH", on his seat.
        P("""{"cmd":116,"rH":1,"rCs":[4,5]}""");
        Assert.Equal("Một Đôi", Seat(1).rankOfHand.GetComponent<UILabel>().text);
        NoErrors();
    }

    [Fact]
    public void BetsGoIntoThePotAndThePotToTheWinnerWithTheHandsShown()
    {
        EnterHand();
        P("""{"cmd":107,"pots":[{"potI":0,"v":"7890"}]}""");
        Pot pot = vc.potMoneyS[0].GetComponent<Pot>();
        // A pot keeps the raw amount but shows the short form, so 7890 shows as "7.9 K". Moving
        // bets into the pot also clears the seats' bet labels.
        Assert.Equal(("7890", "7.9 K"), (pot.money, pot.goMoney.GetComponent<UILabel>().text));
        Assert.Equal("", Seat(3).goMoneyBet.transform.GetChild(0).GetComponent<UILabel>().text);
        Host.Handle("wait 2");
        // The chips move to the pot over the two seconds waited.
        Assert.InRange(pot.goPot.transform.childCount, 2, 3);   // the bets' chips stacked on the pot

        // At the showdown (cmd 115), a player's "20" cards are shown face up on his seat next to
        // his rank, and the pot's amount is emptied.
        P("""{"cmd":115,"cCs":[4,21,38,50,7],"ps":[{"5":"u1","rH":1,"pH":[0,4]},{"5":"u3","rH":2,"20":[20,22],"pH":[20,21,22,4]}]}""");
        Assert.Equal("6b,6r", Cards(Seat(3).goOnHandCardView));
        Assert.Equal(("Một Đôi", "Hai Đôi"), (Seat(1).rankOfHand.GetComponent<UILabel>().text, Seat(3).rankOfHand.GetComponent<UILabel>().text));
        Assert.Equal("", pot.money);

        P("""{"cmd":112,"potI":0,"mX":"7890","ps":[{"5":"u3","6":"37890","mU":"7970","rH":2}]}""");
        // Cmd 112 pays pot "potI". Each winner's seat shows "+mX" as a chat line and his new total
        // "6" formatted.
        Assert.Equal("+7890", Seat(3).textChat.GetComponent<UILabel>().text);
        Assert.Equal("37,890 $", Seat(3).money.text);
        Assert.Equal("", pot.goMoney.GetComponent<UILabel>().text);
        Host.Handle("wait 2");
        // Two seconds after the payout, the pot holds no chips.
        Assert.Equal(0, pot.goPot.transform.childCount);

        // a newcomer sent with no seat number lands on Chi's seat; Chi, paid first in a split pot, has none: Binh is still paid
        P("""{"cmd":111,"28":"1","p":{"5":"u5","u":"Em","6":"20000"}}""");
        P("""{"cmd":112,"potI":0,"mX":"500","ps":[{"5":"u3","6":"38390","mU":"8470","rH":2},{"5":"u2","6":"40500","mU":"3450","rH":2}]}""");
        // The second winner in the list is still paid.
        Assert.Equal("+500", Seat(2).textChat.GetComponent<UILabel>().text);
        NoErrors();
    }

    [Fact]
    public void ChatAutoLeaveAndQuittingToTheRoomList()
    {
        EnterHand();
        Host.Handle("public u2 xin chao");
        // A public message from a player shows in that player's seat bubble.
        Assert.Equal("xin chao", Seat(2).goTapChat.GetComponent<TapChat>().lblChat.GetComponent<UILabel>().text);
        Host.Handle("click PockerVC.clickChat");
        Host.Handle("type goText chao ca ban");
        Host.Handle("click TapPannelChat.sendChat");
        // Sending chat issues a PublicMessageRequest and closes the chat panel.
        Assert.Equal("chao ca ban", ((PublicMessageRequest)Host.Server.Requests.Last()).Message);
        Assert.False(vc.goChat222.activeSelf);

        Host.Handle("click PockerVC.autoOut");
        // The auto-leave toggle shows its on sprite.
        Assert.Equal("lg_check_on", vc.btnAuto.transform.GetChild(0).GetComponent<UISprite>().spriteName);
        int sent = Host.Server.Requests.Count;
        P("""{"cmd":115,"cCs":[4,21,38,50,7],"ps":[{"5":"u3","rH":2,"20":[20,22]}]}""");
        // With auto-leave on, the showdown triggers exactly one request, cmd 120 with "30" false.
        Assert.Equal(sent + 1, Host.Server.Requests.Count);   // the hand is over: it leaves by itself
        Assert.Equal((120, false), (Sent().getInteger("cmd"), Sent().getBoolean("30")));

        // Cmd 5 carries the room's tables. It returns to SelectZone and stores both entries in
        // GameInfo.listBanTrongPhong.
        P("""{"cmd":5,"7":[{"3":1,"4":2},{"3":2,"4":0}]}""");
        Assert.Equal("SelectZone", Application.loadedLevelName);
        Assert.Equal(2, GameInfo.listBanTrongPhong.Count);
        NoErrors();
    }

    [Fact]
    public void MistakesOnlyShowTheirMessage()
    {
        EnterHand();
        P("""{"cmd":4,"ec":15}""");                              // out of turn
        Assert.Equal("Chưa đến lượt", Mess);
        P("""{"cmd":4,"ec":101}""");                             // a bet the server refuses
        Assert.Equal("Cược không hợp lệ..", Mess);

        // too little left to raise: all-in or fold only
        P("""{"cmd":110,"tA":15000,"mB1":"3920","tP":{"5":"u1","6":"50000","mU":"3950","cB":"0"}}""");
        // The player's 3950 covers the 3920 to call, yet call and raise are hidden, leaving only
        // all-in and fold.
        Assert.Equal((false, false, true, true), (vc._btnRaise.activeSelf, vc._btnCall.activeSelf, vc._btnAllIn.activeSelf, vc._btnFold.activeSelf));
        // nothing to call and less than a raise left: the all-in bets what is left
        P("""{"cmd":110,"tA":15000,"mB1":"0","tP":{"5":"u1","6":"50000","mU":"80","cB":"0"}}""");
        Assert.True(vc._btnAllIn.activeSelf);
        Host.Handle("click PockerVC.clickConfimBet");
        // That all-in sends the 80 left as action 9.
        Assert.Equal((9, "80"), (Sent().getInteger("28"), Sent().getString("v")));
        // nothing left at all: wait for the showdown
        P("""{"cmd":110,"tA":15000,"mB1":"3920","tP":{"5":"u1","6":"50000","mU":"0","cB":"3950"}}""");
        Assert.Equal("Bạn đã All in, đợi để xem bài", Mess);
        // With "mU" 0, fold is hidden as well, and the message asks the player to wait for the
        // cards.
        Assert.False(vc._btnFold.activeSelf);
        // lost it all: off the table
        P("""{"cmd":111,"28":"6","p":{"5":"u1","mU":"0"}}""");
        Assert.StartsWith("Bạn đã thua hết tiền", Mess);
        // Action 6 with "mU" 0 for the player shows the lost-everything message and clears his
        // seat.
        Assert.Null(Seat(1).player);
        NoErrors();
    }

    [Fact]
    public void ARaiseConfirmedAsShownAndMinusPlusStepTheSlider()
    {
        EnterHand();
        P("""{"cmd":110,"tA":15000,"mB1":"100","tP":{"5":"u1","6":"50000","mU":"5000","cB":"0"}}""");
        Host.Handle("click PockerVC.clickRaise");
        Host.Handle("click PockerVC.clickConfimBet");
        // With 100 to call, the raise opens at 200 and is sent exactly as shown.
        Assert.Equal(("200 $", "200"), (vc._lbAllIn.GetComponent<UILabel>().text, Sent().getString("v")));
        foreach (string step in new[] { "clickRaise", "selectAdd", "selectAdd", "selectSub", "clickConfimBet" })
            Host.Handle("click PockerVC." + step);
        // The second raise starts again at 200. Two steps up and one down leave one net step,
        // ending at 700.
        Assert.Equal(("700 $", "700"), (vc._lbAllIn.GetComponent<UILabel>().text, Sent().getString("v")));

        // back at the table after a lost connection, on my turn and with a pot: the raise is still the one shown
        User.isReconnect = true;
        GameInfo.evReconnect = new PluginMessageEvent { Parameters = Host.ToEsObject(JsonDocument.Parse(
            $$"""{"gD":{"b":100,"mM":"1000","MM":"10000"},"p":{"5":"u1","u":"An"},"ps":[{{Pl("u1", "An", 2)}},{{Pl("u2", "Binh", 3)}}],"cP":{"5":"u1"},"mB1":"100","pots":[{"potI":0,"v":"7890"}]}""").RootElement) };
        Host.Handle("load Pocker");
        Host.Handle("click PockerVC.clickRaise");
        Host.Handle("click PockerVC.clickConfimBet");
        // The reconnected table opens its raise at 200, the same as a table joined normally.
        Assert.Equal(("200 $", "200"), (vc._lbAllIn.GetComponent<UILabel>().text, Sent().getString("v")));
        NoErrors();
    }

    [Fact]
    public void SmallStacksShowAsTheyAre()
    {
        EnterHand();
        P("""{"cmd":110,"tA":15000,"mB1":"100","tP":{"5":"u2","6":"40000","mU":"50","cB":"50"},"fP":{"5":"u3","6":"30000","mU":"0","cB":"100","16":"2"}}""");
        // Amounts under a thousand, zero included, show in full with "$" rather than in short
        // form.
        Assert.Equal(("50 $", "0 $"), (Seat(2).money.text, Seat(3).money.text));
        NoErrors();
    }
}
