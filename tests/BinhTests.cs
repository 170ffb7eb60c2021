using System.Collections.Generic;
using System.Linq;
using Telsarex.Electroserver5.Api;
using UnityEngine;
using Xunit;

// The Mậu Binh table (scene "Binh", BinhVC) through the host and the game-server stand-in.
public class BinhTests : System.IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test and disposes it afterwards, so this list covers
    /// one test only.
    /// </summary>
    readonly List<string> errors = new List<string>();
    public void Dispose() => Assert.Empty(errors);       // no script threw on the way

    // my 13 cards (index = rank * 4 + suit, rank 0 = A, suit 0 = ♠): chi đầu K K K K 2, chi giữa Q Q Q J J, chi cuối 9 9 3
    const string Deal = "{'cmd':20,'tA':60000,'20':[48,49,50,51,4,44,45,46,40,41,32,33,8]}";

    // What the lobby and the login leave behind for the table; me (u1, owner) and u2 sitting.
    BinhVC Begin(string scene = "Binh")
    {
        // These are statics shared by every test, so each test sets them again. Clearing
        // evInforDealCard keeps a previous test's deal out of the new scene.
        User.uuid = "u1"; User.userName = "An"; User.charing = "0"; User.isReconnect = false;
        GameInfo.name_plugin_select = "LobbyChinesePokerPlugin"; GameInfo.gameName = "ChinesePoker";
        GameInfo.gameState = string.Empty; GameInfo.evInforDealCard = null; GameInfo.betMoney = 100;
        GameInfo.arrPlayer = new List<Player> { new Player { uuid = "u1", userName = "An", money = "1000", isOwner = true },
            new Player { uuid = "u2", userName = "Binh", money = "2000", position = 1 } };
        Host.Start(scene, line => { if (line.StartsWith("! ")) errors.Add(line); });
        PlayerLoop.Run(0.1f, Host.Frame);                 // the scene settles before a player can touch it
        // Scenes other than Binh return null. The joining test starts from SelectZone and looks
        // the controller up after the scene change.
        return scene == "Binh" ? Host.Get<BinhVC>() : null;
    }

    /// <summary>
    /// Ghe objects count from 1. Seat(1) is me after the controller's rotation, and the others
    /// follow from their server positions.
    /// </summary>
    static playView Seat(int n) => Host.Object("Ghe" + n).GetComponent<playView>();
    static string Text(GameObject go) => go.GetComponent<UILabel>().text;
    /// <summary>
    /// The rows are read in the order chi đầu, chi giữa, chi cuối, matching the order of the
    /// expected arrays.
    /// </summary>
    static string[] Rows(BinhVC vc) => new[] { vc.goTextCD, vc.goTextCG, vc.goTextCC }.Select(Text).ToArray();
    /// <summary>
    /// Reads the card indexes in the row's own arrCards order, which is the order a drag
    /// rearranges.
    /// </summary>
    static int[] Cards(GameObject row) => row.GetComponent<TUPhom>().arrCards.Select(c => c.GetComponent<TUCard>().indexCard).ToArray();
    static string[] Faces(GameObject row) => row.GetComponent<TUPhom>().arrCards.Select(c => c.GetComponent<UISprite>().spriteName).ToArray();
    /// <summary>
    /// Single quotes are turned into double quotes so the JSON can be written without escapes. Any
    /// apostrophe inside a value is changed as well.
    /// </summary>
    static void Server(string json) => Host.Handle("plugin NodePlugin " + json.Replace('\'', '"'));
    /// <summary>
    /// Throws if the last request is not a PluginRequest or if nothing has been sent.
    /// </summary>
    static EsObject Last => ((PluginRequest)Host.Server.Requests.Last()).Parameters;


    [Fact]
    public void JoiningSeatsThePlayersListAndJoinsAndLeavesUpdateTheSeats()
    {
        Begin("SelectZone");
        // A cmd 111 carrying my own uuid is what moves the room list into the Binh scene.
        Server("{'cmd':111,'p':{'5':'u1','u':'An','6':'1000','9':0}}");
        Assert.Equal("Binh", Application.loadedLevelName);
        Server("{'cmd':203,'b':500,'pP':[{'5':'u2','u':'Binh','6':'2000','9':0,'11':true},"
            + "{'5':'u1','u':'An','6':'1000','9':1}],'wP':[{'5':'u3','u':'Chi','6':'3000','9':2}]}");
        Assert.Equal("Binh - bàn 500 $", Text(Host.Get<BinhVC>().title));
        Assert.Equal(("An", false), (Seat(1).username.text, Seat(1).imgOwner.activeSelf));
        Assert.Equal(("Chi", "3,000 $"), (Seat(2).username.text, Seat(2).money.text));
        Assert.Equal(("Binh", "2,000 $", true), (Seat(4).username.text, Seat(4).money.text, Seat(4).imgOwner.activeSelf));

        // With "28" "1" a player is added, and with "28" "3" a player's seat is emptied.
        Server("{'cmd':111,'28':'1','p':{'5':'u4','u':'Dung','6':'4000','9':3}}");
        Assert.Equal("Dung", Seat(3).username.text);
        Server("{'cmd':111,'28':'3','p':{'5':'u3'}}");
        Assert.Equal(("", ""), (Seat(2).username.text, Seat(2).money.text));
    }

    [Fact]
    public void TheOwnerStartsAndTheDealShowsMyCardsAndTheRankOfEachRow()
    {
        BinhVC vc = Begin();
        Assert.True(vc._btnBatDau.activeSelf);
        Host.Handle("click BinhVC.batDau");
        // Start sends cmd 30 with "28" 202.
        Assert.Equal((30, 202), (Last.getInteger("cmd"), Last.getInteger("28")));

        Server(Deal);
        // "tA" of 60000 with two waited seconds leaves the clock at 58.
        Host.Handle("wait 2");
        Assert.False(vc._btnBatDau.activeSelf);
        // 48 to 51 are the four kings; the fifth card, index 4, is rank 1 of spades, shown as
        // "2b".
        Assert.Equal(new[] { "13b", "13t", "13r", "13c", "2b" }, Faces(vc.chiDau));
        Assert.Equal(new[] { "Tứ quý", "Cù lũ", "Đôi" }, Rows(vc));
        Assert.True(vc._btnSapXep.activeSelf);
        Assert.Equal("58", vc.lblClock.text);
        // The other player's thirteen cards are spread over the three card objects of the seat.
        Assert.Equal(13, new[] { Seat(2).goOnHandCardView, Seat(2).goPhomDrop, Seat(2).goPhomCatch }.Sum(r => Cards(r).Length));
    }

    [Fact]
    public void ArrangingSwapsCardsBetweenRowsAndXepXongSendsTheArrangedCards()
    {
        BinhVC vc = Begin();
        Server(Deal);
        Host.Handle("wait 2");
        Host.Handle("drag 4 33");                         // the 2♠ of chi đầu onto the 9♣ of chi cuối
        // The dragged card takes the target's place: chi cuối goes from 32, 33, 8 to 32, 4, 8. The
        // 9 moves into the 2's slot in chi đầu, and chi cuối loses its pair.
        Assert.Equal(new[] { 32, 4, 8 }, Cards(vc.chiCuoi));
        Assert.Equal(new[] { "Tứ quý", "Cù lũ", "Mậu thầu" }, Rows(vc));

        Host.Handle("click BinhVC.xapXep");
        Assert.Equal((30, 200), (Last.getInteger("cmd"), Last.getInteger("28")));
        // Xếp xong sends all thirteen in row order: chi đầu 48 to 51 and 33, then chi giữa, then
        // chi cuối 32, 4, 8.
        Assert.Equal(new[] { 48, 49, 50, 51, 33, 44, 45, 46, 40, 41, 32, 4, 8 }, Last.getIntegerArray("20"));
        Server("{'cmd':200,'pS':'arranged','5':'u1'}");
        Server("{'cmd':200,'pS':'arranged','5':'u2'}");
        // The re-arrange button appears once the 200 messages for both players have arrived.
        Assert.True(vc._btnAgain.activeSelf);
        Assert.Equal("XẾP XONG", Text(Seat(2).rankOfHand));

        Host.Handle("click BinhVC.xapXepAgain");
        Assert.Equal((30, 201), (Last.getInteger("cmd"), Last.getInteger("28")));
        // Re-arranging sends "28" 201 and leaves the rows as they were.
        Assert.Equal(new[] { "Tứ quý", "Cù lũ", "Mậu thầu" }, Rows(vc));
    }

    [Fact]
    public void TheRoundEndsRowByRowWithEveryonesCardsRanksAndMoneyThenTheTableResets()
    {
        BinhVC vc = Begin();
        Server(Deal);
        Host.Handle("wait 2");
        Host.Handle("click BinhVC.xapXep");
        // Each 202 reveals one row, chosen by "hT". Row 0 fills goOnHandCardView, row 1 goPhomDrop
        // and row 2 goPhomCatch. Per the assertions, "rH" 7 names Tứ quý and 4 names Sảnh, with
        // the row's name appended for my seat. "6" sets money and "mX" the signed text.
        Server("{'cmd':202,'hT':0,'ps':[{'5':'u1','45':[48,49,50,51,4],'rH':7,'6':'1300','mX':'300'},"
            + "{'5':'u2','45':[0,5,10,15,16],'rH':4,'6':'1700','mX':'-300'}]}");
        Assert.True(vc.goCover.activeSelf);
        // While rows are revealed, the cover is up and arrPlayerView[2] is hidden.
        Assert.False(vc.arrPlayerView[2].activeSelf);
        Assert.Equal(("Tứ quý chi đầu", "+300", "1,300 $"), (Text(Seat(1).lblDiem), Text(Seat(1).textChat), Seat(1).money.text));
        Assert.Equal(("Sảnh", "-300", "1,700 $"), (Text(Seat(2).lblDiem), Text(Seat(2).textChat), Seat(2).money.text));
        Assert.Equal(new[] { "1b", "2t", "3r", "4c", "5b" }, Faces(Seat(2).goOnHandCardView));

        Server("{'cmd':202,'hT':1,'ps':[{'5':'u2','45':[1,6,11,17,21],'rH':0,'6':'1600','mX':'-100'}]}");
        Assert.Equal(new[] { "1t", "2r", "3c", "5t", "6t" }, Faces(Seat(2).goPhomDrop));
        Server("{'cmd':202,'hT':2,'ps':[{'5':'u2','45':[2,7,12],'rH':3,'6':'1400','mX':'-200'}]}");
        // "rH" 3 is shown as Sám cô, here with the row name chi cuối.
        Assert.Equal(("Sám cô chi cuối", "-200", "1,400 $"), (Text(Seat(2).lblDiem), Text(Seat(2).textChat), Seat(2).money.text));
        Assert.Equal(new[] { "1r", "2c", "4b" }, Faces(Seat(2).goPhomCatch));

        // A 204 resets the table: it lowers the cover, shows the hidden view, clears the labels
        // and brings back Start for the owner.
        Server("{'cmd':204,'pP':[{'5':'u1','u':'An','6':'1500','11':true},{'5':'u2','u':'Binh','6':'1500'}]}");
        Assert.False(vc.goCover.activeSelf);
        Assert.True(vc.arrPlayerView[2].activeSelf);
        Assert.Equal("", Text(Seat(2).lblDiem));
        Assert.True(vc._btnBatDau.activeSelf);
    }

    [Fact]
    public void ChatChangeOfBetAndQuittingBackToTheRoomList()
    {
        BinhVC vc = Begin();
        Host.Handle("click BinhVC.clickChat");
        Host.Handle("type goText Chào cả bàn");
        Host.Handle("click TapPannelChat.sendChat");
        Assert.Equal("Chào cả bàn", ((PublicMessageRequest)Host.Server.Requests.Last()).Message);
        Host.Handle("public u2 Xin chào");
        Assert.Equal("Xin chào", Text(Seat(2).goTapChat.GetComponent<TapChat>().lblChat));

        // the owner's panel (its ChangeMucCuoc) asks for a new bet
        Host.Handle("click BinhVC.OnShowChangeBet");
        // The slider position decides the requested bet; at 0.3 it sends 1000.
        Host.Handle("slide go_slider 0.3");
        Host.Handle("click ChangeMucCuoc.OnSendToChangeBet");
        // The new bet goes out as cmd 30, "28" 31, with the amount in "b".
        Assert.Equal((30, 31, 1000), (Last.getInteger("cmd"), Last.getInteger("28"), Last.getInteger("b")));
        Server("{'cmd':129,'b':1000,'u':'An'}");
        // When the change comes from me ("u" is my name), the title is updated and both the panel
        // and the question close.
        Assert.Equal(("Binh - bàn 1,000 $", false, false), (Text(vc.title), vc.go_panelChangeBet.activeSelf, vc.go_askuser.activeSelf));
        // later Binh, the owner now, changes it: I am asked to accept
        Server("{'cmd':129,'b':2000,'u':'Binh'}");
        Assert.True(vc.go_askuser.activeSelf);
        Assert.Equal("Chủ phòng đã thay đổi mức cược bàn chơi là 2,000 $", Text(vc.go_askuser.transform.GetChild(0).gameObject));
        Host.Handle("click BinhVC.OnAcceptNewBet");
        Assert.False(vc.go_askuser.activeSelf);

        Host.Handle("click BinhVC.clickQuitGame");
        Assert.True(vc.goQuitGame.activeSelf);
        Host.Handle("click BinhVC.quytGame");
        // Confirming the quit sends cmd 120, and the join reply then loads the room list.
        Assert.Equal(120, Last.getInteger("cmd"));
        Host.Handle("join 1 2");
        Assert.Equal("SelectZone", PlayerLoop.LoadedLevels.Last());
    }

    [Fact]
    public void AutoLeaveQuitsAtTheResetOnlyWhileTicked()
    {
        BinhVC vc = Begin();
        Host.Handle("click BinhVC.autoOut");
        Assert.Equal("lg_check_on", vc.btnAuto.transform.GetChild(0).GetComponent<UISprite>().spriteName);
        // Auto-leave toggles, so a second click turns it off again.
        Host.Handle("click BinhVC.autoOut");
        string reset = "{'cmd':204,'pP':[{'5':'u1','u':'An','6':'1000','11':true}]}";
        Server(reset);
        // The ticks themselves send nothing, and with auto-leave off the reset sends nothing
        // either.
        Assert.Empty(Host.Server.Requests);
        Host.Handle("click BinhVC.autoOut");
        Server(reset);
        // With it ticked again, the reset makes the controller send cmd 120.
        Assert.Equal(120, Last.getInteger("cmd"));
    }

    [Fact]
    public void ASpecialHandOffersBaoLangWhichSendsItAndShowsItsName()
    {
        BinhVC vc = Begin();
        // Index pairs 0/2, 4/6, up to 20/22 are six pairs from A to 6, and 24 is a single 7. All
        // thirteen form the special hand Lục phé bôn.
        int[] sixPairs = { 0, 2, 4, 6, 8, 10, 12, 14, 16, 18, 20, 22, 24 };
        Server("{'cmd':20,'tA':60000,'20':[" + string.Join(",", sixPairs) + "]}");
        Host.Handle("wait 2");
        Assert.True(vc._btnBaoLang.activeSelf);
        Assert.Equal(new[] { "Lục phé bôn", "Lục phé bôn", "Lục phé bôn" }, Rows(vc));

        Host.Handle("click BinhVC.baoLang");
        // Báo lăng sends cmd 30, "28" 203, with the hand in dealt order.
        Assert.Equal((30, 203), (Last.getInteger("cmd"), Last.getInteger("28")));
        Assert.Equal(sixPairs, Last.getIntegerArray("20"));
        Server("{'cmd':206,'ps':[{'5':'u1','43':true,'rH':3,'20':[" + string.Join(",", sixPairs) + "],'mX':'600'}]}");
        Assert.Equal("Lục phé bôn", Text(Seat(1).lblMoneyCuoc));
        // The 206 result shows the special hand's name on my seat and removes the button.
        Assert.False(vc._btnBaoLang.activeSelf);
    }

    [Fact]
    public void AWeakerBackRowIsBinhLungAndACardDroppedOnNothingGoesBack()
    {
        BinhVC vc = Begin();
        Server(Deal);
        Host.Handle("wait 2");
        Host.Handle("drag 48 8");                         // a K of chi đầu for the 3 of chi cuối: K K K 3 2 < Q Q Q J J
        // Chi giữa is stronger than chi đầu, so every row reads Binh lủng and báo lăng is not
        // offered.
        Assert.Equal(new[] { "Binh lủng", "Binh lủng", "Binh lủng" }, Rows(vc));
        Assert.False(vc._btnBaoLang.activeSelf);

        GameObject nine = vc.chiCuoi.GetComponent<TUPhom>().arrCards[0];
        Vector3 place = nine.GetComponent<TUCard>().currentPosLocal;
        Host.Handle("wait 1");
        // A drag with a single index drops the card on no other card. The card returns to its
        // currentPosLocal and the row keeps its order.
        Host.Handle("drag 32");
        Assert.Equal(place, nine.transform.localPosition);
        Assert.Equal(new[] { 32, 33, 48 }, Cards(vc.chiCuoi));
    }

    [Fact]
    public void StartingRefusedShowsTheServersMessage()
    {
        Begin();
        Host.Handle("click BinhVC.batDau");
        Server("{'cmd':4,'ec':201}");
        Assert.False(PelviRexLoadView.instance.gameObject.activeSelf);
        // Each "ec" of a cmd 4 maps to its own text in the shared message view.
        Assert.Equal("Không đủ người chơi để bắt đầu", Text(PelviRexMess.instance.lblMess));
        Server("{'cmd':4,'ec':200}");
        Assert.Equal("Hành động không hợp lệ", Text(PelviRexMess.instance.lblMess));
    }

    [Fact]
    public void AnAceKickerBeatsAQueenKickerSoKingsOverKingsIsNoBinhLung()
    {
        BinhVC vc = Begin();
        // chi đầu K♠ K♦ A♣ 5♥ 3♠, chi giữa K♣ K♥ Q♣ 5♦ 3♦, chi cuối 7♠ 9♣ J♦
        Server("{'cmd':20,'tA':60000,'20':[48,50,1,19,8,49,51,45,18,10,24,33,42]}");
        Host.Handle("wait 2");
        // Both five-card rows hold a pair of kings. The next cards, A in chi đầu against Q in chi
        // giữa, decide, so chi đầu stays the stronger row.
        Assert.Equal(new[] { "Đôi", "Đôi", "Mậu thầu" }, Rows(vc));
    }
}
