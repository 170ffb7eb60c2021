/*
 * Walks the lobby (SelectZone) and the room list (SelectRoom) through the scripted Host. Start
 * seeds the player in room 1/2, loads a scene and waits; each test then clicks, types or slides
 * and feeds plugin answers. It checks labels and the requests recorded on Host.Server. Sent reads
 * the latest PluginRequest, skipping other request types, while Joined looks only at the very last
 * request. RoomList fills the static table list before Start loads SelectRoom, and each Start
 * replaces the output list, so NoErrors sees only lines from the latest start.
 */
using System.Collections.Generic;
using System.Linq;
using Telsarex.Electroserver5.Api;
using UnityEngine;
using Xunit;

public class LobbyTests
{
    /// <summary>
    /// Static and shared by every test; each Start replaces it.
    /// </summary>
    static List<string> output;

    // What Login leaves: the player, in the World room 1/2.
    static void Start(string scene, string money = "250000")
    {
        // Resets the static player and room fields that other tests change. The money string set
        // here is what the lobby's money label and the transfer slider work from.
        User.userName = "An"; User.money = money; User.level = 3; User.vip = 1; User.charing = "1";
        GameInfo.zoneID = 1; GameInfo.roomID = 2; Save.strBonusFirstLogin = string.Empty; Save.isAutoInvite = true;
        output = new List<string>();
        Host.Start(scene, output.Add);
        // Every test begins after these 1.2 simulated seconds.
        Do("wait 1.2");
    }

    // The room list as the lobby leaves it after joining channel 5/9: three tables (child, bet, players of 4).
    static void RoomList(int playersAtFirst, string money = "250000")
    {
        GameInfo.gameName = "ChinesePoker"; GameInfo.roomGroup = 0; GameInfo.listBanTrongPhong = new List<EsObject>();
        // Each tuple is child id, bet and players, and every table has "13" of 4, which the list
        // shows as the 4 in 2/4. "83" is ten times the bet as a string, so a bet of 500 gives
        // "5000".
        foreach (var (child, bet, players) in new[] { (11, 500, playersAtFirst), (12, 20000, 4), (13, 60000, 0) })
        {
            var room = new EsObject();
            room.setInteger("3", child); room.setInteger("b", bet); room.setInteger("4", players); room.setInteger("13", 4); room.setString("83", bet * 10 + "");
            GameInfo.listBanTrongPhong.Add(room);
        }
        Start("SelectRoom", money);
        // Set after Start, which writes 1/2 back; requests from the room list are expected with
        // zone 5 and room 9.
        GameInfo.zoneID = 5; GameInfo.roomID = 9;
    }

    static void Do(string line) => Host.Handle(line);
    static SelectZoneVC Z => Host.Get<SelectZoneVC>();
    static SelectRoomVC R => Host.Get<SelectRoomVC>();
    static string Label(GameObject go, int child) => go.transform.GetChild(child).GetComponent<UILabel>().text;
    static string Mess => PelviRexMess.instance.lblMess.GetComponent<UILabel>().text;
    /// <summary>
    /// Skips requests of other types, and throws if no plugin request has been sent.
    /// </summary>
    static PluginRequest Sent => (PluginRequest)Host.Server.Requests.Last(r => r is PluginRequest);
    /// <summary>
    /// Reads the integer stored under the given key, such as "cmd" or the table child id "3".
    /// </summary>
    static (string, int, int, int) Request(string key) => (Sent.PluginName, Sent.ZoneId, Sent.RoomId, Sent.Parameters.getInteger(key));
    /// <summary>
    /// Gives (0, 0) when the last request is not a JoinRoomRequest.
    /// </summary>
    static (int, int) Joined => Host.Server.Requests.Last() is JoinRoomRequest j ? (j.ZoneId, j.RoomId) : default;
    static GameObject[] Tables => R.gridRoom.transform.Cast<Transform>().Select(t => t.gameObject).ToArray();
    static void NoErrors() => Assert.DoesNotContain(output, l => l.StartsWith("!"));

