/*
 * Runs the client side of a three-card table scene. Start subscribes to the socket object's
 * events, seats the players from GameInfo.arrPlayer and hides the betting controls.
 * onPluginMessageEvent sends NodePlugin traffic to the cmd switch in handleBaCay, and each handler
 * updates Player records in _arrPlayers and the seat views it finds through getGheFromName. That
 * lookup finds only players already bound to a playView, which fillPosition or a handler must do
 * first. Bet amounts live in static fields that move in steps of the base stake and are sent with
 * playBaCay action codes. OnDestroy removes the handlers that Start added.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Telsarex.Electroserver5.Api;
using Assets.Script.Pib.Model;

public class BaCayVC : MonoBehaviour
{
    /// <summary>
    /// Live player list for the table. After Start or a reconnect it is the same List object as
    /// GameInfo.arrPlayer, so Add and Remove calls here also change GameInfo.arrPlayer.
    /// onResetMatch replaces it with a new list.
    /// </summary>
    private List<Player> _arrPlayers;
    /// <summary>
    /// Seat views in table order. fillPosition rotates server positions so the local player lands
    /// at index 0 whenever the local player is in the list.
    /// </summary>
    public GameObject[] arrPlayerView;
    /// <summary>
    /// Static amounts for the main bet (moneyBet), the DD request (moneyBetDD) and the DK request
    /// (moneyBetDK). Start and onMatchEnd reset all three to the base stake. The stepper handlers
    /// keep each between the base stake and ten times it.
    /// </summary>
    public static long moneyBetDD, moneyBetDK, moneyBet;
    string banker = "";

    /// <summary>
    /// Auto-leave flag toggled by autoOut. When it is set, onMatchEnd and onResetMatch call
    /// quytGame instead of carrying on.
    /// </summary>
    bool isTudongthoat = false;
    /// <summary>
    /// Set true by onGetPokerBacay and onChiaChuong, and set false by onMatchEnd and onResetMatch.
    /// </summary>
    bool isPlaying = false;
    public GameObject btnAuto;
    GameObject goSocket;

    public GameObject goNotify;
    public UILabel lbNotify;

    public GameObject goQuitGame;
    public GameObject goUserInfor;

    //BClick
    public GameObject mePhom;
    public GameObject goKetQuaVIew;

    //Bet bai
    public GameObject btn_LatBai;
    public GameObject btn_Raise;
    public GameObject btn_ConFirmBet;

    /// <summary>
    /// Copied from GameInfo.betMoney in Start. It is both the step size and the lower bound for the
    /// three bet steppers.
    /// </summary>
    public long _betBaseMoney;

    //SLider;
    long minMoneyBet = 1, maxMoneyBet = 10000;
    /// <summary>
    /// Amount sent by clickConfimBet. sliderChange sets it at full slider, and convertMoneyRound
    /// also overwrites it with the rounded value on every call.
    /// </summary>
    float moneyBetGame = 1;
    /// <summary>
    /// Scale and suffix last chosen by convertMoneyRound. They are kept as fields, so each call
    /// leaves its own unit behind.
    /// </summary>
    int donvi = 1;
    string nameDonvi = " $";
    public GameObject goClock;
    public UILabel lblClock;
    /// <summary>
    /// Time left until the next one-second clock tick in Update.
    /// </summary>
    float intevalTime = 1;
    bool isEnbleKCVsDD = false;

    /// <summary>
    /// Requests of type 0 that onDiDemSuccess has collected.
    /// </summary>
    List<EsObject> listDiDem;

    public GameObject title;
    public GameObject hotline;
    public GameObject gameState;
    /// <summary>
    /// Uuid of the player whose invitation is on screen. It is set by onReiveKnockOut and sent back
    /// by clickAcceptKnockOut or clickUnAcceptKnockOut.
    /// </summary>
    string uuidKnockOut = "";

    private long moneyMin = 0;

    public GameObject go_btnMoney;

    public GameObject pf_VongQuayGiaiDen;

    /// <summary>
    /// Set by quytGame and by cmd 121. onJoinRoomEvent clears it and loads SelectZone only while it
    /// is set.
    /// </summary>
    bool isQuitGame = false;

    public GameObject gO_ChuyenThanhCong;
    public GameObject panel_askFriend;

    public GameObject gO_ConfirmDiDem;
    public GameObject _goSliderBet, _lbAllIn, goMuc1, goMuc2, goMuc3;

    public GameObject panelCuoc;

    #region viewStateBaCay
    /// <summary>
    /// Server seat of the local player, taken from the list by fillPosition. If the local player is
    /// missing, the previous value stays.
    /// </summary>
    int myPositon;
    bool isActiveClock = false;
    /// <summary>
    /// Whole seconds shown on lblClock. Update counts it down while isActiveClock is true.
    /// </summary>
    float timeClock = 0;

    List<Player> arrPlayer;
    public GameObject btVqgd;

    public GameObject goChat;

    public GameObject goMoneyDD, goMoneyDK, goMoneyCuoc;

    #endregion



    public void onClickSettings()
    {
        PelviRexSetting.instance.setShow(this.gameObject);
    }

    // Use this for initialization
    void Start()
    {
        // The whole setup block is skipped while a level is still loading. The reconnect and
        // deal-timer branch further down runs either way.
        if (!Application.isLoadingLevel)
        {
            PelviRexMess.instance.addTo(this.gameObject);
            PelviRexLoadView.instance.hiddenLoading();
            PelviRexNapThe.instance.addTo(this.gameObject);
            // Coroutine waits one frame, then shows GameInfo.gameState if it is non-empty.
            StartCoroutine(loadElementDelay());
            listDiDem = new List<EsObject>();

            _betBaseMoney = GameInfo.betMoney;

            Debug.Log("so tien la " + _betBaseMoney.ToString());
            // A charging flag of "-1" hides the money button. Every other value, "0" included,
            // shows it.
            if (User.charing.Equals("-1"))
            {
                go_btnMoney.SetActive(false);
            }
            else if (User.charing.Equals("0"))
            {
                go_btnMoney.SetActive(true);
            }
            else
            {
                go_btnMoney.SetActive(true);
            }

            goUserInfor.transform.localPosition = new Vector3(0, 0, 0);
            goUserInfor.SetActive(false);
            panelCuoc.SetActive(false);
            goQuitGame.SetActive(false);
            // The socket object is looked up by name. The four handlers added here are removed
            // again in OnDestroy, which checks goSocket for null because this block can be
            // skipped.
            goSocket = GameObject.Find("PelviRexSocket");
            goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage += onPluginMessageEvent;
            goSocket.GetComponent<PelviRexSocket>().MyJoinRoomEvent += onJoinRoomEvent;
            goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent += onPrivateMessageEvent;
            goSocket.GetComponent<PelviRexSocket>().MyPublicMessageEvent += onPublicMessageEvent;
            // Assigns the shared list reference, not a copy. fillPosition then binds each Player
            // to a seat so that later getGheFromName calls resolve.
            _arrPlayers = GameInfo.arrPlayer;

            fillPosition();
            inItUI();

            //An may nut
            btn_LatBai.SetActive(false);
            btn_Raise.SetActive(false);
            btn_ConFirmBet.SetActive(false);

            // The steppers start from the base stake for the main bet, DD and DK.
            BaCayVC.moneyBet = this._betBaseMoney;
            BaCayVC.moneyBetDD = _betBaseMoney;
            BaCayVC.moneyBetDK = _betBaseMoney;

            // Each seat starts with its bet marker and hand-rank label hidden.
            foreach (GameObject g in arrPlayerView)
            {
                g.GetComponent<playView>().goMoneyBet.SetActive(false);
                g.GetComponent<playView>().rankOfHand.SetActive(false);
            }

        }

        Util.Log("GAME STATE TRONG GAME LA " + GameInfo.gameState);
        // On reconnect the cached snapshot is replayed once. It is cleared afterwards so a later
        // scene load does not apply it again.
        if (User.isReconnect)
        {
            if (GameInfo.evReconnect != null)
                handelePluginReconnect(GameInfo.evReconnect);
            GameInfo.evReconnect = null;
        }
        else
        {
            // Without a reconnect, a one-second TuTimer fires onFinishChiaBai. That handler
            // removes itself, so it runs only once.
            TuTimer.instance(this.gameObject).Begin(1);
            this.gameObject.GetComponent<TuTimer>().onFinish += onFinishChiaBai;
        }
    }


    /// <summary>
    /// Runs one frame after Start. It shows the stored table-state text in the message overlay only
    /// when that text is non-empty.
    /// </summary>
    IEnumerator loadElementDelay()
    {
        yield return null;
        if (!GameInfo.gameState.Equals("")) PelviRexMess.instance.setText(GameInfo.gameState);
    }

    /// <summary>
    /// Closes the quit dialog before opening the top-up view.
    /// </summary>
    public void clickNapthe()
    {
        goQuitGame.SetActive(false);
        PelviRexNapThe.instance.setShow();
    }


    /// <summary>
    /// Rebuilds the table from a snapshot (cmd 125 or the cached event). The keys read are: "b" for
    /// the base bet, "p" for the local player (uuid "5", name "u", cards "20"), and "pP" (playing)
    /// and "wP" (waiting) for everyone else. Both lists are appended into one new list.
    /// </summary>
    void handelePluginReconnect(PluginMessageEvent ev)
    {

        int[] arrCard = null;
        int turnwait = ev.Parameters.getInteger("16", 0);

        // Only GameInfo.betMoney and the title change here. _betBaseMoney keeps the value read in
        // Start.
        GameInfo.betMoney = ev.Parameters.getInteger("b", 0);
        title.GetComponent<UILabel>().text = "Ba Cây - bàn " + GameInfo.convertMoney(GameInfo.betMoney.ToString());

        EsObject pOwner = ev.Parameters.getEsObject("p", null);
        if (pOwner != null)
        {
            // Overwrites the local identity so the uuid comparisons below and in fillPosition
            // match the snapshot.
            User.uuid = pOwner.getString("5", "");
            User.userName = pOwner.getString("u", "");
            arrCard = pOwner.getIntegerArray("20", null);
        }

        // Playing players come first, then waiting ones. A missing key falls back to its default:
        // position 0, owner false, empty strings.
        EsObject[] parrPlayer = ev.Parameters.getEsObjectArray("pP", null);
        arrPlayer = new List<Player>();
        if (parrPlayer != null)
            for (int i = 0; i < parrPlayer.Length; i++)
            {
                EsObject p = parrPlayer[i];
                Player p1 = new Player();
                p1.uuid = p.getString("5", "");
                p1.userName = p.getString("u", "");
                p1.money = p.getString("6", "");
                p1.position = p.getInteger("9", 0);
                p1.currentBet = p.getString("cB", "");
                p1.isOwner = p.getBoolean("11", false);
                arrPlayer.Add(p1);
            }

        EsObject[] parrWait = ev.Parameters.getEsObjectArray("wP", null);
        if (parrWait != null)
            for (int i = 0; i < parrWait.Length; i++)
            {
                EsObject p = parrWait[i];
                Player p1 = new Player();
                p1.uuid = p.getString("5", "");
                p1.userName = p.getString("u", "");
                p1.money = p.getString("6", "");
                p1.position = p.getInteger("9", 0);
                p1.currentBet = p.getString("cB", "");
                p1.isOwner = p.getBoolean("11", false);
                arrPlayer.Add(p1);
            }

        // Publishes the rebuilt list and re-seats everyone before any card view is touched,
        // because the loop below finds seats by uuid.
        GameInfo.arrPlayer = arrPlayer;
        _arrPlayers = GameInfo.arrPlayer;
        fillPosition();
        // The local hand is loaded with insertNumber and the flag true. arrCardNuberBaCay receives
        // the same array.
        if (arrCard != null)
        {
            mePhom.GetComponent<TUPhom>().dealCardEnable = false;
            mePhom.GetComponent<TUPhom>().clearTuPhom();
            mePhom.GetComponent<TUPhom>()._isBaCay = true;
            mePhom.GetComponent<TUPhom>().arrNumberCards = arrCard;
            mePhom.GetComponent<TUPhom>().arrCardNuberBaCay = arrCard;
            mePhom.GetComponent<TUPhom>().insertNumber(arrCard, true);
        }

        // Every other seat gets the fixed array {1, 2, 3} inserted with the flag false. No server
        // card values are used for them.
        foreach (Player p in _arrPlayers)
        {
            if (p.uuid.Equals(User.uuid)) continue;

            GameObject ghe = getGheFromName(p.uuid);
            int[] arrCard2 = { 1, 2, 3 };
            ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().dealCardEnable = false;
            ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().arrNumberCards = arrCard2;
            ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().clearTuPhom();
            ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>()._isBaCay = true;
            ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().insertNumber(arrCard2, false);

        }



    }

    /// <summary>
    /// One-shot handler for the Start timer. It deals cards to other seats only when
    /// GameInfo.gameState holds one of the two texts for a table that is playing or ending.
    /// </summary>
    void onFinishChiaBai(float timeDiff, GameObject goParent)
    {
        this.gameObject.GetComponent<TuTimer>().onFinish -= onFinishChiaBai;
        if (GameInfo.gameState.Equals("Bàn đang chơi.") | GameInfo.gameState.Equals("Bàn chơi đang kết thúc."))
        {
            Util.Log("RUN CHIA BAI DA CO CHO THANG KHAC ");
            // Skips the local player, anyone not flagged isPlayingPlayer, and anyone without a
            // seat. Each remaining seat gets {1, 2, 3} dealt through dealCard and its rank label
            // hidden.
            foreach (Player p in _arrPlayers)
            {
                if (p.uuid.Equals(User.uuid)) continue;
                if (!p.isPlayingPlayer) continue;
                GameObject ghe = getGheFromName(p.uuid);
                if (ghe == null) continue;
                GameObject ghe2 = getGheFromName(p.uuid);
                int[] arrCardXH = { 1, 2, 3 };
                ghe2.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().arrNumberCards = arrCardXH;

                ghe2.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().clearTuPhom();
                ghe2.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>()._isBaCay = true;
                ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().isMauBinh = true;
                ghe2.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().dealCard();
                if (ghe2 != null)
                {
                    ghe2.GetComponent<playView>().hideRankOfHand();
                }

            }
        }
        else
        {
            Util.Log("KHONG CHIA BAI NHE");
        }
    }

    /// <summary>
    /// Attaches the message and loading overlays to this scene. It also re-parents the chat panel
    /// under this object with identity position and scale, and fills the title and support labels.
    /// </summary>
    public void inItUI()
    {
        PelviRexMess.instance.addTo(this.gameObject);
        PelviRexLoadView.instance.addTo(this.gameObject);
        goClock.SetActive(false);


        goChat.transform.parent = this.gameObject.transform;
        goChat.transform.localPosition = new Vector3(0, 0, 0);
        goChat.transform.localScale = new Vector3(1f, 1f, 1f);
        goChat.SetActive(false);
        title.GetComponent<UILabel>().text = "Ba Cây - bàn " + GameInfo.convertMoney(GameInfo.betMoney.ToString());
        hotline.GetComponent<UILabel>().text = "HỖ TRỢ : " + User.numberSupport;

        gameState.GetComponent<UILabel>().text = "";
        // The auto-leave checkbox always starts unchecked here, matching the initial value of
        // isTudongthoat.
        btnAuto.transform.GetChild(0).GetComponent<UISprite>().spriteName = "lg_check_off";

        // With a charging flag of "-1", the first child of the quit dialog is hidden.
        if (User.charing.Equals("-1"))
        {
            goQuitGame.transform.GetChild(0).gameObject.SetActive(false);
        }


    }

    /// <summary>
    /// Only shows the loading overlay. onPluginMessageEvent hides it again when the next plugin
    /// message arrives.
    /// </summary>
    public void cuocLoL()
    {
        PelviRexLoadView.instance.showLoading();
    }

    public void didem()
    {
        // Records the uuid of the seat whose button was pressed. clickOkDD and clickOkDK later
        // send their request to this uuid.
        GameInfo.uuidBC = UIButton.current.GetComponentInParent<playView>().player.uuid;
    }

    public void kecua()
    {
        GameInfo.uuidBC = UIButton.current.GetComponentInParent<playView>().player.uuid;
    }

    public void batDau()
    {
        //Hiển thị loadding
        PelviRexLoadView.instance.showLoading();
    }

    /// <summary>
    /// Reveals the local hand on screen only. Nothing is sent to the server here.
    /// </summary>
    public void latBai()
    {
        btn_LatBai.SetActive(false);
        mePhom.GetComponent<TUPhom>().latbaiAll();

    }

    public void danhBai()
    {
        // Reads the selected cards and logs them; nothing is sent.
        int[] cardPush = mePhom.GetComponent<TUPhom>().getArrCardPush();
        Debug.Log("Nhung con bai danh len " + cardPush.ToString());
    }

    public void boLuot()
    {
    }

    /// <summary>
    /// Sets isQuitGame so the JoinRoomEvent that follows the quit request loads SelectZone.
    /// </summary>
    public void quytGame()
    {
        PelviRexLoadView.instance.showLoading();
        isQuitGame = true;
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.quitGame(GameInfo.zoneID, GameInfo.roomID));
    }


    #region socket

    /// <summary>
    /// Shows a private message as a banner only when it is longer than six characters and does not
    /// start with "invite". Messages of six characters or fewer are dropped as well.
    /// </summary>
    void onPrivateMessageEvent(PrivateMessageEvent ev)
    {
        Debug.Log("sadasda asda sdas" + ev.Message);
        if (ev.Message.Length > 6 && !ev.Message.Substring(0, 6).Equals("invite"))
        {
            goNotify.SetActive(true);
            lbNotify.text = ev.Message;
            // The coroutine is stopped and restarted by name, so each new notice gets the full ten
            // seconds before it hides.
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
    /// Join-room events matter only after a quit request. The flag is cleared before the scene
    /// changes.
    /// </summary>
    void onJoinRoomEvent(JoinRoomEvent ev)
    {
        if (isQuitGame)
        {
            isQuitGame = false;
            Application.LoadLevel("SelectZone");
        }
    }

    void onPublicMessageEvent(PublicMessageEvent ev)
    {
        // The sender name is passed to getGheFromName, which compares it with each seated player's
        // uuid.
        GameObject ghe = getGheFromName(ev.UserName);
        if (ghe != null)
        {
            ghe.GetComponent<playView>().goTapChat.GetComponent<TapChat>().setText(ev.Message);
        }
    }

    /// <summary>
    /// Entry point for every plugin message. The loading overlay is hidden first. After the
    /// plugin-specific branch, the "1" sub-command block below runs too, unless the re-login branch
    /// has returned.
    /// </summary>
    void onPluginMessageEvent(PluginMessageEvent ev)
    {
        Util.Log("onPluginMessageEvent BA CAY " + ev.Parameters.ToString());
        Util.Log("PLUGIN NAME " + ev.PluginName);
        PelviRexLoadView.instance.hiddenLoading();
        EsObject parrOut = ev.Parameters;
        string PluginName = ev.PluginName;
        // 7777 marks a message without "cmd". handleBaCay ignores it.
        int cmd = ev.Parameters.getInteger("cmd", 7777);
        // The null check on "l" comes before the getString("l") call that has no default. Only a
        // successful re-login reply is handed back to the socket object.
        if (ev.PluginName.Equals("LaGenteACB") && ev.Parameters.getString("l", null) != null && ev.Parameters.getString("l").Equals("ok"))
        {
            goSocket.GetComponent<PelviRexSocket>().handleLoginAgain(ev);
            return;
        }
        else
        {
            if (PluginName.Equals("NodePlugin"))
            {
                handleBaCay(ev);
            }
            else if (PluginName.Contains("LuckyCyclePlugin"))
            {
                PelviRexLoadView.instance.hiddenLoading();
                if (cmd == 706)
                {
                    GameInfo.arrPacks = parrOut.getEsObjectArray("packs", null);
                    if (GameInfo.arrPacks != null)
                    {
                        btVqgd.GetComponent<BoxCollider>().enabled = true;
                        pf_VongQuayGiaiDen.SetActive(true);


                    }
                }
            }
            else if (cmd == 91 && !PluginName.Equals("RemittancePlugin"))
            {
                //CMD 91 chat public

                if (!User.userName.Equals(ev.Parameters.getString("u", "")))
                {
                    goNotify.SetActive(true);
                    lbNotify.text = ev.Parameters.getString("m", "");
                    StopCoroutine("onFinishNotify");
                    StartCoroutine("onFinishNotify");
                }
            }
            else if (PluginName.Equals("RemittancePlugin") && cmd == 91)
            {
                string senderName = ev.Parameters.getString("102", "");
                string receiveName = ev.Parameters.getString("104", "");
                string senderMoney = ev.Parameters.getString("105", "");
                string receiveMoney = ev.Parameters.getString("106", "");
                string messageSuccess = ev.Parameters.getString("107", "");
                string amount = ev.Parameters.getString("108", "");
                if (receiveName.Equals(User.userName))
                {
                    gO_ChuyenThanhCong.SetActive(true);
                    gO_ChuyenThanhCong.transform.GetChild(1).transform.GetChild(3).GetComponent<UILabel>().text = "Bạn nhận được " + Save.convertMoney(amount) + " từ " + senderName + ". \n Chúc bạn chơi game vui vẻ.";
                    User.money = receiveMoney;
                    foreach (Player p in _arrPlayers)
                    {
                        if (p.userName.Equals(User.userName))
                        {
                            p.money = receiveMoney;
                            break;
                        }
                    }
                    arrPlayerView[0].GetComponent<playView>().setTextMoney(receiveMoney);
                }
            }
        }

        // Sub-command "1" carries friend events: 34 is a request and 35 is a cancellation. Either
        // is ignored when the name in "3" is the local user's own.
        if (parrOut.variableExists("1"))
        {
            int cmdGps = parrOut.getInteger("1", 0);
            switch (cmdGps)
            {
                case 34: //ket ban
                    if (parrOut.variableExists("3") && !(parrOut.getString("3").Equals(User.userName)))
                    {
                        panel_askFriend.transform.GetChild(0).GetComponent<UILabel>().text = "Bạn đã nhận được lời mời kết bạn từ " + parrOut.getString("3", "");
                        panel_askFriend.GetComponent<popRequireFriends>().showSelf(parrOut.getString("3"));
                    }
                    break;

                case 35: //huy ket ban
                    if (parrOut.variableExists("3") && !(parrOut.getString("3", "").Equals(User.userName)))
                    {
                        PelviRexMess.instance.setText(parrOut.getString("3", "") + " đã hủy kết bạn với bạn");
                    }

                    break;

            }
        }
    }




    /// <summary>
    /// Starts a round (cmd 20). The clock starts from "tS" milliseconds using integer division. For
    /// example, tS 15500 gives 15 seconds, and Update then counts that down.
    /// </summary>
    void onGetPokerBacay(PluginMessageEvent ev)
    {
        isPlaying = true;
        goClock.SetActive(true);
        isActiveClock = true;
        intevalTime = 1;
        timeClock = ev.Parameters.getInteger("tS", 0) / 1000;
        lblClock.text = timeClock.ToString();

        btn_LatBai.SetActive(false);
        // The local player gets the bet panel unless they own the table, and their real cards from
        // "20" are dealt. Every other seat is dealt the fixed {1, 2, 3}.
        foreach (Player p in _arrPlayers)
        {
            if (p.uuid.Equals(User.uuid))
            {
                //Che bot di khi nguoi choi da la chu cai
                if (!p.isOwner)
                {
                    panelCuoc.SetActive(true);
                    goMoneyCuoc.transform.GetChild(0).GetComponent<UILabel>().text = "" + moneyBet;
                }
                int[] arrCardXH = ev.Parameters.getIntegerArray("20", null);
                mePhom.GetComponent<TUPhom>().clearTuPhom();
                mePhom.GetComponent<TUPhom>()._isBaCay = true;
                mePhom.GetComponent<TUPhom>().arrNumberCards = arrCardXH;
                mePhom.GetComponent<TUPhom>().arrCardNuberBaCay = arrCardXH;
                mePhom.GetComponent<TUPhom>().dealCard();

                GameObject ghe = getGheFromName(p.uuid);
                if (ghe != null)
                {
                    ghe.GetComponent<playView>().hideRankOfHand();
                    // Each non-owner seat, not just the local one, is labelled with this client's
                    // current moneyBet.
                    if (!p.isOwner)
                    {
                        ghe.GetComponent<playView>().setMoneybet("" + moneyBet);
                    }

                }

            }
            else
            {
                GameObject ghe = getGheFromName(p.uuid);
                int[] arrCardXH = { 1, 2, 3 };
                ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().arrNumberCards = arrCardXH;
                ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().clearTuPhom();
                ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>()._isBaCay = true;
                ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().dealCard();
                if (ghe != null)
                {
                    ghe.GetComponent<playView>().hideRankOfHand();
                    if (!p.isOwner)
                    {
                        ghe.GetComponent<playView>().setMoneybet("" + moneyBet);
                    }
                }

            }
        }
    }

    // tinh diem
    private string tinhDiem(int[] arrCard)
    {
        // Card c has rank c/4+1 and suit c%4; for example, 35 gives rank 9 and suit 3. The rank
        // total drops by 20 above 20, or by 10 above 10, so 17 becomes 7 and totals of 10, 20 and
        // 30 all give 10. The input needs at least three elements.
        string type = "";
        int diem1 = arrCard[0] / 4 + 1;
        int type1 = arrCard[0] % 4;

        int diem2 = arrCard[1] / 4 + 1;
        int type2 = arrCard[1] % 4;

        int diem3 = arrCard[2] / 4 + 1;
        int type3 = arrCard[2] % 4;

        int diemTinh = diem1 + diem2 + diem3;

        if (diemTinh > 20)
        {
            diemTinh = diemTinh - 20;
        }
        else if (diemTinh > 10)
        {
            diemTinh = diemTinh - 10;
        }

        // A rank-9 card of suit 2 sets one label. A rank-1 card of suit 2 is checked afterwards
        // and wins when both appear.
        if ((diem1 == 9 && type1 == 2) || (diem2 == 9 && type2 == 2) || (diem3 == 9 && type3 == 2))
        {
            type = " Cửu sừng";
        }
        if ((diem1 == 1 && type1 == 2) || (diem2 == 1 && type2 == 2) || (diem3 == 1 && type3 == 2))
        {
            type = " Át cụ";
        }

        // A total of 1 with no suit label returns just that label. Because this runs before the
        // triple check, three rank-7 cards (21 becomes 1) return it too.
        if (diemTinh == 1 && type.Equals(""))
        {
            type = " Tịt lòi";
            return type;
        }

        // Three equal ranks return " Sáp " plus the rank with no total, even when a suit label was
        // set above.
        if (diem1 == diem2 && diem1 == diem3)
        {
            type = " Sáp " + diem1;
            return type;
        }

        if (type.Equals(""))
        {
            type = " Điểm";
        }

        // Otherwise the result is the total followed by the label. For example, ranks 9 (suit 2),
        // 3 and 5 give "7 Cửu sừng".
        return diemTinh + type;
    }

    /// <summary>
    /// Card reveal for one player: cards "37" and uuid "51". The seat gets the score text from
    /// tinhDiem and flips its cards. The flip button is hidden only when the player is the local
    /// one.
    /// </summary>
    void onLatBatSucccess(PluginMessageEvent ev)
    {
        string Rank = tinhDiem(ev.Parameters.getIntegerArray("37"));
        string uuidPlayer = ev.Parameters.getString("51");

        GameObject ghe = getGheFromName(uuidPlayer);
        ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().arrCardNuberBaCay = ev.Parameters.getIntegerArray("37");
        ghe.GetComponent<playView>().lblDiem.GetComponent<UILabel>().text = Rank;
        ghe.GetComponent<playView>().lblDiem.SetActive(true);
        ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().latbaiAll();

        if (uuidPlayer.Equals(User.uuid))
        {
            btn_LatBai.SetActive(false);
        }

    }

    /// <summary>
    /// Shows the "10" amount on the betting player's seat.
    /// </summary>
    void onBetSuccess(PluginMessageEvent ev)
    {
        string uuid = ev.Parameters.getString("51");
        GameObject ghe = getGheFromName(uuid);
        ghe.GetComponent<playView>().lblMoneyCuoc.SetActive(true);
        ghe.GetComponent<playView>().lblMoneyCuoc.GetComponent<UILabel>().text = ev.Parameters.getString("10");
    }

    void onKeCuaSuccess(PluginMessageEvent ev)
    {
        string mesg = ev.Parameters.getString("74") + "ké cửa " + ev.Parameters.getString("74") + ":" + ev.Parameters.getString("25") + " Xu";
    }

    void onDiDemSuccess(PluginMessageEvent ev)
    {
        // Requests of type 0 are queued in listDiDem.
        int type = ev.Parameters.getInteger("65");
        if (type == 0)
        {
            listDiDem.Add(ev.Parameters);
        }
        else if (type == 1)
        {
            //confirm di de/ ke cua
            string mesg = ev.Parameters.getString("75") + " đồng ý đi đêm " + ev.Parameters.getString("25") + ":" + ev.Parameters.getString("74") + " Xu";
        }
        else if (type == 2)
        {
        }
    }

    /// <summary>
    /// Refreshes name and money for every listed uuid already in _arrPlayers, then shows "tC" as
    /// that seat's bet. Unknown uuids are skipped.
    /// </summary>
    void onUpdateUtilDeal(PluginMessageEvent ev)
    {
        EsObject[] parrPlayer = ev.Parameters.getEsObjectArray("ps", null);
        if (parrPlayer != null)
            foreach (EsObject p in parrPlayer)
            {
                string uuid = p.getString("5", "");
                Player currentPlayer = getPlayer(p.getString("5", ""));

                if (currentPlayer != null)
                {
                    currentPlayer.uuid = p.getString("5", "");
                    currentPlayer.userName = p.getString("u", "");
                    currentPlayer.money = p.getString("6", "");
                    GameObject ghe = getGheFromName(currentPlayer.uuid);
                    if (ghe != null)
                    {
                        ghe.GetComponent<playView>().player = currentPlayer;
                        ghe.GetComponent<playView>().setMoneybet(p.getString("tC", ""));
                    }
                }

            }
    }

    /// <summary>
    /// Incoming invitation (cmd 907). The sender's uuid is kept for the reply, and the dialog's
    /// fifth child label shows the sender name and amount.
    /// </summary>
    void onReiveKnockOut(PluginMessageEvent ev)
    {
        gO_ConfirmDiDem.SetActive(true);
        uuidKnockOut = ev.Parameters.getString("5", "");
        string nameSender = ev.Parameters.getString("u", "");
        string money = ev.Parameters.getString("v", "");
        gO_ConfirmDiDem.transform.GetChild(4).GetComponent<UILabel>().text = nameSender + " đã mời bạn Đi Đêm " + money + " $";
    }

    public void clickAcceptKnockOut()
    {
        PelviRexLoadView.instance.showLoading();
        // Action 5 with true accepts the invitation from uuidKnockOut. The decline handler below
        // sends the same action with false.
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.playConfirmBaCay(GameInfo.zoneID, GameInfo.roomID, 5, true, uuidKnockOut));
        gO_ConfirmDiDem.SetActive(false);
    }

    public void clickUnAcceptKnockOut()
    {
        PelviRexLoadView.instance.showLoading();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.playConfirmBaCay(GameInfo.zoneID, GameInfo.roomID, 5, false, uuidKnockOut));
        gO_ConfirmDiDem.SetActive(false);
    }

    /// <summary>
    /// Accepted request update (cmd 906). "fP" is the sender and "tP" the receiver, and both must
    /// be present because they are read without null checks. Each known player's money is refreshed
    /// before the summary message.
    /// </summary>
    void onUpdateDiDem(PluginMessageEvent ev)
    {

        EsObject s = ev.Parameters.getEsObject("fP", null);
        EsObject r = ev.Parameters.getEsObject("tP", null);

        string uuidR = r.getString("5", "");
        Player playR = getPlayer(uuidR);

        if (playR != null)
        {
            playR.uuid = r.getString("5", "");
            playR.userName = r.getString("u", "");
            playR.money = r.getString("6", "");
            GameObject ghe = getGheFromName(playR.uuid);
            if (ghe != null)
            {
                ghe.GetComponent<playView>().player = playR;
            }
        }

        string uuidS = s.getString("5", "");
        Player playS = getPlayer(uuidS);
        if (playS != null)
        {

            playS.uuid = s.getString("5", "");
            playS.userName = s.getString("u", "");
            playS.money = s.getString("6", "");
            GameObject ghe = getGheFromName(playS.uuid);
            if (ghe != null)
            {
                ghe.GetComponent<playView>().player = playS;
            }
        }

        PelviRexMess.instance.setText(s.getString("u", "") + " đi đêm " + ev.Parameters.getString("v", "") + " với " + r.getString("u", ""));

    }



    /// <summary>
    /// Bet update (cmd 905). Player "5" gets "bX" as their bet total. When a banker object "ctb" is
    /// present, the banker's money is refreshed.
    /// </summary>
    void onUpdateToDiKe(PluginMessageEvent ev)
    {
        EsObject p = ev.Parameters;
        string uuid = p.getString("5", "");
        string messageChat = p.getString("tC", "");
        string total_curent_bet = p.getString("bX", "");
        EsObject pBanker = p.getEsObject("ctb", null);
        GameObject ghe = null;
        GameObject gheBanker = null;

        ghe = getGheFromName(uuid);
        if (ghe != null)
        {
            ghe.GetComponent<playView>().setMoneybet(total_curent_bet);
        }

        if (pBanker != null)
        {
            string uuidBanker = pBanker.getString("5", "");
            Player playBanker = getPlayer(uuidBanker);
            if (playBanker != null)
            {
                playBanker.uuid = pBanker.getString("5", "");
                playBanker.userName = pBanker.getString("u", "");
                playBanker.money = pBanker.getString("6", "");

                gheBanker = getGheFromName(uuidBanker);
                if (gheBanker != null)
                {
                    gheBanker.GetComponent<playView>().player = playBanker;
                }
            }

            // When the banker is someone else, chips fly from the banker's seat into the player's
            // pot and "tC" floats up. Both seats must exist, because gheBanker and ghe are read
            // unchecked here.
            if (!uuidBanker.Equals(uuid))
            {

                MoveMoneyMoney2Pot(gheBanker.GetComponent<playView>().goPosition, ghe.GetComponent<playView>().goMoneyBet, ghe.GetComponent<playView>().goPosition);
                GameObject textChaTemp = ghe.GetComponent<playView>().textChat;
                ghe.GetComponent<playView>().setTextChat(messageChat);

                // Floating text style, also used by cmd 908: a red gradient, start at y -90 at
                // half opacity, then fade in and rise to y 40 over two seconds.
                textChaTemp.GetComponent<UILabel>().gradientTop = new Color32(137, 12, 11, 255);
                textChaTemp.GetComponent<UILabel>().gradientBottom = new Color32(255, 62, 86, 255);
                textChaTemp.transform.localPosition = new Vector3(textChaTemp.transform.localPosition.x, -90, 0);
                textChaTemp.GetComponent<UILabel>().alpha = 0.5f;
                TweenAlpha.Begin(textChaTemp, 2, 1);
                TweenPosition.Begin(textChaTemp, 2, new Vector3(textChaTemp.transform.localPosition.x, 40, 0));
            }

        }

    }


    /// <summary>
    /// Spawns four chip sprites under the pot. After 1 second PotMoney.increteaAni plays on goPot,
    /// and after 1.1 seconds the chips are destroyed. Each callback removes itself, so repeated
    /// calls do not stack handlers.
    /// </summary>
    private void MoveMoneyMoney2Pot(GameObject gheNgoi, GameObject goPotParent, GameObject gheTo)
    {
        Debug.Log("MoveMoneyMoney2Pot" + goPotParent.name);
        create4Xeng(gheNgoi, goPotParent, gheTo);
        TuTimer.instance(goPotParent).Begin(1.1f);
        goPotParent.GetComponent<TuTimer>().onFinish += onFinishTuTime;
        TuTimer.instance(goPotParent.GetComponent<Pot>().goPot).Begin(1f);
        goPotParent.GetComponent<Pot>().goPot.GetComponent<TuTimer>().onFinish += onFinishMoney2Pot;
    }

    /// <summary>
    /// Removes every "xeng(Clone)" child, the default name Unity gives copies of the "xeng"
    /// resource. They are collected into a list first so the child collection is not changed while
    /// it is being iterated.
    /// </summary>
    void onFinishTuTime(float timeDiff, GameObject goParent)
    {
        goParent.GetComponent<TuTimer>().onFinish -= onFinishTuTime;
        List<GameObject> arrRemove = new List<GameObject>();
        foreach (Transform child in goParent.transform)
        {
            if (child.gameObject.name.Equals("xeng(Clone)"))
                arrRemove.Add(child.gameObject);
        }

        foreach (GameObject g in arrRemove)
        {
            NGUITools.Destroy(g);
        }
    }

    void onFinishMoney2Pot(float time, GameObject goPot)
    {
        goPot.GetComponent<TuTimer>().onFinish -= onFinishMoney2Pot;
        goPot.GetComponent<PotMoney>().increteaAni();
    }


    /// <summary>
    /// Four chips start at the banker seat's position relative to the receiving seat and tween to
    /// (-15, 0, 0) over 0.8 seconds. Their delays are 0, 0.1, 0.2 and 0.3, so the last arrives at
    /// 1.1 seconds, the same moment onFinishTuTime destroys them.
    /// </summary>
    private void create4Xeng(GameObject gheNgoi, GameObject goPot, GameObject gheTo)
    {
        float disTime = 0.8f;
        // Random.Range with integer bounds excludes the maximum, so the sprite is one of gp_pot1
        // to gp_pot4.
        int r = Random.Range(1, 5);
        string randString = "gp_pot" + r;
        GameObject temp = (GameObject)Instantiate(Resources.Load("xeng"));
        temp.GetComponent<UISprite>().spriteName = randString;
        temp.transform.parent = goPot.transform;
        temp.transform.localScale = new Vector3(1f, 1f, 1f);
        temp.GetComponent<UIWidget>().width = 54;
        temp.GetComponent<UIWidget>().height = 52;
        temp.GetComponent<UIWidget>().depth = 40;
        Vector3 pos = gheTo.transform.localPosition - gheNgoi.transform.localPosition;
        temp.transform.localPosition = new Vector3(-pos.x, -pos.y, 0);
        Vector3 pos1 = new Vector3(-15, 0, 0);
        TweenPosition.Begin(temp, disTime, pos1);
        temp.GetComponent<TweenPosition>().delay = 0;

        int r1 = Random.Range(1, 5);
        string charRand1 = "gp_pot" + r1;
        GameObject temp1 = (GameObject)Instantiate(Resources.Load("xeng"));
        temp1.GetComponent<UISprite>().spriteName = charRand1;
        // Later chips fade more: alpha 0.8, then 0.6 and 0.4. The first keeps the prefab's own
        // alpha.
        temp1.GetComponent<UISprite>().alpha = 0.8f;
        temp1.transform.parent = goPot.transform;
        temp1.transform.localScale = new Vector3(1f, 1f, 1f);
        temp1.GetComponent<UIWidget>().width = 54;
        temp1.GetComponent<UIWidget>().height = 52;
        temp1.GetComponent<UIWidget>().depth = 40;
        temp1.transform.localPosition = new Vector3(-pos.x, -pos.y, 0);
        TweenPosition.Begin(temp1, disTime, pos1);
        temp1.GetComponent<TweenPosition>().delay = 0.1f;

        int r2 = Random.Range(1, 5);
        string charRand2 = "gp_pot" + r2;
        GameObject temp2 = (GameObject)Instantiate(Resources.Load("xeng"));
        temp2.GetComponent<UISprite>().spriteName = charRand2;
        temp2.GetComponent<UISprite>().alpha = 0.6f;
        temp2.transform.parent = goPot.transform;
        temp2.transform.localScale = new Vector3(1f, 1f, 1f);
        temp2.GetComponent<UIWidget>().width = 54;
        temp2.GetComponent<UIWidget>().height = 52;
        temp2.GetComponent<UIWidget>().depth = 40;
        temp2.transform.localPosition = new Vector3(-pos.x, -pos.y, 0);
        TweenPosition.Begin(temp2, disTime, pos1);
        temp2.GetComponent<TweenPosition>().delay = 0.2f;


        int r3 = Random.Range(1, 5);
        string charRand3 = "gp_pot" + r3;
        GameObject temp3 = (GameObject)Instantiate(Resources.Load("xeng"));
        temp3.GetComponent<UISprite>().spriteName = charRand3;
        temp3.GetComponent<UISprite>().alpha = 0.4f;
        temp3.transform.parent = goPot.transform;
        temp3.transform.localScale = new Vector3(1f, 1f, 1f);
        temp3.GetComponent<UIWidget>().width = 54;
        temp3.GetComponent<UIWidget>().height = 52;
        temp3.GetComponent<UIWidget>().depth = 40;
        temp3.transform.localPosition = new Vector3(-pos.x, -pos.y, 0);
        TweenPosition.Begin(temp3, disTime, pos1);
        temp3.GetComponent<TweenPosition>().delay = 0.3f;

    }

    /// <summary>
    /// Dealer selection (cmd 903). Every owner flag is cleared and the player in "d" is marked
    /// owner, so "d" must be present. Each seat is re-bound so its view picks up the change.
    /// </summary>
    void onChiaChuong(PluginMessageEvent ev)
    {
        isPlaying = true;
        EsObject eso = ev.Parameters.getEsObject("d", null);
        foreach (Player p in _arrPlayers)
        {
            p.isOwner = false;
            GameObject ghe = getGheFromName(p.uuid);
            if (ghe != null)
            {
                ghe.GetComponent<playView>().player = p;
            }
        }

        string uuid = eso.getString("5", "");
        Player p1 = getPlayer(uuid);
        if (p1 != null)
        {
            p1.uuid = eso.getString("5", "");
            p1.userName = eso.getString("u", "");
            p1.isOwner = true;
            GameObject ghe = getGheFromName(p1.uuid);
            if (ghe != null)
            {
                ghe.GetComponent<playView>().player = p1;
            }

        }

        // With "ps" present, every seat's score label and cards are cleared. Each listed player is
        // then dealt the single card "19" (default 99) with _isBaCay off.
        EsObject[] parrPlayer = ev.Parameters.getEsObjectArray("ps", null);
        if (parrPlayer != null)
        {
            foreach (GameObject g in arrPlayerView)
            {
                g.GetComponent<playView>().lblDiem.SetActive(false);
                g.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().clearTuPhom();
            }
            for (int i = 0; i < parrPlayer.Length; i++)
            {
                string uuidOuther = parrPlayer[i].getString("5", "");

                GameObject g = getGheFromName(uuidOuther);
                int[] ar = { parrPlayer[i].getInteger("19", 99) };

                g.GetComponent<playView>().hideRankOfHand();
                g.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().clearTuPhom();
                g.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>()._isBaCay = false;
                g.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().arrNumberCards = ar;
                g.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().dealCard();
            }
        }
    }

    void onThitGaSuccess(PluginMessageEvent ev)
    {
    }

    void onGetMucCuocKhiTaoBan(PluginMessageEvent ev)
    {
    }

    /// <summary>
    /// Compares "51" with the local user name. A match leaves for ChonPhong. Otherwise the matching
    /// player's seat, indexed by the server position p.position, is emptied and its round timer
    /// reset.
    /// </summary>
    void onQuytGameBaCay(PluginMessageEvent ev)
    {

        string uuid = ev.Parameters.getString("51");
        if (ev.Parameters.getString("51").Equals(User.userName))
        {
            Application.LoadLevel("ChonPhong");
            PelviRexLoadView.instance.showLoading();
            return;
        }

        foreach (Player p in _arrPlayers)
        {
            if (p.userName.Equals(uuid))
            {
                GameObject ghe = arrPlayerView[p.position];
                ghe.GetComponent<playView>().player = null;
                ghe.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
                break;
            }
        }
    }

    /// <summary>
    /// Routes NodePlugin commands. "28" is read up front because only cmd 902 uses it, to tell
    /// joins from leaves.
    /// </summary>
    void handleBaCay(PluginMessageEvent ev)
    {
        Util.Log("handleBaCay");
        int cmd = ev.Parameters.getInteger("cmd", 7777);
        string type = ev.Parameters.getString("28", "");
        if (cmd == 7777) return;
        switch (cmd)
        {
            // Error replies carry a code in "ec" that onError turns into a message.
            case 4:
                PelviRexLoadView.instance.hiddenLoading();
                onError(ev);
                break;
            case 5:
                onQuitGame(ev);
                break;
            case 16:
                onGameState(ev);
                break;
            // Round start: the state label is set before onGetPokerBacay deals and starts the
            // clock.
            case 20:
                gameState.GetComponent<UILabel>().text = "Đặt cược đi anh em ơi.";
                onGetPokerBacay(ev);
                break;

            // Lobby table-list changes are kept current while in game: 29 updates a table, 31 adds
            // one and 32 removes one.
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
            case 91:
                //CMD 91 chat public
                if (!User.userName.Equals(ev.Parameters.getString("u", "")))
                {
                    goNotify.SetActive(true);
                    lbNotify.text = ev.Parameters.getString("m", "");
                    StopCoroutine("onFinishNotify");
                    StartCoroutine("onFinishNotify");
                }
                break;
            case 125://handle reconcet
                handelePluginReconnect(ev);
                break;
            // Gives the player whose user name equals "u" the new uuid from "5". Only the first
            // match changes.
            case 128:
                {
                    string uuid = ev.Parameters.getString("u", "");
                    foreach (Player p in _arrPlayers)
                    {
                        if (p.userName.Equals(uuid))
                        {
                            p.uuid = ev.Parameters.getString("5", "");
                            break;
                        }
                    }
                }
                break;
            case 900:
                onMatchEnd(ev);
                break;
            // onUpdateGame writes only GameInfo.arrPlayer. The list must be re-pointed before
            // fillPosition, or seats would be built from the old list.
            case 901:
                Util.Log("UPDATE_GAME: cap nhat trang thai game ");
                PelviRexLoadView.instance.hiddenLoading();
                onUpdateGame(ev);
                _arrPlayers = GameInfo.arrPlayer;
                fillPosition();
                break;
            // Types "1" and "2" are joins; "3" and "4" are leaves. Other types are ignored.
            case 902:
                Util.Log("PLAYER_LIST_CHANGED: thay doi nguoi choi trong phong");
                PelviRexLoadView.instance.hiddenLoading();
                if (type.Equals("2"))
                {
                    onPlayerJoinRoom(ev);
                }
                else if (type.Equals("1"))
                {
                    onPlayerJoinRoom(ev);
                }
                else if (type.Equals("3"))
                {
                    onPlayerLeaveRoom(ev);
                }
                else if (type.Equals("4"))
                {
                    onPlayerLeaveRoom(ev);
                }
                break;
            case 903:
                Util.Log("CHIA CHUONG");
                onChiaChuong(ev);
                break;
            case 904:
                Util.Log("UPdate onUpdateUtilDeal");
                onUpdateUtilDeal(ev);
                break;
            case 905:
                Util.Log("UPdate onUpdateToDiKe");
                onUpdateToDiKe(ev);
                break;
            case 906:
                Util.Log("UPdate BẢNG DI DEM");
                onUpdateDiDem(ev);
                break;
            case 907:
                Util.Log("CO NGUOI MOI DI DEM");
                onReiveKnockOut(ev);
                break;
            // Refreshes only the local player's money, on the global User and on their seat label,
            // then floats the message in "v". The local seat must exist.
            case 908:
                {
                    Util.Log("Update MONEY CO NGUOI THOAT DI DEM");
                    string mU = ev.Parameters.getString("6", "");
                    string mess = ev.Parameters.getString("v", "");
                    User.money = mU;
                    GameObject ghe = getGheFromName(User.uuid);
                    ghe.GetComponent<playView>().money.text = mU;
                    GameObject textChaTemp = ghe.GetComponent<playView>().textChat;
                    ghe.GetComponent<playView>().setTextChat(mess);

                    textChaTemp.GetComponent<UILabel>().gradientTop = new Color32(137, 12, 11, 255);
                    textChaTemp.GetComponent<UILabel>().gradientBottom = new Color32(255, 62, 86, 255);
                    textChaTemp.transform.localPosition = new Vector3(textChaTemp.transform.localPosition.x, -90, 0);
                    textChaTemp.GetComponent<UILabel>().alpha = 0.5f;
                    TweenAlpha.Begin(textChaTemp, 2, 1);
                    TweenPosition.Begin(textChaTemp, 2, new Vector3(textChaTemp.transform.localPosition.x, 40, 0));
                }
                break;

            case 47:
                onUpdateMoney(ev);
                break;
            case 1002:
                break;
            // Re-joins the zone and room given by "1" and "2".
            case 120://Join room again

                goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZoneNew(ev.Parameters.getInteger("1", 0), ev.Parameters.getInteger("2", 0)));
                break;
            // Clears the stored previous zone and room to -1. It then sets isQuitGame so the join
            // reply loads SelectZone instead of staying here.
            case 121://KHONG Join room again

                GameInfo.zoneIDOld = -1;
                GameInfo.roomIDOld = -1;
                isQuitGame = true;
                goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZoneNew(ev.Parameters.getInteger("1", 0), ev.Parameters.getInteger("2", 0)));
                break;

            default:
                break;
        }
    } //end of handle

    /// <summary>
    /// Maps action codes "1" to "4" to labels and "0" to an empty string. Any other value is
    /// returned unchanged.
    /// </summary>
    public string convertGameState(string me)
    {
        string gState = "";
        if (me.Equals("4"))
        {
            gState = "all-in";
        }
        else if (me.Equals("3"))
        {
            gState = "Thêm cược";
        }
        else if (me.Equals("2"))
        {
            gState = "Theo";
        }
        else if (me.Equals("1"))
        {
            gState = "Bỏ lượt";
        }
        else if (me.Equals("0"))
        {
            gState = "";
        }
        else
        {
            gState = me;
        }
        return gState;
    }


    /// <summary>
    /// //Xu ly cham bet
    /// </summary>
    void resetSlider()
    {
        // Opens the raise slider at 0. The range is 0 through User.money; Convert.ToInt64 throws
        // if the money string is not numeric.
        _goSliderBet.GetComponent<UISlider>().value = 0;
        if (System.Convert.ToInt64(User.money) > 10 * GameInfo.betMoney)
        {

            maxMoneyBet = System.Convert.ToInt64(User.money);
        }
        else
        {
            maxMoneyBet = System.Convert.ToInt64(User.money);
        }
        minMoneyBet = 0;
        _lbAllIn.GetComponent<UILabel>().text = "0" + " $";

        // The quick-pick marks sit at 80%, 60% and 30% of the range. With 5000 money they read "4
        // K", "3 K" and "1.5 K".
        float muc1 = 0.8f * (maxMoneyBet - minMoneyBet) + minMoneyBet;
        float muc2 = 0.6f * (maxMoneyBet - minMoneyBet) + minMoneyBet;
        float muc3 = 0.3f * (maxMoneyBet - minMoneyBet) + minMoneyBet;

        goMuc1.transform.GetChild(0).GetComponent<UILabel>().text = convertMoneyRound(muc1);
        goMuc2.transform.GetChild(0).GetComponent<UILabel>().text = convertMoneyRound(muc2);
        goMuc3.transform.GetChild(0).GetComponent<UILabel>().text = convertMoneyRound(muc3);
        // Each convertMoneyRound call above overwrote moneyBetGame, so it is reset to the minimum
        // here after the labels are filled.
        moneyBetGame = minMoneyBet;
    }
    public void selectMuc1()
    {
        // Moves the slider to the same fraction as the first mark in resetSlider. sliderChange
        // derives the amount from the slider's value.
        _goSliderBet.GetComponent<UISlider>().value = 0.8f;
    }
    public void selectMuc2()
    {
        _goSliderBet.GetComponent<UISlider>().value = 0.6f;
    }
    public void selectMuc3()
    {
        _goSliderBet.GetComponent<UISlider>().value = 0.3f;
    }
    public void selectall()
    {
        _goSliderBet.GetComponent<UISlider>().value = 1;
    }
    public void sliderChange()
    {
        // Amount = value × (max − min) + min. For example, 0.5 with 5000 money gives 2500 and the
        // label "2.5 K".
        float valueSlider = _goSliderBet.GetComponent<UISlider>().value;
        // With an empty range, such as zero money, the amount is left as it was. The ALL IN label
        // logic below still runs.
        if (maxMoneyBet > minMoneyBet)
        {
            float valueMoney = valueSlider * (maxMoneyBet - minMoneyBet) + minMoneyBet;
            // At full slider the exact amount is kept. Below full, convertMoneyRound writes both
            // the label and a rounded moneyBetGame.
            if (valueSlider == 1)
            {
                moneyBetGame = valueMoney;
            }
            else
            {
                _lbAllIn.GetComponent<UILabel>().text = convertMoneyRound(valueMoney);
            }
        }

        if (valueSlider == 1)
        {
            _lbAllIn.GetComponent<UILabel>().text = "ALL IN";
            _lbAllIn.GetComponent<UILabel>().color = Color.yellow;
        }
        else
        {
            _lbAllIn.GetComponent<UILabel>().color = new Color32(80, 5, 0, 255);
        }
    }

    private string convertMoneyRound(float moneyRate)
    {
        string ketqua = "";
        float ketqua_ = 1;
        Debug.Log("clgt " + moneyRate);
        if (moneyRate < 1000)
        {
            donvi = 1;
            nameDonvi = " $";
            if (moneyRate >= 100)
            {
                // Math.Round rounds halves to even, so 250 gives 200 and 350 gives 400.
                ketqua_ = (float)System.Math.Round(moneyRate / 100, 0) * 100;
            }
            else if (moneyRate >= 10)
            {
                ketqua_ = (float)System.Math.Round(moneyRate / 10, 0) * 10;
            }
            else
            {
                ketqua_ = (float)System.Math.Round(moneyRate, 0);
            }

        }
        //đơn vị k
        else if (moneyRate >= 1000 && moneyRate < 1000000)
        {
            donvi = 1000;
            nameDonvi = " K";
            ketqua_ = (float)System.Math.Round(moneyRate / 1000, 1);
        }
        //Đơn vị triệu
        else if (moneyRate >= 1000000 && moneyRate < 1000000000)
        {
            donvi = 1000000;
            nameDonvi = " M";
            ketqua_ = (float)System.Math.Round(moneyRate / 1000000, 1);
        }
        //Đơn vị tỉ
        else if (moneyRate >= 1000000000)
        {
            donvi = 1000000000;
            nameDonvi = " B";
            ketqua_ = (float)System.Math.Round(moneyRate / 1000000000, 1);
        }
        moneyBetGame = ketqua_ * donvi;
        ketqua = ketqua_ + nameDonvi;
        Debug.Log("ket qua " + ketqua_ * donvi);
        return ketqua;
    }

    /// <summary>
    /// Swaps the raise button for the confirm button and opens a freshly reset slider.
    /// </summary>
    public void clickRaise()
    {
        btn_Raise.SetActive(false);
        btn_ConFirmBet.SetActive(true);
        _goSliderBet.SetActive(true);
        resetSlider();
    }

    /// <summary>
    /// Sends action 2 with the slider amount and no target uuid. The raise button comes back and
    /// the slider closes.
    /// </summary>
    public void clickConfimBet()
    {
        btn_Raise.SetActive(true);
        _goSliderBet.SetActive(false);
        btn_ConFirmBet.SetActive(false);
        PelviRexLoadView.instance.showLoading();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.playBaCay(GameInfo.zoneID, GameInfo.roomID, 2, moneyBetGame, ""));
    }

    /// <summary>
    /// Keeps GameInfo.listBanTrongPhong in step with lobby updates. Tables are matched by id "3":
    /// 29 copies field "4" into the match, 32 removes the match, and 31 appends the "data" object.
    /// </summary>
    void updateRoom(PluginMessageEvent ev, int type)
    {
        if (type == 29)
        {
            int idtable = ev.Parameters.getInteger("3", 0);
            for (int i = 0; i < GameInfo.listBanTrongPhong.Count; i++)
            {
                EsObject room = GameInfo.listBanTrongPhong[i];
                if (room.getInteger("3") == idtable)
                {
                    room.setInteger("4", ev.Parameters.getInteger("4", 0));
                    GameInfo.listBanTrongPhong[i] = room;
                    break;
                }
            }
        } else if (type == 32)
        {
            Util.Log("XOA BAN NHE");
            int idtable = ev.Parameters.getInteger("3");
            for (int i = 0; i < GameInfo.listBanTrongPhong.Count; i++)
            {
                EsObject room = GameInfo.listBanTrongPhong[i];
                if (room.getInteger("3") == idtable)
                {
                    GameInfo.listBanTrongPhong.Remove(room);
                    break;
                }
            }
        } else if (type == 31)
        {
            EsObject room = ev.Parameters.getEsObject("data", null);
            GameInfo.listBanTrongPhong.Add(room);
        }


    }


    /// <summary>
    /// Turns server error code "ec" into a message. Codes not listed show nothing.
    /// </summary>
    void onError(PluginMessageEvent ev)
    {
        int kqError = ev.Parameters.getInteger("ec", 0);
        switch (kqError)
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
            case 900:
                PelviRexMess.instance.setText("Hành động không hợp lệ.");
                break;
            case 901:
                PelviRexMess.instance.setText("Tiền cược không hợp lệ.");
                break;
            case 902:
                PelviRexMess.instance.setText("Người chơi không có trong bàn.");
                break;
            case 903:
                PelviRexMess.instance.setText("Đã đi đêm hoặc ké cửa với người này.");
                break;
            case 905:
                PelviRexMess.instance.setText("Lời mời không tồn tại.");
                break;
            case 906:
                PelviRexMess.instance.setText("Hết thời gian đi đêm hoặc ké cửa.");
                break;
            case 907:
                PelviRexMess.instance.setText("Không được đi đêm hoặc ké cửa với chương.");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Changes only User.money. No seat label is refreshed here.
    /// </summary>
    void onUpdateMoney(PluginMessageEvent ev)
    {
        User.money = ev.Parameters.getString("6", "");
    }

    /// <summary>
    /// Maps table state "15" to the status label. State 1 also hides the clock, and state 2 also
    /// sends a ping to the server.
    /// </summary>
    void onGameState(PluginMessageEvent ev)
    {
        int cmd = ev.Parameters.getInteger("15");
        switch (cmd)
        {
            case 1:
                gameState.GetComponent<UILabel>().text = "Chờ người chơi.";
                timeClock = 1;
                goClock.SetActive(false);
                break;
            case 2://sẵn sang
                gameState.GetComponent<UILabel>().text = "Chờ người chơi sẵn sàng.";
                goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.pingPong(GameInfo.zoneID, GameInfo.roomID));
                break;
            case 3:
                foreach (Player p in _arrPlayers)
                {
                    if ((p.uuid == User.uuid) && p.isOwner)
                    {
                    }
                }
                gameState.GetComponent<UILabel>().text = "Chuẩn bị bắt đầu.";
                break;
            case 4:
                gameState.GetComponent<UILabel>().text = "Bàn đang chơi.";
                break;
            case 5:
                gameState.GetComponent<UILabel>().text = "Ván chơi kết thúc.";
                break;
            case 6:
                gameState.GetComponent<UILabel>().text = "Chuẩn bị chia bài";
                break;
            case 7:
                gameState.GetComponent<UILabel>().text = "Chia bài.";
                break;
            case 14:
                gameState.GetComponent<UILabel>().text = "Chia chương.";
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Leaving the table. "World" goes straight to SelectZone. Otherwise the room list in "7"
    /// replaces listBanTrongPhong before loading; when "7" is missing, no scene is loaded.
    /// </summary>
    void onQuitGame(PluginMessageEvent ev)
    {
        Save.isBack = true;
        if (ev.Parameters.getString("r", "").Equals("World"))
        {
            Application.LoadLevel("SelectZone");
        }
        else
        {
            GameInfo.arrPhong = ev.Parameters.getEsObjectArray("7", null);
            if (GameInfo.arrPhong != null)
            {
                if (GameInfo.listBanTrongPhong.Count != 0) GameInfo.listBanTrongPhong.Clear();
                foreach (EsObject eo in GameInfo.arrPhong) GameInfo.listBanTrongPhong.Add(eo);
                Application.LoadLevel("SelectZone");
            }
        }
    }

    /// <summary>
    /// Clears every seat and then re-binds every listed player, so a player dropped from the list
    /// loses their seat. Each position must be below arrPlayerView.Length.
    /// </summary>
    void fillPosition()
    {
        foreach (GameObject g in arrPlayerView)
        {
            g.GetComponent<playView>().player = null;
        }
        foreach (Player p in _arrPlayers)
        {
            p.positionNew = p.position;

        }
        foreach (Player p in _arrPlayers)
        {
            if (p.uuid.Equals(User.uuid))
            {
                myPositon = p.positionNew;

                break;
            }
        }

        int distanceWithZeru = 0;
        // Rotates positions so the local player sits at index 0. For example, with 4 seats and
        // local position 3 the shift is 1, so 0, 1, 2, 3 become 1, 2, 3, 0.
        if (myPositon != 0)
        {
            distanceWithZeru = arrPlayerView.Length - myPositon;
            foreach (Player p in _arrPlayers)
            {
                int newPosition = p.positionNew + distanceWithZeru;
                if (newPosition >= arrPlayerView.Length) newPosition = newPosition - arrPlayerView.Length;
                p.positionNew = newPosition;
            }
        }

        foreach (Player p in _arrPlayers)
        {
            GameObject ghe = arrPlayerView[p.positionNew];
            ghe.GetComponent<playView>().player = p;
        }

    }

    /// <summary>
    /// Counts timeClock down once per accumulated second. It stops when the clock reaches 0, which
    /// stays on the label.
    /// </summary>
    void Update()
    {
        if (isActiveClock)
        {
            intevalTime -= Time.deltaTime;
            if (intevalTime <= 0)
            {
                intevalTime = 1;
                timeClock--;
                lblClock.text = timeClock.ToString();
                if (timeClock <= 0) isActiveClock = false;
            }
        }
    }

    bool isNotFour(Player n, Player m)
    {
        return n != m;
    }

    void onLeveRoom(LeaveRoomEvent ev)
    {
    }

    /// <summary>
    /// Rebuilds the player list from "pP" and then "wP" into the arrPlayer field and publishes it
    /// to GameInfo.arrPlayer only. The cmd 901 branch re-points _arrPlayers and re-seats everyone.
    /// </summary>
    void onUpdateGame(PluginMessageEvent ev)
    {
        EsObject pHost = ev.Parameters;
        EsObject[] parrPlayer = ev.Parameters.getEsObjectArray("pP", null);
        arrPlayer = new List<Player>();
        if (parrPlayer != null)
            for (int i = 0; i < parrPlayer.Length; i++)
            {
                EsObject p = parrPlayer[i];

                Player p1 = new Player();
                p1.uuid = p.getString("5", "");
                p1.userName = p.getString("u", "");
                p1.money = p.getString("6", "");
                p1.position = p.getInteger("9", 0);
                p1.currentBet = p.getString("cB", "");
                p1.isOwner = p.getBoolean("11", false);
                arrPlayer.Add(p1);

            }

        EsObject[] parrWait = ev.Parameters.getEsObjectArray("wP", null);
        if (parrWait != null)
            for (int i = 0; i < parrWait.Length; i++)
            {
                EsObject p = parrWait[i];

                Player p1 = new Player();
                p1.uuid = p.getString("5", "");
                p1.userName = p.getString("u", "");
                p1.money = p.getString("6", "");
                p1.position = p.getInteger("9", 0);
                p1.currentBet = p.getString("cB", "");
                p1.isOwner = p.getBoolean("11", false);
                arrPlayer.Add(p1);

            }

        GameInfo.arrPlayer = arrPlayer;

    }

    /// <summary>
    /// Adds the player in "p" with a default position of 4 and a fixed avatar, then re-seats
    /// everyone. A uuid already in the list is added a second time, and the later entry takes the
    /// shared seat.
    /// </summary>
    void onPlayerJoinRoom(PluginMessageEvent ev)
    {
        Util.Log("=== >> CO NGUOI JOIN PHONG");

        EsObject eo = ev.Parameters.getEsObject("p");
        Player p = new Player();
        p.uuid = eo.getString("5", "");
        p.userName = eo.getString("u", "");
        p.money = eo.getString("6", "");
        p.position = eo.getInteger("9", 4);
        p.currentBet = eo.getString("cB", "");
        p.isOwner = eo.getBoolean("11", false);
        p.avatar = "sg_avata";
        _arrPlayers.Add(p);
        Util.Log("Danh sach MOI " + _arrPlayers.Count);
        fillPosition();
    }

    /// <summary>
    /// The local player's own leave only logs. For anyone else, the seat is emptied and reset, and
    /// the player is removed only when a seat was found. Other seats are not re-rotated.
    /// </summary>
    void onPlayerLeaveRoom(PluginMessageEvent ev)
    {
        Util.Log("CO NGUOI ROI PHONG");
        EsObject eo = ev.Parameters.getEsObject("p");
        string uuid = eo.getString("5", "");
        Util.Log("NGUOI OUT " + uuid);
        GameObject ghe = getGheFromName(uuid);
        if (uuid.Equals(User.uuid))
        {
            Util.Log("RUN onPlayerLeaveRoom 4 ");
        }
        else
        {
            Util.Log("RUN onPlayerLeaveRoom 5 ");
            if (ghe != null)
            {
                Util.Log("GHEOUT ! NULL MANG _ÀARR LÀ " + _arrPlayers.Count);
                ghe.GetComponent<playView>().player = null;
                ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().clearTuPhom();
                ghe.GetComponent<playView>().lblDiem.GetComponent<UILabel>().text = "";
                ghe.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
                ghe.GetComponent<playView>().hideRankOfHand();
                ghe.GetComponent<playView>().setMoneybet("");
                ghe.GetComponent<playView>().hideMoneybet();

                foreach (Player p in _arrPlayers)
                {
                    if (p.uuid.Equals(uuid))
                    {
                        Util.Log("UTIL REMOVE");
                        // The loop breaks right after Remove, so the list is not enumerated again
                        // after being changed.
                        _arrPlayers.Remove(p);
                        break;
                    }
                }

                Util.Log("RUN onPlayerLeaveRoom 6 ");
            }
            else
            {
                Util.Log("GHEOUT = NULL");
            }
            Util.Log("Danh sach con lai " + _arrPlayers.Count);
        }
    }

    /// <summary>
    /// When the local user is kicked, the handler is removed from the engine's plugin event
    /// directly before loading ChonPhong. Another kicked player's seat is emptied, indexed by
    /// server position.
    /// </summary>
    void onKickPlayerBaCay(PluginMessageEvent ev)
    {
        string uuid = ev.Parameters.getString("51");
        if (ev.Parameters.getString("51").Equals(User.userName))
        {
            goSocket.GetComponent<PelviRexSocket>().eser.Engine.PluginMessageEvent -= onPluginMessageEvent;

            Application.LoadLevel("ChonPhong");
            PelviRexLoadView.instance.showLoading();
            return;
        }

        foreach (Player p in _arrPlayers)
        {
            if (p.userName.Equals(uuid))
            {
                GameObject ghe = arrPlayerView[p.position];
                ghe.GetComponent<playView>().player = null;
                ghe.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
                break;
            }
        }
    }

    /// <summary>
    /// Linear search over seats by player uuid. It returns null when no seated view holds that
    /// uuid.
    /// </summary>
    GameObject getGheFromName(string uuid)
    {
        foreach (GameObject g in arrPlayerView)
        {
            if (g.GetComponent<playView>().player != null)
            {
                if (g.GetComponent<playView>().player.uuid.Equals(uuid))
                {
                    return g;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Round end (cmd 900). The controls and clock are hidden, the three bet amounts are reset to
    /// the base stake, and each entry in "ps" is processed. "ps" must be present, because the loop
    /// runs without a null check.
    /// </summary>
    private void onMatchEnd(PluginMessageEvent ev)
    {
        btn_LatBai.SetActive(false);
        btn_Raise.SetActive(false);
        btn_ConFirmBet.SetActive(false);
        panelCuoc.SetActive(false);
        _goSliderBet.SetActive(false);
        goClock.SetActive(false);
        isPlaying = false;
        BaCayVC.moneyBet = this._betBaseMoney;
        BaCayVC.moneyBetDD = _betBaseMoney;
        BaCayVC.moneyBetDK = _betBaseMoney;
        EsObject[] parrPlayer = ev.Parameters.getEsObjectArray("ps", null);
        foreach (EsObject p in parrPlayer)
        {
            string uuid = p.getString("5", "");
            string moneysubmit = p.getString("mX", "");
            // "rH" is only logged. The visible score text comes from tinhDiem.
            int rankOfHand = p.getInteger("rH", 0);
            GameObject ghe = getGheFromName(uuid);
            if (ghe != null)
            {
                int[] cardOfPlayer = p.getIntegerArray("20", null);
                if (cardOfPlayer != null)
                {
                    string diemString = tinhDiem(cardOfPlayer);
                    Util.Log("DIEM LA " + rankOfHand);

                    ghe.GetComponent<playView>().setRankOfHand(diemString);
                    ghe.GetComponent<playView>().lblDiem.GetComponent<UILabel>().text = diemString;
                    ghe.GetComponent<playView>().lblDiem.SetActive(false);
                    ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().arrCardNuberBaCay = cardOfPlayer;
                    ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().latbaiAll();

                    if (Save.isSound)
                    {
                        mePhom.GetComponent<AudioSource>().Play();
                    }

                }

                Player currentPlayer = getPlayer(p.getString("5", ""));
                // Entries with a result "mX" of "0" keep their money and show no floating text.
                if ((currentPlayer != null) && (!moneysubmit.Equals("0")))
                {
                    currentPlayer.uuid = p.getString("5", "");
                    currentPlayer.userName = p.getString("u", "");
                    currentPlayer.money = p.getString("6", "");

                    GameObject ghe1 = getGheFromName(currentPlayer.uuid);
                    if (ghe1 != null)
                    {
                        ghe1.GetComponent<playView>().player = currentPlayer;
                        // Losses already carry "-". Wins get a "+" prefix, with grey text for a
                        // loss and red for a win.
                        ghe1.GetComponent<playView>().setTextChat(moneysubmit.Contains("-") ? Save.convertMoney(moneysubmit) : "+" + Save.convertMoney(moneysubmit));
                        ghe1.GetComponent<playView>().setMoneybet("");
                        ghe1.GetComponent<playView>().goMoneyBet.GetComponent<Pot>().goPot.GetComponent<PotMoney>().removeAll();
                        ghe1.GetComponent<playView>().hideMoneybet();
                        GameObject textChaTemp = ghe1.GetComponent<playView>().textChat;

                        if (moneysubmit.Contains("-"))
                        {
                            textChaTemp.GetComponent<UILabel>().gradientTop = new Color32(0, 0, 0, 255);
                            textChaTemp.GetComponent<UILabel>().gradientBottom = new Color32(184, 184, 184, 255);
                        }
                        else
                        {
                            textChaTemp.GetComponent<UILabel>().gradientTop = new Color32(137, 12, 11, 255);
                            textChaTemp.GetComponent<UILabel>().gradientBottom = new Color32(255, 62, 86, 255);
                        }

                        textChaTemp.transform.localPosition = new Vector3(textChaTemp.transform.localPosition.x, -90, 0);
                        textChaTemp.GetComponent<UILabel>().alpha = 1;
                        TweenAlpha.Begin(textChaTemp, 2, 1);
                        // The local player's text rises to y 35 and others rise to y 50.
                        if (currentPlayer.uuid.Equals(User.uuid))
                        {
                            TweenPosition.Begin(textChaTemp, 2, new Vector3(textChaTemp.transform.localPosition.x, 35, 0));

                        }
                        else
                        {
                            TweenPosition.Begin(textChaTemp, 2, new Vector3(textChaTemp.transform.localPosition.x, 50, 0));

                        }
                    }

                }
            }


        }

        // Auto-leave runs only after every result has been shown.
        if (isTudongthoat)
        {
            quytGame();
            return;
        }
    }

    /// <summary>
    /// Returns the first player whose uuid matches, or null.
    /// </summary>
    Player getPlayer(string uuid)
    {
        Player currentPlayer = null;
        foreach (Player p in _arrPlayers)
        {
            if (p.uuid.Equals(uuid))
            {
                currentPlayer = p;
                break;
            }
        }
        return currentPlayer;
    }

    #endregion

    public void autoOut()
    {
        // Flips the auto-leave flag and mirrors it on the checkbox sprite.
        isTudongthoat = !isTudongthoat;
        btnAuto.transform.GetChild(0).GetComponent<UISprite>().spriteName = (isTudongthoat ? "lg_check_on" : "lg_check_off");
    }

    public void clickQuitGame()
    {
        Util.Log("click Quit Game ");
        goQuitGame.SetActive(true);

    }

    public void clickVQGD()
    {
        // The wheel button stays disabled until a 706 reply with packs re-enables it.
        btVqgd.GetComponent<BoxCollider>().enabled = false;
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getItemLuckyCycle());
    }


    public void clickChat()
    {
        Util.Log("clickChat ");
        goChat.SetActive(true);
    }


    /// <summary>
    /// Match reset. This list uses other keys ("51" name, "10" money, "26" position, "61" owner)
    /// and sets no uuid. It replaces _arrPlayers with a new list that no longer shares its
    /// reference with GameInfo.arrPlayer.
    /// </summary>
    void onResetMatch(PluginMessageEvent ev)
    {
        isPlaying = false;

        if (isTudongthoat)
        {
            quytGame();
            return;
        }
        EsObject[] arrPlayer = ev.Parameters.getEsObjectArray("6");
        List<Player> temp = new List<Player>();
        for (int i = 0; i < arrPlayer.Length; i++)
        {
            EsObject p = arrPlayer[i];


            Player p1 = new Player();
            p1.userName = p.getString("51");
            p1.money = p.getString("10");
            p1.position = p.getInteger("26");
            p1.isOwner = p.getBoolean("61");
            p1.avatar = p.getString("11").Equals("1") ? "avatarZ" : "avatarZ";
            temp.Add(p1);

        }

        Debug.Log("so luong nguoi choi" + temp.Count);
        _arrPlayers = temp;
        if ((arrPlayer.Length == 1))
        {
            foreach (Player pl in _arrPlayers)
            {
                if (pl.userName.Equals(User.userName) && pl.isOwner && !isPlaying)
                {

                }
            }
        }
        fillPosition();
    }

    public void clickSubDD()
    {
        // The DD amount moves down by one base stake and never goes below the base. For example,
        // with base 100, 1000 becomes 900.
        moneyBetDD -= this._betBaseMoney;
        if (BaCayVC.moneyBetDD == 10 * this._betBaseMoney)
        {
            BaCayVC.moneyBetDD = 9 * this._betBaseMoney;
        }
        if (BaCayVC.moneyBetDD < this._betBaseMoney)
        {
            BaCayVC.moneyBetDD = this._betBaseMoney;
        }
        goMoneyDD.transform.GetChild(0).GetComponent<UILabel>().text = "" + BaCayVC.moneyBetDD;
    }
    public void clickAddDD()
    {
        // Moving up from eight times the base skips nine and goes straight to ten times, the cap.
        // For example, with base 100, 800 becomes 1000.
        moneyBetDD += this._betBaseMoney;
        if (BaCayVC.moneyBetDD == 9 * this._betBaseMoney)
        {
            BaCayVC.moneyBetDD = 10 * this._betBaseMoney;
        }
        if (BaCayVC.moneyBetDD > _betBaseMoney * 10)
        {
            BaCayVC.moneyBetDD = 10 * this._betBaseMoney;
        }
        goMoneyDD.transform.GetChild(0).GetComponent<UILabel>().text = "" + BaCayVC.moneyBetDD;
    }
    public void clickOkDD()
    {
        PelviRexLoadView.instance.showLoading();
        // Sends action 4 with the DD amount to the uuid that didem stored. The loading overlay is
        // hidden at once, and the target seat's info panel closes.
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.playBaCay(GameInfo.zoneID, GameInfo.roomID, 4, moneyBetDD, GameInfo.uuidBC));
        PelviRexLoadView.instance.hiddenLoading();
        PelviRexMess.instance.setText("Đã gửi yêu cầu đi đêm");
        GameObject ghe = getGheFromName(GameInfo.uuidBC);
        ghe.GetComponent<playView>().setHideUserInfo();
    }
    public void clickSubDK()
    {
        // Same stepping and bounds as the DD stepper, applied to the DK amount.
        moneyBetDK -= this._betBaseMoney;
        if (BaCayVC.moneyBetDK == 10 * this._betBaseMoney)
        {
            BaCayVC.moneyBetDK = 9 * this._betBaseMoney;
        }
        if (BaCayVC.moneyBetDK < this._betBaseMoney)
        {
            BaCayVC.moneyBetDK = this._betBaseMoney;
        }
        goMoneyDK.transform.GetChild(0).GetComponent<UILabel>().text = "" + BaCayVC.moneyBetDK;
    }
    public void clickAddDK()
    {
        // Same skip from eight to ten times the base as the DD stepper, capped at ten times.
        moneyBetDK += this._betBaseMoney;
        if (BaCayVC.moneyBetDK == 9 * this._betBaseMoney)
        {
            BaCayVC.moneyBetDK = 10 * this._betBaseMoney;
        }
        if (BaCayVC.moneyBetDK > _betBaseMoney * 10)
        {
            BaCayVC.moneyBetDK = 10 * this._betBaseMoney;
        }
        goMoneyDK.transform.GetChild(0).GetComponent<UILabel>().text = "" + BaCayVC.moneyBetDK;
    }
    public void clickOkDK()
    {
        PelviRexLoadView.instance.showLoading();
        // Sends action 3 with the DK amount to the stored uuid. The loading overlay stays until
        // the next plugin message.
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.playBaCay(GameInfo.zoneID, GameInfo.roomID, 3, moneyBetDK, GameInfo.uuidBC));
        GameObject ghe = getGheFromName(GameInfo.uuidBC);
        ghe.GetComponent<playView>().setHideUserInfo();
    }
    public void clickSubCuoc()
    {
        // Same stepping and bounds for the main bet shown in the bet panel.
        moneyBet -= this._betBaseMoney;
        if (moneyBet == 10 * this._betBaseMoney)
        {
            moneyBet = 9 * this._betBaseMoney;
        }
        if (moneyBet < this._betBaseMoney)
        {
            moneyBet = this._betBaseMoney;
        }
        goMoneyCuoc.transform.GetChild(0).GetComponent<UILabel>().text = "" + moneyBet;
    }
    public void clickAddCuoc()
    {
        // Same skip from eight to ten times the base, capped at ten times.
        moneyBet += this._betBaseMoney;
        if (moneyBet == 9 * this._betBaseMoney)
        {
            moneyBet = 10 * this._betBaseMoney;
        }
        if (moneyBet > this._betBaseMoney * 10)
        {
            moneyBet = 10 * this._betBaseMoney;
        }
        goMoneyCuoc.transform.GetChild(0).GetComponent<UILabel>().text = "" + moneyBet;
    }
    public void clickOkCuoc()
    {
        panelCuoc.SetActive(false);
        PelviRexLoadView.instance.showLoading();
        // Closes the bet panel and sends action 2 with the stepped moneyBet, not the slider
        // amount.
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.playBaCay(GameInfo.zoneID, GameInfo.roomID, 2, moneyBet, ""));
    }

    void OnDestroy()
    {
        Util.Log("ON DESTROY BA CAY");
        // goSocket is null when Start skipped its setup block. Otherwise the four handlers are
        // removed so the socket object stops calling this destroyed component.
        if (goSocket != null)
        {
            Util.Log("HUY BEN CUA CHU " + Application.loadedLevelName);
            goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage -= onPluginMessageEvent;
            goSocket.GetComponent<PelviRexSocket>().MyJoinRoomEvent -= onJoinRoomEvent;
            goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent -= onPrivateMessageEvent;
            goSocket.GetComponent<PelviRexSocket>().MyPublicMessageEvent -= onPublicMessageEvent;
        }
    }

}
