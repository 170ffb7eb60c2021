/*
 * Drives the Liêng table scene through the scripted Host. Each test seeds the static User and
 * GameInfo state, starts a scene and feeds it server messages as NodePlugin JSON lines and clicks.
 * It then reads labels, seat views and the requests recorded on Host.Server. Seats are found by
 * object name, Ghe1 to Ghe4, and Sent reads from the end of the request list, so each assertion
 * looks at what the latest steps sent. The static state outlives a test, which is why every test
 * begins with Me or AtTable.
 */
using System.Collections.Generic;
using System.Linq;
using Telsarex.Electroserver5.Api;
using UnityEngine;
using Xunit;

// Liêng table (LiengVC, scenes "Lieng"/"GameLieng"): seats, deal, betting, showdown, chat, leaving, errors.
public class LiengTests : System.IDisposable
{
    /// <summary>
    /// Collects each line the Host writes while the scene runs. xUnit creates a new instance, and
    /// so a new list, for every test, and Dispose checks it once the test body has finished.
    /// </summary>
    readonly List<string> log = new List<string>();

    // no script threw on the way
    public void Dispose() => Assert.DoesNotContain(log, line => line.StartsWith("! "));

    // UPDATE_GAME (951): the players at the table, and one waiting for the next hand
    const string Table = """{"cmd":951,"b":100,"ps":[{"5":"u1","u":"An","6":"5000","9":1,"cB":"0","11":true},{"5":"u2","u":"Binh","6":"3000","9":2,"cB":"0","11":false}],"wP":[{"5":"u4","u":"Dung","6":"900","9":3,"cB":"0","11":false}]}""";

    /// <summary>
    /// Resets the static player and table fields that an earlier test may have changed. The zone 3
    /// and room 7 set here are what a chat message is later expected to carry.
    /// </summary>
    static void Me()
    {
        User.uuid = "u1"; User.userName = "An"; User.money = "5000"; User.isReconnect = false;
        GameInfo.gameName = "Lieng"; GameInfo.name_plugin_select = "LobbyLiengPlugin";
        GameInfo.betMoney = 100; GameInfo.zoneID = 3; GameInfo.roomID = 7; GameInfo.gameState = string.Empty;
    }

    // seated as the room list's join answer (954 for me) leaves it, then the table's update
    void AtTable()
    {
        Me();
        // Only my own entry, at position 1, is seeded; the other seats come from the Table update,
        // which is fed only after Host.Start has loaded the Lieng scene.
        GameInfo.arrPlayer = new List<Player> { new Player { uuid = "u1", userName = "An", money = "5000", position = 1 } };
        Host.Start("Lieng", log.Add);
        Node(Table);
    }

    /// <summary>
    /// Prefixes the NodePlugin route, so each JSON string reaches the scene as that plugin's
    /// message.
    /// </summary>
    static void Node(string json) => Host.Handle("plugin NodePlugin " + json);
    /// <summary>
    /// Ghe1 is my own seat, and another player's seat follows from the positions. With me at 1,
    /// position 2 is Ghe2 and position 0 wraps around to Ghe4.
    /// </summary>
    static playView Seat(int n) => Host.Object("Ghe" + n).GetComponent<playView>();
    static string Text(string name) => Host.Object(name).GetComponent<UILabel>().text;
    /// <summary>
    /// Reads a LiengVC field by reflection so that buttons can be named as strings. GetField finds
    /// only public fields, and a wrong name gives null and then a NullReferenceException.
    /// </summary>
    static bool Shown(string field) => ((GameObject)typeof(LiengVC).GetField(field).GetValue(Host.Get<LiengVC>())).activeSelf;
    /// <summary>
    /// Lists the sprite names of the hand's cards in order, and a face-down card reads gp_card_up.
    /// By the names these tests expect, card index n shows as rank n/4+1, with suit letter b, t, r
    /// or c for n%4 from 0 to 3. So 10 reads 3r and 22 reads 6r.
    /// </summary>
    static string[] Cards(GameObject hand) => hand.GetComponent<TUPhom>().arrCards.Select(c => c.GetComponent<UISprite>().spriteName).ToArray();
    /// <summary>
    /// back counts from the end of the request list: 1 is the latest request and 2 the one before
    /// it. Because of the cast, the request read must be a PluginRequest.
    /// </summary>
    static EsObject Sent(int back = 1) => ((PluginRequest)Host.Server.Requests[Host.Server.Requests.Count - back]).Parameters;