    [Fact]
    public void LobbyShowsThePlayerAndPickingAGameJoinsItsChannelAndLoadsItsRoomList()
    {
        Start("SelectZone");
        // Money shows with separators and a dollar sign, and the level sits in the third child of
        // go_Exp.
        Assert.Equal(("An", "250,000 $", "3"), (Z.lblUseName.text, Z.lblMoney.text, Label(Z.go_Exp, 2)));
        Do("tap ChinesePoker/button");
        // Tapping a game asks NodePlugin in room 1/2 with cmd 105, and the game's name goes under
        // "z".
        Assert.Equal(("NodePlugin", 1, 2, 105), Request("cmd"));
        Assert.Equal("ChinesePoker", Sent.Parameters.getString("z"));
        // The answer's "1" and "2" become the zone and room of the JoinRoomRequest, 5 and 9.
        Do("""plugin NodePlugin {"cmd":105,"1":5,"2":9}""");
        Assert.Equal((5, 9), Joined);
        Do("join 5 9");
        // The table list comes from the game's own lobby plugin, and SelectRoom loads 0.1 s later.
        Do("""plugin LobbyChinesePokerPlugin {"300":400,"401":[{"3":11,"b":500,"4":2,"13":4,"83":"5000"},{"3":12,"b":20000,"4":0,"13":4,"83":"200000"}]}""");
        Do("wait 0.1");
        Assert.Equal("SelectRoom", Application.loadedLevelName);
        Assert.Equal(("ChinesePoker", 2), (R.lbGameName.text, Tables.Length));
        // Children 1 to 3 of a table entry hold its bet, its players over "13", and its "83".
        Assert.Equal(("500 $", "2/4", "5,000 $"), (Label(Tables[0], 1), Label(Tables[0], 2), Label(Tables[0], 3)));
        Do("click SelectRoomVC.joinchild1");
        // joinchild1 asks for the second table by its child id, 12, under "3".
        Assert.Equal(("NodePlugin", 5, 9, 12), Request("3"));
        NoErrors();
    }

    [Fact]
    public void UserInfoAndChangeInfoAndPasswordShowTheServersAnswers()
    {
        Start("SelectZone");
        Do("click SelectZoneVC.onClickChangeInfo");
        // Unlike the lobby's chat and game requests, this one goes to UpdateUserInfoPlugin with
        // zone and room 0.
        Assert.Equal(("UpdateUserInfoPlugin", 0, 0, 507), Request("cmd"));
        Do("""plugin UpdateUserInfoPlugin {"cmd":507,"35":"Nguyen An","32":"0900","36":"an@x.vn"}""");
        Transform info = Z.go_viewChangeInfo.transform;
        // The answer fills the first input from "35" and the third from "36".
        Assert.Equal(("Nguyen An", "an@x.vn"), (info.GetChild(0).GetComponent<UIInput>().value, info.GetChild(2).GetComponent<UIInput>().value));
        // Answers 508 and 509 with "62" of 1 show the info and password success texts.
        Do("""plugin UpdateUserInfoPlugin {"cmd":508,"62":1}""");
        Assert.Equal("Cập nhật thông tin thành công.", Mess);
        Do("click SelectZoneVC.onClickChangePass");
        // Opening the password panel hides the info panel.
        Assert.True(Z.go_viewChangePass.activeSelf && !info.gameObject.activeSelf);
        Do("""plugin UpdateUserInfoPlugin {"cmd":509,"62":1}""");
        Assert.Equal("Cập nhật mật khẩu thành công.", Mess);
        NoErrors();
    }

