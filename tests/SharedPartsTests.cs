/*
 * Drives the parts shared by every table through Host: server messages go in as text commands, and
 * the checks read widget state and the requests the client queued in Host.Server.Requests. Begin
 * sets the static User and GameInfo values and starts scene Binh, while TienLen starts from
 * SelectZone and deals a hand. Static fields persist from test to test, so each entry point
 * overwrites the ones it needs. Every line the host writes is kept in output for Dispose to check.
 */
using System.Collections.Generic;
using System.Linq;
using Telsarex.Electroserver5.Api;
using UnityEngine;
using Xunit;

// The parts every table shows (chat, invitations, change of bet, results, loading overlays, turn timer, cards, popups),
// driven inside the Mậu Binh table (scene "Binh") or, where a hand is dealt, the Tiến Lên table ("TlmnDemLa"), through
// the host and the game-server stand-in. The tables' own tests cover sending a typed chat, accepting a new bet and the
// result rows' texts; these cover the parts' own rules.
public class SharedPartsTests : System.IDisposable
{
    /// <summary>
    /// Filled by the callback handed to Host.Start and checked in Dispose, which xUnit calls after
    /// each test, so an exception logged mid-test fails it even if every assert passed.
    /// </summary>
    readonly List<string> output = new List<string>();
    public void Dispose() => Assert.DoesNotContain(output, l => l.StartsWith("! "));   // no script threw on the way

    // What the lobby leaves for the table: me (u1, owner) and u2 sitting at a 1,000 table in zone 3, room 7.
    BinhVC Begin()
    {
        // These statics persist from earlier tests, so each field the table reads is set here,
        // including clearing the reconnect flag and any dealt-card event.
        User.uuid = "u1"; User.userName = "An"; User.charing = "0"; User.isReconnect = false;
        GameInfo.name_plugin_select = "LobbyChinesePokerPlugin"; GameInfo.gameName = "ChinesePoker";
        GameInfo.gameState = string.Empty; GameInfo.evInforDealCard = null; GameInfo.betMoney = 1000;
        GameInfo.zoneID = 3; GameInfo.roomID = 7; GameInfo.name_banchoi_select = "Bàn 7"; GameInfo.name_zone_select = "Binh";
        // Only u1 has isOwner set, which makes the local player the owner.
        GameInfo.arrPlayer = new List<Player> { new Player { uuid = "u1", userName = "An", money = "1000", isOwner = true },
            new Player { uuid = "u2", userName = "Binh", money = "2000", position = 1 } };
        // Runs 0.1 seconds of the player loop so the scene's scripts have started before the
        // controller is fetched.
        Host.Start("Binh", output.Add);
        PlayerLoop.Run(0.1f, Host.Frame);
        return Host.Get<BinhVC>();
    }

    /// <summary>
    /// Lets JSON be written with single quotes inside C# strings; every apostrophe is swapped, so
    /// no value may contain one.
    /// </summary>
    static void Server(string json) => Host.Handle("plugin NodePlugin " + json.Replace('\'', '"'));
    static string Text(GameObject go) => go.GetComponent<UILabel>().text;
    static string Mess => Text(PelviRexMess.instance.lblMess);

    // the empty seat Ghe3's invite button, as the player taps it
    static void Invite() { Host.Handle("tap Ghe3/goMoiChoi"); Host.Handle("wait 0.1"); }

    const string An = "{'5':'u1','u':'An','6':'50000','9':2,'11':true}", Binh = "{'5':'u2','u':'Binh','6':'30000','9':3}";

    // The Tiến Lên table entered as the program does (the zone list's button, then the join answer), my hand dealt.
    TienLenVC TienLen()
    {
        Host.Start("SelectZone", output.Add);
        (User.uuid, User.userName, GameInfo.evInforDealCard, GameInfo.evTurnNext) = ("u1", "An", null, null);
        Host.Handle("click SelectZoneVC.MyClickFunction 0 \"TLMN_DemLa\"");
        // The answer to the join sent by the zone button: a bet of 1,000 and both players. It is
        // followed by the start click and a 13-card deal.
        Server("{'cmd':13,'b':1000,'16':3,'88':[1000],'18':[" + An + "," + Binh + "]}");
        Host.Handle("click TienLenVC.batDau");
        Server("{'cmd':20,'20':[51,0,7,12,20,30,33,40,41,44,3,9,18]}");
        // 2.5 seconds lets the table finish laying out the dealt hand before tests read it.
        Host.Handle("wait 2.5");
        return Host.Get<TienLenVC>();
    }

