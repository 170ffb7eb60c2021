/*
 * Runs the lobby screen: it fills the header from the static User, Save and GameInfo state, wires
 * the game tiles, and drives side panels for money transfer, gift codes, profile edits, room chat
 * and play invitations. Start subscribes three PelviRexSocket events and OnDestroy removes them.
 * Plugin replies enter onPluginMessageEvent, which routes them by cmd and plugin name to the On
 * handlers. A tile click stores the chosen game in GameInfo and sends a join request. The
 * NodePlugin reply is then turned by an onListPlayer method into GameInfo.arrPlayer and gameState,
 * and for join commands that method loads the game's scene.
 */
using System.Linq;
using UnityEngine;
using System.Collections;
using log4net.Util;
using System.Collections.Generic;
using Telsarex.Electroserver5.Api;
using System;

public class SelectZoneVC : MonoBehaviour
{

    /// <summary>
    /// Invite targets start as the current selection in GameInfo when the component is created.
    /// onPrivateMessageEvent overwrites both from fields 6 and 7 of an invite, and
    /// confirmInviteFromPlayer copies them back into GameInfo before joining.
    /// </summary>
    string nameplugin_Invited = GameInfo.name_plugin_select;
    string nameZoneInvited_Invited = GameInfo.name_zone_select;
    public GameObject gridZonesGame;
    public GameObject gridChatRoom;
    public GameObject gridUserGoiY;
    public UIInput tfChatRoom;
    public UIInput tfTenNguoiNhan;

    public UIAtlas alltesTet;

    public UILabel lblUseName, lblMoney;
    /// <summary>
    /// Found by name in Start and used for every request and for the event subscriptions. Any
    /// method that sends before Start has run would find it null.
    /// </summary>
    private GameObject goSocket;
    public GameObject gO_User;
    public GameObject gO_Help;
    public GameObject gO_ChangeInfo;
    /// <summary>
    /// Slider fraction times the current balance. It is only used for the balance-after-transfer
    /// label; the amount actually sent is moneyBetGame.
    /// </summary>
    private float moneySendChuyen;

    public GameObject gO_GiftCode;
    public GameObject gO_NAPTIEN;
    public GameObject gO_CHUYENKHOAN;
    public GameObject gO_ChatRoom;
    public GameObject gO_DoiThuong;
    public GameObject gO_ChuyenTien;
    public GameObject gO_ChuyenThanhCong;
    public GameObject gO_GoiYTenChuyen;
    public UIInput tfGiftCode;
    public UILabel lbNotify;

    /// <summary>
    /// Copy of the table list from the last message whose key 300 equals 400.
    /// GameInfo.listBanTrongPhong is set to this same list instance.
    /// </summary>
    List<EsObject> listBanChoi;

    public GameObject go_btn_giftcode;

    public GameObject go_popupRegisterSuc;

    public GameObject go_btChangeInfo;
    public GameObject go_btChangePass;
    public GameObject go_btChangeAvar;
    public GameObject go_viewChangeInfo;
    public GameObject go_viewChangePass;

    /// <summary>
    /// 0, 1 or 2 for the password, info or avatar tab clicked most recently.
    /// </summary>
    private int typeButton = 0;

    public GameObject goNotify;


    //nhan loi moi khi nguoi ta lien he
    int zoneIDInvited = 0;
    /// <summary>
    /// Zone and room ids from fields 2 and 3 of the last accepted invite, used by
    /// confirmInviteFromPlayer for the join. zoneNameInvite holds field 5, the game code.
    /// </summary>
    int roomIDInvited = 0;
    string zoneNameInvite = "";

    /// <summary>
    /// Senders whose invites were already taken. A second invite from the same user name is ignored
    /// for the life of this component, because the list is only created in Start and only ever
    /// added to.
    /// </summary>
    List<string> listInvite;

    EsObject roomInvite;

    public GameObject go_moichoi;
    /// <summary>
    /// While true, onPrivateMessageEvent drops every private message. It is set after an accepted
    /// invite and cleared five seconds later by ActiveReciewInvite.
    /// </summary>
    bool isDeactiveReciewInvite = false;

    bool enterGame = false;

	public GameObject hotline;

    public GameObject goTextMoneyChuyen;
    public GameObject goTextUserChuyen;
    public GameObject goTextMoneyNhan;
    public GameObject _goSliderBet;
    public GameObject _lbAllIn;
    /// <summary>
    /// Lower end of the transfer slider; sliderChange maps the slider linearly from this value up
    /// to maxMoneyBet.
    /// </summary>
    private long minMoneyBet = 0;

    /// <summary>
    /// Slider amount after convertMoney or convertMoneyNhan has rounded it to one digit of its
    /// unit. sendChuyenTien sends it cast to int, and resetSlider puts it back to minMoneyBet.
    /// </summary>
    private float moneyBetGame = 0;
    /// <summary>
    /// Upper end of the slider. It is 10000 until clickChuyenTien replaces it with the current
    /// balance.
    /// </summary>
    long maxMoneyBet = 10000;
    /// <summary>
    /// Unit suffix and multiplier left behind by the last convertMoney or convertMoneyNhan call.
    /// Both methods write them, so they are scratch state, not settings.
    /// </summary>
    string nameDonvi = " $";
    int donvi = 0;
    /// <summary>
    /// Two-slot scratch array: slot 0 is set to 1 when the transfer panel opens, and slot 1 takes
    /// the amount just before it is sent.
    /// </summary>
    int[] transfer = { 1, 50 };
    public GameObject goChatRoom;

    /// <summary>
    /// Recipient names from the last suggestion reply. Button indexes in the suggestion grid point
    /// into this array, so it has to stay the same between building the grid and a click.
    /// </summary>
    string[] arrGoiY;
    public GameObject goQuitGame;
    bool isClickNews = false;
    public GameObject go_Exp;
    public GameObject goPanelDemLa;
    public GameObject goPanelPhom;
    /// <summary>
    /// Working player list rebuilt by each onListPlayer method. Afterwards it is handed to
    /// GameInfo.arrPlayer by reference, except in the single-player entry branches, which refill
    /// GameInfo's own list instead.
    /// </summary>
    private List<Player> arrPlayer;

    /// <summary>
    /// Marks the password tab as selected, with the highlight sprite and a dark label, and resets
    /// the other two tabs to normal. It then shows the password view and hides the info view.
    /// onClickChangeInfo and onClickChangeAvatar follow the same pattern for their tabs.
    /// </summary>
    public void onClickChangePass()
    {
        go_btChangePass.GetComponent<UIButton>().normalSprite = "co_bt3";
        go_btChangeInfo.GetComponent<UIButton>().normalSprite = "co_bt1";
        go_btChangeAvar.GetComponent<UIButton>().normalSprite = "co_bt1";
        go_btChangePass.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(56, 31, 68, 255);
        go_btChangeInfo.transform.GetChild(0).GetComponent<UILabel>().color = Color.white;
        go_btChangeAvar.transform.GetChild(0).GetComponent<UILabel>().color = Color.white;
        typeButton = 0;
        go_viewChangePass.SetActive(true);
        go_viewChangeInfo.SetActive(false);
    }

    /// <summary>
    /// Hides the recipient suggestion list and leaves the typed name unchanged.
    /// </summary>
    public void donothing()
    {
        gO_GoiYTenChuyen.SetActive(false);
    }