    [Fact]
    public void MoneyTransferSuggestsReceiversAndShowsTheSuccess()
    {
        Start("SelectZone");
        Do("click SelectZoneVC.clickChuyenTien");
        Do("type tfTenNguoiNhan bin");
        // sendGoiY sends the typed prefix under "110" as cmd 93.
        Do("click SelectZoneVC.sendGoiY \"\"");
        Assert.Equal(("RemittancePlugin", 93, "bin"), (Sent.PluginName, Sent.Parameters.getInteger("cmd"), Sent.Parameters.getString("110")));
        Do("""plugin RemittancePlugin {"cmd":93,"111":["binh","binh2"]}""");
        // The answer's names fill gridUserGoiY, and pressing the second entry's button copies
        // binh2 into tfTenNguoiNhan.
        Z.gridUserGoiY.transform.GetChild(1).GetChild(0).GetComponent<UIButton>().OnClick();
        Assert.Equal("binh2", Z.tfTenNguoiNhan.value);
        Do("slide _goSliderBet 0.2");
        // The slider scales my 250,000: 0.2 gives 50 K to send, and the receiver is shown 45 K,
        // nine tenths of it.
        Assert.Equal(("50 K", "45 K"), (Z._lbAllIn.GetComponent<UILabel>().text, Z.goTextMoneyNhan.GetComponent<UILabel>().text));
        Do("click SelectZoneVC.sendChuyenTien");
        // The transfer carries the receiver under "u" and the amount as an integer under "6".
        Assert.Equal(("RemittancePlugin", 91, "binh2", 50000), (Sent.PluginName, Sent.Parameters.getInteger("cmd"), Sent.Parameters.getString("u"), Sent.Parameters.getInteger("6")));
        // The answer's "105" replaces the money label with 200,000, and the success text is built
        // from the receiver and "107".
        Do("""plugin RemittancePlugin {"cmd":91,"102":"An","104":"binh2","105":"200000","107":"50000"}""");
        Assert.Equal("Bạn đã chuyển 50,000 tới binh2. \n Chúc bạn chơi game vui vẻ.", Label(Z.gO_ChuyenThanhCong.transform.GetChild(1).gameObject, 3));
        Assert.Equal("200,000 $", Z.lblMoney.text);
        Do("slide _goSliderBet 0.002");
        Do("click SelectZoneVC.sendChuyenTien");
        // Below a thousand the amount reads in dollars, 500 $, rather than in K.
        Assert.Equal(("500 $", 500), (Z._lbAllIn.GetComponent<UILabel>().text, Sent.Parameters.getInteger("6")));
        NoErrors();
    }

    [Fact]
    public void TheTransferShowsTheAmountReceivedToOneDecimal()
    {
        Start("SelectZone", "100000");
        Do("click SelectZoneVC.clickChuyenTien");
        // With 100,000 held, 0.07 sends 7,000 and shows nine tenths of it, 6,300, as 6.3 K.
        Do("slide _goSliderBet 0.07");
        Assert.Equal("6.3 K", Z.goTextMoneyNhan.GetComponent<UILabel>().text);
        // At 0.51 the amount is 51,000, and nine tenths of it, 45,900, reads 45.9 K.
        Do("slide _goSliderBet 0.51");
        Assert.Equal("45.9 K", Z.goTextMoneyNhan.GetComponent<UILabel>().text);
    }

    [Fact]
    public void GiftCodeChatAndLogoutReachTheServer()
    {
        Start("SelectZone");
        Do("type tfGiftCode TET2016");
        Do("click SelectZoneVC.sendGiftCode");
        Assert.Equal(("GiftCodePlugin", "TET2016"), (Sent.PluginName, Sent.Parameters.getString("giftCode")));
        // The answer's "81" goes into the message and "6" becomes the money label.
        Do("""plugin GiftCodePlugin {"cmd":601,"81":"10000","6":"260000"}""");
        Assert.Equal(("Chúc mừng bạn đã nhận được 10000 V từ GIFTCODE", "260,000 $"), (Mess, Z.lblMoney.text));

        Do("click SelectZoneVC.clickChatRoom");
        Do("type tfChatRoom chao ca nha");
        Do("click SelectZoneVC.sendContentChat");
        // Room chat goes through NodePlugin in room 1/2 as cmd 92.
        Assert.Equal(("NodePlugin", 1, 2, 92), Request("cmd"));
        // An incoming 92 adds a line to gridChatRoom with "u" and "109", and the input was cleared
        // when sending.
        Do("""plugin NodePlugin {"cmd":92,"u":"Binh","109":"chao An"}""");
        GameObject line = Z.gridChatRoom.transform.GetChild(0).gameObject;
        Assert.Equal(("Binh", "chao An", ""), (Label(line, 0), Label(line, 1), Z.tfChatRoom.value));

        Do("click SelectZoneVC.logout");
        Assert.IsType<LogOutRequest>(Host.Server.Requests.Last());
        NoErrors();
    }