    [Fact]
    public void SeatsFollowThePlayerListJoinsAndLeaves()
    {
        Me();
        GameInfo.betMoney = 0; // the lobby's game button brings no bet: the table's update does
        Host.Start("SelectZone", log.Add);
        // My own join answer already moves the scene from SelectZone to GameLieng before any table
        // update arrives.
        Node("""{"cmd":954,"p":{"5":"u1","u":"An","6":"5000","9":1}}""");
        Assert.Equal("GameLieng", Application.loadedLevelName);
        // My position is 1, so positions 1, 2 and 3 keep their order and Ghe4 stays empty. The
        // player waiting in wP takes a seat like the others.
        Node(Table);
        // seats turn so that I sit in Ghe1
        Assert.Equal(new[] { "An", "Binh", "Dung", "" }, Enumerable.Range(1, 4).Select(n => Seat(n).username.text));
        Assert.Equal("3,000 $", Seat(2).money.text);
        Assert.Equal("Liêng - bàn 100 $", Text("title"));

        // A 954 whose "28" is "1" seats a newcomer, and position 0 lands three seats after my
        // position 1, in Ghe4.
        Node("""{"cmd":954,"28":"1","p":{"5":"u3","u":"Cuong","6":"2000","9":0,"cB":"0","11":false}}""");
        Assert.Equal("Cuong", Seat(4).username.text);
        // With "28" of "3", the same command removes a player by uuid alone; only Ghe3 is cleared,
        // and Ghe4 keeps its player.
        Node("""{"cmd":954,"28":"3","p":{"5":"u4"}}""");
        Assert.Null(Seat(3).player);
        Assert.Equal("", Seat(3).username.text);
        Assert.Equal("Cuong", Seat(4).player.userName);

        // my raise starts from the table's bet
        Node("""{"cmd":956,"tA":15000,"mBR":"0","tp":"200","tP":{"5":"u1","6":"4900","cB":"0"},"fP":{"5":"u2","6":"2900","mB":"0","cB":"0","pGS":"0"}}""");
        Host.Handle("click LiengVC.clickRaise");
        Host.Handle("click LiengVC.clickConfimBet");
        // GameInfo.betMoney was left at 0 in this test, so the 100 sent on confirm comes from the
        // update's "b".
        Assert.Equal("100", Sent().getString("v"));
    }

