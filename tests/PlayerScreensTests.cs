/*
 * Tests drive each lobby screen through the Host harness, starting from the state Login would
 * leave. Open writes that state into the static User, Save and GameInfo fields, starts the
 * SelectZone scene with its output captured, then runs the one command that opens the screen. Each
 * test then feeds server replies through Plugin and reads the last PluginRequest recorded by
 * Host.Server through Sent, To and Cmd. Labels are checked by child index, and every test ends
 * with NoErrors. Because all of this state is static, each test depends on Open resetting it
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Telsarex.Electroserver5.Api;
using UnityEngine;
using Xunit;

// The player's screens, each opened from the lobby as the program opens it: TTCN, Friends, DoiThuong, ExpLevel,
// the help panel, the lucky wheel VongQuayGiaiDen.
public class PlayerScreensTests
{
    /// <summary>
    /// Replaced by each Open, so NoErrors and every helper see only the lines captured since the
    /// latest Open.
    /// </summary>
    static List<string> output;

    // What Login leaves (the player, the config's support phone and mail), then what opens the screen.
    static void Open(string line)
    {
        // The money string is what the screens later show with separators, for example "250,000 $"
        // on the TTCN screen.
        User.userName = "An"; User.money = "250000"; User.level = 3; User.charing = "1";
        User.numberSupport = "0901234567"; User.email = "hotro@example.vn"; Save.strNotify = "Chào mừng";
        // Zone 1 and room 2 are what the wheel test expects on its buy request. A bet of 0 lets
        // that purchase through until a test raises betMoney and the ten-times-bet check refuses
        // it.
        GameInfo.gameName = string.Empty; GameInfo.betMoney = 0; GameInfo.zoneID = 1; GameInfo.roomID = 2;
        output = new List<string>();
        // Passing output.Add as the sink puts every line the host writes into the list that
        // NoErrors inspects.
        Host.Start("SelectZone", output.Add);
        Do(line);
        // The host advances 0.1 seconds after the opening command, so tests can check the first
        // request right away, such as cmd 38 for the friends list.
        Do("wait 0.1");
    }

    static void Do(string line) => Host.Handle(line);
    static void Plugin(string name, params string[] json) { foreach (string j in json) Do("plugin " + name + " " + j); }
    static string Mess => PelviRexMess.instance.lblMess.GetComponent<UILabel>().text;
    /// <summary>
    /// Takes the last PluginRequest and skips any later request of another type. Enumerable.Last
    /// throws if no plugin request was ever sent.
    /// </summary>
    static EsObject Sent => ((PluginRequest)Host.Server.Requests.Last(r => r is PluginRequest)).Parameters;
    static string To => ((PluginRequest)Host.Server.Requests.Last(r => r is PluginRequest)).PluginName;
    static int Cmd => Sent.getInteger("cmd");
    /// <summary>
    /// Pairs the command with parameter "86", which the friends tests compare with the name of the
    /// player the request is about.
    /// </summary>
    static (int, string) Asked => (Cmd, Sent.getString("86"));
    /// <summary>
    /// Scans every recorded request, not just the last one. Requests without a "cmd" get the
    /// fallback 0 and so match no real command.
    /// </summary>
    static bool SentCmd(int cmd) => Host.Server.Requests.Any(r => r is PluginRequest p && p.Parameters.getInteger("cmd", 0) == cmd);
    static UILabel Label(GameObject go, int child) => go.transform.GetChild(child).GetComponent<UILabel>();
    /// <summary>
    /// Joins the chosen children's texts with "|" so a whole row compares as one string, in the
    /// order the indexes are given.
    /// </summary>
    static string Labels(GameObject go, params int[] children) => string.Join("|", children.Select(i => Label(go, i).text));
    static GameObject Child(GameObject go, int i) => go.transform.GetChild(i).gameObject;
    static GameObject[] Children(GameObject go) => go.transform.Cast<Transform>().Select(t => t.gameObject).ToArray();
    /// <summary>
    /// Clicks through UIButton.OnClick instead of a host command, then waits 0.05 so the click's
    /// effects are in place before the test reads them.
    /// </summary>
    static void Press(GameObject go, int child) { Child(go, child).GetComponent<UIButton>().OnClick(); Do("wait 0.05"); }
    /// <summary>
    /// Only lines starting with "!" count as errors here. The poker tests look for "! " with a
    /// space.
    /// </summary>
    static void NoErrors() => Assert.DoesNotContain(output, l => l.StartsWith("!"));

    [Fact]
    public void TTCNShowsThePlayersInfoFromTheServerAndTheAnswerToAChange()
    {
        Open("click SelectZoneVC.clickUserInfo");
        TTCN t = Host.Get<TTCN>();
        GameObject info = t.traf_viewEditInfor.gameObject;
        // The gold label shows the seeded 250000 formatted as "250,000 $".
        Assert.Equal(("An", "250,000 $", "3"), (t.lb_username.text, t.lb_gold.text, t.lb_lev.text));
        Do("wait 1");
        // The info request, cmd 507 to UpdateUserInfoPlugin, is checked only after a full second
        // has passed.
        Assert.Equal(("UpdateUserInfoPlugin", 507), (To, Cmd));
        // The reply fills the edit panel's children 0 to 4 from keys 31, 33, 34, 35 and 32 in that
        // order. That is why key 32 ends last in the expected string.
        Plugin("UpdateUserInfoPlugin", """{"cmd":507,"31":"An Nguyen","33":1990,"34":"0123","35":"0901","32":"a@b.vn"}""");
        Assert.Equal("An Nguyen|1990|0123|0901|a@b.vn", Labels(info, 0, 1, 2, 3, 4));
        // A 508 reply with "62":1 shows the success message, and the screen sends 507 again to
        // reload the data.
        Plugin("UpdateUserInfoPlugin", """{"cmd":508,"62":1}""");
        Assert.Equal(("Cập nhật thông tin thành công.", 507), (Mess, Cmd));   // and asks again
        Do("click TTCN.onBack");
        Assert.Equal("SelectZone", Application.loadedLevelName);
        NoErrors();
    }

    [Fact]
    public void TTCNChecksTheNewPasswordBeforeSendingItAndShowsTheServersErrors()
    {
        Open("click SelectZoneVC.clickUserInfo");
        Do("click TTCN.onChangePass");
        // Each case types a current password into child0 and the new one into child1 and child2.
        // Empty new passwords and mismatched ones are both refused on the screen with their own
        // message.
        foreach (var (typed, again, mess) in new[] { ("", "", "Nhập thiếu thông tin."), ("xyz1", "xyz2", "Pass nhập lại không đúng.") })
        {
            foreach (string field in new[] { "child0 abc", "child1 " + typed, "child2 " + again })
                Do("type traf_viewChangePass/" + field);
            Do("click TTCN.onConfirmChangePass");
            Assert.Equal(mess, Mess);
        }
        // Neither refused case reached the server, because no request with cmd 509 was ever
        // recorded.
        Assert.False(SentCmd(509));
        // The 509 reply is fed without any request having been sent, so the success message comes
        // from the reply alone.
        Plugin("UpdateUserInfoPlugin", """{"cmd":509,"69":1}""");
        Assert.Equal("Cập nhật mật khẩu thành công.", Mess);
        // Server errors arrive as cmd 4 with an "ec" code. Code 65 maps to the invalid-password
        // message.
        Plugin("UpdateUserInfoPlugin", """{"cmd":4,"ec":65}""");
        Assert.Equal("Mật khẩu không hợp lệ.", Mess);
        NoErrors();
    }

    [Fact]
    public void TTCNSendsTheTypedNamePhoneMailAndPasswordChange()
    {
        Open("click SelectZoneVC.clickUserInfo");
        Do("wait 1");
        Plugin("UpdateUserInfoPlugin", """{"cmd":507,"31":"An Nguyen","33":1990,"34":"0123","35":"0901","32":"a@b.vn"}""");
        Do("click TTCN.onEditInformation");
        // Only the name, phone and mail are retyped. The year and child2 keep the values the 507
        // reply put there.
        foreach (string typed in new[] { "child0 Nguyen Van An", "child3 0909111222", "child4 an@mail.vn" })
            Do("type traf_viewEditInfor/" + typed);
        Do("click TTCN.onConfirmChangeInfor");
        EsObject data = Sent.getEsObject("data");
        // The 508 data maps "1" to the name, "2" to the year as an integer, "3" to child2, "5" to
        // the phone and "4" to the mail. The untouched 1990 and "0123" are sent back unchanged.
        Assert.Equal((508, "Nguyen Van An", 1990, "0123", "0909111222", "an@mail.vn"),
            (Cmd, data.getString("1"), data.getInteger("2"), data.getString("3"), data.getString("5"), data.getString("4")));
        Do("click TTCN.onChangePass");
        foreach (string typed in new[] { "child0 abc", "child1 xyz1", "child2 xyz1" })
            Do("type traf_viewChangePass/" + typed);
        Do("click TTCN.onConfirmChangePass");
        // Lowercase hex of the MD5 of the UTF-8 bytes. The request must carry these hashes of the
        // current and new passwords, never the typed text.
        string Md5(string s) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant();
        Assert.Equal((509, Md5("abc"), Md5("xyz1")), (Cmd, Sent.getString("1"), Sent.getString("2")));
        NoErrors();
    }

    // A row of the friends table: 0 number, 1 name, 2 money, 3 accept, 4 remove or cancel, 5 VIP mark.
    static GameObject[] Rows => Children(Host.Get<Friends>().tb_list);

    [Fact]
    public void FriendsShowsEachListAndSendsRemoveAcceptAndCancelUpdatingTheList()
    {
        Open("click SelectZoneVC.SendFriends");
        // Opening the screen asks BuddyManagerPlugin for the friends list, cmd 38, with no click
        // needed.
        Assert.Equal(("BuddyManagerPlugin", 38), (To, Cmd));
        // These replies carry the command under "1" instead of "cmd", with the list under "2".
        // Each entry's "3" object holds the money as "1" and the VIP flag as "3".
        Plugin("BuddyManagerPlugin", """{"1":38,"2":[{"1":"Binh","3":{"1":"1200","3":true}},{"1":"Chi","3":{"1":"50","3":false}}]}""");
        // Column 0 is the 1-based position in the list, not a field of the reply. Money "1200"
        // shows as "1,200 $".
        Assert.Equal(new[] { "1|Binh|1,200 $", "2|Chi|50 $" }, Rows.Select(r => Labels(r, 0, 1, 2)));
        // The VIP sprite is enabled only on the row whose flag is true.
        Assert.True(Child(Rows[0], 5).GetComponent<UISprite>().enabled && !Child(Rows[1], 5).GetComponent<UISprite>().enabled);
        // Button 4 on a friend row removes that friend, sending cmd 35 with the friend's name.
        Press(Rows[1], 4);
        Assert.Equal((35, "Chi"), Asked);
        // The 35 reply shows the message naming the removed friend and asks for list 38 again.
        // With no new list fed, the table stays empty.
        Plugin("BuddyManagerPlugin", """{"1":35,"2":"Chi","3":"An"}""");
        Assert.Equal(("Bạn đã hủy kết bạn với Chi", 38), (Mess, Cmd));
        Assert.Empty(Rows);

        Do("click Friends.onClickListInvitedFriends \"tabRequests\" \"tabFriends\"");
        // Switching to the invitations tab requests a different list, cmd 39.
        Assert.Equal(39, Cmd);
        Plugin("BuddyManagerPlugin", """{"1":39,"2":[{"1":"Dung","3":{"1":"7"}},{"1":"Em","3":{"1":"9"}}]}""");
        // Button 3 on an invitation row accepts it, sending cmd 37.
        Press(Rows[0], 3);
        Assert.Equal((37, "Dung"), Asked);
        Plugin("BuddyManagerPlugin", """{"1":37,"2":"Dung","3":"Dung"}""");
        Assert.Equal(("Bạn đã gửi lời mời kết bạn tới Dung", 39), (Mess, Cmd));
        // Each 39 reply rebuilds the table, so this one-entry list leaves exactly one row for
        // Rows.Single.
        Plugin("BuddyManagerPlugin", """{"1":39,"2":[{"1":"Em","3":{"1":"9"}}]}""");
        // On an invitation row, button 4 cancels rather than removes, sending cmd 36.
        Press(Rows.Single(), 4);
        Assert.Equal((36, "Em"), Asked);
        Plugin("BuddyManagerPlugin", """{"1":36,"2":"Em","3":"Em"}""");
        Assert.Equal("Bạn đã hủy lời mời kết bạn với Em", Mess);
        Assert.Empty(Rows);
        Do("click Friends.onBack");
        Assert.Equal("SelectZone", Application.loadedLevelName);
        NoErrors();
    }

    static DoiThuongVC D => Host.Get<DoiThuongVC>();
    static GameObject[] Prizes => Children(D.gridTuyen);
    /// <summary>
    /// A cmd 502 list for category "27":1. Each prize has id "1", name "2" and the values "3" and
    /// "4", which the rows show as VNĐ and $.
    /// </summary>
    const string Cards = """{"cmd":502,"27":1,"64":[{"1":11,"2":"Viettel","3":"100000","4":"120000"},{"1":12,"2":"Mobi","3":"50000","4":"60000"}]}""";

    [Fact]
    public void DoiThuongShowsThePrizesAndExchangesOneForTheTypedPhone()
    {
        Open("click SelectZoneVC.SendDoiThuong");
        // Opening the screen requests category 1 straight away.
        Assert.Equal(("CashoutPlugin", 502, 1), (To, Cmd, Sent.getInteger("27")));
        Plugin("CashoutPlugin", Cards);
        // Children 1, 2 and 3 show "3" as VNĐ, "4" as $ and then the name, so "100000" becomes
        // "100,000 VNĐ".
        Assert.Equal(new[] { "100,000 VNĐ|120,000 $|Viettel", "50,000 VNĐ|60,000 $|Mobi" }, Prizes.Select(p => Labels(p, 1, 2, 3)));
        Do("click DoiThuongVC.clickHuongDan");                  // the history, then back to the cards
        Assert.Equal(501, Cmd);
        Plugin("CashoutPlugin", """{"cmd":501,"64":[{"68":"01/06","71":"Viettel 100000"}]}""");
        // After the history, SendListCard asks for the cards again, so the same list is fed once
        // more before choosing.
        Do("click DoiThuongVC.SendListCard");
        Plugin("CashoutPlugin", Cards);
        // Button 0 of the second prize opens panelDoi. Its label 3 quotes that prize's "4" price,
        // 60,000, and its name.
        Press(Prizes[1], 0);
        Assert.Equal("Bạn có chắc chắn muốn đổi 60,000 Vàng \n lấy  gói vật phẩm Mobi?", Label(D.panelDoi, 3).text);
        Do("type tfSdt 0909888777");
        Do("click DoiThuongVC.clickXacNhan");
        // The exchange, cmd 500, carries an empty "1", the typed phone in "2" and the chosen
        // prize's id 12 in "3".
        Assert.Equal((500, "", "0909888777", 12), (Cmd, Sent.getString("1"), Sent.getString("2"), Sent.getInteger("3")));
        // Key "6" of the reply is the new balance, "190000". It shows as "190,000 $", and the
        // phone field is cleared.
        Plugin("CashoutPlugin", """{"cmd":500,"6":"190000"}""");
        Assert.True(D.panelDoithanhcong.activeSelf && !D.panelDoi.activeSelf);
        Assert.StartsWith("Chúc mừng bạn đã đổi thưởng thành công gói Mobi.", D.lbDoithanhcong.text);
        Assert.Equal(("190,000 $", ""), (D.lblMoney.text, D.tfSdt.value));
        Do("click DoiThuongVC.clickHuongDan");                  // asks again, for the new exchange
        Assert.Equal(501, Cmd);
        Do("click DoiThuongVC.clickDthoai");
        // The phone tab asks for category 2 through the same cmd 502 with a different "27".
        Assert.Equal((502, 2), (Cmd, Sent.getInteger("27")));
        Plugin("CashoutPlugin", """{"cmd":502,"27":2,"64":[{"1":21,"2":"Galaxy S6","3":"9000000","4":"11000000"}]}""");
        // A one-prize list leaves exactly one row. Large values keep grouping, so 9000000 shows as
        // "9,000,000 VNĐ".
        Assert.Equal("9,000,000 VNĐ|11,000,000 $|Galaxy S6", Labels(Prizes.Single(), 1, 2, 3));
        Do("click DoiThuongVC.back");
        Assert.Equal("SelectZone", Application.loadedLevelName);
        NoErrors();
    }

    [Fact]
    public void DoiThuongSendsABankTransferForTheChosenItem()
    {
        Open("click SelectZoneVC.SendDoiThuong");
        Do("click DoiThuongVC.SendListItemChuyenKhoan");
        // Bank transfers are category 3 of the same list request.
        Assert.Equal((502, 3), (Cmd, Sent.getInteger("27")));
        Plugin("CashoutPlugin", """{"cmd":502,"27":3,"64":[{"1":31,"2":"1tr","3":"1","4":"1"},{"1":32,"2":"2tr","3":"2","4":"2"}]}""");
        // In this category a prize opens the ChuyenKhoanScript panel instead of the phone
        // confirmation.
        Press(Prizes[1], 0);
        Assert.True(ChuyenKhoanScript.instance.gameObject.activeSelf);
        foreach (string typed in new[] { "tfChuTaiKhoan NGUYEN VAN AN", "tfSoTaiKhoan 0123456789", "tfNganHang VCB", "tfChiNhanh Ha Noi", "tfDienThoai 0909888777" })
            Do("type " + typed);
        Do("click ChuyenKhoanScript.clickXacNhan");
        EsObject data = Sent.getEsObject("data");
        Assert.Equal(("CashoutPlugin", 500), (To, Cmd));
        // The transfer's "data" maps "1" to category 3, "4" to item id 32, "3" to the phone, "5"
        // to the account number, "6" to the holder, "7" to the bank and "8" to the branch.
        Assert.Equal((3, 32, "0909888777", "0123456789", "NGUYEN VAN AN", "VCB", "Ha Noi"),
            (data.getInteger("1"), data.getInteger("4"), data.getString("3"), data.getString("5"), data.getString("6"), data.getString("7"), data.getString("8")));
        Plugin("CashoutPlugin", """{"cmd":500,"6":"10000"}""");
        Assert.StartsWith("Chúc mừng bạn đã đổi thưởng thành công gói 2tr.", D.lbDoithanhcong.text);
        // The reply's balance "10000" replaces the shown money as "10,000 $".
        Assert.Equal("10,000 $", D.lblMoney.text);
        NoErrors();
    }

    [Fact]
    public void DoiThuongAsksForThePhoneAndShowsWhyTheServerRefused()
    {
        Open("click SelectZoneVC.SendDoiThuong");
        Plugin("CashoutPlugin", Cards);
        Press(Prizes[0], 0);
        // Confirming with an empty phone field is stopped on the screen with a message, and no 500
        // is sent.
        Do("click DoiThuongVC.clickXacNhan");
        Assert.Equal("Mời bạn nhập số điện thoại!", Mess);
        Assert.False(SentCmd(500));
        // With ec 61, the amount shown comes from the reply's "remain", formatted as 50,000. Any
        // other code, such as 99, gets the generic exchange error, and a 502 list with no "64"
        // shows the no-items message.
        foreach (var (json, mess) in new[] { ("""{"cmd":4,"ec":61,"remain":50000}""", "Lỗi : Bạn cần phải có tối thiểu 50,000 $ sau khi đổi thưởng."),
            ("""{"cmd":4,"ec":85}""", "Không đủ level để thực hiện đổi thưởng"), ("""{"cmd":4,"ec":99}""", "Lỗi đổi thưởng. "),
            ("""{"cmd":502,"27":4}""", "Chưa có vật phẩm ở mục này, vui lòng liên hệ hỗ trợ !") })
        {
            Plugin("CashoutPlugin", json);
            Assert.Equal(mess, Mess);
        }
        NoErrors();
    }

    [Fact]
    public void ExpLevelShowsThePlayerAndNoticesAndGoesBackToTheLastScene()
    {
        Open("click SelectZoneVC.SendExp");
        ExpLevel e = Host.Get<ExpLevel>();
        // The notice comes from Save.strNotify, and the support label prefixes the support number
        // seeded by Open.
        Assert.Equal(("An", "250,000 $", "Chào mừng", "HỖ TRỢ : 0901234567"), (e.lblUseName.text, e.lblMoney.text, e.lbNotify.text, e.lbSupport.text));
        // Opening the screen sets Save.urlWeb to the levels' page.
        Assert.Equal("http://game-portal.example/inapp/exp", Save.urlWeb);   // the levels' page
        // A private message from Admin replaces the notice text with the message body.
        Do("private Admin Binh vừa đổi thưởng");
        Assert.Equal("Binh vừa đổi thưởng", e.lbNotify.text);
        Do("click ExpLevel.back");
        Assert.Equal("SelectZone", Application.loadedLevelName);
        NoErrors();
    }

    [Fact]
    public void TheHelpPanelsButtonsOpenViberDialSupportAndWriteToSupport()
    {
        Open("click SelectZoneVC.SendExp");
        Do("click ExpLevel.clickHelp");
        // All three buttons are pressed in one go. Only the first two open URLs.
        foreach (string button in new[] { "bt_viber", "bt_whatapp", "bt_mail" })
            Do("click Help.ButtonDown \"" + button + "\"");
        // The dial URL is built from User.numberSupport, so changing the seeded number changes it.
        Assert.Equal(new[] { "viber://", "tel://0901234567" }, PlayerLoop.OpenedUrls);
        UM_ShareUtility.Mail mail = UM_ShareUtility.SentMails.Last();
        // The mail button sends a mail with empty subject and body, addressed to the support mail
        // seeded by Open.
        Assert.Equal(("", "", "hotro@example.vn"), (mail.Subject, mail.Body, mail.Recipient));
        NoErrors();
    }

    // The lobby gets the wheel's packs (LuckyCyclePlugin 706) and loads the wheel, which asks for the turns left.
    static VongQuayGiaiDenVC Wheel()
    {
        // The 706 reply itself is the opening command. Its three packs, of 1, 5 and 10 turns, fill
        // the three buy buttons in order.
        Open("""plugin LuckyCyclePlugin {"cmd":706,"packs":[{"n":"p1","quantity":1,"gold":"1000"},{"n":"p5","quantity":5,"gold":"4500"},{"n":"p10","quantity":10,"gold":"8000"}]}""");
        return Host.Get<VongQuayGiaiDenVC>();
    }

    [Fact]
    public void WheelSellsTurnsSpinsToThePrizeTheServerChoseAndShowsOthersPrizes()
    {
        VongQuayGiaiDenVC w = Wheel();
        // Labels 0 and 2 of a buy button show the pack's turn count and gold. _btMua3 gets the
        // third pack, not a pack of 3.
        Assert.Equal(("1 LƯỢT|1000 V", "10 LƯỢT|8000 V"), (Labels(w._btMua1, 0, 2), Labels(w._btMua3, 0, 2)));
        Assert.Equal(("LuckyCyclePlugin", 703), (To, Cmd));
        // Key "81" carries the turns left.
        Plugin("LuckyCyclePlugin", """{"cmd":703,"81":"0"}""");
        Do("click VongQuayGiaiDenVC.clickMua2");
        // The purchase goes to NodePlugin rather than LuckyCyclePlugin, with the zone and room
        // that Open put in GameInfo. It names the second pack, "p5".
        PluginRequest buy = (PluginRequest)Host.Server.Requests.Last();
        Assert.Equal(("NodePlugin", 705, "p5", 1, 2), (buy.PluginName, Cmd, Sent.getString("n"), buy.ZoneId, buy.RoomId));
        Plugin("LuckyCyclePlugin", """{"cmd":705,"turns":"5","6":"245500"}""");
        // The turn count comes from the reply's "turns", and its balance "245500" shows as
        // "245,500" with no currency sign.
        Assert.Equal(("Chúc mừng bạn có 5 lượt. Chúc may mắn!", "5", "245,500"), (Mess, Label(w._btLuotQuay, 0).text, w.lblMoney.text));
        Do("click VongQuayGiaiDenVC.clickQuay");
        Assert.Equal(704, Cmd);
        Plugin("LuckyCyclePlugin", """{"cmd":704,"turns":"4","27":1,"n":"10.000 V","code":3,"6":"255500"}""");
        // The spin button's collider stays off while the wheel turns, so a second spin cannot be
        // clicked.
        Assert.False(w._btQuay.GetComponent<BoxCollider>().enabled);
        Do("wait 1.6");
        // code 3 is the wheel's sector 1 (of ten, 36 degrees each), reached after 2000 degrees, give or take 5
        float off = ((w.go_banhxe.transform.localEulerAngles.z + 2000 + 36 * 1) % 360 + 360) % 360;
        Assert.True(off <= 5 || off >= 355, "wheel at " + w.go_banhxe.transform.localEulerAngles.z);
        Assert.Equal(("10.000 V", "Bạn nhận được 10.000 V", "255,500", "4"), (w.go_lb_result.GetComponent<UILabel>().text, Mess, w.lblMoney.text, Label(w._btLuotQuay, 0).text));
        // After a "27":1 prize, the spin button is enabled again and the special-prize panel stays
        // hidden.
        Assert.True(w._btQuay.GetComponent<BoxCollider>().enabled && !w.gO_VatPhamDacBiet.activeSelf);
        Plugin("LuckyCyclePlugin", """{"cmd":91,"u":"Binh","m":"Binh quay trúng GALAXY S6"}""");
        // A cmd 91 broadcast shows another player's win in the notice bar.
        Assert.True(w.goNotify.activeSelf && w.lbNotify.text == "Binh quay trúng GALAXY S6");
        Do("wait 10");
        // After ten seconds the notice bar is hidden again.
        Assert.False(w.goNotify.activeSelf);
        NoErrors();
    }

    [Fact]
    public void WheelSpecialPrizeAsksForThePhoneAndBuyingOrSpinningCanBeRefused()
    {
        VongQuayGiaiDenVC w = Wheel();
        Plugin("LuckyCyclePlugin", """{"cmd":703,"81":"1"}""");
        Do("click VongQuayGiaiDenVC.clickQuay");
        // Type "27":2 is the special prize that must be claimed with a phone number.
        Plugin("LuckyCyclePlugin", """{"cmd":704,"turns":"0","27":2,"n":"GALAXY S6","code":8}""");
        Do("wait 1.6");
        Assert.True(w.gO_VatPhamDacBiet.activeSelf);
        Assert.StartsWith("Xin chúc mừng bạn đã quay thưởng trúng \nGALAXY S6\n", w.contentVpdb.text);
        // Claiming with no phone typed is refused on the screen with a message.
        Do("click VongQuayGiaiDenVC.sendXacNhanVpdb");
        Assert.Equal("Mời bạn nhập số điện thoại!", Mess);
        Do("click VongQuayGiaiDenVC.clickQuay");
        // Error 77 is the out-of-turns refusal.
        Plugin("LuckyCyclePlugin", """{"cmd":4,"ec":77}""");
        Assert.Equal("Bạn đã dùng hết lượt quay.", Mess);
        GameInfo.betMoney = 30000;   // away from "Vòng Quay Giải Đen" a turn must leave ten times the bet
        // The count is taken before the click so the check below can prove the refused purchase
        // sent nothing.
        int sent = Host.Server.Requests.Count;
        Do("click VongQuayGiaiDenVC.clickMua3");
        Assert.Equal(("Tiền còn lại sau mua phải lớn hơn 10 lần mức cược", sent), (Mess, Host.Server.Requests.Count));
        NoErrors();
    }
}