    [Fact]
    public void LobbyInvitationIsRefusedOrAcceptedIntoTheTable()
    {
        Start("SelectZone");
        // The invitation is a private message with fields separated by |, and the popup names the
        // game and the sender.
        Do("private Binh invite|500|5|9|Binh|ChinesePoker|LobbyChinesePokerPlugin|ChinesePoker");
        Assert.Equal("Bạn đã nhận được lời mời chơi game Binh từ Binh", Label(Z.go_moichoi, 0));
        Do("click SelectZoneVC.notReciewInvite");
        Assert.False(Z.go_moichoi.activeSelf);
        // The second invitation comes five simulated seconds after the refusal.
        Do("wait 5");
        Do("private Cuong invite|500|5|9|Cuong|ChinesePoker|LobbyChinesePokerPlugin|ChinesePoker");
        Do("click SelectZoneVC.confirmInviteFromPlayer");
        // Accepting joins the zone 5 room 9 carried by the message and sets GameInfo.gameName.
        Assert.Equal(((5, 9), "ChinesePoker"), (Joined, GameInfo.gameName));
        Do("join 5 9");
        // After the join, cmd 111 with my own player loads the game's scene. The next plugin
        // request goes to 5/9, and arrPlayer then holds only me.
        Do("""plugin NodePlugin {"cmd":111,"p":{"5":"u1","u":"An","6":"250000","9":0}}""");
        Assert.Equal(("Binh", 5, 9), (Application.loadedLevelName, Sent.ZoneId, Sent.RoomId));
        Assert.Equal("An", GameInfo.arrPlayer.Single().userName);
        NoErrors();
    }

    [Fact]
    public void LobbyAndRoomListNavigationLoadsEachSceneAndKeepsTheLastScene()
    {
        // Each triple is the starting scene, the button to press and the scene expected to load.
        foreach (var (scene, click, level) in new[] { ("SelectZone", "SendTinTuc", "TinTuc"), ("SelectZone", "SendDoiThuong", "DoiThuong"),
            ("SelectZone", "SendExp", "ExpLevel"), ("SelectZone", "SendFriends", "Friends"), ("SelectZone", "clickUserInfo", "TTCN"),
            ("SelectRoom", "SendExp", "ExpLevel") })
        {
            Start(scene);
            // Cleared so that the assertion sees only what this click stores.
            Save.lastScene = null;
            Do("click " + (scene == "SelectZone" ? "SelectZoneVC." : "SelectRoomVC.") + click);
            Do("wait 0.1");
            // PlayerLoop.LoadedLevels records each load, and after 0.1 s its last entry is the
            // click's target.
            Assert.Equal(level, PlayerLoop.LoadedLevels.Last());
            Assert.Equal(click == "clickUserInfo" ? null : scene, Save.lastScene);   // TTCN goes back to SelectZone by itself
        }
        Start("SelectZone");
        // SendBxh loads nothing and only shows the not-ready text.
        Do("click SelectZoneVC.SendBxh");
        Assert.Equal("Tính năng này đang được hoàn thiện", Mess);
        foreach (string click in new[] { "clickHelp", "onClickSettings", "clickNapthe", "clickBack" })
            Do("click SelectZoneVC." + click);
        // The four clicks open help, the quit panel, and the settings and top-up popups.
        Assert.True(Z.gO_Help.activeSelf && Z.goQuitGame.activeSelf);
        Assert.True(PelviRexSetting.instance.gameObject.activeSelf && PelviRexNapThe.instance.gameObject.activeSelf);
        NoErrors();
    }