    [Fact]
    public void DealThenMyTurnRaiseCallAndFold()
    {
        AtTable();
        // Command 16 with "15" of 4 switches the state label to the playing text.
        Node("""{"cmd":16,"15":4}""");
        Assert.Equal("Bàn đang chơi.", Text("gameState"));
        // The deal lists only my cards, 0, 5 and 10. The hands are read after half a simulated
        // second, and until they are turned they show face down.
        Node("""{"cmd":955,"20":[0,5,10]}""");
        Host.Handle("wait 0.5");
        GameObject mine = Host.Object("mePhom");
        Assert.Equal(new[] { "gp_card_up", "gp_card_up", "gp_card_up" }, Cards(mine));
        // The other seat shows three backs as well, though the deal names only my cards.
        Assert.Equal(3, Cards(Seat(2).goOnHandCardView).Length);
        // latBai turns all three of my cards at once and then hides its own button.
        Host.Handle("click LiengVC.latBai");
        Assert.Equal(new[] { "1b", "2t", "3r" }, Cards(mine));
        Assert.False(Shown("btn_LatBai"));

        // my turn: clock, buttons, the raise picker
        Node("""{"cmd":956,"tA":15000,"mBR":"0","tp":"200","tP":{"5":"u1","6":"4900","cB":"0"},"fP":{"5":"u2","6":"2900","mB":"0","cB":"0","pGS":"0"}}""");
        Assert.True(Shown("goClock") && Shown("btn_Raise") && Shown("btn_Call") && Shown("btn_Fold"));
        // tA of 15000 shows as 15 on the clock and as a 15-second ring on my seat.
        Assert.Equal("15", Text("lblClock"));
        Assert.Equal(15, Seat(1).goTuRound.GetComponent<TuProcessRound>().timeRun);
        // tp is shown as the total staked, so 200 reads Tổng cược: 200 $.
        Assert.Equal("Tổng cược: 200 $", Text("lbTotalMoneyBet"));
        Host.Handle("click LiengVC.clickRaise");
        Assert.True(Shown("_goSliderBet"));
        // At a bet of 100, selectMuc1 shows 800. The confirm then sends a plugin request with cmd
        // 30, "28" of 3 and the shown amount as the string "v".
        Host.Handle("click LiengVC.selectMuc1");
        Assert.Equal("800 $", Text("_lbAllIn"));
        Host.Handle("click LiengVC.clickConfimBet");
        Assert.Equal((30, 3, "800"), (Sent().getInteger("cmd"), Sent().getInteger("28"), Sent().getString("v")));

        // the server passes the turn on and shows what I did
        Node("""{"cmd":956,"tA":15000,"mBR":"800","tp":"1000","tP":{"5":"u2","6":"2900","cB":"0"},"fP":{"5":"u1","6":"4100","mB":"-800","cB":"800","pGS":"3"}}""");
        // Command 950 sets each listed player's status, and pGS 3 puts Thêm cược where my name
        // was. The 956 before it supplied fP's money 4100, change -800 and bet 800 for the same
        // seat.
        Node("""{"cmd":950,"ps":[{"5":"u1","pGS":"3"}]}""");
        // My action buttons hide because tP now names u2, and the 15-second ring moves to Ghe2.
        Assert.False(Shown("btn_Raise") || Shown("btn_Call") || Shown("btn_Fold"));
        Assert.Equal(("Thêm cược", "4,100 $", "-800", "800 $"), (Seat(1).username.text, Seat(1).money.text,
            Seat(1).textChat.GetComponent<UILabel>().text, Seat(1).goMoneyBet.GetComponent<Pot>().goMoney.GetComponent<UILabel>().text));
        Assert.Equal(15, Seat(2).goTuRound.GetComponent<TuProcessRound>().timeRun);

        Node("""{"cmd":956,"tA":15000,"mBR":"800","tp":"1800","tP":{"5":"u1","6":"4100","cB":"800"},"fP":{"5":"u2","6":"2100","mB":"-800","cB":"800","pGS":"2"}}""");
        Node("""{"cmd":950,"ps":[{"5":"u2","pGS":"2"}]}""");
        // pGS 2 reads Theo in place of the name.
        Assert.Equal("Theo", Seat(2).username.text);
        Host.Handle("click LiengVC.clickCall");
        Host.Handle("click LiengVC.clickFold");
        // Call and then fold send "28" 2 and 4. Sent(2) reads the call, which is one request
        // before the fold.
        Assert.Equal((2, 4), (Sent(2).getInteger("28"), Sent().getInteger("28")));
        Node("""{"cmd":950,"ps":[{"5":"u1","pGS":"1"}]}""");
        // pGS 1 reads Bỏ lượt.
        Assert.Equal("Bỏ lượt", Seat(1).username.text);
    }