    [Fact]
    public void AQuickChatButtonSendsItsNameAndASeatsBubbleHidesAfterItsTime()
    {
        BinhVC vc = Begin();
        Host.Handle("click BinhVC.clickChat");
        Host.Handle("click ButtonChat.OnClick");          // a quick-chat button, named after what it says
        // The chat is the newest request and carries zone 3 and room 7 from GameInfo.
        PublicMessageRequest sent = (PublicMessageRequest)Host.Server.Requests.Last();
        Assert.Equal(("Nhanh lên!", 3, 7), (sent.Message, sent.ZoneId, sent.RoomId));
        Assert.False(vc.goChat.activeSelf);

        Host.Handle("public u2 Xin chào");
        GameObject bubble = Host.Object("Ghe2").GetComponent<playView>().goTapChat;
        // Checking at 2.5 and again at 3.0 seconds places the bubble's display time between the
        // two.
        Host.Handle("wait 2.5");
        Assert.True(bubble.activeSelf);
        Host.Handle("wait 0.5");
        Assert.False(bubble.activeSelf);
    }

    [Fact]
    public void TheInviteListComesFromTheServerAndOnlyThoseStillTickedAreInvited()
    {
        Begin();
        Invite();
        PluginRequest asked = (PluginRequest)Host.Server.Requests.Last();
        // Opening the invite list first asks the server, under cmd 511, for the candidates for
        // this room.
        Assert.Equal((511, 3, 7), (asked.Parameters.getInteger("cmd"), asked.ZoneId, asked.RoomId));
        Server("{'cmd':511,'93':[{'5':'Chi','u':'Chi'},{'5':'Dung','u':'Dung'}]}");
        DanhSachMoiChoi list = Host.Get<DanhSachMoiChoi>();
        // Row i is child i of the grid. In each row, child 0 is the tick sprite and child 1 the
        // name label.
        Transform[] rows = Enumerable.Range(0, 2).Select(i => list.go_table.transform.GetChild(i)).ToArray();
        Assert.True(list.gameObject.activeSelf);
        Assert.Equal(new[] { "Chi", "Dung" }, rows.Select(r => r.GetChild(1).GetComponent<UILabel>().text));

        foreach (int i in new[] { 0, 1, 0 })               // tick Chi and Dung, untick Chi
            rows[i].GetComponent<UIButton>().OnClick();
        // Each click toggles a row, so the first row is off after two clicks and the second is on
        // after one.
        Assert.Equal(new[] { "lg_check_off", "lg_check_on" }, rows.Select(r => r.GetChild(0).GetComponent<UISprite>().spriteName));
        Host.Handle("click DanhSachMoiChoi.SendInvite");
        PrivateMessageRequest invite = (PrivateMessageRequest)Host.Server.Requests.Last();
        Assert.Equal(new[] { "Dung" }, invite.UserNames);
        // The invitation is one pipe-separated string built from the GameInfo values Begin set, in
        // this order: table name, zone, room, my user name, game name, plugin and zone name.
        Assert.Equal("invite|Bàn 7|3|7|An|ChinesePoker|LobbyChinesePokerPlugin|Binh", invite.Message);
        Assert.False(list.gameObject.activeSelf);

        Invite();                                          // again: Chi ticked, and the list closed
        Server("{'cmd':511,'93':[{'5':'Chi','u':'Chi'},{'5':'Dung','u':'Dung'}]}");
        list.go_table.transform.GetChild(0).GetComponent<UIButton>().OnClick();
        // hidden closes the list without sending anything.
        Host.Handle("click DanhSachMoiChoi.hidden");
        Invite();                                          // and opened anew: nobody ticked this time
        // The output count is taken before the answer so that only lines drawn for it are counted;
        // a second line for the same name would mean rows were added twice.
        int shown = output.Count;
        Server("{'cmd':511,'93':[{'5':'Chi','u':'Chi'},{'5':'Dung','u':'Dung'}]}");
        Assert.Single(output.Skip(shown), l => l.EndsWith(" = Dung"));   // drawn once
        Host.Handle("click DanhSachMoiChoi.SendInvite");
        Assert.Equal("Chọn người cần mời chơi.", Mess);
        // No new private message went out, so the last one is still the first invitation object.
        Assert.Same(invite, Host.Server.Requests.Last(r => r is PrivateMessageRequest));
    }

    [Fact]
    public void AFriendRequestAtTheTableZoomsItsPopupOpenAndPopupScriptZoomsItShut()
    {
        BinhVC vc = Begin();
        Server("{'1':34,'3':'Chi'}");                      // a notice (key 1) of type 34: Chi asks me
        Assert.True(vc.panel_askFriend.activeSelf);
        // Child 0 of the panel is its text, which takes the asker's name from key 3.
        Assert.Equal("Bạn đã nhận được lời mời kết bạn từ Chi", Text(vc.panel_askFriend.transform.GetChild(0).gameObject));
        Host.Handle("wait 0.3");
        // By 0.3 seconds the panel has grown to full scale on x.
        Assert.Equal(1f, vc.panel_askFriend.transform.localScale.x);

        Host.Handle("click PopupScript.HiddenSelf");      // its close button
        // Closing zooms out first, so the panel stays active until the 0.4-second wait has run.
        Assert.True(vc.panel_askFriend.activeSelf);
        Host.Handle("wait 0.4");
        Assert.False(vc.panel_askFriend.activeSelf);
    }