    [Fact]
    public void RoomListShowsEachLevelsTablesAndTheChosenTableLoadsItsGame()
    {
        // All three tables show until a level is picked.
        RoomList(2);
        Assert.Equal(3, Tables.Length);
        // clickVip keeps only the 60,000 table and turns its tab sprite on; clickBinhdan then
        // keeps only the 500 table.
        Do("click SelectRoomVC.clickVip");
        Assert.Equal(("60,000 $", "0/4"), (Label(Tables.Single(), 1), Label(Tables.Single(), 2)));
        Assert.Equal("sg_bt_tab_on", R.goVip.GetComponent<UIButton>().normalSprite);
        Do("click SelectRoomVC.clickBinhdan");
        Assert.Equal("500 $", Label(Tables.Single(), 1));
        // Pressing the table's first child button asks for child 11, just as joinchild0 does.
        Tables[0].transform.GetChild(0).GetComponent<UIButton>().OnClick();
        Assert.Equal(("NodePlugin", 5, 9, 11), Request("3"));
        // Another player's cmd 15 arrives before my 111, so that player comes first in arrPlayer.
        // The 111 then loads the Binh scene for the ChinesePoker game that RoomList set.
        Do("""plugin NodePlugin {"cmd":15,"5":"u2","u":"Binh","6":"30000","9":1}""");
        Do("""plugin NodePlugin {"cmd":111,"p":{"5":"u1","u":"An","6":"250000","9":0}}""");
        Assert.Equal("Binh", Application.loadedLevelName);
        Assert.Equal(new[] { "Binh", "An" }, GameInfo.arrPlayer.Select(p => p.userName));
        NoErrors();
    }

    [Fact]
    public void ATableEnteredFromTheRoomListShowsItsBetInItsTitle()
    {
        // Each row holds the game, its bet, the table's first message and the expected title.
        foreach (var (game, bet, answer, title) in new[] {
            ("TLMN_DemLa", 2000, """{"cmd":13,"b":2000,"16":3,"18":[{"5":"u1","u":"An","6":"250000","9":0,"11":true}]}""", "TLMN Đếm Lá - bàn 2,000 $"),
            ("Poker", 4000, """{"cmd":114,"16":1,"gD":{"b":4000,"mM":"40000","MM":"400000"}}""", "Poker - bàn 2,000/4,000 $") })
        {
            Start("SelectZone");
            Do($"click SelectZoneVC.MyClickFunction 0 \"{game}\"");
            // The bet reaches the table only through this room list, where "83" is again ten times
            // the bet.
            Do($$"""plugin NodePlugin {"300":400,"401":[{"3":11,"b":{{bet}},"4":2,"13":4,"83":"{{bet * 10}}"}]}""");
            Do("click SelectRoomVC.joinchild0");
            // TLMN answers with cmd 13 and "b", Poker with cmd 114 and "b" inside "gD". Poker's
            // title shows half the bet and then the bet, so 4000 reads 2,000/4,000.
            Do("plugin NodePlugin " + answer);
            Do("wait 0.5");
            Assert.Equal(title, Host.Object("title").GetComponent<UILabel>().text);
        }
        NoErrors();
    }

    [Fact]
    public void ALiengTableIsReachedFromTheLobbyWithItsWaitingPlayersInTheJoinAnswer()
    {
        Start("SelectZone");
        Do("click SelectZoneVC.MyClickFunction 0 \"Lieng\"");
        // Here the table update comes before my own join answer, with the waiting player in wP.
        // The scene still loads with the table's bet in its title.
        Do("""plugin NodePlugin {"cmd":951,"b":100,"16":1,"ps":[{"5":"u2","u":"Binh","6":"3000","9":2}],"wP":[{"5":"u4","u":"Dung","6":"900","9":3}]}""");
        Do("""plugin NodePlugin {"cmd":954,"p":{"5":"u1","u":"An","6":"5000","9":1}}""");
        Do("wait 0.5");
        Assert.Equal(("GameLieng", "Liêng - bàn 100 $"), (Application.loadedLevelName, Host.Object("title").GetComponent<UILabel>().text));
        NoErrors();
    }