    [Fact]
    public void ShowdownTurnsEveryHandAndPaysTheWinner()
    {
        AtTable();
        Node("""{"cmd":955,"20":[4,8,12]}""");
        Host.Handle("wait 0.5");
        // Command 953 turns up every hand listed under "20" on its player's seat. It also sets
        // each hand-name label and updates the total to 1,800 from tp.
        Node("""{"cmd":953,"tp":"1800","ps":[{"5":"u1","u":"An","mX":"800","rH":1,"20":[4,8,12],"11":true},{"5":"u2","u":"Binh","mX":"-800","rH":0,"20":[1,22,33],"11":false}]}""");
        Assert.Equal(new[] { "2b", "3b", "4b" }, Cards(Host.Object("mePhom")));
        Assert.Equal(new[] { "1t", "6r", "9t" }, Cards(Seat(2).goOnHandCardView));
        // The labels keep their spacing as written: my 2b 3b 4b reads Liêng, and 1t 6r 9t reads 6
        // Điểm.
        Assert.Equal((" Liêng ", "6 Điểm"), (Seat(1).rankOfHand.GetComponent<UILabel>().text, Seat(2).rankOfHand.GetComponent<UILabel>().text));
        Assert.Equal("Tổng cược: 1,800 $", Text("lbTotalMoneyBet"));

        // Command 952 pays out: "6" becomes the seat's money, and mX of 900 shows signed as +900
        // in the seat's bubble.
        Node("""{"cmd":952,"p":{"5":"u1","6":"5800","mX":"900"}}""");
        Assert.Equal(("5,800 $", "+900"), (Seat(1).money.text, Seat(1).textChat.GetComponent<UILabel>().text));
    }

    [Fact]
    public void ChatAutoLeaveAndQuitToTheRoomList()
    {
        AtTable();
        // A public message from u2 shows in the chat bubble over Ghe2 and makes the bubble
        // visible.
        Host.Handle("public u2 xin chao");
        Assert.Equal("xin chao", Seat(2).goTapChat.GetComponent<TapChat>().lblChat.GetComponent<UILabel>().text);
        Assert.True(Seat(2).goTapChat.activeSelf);
        Host.Handle("click LiengVC.clickChat");
        Assert.True(Host.Get<LiengVC>().goChat.activeSelf);
        Host.Handle("type goText chao ca ban");
        Host.Handle("click TapPannelChat.sendChat");
        // Sending from the chat panel posts a PublicMessageRequest with the room 7 and zone 3 set
        // by Me, and then closes the panel.
        var said = (PublicMessageRequest)Host.Server.Requests.Last();
        Assert.Equal(("chao ca ban", 7, 3), (said.Message, said.RoomId, said.ZoneId));
        Assert.False(Host.Get<LiengVC>().goChat.activeSelf);

        // autoOut ticks the checkbox sprite. The next 953 then makes the scene send exactly one
        // request: cmd 120 with "30" false.
        Host.Handle("click LiengVC.autoOut");
        Assert.Equal("lg_check_on", Host.Object("btnAuto").transform.GetChild(0).GetComponent<UISprite>().spriteName);
        // Counting before the showdown proves that only one request came from it.
        int sent = Host.Server.Requests.Count;
        Node("""{"cmd":953,"tp":"0","ps":[{"5":"u2","u":"Binh","mX":"0","20":[1,2,3]}]}""");
        Assert.Equal(sent + 1, Host.Server.Requests.Count);
        Assert.Equal((120, false), (Sent().getInteger("cmd"), Sent().getBoolean("30")));

        // Command 5 returns to SelectZone, stores the two listed tables in
        // GameInfo.listBanTrongPhong and sets Save.isBack.
        Node("""{"cmd":5,"7":[{"1":1},{"1":2}]}""");
        Assert.Equal("SelectZone", Application.loadedLevelName);
        Assert.Equal(2, GameInfo.listBanTrongPhong.Count);
        Assert.True(Save.isBack);
    }

    [Fact]
    public void RaiseOverTheLimitOrOutOfTurnShowsTheServersMessage()
    {
        AtTable();
        // Command 4 carries an error code in "ec". Codes 153 and 15 each put their own text in the
        // shared PelviRexMess popup and make it visible.
        Node("""{"cmd":4,"ec":153}""");
        Assert.Equal("Không được cược thêm nữa do giới hạn 10 lần tố trong 1 ván.", PelviRexMess.instance.lblMess.GetComponent<UILabel>().text);
        Assert.True(PelviRexMess.instance.gameObject.activeSelf);
        Node("""{"cmd":4,"ec":15}""");
        Assert.Equal("Chưa đến lượt", PelviRexMess.instance.lblMess.GetComponent<UILabel>().text);
    }