    [Fact]
    public void TheLoadingViewGivesUpAfterThirtySecondsDroppingTheConnectionForLoginUnlessTheAnswerCame()
    {
        Begin();
        PelviRexLoadView.instance.showLoading();
        // After this answer the view is hidden, and 31 seconds later the scene is still Binh, so
        // the timeout did not fire.
        Server("{'cmd':110}");                            // an answer: the table hides it
        Assert.False(PelviRexLoadView.instance.gameObject.activeSelf);
        Host.Handle("wait 31");
        Assert.Equal("Binh", Application.loadedLevelName);

        Host.Handle("click BinhVC.quytGame");             // asks to leave; the server never answers
        Host.Handle("wait 29");
        // At 29 seconds the overlay is still shown. One more second reaches 30, where it gives up,
        // loads Login and removes the PelviRexSocket object.
        Assert.True(PelviRexLoadView.instance.gameObject.activeSelf);
        Host.Handle("wait 1");
        Assert.Equal("Login", PlayerLoop.LoadedLevels.Last());
        Assert.Null(GameObject.Find("PelviRexSocket"));
    }

    [Fact]
    public void NobodyTickedOrTheSameBetOnlySaySoAndSendNothing()
    {
        BinhVC vc = Begin();
        Invite();
        EsObject none = new EsObject();                    // an empty list (JSON's [] would come as numbers)
        none.setInteger("cmd", 511);
        none.setEsObjectArray("93", new EsObject[0]);
        // Sent through Host.Server as a built EsObject so that the array really has no elements.
        Host.Server.SendPluginMessage("NodePlugin", none);
        Assert.Equal("Không tìm thấy người chơi !", Mess);
        Server("{'cmd':511,'93':[{'5':'Chi','u':'Chi'}]}");
        // A listed player who is not ticked gets the same message as an empty selection, and
        // nothing is sent.
        Host.Handle("click DanhSachMoiChoi.SendInvite");
        Assert.Equal("Chọn người cần mời chơi.", Mess);

        Host.Handle("click BinhVC.OnShowChangeBet");       // opens at the table's bet
        ChangeMucCuoc bet = Host.Get<ChangeMucCuoc>();
        // The slider starts at 0.3 for a 1,000 table, and the label formats the bet with a
        // thousands separator.
        Assert.Equal((0.3f, "1,000 $"), (bet.go_slider.GetComponent<UISlider>().value, Text(bet.lblMucCuoc)));
        Host.Handle("slide go_slider 0.25");               // a little off still means 1,000
        Host.Handle("click ChangeMucCuoc.OnSendToChangeBet");
        Assert.Equal("Bạn đang ở trong phòng có mức cược này rồi !", Mess);
        Assert.Single(Host.Server.Requests);               // only the invite list was asked for
    }

    [Fact]
    public void TheTurnTimerEmptiesAsTheTurnRunsAndStaysEmptyOnceTheTurnMoves()
    {
        TienLen();
        UISprite mine = Host.Object("Ghe1").GetComponent<playView>().goTuRound.GetComponent<UISprite>();
        UISprite his = Host.Object("Ghe2").GetComponent<playView>().goTuRound.GetComponent<UISprite>();
        // cmd 40 names the player whose turn it is, under key 7.
        Server("{'cmd':40,'7':'u1'}");
        Host.Handle("wait 5");
        // 0.75 after 5 seconds fits a 20-second turn counted down evenly: 1 - 5/20 = 0.75.
        Assert.Equal(0.75f, mine.fillAmount, 2);
        Server("{'cmd':40,'7':'u2'}");
        Host.Handle("wait 5");
        // When the turn moves to u2, my ring is emptied rather than paused, and u2's starts full.
        Assert.Equal(0f, mine.fillAmount);
        Assert.Equal(0.75f, his.fillAmount, 2);
    }

