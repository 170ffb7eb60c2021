/*
 * Runs the client side of one table of a chip-betting game in Unity with NGUI. Plugin messages
 * from the PelviRexSocket object are routed by plugin name and "cmd", and the state codes show or
 * hide buttons, start timers and animate chip objects between the chip buttons, six betting areas
 * and the player spots. Player actions are only sent as requests: bets, rebet, cancel, taking or
 * dropping the isMain role, and selling an area. Money, labels and stakes change only when the
 * matching reply arrives. Shared fields hold the per-area table totals (even, odd, …), this
 * player's own stakes (evenMe, …), the others' share last seen, and the result flags. Settlement
 * of a result runs as a chain of TuTimer callbacks, with chips taken from and returned to
 * poolList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Telsarex.Electroserver5.Api;
using System;
using System.Linq;
using System.Globalization;

/// <summary>
/// Unity calls Start once and Update every frame. Socket events reach the handlers subscribed in
/// inItUI, which are removed again in OnDestroy.
/// </summary>
public class Xocdia : MonoBehaviour
{
    public GameObject goNotify;
    public UILabel lbNotify;
    public GameObject goTalkAlert;
    public GameObject btnAuto;
    /// <summary>
    /// Toggled by autoOut. When true, ResetGame sends the quit request as the next round is
    /// prepared (state 3).
    /// </summary>
    private bool isTudongthoat;
    private GameObject goSocket;
    public GameObject goSound;
    public GameObject goChat;
    public GameObject goUserInfor;
    public GameObject goBanCua;
    public GameObject goQuitGame;
    public GameObject goBatDia;
    /// <summary>
    /// OrderHat positions and re-sprites entries 0 to 3, so this list must hold at least four
    /// pieces.
    /// </summary>
    public List<GameObject> listHat;
    public GameObject goBat;
    public GameObject goChan;
    public GameObject goLe;
    public GameObject goPhu1;
    public GameObject goPhu2;
    public GameObject goPhu3;
    public GameObject goPhu4;
    public GameObject goGheMe;
    public GameObject goMomey1;
    public GameObject goMomey2;
    public GameObject goMomey3;
    public GameObject goMomey4;
    public GameObject goOverPot;
    public GameObject goOverFloorBig;
    public GameObject goOverFloorSmall;
    public GameObject goMomeyOther;
    public GameObject goNhaCai;
    public GameObject goNhaCai1;
    public GameObject goTimer;
    /// <summary>
    /// These six buttons are shown and hidden by the state handlers and setVisibleButton.
    /// _btnXinCai appears on cmd 86. _btnHuyCai is for isMain. The two sell buttons appear in state
    /// 10 for isMain. _btnDatLai and _btnHuyCuoc appear in state 9 only when isMain is false.
    /// </summary>
    public GameObject _btnXinCai;
    public GameObject _btnHuyCai;
    public GameObject _btnBanCuaChan;
    public GameObject _btnBanCuaLe;
    public GameObject _btnDatLai;
    public GameObject _btnHuyCuoc;
    /// <summary>
    /// Index 0 to 3 of the selected chip button (goMomey1 to goMomey4), set by selectMoney1 to
    /// selectMoney4. It selects both the bet amount GameInfo.rangeBetting[typeMoney] and the chip
    /// sprite drawn for an accepted bet.
    /// </summary>
    int typeMoney;
    /// <summary>
    /// Overwritten with GameInfo.rangeBetting[0] whenever the betting ranges are loaded or
    /// restored.
    /// </summary>
    int moneyBet = 2;
    /// <summary>
    /// Becomes true only when a cmd 81 reply names this player's uuid, and false again on a
    /// matching cmd 82. It decides where chips fly during settlement and which buttons are shown.
    /// </summary>
    private bool isMain = false;
    /// <summary>
    /// Idle chip objects parked under goPool. useObjectInPool takes from the front and returnPool
    /// appends. An empty pool makes the movers instantiate a fresh "xeng" chip instead.
    /// </summary>
    List<GameObject> poolList = new List<GameObject>();
    Vector3 dichuyen = new Vector3(0, 40, 0);
    public GameObject _goSliderBet;
    public GameObject _lbAllIn;
    /// <summary>
    /// Lower bound of the sell slider. maxMoneyBet is its upper bound; clickBanCuaChan and
    /// clickBanCuaLe set it to that area's table total, and convertMoney also caps its rounded
    /// result by it.
    /// </summary>
    long minMoneyBet;
    long maxMoneyBet = 10000;
    public GameObject goMuc1, goMuc2;
    /// <summary>
    /// nameDonvi and donvi (declared further down) hold the suffix and multiplier of the tier that
    /// convertMoney(float) chose last.
    /// </summary>
    string nameDonvi = " V";
    /// <summary>
    /// Result code read by OrderHat. The tens digit is the number of "gp_xucxac_do" pieces and the
    /// ones digit the number of "gp_xucxac_trang" pieces: 31, 13, 40, 4 (that is, 04) and 22.
    /// </summary>
    int typeHat = 1;
    /// <summary>
    /// Area code from the sell reply (key "27"). DevicePotToOtherByBanCua treats 1 as goChan and
    /// any other value as goLe.
    /// </summary>
    int typeBanCua = 1;
    /// <summary>
    /// Reused request buffers: index 0 carries the area code and index 1 the amount. The codes are
    /// 1 goChan, 2 goLe, 3 goPhu4, 4 goPhu3, 5 goPhu2 and 6 goPhu1; transfer only uses 1 and 2.
    /// </summary>
    int[] betting = new int[] { 1, 10 }; int[] transfer = new int[] { 1, 50 };
    public GameObject go_btnBuyGold;
    public GameObject goPool;
    public GameObject _btnSound;
    public GameObject _btnVibler;
    public GameObject btVqgd;
    public GameObject hotline;
    public GameObject pf_VongQuayGiaiDen;
    /// <summary>
    /// Result flags from cmd 83, keys "21" to "26". The settlement steps read them seconds later on
    /// timers, so they must not change until the payout step has run.
    /// </summary>
    bool isEven, isOdd, isThreeBlack, isThreeWhite, isFourBlack, isFourWhite;
    /// <summary>
    /// Amount from the sell reply's key "6", kept alongside typeBanCua.
    /// </summary>
    long moneyBanCua;
    /// <summary>
    /// Running counts of results since this object was created; ResetGame does not clear them.
    /// </summary>
    int sumResultEven;
    int sumResultOdd;
    /// <summary>
    /// Net change for this player, taken from cmd 27 key "40" and shown as floating text at the end
    /// of settlement.
    /// </summary>
    int subMoney;
    bool isCaiRoiCho;
    /// <summary>
    /// Update counts timeSoc down from the 3 seconds set by SocLo while isSoc is true, then stops
    /// the shake.
    /// </summary>
    bool isSoc;
    float timeSoc;
    /// <summary>
    /// Gates clickDatlai. ResetGame sets it to true; state 9 and a successful cancel set it to
    /// false; clickDatlai sets it to true after resending. So a rebet happens at most once per
    /// betting phase unless the bets are cancelled in between.
    /// </summary>
    bool isDatLai;

    void Start()
    {
        // Shows or hides the buy-gold button from a saved flag, then builds the table.
        go_btnBuyGold.SetActive(Save.m_isHiddenBuyGold);
        inItUI();
    }

    /// <summary>
    /// Waits one frame, then preloads 200 chips from the "xeng" resource under goPool. Later movers
    /// can then reuse them instead of instantiating.
    /// </summary>
    IEnumerator ceateXengReady()
    {
        yield return null;
        for (int i = 0; i < 200; i++)
        {
            GameObject xeng = (GameObject)Instantiate(Resources.Load("xeng"));
            xeng.transform.parent = goPool.transform;
            poolList.Add(xeng);
        }
    }

    public void onClickSettings()
    {
        PelviRexSetting.instance.setShow(this.gameObject);
    }
    /// <summary>
    /// Disables the button's collider so repeated presses send nothing more. Only a cmd 706 reply
    /// from LuckyCyclePlugin that carries "packs" enables it again.
    /// </summary>
    public void clickVQGD()
    {
        btVqgd.GetComponent<BoxCollider>().enabled = false;
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getItemLuckyCycle());
    }

    /// <summary>
    /// Amount last produced by convertMoney(float), already rounded and scaled by tier. sendBanCua
    /// sends it, and resetSlider puts it back to minMoneyBet.
    /// </summary>
    float moneyBetGame = 0;
    /// <summary>
    /// Puts the slider at 0 and labels the goMuc1 and goMuc2 marks with the 30% and 60% points of
    /// the range. Example: with min 0 and max 20000, the marks read 6000 → "6 K" and 12000 → "12
    /// K".
    /// </summary>
    void resetSlider()
    {
        _lbAllIn.GetComponent<UILabel>().gradientTop = Color.white;
        _lbAllIn.GetComponent<UILabel>().text = "0 " + "V";
        _goSliderBet.GetComponent<UISlider>().value = 0;
        float per_3 = 0.3f * (maxMoneyBet - minMoneyBet) + minMoneyBet;
        float per_6 = 0.6f * (maxMoneyBet - minMoneyBet) + minMoneyBet;
        float per_8 = 0.8f * (maxMoneyBet - minMoneyBet) + minMoneyBet;

        goMuc1.transform.GetChild(0).GetComponent<UILabel>().text = convertMoney(per_3);
        goMuc2.transform.GetChild(0).GetComponent<UILabel>().text = convertMoney(per_6);
        // Needed because each convertMoney call above overwrites moneyBetGame, leaving it at the
        // 60% mark. Without this line, a sell sent before touching the slider would carry that
        // amount.
        moneyBetGame = minMoneyBet;
    }

    public void selectSub()
    {
        // Steps the slider down by 0.1 and clamps at 0; for example, 0.05 becomes 0.
        _goSliderBet.GetComponent<UISlider>().value = _goSliderBet.GetComponent<UISlider>().value - 0.1f <= 0 ? 0 : _goSliderBet.GetComponent<UISlider>().value - 0.1f;
    }
    public void selectAdd()
    {
        // Steps the slider up by 0.1 and clamps at 1; for example, 0.95 becomes 1.
        _goSliderBet.GetComponent<UISlider>().value = _goSliderBet.GetComponent<UISlider>().value + 0.1f >= 1 ? 1 : _goSliderBet.GetComponent<UISlider>().value + 0.1f;
    }
    public void selectall()
    {
        _goSliderBet.GetComponent<UISlider>().value = 1;
    }
    int donvi = 0;
    /// <summary>
    /// Maps the slider value linearly: amount = value × (max − min) + min. Example: 0.5 over
    /// 0..50000 gives 25000, the label "25 K" and moneyBetGame 25000. When max is not above min
    /// nothing is updated, so moneyBetGame keeps its previous value.
    /// </summary>
    public void sliderChange()
    {
        float moneyRate = _goSliderBet.GetComponent<UISlider>().value;
        if (maxMoneyBet > minMoneyBet)
        {
            float rate = moneyRate * (maxMoneyBet - minMoneyBet) + minMoneyBet;
            _lbAllIn.GetComponent<UILabel>().text = convertMoney(rate);
            Debug.Log("moneyRate " + rate);
            Debug.Log("_lbAllIn  " + convertMoney(rate));
        }

    }

    /// <summary>
    /// Picks a tier by magnitude: below 1000 it rounds to hundreds, tens or units, and above that
    /// it uses K, M and B. It rounds with Math.Round, which sends exact halves to the even
    /// neighbour, then caps the result by maxMoneyBet in the same unit. As side effects it stores
    /// donvi, nameDonvi and moneyBetGame; the other overload takes strings.
    /// </summary>
    private string convertMoney(float moneyRate)
    {
        string valueConvert = string.Empty;
        float result = 0;
        if (moneyRate < 1000)
        {
            donvi = 1;
            nameDonvi = " V";
            if (moneyRate >= 100)
            {
                // Example: 456 gives 4.56, which rounds to 5, then min(5, maxMoneyBet/100) × 100 =
                // 500, "500 V". A value of 250 gives 2.5, which rounds to 2, so 200.
                result = (float)System.Math.Min(System.Math.Round(moneyRate / 100, 0), maxMoneyBet / 100) * 100;
            }
            else if (moneyRate >= 10)
            {
                result = (float)System.Math.Min(System.Math.Round(moneyRate / 10, 0), maxMoneyBet / 10) * 10;
            }
            else
            {
                result = (float)System.Math.Min(System.Math.Round(moneyRate, 0), maxMoneyBet);
            }
        }
        else if (moneyRate >= 1000 && moneyRate < 1000000)
        {
            donvi = 1000;
            nameDonvi = " K";
            // The cap uses long integer division. Example: with maxMoneyBet 1500, a slider at full
            // gives 1500, round(1.5) = 2, then min(2, 1) = 1, so "1 K" and moneyBetGame 1000.
            result = (float)System.Math.Min(System.Math.Round(moneyRate / 1000, 0), maxMoneyBet / 1000);
        }
        else if (moneyRate >= 1000000 && moneyRate < 1000000000)
        {
            donvi = 1000000;
            nameDonvi = " M";
            result = (float)System.Math.Min(System.Math.Round(moneyRate / 1000000, 0), maxMoneyBet / 1000000);
        }
        else if (moneyRate >= 1000000000)
        {
            donvi = 1000000000;
            nameDonvi = " B";
            result = (float)System.Math.Min(System.Math.Round(moneyRate / 1000000000, 0), maxMoneyBet / 1000000000);
        }
        moneyBetGame = (result) * donvi;

        valueConvert = result + nameDonvi;
        Util.Log("ket qua " + (result) * donvi);
        Util.Log("ket qua strMoney " + valueConvert);
        return valueConvert;
    }
    #region business method
    /// <summary>
    /// Order matters. The chip labels and resetAllFloor run before any stored reconnect event is
    /// replayed, so the restored state is not wiped afterwards. The socket handlers attached here
    /// stay until OnDestroy.
    /// </summary>
    public void inItUI()
    {
        StartCoroutine(loadElementDelay());
        isMain = false;
        _btnXinCai.SetActive(false);
        setVisibleButton(false);
        PelviRexMess.instance.addTo(this.gameObject);
        PelviRexLoadView.instance.addTo(this.gameObject);
        PelviRexNapThe.instance.addTo(this.gameObject);
        goQuitGame.SetActive(false);
        goUserInfor.transform.parent = this.gameObject.transform;
        goUserInfor.transform.localPosition = new Vector3(0, 0f, 0);
        goUserInfor.SetActive(false);

        goBanCua.transform.parent = this.gameObject.transform;
        goBanCua.transform.localPosition = new Vector3(0, 0f, 0);
        goBanCua.SetActive(false);
        _btnDatLai.SetActive(false);
        _btnHuyCuoc.SetActive(false);
        // GameObject.Find returns null when no active object has this name, and the next line
        // would then throw.
        goSocket = GameObject.Find("PelviRexSocket");
        goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage += onPluginMessageEvent;
        goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent += onPrivateMessageEvent;
        // User.money is a string here, so this uses the convertMoney(string) overload, which adds
        // thousands separators.
        goGheMe.GetComponent<playView>().username.text = User.userName;
        goGheMe.GetComponent<playView>().money.text = convertMoney(User.money);
        goOverPot.transform.localPosition = goMomey1.transform.localPosition;
        // The chip buttons read indices 0 to 3, and Bet* index the array by typeMoney, so a loaded
        // range needs at least four entries.
        if (GameInfo.rangeBetting != null && GameInfo.rangeBetting.Length > 0)
        {
            moneyBet = GameInfo.rangeBetting[0];
            goMomey1.transform.GetChild(0).GetComponent<UILabel>().text = Save.convertMoney(GameInfo.rangeBetting[0] + string.Empty);
            goMomey2.transform.GetChild(0).GetComponent<UILabel>().text = Save.convertMoney(GameInfo.rangeBetting[1] + string.Empty);
            goMomey3.transform.GetChild(0).GetComponent<UILabel>().text = Save.convertMoney(GameInfo.rangeBetting[2] + string.Empty);
            goMomey4.transform.GetChild(0).GetComponent<UILabel>().text = Save.convertMoney(GameInfo.rangeBetting[3] + string.Empty);
        }
        resetAllFloor();
        // The stored reconnect event is replayed once and then cleared, so a later init does not
        // apply it again.
        if (User.isReconnect)
        {
            if (GameInfo.evReconnect != null)
            {
                handelePluginReconnect(GameInfo.evReconnect);
            }
            GameInfo.evReconnect = null;
        }
        // When User.charing is "-1", the first child of the quit dialog is hidden.
        if (User.charing.Equals("-1"))
        {
            goQuitGame.transform.GetChild(0).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Yields one frame before touching the UI. It then sets the auto-quit checkbox sprite to off
    /// to match isTudongthoat, and creates the chat panel hidden.
    /// </summary>
    IEnumerator loadElementDelay()
    {
        yield return null;
        btnAuto.transform.GetChild(0).GetComponent<UISprite>().spriteName = "lg_check_off";
        hotline.GetComponent<UILabel>().text = "Hotline " + User.numberSupport;
        PelviRexLoadView.instance.hiddenLoading();
        goChat = (GameObject)Instantiate(Resources.Load("pf_panel_chat"));
        goChat.name = "pf_panel_chat";
        goChat.transform.parent = this.gameObject.transform;
        goChat.transform.localPosition = new Vector3(0, 0f, 0);
        goChat.transform.localScale = new Vector3(1, 1, 1);
        goChat.SetActive(false);
        // An empty gameState shows nothing. Two specific waiting-state strings are replaced by one
        // fixed message, and any other state text is shown as it is.
        if (!GameInfo.gameState.Equals(string.Empty))
        {
            if (GameInfo.gameState.Equals("Chờ người chơi.") | GameInfo.gameState.Equals("Chờ chủ bàn bắt đầu."))
            {
                goTalkAlert.GetComponent<TapTalk>().setText("Ván chơi chuẩn bị bắt đầu");
            }
            else
            {
                goTalkAlert.GetComponent<TapTalk>().setText(GameInfo.gameState);
            }
        }
    }
    public void clickNapthe()
    {
        goQuitGame.SetActive(false);
        PelviRexNapThe.instance.setShow();
    }
    /// <summary>
    /// Used both for the event stored in GameInfo at init and for a live cmd 93. It restores the
    /// player fields from "p" (uuid "5", money "6", name "u") and the chip ranges from "88", then
    /// applies state "16". A missing state gives −1, which matches no case.
    /// </summary>
    void handelePluginReconnect(PluginMessageEvent ev)
    {
        EsObject esob = ev.Parameters.getEsObject("p", null);
        if (esob != null)
        {
            User.uuid = esob.getString("5", string.Empty);
            User.money = esob.getString("6", "0");
            User.userName = esob.getString("u", string.Empty);
            goGheMe.GetComponent<playView>().money.text = convertMoney(User.money);
        }
        GameInfo.rangeBetting = ev.Parameters.getIntegerArray("88", null);
        if (GameInfo.rangeBetting != null)
        {
            moneyBet = GameInfo.rangeBetting[0];
            goMomey1.transform.GetChild(0).GetComponent<UILabel>().text = Save.convertMoney(GameInfo.rangeBetting[0] + string.Empty);
            goMomey2.transform.GetChild(0).GetComponent<UILabel>().text = Save.convertMoney(GameInfo.rangeBetting[1] + string.Empty);
            goMomey3.transform.GetChild(0).GetComponent<UILabel>().text = Save.convertMoney(GameInfo.rangeBetting[2] + string.Empty);
            goMomey4.transform.GetChild(0).GetComponent<UILabel>().text = Save.convertMoney(GameInfo.rangeBetting[3] + string.Empty);
        }
        onGameStateInt(ev.Parameters.getInteger("16", -1));
    }
    /// <summary>
    /// Same handling as onGameState, fed by the reconnect payload. It differs in two places: state
    /// 8 starts a 5-second timer instead of 3, and state 10 starts its timer whether or not
    /// GameInfo.hasBanker is set.
    /// </summary>
    void onGameStateInt(int state)
    {
        switch (state)
        {
            case 0: //trang thai trong
                break;
            case 3://Trang thai sau khi xet nha cai
                _btnDatLai.SetActive(false);
                _btnHuyCuoc.SetActive(false);
                isCaiRoiCho = false;
                goTalkAlert.GetComponent<TapTalk>().setText("Chuẩn bị ván mới.");
                if (isMain)
                {
                    _btnHuyCai.SetActive(true);
                }
                // resetAllFloor clears labels and highlights. ResetGame zeroes all stakes, returns
                // every chip to the pool, resets the bowl and may send the auto-quit request.
                resetAllFloor();
                ResetGame();
                break;
            case 4://Trang thai xet nha cai
                break;
            case 8: //trang thai xoc dia

                _btnXinCai.SetActive(false);
                goTalkAlert.GetComponent<TapTalk>().setText("Nhà cái xóc đĩa.");
                goTimer.GetComponent<TimerProgress>().setTimer(5);
                // SocLo always shakes for 3 seconds, whatever value the timer is given.
                SocLo();
                break;
            case 9: //trang thai dat cuoc

                _btnHuyCai.SetActive(false);
                goTalkAlert.GetComponent<TapTalk>().setText("Đặt cược đi anh ơi!");
                isDatLai = false;
                goTimer.GetComponent<TimerProgress>().setTimer(15);
                if (!isMain)
                {
                    _btnDatLai.SetActive(true);
                    _btnHuyCuoc.SetActive(true);
                }
                break;
            case 10:  //Trạng thái thời gian thừa thiếu
                goTalkAlert.GetComponent<TapTalk>().setText("Thời gian cái thừa thiếu ...");
                _btnDatLai.SetActive(false);
                _btnHuyCuoc.SetActive(false);
                goTimer.GetComponent<TimerProgress>().setTimer(10);
                if (isMain)
                {
                    _btnBanCuaChan.SetActive(true);
                    _btnBanCuaLe.SetActive(true);
                }
                break;
            case 12://Trạng thái tính tiền
                goTalkAlert.GetComponent<TapTalk>().setText("Tính tiền");
                break;
        }
    }
    /// <summary>
    /// Shows only messages longer than 6 characters whose first six characters are not "invite";
    /// shorter messages are ignored. Stopping and restarting the coroutine by name restarts the
    /// 10-second countdown for each new message. StopCoroutine with a string only works because the
    /// coroutine is also started with a string.
    /// </summary>
    void onPrivateMessageEvent(PrivateMessageEvent ev)
    {
        Debug.Log("sadasda asda sdas" + ev.Message);
        if (ev.Message.Length > 6 && !ev.Message.Substring(0, 6).Equals("invite"))
        {
            goNotify.SetActive(true);
            lbNotify.text = ev.Message;
            StopCoroutine("onFinishNotify");
            StartCoroutine("onFinishNotify");
        }
    }

    IEnumerator onFinishNotify()
    {
        yield return new WaitForSeconds(10);
        goNotify.SetActive(false);
    }

    /// <summary>
    /// Clears the chat bubble, both result highlights, and both labels of each area. Child 0 shows
    /// the player's own stake and child 1 the table total, as written by onDatCuocThanhCong and
    /// onDatCuocByOther.
    /// </summary>
    public void resetAllFloor()
    {
        goGheMe.GetComponent<playView>().textChat.GetComponent<UILabel>().text = string.Empty;
        goOverFloorBig.SetActive(false);
        goOverFloorSmall.SetActive(false);
        goChan.transform.GetChild(0).GetComponent<UILabel>().text = string.Empty;
        goChan.transform.GetChild(1).GetComponent<UILabel>().text = string.Empty;
        goLe.transform.GetChild(0).GetComponent<UILabel>().text = string.Empty;
        goLe.transform.GetChild(1).GetComponent<UILabel>().text = string.Empty;
        goPhu1.transform.GetChild(0).GetComponent<UILabel>().text = string.Empty;
        goPhu1.transform.GetChild(1).GetComponent<UILabel>().text = string.Empty;
        goPhu2.transform.GetChild(0).GetComponent<UILabel>().text = string.Empty;
        goPhu2.transform.GetChild(1).GetComponent<UILabel>().text = string.Empty;
        goPhu3.transform.GetChild(0).GetComponent<UILabel>().text = string.Empty;
        goPhu3.transform.GetChild(1).GetComponent<UILabel>().text = string.Empty;
        goPhu4.transform.GetChild(0).GetComponent<UILabel>().text = string.Empty;
        goPhu4.transform.GetChild(1).GetComponent<UILabel>().text = string.Empty;
    }
    /// <summary>
    /// Stores the ids that every request in this class sends with GameInfo.zoneID and
    /// GameInfo.roomID.
    /// </summary>
    void onJoinRoomEvent(JoinRoomEvent ev)
    {
        Util.Log("onJoinRoomEvent  zoneId " + ev.ZoneId + "roomd:" + ev.RoomId);
        GameInfo.roomID = ev.RoomId;
        GameInfo.zoneID = ev.ZoneId;
    }
    /// <summary>
    /// Hides the loading overlay for any plugin message, then routes by plugin name. A missing
    /// "cmd" becomes 7777, which handleXocDia ignores.
    /// </summary>
    void onPluginMessageEvent(PluginMessageEvent ev)
    {
        Util.Log("onPluginMessageEvent " + ev.Parameters);
        PelviRexLoadView.instance.hiddenLoading();
        EsObject p = ev.Parameters;
        string pluginName = ev.PluginName;
        int cmd = ev.Parameters.getInteger("cmd", 7777);
        #region Chua Ket Noi Lai Server Mang
        // A login-again reply on this plugin with "l" equal to "ok" is handed to the socket, and
        // the return skips all other routing.
        if (ev.PluginName.Equals("LaGenteACB") && ev.Parameters.getString("l", null) != null && ev.Parameters.getString("l").Equals("ok"))
        {
            goSocket.GetComponent<PelviRexSocket>().handleLoginAgain(ev);
            return;
        }
        #endregion
        #region Xoc dia
        // The game plugin name must match exactly, while the lucky-wheel plugin only needs to
        // contain its name.
        if (pluginName.Equals("NodePlugin"))
        {
            handleXocDia(ev);
        }
        #endregion
        #region Vong Quay Giai Den
        else if (pluginName.Contains("LuckyCyclePlugin"))
        {
            PelviRexLoadView.instance.hiddenLoading();
            // A 706 reply stores "packs" in GameInfo.arrPacks, enables the wheel button again and
            // shows the wheel panel. Without "packs" the button stays disabled.
            if (cmd == 706)
            {
                GameInfo.arrPacks = p.getEsObjectArray("packs", null);
                if (GameInfo.arrPacks != null)
                {
                    btVqgd.GetComponent<BoxCollider>().enabled = true;
                    pf_VongQuayGiaiDen.SetActive(true);

                }
            }
        }
        #endregion
    }
    /// <summary>
    /// Dispatches the game plugin's "cmd". Replies to this player's own requests: 80 bet, 81 and 82
    /// role, 84 sell, 85 cancel, 88 user list. Table-wide updates: 16 state, 27 match end, 83
    /// result, 87 totals, 29, 31 and 32 room list. Unknown codes do nothing.
    /// </summary>
    void handleXocDia(PluginMessageEvent ev)
    {
        EsObject p = ev.Parameters;
        int key = ev.Parameters.getInteger("cmd", 7777);
        switch (key)
        {
            case 7777:
                break;
            case 4:
                PelviRexLoadView.instance.hiddenLoading();
                onError(ev);
                break;
            case 5:
                onQuitGame(ev);
                break;
            case 16:
                Util.Log("TRẠNG THÁI BÀN CHƠI");
                onGameState(ev);
                break;

            case 29:
                updateRoom(ev, 29);
                break;
            case 31:
                updateRoom(ev, 31);
                break;
            case 32:
                Util.Log("XOA BAN");
                updateRoom(ev, 32);
                break;
            case 93:
                handelePluginReconnect(ev);
                break;
            case 27:
                Util.Log("KẾT THÚC VÁN ĐẤU");
                onMatchEnd(ev);
                break;

            case 80:
                Util.Log("ĐẶT CƯỢC THÀNH CÔNG");
                onDatCuocThanhCong(ev);
                isCaiRoiCho = false;
                break;

            case 81:
                Util.Log("Xin cái thành công");
                // onGameState reads GameInfo.hasBanker to decide whether state 10 starts its
                // 10-second timer.
                GameInfo.hasBanker = true;
                _btnXinCai.SetActive(false);
                string uuidmain = p.getString("5", string.Empty);
                string mn = p.getString("6", string.Empty);
                // Only the player whose uuid matches takes the isMain role and the money "6" sent
                // with it; everyone else just sees a message with the name "u".
                if (User.uuid.Equals(uuidmain))
                {
                    PelviRexMess.instance.setText("Bạn đã trở thành nhà cái.");
                    setVisibleButton(true);
                    isMain = true;
                    User.money = mn;
                    goGheMe.GetComponent<playView>().money.text = convertMoney(User.money);
                }
                else
                {
                    PelviRexMess.instance.setText(p.getString("u", string.Empty) + " đã trở thành nhà cái.");
                }
                break;
            case 82:
                Util.Log("BỎ CÁI THÀNH CÔNG");
                GameInfo.hasBanker = false;
                string uuidbo = p.getString("5", string.Empty);
                // Only the player who held the role loses it. Every client shows the leave text
                // and sets isCaiRoiCho.
                if (User.uuid.Equals(uuidbo))
                {
                    isMain = false;
                    setVisibleButton(false);
                }
                goTalkAlert.GetComponent<TapTalk>().setText("Nhà cái đã rời chỗ");
                isCaiRoiCho = true;
                break;
            case 83:
                Util.Log("KẾT QUẢ TRẬN ĐẤU");
                // Stops the countdown before the result sequence begins.
                goTimer.GetComponent<TimerProgress>().setTimer(0);
                onResult(ev);
                break;
            case 84:
                Util.Log("BANS CUA THANH CONG");
                goBanCua.SetActive(false);
                onBanCuaThanhCong(ev);
                break;
            case 85:
                Util.Log("HUY CUOC THANH CONG");
                onHuyCuocThanhCong(ev);
                break;
            case 86:
                Util.Log("MOI LAM NHA CAi");
                _btnXinCai.SetActive(true);
                break;
            case 87:
                Util.Log("NGUOI KHAC CUOC");
                onDatCuocByOther(ev);
                break;
            case 88:
                Util.Log("DANH SACHS USER");
                // Player list from key "18". A missing list leaves arrPlayer null, and reloadGird
                // then keeps the old rows.
                arrPlayer = p.getEsObjectArray("18", null);
                goUserInfor.SetActive(true);
                reloadGird();
                break;
            case 99:
                PelviRexMess.instance.setText("Bạn không đủ tiền để tiếp tục làm nhà cái.");
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Keeps GameInfo.listBanTrongPhong in step, matching entries by integer key "3". Type 29
    /// updates key "4" of the first match, 32 removes the first match and 31 appends the "data"
    /// object. An id with no match is ignored.
    /// </summary>
    void updateRoom(PluginMessageEvent ev, int type)
    {
        if (type == 29)
        {
            int sosanh = ev.Parameters.getInteger("3", 0);
            for (int i = 0; i < GameInfo.listBanTrongPhong.Count; i++)
            {
                EsObject esob = GameInfo.listBanTrongPhong[i];
                if (esob.getInteger("3") == sosanh)
                {
                    esob.setInteger("4", ev.Parameters.getInteger("4", 0));
                    GameInfo.listBanTrongPhong[i] = esob;
                    break;
                }
            }
        }
        else if (type == 32)
        {
            Util.Log("XOA BAN NHE");
            int sosanh = ev.Parameters.getInteger("3");
            for (int i = 0; i < GameInfo.listBanTrongPhong.Count; i++)
            {
                EsObject esob = GameInfo.listBanTrongPhong[i];
                if (esob.getInteger("3") == sosanh)
                {
                    GameInfo.listBanTrongPhong.Remove(esob);
                    break;
                }
            }
        }
        else if (type == 31)
        {
            EsObject esob = ev.Parameters.getEsObject("data", null);
            GameInfo.listBanTrongPhong.Add(esob);
        }
    }
    EsObject[] arrPlayer;
    public GameObject gridUser;
    /// <summary>
    /// Rebuilds the player grid from arrPlayer with one "pf_userOther" row per entry, showing name
    /// "u" and formatted money "6". Each row stores its index j on the button and hooks
    /// onClickRoom.
    /// </summary>
    void reloadGird()
    {
        char[] delimitercau = { '_' };
        if (arrPlayer != null)
        {
            // The loop ends only because NGUITools.Destroy detaches each row from the grid at
            // once, so childCount drops on every pass.
            while (gridUser.transform.childCount > 0)
            {
                NGUITools.Destroy(gridUser.transform.GetChild(0).gameObject);
            }
            for (int j = 0; j < arrPlayer.Length; j++)
            {
                EsObject pl = arrPlayer[j];
                GameObject goRoomH = (GameObject)Instantiate(Resources.Load("pf_userOther"));
                goRoomH.transform.GetChild(0).GetComponent<MyButtonData>().ButtonIntValue = j;
                goRoomH.transform.GetChild(1).GetComponent<UILabel>().text = pl.getString("u", string.Empty);
                goRoomH.transform.GetChild(2).GetComponent<UILabel>().text = Save.convertMoney(pl.getString("6", string.Empty));
                goRoomH.transform.parent = gridUser.transform;
                goRoomH.transform.localScale = new Vector3(1, 1, 1);
                EventDelegate.Add(goRoomH.transform.GetChild(0).GetComponent<UIButton>().onClick, new EventDelegate.Callback(onClickRoom));
            }
        }
        // Two rows per line; repositionNow makes the grid lay them out again.
        int maxPerLine = 2;
        gridUser.GetComponent<UIGrid>().maxPerLine = maxPerLine;
        gridUser.GetComponent<UIGrid>().repositionNow = true;
    }

    public GameObject gridChanLe;
    /// <summary>
    /// Appends one dot to the result history. isDotDo is true for an odd result ("gp_dot_do") and
    /// false for even ("gp_dot_trang"), five dots per row.
    /// </summary>
    void reloadGirdChanLe(bool isDotDo)
    {
        // Once 20 dots exist they are all destroyed, so the 21st result starts a fresh grid
        // holding only itself.
        if (gridChanLe.transform.childCount >= 20)
        {
            while (gridChanLe.transform.childCount > 0)
            {
                NGUITools.Destroy(gridChanLe.transform.GetChild(0).gameObject);
            }
        }
        GameObject goRoomH = (GameObject)Instantiate(Resources.Load("pf_dotxocdia"));
        goRoomH.transform.GetChild(0).GetComponent<UIButton>().normalSprite = isDotDo ? "gp_dot_do" : "gp_dot_trang";
        goRoomH.transform.parent = gridChanLe.transform;
        goRoomH.transform.localScale = new Vector3(1, 1, 1);
        int maxPerLine = 5;
        gridChanLe.GetComponent<UIGrid>().maxPerLine = maxPerLine;
        gridChanLe.GetComponent<UIGrid>().repositionNow = true;
    }
    public void onClickRoom()
    {
    }
    /// <summary>
    /// Handles cmd 16, reading the state from key "15".
    /// </summary>
    void onGameState( PluginMessageEvent ev)
    {
        EsObject p = ev.Parameters;
        int state = ev.Parameters.getInteger("15", 0);
        switch (state)
        {
            case 0: //trang thai trong
                break;
            case 3://Trang thai sau khi xet nha cai
                _btnDatLai.SetActive(false);
                _btnHuyCuoc.SetActive(false);
                isCaiRoiCho = false;
                goTalkAlert.GetComponent<TapTalk>().setText("Chuẩn bị ván mới.");
                if (isMain)
                {
                    _btnHuyCai.SetActive(true);
                }
                resetAllFloor();
                ResetGame();
                break;
            case 4://Trang thai xet nha cai
                break;
            case 8: //trang thai xoc dia

                _btnXinCai.SetActive(false);
                goTalkAlert.GetComponent<TapTalk>().setText("Nhà cái xóc đĩa.");
                goTimer.GetComponent<TimerProgress>().setTimer(3);
                SocLo();
                break;
            case 9: //trang thai dat cuoc

                _btnHuyCai.SetActive(false);
                goTalkAlert.GetComponent<TapTalk>().setText("Đặt cược đi anh ơi!");
                isDatLai = false;
                goTimer.GetComponent<TimerProgress>().setTimer(15);
                if (!isMain)
                {
                    _btnDatLai.SetActive(true);
                    _btnHuyCuoc.SetActive(true);
                }
                break;
            case 10:  //Trạng thái thời gian thừa thiếu
                goTalkAlert.GetComponent<TapTalk>().setText("Thời gian cái thừa thiếu ...");
                _btnDatLai.SetActive(false);
                _btnHuyCuoc.SetActive(false);
                if (GameInfo.hasBanker)
                {
                    goTimer.GetComponent<TimerProgress>().setTimer(10);
                }
                if (isMain)
                {
                    _btnBanCuaChan.SetActive(true);
                    _btnBanCuaLe.SetActive(true);
                }
                break;
            case 12://Trạng thái tính tiền
                goTalkAlert.GetComponent<TapTalk>().setText("Tính tiền");
                break;
        }
    }
    /// <summary>
    /// Table totals per area from cmd 87, covering all players including this one.
    /// </summary>
    long even = 0, odd = 0, threeBlack = 0, threeWhite = 0, fourBlack = 0, fourWhite = 0;
    /// <summary>
    /// This player's own stake per area, set from key "61" of the player's accepted bets and zeroed
    /// on cancel and at round start.
    /// </summary>
    long evenMe = 0, oddMe = 0, threeBlackMe = 0, threeWhiteMe = 0, fourBlackMe = 0, fourWhiteMe = 0;
    /// <summary>
    /// The others' share (total minus own) seen at the previous cmd 87, so each update animates
    /// only the increase.
    /// </summary>
    long evenOtherOld = 0, oddOtherOld = 0, threeBlackOtherOld = 0, threeWhiteOtherOld = 0, fourBlackOtherOld = 0, fourWhiteOtherOld = 0;
    
    /// <summary>
    /// Applies cmd 87 totals. The string keys map "21" even to goChan, "22" odd to goLe, "23"
    /// threeBlack to goPhu4, "24" threeWhite to goPhu3, "25" fourBlack to goPhu2 and "26" fourWhite
    /// to goPhu1. A zero total blanks the label.
    /// </summary>
    void onDatCuocByOther(PluginMessageEvent ev)
    {
        EsObject p = ev.Parameters;
        even = System.Convert.ToInt64(p.getString("21"));
        odd = System.Convert.ToInt64(p.getString("22"));
        threeBlack = System.Convert.ToInt64(p.getString("23"));
        threeWhite = System.Convert.ToInt64(p.getString("24"));
        fourBlack = System.Convert.ToInt64(p.getString("25"));
        fourWhite = System.Convert.ToInt64(p.getString("26"));
        goChan.transform.GetChild(1).GetComponent<UILabel>().text = even == 0 ? string.Empty : Save.convertMoney(even + string.Empty);
        goLe.transform.GetChild(1).GetComponent<UILabel>().text = odd == 0 ? string.Empty : Save.convertMoney(odd + string.Empty);
        goPhu4.transform.GetChild(1).GetComponent<UILabel>().text = threeBlack == 0 ? string.Empty : Save.convertMoney(threeBlack + string.Empty);
        goPhu3.transform.GetChild(1).GetComponent<UILabel>().text = threeWhite == 0 ? string.Empty : Save.convertMoney(threeWhite + string.Empty);
        goPhu2.transform.GetChild(1).GetComponent<UILabel>().text = fourBlack == 0 ? string.Empty : Save.convertMoney(fourBlack + string.Empty);
        goPhu1.transform.GetChild(1).GetComponent<UILabel>().text = fourWhite == 0 ? string.Empty : Save.convertMoney(fourWhite + string.Empty);
        // Chips are added only when the others' share has grown. Example: with rangeBetting[2] =
        // 1000, even 5500, evenMe 1000 and evenOtherOld 2000, the share is 4500 > 2000, so (4500 −
        // 2000) / 1000 = 2 chips fly in from goMomeyOther. A rise smaller than one unit still adds
        // one chip.
        if (even - evenMe > 0 && even - evenMe > evenOtherOld)
        {
            int sl = (int)(even - evenMe - evenOtherOld) / GameInfo.rangeBetting[2];
            if (sl == 0)
            {
                sl = 1;
            }
            for (int i = 0; i < sl; i++)
            {
                MoveMoney_ToCua_Tuyen(0, i % 4, 2);
            }
        }
        else if (even == 0 && goChan.transform.childCount > 3)
        {
            foreach (Transform gooo in goChan.transform)
            {
                if (!gooo.gameObject.name.Equals("total") && !gooo.gameObject.name.Equals("userTotal") && !gooo.gameObject.name.Equals("name"))
                {
                    MoveMoney_FromCua(goChan, gooo.gameObject, 2);
                }
            }
        }
        if (odd - oddMe > 0 && odd - oddMe > oddOtherOld)
        {
            int sl = (int)(odd - oddMe - oddOtherOld) / GameInfo.rangeBetting[2];
            if (sl == 0)
            {
                sl = 1;
            }
            for (int i = 0; i < sl; i++)
            {
                MoveMoney_ToCua_Tuyen(1, i % 4, 2);
            }
        }
        else if (odd == 0 && goLe.transform.childCount > 3)
        {
            foreach (Transform gooo in goLe.transform)
            {
                if (!gooo.gameObject.name.Equals("total") && !gooo.gameObject.name.Equals("userTotal") && !gooo.gameObject.name.Equals("name"))
                {
                    MoveMoney_FromCua(goLe, gooo.gameObject, 2);
                }
            }
        }
        if (threeBlack - threeBlackMe > 0 && threeBlack - threeBlackMe > threeBlackOtherOld)
        {
            int sl = (int)(threeBlack - threeBlackMe - threeBlackOtherOld) / GameInfo.rangeBetting[2];
            if (sl == 0)
            {
                sl = 1;
            }
            for (int i = 0; i < sl; i++)
            {
                MoveMoney_ToCua_Tuyen(5, i % 4, 2);
            }
        }
        else if (threeBlack == 0 && goPhu4.transform.childCount > 3)
        {
            foreach (Transform gooo in goPhu4.transform)
            {
                if (!gooo.gameObject.name.Equals("total") && !gooo.gameObject.name.Equals("userTotal") && !gooo.gameObject.name.Equals("name"))
                {
                    MoveMoney_FromCua(goPhu4, gooo.gameObject, 2);
                }
            }
        }

        if (threeWhite - threeWhiteMe > 0 && threeWhite - threeWhiteMe > threeWhiteOtherOld)
        {
            int sl = (int)(threeWhite - threeWhiteMe - threeWhiteOtherOld) / GameInfo.rangeBetting[2];
            if (sl == 0)
            {
                sl = 1;
            }
            for (int i = 0; i < sl; i++)
            {
                MoveMoney_ToCua_Tuyen(4, i % 4, 2);
            }
        }
        else if (threeWhite == 0 && goPhu3.transform.childCount > 3)
        {
            foreach (Transform gooo in goPhu3.transform)
            {
                if (!gooo.gameObject.name.Equals("total") && !gooo.gameObject.name.Equals("userTotal") && !gooo.gameObject.name.Equals("name"))
                {
                    MoveMoney_FromCua(goPhu3, gooo.gameObject, 2);
                }
            }
        }
        if (fourBlack - fourBlackMe > 0 && fourBlack - fourBlackMe > fourBlackOtherOld)
        {
            int sl = (int)(fourBlack - fourBlackMe - fourBlackOtherOld) / GameInfo.rangeBetting[2];
            if (sl == 0)
            {
                sl = 1;
            }
            for (int i = 0; i < sl; i++)
            {
                MoveMoney_ToCua_Tuyen(3, i % 4, 2);
            }
        }
        else if (fourBlack == 0 && goPhu2.transform.childCount > 3)
        {
            foreach (Transform gooo in goPhu2.transform)
            {
                if (!gooo.gameObject.name.Equals("total") && !gooo.gameObject.name.Equals("userTotal") && !gooo.gameObject.name.Equals("name"))
                {
                    MoveMoney_FromCua(goPhu2, gooo.gameObject, 2);
                }
            }
        }
        if (fourWhite - fourWhiteMe > 0 && fourWhite - fourWhiteMe > fourWhiteOtherOld)
        {
            int sl = (int)(fourWhite - fourWhiteMe - fourWhiteOtherOld) / GameInfo.rangeBetting[2];
            if (sl == 0)
            {
                sl = 1;
            }
            for (int i = 0; i < sl; i++)
            {
                MoveMoney_ToCua_Tuyen(2, i % 4, 2);
            }
        }
        else if (fourWhite == 0 && goPhu1.transform.childCount > 3)
        {
            foreach (Transform gooo in goPhu1.transform)
            {
                if (!gooo.gameObject.name.Equals("total") && !gooo.gameObject.name.Equals("userTotal") && !gooo.gameObject.name.Equals("name"))
                {
                    MoveMoney_FromCua(goPhu1, gooo.gameObject, 2);
                }
            }
        }
        // Records the others' share so the next cmd 87 compares against it.
        evenOtherOld = even - evenMe;
        oddOtherOld = odd - oddMe;
        threeBlackOtherOld = threeBlack - threeBlackMe;
        threeWhiteOtherOld = threeWhite - threeWhiteMe;
        fourBlackOtherOld = fourBlack - fourBlackMe;
        fourWhiteOtherOld = fourWhite - fourWhiteMe;
    }
    /// <summary>
    /// Handles cmd 80 only when uuid "5" is this player's. It updates the money, draws one chip
    /// from the selected chip button whatever the amount, and stores the player's own total "61"
    /// and table total "60" for the area that code "27" names. Unknown codes update only the money.
    /// </summary>
    void onDatCuocThanhCong(PluginMessageEvent ev)
    {
        EsObject p = ev.Parameters;
        string uuid = p.getString("5", string.Empty);
        int typeFrom = p.getInteger("27", 0);
        if (User.uuid.Equals(uuid))
        {
            User.money = p.getString("6", string.Empty);
            goGheMe.GetComponent<playView>().money.text = convertMoney(User.money);
            switch (typeFrom)
            {
                case 1:
                    MoveMoney_ToCua(0, typeMoney, 0);
                    // evenMe is later subtracted in onDatCuocByOther, so this player's stake is
                    // not drawn a second time as other players' chips.
                    evenMe = System.Convert.ToInt64(p.getInteger("61",0));
                    goChan.transform.GetChild(0).GetComponent<UILabel>().text = Save.convertMoney(p.getInteger("61",0) + string.Empty);
                    goChan.transform.GetChild(1).GetComponent<UILabel>().text = Save.convertMoney(p.getInteger("60", 0) + string.Empty);
                    break;
                case 2:
                    oddMe = System.Convert.ToInt64(p.getInteger("61", 0));
                    MoveMoney_ToCua(1, typeMoney, 0);
                    goLe.transform.GetChild(0).GetComponent<UILabel>().text = Save.convertMoney(p.getInteger("61", 0) + string.Empty);
                    goLe.transform.GetChild(1).GetComponent<UILabel>().text = Save.convertMoney(p.getInteger("60", 0) + string.Empty);
                    break;
                case 3:
                    threeBlackMe = System.Convert.ToInt64(p.getInteger("61", 0));
                    MoveMoney_ToCua(5, typeMoney, 0);
                    goPhu4.transform.GetChild(0).GetComponent<UILabel>().text = Save.convertMoney(p.getInteger("61", 0) + string.Empty);
                    goPhu4.transform.GetChild(1).GetComponent<UILabel>().text = Save.convertMoney(p.getInteger("60", 0) + string.Empty);
                    break;
                case 4:
                    threeWhiteMe = System.Convert.ToInt64(p.getInteger("61", 0));
                    MoveMoney_ToCua(4, typeMoney, 0);
                    goPhu3.transform.GetChild(0).GetComponent<UILabel>().text = Save.convertMoney(p.getInteger("61", 0) + string.Empty);
                    goPhu3.transform.GetChild(1).GetComponent<UILabel>().text = Save.convertMoney(p.getInteger("60", 0) + string.Empty);
                    break;
                case 5:
                    fourBlackMe = System.Convert.ToInt64(p.getInteger("61", 0));
                    MoveMoney_ToCua(3, typeMoney, 0);
                    goPhu2.transform.GetChild(0).GetComponent<UILabel>().text = Save.convertMoney(p.getInteger("61", 0) + string.Empty);
                    goPhu2.transform.GetChild(1).GetComponent<UILabel>().text = Save.convertMoney(p.getInteger("60", 0) + string.Empty);
                    break;
                case 6:
                    fourWhiteMe = System.Convert.ToInt64(p.getInteger("61", 0));
                    MoveMoney_ToCua(2, typeMoney, 0);
                    goPhu1.transform.GetChild(0).GetComponent<UILabel>().text = Save.convertMoney(p.getInteger("61", 0) + string.Empty);
                    goPhu1.transform.GetChild(1).GetComponent<UILabel>().text = Save.convertMoney(p.getInteger("60", 0) + string.Empty);
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// Handles cmd 85. It allows a rebet again, refreshes the money, shows "+" plus key "39" as a
    /// chat bubble and clears the own-stake labels. It then sends this player's share of each
    /// area's chips back to goGheMe.
    /// </summary>
    void onHuyCuocThanhCong(PluginMessageEvent ev)
    {
        isDatLai = false;
        goTalkAlert.GetComponent<TapTalk>().setText("Bạn đã hủy cược");
        User.money = ev.Parameters.getString("6", string.Empty);
        goGheMe.GetComponent<playView>().money.text = convertMoney(User.money);
        goGheMe.GetComponent<playView>().setTextChat("+" + ev.Parameters.getString("39", string.Empty));
        goChan.transform.GetChild(0).GetComponent<UILabel>().text = string.Empty;
        goLe.transform.GetChild(0).GetComponent<UILabel>().text = string.Empty;
        goPhu1.transform.GetChild(0).GetComponent<UILabel>().text = string.Empty;
        goPhu2.transform.GetChild(0).GetComponent<UILabel>().text = string.Empty;
        goPhu3.transform.GetChild(0).GetComponent<UILabel>().text = string.Empty;
        goPhu4.transform.GetChild(0).GetComponent<UILabel>().text = string.Empty;
        // A total label is cleared only when the player's own stake is at least the total, that
        // is, nobody else has a stake there. Otherwise it stays until the next cmd 87.
        if (evenMe >= even)
        {
            goChan.transform.GetChild(1).GetComponent<UILabel>().text = string.Empty;
        }
        if (oddMe >= odd)
        {
            goLe.transform.GetChild(1).GetComponent<UILabel>().text = string.Empty;
        }
        if (fourWhiteMe >= fourWhite)
        {
            goPhu1.transform.GetChild(1).GetComponent<UILabel>().text = string.Empty;
        }
        if (fourBlackMe >= fourBlack)
        {
            goPhu2.transform.GetChild(1).GetComponent<UILabel>().text = string.Empty;
        }
        if (threeWhiteMe >= threeWhite)
        {
            goPhu3.transform.GetChild(1).GetComponent<UILabel>().text = string.Empty;
        }
        if (threeBlackMe >= threeBlack)
        {
            goPhu4.transform.GetChild(1).GetComponent<UILabel>().text = string.Empty;
        }
        if (evenMe > 0)
        {
            layLaiTienDaDat(goChan, evenMe, even);
            Util.Log("LAY TIN CUA CHAN " + even);
        }
        if (oddMe > 0)
        {
            layLaiTienDaDat(goLe, oddMe, odd);
            Util.Log("LAY TIN CUA LE " + odd);
        }
        // The side areas are tested on the table total, but layLaiTienDaDat itself does nothing
        // when the player's own stake is 0.
        if (threeBlack > 0)
        {
            layLaiTienDaDat(goPhu4, threeBlackMe, threeBlack);
            Util.Log("LAY TIN CUA PHU 4 " + threeBlack);
        }
        if (threeWhite > 0)
        {
            layLaiTienDaDat(goPhu3, threeWhiteMe, threeWhite);
            Util.Log("LAY TIN CUA PHU 3 " + threeWhite);
        }
        if (fourBlack > 0)
        {
            layLaiTienDaDat(goPhu2, fourBlackMe, fourBlack);
            Util.Log("LAY TIN CUA PHU 2 " + fourBlack);
        }
        if (fourWhite > 0)
        {
            layLaiTienDaDat(goPhu1, fourWhiteMe, fourWhite);
            Util.Log("LAY TIN CUA Phu 1 " + fourWhite);
        }
        // Own stakes are zeroed last because the calls above need them to size the chip shares.
        evenMe = 0; oddMe = 0; threeBlackMe = 0; threeWhiteMe = 0; fourBlackMe = 0; fourWhiteMe = 0;
    }
    /// <summary>
    /// Moves the first share of chips in the area to goGheMe, in proportion me / total of the chips
    /// present. Example: 12 chips, me 3000, total 9000 → 12 × 3000 / 9000 = 4 chips.
    /// </summary>
    void layLaiTienDaDat(GameObject goGoGo, long me, long total)
    {
        Util.Log("RUN LAY LAIJ TIEN DA DAT");
        if (me > 0)
        {

            // A zero total is treated as 1 so the division below cannot divide by zero.
            if (total == 0)
            {
                total = 1;
            }
            Util.Log("TOTAL > 0");
            // Subtracts the three fixed children ("total", "userTotal", "name"), leaving the chip
            // count.
            int tong = goGoGo.transform.childCount - 3;
            // Multiplying before dividing keeps a small share from truncating to 0 first: 3000 /
            // 9000 × 12 would give 0.
            int soxeng = (int)(me * tong / total);
            int check = 0;
            foreach (Transform gooo in goGoGo.transform)
            {
                if (!gooo.gameObject.name.Equals("total") && !gooo.gameObject.name.Equals("userTotal") && !gooo.gameObject.name.Equals("name"))
                {
                    if (check < soxeng)
                    {
                        MoveMoney_FromCua(goGoGo, gooo.gameObject, 1);
                    }
                    check++;
                }
            }
        }
    }
    /// <summary>
    /// Handles cmd 84. It stores the sold area's code and amount, then after 2 seconds runs
    /// DevicePotToOtherByBanCua through this object's TuTimer.
    /// </summary>
    void onBanCuaThanhCong(PluginMessageEvent ev)
    {
        PelviRexMess.instance.setText("Bán cửa thành công");
        goTalkAlert.GetComponent<TapTalk>().setText("Bán cửa thành công");
        typeBanCua = ev.Parameters.getInteger("27", 0);
        moneyBanCua = System.Convert.ToInt64(ev.Parameters.getString("6", "0"));
        TuTimer.instance(this.gameObject).Begin(2f);
        this.gameObject.GetComponent<TuTimer>().onFinish += onFinishBanCuaMoveXengToPlayer;
    }
    /// <summary>
    /// Detaches itself first, so a later Begin on the same TuTimer does not run the sell step
    /// again.
    /// </summary>
    void onFinishBanCuaMoveXengToPlayer(float time, GameObject goXeng)
    {
        goXeng.GetComponent<TuTimer>().onFinish -= onFinishBanCuaMoveXengToPlayer;
        DevicePotToOtherByBanCua();
    }
    /// <summary>
    /// Clears the sold area's chips. For isMain, every chip goes to goMomeyOther. For other
    /// players, the chips fly to goGheMe only if the player has a stake in that area.
    /// </summary>
    void DevicePotToOtherByBanCua()
    {
        // Detaches a pending onFinishMoveXengFromCuaToOther from this object's timer, so that step
        // does not also run after the sell.
        this.gameObject.GetComponent<TuTimer>().onFinish -= onFinishMoveXengFromCuaToOther;
        if (isMain)
        {
            if (typeBanCua == 1)
            {
                foreach (Transform gooo in goChan.transform)
                {
                    if (!gooo.gameObject.name.Equals("total") && !gooo.gameObject.name.Equals("userTotal") && !gooo.gameObject.name.Equals("name"))
                    {
                        MoveMoney_FromCua(goChan, gooo.gameObject, 2);
                    }
                }
            }
            else
            {
                foreach (Transform gooo in goLe.transform)
                {
                    if (!gooo.gameObject.name.Equals("total") && !gooo.gameObject.name.Equals("userTotal") && !gooo.gameObject.name.Equals("name"))
                    {
                        MoveMoney_FromCua(goLe, gooo.gameObject, 2);
                    }
                }
            }
        }
        else
        {
            if (typeBanCua == 1)
            {
                if (evenMe > 0)
                {
                    foreach (Transform gooo in goChan.transform)
                    {
                        if (!gooo.gameObject.name.Equals("total") && !gooo.gameObject.name.Equals("userTotal") && !gooo.gameObject.name.Equals("name"))
                        {
                            MoveMoney_FromCua(goChan, gooo.gameObject, 1);
                        }
                    }
                }
            }
            else
            {
                if (oddMe > 0)
                {
                    foreach (Transform gooo in goLe.transform)
                    {
                        if (!gooo.gameObject.name.Equals("total") && !gooo.gameObject.name.Equals("userTotal") && !gooo.gameObject.name.Equals("name"))
                        {
                            MoveMoney_FromCua(goLe, gooo.gameObject, 1);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Copy of this player's stakes from the last result. ResetGame zeroes the live stakes but not
    /// these, and clickDatlai resends them in the next betting phase.
    /// </summary>
    long evenOld = 0, oddOld = 0, threeBlackOld = 0, threeWhiteOld = 0, fourBlackOld = 0, fourWhiteOld = 0;
    /// <summary>
    /// Handles cmd 83. It snapshots stakes, reads the flags, highlights the winning areas, lays out
    /// the pieces and lifts the bowl, then chains the settlement on timers.
    /// </summary>
    void onResult(PluginMessageEvent ev)
    {
        evenOld = evenMe;
        oddOld = oddMe;
        threeBlackOld = threeBlackMe;
        threeWhiteOld = threeWhiteMe;
        fourBlackOld = fourBlackMe;
        fourWhiteOld = fourWhiteMe;
        goTalkAlert.GetComponent<TapTalk>().setText("Mở bát.");
        EsObject p = ev.Parameters;
        isEven = p.getBoolean("21", false);
        isOdd = p.getBoolean("22", false);
        isThreeBlack = p.getBoolean("23", false);
        isThreeWhite = p.getBoolean("24", false);
        isFourBlack = p.getBoolean("25", false);
        isFourWhite = p.getBoolean("26", false);
        // Anything that is not even is handled as odd here, whatever key "22" says.
        if (isEven)
        {
            sumResultEven++;
            reloadGirdChanLe(false);
            goOverFloorBig.SetActive(true);
            goOverFloorBig.transform.localPosition = goChan.transform.localPosition;
        }
        else
        {
            sumResultOdd++;
            reloadGirdChanLe(true);
            goOverFloorBig.SetActive(true);
            goOverFloorBig.transform.localPosition = goLe.transform.localPosition;
        }
        // The first true flag among the four side results wins. If none is set, typeHat becomes 22
        // and goOverFloorSmall stays as resetAllFloor left it.
        if (isThreeBlack)
        {
            typeHat = 31;
            goOverFloorSmall.SetActive(true);
            goOverFloorSmall.transform.localPosition = goPhu4.transform.localPosition;
        }
        else if (isThreeWhite)
        {
            typeHat = 13;
            goOverFloorSmall.SetActive(true);
            goOverFloorSmall.transform.localPosition = goPhu3.transform.localPosition;
        }
        else if (isFourBlack)
        {
            typeHat = 40;
            goOverFloorSmall.SetActive(true);
            goOverFloorSmall.transform.localPosition = goPhu2.transform.localPosition;
        }
        else if (isFourWhite)
        {
            typeHat = 4;
            goOverFloorSmall.SetActive(true);
            goOverFloorSmall.transform.localPosition = goPhu1.transform.localPosition;
        }
        else
        {
            typeHat = 22;
        }

        // The first argument is a random 1 to 4, since Unity's integer Range excludes its maximum.
        OrderHat(UnityEngine.Random.Range(1, 5), typeHat);
        MoBat();
        // Timeline: the bowl lifts over 1.5 s. At 1.5 s the losing chips fly (DevicePotToMain). At
        // 3.5 s the winning areas get extra chips. At 5.5 s the payout runs and the money text
        // appears.
        TuTimer.instance(this.gameObject).Begin(1.5f);
        this.gameObject.GetComponent<TuTimer>().onFinish += onFinishMoveXengToMain;
    }
    /// <summary>
    /// Handles cmd 27: hides the sell buttons, stores subMoney for the payout step and refreshes
    /// the money label.
    /// </summary>
    void onMatchEnd(PluginMessageEvent ev)
    {
        _btnBanCuaChan.SetActive(false);
        _btnBanCuaLe.SetActive(false);
        EsObject p = ev.Parameters;
        // Parses key "40" as a 32-bit integer, with "0" when the key is absent.
        subMoney = Convert.ToInt32(p.getString("40", "0"));
        User.money = p.getString("6", string.Empty);
        goGheMe.GetComponent<playView>().money.text = convertMoney(User.money);
    }
    /// <summary>
    /// Maps error code "ec" to a message. Codes not listed show nothing.
    /// </summary>
    void onError(PluginMessageEvent ev)
    {
        int error = ev.Parameters.getInteger("ec", 0);
        switch (error)
        {
            case 10:
                PelviRexMess.instance.setText("Chỉ chủ phòng mới được  thực hiện");
                break;
            case 11:
                PelviRexMess.instance.setText("Phải đánh cây/bộ bài chứa cây nhỏ nhất.");
                break;
            case 12:
                PelviRexMess.instance.setText("Vòng mới không được bỏ lượt.");
                break;
            case 13:
                PelviRexMess.instance.setText("Không đủ người chơi để bắt đầu");
                break;
            case 14:
                PelviRexMess.instance.setText("Bàn chơi chưa sẵn sang để bắt đầu");
                break;
            case 15:
                PelviRexMess.instance.setText("Chưa đến lượt");
                break;
            case 16:
                PelviRexMess.instance.setText("Bài đánh không hợp lệ.");
                break;
            case 20:
                PelviRexMess.instance.setText("Không thể ăn bài.");
                break;
            case 21:
                PelviRexMess.instance.setText("Hạ bài không hợp lệ..");
                break;
            case 30:
                PelviRexMess.instance.setText("Cược vượt quá cho phép");
                break;
            case 31:
                PelviRexMess.instance.setText("Cửa đặt không xác định");
                break;
            case 32:
                PelviRexMess.instance.setText("Cửa đặt không xác định");
                break;
            case 33:
                PelviRexMess.instance.setText("Không đủ tiền để làm nhà cái ");
                break;
            case 34:
                PelviRexMess.instance.setText("Bạn không phải nhà cái ");
                break;
            case 35:
                PelviRexMess.instance.setText("Nhà cái đã tồn tại ");
                break;
            case 36:
                PelviRexMess.instance.setText("Chưa sẵn sàng để đặt cược");
                break;
            case 37:
                PelviRexMess.instance.setText("Bán chẵn/lẻ không thành công ");
                break;
            case 38:
                PelviRexMess.instance.setText("Bạn đã bán chẵn/lẻ rồi ");
                break;
            case 39:
                PelviRexMess.instance.setText("Số tiền bán chẵn/lẻ không hợp lệ");
                break;
            case 40:
                PelviRexMess.instance.setText("Hủy cược không thành công");
                break;
            case 41:
                PelviRexMess.instance.setText("Nhà cái không thể đặt cược ");
                break;
            case 42:
                PelviRexMess.instance.setText("Hủy cái không thành công. ");
                break;
        }
    }
    /// <summary>
    /// Handles cmd 5. A "World" reason loads "SelectZone" at once. Otherwise the room list "7"
    /// replaces GameInfo.listBanTrongPhong before loading, and if "7" is missing the scene stays.
    /// </summary>
    void onQuitGame(PluginMessageEvent ev)
    {
        if (ev.Parameters.getString("r", string.Empty).Equals("World"))
        {
            Application.LoadLevel("SelectZone");
        }
        else
        {
            GameInfo.arrPhong = ev.Parameters.getEsObjectArray("7", null);
            if (GameInfo.arrPhong != null)
            {
                if (GameInfo.listBanTrongPhong.Count != 0)
                {
                    GameInfo.listBanTrongPhong.Clear();
                }
                foreach (EsObject eo in GameInfo.arrPhong)
                {
                    GameInfo.listBanTrongPhong.Add(eo);
                }
                Application.LoadLevel("SelectZone");
            }
        }
    }
    #endregion
    #region handle game


    /// <summary>
    /// Undoes the shake rotation, plays the seat's sound if enabled, then tweens goBat up to y 280
    /// over 1.5 s. moveFinish runs when the tween ends.
    /// </summary>
    public void MoBat()
    {
        goBatDia.transform.localRotation = Quaternion.identity;

        if (Save.isSound)
        {
            goGheMe.GetComponent<AudioSource>().Play();   
        }
        TweenPosition.Begin(goBat, 1.5f, new Vector3(0, 280, 0));
        EventDelegate.Add(goBat.GetComponent<TweenPosition>().onFinished, new EventDelegate.Callback(moveFinish));
    }
    /// <summary>
    /// Sends the chips of every losing area to goGheMe (isMain) or goNhaCai, keeps the winners'
    /// chips, then schedules the refill step 2 s later.
    /// </summary>
    public void DevicePotToMain()
    {
        // If the result is not even, goChan loses; otherwise goLe loses. One of the two big areas
        // is always cleared.
        if (!isEven)
        {
            foreach (Transform gooo in goChan.transform)
            {
                if (!gooo.gameObject.name.Equals("total") && !gooo.gameObject.name.Equals("userTotal") && !gooo.gameObject.name.Equals("name"))
                {
                    MoveMoneyToMain(goChan, gooo.gameObject, false);
                }
            }
        }
        else
        {
            foreach (Transform gooo in goLe.transform)
            {
                if (!gooo.gameObject.name.Equals("total") && !gooo.gameObject.name.Equals("userTotal") && !gooo.gameObject.name.Equals("name"))
                {
                    MoveMoneyToMain(goLe, gooo.gameObject, false);
                }
            }
        }
        if (!isThreeBlack)
        {
            foreach (Transform gooo in goPhu4.transform)
            {
                if (!gooo.gameObject.name.Equals("total") && !gooo.gameObject.name.Equals("userTotal") && !gooo.gameObject.name.Equals("name"))
                {
                    MoveMoneyToMain(goPhu4, gooo.gameObject, false);
                }
            }
        }
        if (!isThreeWhite)
        {
            foreach (Transform gooo in goPhu3.transform)
            {
                if (!gooo.gameObject.name.Equals("total") && !gooo.gameObject.name.Equals("userTotal") && !gooo.gameObject.name.Equals("name"))
                {
                    MoveMoneyToMain(goPhu3, gooo.gameObject, false);
                }
            }
        }
        if (!isFourBlack)
        {
            foreach (Transform gooo in goPhu2.transform)
            {
                if (!gooo.gameObject.name.Equals("total") && !gooo.gameObject.name.Equals("userTotal") && !gooo.gameObject.name.Equals("name"))
                {
                    MoveMoneyToMain(goPhu2, gooo.gameObject, false);
                }
            }
        }
        if (!isFourWhite)
        {
            foreach (Transform gooo in goPhu1.transform)
            {
                if (!gooo.gameObject.name.Equals("total") && !gooo.gameObject.name.Equals("userTotal") && !gooo.gameObject.name.Equals("name"))
                {
                    MoveMoneyToMain(goPhu1, gooo.gameObject, false);
                }
            }
        }
        TuTimer.instance(this.gameObject).Begin(2f);
        this.gameObject.GetComponent<TuTimer>().onFinish += onFinishMoveXengFromMainToCua;
    }
    /// <summary>
    /// Detaches itself before continuing, so the shared TuTimer does not call this step again on
    /// its next Begin.
    /// </summary>
    void onFinishMoveXengToMain(float time, GameObject goXeng)
    {
        goXeng.GetComponent<TuTimer>().onFinish -= onFinishMoveXengToMain;
        DevicePotToMain();
    }

    /// <summary>
    /// Adds 10 chips to each winning area that still holds chips, taken from goGheMe for isMain or
    /// from goNhaCai otherwise. The sprite index i % 4 cycles 0, 1, 2, 3. It then schedules the
    /// payout 2 s later.
    /// </summary>
    void onFinishMoveXengFromMainToCua(float time, GameObject goXeng)
    {
        goXeng.GetComponent<TuTimer>().onFinish -= onFinishMoveXengFromMainToCua;
        if (isEven && goChan.transform.childCount > 3)
        {
            for (int i = 0; i < 10; i++)
            {
                MoveMoney_ToCua(0, i % 4, isMain ? 1 : 3);
            }
        }
        else if (isOdd && goLe.transform.childCount > 3)
        {
            for (int i = 0; i < 10; i++)
            {
                MoveMoney_ToCua(1, i % 4, isMain ? 1 : 3);
            }
        }
        if (isThreeBlack && goPhu4.transform.childCount > 3)
        {
            for (int i = 0; i < 10; i++)
            {
                MoveMoney_ToCua(5, i % 4, isMain ? 1 : 3);
            }
        }
        if (isThreeWhite && goPhu3.transform.childCount > 3)
        {
            for (int i = 0; i < 10; i++)
            {
                MoveMoney_ToCua(4, i % 4, isMain ? 1 : 3);
            }
        }

        if (isFourBlack && goPhu2.transform.childCount > 3)
        {
            for (int i = 0; i < 10; i++)
            {
                MoveMoney_ToCua(3, i % 4, isMain ? 1 : 3);
            }
        }
        if (isFourWhite && goPhu1.transform.childCount > 3)
        {
            for (int i = 0; i < 10; i++)
            {
                MoveMoney_ToCua(2, i % 4, isMain ? 1 : 3);
            }
        }
        TuTimer.instance(this.gameObject).Begin(2f);
        this.gameObject.GetComponent<TuTimer>().onFinish += onFinishMoveXengFromCuaToOther;
    }
    /// <summary>
    /// Pays out the winning areas. For isMain, every winning chip goes to goMomeyOther. For other
    /// players, chiaDeuTien splits each area between goGheMe and goMomeyOther by own stake. Finally
    /// it refreshes the money and shows subMoney.
    /// </summary>
    void onFinishMoveXengFromCuaToOther(float timeDiff, GameObject goParent)
    {
        this.gameObject.GetComponent<TuTimer>().onFinish -= onFinishMoveXengFromCuaToOther;
        if (isMain)
        {
            Util.Log("TOI LA NHA CAI");
            if (isEven)
            {
                foreach (Transform gooo in goChan.transform)
                {
                    if (!gooo.gameObject.name.Equals("total") && !gooo.gameObject.name.Equals("userTotal") && !gooo.gameObject.name.Equals("name"))
                    {
                        MoveMoney_FromCua(goChan, gooo.gameObject, 2);
                    }
                }
            }
            else
            {
                foreach (Transform gooo in goLe.transform)
                {
                    if (!gooo.gameObject.name.Equals("total") && !gooo.gameObject.name.Equals("userTotal") && !gooo.gameObject.name.Equals("name"))
                    {
                        MoveMoney_FromCua(goLe, gooo.gameObject, 2);
                    }
                }
            }
            if (isThreeBlack)
            {
                foreach (Transform gooo in goPhu4.transform)
                {
                    if (!gooo.gameObject.name.Equals("total") && !gooo.gameObject.name.Equals("userTotal") && !gooo.gameObject.name.Equals("name"))
                    {
                        MoveMoney_FromCua(goPhu4, gooo.gameObject, 2);
                    }
                }
            }
            if (isThreeWhite)
            {
                foreach (Transform gooo in goPhu3.transform)
                {
                    if (!gooo.gameObject.name.Equals("total") && !gooo.gameObject.name.Equals("userTotal") && !gooo.gameObject.name.Equals("name"))
                    {
                        MoveMoney_FromCua(goPhu3, gooo.gameObject, 2);
                    }
                }
            }
            if (isFourBlack)
            {
                foreach (Transform gooo in goPhu2.transform)
                {
                    if (!gooo.gameObject.name.Equals("total") && !gooo.gameObject.name.Equals("userTotal") && !gooo.gameObject.name.Equals("name"))
                    {
                        MoveMoney_FromCua(goPhu2, gooo.gameObject, 2);
                    }
                }
            }
            if (isFourWhite)
            {
                foreach (Transform gooo in goPhu1.transform)
                {
                    if (!gooo.gameObject.name.Equals("total") && !gooo.gameObject.name.Equals("userTotal") && !gooo.gameObject.name.Equals("name"))
                    {
                        MoveMoney_FromCua(goPhu1, gooo.gameObject, 2);
                    }
                }
            }
        }
        else
        {
            Util.Log("TOI KO PHAI LA NHA CAI");
            if (isEven)
            {
                Util.Log("Tra toi cua chan");
                // Only areas with a positive table total are split, because chiaDeuTien needs a
                // non-zero divisor.
                if (even > 0)
                {
                    chiaDeuTien(goChan, evenMe, even);
                }
            }
            else
            {
                Util.Log("Tra toi cua le");
                if (odd > 0)
                {
                    chiaDeuTien(goLe, oddMe, odd);
                }
            }
            if (isThreeBlack && threeBlack > 0)
            {
                chiaDeuTien(goPhu4, threeBlackMe, threeBlack);
            }
            if (isThreeWhite && threeWhite > 0)
            {
                chiaDeuTien(goPhu3, threeWhiteMe, threeWhite);
            }
            if (isFourBlack && fourBlack > 0)
            {
                chiaDeuTien(goPhu2, fourBlackMe, fourBlack);
            }
            if (isFourWhite && fourWhite > 0)
            {
                chiaDeuTien(goPhu1, fourWhiteMe, fourWhite);
            }
        }
        goGheMe.GetComponent<playView>().money.text =convertMoney(User.money);
        GameObject goMessage = goGheMe.GetComponent<playView>().textChat;
        // Example: subMoney 5000 shows "+5000" with the red gradient; −5000 shows "-5000 V" with
        // the dark-to-grey gradient. A value of 0 shows nothing.
        if (subMoney != 0)
        {
            goGheMe.GetComponent<playView>().setTextChat(subMoney > 0 ? "+" + subMoney : (string.Empty + subMoney + " V"));
            if (subMoney < 0)
            {
                
                goMessage.GetComponent<UILabel>().gradientTop = new Color32(0, 0, 0, 255);
                goMessage.GetComponent<UILabel>().gradientBottom = new Color32(184, 184, 184, 255);
            }
            else
            {
                goMessage.GetComponent<UILabel>().gradientTop = new Color32(137, 12, 11, 255);
                goMessage.GetComponent<UILabel>().gradientBottom = new Color32(255, 62, 86, 255);
            }

            // The text starts at y −90 with alpha 0.5 and tweens over 2 s to y 60 and alpha 1.
            goMessage.transform.localPosition = new Vector3(goMessage.transform.localPosition.x, -90, 0);
            goMessage.GetComponent<UILabel>().alpha = 0.5f;
            TweenAlpha.Begin(goMessage, 2f, 1);
            TweenPosition.Begin(goMessage, 2f, new Vector3(goMessage.transform.localPosition.x, 60, 0));
        }
    }

    /// <summary>
    /// Formats a money string with invariant thousands separators and the " V" suffix. Example:
    /// "1234567" becomes "1,234,567 V". An empty string comes back unchanged, without the suffix.
    /// </summary>
    string convertMoney(string value)
    {
        if (!value.Equals(string.Empty))
        {
            string money = Convert.ToInt64(value).ToString("0,0", CultureInfo.InvariantCulture);
            // The "0,0" format pads single digits, so 5 gives "05". The length-2 check converts
            // that back to "5". Two-digit values such as 42 pass through unchanged.
            if (money.Length == 2)
            {
                money = Convert.ToInt32(money) + string.Empty;
            }
            return money + " V";
        }
        else
        {
            return value;
        }
    }


    void addObject2Pool(GameObject goChild)
    {
        poolList.Add(goChild);
    }
    /// <summary>
    /// The coroutine sets the local position one frame later, after the reparent on the next line
    /// has taken effect.
    /// </summary>
    void moveChild2Parent(GameObject goChild, GameObject goParent, Vector3 pos)
    {
        StartCoroutine(setPositionAgain(goChild, pos));
        goChild.gameObject.transform.parent = goParent.transform;
    }
    IEnumerator setPositionAgain(GameObject gochild, Vector3 pos)
    {
        yield return null;

        gochild.transform.localPosition = pos;
    }
    /// <summary>
    /// Takes the first pooled chip, or null when the pool is empty. Callers then instantiate a new
    /// one.
    /// </summary>
    GameObject useObjectInPool()
    {
        if (poolList.Count > 0)
        {
            GameObject goResult = poolList[0];
            poolList.RemoveAt(0);
            return goResult;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Adds the chip to the pool and reparents it under goPool at once. Its position is zeroed on
    /// the next frame.
    /// </summary>
    void returnPool(GameObject goChild)
    {
        poolList.Add(goChild);
        moveChild2Parent(goChild, goPool, new Vector3(0, 0, 0));
    }

    void addPool()
    {
        goPool.transform.parent = goPool.transform;
    }
    /// <summary>
    /// Splits an area's chips. The first me × chips / total go to goGheMe and the rest to
    /// goMomeyOther. Example: 10 chips, me 2000, total 5000 gives 4 to goGheMe and 6 to
    /// goMomeyOther. A total of 0 moves nothing.
    /// </summary>
    void chiaDeuTien(GameObject goGoGo, long me, long total)
    {
        if (total > 0)
        {
            int tong = goGoGo.transform.childCount - 3;
            int soxeng = (int)(me * tong / total);
            int check = 0;
            foreach (Transform gooo in goGoGo.transform)
            {
                if (!gooo.gameObject.name.Equals("total") && !gooo.gameObject.name.Equals("userTotal") && !gooo.gameObject.name.Equals("name"))
                {
                    if (check < soxeng)
                    {
                        MoveMoney_FromCua(goGoGo, gooo.gameObject, 1);
                    }
                    else
                    {
                        MoveMoney_FromCua(goGoGo, gooo.gameObject, 2);
                    }
                    check++;
                }
            }
        }
    }
    /// <summary>
    /// Hides the bowl by alpha once its lift tween ends, then scales the plate up.
    /// </summary>
    void moveFinish()
    {
        Debug.Log("nguyen cong");
        goBat.GetComponent<UISprite>().alpha = 0;
        ZoomInDia();
    }
    /// <summary>
    /// One-shot scale of the plate from 0.8 to 1 over 2 s.
    /// </summary>
    void ZoomInDia()
    {
        goBatDia.GetComponent<TweenScale>().enabled = true;
        goBatDia.GetComponent<TweenScale>().from = new Vector3(0.8f, 0.8f, 1);
        goBatDia.GetComponent<TweenScale>().to = new Vector3(1, 1, 1);
        goBatDia.GetComponent<TweenScale>().style = UITweener.Style.Once;
        goBatDia.GetComponent<TweenScale>().duration = 2f;
    }
    /// <summary>
    /// Puts the plate back at 0.8 scale and the bowl back at its origin.
    /// </summary>
    void resetBatDia()
    {
        goBatDia.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        goBat.transform.localPosition = new Vector3(0, 0, 0);
        goBat.transform.localScale = new Vector3(1f, 1f, 1);
    }
    /// <summary>
    /// Clears the round. All totals, own stakes and others' shares go to 0, the sell buttons hide,
    /// every chip in the six areas returns to the pool, and the bowl and plate reset. It also sends
    /// the quit request when auto-quit is on.
    /// </summary>
    public void ResetGame()
    {
        even = 0; odd = 0; threeBlack = 0; threeWhite = 0; fourBlack = 0; fourWhite = 0;
        evenMe = 0; oddMe = 0; threeBlackMe = 0; threeWhiteMe = 0; fourBlackMe = 0; fourWhiteMe = 0;
        evenOtherOld = 0; oddOtherOld = 0; threeBlackOtherOld = 0; threeWhiteOtherOld = 0; fourBlackOtherOld = 0; fourWhiteOtherOld = 0;
        isDatLai = true;
        _btnBanCuaChan.SetActive(false);
        _btnBanCuaLe.SetActive(false);
        // Child 3 is the first chip after the three fixed children. returnPool reparents it at
        // once, so childCount drops on each pass until only the fixed children remain.
        while (goChan.transform.childCount > 3)
        {
            returnPool(goChan.transform.GetChild(3).gameObject);
        }
        while (goLe.transform.childCount > 3)
        {
            returnPool(goLe.transform.GetChild(3).gameObject);
        }

        while (goPhu1.transform.childCount > 3)
        {
            returnPool(goPhu1.transform.GetChild(3).gameObject);
        }
        while (goPhu2.transform.childCount > 3)
        {
            returnPool(goPhu2.transform.GetChild(3).gameObject);
        }

        while (goPhu3.transform.childCount > 3)
        {
            returnPool(goPhu3.transform.GetChild(3).gameObject);
        }

        while (goPhu4.transform.childCount > 3)
        {
            returnPool(goPhu4.transform.GetChild(3).gameObject);
        }
        resetBatDia();
        goBatDia.GetComponent<TweenScale>().enabled = false;
        goBatDia.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        goBat.transform.localPosition = new Vector3(0, 0, 0);
        goBat.GetComponent<UISprite>().alpha = 1.0f;
        goBat.transform.localScale = new Vector3(1f, 1f, 1);
        if (isTudongthoat)
        {
            
            quytGame();
        }

    }

    /// <summary>
    /// Starts the 3-second shake. Update counts it down, vibrates while it runs and then resets the
    /// plate.
    /// </summary>
    public void SocLo()
    {
        // Only logs each piece's name and local position.
        foreach (Transform gooo in goBatDia.transform)
        {
            string name = gooo.gameObject.name;
            Vector3 vv = gooo.localPosition;
            Debug.Log(name + vv.ToString());
        }
        isSoc = true;
        timeSoc = 3;
        goBatDia.GetComponent<TweenScale>().enabled = true;
        // Adds a random 0 to 359 degree rotation about z. MoBat resets it to identity.
        goBatDia.transform.Rotate(new Vector3(0, 0, (float)UnityEngine.Random.Range(0, 360)));
        // Loops the vertical scale between 0.75 and 0.85 every 0.1 s, which gives the wobble.
        goBatDia.GetComponent<TweenScale>().from = new Vector3(0.80f, 0.75f, 1);
        goBatDia.GetComponent<TweenScale>().to = new Vector3(0.80f, 0.85f, 1);
        goBatDia.GetComponent<TweenScale>().style = UITweener.Style.Loop;
        goBatDia.GetComponent<TweenScale>().duration = 0.1f;
    }
    /// <summary>
    /// Places four pieces on four distinct slots drawn from eight fixed points and picks their
    /// sprites from the typeHat code. Example: code 13 gives piece 0 "gp_xucxac_do" and pieces 1 to
    /// 3 "gp_xucxac_trang".
    /// </summary>
    void OrderHat(int numHatWhite, int type)
    {
        List<Vector3> listvt = new List<Vector3>(), vec = new List<Vector3>();
        vec.Add(new Vector3(-4, 9, 0));
        vec.Add(new Vector3(26, 33, 0));
        vec.Add(new Vector3(-9, 40, 0));
        vec.Add(new Vector3(-35, 22, 0));
        vec.Add(new Vector3(34, 7, 0));
        vec.Add(new Vector3(19, -19, 0));
        vec.Add(new Vector3(-16, -16, 0));
        vec.Add(new Vector3(0, -40, 0));
        // listvt is the same list as vec. Removing each chosen slot keeps the four positions
        // distinct.
        listvt = vec;
        if (type == 4)
        {
            for (int i = 0; i < 4; i++)
            {
                int index = UnityEngine.Random.Range(0, listvt.Count);
                listHat[i].transform.localPosition = listvt[index];
                listvt.RemoveAt(index);
                listHat[i].GetComponent<UISprite>().spriteName = "gp_xucxac_trang";
            }
        }
        else if (type == 40)
        {
            for (int i = 0; i < 4; i++)
            {
                int index = UnityEngine.Random.Range(0, listvt.Count);
                listHat[i].transform.localPosition = listvt[index];
                listvt.RemoveAt(index);
                listHat[i].GetComponent<UISprite>().spriteName = "gp_xucxac_do";
            }
        }
        else if (type == 13)
        {
            for (int i = 0; i < 4; i++)
            {
                int index = UnityEngine.Random.Range(0, listvt.Count);
                listHat[i].transform.localPosition = listvt[index];
                listvt.RemoveAt(index);
                if (i == 0)
                {
                    listHat[i].GetComponent<UISprite>().spriteName = "gp_xucxac_do";
                }
                else
                {
                    listHat[i].GetComponent<UISprite>().spriteName = "gp_xucxac_trang";
                }
            }
        }
        else if (type == 31)
        {
            for (int i = 0; i < 4; i++)
            {
                int index = UnityEngine.Random.Range(0, listvt.Count);
                listHat[i].transform.localPosition = listvt[index];
                listvt.RemoveAt(index);
                if (i == 0)
                {
                    listHat[i].GetComponent<UISprite>().spriteName = "gp_xucxac_trang";
                }
                else
                {
                    listHat[i].GetComponent<UISprite>().spriteName = "gp_xucxac_do";
                }
            }
        }
        else
        {
            for (int i = 0; i < 4; i++)
            {
                int index = UnityEngine.Random.Range(0, listvt.Count);
                listHat[i].transform.localPosition = listvt[index];
                listvt.RemoveAt(index);
                if (i < 2)
                {
                    listHat[i].GetComponent<UISprite>().spriteName = "gp_xucxac_trang";
                }
                else
                {
                    listHat[i].GetComponent<UISprite>().spriteName = "gp_xucxac_do";
                }
            }
        }

    }

    /// <summary>
    /// Area index used by the chip movers: 0 goChan, 1 goLe, 2 goPhu1, 3 goPhu2, 4 goPhu3. Any
    /// other value, negative ones included, gives goPhu4.
    /// </summary>
    GameObject GetTypeCua(int typeCua)
    {
        if (typeCua == 0)
        {
            return goChan;
        }
        if (typeCua == 1)
        {
            return goLe;
        }
        if (typeCua == 2)
        {
            return goPhu1;
        }
        if (typeCua == 3)
        {
            return goPhu2;
        }
        if (typeCua == 4)
        {
            return goPhu3;
        }
        else
        {
            return goPhu4;
        }
    }
    /// <summary>
    /// Chip button for a chip index. Any value other than 0, 1 or 2 gives goMomey4.
    /// </summary>
    GameObject GetTypeMoney(int typeMoney)
    {
        if (typeMoney == 0)
        {
            return goMomey1;
        }
        if (typeMoney == 1)
        {
            return goMomey2;
        }
        if (typeMoney == 2)
        {
            return goMomey3;
        }
        else
        {
            return goMomey4;
        }
    }
    /// <summary>
    /// Chip sprite for a chip index. Index 0 and any value other than 1, 2 or 3 give "gp_xeng1".
    /// </summary>
    string GetNameMoney(int typeMoney)
    {
        string name = "gp_xeng1";
        if (typeMoney == 1)
        {
            name = "gp_xeng2";
        }
        if (typeMoney == 2)
        {
            name = "gp_xeng3";
        }
        if (typeMoney == 3)
        {
            name = "gp_xeng4";
        }
        return name;
    }
    /// <summary>
    /// Sends one chip from an area to goGheMe when isMain is true, otherwise to goNhaCai. The chip
    /// returns to the pool 2 s later.
    /// </summary>
    void MoveMoneyToMain(GameObject goMoneyFrom, GameObject xeng, bool isMe)
    {
        if (isMain)
        {
            Util.Log("CHUYEN TIEN VE TÔI");
            goTo = goGheMe;
        }
        else
        {
            Util.Log("CHUYEN TIEN VE NHA CAI");
            goTo = goNhaCai;
        }
        // Destination minus area position gives the destination in the area's local space,
        // provided both share one parent. Example: area (200, 100) and destination (−50, −300)
        // give a target of (−250, −400).
        TweenPosition.Begin(xeng, 0.4f, goTo.transform.localPosition - goMoneyFrom.transform.localPosition);
        TuTimer.instance(xeng).Begin(2f);
        xeng.GetComponent<TuTimer>().onFinish += onFinishMoveMoneyToMainItem;
    }
    GameObject goTo, goToDich;
    /// <summary>
    /// Sends one chip from an area to goGheMe (1), goMomeyOther (2) or goNhaCai (3); any other
    /// typeTo reuses the previous goToDich. The 0.4 s tween ends well before the 2.5 s timer
    /// returns the chip to the pool.
    /// </summary>
    void MoveMoney_FromCua(GameObject goMoneyFrom, GameObject xeng, int typeTo)
    {
        // The chip leaves its area only when the timer fires. That is why callers can enumerate an
        // area's children while scheduling these moves.
        if (typeTo == 1)
        {
            goToDich = goGheMe;
        }
        else if (typeTo == 2)
        {
            goToDich = goMomeyOther;
        }
        else if (typeTo == 3)
        {
            goToDich = goNhaCai;
        }
        TweenPosition.Begin(xeng, 0.4f, goToDich.transform.localPosition - goMoneyFrom.transform.localPosition);
        TuTimer.instance(xeng).Begin(2.5f);
        xeng.GetComponent<TuTimer>().onFinish += onFinishMoveXengFromCua;
    }

    /// <summary>
    /// The reverse choice to MoveMoneyToMain: goMomeyOther when isMain is true, otherwise goGheMe.
    /// The chip is pooled again after 2.5 s.
    /// </summary>
    void MoveMoneyFromCuaToMe(GameObject goMoneyFrom, GameObject xeng, bool isMe)
    {
        if (isMain)
        {
            goToDich = goMomeyOther;
        }
        else
        {
            goToDich = goGheMe;
        }
        TweenPosition.Begin(xeng, 0.4f, goToDich.transform.localPosition - goMoneyFrom.transform.localPosition);
        TuTimer.instance(xeng).Begin(2.5f);
        xeng.GetComponent<TuTimer>().onFinish += onFinishMoveXengToMe;
    }

    /// <summary>
    /// Each finish handler detaches itself from the chip's TuTimer before pooling it. A reused chip
    /// then cannot fire an earlier handler again.
    /// </summary>
    void onFinishMoveXengFromCua(float time, GameObject goXeng)
    {
        goXeng.GetComponent<TuTimer>().onFinish -= onFinishMoveXengFromCua;
        returnPool(goXeng);
    }
    void onFinishMoveXengToMe(float time, GameObject goXeng)
    {
        goXeng.GetComponent<TuTimer>().onFinish -= onFinishMoveXengToMe;
        returnPool(goXeng);
    }

    void onFinishMoveMoneyToMainItem(float time, GameObject goXeng)
    {
        goXeng.GetComponent<TuTimer>().onFinish -= onFinishMoveMoneyToMainItem;
        returnPool(goXeng);
    }

    /// <summary>
    /// Like MoveMoney_ToCua, but plays no sound and starts each chip's tween after a random 0 to 3
    /// s delay. A batch of chips from other players therefore arrives spread out over time.
    /// </summary>
    void MoveMoney_ToCua_Tuyen(int typeCua, int typeMoney, int typeFrom)
    {
        GameObject goCuaCheck = GetTypeCua(typeCua);
        GameObject obb = useObjectInPool();
        bool isCreate = false;
        if (obb == null)
        {
            isCreate = true;
            obb = (GameObject)Instantiate(Resources.Load("xeng"));
            obb.transform.parent = goCuaCheck.transform;
        }
        obb.GetComponent<UISprite>().spriteName = GetNameMoney(typeMoney);
        obb.GetComponent<UIWidget>().width = 50;
        obb.GetComponent<UIWidget>().height = 50;
        // Depth grows with the area's child count, so each new chip draws over the ones already
        // there.
        obb.GetComponent<UISprite>().depth = goCuaCheck.transform.childCount + 10;
        GameObject goMomeyTemp;
        if (typeFrom == 0)
        {
            goMomeyTemp = GetTypeMoney(typeMoney);
        }
        else if (typeFrom == 1)
        {
            goMomeyTemp = goGheMe;
        }
        else if (typeFrom == 2)
        {
            goMomeyTemp = goMomeyOther;
        }
        else
        {
            goMomeyTemp = goNhaCai;
        }
        // Starts the chip at the source's position expressed in the area's space. Example: area
        // (200, 100) and source (−50, −300) give vb (250, 400), so the chip starts at (−250,
        // −400).
        if (isCreate)
        {
            Vector3 vb = goCuaCheck.transform.localPosition - goMomeyTemp.transform.localPosition;
            obb.transform.localPosition = new Vector3(-vb.x, -vb.y, 0);
        }
        else
        {
            moveChild2Parent(obb, goCuaCheck, new Vector3(0, 0, 0));
            Vector3 vb = goCuaCheck.transform.localPosition - goMomeyTemp.transform.localPosition;
            obb.transform.localPosition = new Vector3(-vb.x, -vb.y, 0);
        }
        // Random landing spot inside the area. The big areas 0 and 1 use x −100..99 and y −40..39;
        // the side areas use x −50..81 and y −22..21, because Unity's integer Range excludes its
        // maximum.
        Vector3 vv;
        if (typeCua == 0 || typeCua == 1)
        {
            vv = new Vector3(UnityEngine.Random.Range(-100, 100), UnityEngine.Random.Range(-40, 40), 0);
        }
        else
        {
            vv = new Vector3(UnityEngine.Random.Range(-50, 82), UnityEngine.Random.Range(-22, 22), 0);
        }
        TweenPosition.Begin(obb, 0.4f, vv);
        float time = UnityEngine.Random.Range(0.0f, 3.0f);
        obb.GetComponent<TweenPosition>().delay = time;
    }
    /// <summary>
    /// Takes a chip from the pool or creates one, plays the chip sound if enabled, and flies it
    /// from the source given by typeFrom into area typeCua. typeFrom is 0 for the selected chip
    /// button, 1 for goGheMe, 2 for goMomeyOther, and anything else for goNhaCai.
    /// </summary>
    void MoveMoney_ToCua(int typeCua, int typeMoney, int typeFrom)
    {
        GameObject goCuaCheck = GetTypeCua(typeCua);
        GameObject obb = useObjectInPool();
        bool isCreate = false;
        if (obb == null)
        {
            isCreate = true;
            obb = (GameObject)Instantiate(Resources.Load("xeng"));
            obb.transform.parent = goCuaCheck.transform;
        }
        if (Save.isSound)
        {
            goMomey1.GetComponent<AudioSource>().Play();   
        }
        obb.GetComponent<UISprite>().spriteName = GetNameMoney(typeMoney);
        obb.GetComponent<UIWidget>().width = 50;
        obb.GetComponent<UIWidget>().height = 50;
        obb.GetComponent<UISprite>().depth = goCuaCheck.transform.childCount + 10;
        GameObject goMomeyTemp;
        if (typeFrom == 0)
        {
            goMomeyTemp = GetTypeMoney(typeMoney);
        }
        else if (typeFrom == 1)
        {
            goMomeyTemp = goGheMe;
        }
        else if (typeFrom == 2)
        {
            goMomeyTemp = goMomeyOther;
        }
        else
        {
            goMomeyTemp = goNhaCai;
        }
        if (isCreate)
        {
            Vector3 vb = goCuaCheck.transform.localPosition - goMomeyTemp.transform.localPosition;
            obb.transform.localPosition = new Vector3(-vb.x, -vb.y, 0);
        }
        else
        {
            moveChild2Parent(obb, goCuaCheck, new Vector3(0, 0, 0));
            Vector3 vb = goCuaCheck.transform.localPosition - goMomeyTemp.transform.localPosition;
            obb.transform.localPosition = new Vector3(-vb.x, -vb.y, 0);
        }
        Vector3 vv;
        if (typeCua == 0 || typeCua == 1)
        {
            vv = new Vector3(UnityEngine.Random.Range(-100, 100), UnityEngine.Random.Range(-40, 40), 0);
        }
        else
        {
            vv = new Vector3(UnityEngine.Random.Range(-50, 82), UnityEngine.Random.Range(-22, 22), 0);
        }
        TweenPosition.Begin(obb, 0.4f, vv);
    }
    /// <summary>
    /// Variant that picks the source from flags: the chip button when isMe is set, else goGheMe
    /// when isMain, else goNhaCai when isNhacai, else goMomeyOther. It also scales the chip to 0.3.
    /// </summary>
    void MoveMoneyBet(int typeCua, int typeMoney, bool isMe, bool isNhacai)
    {
        GameObject goCuaCheck = GetTypeCua(typeCua);
        GameObject obb = useObjectInPool();
        bool isCreate = false;
        if (obb == null)
        {
            isCreate = true;
            obb = (GameObject)Instantiate(Resources.Load("xeng"));
            obb.transform.parent = goCuaCheck.transform;
        }
        obb.GetComponent<UISprite>().spriteName = GetNameMoney(typeMoney);
        obb.transform.parent = goCuaCheck.transform;
        obb.transform.localScale = new Vector3(0.3f, 0.3f, 1);
        obb.GetComponent<UIWidget>().width = 50;
        obb.GetComponent<UIWidget>().height = 50;
        obb.GetComponent<UISprite>().depth = goCuaCheck.transform.childCount + 10;
        GameObject goMomeyTemp;
        if (isMe)
        {
            goMomeyTemp = GetTypeMoney(typeMoney);
        }
        else if (isMain)
        {
            goMomeyTemp = goGheMe;
        }
        else if (isNhacai)
        {
            Util.Log("CHUYEN TU NHA CAI");
            goMomeyTemp = goNhaCai;
        }
        else
        {
            goMomeyTemp = goMomeyOther;
        }
        if (isCreate)
        {
            Vector3 vb = goCuaCheck.transform.localPosition - goMomeyTemp.transform.localPosition;
            obb.transform.localPosition = new Vector3(-vb.x, -vb.y, 0);
        }
        else
        {
            moveChild2Parent(obb, goCuaCheck, new Vector3(0, 0, 0));
            Vector3 vb = goCuaCheck.transform.localPosition - goMomeyTemp.transform.localPosition;
            obb.transform.localPosition = new Vector3(-vb.x, -vb.y, 0);
        }
        Vector3 vv;
        if (typeCua == 0 || typeCua == 1)
        {
            vv = new Vector3(UnityEngine.Random.Range(-100, 100), UnityEngine.Random.Range(-40, 40), 0);
        }
        else
        {
            vv = new Vector3(UnityEngine.Random.Range(-50, 82), UnityEngine.Random.Range(-22, 22), 0);
        }
        TweenPosition.Begin(obb, 0.4f, vv);
    }
    #endregion

    #region Betting

    /// <summary>
    /// Only sends the request with area code 1 and the selected chip's amount. Chips and money
    /// change only when cmd 80 confirms.
    /// </summary>
    public void BetChan()
    {
        betting[0] = 1;
        betting[1] = GameInfo.rangeBetting[typeMoney];
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.datCuocXocDia(GameInfo.zoneID, GameInfo.roomID, betting));
    }

    public void BetLe()
    {
        betting[0] = 2;
        betting[1] = GameInfo.rangeBetting[typeMoney];
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.datCuocXocDia(GameInfo.zoneID, GameInfo.roomID, betting));
    }

    /// <summary>
    /// The goPhu1 area uses code 6; the codes run in reverse of the goPhu numbering, matching
    /// onDatCuocThanhCong.
    /// </summary>
    public void BetPhu1()
    {
        betting[0] = 6;
        betting[1] = GameInfo.rangeBetting[typeMoney];
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.datCuocXocDia(GameInfo.zoneID, GameInfo.roomID, betting));
    }

    public void BetPhu2()
    {
        betting[0] = 5;
        betting[1] = GameInfo.rangeBetting[typeMoney];
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.datCuocXocDia(GameInfo.zoneID, GameInfo.roomID, betting));
    }

    public void BetPhu3()
    {
        betting[0] = 4;
        betting[1] = GameInfo.rangeBetting[typeMoney];
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.datCuocXocDia(GameInfo.zoneID, GameInfo.roomID, betting));
    }

    public void BetPhu4()
    {
        betting[0] = 3;
        betting[1] = GameInfo.rangeBetting[typeMoney];
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.datCuocXocDia(GameInfo.zoneID, GameInfo.roomID, betting));
    }


    /// <summary>
    /// Selects chip index 0 and moves the goOverPot marker onto its button.
    /// </summary>
    public void selectMoney1()
    {
        typeMoney = 0;
        goOverPot.transform.localPosition = goMomey1.transform.localPosition;
    }
    public void selectMoney2()
    {
        typeMoney = 1;
        goOverPot.transform.localPosition = goMomey2.transform.localPosition;
    }
    public void selectMoney3()
    {
        typeMoney = 2;
        goOverPot.transform.localPosition = goMomey3.transform.localPosition;
    }
    public void selectMoney4()
    {
        typeMoney = 3;
        goOverPot.transform.localPosition = goMomey4.transform.localPosition;
    }


    /// <summary>
    /// Gives every area a fixed total of 250 and flies 250 / rangeBetting[2] chips (at least one)
    /// into each from goMomeyOther. It then records those totals as the others' share.
    /// </summary>
    void onDatCuocByOtherMophong()
    {
        even = 250;
        odd = 250;
        threeBlack = 250;
        threeWhite = 250;
        fourBlack = 250;
        fourWhite = 250;
        int sl = (int)(even - evenMe) / GameInfo.rangeBetting[2];
        if (sl == 0)
        {
            sl = 1;
        }
        for (int i = 0; i < sl; i++)
        {
            Debug.Log("dsds");
            MoveMoney_ToCua_Tuyen(0, i % 4, 2);
        }
        goChan.transform.GetChild(1).GetComponent<UILabel>().text = Save.convertMoney(even + string.Empty);
        sl = (int)(odd - oddMe) / GameInfo.rangeBetting[2];
        if (sl == 0)
        {
            sl = 1;
        }
        for (int i = 0; i < sl; i++)
        {
            MoveMoney_ToCua_Tuyen(1, i % 4, 2);
        }
        goLe.transform.GetChild(1).GetComponent<UILabel>().text = Save.convertMoney(odd + string.Empty);
        sl = (int)(threeBlack - threeBlackMe) / GameInfo.rangeBetting[2];
        if (sl == 0)
        {
            sl = 1;
        }
        for (int i = 0; i < sl; i++)
        {
            MoveMoney_ToCua_Tuyen(5, i % 4, 2);
        }
        goPhu4.transform.GetChild(1).GetComponent<UILabel>().text = Save.convertMoney(threeBlack + string.Empty);

        sl = (int)(threeWhite - threeWhiteMe) / GameInfo.rangeBetting[2];
        if (sl == 0)
        {
            sl = 1;
        }
        for (int i = 0; i < sl; i++)
        {
            MoveMoney_ToCua_Tuyen(4, i % 4, 2);
        }
        goPhu3.transform.GetChild(1).GetComponent<UILabel>().text = Save.convertMoney(threeWhite + string.Empty);
        sl = (int)(fourBlack - fourBlackMe) / GameInfo.rangeBetting[2];
        if (sl == 0)
        {
            sl = 1;
        }
        for (int i = 0; i < sl; i++)
        {
            MoveMoney_ToCua_Tuyen(3, i % 4, 2);
        }
        goPhu2.transform.GetChild(1).GetComponent<UILabel>().text = Save.convertMoney(fourBlack + string.Empty);

        sl = (int)(fourWhite - fourWhiteMe) / GameInfo.rangeBetting[2];
        if (sl == 0)
        {
            sl = 1;
        }
        for (int i = 0; i < sl; i++)
        {
            MoveMoney_ToCua_Tuyen(2, i % 4, 2);
        }
        goPhu1.transform.GetChild(1).GetComponent<UILabel>().text = Save.convertMoney(fourWhite + string.Empty);

        evenOtherOld = even;
        oddOtherOld = odd;
        threeBlackOtherOld = threeBlack;
        threeWhiteOtherOld = threeWhite;
        fourBlackOtherOld = fourBlack;
        fourWhiteOtherOld = fourWhite;
    }

    /// <summary>
    /// Together with bantien, repeats a cycle every 6 s: the preset totals, then ResetGame after 5
    /// s, then again 1 s later. Nothing stops the cycle once it has started.
    /// </summary>
    void thangchoi()
    {
        Debug.Log("here");
        onDatCuocByOtherMophong();
        StartCoroutine(bantien());
    }
    IEnumerator bantien()
    {
        yield return new WaitForSeconds(5);
        ResetGame();
        yield return new WaitForSeconds(1);
        thangchoi();
    }
    #endregion
    #region button method

    /// <summary>
    /// Hides the dialog, shows loading and sends the quit request. The cmd 5 reply decides which
    /// scene to load.
    /// </summary>
    public void quytGame()
    {
        goQuitGame.SetActive(false);
        PelviRexLoadView.instance.showLoading();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.quitGameXocdia(GameInfo.zoneID, GameInfo.roomID));
    }
    /// <summary>
    /// Sends a cancel only when the player has a stake on some area. Otherwise it shows a message
    /// and sends nothing.
    /// </summary>
    public void clickHuyCuoc()
    {
        if (evenMe > 0 | oddMe > 0 | fourWhiteMe > 0 | fourBlackMe > 0 | threeWhiteMe > 0 | threeBlackMe > 0)
        {
            PelviRexLoadView.instance.showLoading();
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.huyCuocXocDia(GameInfo.zoneID, GameInfo.roomID));
        }
        else
        {
            PelviRexMess.instance.setText("Bạn chưa đặt cược.");
        }
    }
    /// <summary>
    /// Resends last round's stakes, but only when the player has no stake this round and has not
    /// rebet since isDatLai was last cleared. Each area is sent as its own request with its full
    /// amount.
    /// </summary>
    public void clickDatlai()
    {
        Util.Log("CLICK DAT LAI");
        if (evenMe == 0 & oddMe == 0 & fourWhiteMe == 0 & fourBlackMe == 0 & threeWhiteMe == 0 & threeBlackMe == 0)
        {
            if (!isDatLai)
            {
                if (evenOld > 0)
                {
                    // Chip count for the animation. Example: evenOld 3500 with rangeBetting[2]
                    // 1000 gives 3 chips, each with a random sprite index 0 to 2. An amount under
                    // one unit still sends the bet but draws no chip.
                    int sl = (int)evenOld / GameInfo.rangeBetting[2];
                    for (int i = 0; i < sl; i++)
                    {
                        MoveMoney_ToCua(0, UnityEngine.Random.Range(0, 3), 0);
                    }
                    goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.datCuocXocDia(GameInfo.zoneID, GameInfo.roomID, new int[] { 1, (int)evenOld }));
                }
                if (oddOld > 0)
                {
                    int sl = (int)oddOld / GameInfo.rangeBetting[2];
                    for (int i = 0; i < sl; i++)
                    {
                        MoveMoney_ToCua(1, UnityEngine.Random.Range(0, 3), 0);
                    }
                    goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.datCuocXocDia(GameInfo.zoneID, GameInfo.roomID, new int[] { 2, (int)oddOld }));
                }
                if (fourWhiteOld > 0)
                {
                    int sl = (int)fourWhiteOld / GameInfo.rangeBetting[2];
                    for (int i = 0; i < sl; i++)
                    {
                        MoveMoney_ToCua(2, UnityEngine.Random.Range(0, 3), 0);
                    }
                    goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.datCuocXocDia(GameInfo.zoneID, GameInfo.roomID, new int[] { 6, (int)fourWhiteOld }));
                }
                if (fourBlackOld > 0)
                {
                    int sl = (int)fourBlackOld / GameInfo.rangeBetting[2];
                    for (int i = 0; i < sl; i++)
                    {
                        MoveMoney_ToCua(3, UnityEngine.Random.Range(0, 3), 0);
                    }
                    goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.datCuocXocDia(GameInfo.zoneID, GameInfo.roomID, new int[] { 5, (int)fourBlackOld }));
                }
                if (threeWhiteOld > 0)
                {
                    int sl = (int)threeWhiteOld / GameInfo.rangeBetting[2];
                    for (int i = 0; i < sl; i++)
                    {
                        MoveMoney_ToCua(4, UnityEngine.Random.Range(0, 3), 0);
                    }
                    goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.datCuocXocDia(GameInfo.zoneID, GameInfo.roomID, new int[] { 4, (int)threeWhiteOld }));
                }
                if (threeBlackOld > 0)
                {
                    int sl = (int)threeBlackOld / GameInfo.rangeBetting[2];
                    for (int i = 0; i < sl; i++)
                    {
                        MoveMoney_ToCua(5, UnityEngine.Random.Range(0, 3), 0);
                    }
                    goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.datCuocXocDia(GameInfo.zoneID, GameInfo.roomID, new int[] { 3, (int)threeBlackOld }));
                }
                isDatLai = true;
            }
        }
        else
        {
            PelviRexMess.instance.setText("Bạn đã đặt cược rồi.");
        }

    }
    /// <summary>
    /// The reply is cmd 81; an error comes back as cmd 4.
    /// </summary>
    public void clickXinCai()
    {
        Util.Log("CLICK XIN CAI");
        PelviRexLoadView.instance.showLoading();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.xinCaiXocDia(GameInfo.zoneID, GameInfo.roomID));
    }
    /// <summary>
    /// The reply is cmd 82. The loading overlay is hidden by any plugin message.
    /// </summary>
    public void clickHuyCai()
    {
        Util.Log("CLICK HUY CAI");
        PelviRexLoadView.instance.showLoading();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.huyCaiXocDia(GameInfo.zoneID, GameInfo.roomID));
    }

    /// <summary>
    /// Limits the sell slider to the goChan table total, resets it and opens the sell panel with
    /// area code 1. sendBanCua then sends the slider's amount.
    /// </summary>
    public void clickBanCuaChan()
    {
        Util.Log("CLICK BAN CUA");
        maxMoneyBet = even;
        resetSlider();
        transfer[0] = 1;
        ten_Cua = "Bán cửa chẵn";
        goBanCua.SetActive(true);
    }
    string ten_Cua = "Bán cửa chẵn";
    public void clickBanCuaLe()
    {
        Util.Log("CLICK BAN CUA");
        transfer[0] = 2;
        maxMoneyBet = odd;
        resetSlider();
        ten_Cua = "Bán cửa lẻ";
        goBanCua.SetActive(true);
    }

    /// <summary>
    /// Sends the amount convertMoney produced last, truncated to int. This is the value shown on
    /// the slider label.
    /// </summary>
    public void sendBanCua()
    {
        transfer[1] = (int)moneyBetGame;
        PelviRexLoadView.instance.showLoading();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.banCuaXocDia(GameInfo.zoneID, GameInfo.roomID, transfer));
    }

    /// <summary>
    /// Drives the shake. It vibrates every frame while isSoc is true if vibration is enabled. After
    /// timeSoc reaches 0 it resets the plate and stops its scale tween.
    /// </summary>
    void Update()
    {
        if (isSoc)
        {
            if (Save.isVibrate)
            {
                Handheld.Vibrate();
            }
            timeSoc -= Time.deltaTime;
            if (timeSoc <= 0)
            {
                isSoc = false;
                resetBatDia();
                goBatDia.GetComponent<TweenScale>().enabled = false;
            }
        }
    }
    /// <summary>
    /// With the isMain role, only the cancel-role button shows. Without it, the rebet and
    /// cancel-bet buttons show. The sell buttons are hidden in both cases.
    /// </summary>
    void setVisibleButton(bool isCai)
    {
        if (isCai)
        {
            _btnHuyCai.SetActive(true);
            _btnBanCuaChan.SetActive(false);
            _btnBanCuaLe.SetActive(false);
            _btnDatLai.SetActive(false);
            _btnHuyCuoc.SetActive(false);
        }
        else
        {
            _btnHuyCai.SetActive(false);
            _btnBanCuaChan.SetActive(false);
            _btnBanCuaLe.SetActive(false);
            _btnDatLai.SetActive(true);
            _btnHuyCuoc.SetActive(true);
        }
    }

    public void showHuongdan(GameObject go)
    {
        go.SetActive(true);
    }

    public void SendUserInfo()
    {
        Util.Log("CLICK SendUserInfo ");
    }

    public void Close(GameObject go)
    {
        go.SetActive(false);
    }
    string textQuitGame;
    /// <summary>
    /// The first opening caches the dialog's original text from child 5. A warning shown for isMain
    /// can then be replaced by that text on later openings.
    /// </summary>
    public void clickQuitGame()
    {
        Util.Log("click Quit Game ");
        goQuitGame.SetActive(true);
        if (textQuitGame == null)
        {
            textQuitGame = goQuitGame.transform.GetChild(5).gameObject.GetComponent<UILabel>().text;
        }
        if (isMain)
        {
            goQuitGame.transform.GetChild(5).gameObject.GetComponent<UILabel>().text = "Bạn đang làm nhà cái, nếu thoát ra bạn sẽ mất tiền.\n Bạn có chắc chắn muốn thoát \n khỏi bàn chơi ?";
        }
        else
        {
            goQuitGame.transform.GetChild(5).gameObject.GetComponent<UILabel>().text = textQuitGame;
        }

    }
    /// <summary>
    /// Flips auto-quit and the checkbox sprite. ResetGame reads the flag at the next round start.
    /// </summary>
    public void autoOut()
    {
        isTudongthoat = !isTudongthoat;
        btnAuto.transform.GetChild(0).GetComponent<UISprite>().spriteName = isTudongthoat ? "lg_check_on" : "lg_check_off";
    }

    /// <summary>
    /// The reply is cmd 88, which fills and shows the player grid.
    /// </summary>
    public void clickUserOther()
    {
        Util.Log("clickUserOther");
        PelviRexLoadView.instance.showLoading();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getUserXocDia(GameInfo.zoneID, GameInfo.roomID));
    }
    public void showBuyGold()
    {
        PelviRexNapThe.instance.setShow();
    }
    public void clickChat()
    {
        Util.Log("clickChat");
        goChat.SetActive(true);
    }
    #endregion

    /// <summary>
    /// Detaches both socket handlers, so the socket component stops calling into this object once
    /// it is destroyed.
    /// </summary>
    void OnDestroy()
    {
        if (goSocket != null)
        {
            goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage -= onPluginMessageEvent;
            goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent -= onPrivateMessageEvent;
        }
    }
}