    [Fact]
    public void RaiseStepsStayBetweenOneAndTenBets()
    {
        AtTable();
        // Twelve steps up stop at 1000, which is ten bets of 100, read from the first child label
        // of goMoneyCuoc.
        for (int i = 0; i < 12; i++)
            Host.Handle("click LiengVC.clickAddCuoc");
        Assert.Equal("1000", Text("goMoneyCuoc/child0"));
        // Twelve steps down reach the floor of one bet, 100. One step up from there gives 200,
        // which clickOkCuoc sends as "v".
        for (int i = 0; i < 12; i++)
            Host.Handle("click LiengVC.clickSubCuoc");
        Host.Handle("click LiengVC.clickAddCuoc");
        Host.Handle("click LiengVC.clickOkCuoc");
        Assert.Equal("200", Sent().getString("v"));
    }

    // each preset moves the stake slider to its share of ten bets, shown, and the confirm sends what is shown
    [Fact]
    public void RaisePresetsShowTheirStakeAndTheConfirmSendsIt()
    {
        AtTable();
        Node("""{"cmd":956,"tA":15000,"mBR":"0","tp":"200","tP":{"5":"u1","6":"4900","cB":"0"},"fP":{"5":"u2","6":"2900","mB":"0","cB":"0","pGS":"0"}}""");
        Host.Handle("click LiengVC.clickRaise");
        // At a bet of 100, ten bets is 1000, so selectall shows 1 K, selectMuc1 800, selectMuc3
        // 300 and selectMuc2 600. The confirm sends the last one shown, 600.
        foreach (var (preset, shown) in new[] { ("selectall", "1 K"), ("selectMuc1", "800 $"), ("selectMuc3", "300 $"), ("selectMuc2", "600 $") })
        {
            Host.Handle("click LiengVC." + preset);
            Assert.Equal(shown, Text("_lbAllIn"));
        }
        Host.Handle("click LiengVC.clickConfimBet");
        Assert.Equal((3, "600"), (Sent().getInteger("28"), Sent().getString("v")));
    }

    [Fact]
    public void ATableJoinedFromTheRoomListStakesFromItsBet()
    {
        Me();
        Host.Start("SelectZone", log.Add);
        // Command 47 sets my money to 80000 before the game is picked.
        Node("""{"cmd":47,"6":"80000","money":"80000"}""");
        Host.Handle("click SelectZoneVC.MyClickFunction 0 \"Lieng\"");
        // The room list offers tables with bets 200 and 500, and joinchild1 picks the second one,
        // child 12.
        Node("""{"300":400,"401":[{"3":11,"b":200,"4":1,"13":4,"83":"2000"},{"3":12,"b":500,"4":2,"13":4,"83":"5000"}]}""");
        Host.Handle("wait 0.1");
        Host.Handle("click SelectRoomVC.joinchild1");
        Host.Handle("join 3 12");
        // The same update is fed once before my join answer and once after it, so the second copy
        // reaches the GameLieng scene that the 954 loads.
        string table = """{"cmd":951,"b":500,"16":2,"ps":[{"5":"u1","u":"An","6":"80000","9":2,"cB":"0","11":true},{"5":"u2","u":"Binh","6":"30000","9":1,"cB":"0","11":true}],"wP":[]}""";
        Node(table);
        Node("""{"cmd":954,"p":{"5":"u1","u":"An","6":"80000","9":2}}""");
        Node(table);
        Node("""{"cmd":956,"tA":15000,"mBR":"0","tp":"1000","tP":{"5":"u1","6":"79500","cB":"0"},"fP":{"5":"u2","6":"29500","mB":"0","cB":"0","pGS":"0"}}""");
        Host.Handle("click LiengVC.clickRaise");
        // At this table's bet of 500, selectMuc2 shows six bets, 3000, as 3 K and sends 3000. That
        // is the same share as 600 at a bet of 100.
        Host.Handle("click LiengVC.selectMuc2");
        Assert.Equal("3 K", Text("_lbAllIn"));
        Host.Handle("click LiengVC.clickConfimBet");
        Assert.Equal((3, "3000"), (Sent().getInteger("28"), Sent().getString("v")));
    }