    [Fact]
    public void ATouchedCardLiftsAndDropsAndADragPastItsNeighbourTakesItsPlace()
    {
        TUPhom hand = TienLen().mePhom.GetComponent<TUPhom>();
        // Indices 4 and 5 of the sorted hand are the 6 and the 7. In the deal they are card ids 12
        // and 18, which the card and drag commands use.
        TUCard six = hand.arrCards[4].GetComponent<TUCard>(), seven = hand.arrCards[5].GetComponent<TUCard>();
        Host.Handle("card 12");
        Host.Handle("card 18");
        Assert.Equal(100 / 3, six.transform.localPosition.y);      // a third of its height, in whole units
        // getArrCardPush lists the raised cards in the order they were touched.
        Assert.Equal(new[] { 12, 18 }, hand.getArrCardPush());
        Host.Handle("card 12");
        Assert.Equal(0f, six.transform.localPosition.y);
        Assert.Equal(new[] { 18 }, hand.getArrCardPush());
        // resetCardPush lowers every raised card; after 0.2 seconds the 7 is back at 0 and nothing
        // is listed.
        hand.resetCardPush();
        Host.Handle("wait 0.2");
        Assert.Equal((0f, 0), (seven.transform.localPosition.y, hand.getArrCardPush().Length));

        Vector3 sixAt = six.currentPosLocal, sevenAt = seven.currentPosLocal;
        Host.Handle("drag 12 18");                         // dragged onto the 7
        Host.Handle("wait 0.2");
        // The dragged pair swap both x position and depth: the 6 takes the 7's x and depth 5, and
        // the 7 takes the 6's x and depth 4.
        Assert.Equal((sevenAt.x, 5), (six.transform.localPosition.x, six.depthCard));
        Assert.Equal((sixAt.x, 4), (seven.transform.localPosition.x, seven.depthCard));
    }

    [Fact]
    public void ResultRowsColourTheWinnerGoldAndLayEachHand()
    {
        TienLenVC vc = TienLen();
        Server("{'cmd':27,'18':[{'5':'u1','u':'An','6':'52000','40':'2000','44':[]},{'5':'u2','u':'Binh','6':'28000','40':'-2000','44':[1,5]}]}");
        KetQua won = vc.arrKetQuaView[0].GetComponent<KetQua>(), lost = vc.arrKetQuaView[1].GetComponent<KetQua>();
        // The winner's money is gold (242, 211, 0) and the loser's grey (167, 169, 172). The
        // Color32 values are cast to Color to match the label.
        Assert.Equal(((Color)new Color32(242, 211, 0, 255), (Color)new Color32(167, 169, 172, 255)), (won.lblMoney.color, lost.lblMoney.color));
        // The loser's remaining ids 1 and 5 are laid out as the cards 3t and 4t.
        Assert.Equal(new[] { "3t", "4t" }, lost.goPhom.GetComponent<TUPhom>().arrCards.Select(c => c.GetComponent<TUCard>().nameCard));
    }

    [Fact]
    public void TheWheelAtATableSellsATurnAndSpinsToThePrize()
    {
        Host.Start("SelectZone", output.Add);
        (User.uuid, User.userName, User.money) = ("u1", "An", "250000");
        Host.Handle("click SelectZoneVC.MyClickFunction 0 \"TLMN_DemLa\"");
        // The room list has one table at a bet of 1,000, and joinchild0 joins it.
        Server("{'300':400,'401':[{'3':11,'b':1000,'4':1,'13':4,'83':'10000'}]}");
        Host.Handle("click SelectRoomVC.joinchild0");     // the room list's table, at 1,000
        Server("{'cmd':13,'b':1000,'16':3,'18':[" + An + "]}");
        Host.Handle("click TienLenVC.clickVQGD");
        // Opening the wheel asks, under cmd 706, for its packs, and the answer is given on
        // LuckyCyclePlugin.
        Assert.Equal(706, ((PluginRequest)Host.Server.Requests.Last()).Parameters.getInteger("cmd"));
        Host.Handle("plugin LuckyCyclePlugin {\"cmd\":706,\"packs\":[{\"n\":\"p1\",\"quantity\":1,\"gold\":\"1000\"}]}");
        VongQuayGiaiDenVC wheel = Host.Get<VongQuayGiaiDenVC>();
        Host.Handle("click VongQuayGiaiDenVC.clickMua1");
        Assert.Equal("p1", ((PluginRequest)Host.Server.Requests.Last()).Parameters.getString("n"));
        // Buying answers with one turn and a balance of 249000, which is 250000 less the pack's
        // 1000.
        Host.Handle("plugin LuckyCyclePlugin {\"cmd\":705,\"turns\":\"1\",\"6\":\"249000\"}");
        Host.Handle("click VongQuayGiaiDenVC.clickQuay");
        Host.Handle("plugin LuckyCyclePlugin {\"cmd\":704,\"turns\":\"0\",\"27\":1,\"n\":\"10.000 V\",\"code\":3,\"6\":\"259000\"}");
        Host.Handle("wait 1.6");
        // After 1.6 seconds of spinning, the prize text shows and the money label takes the 259000
        // from the spin result, with separators.
        Assert.Equal(("Bạn nhận được 10.000 V", "259,000"), (Mess, wheel.lblMoney.text));
    }
}