    /// <summary>
    /// Besides switching tabs, this asks the server for the profile. The UpdateUserInfoPlugin reply
    /// with cmd 507 fills the three inputs of the info view and hides the loading overlay shown
    /// here.
    /// </summary>
    public void onClickChangeInfo()
    {
        go_btChangeInfo.GetComponent<UIButton>().normalSprite = "co_bt3";
        go_btChangePass.GetComponent<UIButton>().normalSprite = "co_bt1";
        go_btChangeAvar.GetComponent<UIButton>().normalSprite = "co_bt1";
        go_btChangeInfo.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(56, 31, 68, 255);
        go_btChangePass.transform.GetChild(0).GetComponent<UILabel>().color = Color.white;
        go_btChangeAvar.transform.GetChild(0).GetComponent<UILabel>().color = Color.white;
        typeButton = 1;
        go_viewChangeInfo.SetActive(true);
        go_viewChangePass.SetActive(false);
        PelviRexLoadView.instance.showLoading();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getUserInfo());
    }

    /// <summary>
    /// Selects the avatar tab visually, but hides the whole change-info panel and only shows a
    /// message; no request is sent.
    /// </summary>
    public void onClickChangeAvatar()
    {
        go_btChangeAvar.GetComponent<UIButton>().normalSprite = "co_bt3";
        go_btChangePass.GetComponent<UIButton>().normalSprite = "co_bt1";
        go_btChangeInfo.GetComponent<UIButton>().normalSprite = "co_bt1";
        gO_ChangeInfo.SetActive(false);
        typeButton = 2;
        go_btChangeAvar.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(56, 31, 68, 255);
        go_btChangeInfo.transform.GetChild(0).GetComponent<UILabel>().color = Color.white;
        go_btChangePass.transform.GetChild(0).GetComponent<UILabel>().color = Color.white;
        PelviRexMess.instance.setText("Chức năng này đang được hoàn thiện !");
    }

    public void onChange()
    {
    }

    public void doNothing()
    {
    }

    /// <summary>
    /// Clearing Save.isRegisterAccount keeps Start from showing the registration popup again the
    /// next time this scene loads.
    /// </summary>
    public void ClosePopRegiterSuc()
    {
        go_popupRegisterSuc.SetActive(false);
        Save.isRegisterAccount = false;
    }

    // Use this for initialization
    void Start()
    {

        // Entering the lobby clears the reconnect flag. OnZonesGame clears the same flag on every
        // NodePlugin message.
        User.isReconnect = false;
        hotline.GetComponent<UILabel>().text = "HỖ TRỢ : " + User.numberSupport;
        // Children 2 and 3 of the experience widget show level and VIP. The indexes follow the
        // prefab's child order, so reordering its children moves these texts.
        go_Exp.transform.GetChild(2).transform.GetComponent<UILabel>().text = (User.level) + "";
        go_Exp.transform.GetChild(3).transform.GetComponent<UILabel>().text = (User.vip) + "";

        if (Save.isRegisterAccount)
        {
            go_popupRegisterSuc.SetActive(true);
        }
        // gO_NAPTIEN, gO_CHUYENKHOAN, gO_DoiThuong and the gift-code button start hidden; the
        // User.charing check below turns some of them back on.
        gO_NAPTIEN.SetActive(false);
        gO_CHUYENKHOAN.SetActive(false);
        gO_DoiThuong.SetActive(false);

        go_btn_giftcode.SetActive(false);

        PelviRexLoadView.instance.hiddenLoading();
        listBanChoi = new List<EsObject>();
        // The socket object is found by name, so the scene needs a live object called
        // PelviRexSocket or the next line throws. The handlers added here are removed in
        // OnDestroy.
        goSocket = GameObject.Find("PelviRexSocket");
        goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage += onPluginMessageEvent;
        goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent += onPrivateMessageEvent;
        goSocket.GetComponent<PelviRexSocket>().MyJoinRoomEvent += onJoinRoomEvent;

        // User.charing is compared as text. "-1" keeps gO_NAPTIEN, gO_DoiThuong and gO_CHUYENKHOAN
        // hidden, "0" shows only gO_NAPTIEN, and any other value shows all three.
        if (User.charing.Equals("-1"))
        {
            gO_NAPTIEN.SetActive(false);
            gO_DoiThuong.SetActive(false);
            gO_CHUYENKHOAN.SetActive(false);
        }
        else if (User.charing.Equals("0"))
        {
            gO_NAPTIEN.SetActive(true);
            gO_DoiThuong.SetActive(false);
            gO_CHUYENKHOAN.SetActive(false);
        }
        else
        {
            gO_NAPTIEN.SetActive(true);
            gO_DoiThuong.SetActive(true);
            gO_CHUYENKHOAN.SetActive(true);
        }

        lblUseName.text = User.userName;
        
        lblMoney.text = GameInfo.convertMoney(User.money);

        // _didLoad finishes the setup one frame later, and getNews asks for the banner text after
        // one second. onPrivateMessageEvent is already subscribed at this point, and its null
        // check on listInvite covers a message that arrives before the next line runs.
        StartCoroutine(_didLoad());
        StartCoroutine(getNews());
        listInvite = new List<string>();
    }

    void onJoinRoomEvent(JoinRoomEvent ev)
    {

    }

    /// <summary>
    /// Deferred part of Start. It shows the banner text, attaches the shared popup, loader and
    /// top-up views to this object, and hides the side panels. It then wires the game grid and
    /// primes the transfer labels with a zero amount.
    /// </summary>
    IEnumerator _didLoad()
    {
        // Waiting one frame lets every object loaded with the scene finish its own Start before
        // the shared views are attached.
        yield return null;
        
        // A bonus value that is neither "0" nor empty replaces the banner for ten seconds; after
        // that, onFinishNotify restores Save.strNotify and clears the bonus.
        // Save.strBonusFirstLogin must not be null here.
        if (!Save.strBonusFirstLogin.Equals("0") & !Save.strBonusFirstLogin.Equals(string.Empty))
        {
            lbNotify.GetComponent<TweenPosition>().enabled = false;
            lbNotify.text = "Đăng nhập lần đầu trong ngày nhận BONUS + " + Save.strBonusFirstLogin + " $.";
            lbNotify.GetComponent<TweenPosition>().PlayForward();
            // The coroutine is started by name so that StopCoroutine with the same name can cancel
            // a pending run. Restarting it resets the ten-second wait instead of running two
            // timers.
            StopCoroutine("onFinishNotify");
            StartCoroutine("onFinishNotify");
        }
        else
        {
            // With no bonus, the banner shows Save.strNotify directly and no timer runs.
            lbNotify.GetComponent<TweenPosition>().enabled = false;
            lbNotify.text = Save.strNotify;
            lbNotify.GetComponent<TweenPosition>().PlayForward();
        }

        
        // The shared message, loading and top-up views are attached to this object before the
        // steps below call them.
        PelviRexMess.instance.addTo(gameObject);
        PelviRexLoadView.instance.addTo(gameObject);
        PelviRexNapThe.instance.addTo(gameObject);

        inItUI();
        // reloadGird adds the click listener to each tile that is already a child of gridZonesGame
        // at this point.
        reloadGird();
        if (GameInfo.arrChatRoom.Count > 0)
        {
            reloadGirdChatRoomFirst();   
        }

        // The slider starts at zero, so the amount is 0. convertMoneyNhan(0) returns "0 $" for the
        // received label, and the remaining label shows the full balance. User.money must parse as
        // a whole number for Convert.ToInt64, or a FormatException stops the rest of this setup.
        _goSliderBet.GetComponent<UISlider>().value = 0;

        Debug.Log("ser.money " + User.money);
        moneySendChuyen = _goSliderBet.GetComponent<UISlider>().value * System.Convert.ToInt64(User.money) + System.Convert.ToInt64("0");
        goTextMoneyNhan.GetComponent<UILabel>().text = convertMoneyNhan(0);

        Debug.Log("goTextMoneyNhan " + goTextMoneyNhan.GetComponent<UILabel>().text);
        goTextMoneyChuyen.GetComponent<UILabel>().text = GameInfo.convertMoney("" + (System.Convert.ToInt64(User.money) - System.Convert.ToInt64(moneySendChuyen)).ToString());
        goTextUserChuyen.GetComponent<UILabel>().text = User.userName;

        // A pending message in GameInfo.strReason is shown once and then cleared, so a later load
        // of this scene doesn't show it again.
        if (!GameInfo.strReason.Equals(string.Empty))
        {
            PelviRexMess.instance.setText(GameInfo.strReason);
            GameInfo.strReason = string.Empty;
        }

    }

    /// <summary>
    /// Requests news of type 4 one second after the scene starts. The NewsPlugin reply reaches
    /// OnTinTuc, which takes the first item as the banner text.
    /// </summary>
    IEnumerator getNews()
    {
        yield return new WaitForSeconds(1);
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getNewS(4));
    }

    /// <summary>
    /// Removes itself from the TuTimer's onFinish event, so each subscription fires at most once.
    /// </summary>
    void onFinishTuTime(float timeDiff, GameObject goParent)
    {
        this.gameObject.GetComponent<TuTimer>().onFinish -= onFinishTuTime;
    }

    /// <summary>
    /// Ends the ten-second bonus display: it restores the banner to Save.strNotify and clears the
    /// bonus, so OnTinTuc may put later news straight on the banner.
    /// </summary>
    IEnumerator onFinishNotify()
    {
        yield return new WaitForSeconds(10);
        lbNotify.text = Save.strNotify;
        Util.Log("SET :AOK GA<E");
        Save.strBonusFirstLogin = string.Empty;
    }

    /// <summary>
    /// Handles private messages. Those starting with "invite" are split on '|': field 1 goes to
    /// GameInfo.name_banchoi_select, 2 and 3 are zone and room ids, 4 is the sender shown in the
    /// popup, 5 is the game code, and 6 and 7 are the plugin and zone names. Any other private
    /// message hides the invite popup and replays the banner.
    /// </summary>
    void onPrivateMessageEvent(PrivateMessageEvent ev)
    {
        // For five seconds after an accepted invite, every private message, invite or not, is
        // dropped here.
        if (isDeactiveReciewInvite)
        {
            return;
        }
        Util.Log("onPrivateMessageEvent " + ev.Message);

        roomInvite = null;
        if (ev.Message.StartsWith("invite"))
        {
            // Only the first invite from each sender is taken. A null listInvite means Start
            // hasn't created it yet, and the invite is then ignored.
            if (listInvite != null && !listInvite.Contains(ev.UserName))
            {
                isDeactiveReciewInvite = true;
                StartCoroutine(ActiveReciewInvite());
                listInvite.Add(ev.UserName);
                // The message needs at least eight fields, with integers in fields 2 and 3. Fewer
                // fields throw IndexOutOfRangeException, and a non-number makes int.Parse throw
                // FormatException. Example: invite|P|3|12|sender|Phom|X|Y gives zone 3, room 12
                // and game code Phom.
                string[] arrStr = ev.Message.Split('|');
                GameInfo.name_banchoi_select = arrStr[1];
                zoneIDInvited = int.Parse(arrStr[2]);
                roomIDInvited = int.Parse(arrStr[3]);

                zoneNameInvite = arrStr[5];
                nameplugin_Invited = arrStr[6];
                nameZoneInvited_Invited = arrStr[7];
                Util.Log("SEELECT GAME " + zoneNameInvite);
                // The invite data is stored either way, but the popup only opens when
                // Save.isAutoInvite is true.
                if (Save.isAutoInvite)
                {
                    go_moichoi.transform.GetChild(0).transform.GetComponent<UILabel>().text = "Bạn đã nhận được lời mời chơi game " + convertNameGame(arrStr[5]) + " từ " + arrStr[4];
                    go_moichoi.SetActive(true);
                }
                
            }
        }
        else
        {
            // A non-invite private message closes any open invite popup and restarts the banner
            // with Save.strNotify, including the ten-second onFinishNotify timer.
            go_moichoi.SetActive(false);
            lbNotify.GetComponent<TweenPosition>().enabled = false;
            lbNotify.text = Save.strNotify;
            lbNotify.GetComponent<TweenPosition>().PlayForward();
            StopCoroutine("onFinishNotify");
            StartCoroutine("onFinishNotify");
        }
    }

    /// <summary>
    /// Reopens private-message handling five seconds after an invite was accepted.
    /// </summary>
    IEnumerator ActiveReciewInvite()
    {
        yield return new WaitForSeconds(5);
        isDeactiveReciewInvite = false;
    }

    /// <summary>
    /// Maps a game code to its display name for the invite popup. An unknown code yields an empty
    /// string, so the popup then names no game.
    /// </summary>
    string convertNameGame(string nameCode)
    {
        string displayName = string.Empty;
        if (nameCode.Equals("ThreeCards"))
        {
            displayName = "Ba Cây";
        }
        else if (nameCode.Equals("ChinesePoker"))
        {
            displayName = "Binh";
        }
        else if (nameCode.Equals("TLMN_DemLa"))
        {
            displayName = "Đếm Lá";
        }
        else if (nameCode.Equals("TLMN_MHB"))
        {
            displayName = "Đếm Lá 123";
        }
        else if (nameCode.Equals("Poker"))
        {
            displayName = "Pocker";
        }
        else if (nameCode.Equals("Xam"))
        {
            displayName = "Sâm";
        }
        else if (nameCode.Equals("Phom"))
        {
            displayName = "Phỏm";
        }
        else if (nameCode.Equals("Lieng"))
        {
            displayName = "Liêng";
        }
        return displayName;
    }
    /// <summary>
    /// Accepts the stored invite. It shows the loader and writes the invite's game code, plugin and
    /// zone into GameInfo before the join request. This order matters because OnZonesGame picks the
    /// player parser and the scene from GameInfo.gameName.
    /// </summary>
    public void confirmInviteFromPlayer()
    {
        enterGame = true;

        go_moichoi.SetActive(false);
        PelviRexLoadView.instance.showLoading();
        // Set to the game code first. In the branch without roomInvite, the plugin name from the
        // invite overwrites it.
        GameInfo.name_plugin_select = zoneNameInvite;

        
        Util.Log("NAME SELECT 2 " + GameInfo.name_plugin_select);
        // With a stored room object, the join uses the current GameInfo zone and room plus the
        // child id under key "3". Otherwise it uses the invite's own zone and room ids.
        if (roomInvite != null)
        {
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinGameByChild(GameInfo.zoneID, GameInfo.roomID, roomInvite.getInteger("3", 0)));
        }
        else
        {
                GameInfo.gameName = zoneNameInvite;

                GameInfo.name_plugin_select = nameplugin_Invited;
                GameInfo.name_zone_select = nameZoneInvited_Invited;
                goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZoneNew(zoneIDInvited, roomIDInvited));
        }
    }

    /// <summary>
    /// Declines the invite: it closes the popup and sets GameInfo.notReceiInvite.
    /// </summary>
    public void notReciewInvite()
    {
        enterGame = true;
        GameInfo.notReceiInvite = true;
        go_moichoi.SetActive(false);
    }

    /// <summary>
    /// Hides the gift-code, user, help, transfer, suggestion, change-info, game-panel and quit
    /// overlays, so the lobby opens with none of them showing.
    /// </summary>
    private void inItUI()
    {
        gO_GiftCode.SetActive(false);
        gO_User.SetActive(false);
        gO_Help.SetActive(false);
        gO_ChuyenTien.SetActive(false);
        gO_ChuyenThanhCong.SetActive(false);
        gO_GoiYTenChuyen.SetActive(false);
        gO_ChangeInfo.SetActive(false);
        goPanelDemLa.SetActive(false);
        goPanelPhom.SetActive(false);
        goQuitGame.SetActive(false);
    }

    #region SEND

    /// <summary>
    /// Reads the slider (0 to 1) and maps it linearly onto minMoneyBet..maxMoneyBet. Example with
    /// min 0, max 10000 and the slider at 0.25: moneyRate is 2500. convertMoney rounds 2.5 to even,
    /// shows "2 K" and sets moneyBetGame to 2000. The received label shows 2 × 0.9 = "1.8 K", and
    /// the remaining label shows 10000 − 2500 = 7500.
    /// </summary>
    public void sliderChange()
    {
        float valueSlider = _goSliderBet.GetComponent<UISlider>().value;
        // With a zero balance, max equals min and the labels are left as they were.
        if (maxMoneyBet > minMoneyBet)
        {

            float moneyRate = valueSlider * (maxMoneyBet - minMoneyBet) + minMoneyBet;
            _lbAllIn.GetComponent<UILabel>().text = convertMoney(moneyRate);

            moneySendChuyen = valueSlider * System.Convert.ToInt64(User.money);
            // convertMoneyNhan gets the same value, so moneyBetGame, donvi and nameDonvi end up
            // identical to what convertMoney just set.
            goTextMoneyNhan.GetComponent<UILabel>().text = convertMoneyNhan(moneyRate);
            goTextMoneyChuyen.GetComponent<UILabel>().text = GameInfo.convertMoney("" + (System.Convert.ToInt64(User.money) - System.Convert.ToInt64(moneySendChuyen)).ToString());

        }
    }

    /// <summary>
    /// Puts the slider and its label back to zero and the pending amount back to minMoneyBet, so a
    /// send without moving the slider sends that minimum.
    /// </summary>
    void resetSlider()
    {
        _lbAllIn.GetComponent<UILabel>().gradientTop = Color.white;
        _lbAllIn.GetComponent<UILabel>().text = "0 ";
        _goSliderBet.GetComponent<UISlider>().value = 0;
        moneyBetGame = minMoneyBet;
    }

    /// <summary>
    /// Rounds a float amount to one digit of its unit, returns it with a suffix, and stores the
    /// rounded value in moneyBetGame. Below 1000 it keeps one significant digit in dollars: 456
    /// gives "500 $". From 1000 up it divides by 1000, 1e6 or 1e9 and rounds: 2540 gives "3 K" and
    /// moneyBetGame 3000. Math.Round rounds halves to even, so 250 gives 2 × 100 = "200 $".
    /// </summary>
    string convertMoney(float moneyRate)
    {
        string strMoney = string.Empty;
        float moneyRateConvert = 0;
        if (moneyRate < 1000)
        {
            donvi = 1;
            nameDonvi = " $";
            if (moneyRate >= 100)
            {
                // The unit is picked before rounding, so 950 becomes 10 × 100 = "1000 $" and stays
                // in dollar units.
                moneyRateConvert = (float)System.Math.Round(moneyRate / 100, 0) * 100;
            }
            else if (moneyRate >= 10)
            {
                moneyRateConvert = (float)System.Math.Round(moneyRate / 10, 0) * 10;
            }
            else
            {
                // Amounts under 10, including negative ones, are only rounded to whole units.
                moneyRateConvert = (float)System.Math.Round(moneyRate, 0);
            }
        }
        else if (moneyRate >= 1000 && moneyRate < 1000000)
        {
            donvi = 1000;
            nameDonvi = " K";
            moneyRateConvert = (float)System.Math.Round((moneyRate / 1000), 0);
        }
        else if (moneyRate >= 1000000 && moneyRate < 1000000000)
        {
            donvi = 1000000;
            nameDonvi = " M";
            moneyRateConvert = (float)System.Math.Round((moneyRate / 1000000), 0);
        }
        else if (moneyRate >= 1000000000)
        {
            donvi = 1000000000;
            nameDonvi = " B";
            moneyRateConvert = (float)System.Math.Round((moneyRate / 1000000000), 0);
        }

        // The stored amount is the rounded value times the unit, so it can differ from the raw
        // slider value by up to half a unit. For example, 2.4 M stores 2,000,000.
        moneyBetGame = moneyRateConvert * donvi;
        strMoney = moneyRateConvert + nameDonvi;

        Util.Log("ket qua " + moneyRateConvert * donvi);
        Util.Log("ket qua strMoney " + strMoney);

        return strMoney;
    }

    /// <summary>
    /// Uses the same rounding as convertMoney, including the write to moneyBetGame, but the label
    /// shows 90% of the rounded value to one decimal. For example, 2540 rounds to 3 K and is shown
    /// as "2.7 K", while moneyBetGame stays 3000.
    /// </summary>
    string convertMoneyNhan(float moneyRate)
    {
        string strMoney = string.Empty;
        float moneyRateConvert = 0;
        if (moneyRate < 1000)
        {
            donvi = 1;
            nameDonvi = " $";
            if (moneyRate >= 100)
            {
                moneyRateConvert = (float)System.Math.Round(moneyRate / 100, 0) * 100;
            }
            else if (moneyRate >= 10)
            {
                moneyRateConvert = (float)System.Math.Round(moneyRate / 10, 0) * 10;
            }
            else
            {
                moneyRateConvert = (float)System.Math.Round(moneyRate, 0);
            }
        }
        else if (moneyRate >= 1000 && moneyRate < 1000000)
        {
            donvi = 1000;
            nameDonvi = " K";
            moneyRateConvert = (float)System.Math.Round((moneyRate / 1000), 0);
        }
        else if (moneyRate >= 1000000 && moneyRate < 1000000000)
        {
            donvi = 1000000;
            nameDonvi = " M";
            moneyRateConvert = (float)System.Math.Round((moneyRate / 1000000), 0);
        }
        else if (moneyRate >= 1000000000)
        {
            donvi = 1000000000;
            nameDonvi = " B";
            moneyRateConvert = (float)System.Math.Round((moneyRate / 1000000000), 0);
        }

        moneyBetGame = moneyRateConvert * donvi;
        // Only the display is scaled by 0.9. Rounding to one decimal keeps the label at values
        // like 2.7 instead of long float fractions.
        strMoney = (float)System.Math.Round(moneyRateConvert*0.9f, 1) + nameDonvi;

        Util.Log("ket qua " + moneyRateConvert * donvi);
        Util.Log("ket qua strMoney " + strMoney);

        return strMoney;
    }

    /// <summary>
    /// Opens the transfer panel with the slider at zero and caps the slider at the whole current
    /// balance; User.money must parse as a whole number.
    /// </summary>
    public void clickChuyenTien()
    {
        gO_ChuyenTien.SetActive(true);
        resetSlider();
        maxMoneyBet = System.Convert.ToInt64(User.money);

        transfer[0] = 1;
    }

    /// <summary>
    /// Sends the slider amount to the typed recipient; an empty name only shows a prompt. The
    /// loader stays up until RemittancePlugin cmd 91 in OnChuyenTienThanhCong or a cmd 4 error
    /// hides it.
    /// </summary>
    public void sendChuyenTien()
    {
        // moneyBetGame is a float, and the cast drops any fraction before the amount goes into the
        // request.
        transfer[1] = (int)moneyBetGame;
        if (!tfTenNguoiNhan.GetComponent<UIInput>().value.Equals(string.Empty))
        {
            PelviRexLoadView.instance.showLoading();
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.chuyenTien(tfTenNguoiNhan.GetComponent<UIInput>().value, transfer[1]));
        }
        else
        {
            PelviRexMess.instance.setText("Mời bạn nhập tên người nhận");
        }
    }

    /// <summary>
    /// Looks up recipient names matching the typed text; names shorter than three characters are
    /// refused locally. The RemittancePlugin reply with cmd 93 reaches OnUserGoiY, which fills the
    /// suggestion grid.
    /// </summary>
    public void sendGoiY(string text)
    {

        gO_GoiYTenChuyen.SetActive(false);
        if (!tfTenNguoiNhan.GetComponent<UIInput>().value.Equals(string.Empty))
        {
            if (tfTenNguoiNhan.GetComponent<UIInput>().value.Length < 3)
            {
                PelviRexMess.instance.setText("Tên phải có 3 ký tự trở lên.");
            }
            else
            {
                PelviRexLoadView.instance.showLoading();
                goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getUserChuyenTien(tfTenNguoiNhan.GetComponent<UIInput>().value));
            }
        }
        else
        {
            PelviRexMess.instance.setText("Mời bạn nhập tên người nhận");
        }
    }

    /// <summary>
    /// Sends the typed chat line to the current GameInfo zone and room. The echo arrives as
    /// NodePlugin cmd 92, and only then is the line added to the grid and the input cleared.
    /// </summary>
    public void sendContentChat()
    {
        if (!tfChatRoom.GetComponent<UIInput>().value.Equals(string.Empty))
        {
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.sendChatRoom(GameInfo.zoneID, GameInfo.roomID, tfChatRoom.GetComponent<UIInput>().value));
        }
        else
        {
            PelviRexMess.instance.setText("Nhập nội dung để gửi !");
        }
    }
    #endregion

    #region RELOD GIRD
    /// <summary>
    /// Toggles the chat panel and narrows the game grid's cells from 345 to 234 while it is open.
    /// Setting repositionNow makes the UIGrid lay its children out again with the new width.
    /// </summary>
    public void clickChatRoom()
    {
        goChatRoom.SetActive(!goChatRoom.activeSelf);
        if (goChatRoom.activeSelf == true)
        {
            gridZonesGame.GetComponent<UIGrid>().cellWidth = 234;
            gridZonesGame.GetComponent<UIGrid>().repositionNow = true;
        }
        else
        {
            gridZonesGame.GetComponent<UIGrid>().cellWidth = 345;
            gridZonesGame.GetComponent<UIGrid>().repositionNow = true;
        }
    }

    private void reloadGirdChatRoomFirst()
    {
    }

    /// <summary>
    /// Appends one chat line below the last one and springs the scroll panel toward the new line.
    /// Each item's height is the taller of its two labels, and lines are stacked 5 units apart.
    /// </summary>
    private void reloadGirdChatRoom(string userName, string content)
    {
        // At 20 items the grid is emptied before adding, so it never holds more than 20 lines. The
        // while loop relies on NGUITools.Destroy detaching each child at once; otherwise
        // childCount would not drop.
        if (gridChatRoom.transform.childCount >= 20)
        {
            Debug.Log("removeeeeeeeeeeeeeeee");
            while (gridChatRoom.transform.childCount > 0)
            {
                NGUITools.Destroy(gridChatRoom.transform.GetChild(0).gameObject);
            }

        }
        // The prefab is loaded from Resources by name. Its child 0 must be the label for the user
        // name and child 1 the label for the text.
        GameObject pf_itemChat = (GameObject)GameObject.Instantiate(Resources.Load("pf_itemchat"));
        pf_itemChat.transform.GetChild(0).GetComponent<UILabel>().text = userName;
        pf_itemChat.transform.GetChild(1).GetComponent<UILabel>().text = content;

        float contentY = pf_itemChat.transform.GetChild(1).GetComponent<UILabel>().height;

        float userY = pf_itemChat.transform.GetChild(0).GetComponent<UILabel>().height;

        float g1 = Mathf.Max(contentY, userY);


        int numberItemChat = gridChatRoom.transform.childCount;
        if (numberItemChat > 0)
        {

            GameObject itemChatChilSoon = gridChatRoom.transform.GetChild(numberItemChat - 1).gameObject;

            float contentYchilSoon = itemChatChilSoon.transform.GetChild(1).GetComponent<UILabel>().height;

            float userYchilSoon = itemChatChilSoon.transform.GetChild(0).GetComponent<UILabel>().height;

            float g2 = Mathf.Max(contentYchilSoon, userYchilSoon);

            pf_itemChat.transform.parent = gridChatRoom.transform;
            // Example: if the last line sits at y = −120 and is 40 high, the new line goes to −120
            // − 40 − 5 = −165.
            pf_itemChat.transform.localPosition = new Vector3(0, itemChatChilSoon.transform.localPosition.y - g2 - 5, 0);
            pf_itemChat.transform.localScale = new Vector3(1, 1, 1);

            float width2 = NGUIMath.CalculateRelativeWidgetBounds(gridChatRoom.transform.transform).size.y;
            Debug.Log("gnuyen" + width2);
            // The scroll target is the grid's total height minus the panel height plus the new
            // line's height; 13 is the spring strength passed to SpringPanel.
            SpringPanel.Begin(gridChatRoom.transform.parent.gameObject, new Vector3(0, width2 - gridChatRoom.transform.parent.gameObject.GetComponent<UIPanel>().height + g1, 0), 13f);

        }
        else
        {

            pf_itemChat.transform.parent = gridChatRoom.transform;
            pf_itemChat.transform.localPosition = new Vector3(0, 0, 0);
            pf_itemChat.transform.localScale = new Vector3(1, 1, 1);

            // The first line sits at y = 0, and the panel target is minus its own height plus the
            // line height and 20.
            SpringPanel.Begin(gridChatRoom.transform.parent.gameObject, new Vector3(0, -gridChatRoom.transform.parent.gameObject.GetComponent<UIPanel>().height + g1 + 20, 0), 13f);
        }

    }

    /// <summary>
    /// Rebuilds the suggestion list from arrGoiY. It removes the old buttons, then adds one per
    /// name with its index as btValue and clickListenerGoiy as handler, laid out in a single
    /// column.
    /// </summary>
    private void reloadGirdUserGoiY()
    {

        if (gridUserGoiY.transform.childCount > 0)
        {
            // Destroy runs at the end of the frame, so removing children inside this foreach
            // doesn't disturb the enumeration.
            foreach (Transform child in gridUserGoiY.transform)
            {
                Destroy(child.gameObject);
            }
        }

        for (int i = 0; i < arrGoiY.Length; i++)
        {
            GameObject pfNotify = (GameObject)GameObject.Instantiate(Resources.Load("pf_itemPlayerGY"));
            pfNotify.transform.GetChild(0).GetComponent<ButtonControllerVC>().btValue = i;
            pfNotify.transform.GetChild(1).GetComponent<UILabel>().text = arrGoiY[i];
            EventDelegate.Add(pfNotify.transform.GetChild(0).GetComponent<UIButton>().onClick, clickListenerGoiy);
            pfNotify.transform.parent = gridUserGoiY.transform;
            pfNotify.transform.localScale = new Vector3(1, 1, 1);
        }
        int maxPerLine = 1;
        gridUserGoiY.GetComponent<UIGrid>().maxPerLine = maxPerLine;
        gridUserGoiY.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Hooks clickListener onto child 0 of every tile already in gridZonesGame and lays the grid
    /// out two per line. The game a click opens comes from that button's ButtonControllerVC, not
    /// from the tile's position.
    /// </summary>
    void reloadGird()
    {
        for (int i = 0; i < gridZonesGame.transform.childCount; i++)
        {
            GameObject go = gridZonesGame.transform.GetChild(i).gameObject;
            EventDelegate.Add(go.transform.GetChild(0).GetComponent<UIButton>().onClick, clickListener);
        }
        int maxPerLine = 2;
        gridZonesGame.GetComponent<UIGrid>().maxPerLine = maxPerLine;
        gridZonesGame.GetComponent<UIGrid>().repositionNow = true;
    }
    #endregion

    #region CLICK BUTTON

    /// <summary>
    /// Only opens the quit confirmation; logout sends the actual request.
    /// </summary>
    public void clickBack()
    {
        goQuitGame.SetActive(true);
    }

    /// <summary>
    /// Shows the loader and sends logout; no local state is cleared here.
    /// </summary>
    public void logout()
    {
        PelviRexLoadView.instance.showLoading();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.logout());
    }

     

    public void SendNhanThuong()
    {
        

    }

    /// <summary>
    /// Records SelectZone in Save.lastScene before loading DoiThuong. SendExp does the same for
    /// ExpLevel, while SendTinTuc and SendFriends record the loaded level's name and load
    /// asynchronously.
    /// </summary>
    public void SendDoiThuong()
    {
        Save.lastScene = "SelectZone";
        Application.LoadLevel("DoiThuong");
    }

    public void SendTinTuc()
    {
        Util.Log("IS CLICK " + isClickNews);
        Save.lastScene = Application.loadedLevelName;
        Application.LoadLevelAsync("TinTuc");
    }

    public void SendExp()
    {
        Save.lastScene = "SelectZone";
        Application.LoadLevel("ExpLevel");
    }

    public void SendFriends()
    {
        Save.lastScene = Application.loadedLevelName; 
        Application.LoadLevelAsync("Friends");
    }

    public void SendBxh()
    {
        PelviRexMess.instance.setText("Tính năng này đang được hoàn thiện");
    }
    
    public void clickPanelDemLa()
    {
        PopupEffects.ZoomOutPop(goPanelDemLa);
    }
    public void Close(GameObject go)
    {
        PopupEffects.ZoomInPop(go);
    }
    public void clickUserInfo()
    {
        Application.LoadLevelAsync("TTCN");
    }

    /// <summary>
    /// Requests the profile in the same way as onClickChangeInfo, without changing tabs; the cmd
    /// 507 reply fills the info view.
    /// </summary>
    public void sendGetUserInfo()
    {
            PelviRexLoadView.instance.showLoading();
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getUserInfo());
    }



    public void OnClick()
    {

    }


    /// <summary>
    /// Central reply handler. A cmd of 4 is an error for any plugin and only reaches onError.
    /// Otherwise the plugin name picks a handler, and then three checks run for every message
    /// whatever its plugin: cmd 47 updates the balance, cmd 105 joins the zone and room it names,
    /// and OnjoinChaneelNew looks for a table list.
    /// </summary>
    void onPluginMessageEvent(PluginMessageEvent ev)
    {

        Util.Log("onPluginMessageEvent SelectZone " + ev.Parameters.ToString());
        Util.Log("PLUGIN NAME " + ev.PluginName);

        EsObject data = ev.Parameters;
        string pluginName = ev.PluginName;
        int cmd = data.getInteger("cmd", 0);


        // The loader is hidden before the error text is shown, so an error reply clears the
        // overlay left up by the request.
        if (cmd == 4)
        {
            PelviRexLoadView.instance.hiddenLoading();
            onError(ev);
        }
        else
        {


            // Some plugins are matched with Contains and others with Equals. A name that merely
            // contains "NodePlugin" also goes to OnZonesGame, and the order of these tests decides
            // the branch for a name containing several of them.
            if (ev.PluginName.Contains("NodePlugin"))
            {
                OnZonesGame(ev);
            }
            else if (pluginName.Equals("RemittancePlugin")) // chuyen tien
            {
                // Replies from this plugin: cmd 91 shows the transfer result panel and cmd 93 the
                // recipient suggestions; other commands only reach the checks further down.
                switch (cmd)
                {
                    case 91:
                        OnChuyenTienThanhCong(ev);
                        break;
                    case 93:
                        OnUserGoiY(ev);
                        break;
                    default:
                        break;
                }
            }
            else if (pluginName.Equals("CashoutPlugin"))// NHAN THUONG
            {
                switch (cmd)
                {
                    case 501:
                        OnNhanThuong(ev);
                        break;
                    case 502:
                        OnDoiThuong(ev);
                        break;
                    default:
                        break;
                }
            }
            else if (pluginName.Contains("GetCashoutItemsPlugin"))// DOI THUONG
            {
                PelviRexLoadView.instance.hiddenLoading();
            }
            else if (pluginName.Contains("NewsPlugin"))
            {
                OnTinTuc(ev);
            }
            else if (pluginName.Contains("UpdateUserInfoPlugin"))
            {
                PelviRexLoadView.instance.hiddenLoading();
                // cmd 507 fills the info view's three inputs from keys 35, 32 and 36. cmd 508 and
                // cmd 509 treat key 62 above zero as success, and on 509 the three password inputs
                // are cleared before the panel closes. A result of 0 or less closes nothing and
                // shows no text.
                if (cmd == 507)
                {
                    go_viewChangeInfo.transform.GetChild(0).GetComponent<UIInput>().value = data.getString("35", string.Empty);
                    go_viewChangeInfo.transform.GetChild(1).GetComponent<UIInput>().value = data.getString("32", string.Empty);
                    go_viewChangeInfo.transform.GetChild(2).GetComponent<UIInput>().value = data.getString("36", string.Empty);
                }
                else if (cmd == 508)
                {
                    int ok = data.getInteger("62", 0);
                    if (ok > 0)
                    {
                        PelviRexMess.instance.setText("Cập nhật thông tin thành công.");
                        gO_ChangeInfo.SetActive(false);
                    }
                }
                else if (cmd == 509)
                {
                    int ok = data.getInteger("62", 0);
                    if (ok > 0)
                    {
                        PelviRexMess.instance.setText("Cập nhật mật khẩu thành công.");
                        go_viewChangePass.transform.GetChild(0).GetComponent<UIInput>().value = string.Empty;
                        go_viewChangePass.transform.GetChild(1).GetComponent<UIInput>().value = string.Empty;
                        go_viewChangePass.transform.GetChild(2).GetComponent<UIInput>().value = string.Empty;
                        gO_ChangeInfo.SetActive(false);
                    }
                }
            }
            else if (pluginName.Contains("GiftCodePlugin"))
            {
                {
                    PelviRexLoadView.instance.hiddenLoading();
                    if (cmd == 601)
                    {
                        // A cmd 601 reply replaces User.money with the value under key 6;
                        // LateUpdate shows the new balance on the next frame.
                        string moneyWin = data.getString("81", string.Empty);
                        User.money = data.getString("6", string.Empty);
                        PelviRexMess.instance.setText("Chúc mừng bạn đã nhận được " + moneyWin + " V từ GIFTCODE");
                    }
                }
            }
            else if (pluginName.Contains("LuckyCyclePlugin"))
            {
                PelviRexLoadView.instance.hiddenLoading();
                if (cmd == 706)
                {
                    // The LuckyCyclePlugin reply only leads to VongQuayGiaiDen when it carries a
                    // "packs" array, which is kept in GameInfo.arrPacks.
                    GameInfo.arrPacks = data.getEsObjectArray("packs", null);
                    if (GameInfo.arrPacks != null)
                    {
                        Application.LoadLevel("VongQuayGiaiDen");
                    }
                }
            }

            // Runs after the plugin branches. For a NodePlugin message, OnZonesGame's own cmd 47
            // case has already stored the "money" key, and this line then replaces it with key 6.
            if (cmd == 47) // noti update money
            {
                User.money = data.getString("6");
            }
            else if (cmd == 105)
            {
                // Any plugin may send cmd 105 to move the client to another zone and room. The ids
                // come from keys 1 and 2, with 0 if missing.
                goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZoneNew(data.getInteger("1", 0), data.getInteger("2", 0)));
            }
            // Called for every non-error message, but it acts only when key 300 equals 400.
            OnjoinChaneelNew(ev);
        }
    }

    /// <summary>
    /// Copies the clicked suggestion into the recipient field and closes the list. The button's
    /// btValue is its index in arrGoiY, set by reloadGirdUserGoiY.
    /// </summary>
    public void clickListenerGoiy()
    {
        int btValue = UIButton.current.gameObject.GetComponent<ButtonControllerVC>().btValue;

        tfTenNguoiNhan.GetComponent<UIInput>().value = arrGoiY[btValue];
        gO_GoiYTenChuyen.SetActive(false);
    }
    /// <summary>
    /// Handler shared by the game tiles. UIButton.current identifies the clicked button, whose
    /// ButtonControllerVC supplies the game code in btName. An empty code shows a message instead
    /// of joining.
    /// </summary>
    public void clickListener()
    {
        int btValue = UIButton.current.gameObject.GetComponent<ButtonControllerVC>().btValue;
        string btName = UIButton.current.gameObject.GetComponent<ButtonControllerVC>().btName;

        if (!btName.Equals(string.Empty))
        {
            MyClickFunction(btValue,
                           btName);
        }
        else
        {
            PelviRexMess.instance.setText("Game đang trong quá trình hoàn thiện.");
        }
    }

    public void clickNapthe()
    {
        PelviRexNapThe.instance.setShow();
    }

    public void clickGiftCode()
    {
        gO_GiftCode.SetActive(true);
    }

    /// <summary>
    /// An empty gift code is refused locally. Otherwise the loader stays up until the
    /// GiftCodePlugin reply or a cmd 4 error hides it.
    /// </summary>
    public void sendGiftCode()
    {
        if (tfGiftCode.GetComponent<UIInput>().value.Equals(string.Empty))
        {
            PelviRexMess.instance.setText("Mời bạn nhập mã giftcode!");
        }
        else
        {
            PelviRexLoadView.instance.showLoading();
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getGiftCode(tfGiftCode.GetComponent<UIInput>().value));
        }   
    }
    public void onClickSettings()
    {
        PelviRexSetting.instance.setShow(gameObject);
    }

    public void clickHelp()
    {
        gO_Help.SetActive(true);
    }


    /// <summary>
    /// Selects a game by code. Each known code records itself in GameInfo.gameName, sets the lobby
    /// plugin and other selection fields, and asks to join through the current GameInfo zone and
    /// room. OnZonesGame routes the reply by GameInfo.gameName, so these fields must be set before
    /// the send. Unknown codes hide the loader and show a message.
    /// </summary>
    void MyClickFunction(int go, string gameType)
    {
        // Shown before the branch. None of the known branches hides it, so it stays up until a
        // reply does.
        PelviRexLoadView.instance.showLoading();

        Util.Log("CLICK MY FUNCTION " + gameType);

        if (gameType.Equals("TLMN_DemLa"))
        {
            Save.isXocDia = false;
            Util.Log("SOLO LA GAME DemLa " + go);
            GameInfo.name_plugin_select = "LobbyDemLaPlugin";
            GameInfo.name_zone_select = "TLMN_DemLa";
            GameInfo.name_banchoi_select = "DemLaPlugin";

            GameInfo.gameName = "TLMN_DemLa";
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinGameACB(GameInfo.zoneID, GameInfo.roomID, "TLMN_DemLa"));

        }
        else if (gameType.Equals("TLMN_MHB"))
        {
            Save.isXocDia = false;
            Util.Log("SOLO LA GAME PHOM " + go);
            GameInfo.name_plugin_select = "LobbyDemLaPlugin";
            GameInfo.name_zone_select = "TLMN_MHB";
            GameInfo.name_banchoi_select = "DemLaPlugin";
            GameInfo.gameName = "TLMN_MHB";
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinGameACB(GameInfo.zoneID, GameInfo.roomID, "TLMN_MHB"));

        }
        else if (gameType.Equals("Xam"))
        {
            Save.isXocDia = false;
            Util.Log("SOLO LA GAME XAM " + go);
            GameInfo.name_plugin_select = "LobbyDemLaPlugin";
            GameInfo.name_zone_select = "Xam";
            GameInfo.name_banchoi_select = "DemLaPlugin";
            GameInfo.gameName = "Xam";
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinGameACB(GameInfo.zoneID, GameInfo.roomID, "Xam"));
        }
        else if (gameType.Equals("Phom"))
        {
            Save.isXocDia = false;
            Util.Log("SOLO LA GAME PHOM " + go);
            GameInfo.name_plugin_select = "LobbyPhomPlugin";
            GameInfo.name_zone_select = "Phom";
            GameInfo.name_banchoi_select = "PhomPlugin";
            GameInfo.gameName = "Phom";
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinGameACB(GameInfo.zoneID, GameInfo.roomID, "Phom"));

        }
        else if (gameType.Equals("ChinesePoker"))
        {
            // ChinesePoker and Poker set neither name_zone_select nor name_banchoi_select, and
            // Lieng skips name_banchoi_select. Those fields keep whatever an earlier selection or
            // invite stored.
            Save.isXocDia = false;
            Util.Log("SOLO LA GAME BINH " + go);
            GameInfo.name_plugin_select = "LobbyChinesePokerPlugin";            
            GameInfo.gameName = "ChinesePoker";
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinGameACB(GameInfo.zoneID, GameInfo.roomID, "ChinesePoker"));
        }
        else if (gameType.Equals("ThreeCards"))
        {
            Save.isXocDia = false;
            Util.Log("SOLO LA GAME BACAY " + go);
            GameInfo.name_plugin_select = "LobbyO3cPlugin";
            GameInfo.name_zone_select = "ThreeCards";
            GameInfo.name_banchoi_select = "O3CPlugin";
            GameInfo.gameName = "ThreeCards";
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinGameACB(GameInfo.zoneID, GameInfo.roomID, "ThreeCards"));
        }
        else if (gameType.Equals("Poker"))
        {
            Save.isXocDia = false;
            Util.Log("SOLO LA GAME POCKER " + go);
            GameInfo.name_plugin_select = "LobbyPockerPlugin";
            GameInfo.gameName = "Poker";
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinGameACB(GameInfo.zoneID, GameInfo.roomID, "Poker"));
        }
        else if (gameType.Equals("Lieng"))
        {
            Util.Log("GAME Lieng ");
            Save.isXocDia = false;
            GameInfo.name_plugin_select = "LobbyLiengPlugin";
            GameInfo.name_zone_select = "Lieng";
            GameInfo.gameName = "Lieng";
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinGameACB(GameInfo.zoneID, GameInfo.roomID, "Lieng"));

        }
        else
        {
            PelviRexMess.instance.setText("Chức năng này đang được hoàn thiện !");
            PelviRexLoadView.instance.hiddenLoading();
        }
    }
    #endregion

    #region EVENT

    /// <summary>
    /// Maps the error code under "ec" to a message. Codes not listed, and a missing code read as 0,
    /// show nothing. The caller has already hidden the loader.
    /// </summary>
    private void onError(PluginMessageEvent ev)
    {
        int ec = ev.Parameters.getInteger("ec", 0);

        switch (ec)
        {
            case 60:
                PelviRexMess.instance.setText("Đổi thưởng không thành công");
                break;
            case 61:
                PelviRexMess.instance.setText("Không đủ tiền để đổi thưởng");
                break;
            case 62:
                PelviRexMess.instance.setText("Danh sách đổi thưởng trống.");
                break;
            case 63:
                PelviRexMess.instance.setText("Cập nhật thông tin người chơi không thành công.");
                break;
            case 64:
                PelviRexMess.instance.setText("Đổi mật khẩu không thành công");
                break;
            case 65:
                PelviRexMess.instance.setText("Mật khẩu không hợp lệ.");
                break;
            case 66:
                PelviRexMess.instance.setText("Không tìm thấy thông tin người chơi.");
                break;
            case 67:
                PelviRexMess.instance.setText("Mật khẩu trống");
                break;
            case 68:
                PelviRexMess.instance.setText("Không lây được dữ liệu từ facebook.");
                break;
            case 69:
                PelviRexMess.instance.setText("Lỗi khi kích hoạt giftcode.");
                break;
            case 70:
                PelviRexMess.instance.setText("Giftcode đã sử dụng hoặc không kích hoạt được.");
                break;
            case 71:
                PelviRexMess.instance.setText("Người chơi chỉ được dùng một giftcode cho sự kiện này.");
                break;
            case 80:
                PelviRexMess.instance.setText("Nạp thẻ không thành công");
                break;
            case 82:
                PelviRexMess.instance.setText("Tài khoản người gửi không đủ để thực hiện giao dịch.");
                break;
            case 86:
                PelviRexMess.instance.setText("Bạn không đủ tiền để tham gia.");
                break;
            case 87:
                PelviRexMess.instance.setText("Bạn không đủ tiền để tham gia.");
                break;
            case 88:
                PelviRexMess.instance.setText("Không tìm thấy bàn chơi.");
                break;
            case 89:
                PelviRexMess.instance.setText("Bàn chơi đã đầy.");
                break;
        }
    }

    public void OnNhanThuong(PluginMessageEvent ev)
    {
    }

    /// <summary>
    /// Handles a completed transfer for either side. When the sender under key 102 is this user,
    /// the new balance comes from key 105, and the text names the amount from key 107 and the
    /// recipient from key 104. Otherwise this user is the receiver: the balance comes from key 106
    /// and the amount from key 108.
    /// </summary>
    public void OnChuyenTienThanhCong(PluginMessageEvent ev)
    {
        PelviRexLoadView.instance.hiddenLoading();
        gO_ChuyenThanhCong.SetActive(true);
        string userGui = ev.Parameters.getString("102", string.Empty);
        string userNhan = ev.Parameters.getString("104", string.Empty);
        string tienGui = ev.Parameters.getString("105", string.Empty);
        string tienNhan = ev.Parameters.getString("106", string.Empty);
        string tienBi = ev.Parameters.getString("107", string.Empty);
        string tienThoat = ev.Parameters.getString("108", string.Empty);
        if (userGui.Equals(User.userName))
        {
            User.money = tienGui;
            gO_ChuyenThanhCong.transform.GetChild(1).transform.GetChild(3).transform.GetComponent<UILabel>().text = "Bạn đã chuyển " + Save.convertMoney(tienBi) + " tới " + userNhan + ". \n Chúc bạn chơi game vui vẻ.";
        }
        else
        {
            gO_ChuyenThanhCong.transform.GetChild(1).transform.GetChild(3).transform.GetComponent<UILabel>().text = "Bạn nhận được " + Save.convertMoney(tienThoat) + " từ " + userGui + ". \n Chúc bạn chơi game vui vẻ.";
            User.money = tienNhan;
        }
        // Refreshed at once here; LateUpdate also repaints the same label every frame.
        lblMoney.text = GameInfo.convertMoney(User.money);
    }

    /// <summary>
    /// Shows the suggestion grid for the names under key 111. A missing or empty array shows a
    /// not-found message and leaves the grid hidden.
    /// </summary>
    public void OnUserGoiY(PluginMessageEvent ev)
    {
        PelviRexLoadView.instance.hiddenLoading();
        arrGoiY = ev.Parameters.getStringArray("111", null);
        if (arrGoiY != null && arrGoiY.Length > 0)
        {
            gO_GoiYTenChuyen.SetActive(true);
            reloadGirdUserGoiY();
        }
        else
        {
            PelviRexMess.instance.setText("Không tìm thấy người chơi.");
        }
    }

    public void OnDoiThuong(PluginMessageEvent ev)
    {
    }

    /// <summary>
    /// Only cmd 505 replies with news type 4 under key 27 are used. The first item's key 75 text
    /// becomes Save.strNotify.
    /// </summary>
    public void OnTinTuc(PluginMessageEvent ev)
    {
        int typeNews = ev.Parameters.getInteger("27", 0);


        if (ev.Parameters.getInteger("cmd", 0) == 505)
        {
            PelviRexLoadView.instance.hiddenLoading();

            if (typeNews == 4)
            {
                EsObject[] arrData = ev.Parameters.getEsObjectArray("72");
                if (arrData != null && arrData.Length > 0)
                {
                    Save.strNotify = arrData[0].getString("75", string.Empty);

                    // While a bonus text is pending, the banner is left alone; onFinishNotify then
                    // shows the new Save.strNotify when the bonus display ends.
                    if (Save.strBonusFirstLogin.Equals(string.Empty))
                    {
                        lbNotify.GetComponent<TweenPosition>().enabled = false;
                        lbNotify.text = Save.strNotify;
                        lbNotify.GetComponent<TweenPosition>().PlayForward();
                    }
                }


            }


        }
    }

    #endregion

    /// <summary>
    /// Loads the named scene, then waits one fixed update before the coroutine ends.
    /// </summary>
    IEnumerator _loadScene(string name)
    {
        Application.LoadLevel(name);
        yield return new WaitForFixedUpdate();
    }

    /// <summary>
    /// Handles NodePlugin replies. cmd 13 stores bet and range in GameInfo, turns the table state
    /// number into text and runs the TLMN, Xam or Phom loader. cmd 14 and cmd 15 remove and add
    /// players in GameInfo.arrPlayer, and cmd 92 appends a chat line. The other join commands are
    /// passed on by GameInfo.gameName, so a reply for a different game does nothing.
    /// </summary>
    public void OnZonesGame(PluginMessageEvent ev)
    {
        EsObject data = ev.Parameters;
        int cmd = data.getInteger("cmd", 0);

        // Any NodePlugin message clears the reconnect flag, as Start does.
        User.isReconnect = false;
        switch (cmd)
        {
            case 0:
                break;
            case 5:
                break;
            case 13:
                // truong hop join game ben phia nguoi cre room
                GameInfo.minbet = ev.Parameters.getInteger("b");
                // Key b is read without a default and stored as both the minimum and the current
                // bet. Key 88 holds the bet range.
                GameInfo.betMoney = ev.Parameters.getInteger("b");
                GameInfo.rangeBetting = ev.Parameters.getIntegerArray("88");
                // State numbers 1 to 7 become status texts and any other number an empty string.
                // The BaCay, Lieng and MauBinh parsers give the same texts for 1 to 7 and also
                // cover 8 to 13.
                int state = ev.Parameters.getInteger("16", 0);
                
                switch (state)
                {
                    case 1:
                        {
                            GameInfo.gameState = "Chờ người chơi.";
                        }
                        break;
                    case 2:
                        {
                            GameInfo.gameState = "Chờ người chơi sẵn sàng.";
                        }
                        break;
                    case 3:
                        {
                            GameInfo.gameState = "Chờ chủ bàn bắt đầu.";
                        }
                        break;
                    case 4:
                        {
                            GameInfo.gameState = "Bàn đang chơi.";
                        }
                        break;
                    case 5:
                        {
                            GameInfo.gameState = "Bàn chơi đang kết thúc.";
                        }
                        break;
                    case 6:
                        {
                            GameInfo.gameState = "Chuẩn bị chia bài.";
                        }
                        break;
                    case 7:
                        {
                            GameInfo.gameState = "Chia bài";
                        }
                        break;
                    default:
                        {
                            GameInfo.gameState = string.Empty;
                        }
                        break;
                }
                // Only TLMN_DemLa, TLMN_MHB, Xam and Phom load a scene from cmd 13; the other
                // games wait for their own commands below. Both TLMN variants use the same loader
                // and scene.
                if (GameInfo.gameName.Equals("TLMN_DemLa"))
                {
                    onListPlayerTLMN(ev);
                }
                else if (GameInfo.gameName.Equals("TLMN_MHB"))
                {
                    onListPlayerTLMN(ev);
                }
                else if (GameInfo.gameName.Equals("Xam"))
                {
                    onListPlayerXam(ev);
                }
                else if (GameInfo.gameName.Equals("Phom"))
                {
                    onListPlayerPhom(ev);
                }
                break;
            case 14:
                // Xoa user khi out ra khoi  
                // xoa nguoi ngoai room                
                Util.Log("XOA NGUOI TU NGOAI ROOM");
                string uuidOut = ev.Parameters.getString("5", string.Empty);
                // A null list is iterated as empty. The loop stops at the first player whose uuid
                // matches key 5. The break is required: removing from a List and then continuing
                // its foreach throws InvalidOperationException.
                foreach(Player player in GameInfo.arrPlayer ?? new List<Player>())
                {
                    if (player.uuid.Equals(uuidOut))
                    {
                        GameInfo.arrPlayer.Remove(player);
                        break;
                    }
                }
                break;
            case 15:
                Util.Log("ADD THEM NGUOI TU NGOAI ROOM");
                EsObject dataAdd = ev.Parameters;
                Player playerNew = new Player();
                playerNew.uuid = dataAdd.getString("5", string.Empty);
                playerNew.userName = dataAdd.getString("u", string.Empty);
                playerNew.money = dataAdd.getString("6", string.Empty);
                // A player added this way sits at position 4 if key 9 is missing and gets the
                // fixed avatar "a". GameInfo.arrPlayer is created when it is null and otherwise
                // extended in place.
                playerNew.position = dataAdd.getInteger("9", 4);
                playerNew.isOwner = dataAdd.getBoolean("11", false);
                playerNew.avatar = "a";
                arrPlayer = GameInfo.arrPlayer ?? new List<Player>();
                arrPlayer.Add(playerNew);
                GameInfo.arrPlayer = arrPlayer;
                break;
            case 20:
                Util.Log("CHIA BAI");
                PelviRexLoadView.instance.hiddenLoading();
                // The deal event is kept whole in GameInfo.evInforDealCard and the loader is
                // hidden; no cards are parsed here.
                GameInfo.evInforDealCard = ev;
                break;
            case 29:
                break;
            
            case 91:
                Util.Log("CHUYEN TIEN THANH CONG");
                PelviRexLoadView.instance.hiddenLoading();
                PelviRexMess.instance.setText("Chuyển tiền thành cOI Yong");
                
                break;
            case 92://chatRoom
                Util.Log("CHAR ROOM");
                PelviRexLoadView.instance.hiddenLoading();
                // The raw chat object is appended to GameInfo.arrChatRoom, which _didLoad checks
                // on the next lobby load. The line is then shown and the input cleared.
                GameInfo.arrChatRoom.Add(ev.Parameters);
                reloadGirdChatRoom(ev.Parameters.getString("u", string.Empty), ev.Parameters.getString("109", string.Empty));
                tfChatRoom.GetComponent<UIInput>().value = string.Empty;
                break;
            case 94:
                {
                    Util.Log("BET");
                    GameInfo.betMoney = ev.Parameters.getInteger("b", 0);
                }
                break;
           
           
            case 111:
                {
                    
                    Util.Log("RUN 111 ROOM 111 ");
                    // cmd 111 is shared: for Poker it goes to onListPlayerPocker, for ChinesePoker
                    // to onListPlayerMauBinh, and for any other game it does nothing.
                    if (GameInfo.gameName.Equals("Poker"))
                    {
                        Util.Log("RUN ROOM POKER 111 ");
                        onListPlayerPocker(ev, 111);
                    }
                    else if (GameInfo.gameName.Equals("ChinesePoker"))
                    {
                        Util.Log("RUN ROOM Maubinh 111 ");
                        onListPlayerMauBinh(ev, 111);
                    }
                }
                break;
            case 114:
                {
                    if (GameInfo.gameName.Equals("Poker"))
                    {
                        Util.Log("RUN ROOM POCKER 114");
                        onListPlayerPocker(ev, 114);
                    }
                    
                }
                break;
            case 203:
                if (GameInfo.gameName.Equals("ChinesePoker"))
                {
                    Util.Log("RUN ROOM BINH 203");
                    onListPlayerMauBinh(ev, 203);
                }
                break;

            case 902:
                {
                    if (GameInfo.gameName.Equals("ThreeCards"))
                    {
                        Util.Log("RUN ROOM BA CAY 902");
                        onListPlayerBaCay(ev, 902);
                    }
                }
                break;
            case 901:
                {
                    if (GameInfo.gameName.Equals("ThreeCards"))
                    {
                        Util.Log("RUN ROOM BA CAY 901");
                        onListPlayerBaCay(ev, 901);
                    }
                }
                break;
            case 951:
                {
                    if (GameInfo.gameName.Equals("Lieng"))
                    {
                        Util.Log("RUN ROOM GAME_LIENG 951");
                        onListPlayerLieng(ev, 951);
                    }
                }
                break;
            case 954://Vao game lieng
                {
                    if (GameInfo.gameName.Equals("Lieng"))
                    {
                        Util.Log("RUN ROOM GAME_LIENG 954");
                        onListPlayerLieng(ev, 954);
                    }
                }
                break;
            // This case reads the balance under "money"; onPluginMessageEvent later overwrites it
            // with key 6 for the same cmd.
            case 47:
                User.money = ev.Parameters.getString("money", string.Empty);
                break;
            case 48:
                PelviRexLoadView.instance.hiddenLoading();
                PelviRexMess.instance.setText("Bạn không đủ tiền để tham gia phòng.");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Builds the player list from the array under key 18, or an empty list when it is missing, and
    /// publishes it as GameInfo.arrPlayer. It then sends a pingPong for the current zone and room
    /// and loads TlmnDemLa. Owner flags come from key 11 and seat positions from key 9, defaulting
    /// to 0.
    /// </summary>
    public void onListPlayerTLMN(PluginMessageEvent ev)
    {
        Util.Log("load vao game tien len nao");
        EsObject[] arrPlayerOnline = ev.Parameters.getEsObjectArray("18");
        arrPlayer = new List<Player>();
        if (arrPlayerOnline != null)
        {
            for (int i = 0; i < arrPlayerOnline.Length; i++)
            {
                EsObject player = arrPlayerOnline[i];
                Player newPlayer = new Player();
                newPlayer.uuid = player.getString("5", string.Empty);
                newPlayer.userName = player.getString("u", string.Empty);
                newPlayer.money = player.getString("6", string.Empty);
                newPlayer.position = player.getInteger("9", 0);
                newPlayer.isOwner = player.getBoolean("11", false);

                arrPlayer.Add(newPlayer);
            }
        }

        GameInfo.arrPlayer = arrPlayer;

        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.pingPong(GameInfo.zoneID, GameInfo.roomID));

        Application.LoadLevel("TlmnDemLa");
    }

    /// <summary>
    /// Same steps as onListPlayerTLMN, ending in the GameXam scene.
    /// </summary>
    public void onListPlayerXam(PluginMessageEvent ev)
    {
        Util.Log("load vao game XAM");
        EsObject[] arrPlayerOnline = ev.Parameters.getEsObjectArray("18");
        arrPlayer = new List<Player>();
        if (arrPlayerOnline != null)
        {
            for (int i = 0; i < arrPlayerOnline.Length; i++)
            {
                EsObject player = arrPlayerOnline[i];
                Player newPlayer = new Player();
                newPlayer.uuid = player.getString("5", string.Empty);
                newPlayer.userName = player.getString("u", string.Empty);
                newPlayer.money = player.getString("6", string.Empty);
                newPlayer.position = player.getInteger("9", 0);
                newPlayer.isOwner = player.getBoolean("11", false);

                arrPlayer.Add(newPlayer);
            }
        }

        GameInfo.arrPlayer = arrPlayer;

        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.pingPong(GameInfo.zoneID, GameInfo.roomID));

        Application.LoadLevel("GameXam");
    }
    /// <summary>
    /// Same steps as onListPlayerTLMN, ending in the Phom scene.
    /// </summary>
    public void onListPlayerPhom(PluginMessageEvent ev)
    {
        Util.Log("load vao game PHOM nao");
        EsObject[] arrPlayerOnline = ev.Parameters.getEsObjectArray("18");
        arrPlayer = new List<Player>();
        if (arrPlayerOnline != null)
        {
            for (int i = 0; i < arrPlayerOnline.Length; i++)
            {
                EsObject player = arrPlayerOnline[i];
                Player newPlayer = new Player();
                newPlayer.uuid = player.getString("5", string.Empty);
                newPlayer.userName = player.getString("u", string.Empty);
                newPlayer.money = player.getString("6", string.Empty);
                newPlayer.position = player.getInteger("9", 0);
                newPlayer.isOwner = player.getBoolean("11", false);

                arrPlayer.Add(newPlayer);
            }
        }

        GameInfo.arrPlayer = arrPlayer;

        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.pingPong(GameInfo.zoneID, GameInfo.roomID));

        Application.LoadLevel("Phom");
    }

    /// <summary>
    /// cmd 902 enters the game with one player: the player under "p" replaces GameInfo.arrPlayer's
    /// contents, a pingPong goes out and BaCay loads, and state stays 0 so gameState becomes empty.
    /// cmd 901 refreshes the table without a scene change: bet, state, then seated players (pP)
    /// followed by waiting ones (wP) replace GameInfo.arrPlayer.
    /// </summary>
    public void onListPlayerBaCay(PluginMessageEvent ev, int type)
    {
        int state = 0;
        Util.Log("load vao game BaCay");
        EsObject data = ev.Parameters;
        arrPlayer = new List<Player>();
        if (type == 902)
        {

            // Key p must be present in a 902 reply, because its fields are read without a check.
            EsObject playerIn = data.getEsObject("p", null);
            Player playerNew = new Player();
            playerNew.uuid = playerIn.getString("5", string.Empty);
            playerNew.userName = playerIn.getString("u", string.Empty);
            playerNew.money = playerIn.getString("6", string.Empty);
            playerNew.position = playerIn.getInteger("9", 0);
            playerNew.isOwner = playerIn.getBoolean("11", false);
            arrPlayer.Add(playerNew);

            if (GameInfo.arrPlayer == null)
            {
                GameInfo.arrPlayer = new List<Player>();
            }
            // Clearing and refilling keeps the same list instance in GameInfo. The 901 branch
            // instead assigns the new arrPlayer list.
            GameInfo.arrPlayer.Clear();
            GameInfo.arrPlayer.Add(playerNew);

            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.pingPong(GameInfo.zoneID, GameInfo.roomID));

            Application.LoadLevel("BaCay");
        }
        else if (type == 901)
        {
            Util.Log("load vao game BaCay 901");
            GameInfo.betMoney = data.getInteger("b", 0);
            state = data.getInteger("16", 0);
            EsObject[] arrPlayer1 = ev.Parameters.getEsObjectArray("pP");
            arrPlayer.Clear();
            if (arrPlayer1 != null)
            {
                for (int i = 0; i < arrPlayer1.Length; i++)
                {
                    EsObject player = arrPlayer1[i];
                    Player newPlayer = new Player();
                    newPlayer.uuid = player.getString("5", string.Empty);
                    newPlayer.userName = player.getString("u", string.Empty);
                    newPlayer.money = player.getString("6", string.Empty);
                    newPlayer.position = player.getInteger("9", 0);
                    newPlayer.isOwner = player.getBoolean("11", false);
                    arrPlayer.Add(newPlayer);
                }
            }
            // Waiting players are appended after the seated ones and their owner flag isn't read,
            // so seated players come first in the list.
            EsObject[] arrPlayerWait = ev.Parameters.getEsObjectArray("wP");
            if (arrPlayerWait != null)
            {
                for (int i = 0; i < arrPlayerWait.Length; i++)
                {
                    EsObject player = arrPlayerWait[i];
                    Player newPlayer = new Player();
                    newPlayer.uuid = player.getString("5", string.Empty);
                    newPlayer.userName = player.getString("u", string.Empty);
                    newPlayer.money = player.getString("6", string.Empty);
                    newPlayer.position = player.getInteger("9", 0);
                    arrPlayer.Add(newPlayer);
                }
            }
            GameInfo.arrPlayer = arrPlayer;

            Util.Log("MANG NGOAI ROOM GAME " + GameInfo.arrPlayer.Count);
        }
        switch (state)
        {
            case 1:
                {
                    GameInfo.gameState = "Chờ người chơi.";
                }
                break;
            case 2:
                {
                    GameInfo.gameState = "Chờ người chơi sẵn sàng.";
                }
                break;
            case 3:
                {
                    GameInfo.gameState = "Chờ chủ bàn bắt đầu.";
                }
                break;
            case 4:
                {
                    GameInfo.gameState = "Bàn đang chơi.";
                }
                break;
            case 5:
                {
                    GameInfo.gameState = "Bàn chơi đang kết thúc.";
                }
                break;
            case 6:
                {
                    GameInfo.gameState = "Chuẩn bị chia bài.";
                }
                break;
            case 7:
                {
                    GameInfo.gameState = "Chia bài";
                }
                break;
            case 8:
                {
                    GameInfo.gameState = "Xóc đĩa";
                }
                break;
            case 9:
                {
                    GameInfo.gameState = "Thời gian nhận đặt cược";
                }
                break;
            case 10:
                {
                    GameInfo.gameState = "Không nhận đặt cược nữa";
                }
                break;
            case 11:
                {
                    GameInfo.gameState = "Mở đĩa";
                }
                break;
            case 12:
                {
                    GameInfo.gameState = "Úp đĩa";
                }
                break;
            case 13:
                {
                    GameInfo.gameState = "Đang xếp";
                }
                break;
            default:
                {
                    GameInfo.gameState = string.Empty;
                }
                break;
        }
    }

    /// <summary>
    /// Same shape as onListPlayerBaCay with Lieng keys. cmd 954 enters with the one player under
    /// "p" and loads GameLieng. cmd 951 refreshes the bet, the state, the remaining and total time,
    /// the current player's uuid from cP, and the ps then wP lists. Neither branch reads owner
    /// flags.
    /// </summary>
    public void onListPlayerLieng(PluginMessageEvent ev, int type)
    {
        int state = 0;
        Util.Log("load vao game LIENG");
        EsObject data = ev.Parameters;
        arrPlayer = new List<Player>();
        if (type == 954)
        {

            EsObject playerIn = data.getEsObject("p", null);
            Player playerNew = new Player();
            playerNew.uuid = playerIn.getString("5", string.Empty);
            playerNew.userName = playerIn.getString("u", string.Empty);
            playerNew.money = playerIn.getString("6", string.Empty);
            playerNew.position = playerIn.getInteger("9", 0);
            arrPlayer.Add(playerNew);

            if (GameInfo.arrPlayer == null)
            {
                GameInfo.arrPlayer = new List<Player>();
            }
            GameInfo.arrPlayer.Clear();
            GameInfo.arrPlayer.Add(playerNew);

            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.pingPong(GameInfo.zoneID, GameInfo.roomID));

            Application.LoadLevel("GameLieng");
        }
        else if (type == 951)
        {
            Util.Log("load vao game LIENG 951");
            GameInfo.betMoney = data.getInteger("b", 0);
            state = data.getInteger("16", 0);
            GameInfo.remainingTime = data.getInteger("rmT", 0);
            GameInfo.totalTime = data.getInteger("tT", 0);

            // uuidCurrent is only replaced when cP is present, so a reply without it keeps the
            // previous value.
            if (data.getEsObject("cP", null) != null)
            {
                GameInfo.uuidCurrent = data.getEsObject("cP").getString("5", string.Empty);
            }

            EsObject[] arrPlayer1 = ev.Parameters.getEsObjectArray("ps");
            arrPlayer.Clear();
            if (arrPlayer1 != null)
            {
                for (int i = 0; i < arrPlayer1.Length; i++)
                {
                    EsObject player = arrPlayer1[i];
                    Player newPlayer = new Player();
                    newPlayer.uuid = player.getString("5", string.Empty);
                    newPlayer.userName = player.getString("u", string.Empty);
                    newPlayer.money = player.getString("6", string.Empty);
                    newPlayer.position = player.getInteger("9", 0);
                    arrPlayer.Add(newPlayer);
                }
            }
            EsObject[] arrPlayerWait = ev.Parameters.getEsObjectArray("wP");
            if (arrPlayerWait != null)
            {
                for (int i = 0; i < arrPlayerWait.Length; i++)
                {
                    EsObject player = arrPlayerWait[i];
                    Player newPlayer = new Player();
                    newPlayer.uuid = player.getString("5", string.Empty);
                    newPlayer.userName = player.getString("u", string.Empty);
                    newPlayer.money = player.getString("6", string.Empty);
                    newPlayer.position = player.getInteger("9", 0);
                    arrPlayer.Add(newPlayer);
                }
            }
            GameInfo.arrPlayer = arrPlayer;

            Util.Log("MANG NGOAI ROOM GAME " + GameInfo.arrPlayer.Count);
        }
        switch (state)
        {
            case 1:
                {
                    GameInfo.gameState = "Chờ người chơi.";
                }
                break;
            case 2:
                {
                    GameInfo.gameState = "Chờ người chơi sẵn sàng.";
                }
                break;
            case 3:
                {
                    GameInfo.gameState = "Chờ chủ bàn bắt đầu.";
                }
                break;
            case 4:
                {
                    GameInfo.gameState = "Bàn đang chơi.";
                }
                break;
            case 5:
                {
                    GameInfo.gameState = "Bàn chơi đang kết thúc.";
                }
                break;
            case 6:
                {
                    GameInfo.gameState = "Chuẩn bị chia bài.";
                }
                break;
            case 7:
                {
                    GameInfo.gameState = "Chia bài";
                }
                break;
            case 8:
                {
                    GameInfo.gameState = "Xóc đĩa";
                }
                break;
            case 9:
                {
                    GameInfo.gameState = "Thời gian nhận đặt cược";
                }
                break;
            case 10:
                {
                    GameInfo.gameState = "Không nhận đặt cược nữa";
                }
                break;
            case 11:
                {
                    GameInfo.gameState = "Mở đĩa";
                }
                break;
            case 12:
                {
                    GameInfo.gameState = "Úp đĩa";
                }
                break;
            case 13:
                {
                    GameInfo.gameState = "Đang xếp";
                }
                break;
            default:
                {
                    GameInfo.gameState = string.Empty;
                }
                break;
        }
    }

    /// <summary>
    /// cmd 111 only resets gameState to empty, since state stays 0. cmd 114 copies the full table
    /// into GameInfo: state, community cards, timers, current player, and bet and money limits from
    /// the gD object. It then reads seated (ps) and waiting (wP) players, sends a pingPong and
    /// loads Pocker.
    /// </summary>
    public void onListPlayerPocker(PluginMessageEvent ev, int type)
    {

        int state = 0;
        Util.Log("load vao game POCKER");
        EsObject data = ev.Parameters;
        arrPlayer = new List<Player>();
        if (type == 111)
        {
        }
        else if (type == 114)
        {
            state = data.getInteger("16", 0);
            GameInfo.communityCards = data.getIntegerArray("cCs");
            GameInfo.remainingTime = data.getInteger("rmT", 0);
            GameInfo.totalTime = data.getInteger("tT", 0);
            if (data.getEsObject("cP", null) != null)
            {
                GameInfo.uuidCurrent = data.getEsObject("cP").getString("5", string.Empty);
                Debug.Log("coooooooooooooooooooooo " + GameInfo.uuidCurrent + "va" + GameInfo.remainingTime);
            }
            // gD must be present in a 114 reply, because its fields are read without a check.
            EsObject gameData = data.getEsObject("gD", null);
            GameInfo.betMoney = gameData.getInteger("b", 0);
            GameInfo.minbet = gameData.getInteger("b", 0);
            GameInfo.minMoney = gameData.getString("mM", string.Empty);
            GameInfo.maxMoney = gameData.getString("MM", string.Empty);
            arrPlayer.Clear();
            EsObject[] arrPlayer1 = ev.Parameters.getEsObjectArray("ps");
            if (arrPlayer1 != null)
            {
                for (int i = 0; i < arrPlayer1.Length; i++)
                {
                    EsObject player = arrPlayer1[i];
                    Player newPlayer = new Player();
                    newPlayer.uuid = player.getString("5", string.Empty);
                    newPlayer.userName = player.getString("u", string.Empty);
                    newPlayer.money = player.getString("6", string.Empty);
                    newPlayer.moneyUseInGame = player.getString("mU", string.Empty);
                    newPlayer.position = player.getInteger("9", 0);
                    newPlayer.currentBet = player.getString("cB", string.Empty);
                    newPlayer.isOwner = player.getBoolean("11", false);
                    // Only seated players get a state label and isHaveCardPoker; waiting players
                    // keep the Player defaults for both.
                    newPlayer.stringState = convertGameState(player.getString("16", string.Empty));
                    newPlayer.isHaveCardPoker = true;
                    arrPlayer.Add(newPlayer);
                }
            }

            EsObject[] arrPlayerWait = ev.Parameters.getEsObjectArray("wP");
            if (arrPlayerWait != null)
            {
                for (int i = 0; i < arrPlayerWait.Length; i++)
                {
                    EsObject player = arrPlayerWait[i];
                    Player newPlayer = new Player();
                    newPlayer.uuid = player.getString("5", string.Empty);
                    newPlayer.userName = player.getString("u", string.Empty);
                    newPlayer.money = player.getString("6", string.Empty);
                    newPlayer.moneyUseInGame = player.getString("mU", string.Empty);
                    newPlayer.position = player.getInteger("9", 0);
                    newPlayer.currentBet = player.getString("cB", string.Empty);
                    newPlayer.isOwner = player.getBoolean("11", false);
                    arrPlayer.Add(newPlayer);
                }
            }
            GameInfo.arrPlayer = arrPlayer;
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.pingPong(GameInfo.zoneID, GameInfo.roomID));

            Application.LoadLevel("Pocker");

        }
        // This parser maps states 1 to 11, so 12 and 13 give an empty text here, unlike the other
        // parsers.
        switch (state)
        {
            case 1:
                {
                    GameInfo.gameState = "Chờ người chơi.";
                }
                break;
            case 2:
                {
                    GameInfo.gameState = "Chờ người chơi sẵn sàng.";
                }
                break;
            case 3:
                {
                    GameInfo.gameState = "Chờ chủ bàn bắt đầu.";
                }
                break;
            case 4:
                {
                    GameInfo.gameState = "Bàn đang chơi.";
                }
                break;
            case 5:
                {
                    GameInfo.gameState = "Bàn chơi đang kết thúc.";
                }
                break;
            case 6:
                {
                    GameInfo.gameState = "Chuẩn bị chia bài.";
                }
                break;
            case 7:
                {
                    GameInfo.gameState = "Chia bài";
                }
                break;
            case 8:
                {
                    GameInfo.gameState = "Xóc đĩa";
                }
                break;
            case 9:
                {
                    GameInfo.gameState = "Thời gian nhận đặt cược";
                }
                break;
            case 10:
                {
                    GameInfo.gameState = "Không nhận đặt cược nữa";
                }
                break;
            case 11:
                {
                    GameInfo.gameState = "Mở đĩa";
                }
                break;
            default:
                {
                    GameInfo.gameState = string.Empty;
                }
                break;
        }
    }

    /// <summary>
    /// Turns a per-player action code into a label. "1" to "8" get fixed texts, and any other
    /// value, including empty, is returned unchanged: "9" stays "9".
    /// </summary>
    public string convertGameState(string me)
    {
        string meNub = string.Empty;
        if (me.Equals("7"))
        {
            meNub = "Xem Bài";
        }
        else if (me.Equals("8"))
        {
            meNub = "quitGame";
        }
        else if (me.Equals("6"))
        {
            meNub = "Bỏ Bài";
        }
        else if (me.Equals("5"))
        {
            meNub = "allIn";
        }
        else if (me.Equals("4"))
        {
            meNub = "Thêm cược";
        }
        else if (me.Equals("3"))
        {
            meNub = "Theo";
        }
        else if (me.Equals("2"))
        {
            meNub = "bigBlind";
        }
        else if (me.Equals("1"))
        {
            meNub = "smallBlind";
        }
        else
        {
            meNub = me;
        }
        return meNub;
    }

    /// <summary>
    /// cmd 111 enters with the one player under "p", which is read without a default and must be
    /// present; it refills GameInfo's list in place and loads Binh. cmd 203 rebuilds the list from
    /// pP and wP, marks seated players with isPlayingPlayer true and waiting ones false, and leaves
    /// the scene as it is.
    /// </summary>
    public void onListPlayerMauBinh(PluginMessageEvent ev, int type)
    {
        int state = 0;
        Util.Log("load vao game MauBinh");
        EsObject data = ev.Parameters;
        arrPlayer = new List<Player>();
        if (type == 111)
        {
            Util.Log("load vao game MauBinh111");
            EsObject playerIn = data.getEsObject("p");
            Player playerNew = new Player();
            playerNew.uuid = playerIn.getString("5", string.Empty);
            playerNew.userName = playerIn.getString("u", string.Empty);
            playerNew.money = playerIn.getString("6", string.Empty);
            playerNew.position = playerIn.getInteger("9", 0);
            playerNew.currentBet = playerIn.getString("cB", string.Empty);
            playerNew.isOwner = playerIn.getBoolean("11", false);
            arrPlayer.Add(playerNew);

            if (GameInfo.arrPlayer == null)
            {
                GameInfo.arrPlayer = new List<Player>();
            }
            GameInfo.arrPlayer.Clear();
            GameInfo.arrPlayer.Add(playerNew);

            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.pingPong(GameInfo.zoneID, GameInfo.roomID));

            Application.LoadLevel("Binh");
        }
        else if (type == 203) // cap nhat bang thong tin
        {
            Util.Log("load vao game MauBinh203");
            GameInfo.betMoney = data.getInteger("b", 0);
            state = data.getInteger("16", 0);
            EsObject[] arrPlayer1 = ev.Parameters.getEsObjectArray("pP");
            arrPlayer.Clear();
            if (arrPlayer1 != null)
            {
                for (int i = 0; i < arrPlayer1.Length; i++)
                {
                    EsObject player = arrPlayer1[i];
                    Player newPlayer = new Player();
                    newPlayer.uuid = player.getString("5", string.Empty);
                    newPlayer.userName = player.getString("u", string.Empty);
                    newPlayer.money = player.getString("6", string.Empty);
                    newPlayer.position = player.getInteger("9", 0);
                    newPlayer.currentBet = player.getString("cB", string.Empty);
                    newPlayer.isOwner = player.getBoolean("11", false);
                    newPlayer.isPlayingPlayer = true;
                    arrPlayer.Add(newPlayer);
                }
            }
            EsObject[] arrPlayerWait = ev.Parameters.getEsObjectArray("wP");
            if (arrPlayerWait != null)
            {
                for (int i = 0; i < arrPlayerWait.Length; i++)
                {
                    EsObject player = arrPlayerWait[i];
                    Player newPlayer = new Player();
                    newPlayer.uuid = player.getString("5", string.Empty);
                    newPlayer.userName = player.getString("u", string.Empty);
                    newPlayer.money = player.getString("6", string.Empty);
                    newPlayer.position = player.getInteger("9", 0);
                    newPlayer.currentBet = player.getString("cB", string.Empty);
                    newPlayer.isOwner = player.getBoolean("11", false);
                    newPlayer.isPlayingPlayer = false;
                    arrPlayer.Add(newPlayer);
                }
            }
            GameInfo.arrPlayer = arrPlayer;

            Util.Log("MANG NGOAI ROOM GAME " + GameInfo.arrPlayer.Count);
        }
        switch (state)
        {
            case 1:
                {
                    GameInfo.gameState = "Chờ người chơi.";
                }
                break;
            case 2:
                {
                    GameInfo.gameState = "Chờ người chơi sẵn sàng.";
                }
                break;
            case 3:
                {
                    GameInfo.gameState = "Chờ chủ bàn bắt đầu.";
                }
                break;
            case 4:
                {
                    GameInfo.gameState = "Bàn đang chơi.";
                }
                break;
            case 5:
                {
                    GameInfo.gameState = "Bàn chơi đang kết thúc.";
                }
                break;
            case 6:
                {
                    GameInfo.gameState = "Chuẩn bị chia bài.";
                }
                break;
            case 7:
                {
                    GameInfo.gameState = "Chia bài";
                }
                break;
            case 8:
                {
                    GameInfo.gameState = "Xóc đĩa";
                }
                break;
            case 9:
                {
                    GameInfo.gameState = "Thời gian nhận đặt cược";
                }
                break;
            case 10:
                {
                    GameInfo.gameState = "Không nhận đặt cược nữa";
                }
                break;
            case 11:
                {
                    GameInfo.gameState = "Mở đĩa";
                }
                break;
            case 12:
                {
                    GameInfo.gameState = "Úp đĩa";
                }
                break;
            case 13:
                {
                    GameInfo.gameState = "Đang xếp";
                }
                break;
            default:
                {
                    GameInfo.gameState = string.Empty;
                }
                break;
        }
    }

    /// <summary>
    /// Reacts only when key 300 equals 400. It stores the table array under 401 in
    /// GameInfo.arrPhong, copies it into listBanChoi, shares that list as
    /// GameInfo.listBanTrongPhong and loads SelectRoom.
    /// </summary>
    public void OnjoinChaneelNew(PluginMessageEvent ev)
    {

        if (ev.Parameters.getInteger("300", 0) == 400)
        {
            GameInfo.arrPhong = ev.Parameters.getEsObjectArray("401");
            // GameInfo.listBanTrongPhong is this same instance, so clearing it here also clears
            // what an earlier message published.
            if (listBanChoi.Count != 0)
            {
                listBanChoi.Clear();
            }
            // Key 401 must hold an array whenever key 300 is 400, since a foreach over a null
            // array throws NullReferenceException.
            foreach (EsObject objMachine in ev.Parameters.getEsObjectArray("401"))
            {
                listBanChoi.Add(objMachine);
            }

            GameInfo.listBanTrongPhong = listBanChoi;

            Application.LoadLevel("SelectRoom");
        }
    }

    /// <summary>
    /// Maps the result text under "r" to a message: "err", "1", "2" and "ok" each have one. Any
    /// other value, or a missing key read as "0", shows an empty message.
    /// </summary>
    public void OnUpdateChangePass(PluginMessageEvent ev)
    {
        string thongBao = string.Empty;
        if (ev.Parameters.getString("r", "0").Equals("err"))
        {
            thongBao = "Lỗi cập nhật mật khẩu";
        }
        else if (ev.Parameters.getString("r", "0").Equals("1"))
        {
            thongBao = "Mật khẩu hiện tại không chính xác";
        }
        else if (ev.Parameters.getString("r", "0").Equals("2"))
        {
            thongBao = "Định dạng mật khẩu mới chưa đúng";
        }
        else if (ev.Parameters.getString("r", "0").Equals("ok"))
        {
            thongBao = "Cập nhật mật khẩu thành công";
        }
        PelviRexMess.instance.setText(thongBao);
    }

    /// <summary>
    /// Same as OnUpdateChangePass, with only "err" and "ok" recognised.
    /// </summary>
    public void OnUpdateUserInfo(PluginMessageEvent ev)
    {
        string thongBao = string.Empty;
        if (ev.Parameters.getString("r", "0").Equals("err"))
        {
            thongBao = "Lỗi cập nhật thông tin";
        }
        else if (ev.Parameters.getString("r", "0").Equals("ok"))
        {
            thongBao = "Cập nhật thông tin thành công";
        }
        PelviRexMess.instance.setText(thongBao);
    }
    void Update()
    {

    }

    /// <summary>
    /// Repaints the balance every frame from User.money, so handlers only need to update User.money
    /// for the header to follow.
    /// </summary>
    void LateUpdate()
    {
        lblMoney.text = GameInfo.convertMoney(User.money);
    }

    public void napG()
    {
    }

    /// <summary>
    /// Detaches the three handlers added in Start; without this, a socket object that outlives this
    /// scene would keep calling into a destroyed component. The null check covers a destroy that
    /// happens before Start found the socket.
    /// </summary>
    void OnDestroy()
    {
        if (goSocket != null)
        {
            goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage -= onPluginMessageEvent;
            goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent -= onPrivateMessageEvent;
            goSocket.GetComponent<PelviRexSocket>().MyJoinRoomEvent -= onJoinRoomEvent;
        }
    }


}