    [Fact]
    public void TurningMyThreeCardsOneByOneHidesTurnAll()
    {
        AtTable();
        Node("""{"cmd":955,"20":[0,5,10]}""");
        Host.Handle("wait 0.5");
        // Cards are clicked by index. Clicking card 0 three times leaves it turned, then 5 turns
        // the second card, so the third stays face down and turn-all stays visible.
        foreach (int card in new[] { 0, 0, 0, 5 })
            Host.Handle("card " + card);
        Assert.Equal(new[] { "1b", "2t", "gp_card_up" }, Cards(Host.Object("mePhom")));
        Assert.True(Shown("btn_LatBai"));
        // Turning the last card by hand hides the turn-all button, just as latBai does.
        Host.Handle("card 10");
        Assert.False(Shown("btn_LatBai"));
    }

    [Fact]
    public void ATurnIShortOfTheRaiseOffersOnlyFold()
    {
        AtTable();
        Node("""{"cmd":956,"tA":10000,"mBR":"800","tp":"900","tP":{"5":"u1","6":"750","cB":"100"},"fP":{"5":"u2","6":"2200","mB":"-800","cB":"800","pGS":"3"}}""");
        Assert.True(Shown("btn_Fold"));
        Assert.False(Shown("btn_Raise") || Shown("btn_Call") || Shown("_goSliderBet"));
    }

    [Fact]
    public void HandsAreNamedAtTheShowdown()
    {
        AtTable();
        // A fourth player at position 0 fills Ghe4, so all four hands get named.
        Node("""{"cmd":954,"28":"2","p":{"5":"u3","u":"Cuong","6":"2000","9":0,"cB":"0","11":false}}""");
        Node("""{"cmd":953,"tp":"0","ps":[{"5":"u1","20":[40,41,42]},{"5":"u2","20":[40,41,44]},{"5":"u4","20":[3,20,29]},{"5":"u3","20":[0,36,40]}]}""");
        Assert.Equal(new[] { " Sáp J", " Đẹp Trai ", "5 Át cụ", " Tịt lòi" }, Enumerable.Range(1, 4).Select(n => Seat(n).rankOfHand.GetComponent<UILabel>().text));
    }

    [Fact]
    public void ARaiseConfirmedWithTheSliderUntouchedSendsTheAmountShown()
    {
        AtTable();
        Node("""{"cmd":956,"tA":15000,"mBR":"0","tp":"200","tP":{"5":"u1","6":"4900","cB":"0"},"fP":{"5":"u2","6":"2900","mB":"0","cB":"0","pGS":"0"}}""");
        Host.Handle("click LiengVC.clickRaise");
        // With the slider untouched, the picker shows one bet and the confirm sends that same 100.
        Host.Handle("click LiengVC.clickConfimBet");
        Assert.Equal(("100 $", "100"), (Text("_lbAllIn"), Sent().getString("v")));

        // Binh raises to 800 over my 100: a raise puts in at least the 700 to call and 100 more
        Node("""{"cmd":956,"tA":15000,"mBR":"800","tp":"1000","tP":{"5":"u1","6":"4800","cB":"100"},"fP":{"5":"u2","6":"2100","mB":"-800","cB":"800","pGS":"3"}}""");
        Host.Handle("click LiengVC.clickRaise");
        Host.Handle("click LiengVC.clickConfimBet");
        Assert.Equal(("800 $", "800"), (Text("_lbAllIn"), Sent().getString("v")));
    }
}