    [Fact]
    public void QuickPlayOffersTheAffordableTablesAndLeavingGoesBackToTheLobby()
    {
        RoomList(0);
        // The first quick-play entry shows the 500 bet and is named after child 11.
        Assert.Equal(("500 $", "11"), (Label(R.goCroomArr[0], 0), R.goCroomArr[0].transform.GetChild(0).name));
        Assert.True(R.goAutoCreateRoom.activeSelf);
        Do("click SelectRoomVC.joinchild0");
        Assert.Equal(("NodePlugin", 5, 9, 11), Request("3"));
        // outPhong asks to leave with cmd 120 in room 5/9. The scene returns to SelectZone only on
        // the Host's leave event.
        Do("click SelectRoomVC.outPhong");
        Assert.Equal(("NodePlugin", 5, 9, 120), Request("cmd"));
        Do("leave");
        Assert.Equal("SelectZone", Application.loadedLevelName);

        // With 1,000 held, less than the smallest "83" of 5,000, auto-create is expected hidden
        // and the out-of-money panel shown.
        RoomList(0, "1000");
        Assert.False(R.goAutoCreateRoom.activeSelf);
        Assert.True(R.go_hetTien.activeSelf);
        NoErrors();
    }

    [Fact]
    public void RoomListInvitationsJoinTheTableOrTheInvitersRoom()
    {
        RoomList(2);
        // The room list opens with an invitation to the 500 table already in its popup.
        Assert.Equal("Bạn đã nhận được lời mời chơi phòng 500V", Label(R.go_moichoi, 0));
        Do("click SelectRoomVC.confirmInviteFromPlayer");
        // Accepting it asks for that table, child 11.
        Assert.Equal(("NodePlugin", 5, 9, 11), Request("3"));
        // A room-list invitation has fewer fields, and its popup names only the sender.
        Do("private Binh invite|500|7|3|Binh");
        Assert.Equal("Bạn đã nhận được lời mời chơi từ Binh", Label(R.go_moichoi, 0));
        Do("click SelectRoomVC.notReciewInvite");
        Assert.False(R.go_moichoi.activeSelf);
        Do("private Cuong invite|500|7|3|Cuong");
        Do("click SelectRoomVC.confirmInviteFromPlayer");
        // Accepting a player's invitation joins the zone 7 room 3 that it carries, rather than a
        // table.
        Assert.Equal((7, 3), Joined);
        NoErrors();
    }

    [Fact]
    public void EachScreenShowsItsMessageForAHarmlessMistake()
    {
        Start("SelectZone");
        // No request should go out for an empty receiver or an empty gift code.
        int sent = Host.Server.Requests.Count;
        Do("click SelectZoneVC.sendChuyenTien");
        Assert.Equal("Mời bạn nhập tên người nhận", Mess);
        Do("click SelectZoneVC.sendGiftCode");
        Assert.Equal("Mời bạn nhập mã giftcode!", Mess);
        Assert.Equal(sent, Host.Server.Requests.Count);
        // In the lobby, cmd 4 with ec 89 shows the table-full text and cmd 48 the not-enough-money
        // text.
        Do("""plugin NodePlugin {"cmd":4,"ec":89}""");
        Assert.Equal("Bàn chơi đã đầy.", Mess);
        Do("""plugin NodePlugin {"cmd":48}""");
        Assert.Equal("Bạn không đủ tiền để tham gia phòng.", Mess);

        RoomList(2);
        // On the room list, ec 82 gives the same table-full text.
        Do("""plugin NodePlugin {"cmd":4,"ec":82}""");
        Assert.Equal("Bàn chơi đã đầy.", Mess);
        Do("""plugin NodePlugin {"cmd":48}""");
        Assert.Equal("Bạn không đủ tiền để tham gia phòng.", Mess);
        NoErrors();
    }
}
