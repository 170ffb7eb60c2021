/*
 * Runs a poker table scene in Unity. Start subscribes to the PelviRexSocket events.
 * onPluginMessageEvent passes table traffic to handlePocker, whose switch on "cmd" picks the
 * handler that updates players, seats, cards, pots and betting controls. Button handlers send
 * messages back through the same socket, usually showing the loading view until a reply hides it.
 * The handlers share _arrPlayers, the bet bounds, moneyBetGame and isSitDown. Every player-list
 * change must be followed by fillPosition, which rotates server positions so a seated local player
 * lands in arrPlayerView[0]; uuid lookups only work after that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using Telsarex.Electroserver5.Api;

public class PockerVC : MonoBehaviour
{

    /// <summary>
    /// Banner for private messages and cmd 91 broadcasts. onFinishNotify hides it 10 seconds after
    /// it was last shown.
    /// </summary>
    public GameObject goNotify;
    public UILabel lbNotify;

    /// <summary>
    /// Assigned from GameInfo.arrPlayer in Start, in the reconnect handler and after cmd 114, so it
    /// is the same list object. Adds and removes made here also show up in GameInfo until
    /// GameInfo.arrPlayer is replaced by a new list.
    /// </summary>
    private List<Player> _arrPlayers = null;

    /// <summary>
    /// Seat views indexed by Player.positionNew, as fillPosition sets it. Every player's server
    /// position must be below this array's length, or the seat lookups in fillPosition and
    /// onRankOfHand go out of range.
    /// </summary>
    public GameObject[] arrPlayerView;
    /// <summary>
    /// Toggled by autoOut. When it is true at the end of a hand, onMatchEnd calls quytGame.
    /// </summary>
    private bool isTudongthoat = false;
    /// <summary>
    /// Set true when hole cards arrive or a reconnect restores the local player's info, and false
    /// in onMatchEnd.
    /// </summary>
    private bool isPlaying = false;
    public GameObject[] arrKetQuaView;
    /// <summary>
    /// Found by name in Start. Every outgoing message goes through this object's PelviRexSocket
    /// component.
    /// </summary>
    private GameObject goSocket;
    public GameObject goChat222, goUserInfor, goUserMua;
    /// <summary>
    /// Card group for the local player's own hole cards. Kept apart from the seat views, which is
    /// why fillPosition clears the face-down cards on seat 0 when that seat holds the local player.
    /// </summary>
    public GameObject mePhom;
    /// <summary>
    /// Card group for the shared board cards. Several handlers compare its cards' indexCard values
    /// against server lists so that only new cards are inserted.
    /// </summary>
    public GameObject communityPhom;

    public GameObject _btnRaise;
    public GameObject _btnConFirmBet;
    public GameObject _btnFold;
    public GameObject _btnCheck;
    public GameObject _btnCall;
    public GameObject otherNewPhom;

    public GameObject goQuitGame;
    public GameObject title;
    public GameObject hotline;
    /// <summary>
    /// Raise slider. Its 0..1 value is mapped linearly onto minMoneyBet..maxMoneyBet by
    /// sliderChange and resetSlider.
    /// </summary>
    public GameObject _goSliderBet;
    /// <summary>
    /// Label showing the currently chosen raise amount, or the text set when the slider is at its
    /// top.
    /// </summary>
    public GameObject _lbMoney;
    public GameObject _lbAllIn;
    public GameObject _btnAllIn;
    /// <summary>
    /// Set true only when the server confirms the local player's buy-in (cmd 118).
    /// </summary>
    bool isEnoughMoney = false;
    /// <summary>
    /// Preset buttons and step buttons for the raise slider. The goMuc labels show the amounts at
    /// fractions 0.8, 0.6 and 0.3, which match selectMuc1, selectMuc2 and selectMuc3.
    /// </summary>
    public GameObject goMuc1, goAdd, goSub, goMuc2, goMuc3;
    /// <summary>
    /// One view per pot, indexed by the server's "potI". Each carries a Pot component whose money
    /// string is compared against updates in onUpdatePot.
    /// </summary>
    public GameObject[] potMoneyS;
    public GameObject _goSliderMua;
    /// <summary>
    /// Buy-in amount chosen on the buy panel, interpolated between GameInfo.minMoney and
    /// GameInfo.maxMoney. sendMuaVao sends it.
    /// </summary>
    private float moneySendMua = 0;
    public GameObject goTextTitleMua, goTextUserMua;
    public UILabel lblMinBuy, lblMaxBuy;
    /// <summary>
    /// Lower bound of the raise slider, recomputed on each of the local player's turns. It already
    /// includes the +100 step added above the amount needed to match.
    /// </summary>
    private long minMoneyBet = 1;
    /// <summary>
    /// Upper bound of the raise slider: the local player's remaining table chips ("mU") on a turn,
    /// or User.money when blinds are posted.
    /// </summary>
    private long maxMoneyBet = 10000;
    /// <summary>
    /// Offset that keeps the buy-in amount label 60 units above the buy slider's thumb.
    /// </summary>
    private Vector3 dichuyen = new Vector3(0, 60, 0);
    /// <summary>
    /// Scratch unit and suffix shared by the two rounding formatters. Every call overwrites them,
    /// so they carry no meaning between calls.
    /// </summary>
    private int donvi = 1;
    public UILabel lblMoneyBuyChange;
    private string nameDonvi = " $";
    /// <summary>
    /// Local player's table chips. clickSitDown compares it with GameInfo.minMoney to decide
    /// whether a buy-in is needed before sitting down.
    /// </summary>
    private long moneyUseInGame = 0;
    /// <summary>
    /// Seat index remembered by clickSitDown, so the sitDown sent after the buy-in is confirmed
    /// (cmd 118) targets the seat the player picked.
    /// </summary>
    private int indexWhenBuy = 0;
    /// <summary>
    /// True while the local player occupies a seat. fillPosition reads it to decide whether empty
    /// seats show a background or an invite button.
    /// </summary>
    private bool isSitDown = false;
    /// <summary>
    /// Server position of the local player. fillPosition uses it as the rotation offset; 0 means no
    /// rotation.
    /// </summary>
    private int myPositon = 0;
    public GameObject gobtnChat;
    public GameObject _btnSettings;
    public GameObject btnAuto;
    /// <summary>
    /// Prefab root that is shown once cmd 706 from the lucky-cycle plugin brings a non-null "packs"
    /// array.
    /// </summary>
    public GameObject pf_VongQuayGiaiDen;

    /// <summary>
    /// Stand-up button. clickSitDown and clickStandUp switch its sprites between the on and off
    /// looks.
    /// </summary>
    public GameObject go_standup;
    /// <summary>
    /// Hidden in Start when User.charing is "-1", shown for any other value.
    /// </summary>
    public GameObject go_btnMoney;

    /// <summary>
    /// Hands this scene root to the shared settings view so that view can attach itself here.
    /// </summary>
    public void onClickSettings()
    {
        PelviRexSetting.instance.setShow(this.gameObject);
    }

    /// <summary>
    /// Set by quytGame and by cmd 121. The next JoinRoomEvent consumes it and loads the SelectZone
    /// scene instead of staying at the table.
    /// </summary>
    private bool isQuitGame = false;
    public GameObject gO_ChuyenThanhCong;

    /// <summary>
    /// The collider is disabled while a lucky-cycle request is pending. The cmd 706 reply enables
    /// it again, but only when "packs" is present.
    /// </summary>
    public GameObject btVqgd;

    /// <summary>
    /// Disabling the collider first blocks repeated taps from sending duplicate requests before the
    /// reply arrives.
    /// </summary>
    public void clickVQGD()
    {
        btVqgd.GetComponent<BoxCollider>().enabled = false;
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getItemLuckyCycle());
    }

    public void clickChat()
    {
        Util.Log("clickChat ");
        goChat222.SetActive(true);
    }

    /// <summary>
    /// Amount sent with every playPoker action. It is written by resetSlider, sliderChange,
    /// convertMoneyRound, the all-in branches and the blind handling, so it always holds whatever
    /// the last of these wrote.
    /// </summary>
    float moneyBetGame = 0;
    void Start()
    {
        Util.Log("ON START POCKER");
        // The same "-1" check in inItUI also hides the first child of the quit dialog. Any other
        // value, including "0", shows the money button.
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
        // Runs before goSocket is looked up. inItUI only touches UI and the shared popup
        // singletons, not the socket.
        inItUI();
        gobtnChat.SetActive(false);
        // Needs an active object named "PelviRexSocket" in the scene. If it is missing, goSocket
        // is null and the next line throws.
        goSocket = GameObject.Find("PelviRexSocket");
        // These four subscriptions are removed in OnDestroy. Without that, the socket object would
        // keep calling into this destroyed component.
        goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage += onPluginMessageEvent;
        goSocket.GetComponent<PelviRexSocket>().MyJoinRoomEvent += onJoinRoomEvent;
        goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent += onPrivateMessageEvent;
        goSocket.GetComponent<PelviRexSocket>().MyPublicMessageEvent += onPublicMessageEvent;
        // Seats are filled from whatever player list GameInfo already holds, before any table
        // message has been handled.
        _arrPlayers = GameInfo.arrPlayer;
        fillPosition();
        _btnRaise.SetActive(false);
        _btnFold.SetActive(false);
        _btnCheck.SetActive(false);
        _btnCall.SetActive(false);
        _btnAllIn.SetActive(false);
        _btnConFirmBet.SetActive(false);

        // Clears isPoker on every seat that has a goCardPoker group; seats without one are
        // skipped.
        foreach (GameObject play in arrPlayerView) {
            if (play.GetComponent<playView>().goCardPoker != null)
            {
                play.GetComponent<playView>().goCardPoker.GetComponent<TUPhom>().isPoker = false;
            }
        }
        // Pot labels start empty. onUpdatePot and the reconnect handler fill them later.
        foreach (GameObject go in  potMoneyS) {
            go.GetComponent<Pot>().goMoney.GetComponent<UILabel>().text = string.Empty;
        }
        goUserMua.SetActive(false);

        // One-shot delay: after 0.5 seconds onFinishTuTimeU removes its own subscription and
        // replays the stored game details through onUpdateGameDetail.
        TuTimer.instance(this.gameObject).Begin(0.5f);
        this.gameObject.GetComponent<TuTimer>().onFinish += onFinishTuTimeU;

        StartCoroutine(loadElementDelay());
        // A reconnect message stored earlier in GameInfo.evReconnect is replayed once, then
        // cleared so a later scene load does not replay it again.
        if (User.isReconnect)
        {
            if(GameInfo.evReconnect != null) {
                handelePluginReconnect(GameInfo.evReconnect);
            }
            GameInfo.evReconnect = null;
        } 

    }


    /// <summary>
    /// Waits one frame before filling the buy-in panel and hiding the loading view, so the labels
    /// and slider it touches are set up first.
    /// </summary>
    IEnumerator loadElementDelay()
    {
        yield return null;
        lblMaxBuy.text = convertMoney(GameInfo.maxMoney.ToString());
        lblMinBuy.text = convertMoney(GameInfo.minMoney.ToString());
        _goSliderMua.GetComponent<UISlider>().value = 0.5f;
        // The slider starts at 0.5, so the amount is the midpoint. Example: min "1000", max "5000"
        // gives 0.5 × 4000 + 1000 = 3000, and the title shows User.money minus 3000.
        moneySendMua = (0.5f * (Convert.ToInt64(GameInfo.maxMoney) - Convert.ToInt64(GameInfo.minMoney)) + Convert.ToInt64(GameInfo.minMoney));
        lblMoneyBuyChange.text = convertMoney(Convert.ToInt64(moneySendMua).ToString());
        goTextTitleMua.GetComponent<UILabel>().text = convertMoney((Convert.ToInt64(User.money) - Convert.ToInt64(moneySendMua)).ToString());
        btnAuto.transform.GetChild(0).GetComponent<UISprite>().spriteName = "lg_check_off";

        PelviRexLoadView.instance.hiddenLoading();
    }

    IEnumerator delayHandleReconnect()
    {
        yield return null;
    }

    /// <summary>
    /// Rebuilds the whole table from one reconnect message (also cmd 125): limits and title from
    /// "gD", then, if "p" is present, players from "ps" and "wP", seats, the current turn's timer
    /// and bet controls, own cards and hand-rank highlighting. After that come the board cards
    /// "cCs" and the pots. Missing parts are skipped, so a partial message only updates what it
    /// carries.
    /// </summary>
    void handelePluginReconnect(PluginMessageEvent ev)
    {
        string myBalance = "0";
        string myCurrentBalance = "0";
        string gameId = "0";
        UnityEngine.Debug.Log("up date slider  mua");
        // "mM" and "MM" must be numeric strings, because resetMua converts them with
        // Convert.ToInt64, which throws on an empty string.
        EsObject gameDetail = ev.Parameters.getEsObject("gD", null);
        if (gameDetail != null)
        {
            GameInfo.minbet = gameDetail.getInteger("b", 0);
            GameInfo.minMoney = gameDetail.getString("mM", string.Empty);
            GameInfo.maxMoney = gameDetail.getString("MM", string.Empty);
            resetMua();
            GameInfo.betMoney = ev.Parameters.getInteger("b", 0);

            try
            {
                // Integer division, so a "b" of 1000 shows 500/1000. Any exception while
                // formatting leaves the old title in place.
                title.GetComponent<UILabel>().text = "Poker - " + GameInfo.convertMoney((GameInfo.betMoney / 2).ToString()) + "/" + GameInfo.convertMoney(GameInfo.betMoney.ToString());
            }
            catch (Exception eee)
            {
            }
        }

        // Everything down to the hand-rank highlighting runs only when the message carries the
        // local player's own info.
        EsObject myInfo = ev.Parameters.getEsObject("p", null);

        if (myInfo != null)
        {
            Util.Log("thong tin cua minh");
            isPlaying = true;

            // User.uuid is replaced from the payload before players are compared. Every later uuid
            // comparison in this call uses the reconnect value.
            User.uuid = myInfo.getString("5", string.Empty);
            User.userName = myInfo.getString("u", string.Empty);

            // Both card groups on every seat are emptied, so cards from before the disconnect do
            // not stay next to the restored ones.
            foreach (GameObject _goPlayer in arrPlayerView)
            {
                _goPlayer.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().clearTuPhom();
                _goPlayer.GetComponent<playView>().goCardPoker.GetComponent<TUPhom>().clearTuPhom();
            }

            EsObject[] allPlayInfo = ev.Parameters.getEsObjectArray("ps", null);
            List<Player> listThongTinNguoiCho = new List<Player>();

            if (allPlayInfo != null)
            {
                for (int i = 0; i < allPlayInfo.Length; i++)
                {
                    EsObject data = allPlayInfo[i];
                    Player _player = new Player();
                    _player.uuid = data.getString("5", string.Empty);
                    _player.userName = data.getString("u", string.Empty);
                    _player.money = data.getString("6", string.Empty);
                    // "mU" defaults to "0" here, so myBalance can always be parsed by
                    // Convert.ToInt64 further down.
                    _player.moneyUseInGame = data.getString("mU", "0");
                    _player.position = data.getInteger("9", 0);

                    // A state of "0" is left unset; convertGameState would otherwise return the
                    // raw "0" as a label.
                    if (!data.getString("16", string.Empty).Equals("0"))
                    {
                        _player.stringState = convertGameState(data.getString("16", string.Empty));
                    }
                    _player.currentBet = data.getString("cB", "0");

                    // The local player's stack and current bet are kept aside to rebuild the bet
                    // controls if it turns out to be their turn.
                    if (User.uuid.Equals((_player.uuid)))
                    {
                        myBalance = _player.moneyUseInGame;
                        myCurrentBalance = _player.currentBet;
                    }
                    _player.isOwner = data.getBoolean("11", false);
                    // Every seated player except the local one is marked as holding face-down
                    // cards. Watchers from "wP" are not marked.
                    if (!_player.uuid.Equals(User.uuid))
                    {
                        _player.isHaveCardPoker = true;
                    }
                    
                    listThongTinNguoiCho.Add(_player);
                }
            }

            // Watchers are added to the same list as seated players, so the seat lookups and
            // fillPosition treat them alike.
            EsObject[] watchPlayerInfo = ev.Parameters.getEsObjectArray("wP", null);
            if (watchPlayerInfo != null)
            {
                for (int i = 0; i < watchPlayerInfo.Length; i++)
                {
                    EsObject data = watchPlayerInfo[i];
                    Player _player = new Player();
                    _player.uuid = data.getString("5", string.Empty);
                    _player.userName = data.getString("u", string.Empty);
                    _player.money = data.getString("6", string.Empty);
                    _player.moneyUseInGame = data.getString("mU", string.Empty);
                    _player.position = data.getInteger("9", 0);
                    _player.currentBet = data.getString("cB", string.Empty);
                    _player.isOwner = data.getBoolean("11", false);
                    listThongTinNguoiCho.Add(_player);
                }
            }

            // The new list replaces GameInfo's and is aliased here, so later adds and removes
            // through _arrPlayers change both.
            GameInfo.arrPlayer = listThongTinNguoiCho;
            _arrPlayers = GameInfo.arrPlayer;
            Debug.Log("fill");
            // isSitDown is only ever set true here, when the local uuid appears anywhere in the
            // rebuilt list. A false value from before is left as it was.
            bool isCheckPlay = false;
            foreach (Player _player in _arrPlayers)
            {
                if (_player.uuid.Equals(User.uuid))
                {
                    isCheckPlay = true;
                    break;
                }
            }
            if (isCheckPlay)
            {
                isSitDown =true;
            }
            // Must run after isSitDown is updated, because fillPosition decides the empty-seat
            // look from it.
            fillPosition();
            // "cP" names whose turn it is. All turn timers are zeroed first, so only that seat
            // shows a countdown.
            EsObject currentPlayer = ev.Parameters.getEsObject("cP", null);
            if (currentPlayer != null)
            {
                string uuid = string.Empty;
                uuid = currentPlayer.getString("5", string.Empty);

                foreach (GameObject _goPlayer in arrPlayerView)
                {
                    _goPlayer.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
                }
                GameObject goPlayer = getGheFromName(uuid);
                if (goPlayer != null) {
                    // "rmT" is in milliseconds and integer-divided, so 14500 gives 14 seconds.
                    goPlayer.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = ev.Parameters.getInteger("rmT", 0) / 1000;
                }
                if (uuid.Equals(User.uuid))
                {
                    // A stack of zero or less means the player is all in. Only a message is shown
                    // and no bet control is enabled.
                    if (Convert.ToInt64(myBalance) <= 0)
                    {
                        PelviRexMess.instance.setText("Bạn đã All in, đợi để xem bài");
                    }
                    else
                    {
                        // The amount needed to match is the round's bet "mB1" minus what the
                        // player has already put in. Example: 600 − 200 = 400.
                        long curr = Convert.ToInt64(myCurrentBalance);
                        long bb = Convert.ToInt64( ev.Parameters.getString("mB1", "0"));
                        minMoneyBet = bb - curr;

                        maxMoneyBet = Convert.ToInt64(myBalance);
                        Util.Log("TIỀN maxMoneyBet " + maxMoneyBet);
                        // Nothing to match: check, raise and fold are shown. The raise minimum
                        // becomes 100 when the stack allows it; otherwise only all-in remains,
                        // with the whole stack as the amount.
                        if (minMoneyBet == 0)
                        {
                            _btnCall.SetActive(false);
                            _btnCheck.SetActive(true);
                            _btnRaise.SetActive(true);
                            _btnFold.SetActive(true);
                            if (maxMoneyBet >= 100)
                            {
                                minMoneyBet += 100;
                                resetSlider();
                            }
                            else
                            {
                                _goSliderBet.SetActive(false);
                                _btnConFirmBet.SetActive(false);
                                _btnAllIn.SetActive(true);
                                moneyBetGame = maxMoneyBet;
                            }
                        }
                        else
                        {
                            // Raising needs the match amount plus 100. Example: to match 300 with
                            // 1000 chips, 400 ≤ 1000, so the slider spans 400..1000. With only 350
                            // chips, just all-in with 350 is offered.
                            if (minMoneyBet + 100 <= maxMoneyBet)
                            {
                                minMoneyBet = minMoneyBet + 100;
                                resetSlider();
                                _btnRaise.SetActive(true);
                                _btnCall.SetActive(true);
                            }
                            else
                            {
                                _goSliderBet.SetActive(false);
                                _btnConFirmBet.SetActive(false);
                                _btnAllIn.SetActive(true);
                                moneyBetGame = maxMoneyBet;
                            }
                            _btnFold.SetActive(true);
                        }
                    }
                }


            }

            // Own hole cards are inserted directly with dealing turned off, so the restored hand
            // appears without the deal animation. Touch is disabled on them.
            int[] arrnumerCardMe = myInfo.getIntegerArray("20", null);

            if (arrnumerCardMe != null)
            {
                mePhom.GetComponent<TUPhom>().dealCardEnable = false;
                mePhom.GetComponent<TUPhom>().clearTuPhom();
                mePhom.GetComponent<TUPhom>().arrNumberCards = arrnumerCardMe;
                mePhom.GetComponent<TUPhom>().arrCardNuberBaCay = arrnumerCardMe;

                mePhom.GetComponent<TUPhom>().isDisTouch = true;
                mePhom.GetComponent<TUPhom>().insertNumber(arrnumerCardMe, true);
            }
            // A rank of 0 skips both the label and the highlighting, even though getRankOfHand has
            // a label for 0.
            int rankOfHand = myInfo.getInteger("rH", 0);
            if (rankOfHand != 0)
            {
                // update all player
                string str = getRankOfHand(rankOfHand);
                // Only the seat object named "Ghe1" that has a player gets the rank label. Every
                // other seat is left as it is.
                foreach (Player _player in _arrPlayers)
                {
                    GameObject goGhe = arrPlayerView[_player.positionNew];
                    if (goGhe.GetComponent<playView>().player != null && goGhe.name.Equals("Ghe1"))
                    {
                        goGhe.GetComponent<playView>().setRankOfHand(str);
                    }

                }
                // end update
                int clsc = communityPhom.GetComponent<TUPhom>().arrCards.Count;
                int[] arrCardShow = myInfo.getIntegerArray("rCs", null);
                GameObject cardGo = null;
                GameObject cardGo2 = null;
                int count = mePhom.GetComponent<TUPhom>().arrCards.Count;
                for (int i = 0; i < clsc; i++)
                {
                    cardGo = communityPhom.GetComponent<TUPhom>().arrCards[i];
                    cardGo.GetComponent<UIButton>().defaultColor = cardGo.GetComponent<UIButton>().defaultColor;
                }
                for (int i = 0; i < count; i++)
                {
                    cardGo = mePhom.GetComponent<TUPhom>().arrCards[i];
                    cardGo.GetComponent<UIButton>().defaultColor = cardGo.GetComponent<UIButton>().defaultColor;
                }
                // All own and board cards are reset to white first, so only the cards listed in
                // "rCs" end up tinted. "rCs" must be present whenever "rH" is nonzero.
                if (rankOfHand != 0)
                {
                    foreach (GameObject goCard in mePhom.GetComponent<TUPhom>().arrCards)
                    {
                        goCard.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
                        goCard.GetComponent<UIButton>().defaultColor = new Color32(255, 255, 255, 255);
                    }
                    foreach (GameObject goCard in communityPhom.GetComponent<TUPhom>().arrCards)
                    {
                        goCard.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
                        goCard.GetComponent<UIButton>().defaultColor = new Color32(255, 255, 255, 255);
                    }

                    // tô màu cho bài được chọn
                    for (int j = 0; j < arrCardShow.Length; j++)
                    {

                        // A card is tinted when its indexCard equals any value in "rCs". Board
                        // cards and own cards are checked separately against the same list.
                        for (int k = 0; k < clsc; k++)
                        {
                            if (communityPhom.GetComponent<TUPhom>().arrCards[k].GetComponent<TUCard>().indexCard == arrCardShow[j])
                            {
                                cardGo = communityPhom.GetComponent<TUPhom>().arrCards[k];
                                cardGo.GetComponent<UIButton>().defaultColor = new Color32(150, 212, 176, 255);
                            }
                        }
                        for (int k = 0; k < count; k++)
                        {
                            if (mePhom.GetComponent<TUPhom>().arrCards[k].GetComponent<TUCard>().indexCard == arrCardShow[j])
                            {
                                cardGo = mePhom.GetComponent<TUPhom>().arrCards[k];
                                cardGo.GetComponent<UIButton>().defaultColor = new Color32(150, 212, 176, 255);
                            }
                        }
                    }
                }
            }
        }

        // Only board cards not already shown are inserted. Example: shown 12, 30, 41 and server
        // 12, 30, 41, 7 inserts only 7, so cards are never duplicated.
        int[] _arrNumberCardOnTable = ev.Parameters.getIntegerArray("cCs", null);

        if (_arrNumberCardOnTable != null)
        {
            Vector3 vpos = new Vector3(0, 250, 0);
            List<int> _arrayCurent = new List<int>();
            foreach (GameObject _cardG in communityPhom.GetComponent<TUPhom>().arrCards)
            {
                _arrayCurent.Add(_cardG.GetComponent<TUCard>().indexCard);
            }
            List<int> arrCardDanh = new List<int>();
            foreach (int tmp in _arrNumberCardOnTable)
            {
                bool isContain = false;
                foreach (int cc in _arrayCurent)
                {
                    if (tmp == cc)
                    {
                        isContain = true;
                        break;
                    }
                }
                if (!isContain)
                {
                    arrCardDanh.Add(tmp);
                }
            }
            if (Save.isSound)
            {
                communityPhom.GetComponent<AudioSource>().Play();
            } 
            communityPhom.GetComponent<TUPhom>().insertNumber(arrCardDanh.ToArray(), false);

        }

        // Every pot is emptied before the message's pots are applied, so a pot missing from "pots"
        // stays empty after reconnecting.
        foreach (GameObject go in potMoneyS) {
            go.GetComponent<Pot>().goMoney.GetComponent<UILabel>().text = string.Empty;
            go.GetComponent<Pot>().goPot.GetComponent<PotMoney>().isInsert = false;
            go.GetComponent<Pot>().goPot.GetComponent<PotMoney>().removeAll();
        }

        // "potI" indexes potMoneyS directly and must be below its length. The stack is rebuilt
        // with increteaAniNotEffect, not the animated call used during live pot updates.
        EsObject[] arrPotInfo = ev.Parameters.getEsObjectArray("pots", null);
        if (arrPotInfo != null && arrPotInfo.Length > 0)
        {
            foreach (EsObject pot in arrPotInfo)
            {
                int potNumber = pot.getInteger("potI", 0);
                string value = pot.getString("v", string.Empty);
                Util.Log("potMoneyS [potNumber] " + potMoneyS[potNumber].GetComponent<Pot>().money);
                potMoneyS[potNumber].GetComponent<Pot>().money = value;
                potMoneyS[potNumber].GetComponent<Pot>().goMoney.GetComponent<UILabel>().text = convertMoneyNotRoundThosuand(Convert.ToInt64(value));
                UnityEngine.Debug.Log("notcall");
                potMoneyS[potNumber].GetComponent<Pot>().goPot.GetComponent<PotMoney>().increteaAniNotEffect();
            }
        }

        
        PelviRexLoadView.instance.hiddenLoading();

    }


    /// <summary>
    /// Same midpoint setup as loadElementDelay, but with prefixed min and max labels and the user
    /// name in front of the remaining balance. Runs whenever the server sends new buy-in limits.
    /// </summary>
    private void resetMua()
    {
        lblMaxBuy.text = "Tối đa: " + convertMoney(GameInfo.maxMoney.ToString());
        lblMinBuy.text = "Tối thiểu: " + convertMoney(GameInfo.minMoney.ToString());
        _goSliderMua.GetComponent<UISlider>().value = 0.5f;
        moneySendMua = (0.5f * (Convert.ToInt64(GameInfo.maxMoney) - Convert.ToInt64(GameInfo.minMoney)) + Convert.ToInt64(GameInfo.minMoney));
        lblMoneyBuyChange.text = convertMoney(Convert.ToInt64(moneySendMua).ToString());
        goTextTitleMua.GetComponent<UILabel>().text = User.userName + ": " + convertMoney((Convert.ToInt64(User.money) - Convert.ToInt64(moneySendMua)).ToString());
    }
    /// <summary>
    /// Finds the seat whose player's uuid equals the message's UserName and shows the text in that
    /// seat's chat bubble. If no seat matches, nothing is shown.
    /// </summary>
    void onPublicMessageEvent(PublicMessageEvent ev)
    {
        GameObject objPlayer = getGheFromName(ev.UserName);

        if (objPlayer != null)
        {
            objPlayer.GetComponent<playView>().goTapChat.GetComponent<TapChat>().setText(ev.Message);
        }

    }
    public GameObject panel_askFriend;
    public AsyncOperation async = null;
    public String level;
    /// <summary>
    /// Messages of six characters or fewer, and those starting with "invite", are ignored. Any
    /// other message goes to the banner.
    /// </summary>
    void onPrivateMessageEvent(PrivateMessageEvent ev)
    {
        UnityEngine.Debug.Log("sadasda asda sdas" + ev.Message);
        if (ev.Message.Length > 6)
        {
            if (!ev.Message.Substring(0, 6).Equals("invite"))
            {
                goNotify.SetActive(true);
                lbNotify.text = ev.Message;
                // Stopping by name before starting again restarts the 10-second hide timer on
                // every new message. Unity only lets StopCoroutine by name stop coroutines that
                // were started by name, so both calls must keep using the string form.
                StopCoroutine("onFinishNotify");
                StartCoroutine("onFinishNotify");
            }
        }


    }

    IEnumerator onFinishNotify()
    {
        yield return new WaitForSeconds(10f);
        goNotify.SetActive(false);
    }

    /// <summary>
    /// Removes its own subscription first, so this delayed refresh runs once per Start.
    /// </summary>
    void onFinishTuTimeU(float time, GameObject go)
    {
        this.gameObject.GetComponent<TuTimer>().onFinish -= onFinishTuTimeU;
        onUpdateGameDetail();
    }
    /// <summary>
    /// Brings the board and the turn timer up to date from values that earlier code stored in
    /// GameInfo (communityCards, uuidCurrent, remainingTime), using the same insert-only-new-cards
    /// rule as the live handlers.
    /// </summary>
    public void onUpdateGameDetail()
    {
        Util.Log("RUN onUpdateGameDetail 1");
        Vector3 vpos = new Vector3(0, 250, 0);
        if (GameInfo.communityCards != null)
        {
            int[] _arrNumberCardOnTable1 = GameInfo.communityCards;

            List<int> _arrayCurent = new List<int>();
            foreach (GameObject _cardG in communityPhom.GetComponent<TUPhom>().arrCards)
            {
                _arrayCurent.Add(_cardG.GetComponent<TUCard>().indexCard);
            }
            List<int> arrCardDanh = new List<int>();
            foreach (int tmp in _arrNumberCardOnTable1)
            {
                bool isContain = false;
                foreach (int cc in _arrayCurent)
                {
                    if (tmp == cc)
                    {
                        isContain = true;
                        break;
                    }
                }
                if (!isContain)
                {
                    arrCardDanh.Add(tmp);
                }
            }
            if (_arrNumberCardOnTable1 != null)
            {
                communityPhom.GetComponent<TUPhom>().insertNumber(arrCardDanh.ToArray(), false);

            }
            else
            {
                PelviRexMess.instance.setText("Lỗi lấy card");
            }
        }
        // An empty uuidCurrent means no turn is known yet, so no countdown is started.
        // remainingTime is in milliseconds and integer-divided into seconds.
        if (!GameInfo.uuidCurrent.Equals(string.Empty))
        {
            UnityEngine.Debug.Log("kkkkkkkkkkkkkkkkkk " + GameInfo.uuidCurrent + "va" + GameInfo.remainingTime);
            GameObject goGhe = getGheFromName(GameInfo.uuidCurrent);
            if (goGhe != null)
            {
                goGhe.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = GameInfo.remainingTime / 1000;
                
            }
        }
    }


    /// <summary>
    /// Closes the quit dialog before opening the top-up view, so the two never show together.
    /// </summary>
    public void clickNapthe()
    {
        goQuitGame.SetActive(false);

        PelviRexNapThe.instance.setShow();
    }
    /// <summary>
    /// Prepares the static UI: it moves the chat panel under this root with a neutral position and
    /// scale, fills the hotline and title, attaches the shared message, loading and top-up popups
    /// to this scene, and shows any game state text a previous message left in GameInfo.
    /// </summary>
    public void inItUI()
    {
        goChat222.transform.parent = this.gameObject.transform;
        goChat222.transform.localPosition = new Vector3(0, 0, 0);
        goChat222.transform.localScale = new Vector3(1, 1, 1);
        goChat222.SetActive(false);

        goQuitGame.SetActive(false);
        hotline.GetComponent<UILabel>().text = "HỖ TRỢ : " + User.numberSupport;
        // Any exception while building the title is ignored, leaving the label as it was.
        try
        {
            title.GetComponent<UILabel>().text = "Poker - bàn " + GameInfo.convertMoneyNum((GameInfo.betMoney / 2).ToString()) + "/" + GameInfo.convertMoney(GameInfo.betMoney.ToString());
        }
        catch (Exception eee)
        {
        }
        // The three shared popups are singletons. addTo re-parents them into this scene, so this
        // must run before any handler calls setText or showLoading.
        PelviRexMess.instance.addTo(this.gameObject);
        PelviRexLoadView.instance.addTo(this.gameObject);
        PelviRexNapThe.instance.addTo(this.gameObject);
        if (!GameInfo.gameState.Equals(string.Empty))
        {
            PelviRexMess.instance.setText(GameInfo.gameState);
        }
        // Matches the money button hidden in Start for the same charing value.
        if (User.charing.Equals("-1"))
        {
            goQuitGame.transform.GetChild(0).gameObject.SetActive(false);
        }
    }
    private void resetSliderMua()
    {

    }
    /// <summary>
    /// Resets the raise slider to its minimum and relabels the three presets at 80%, 60% and 30% of
    /// the range. Example: min 200, max 1200 gives 1000, 800 and 500, shown as "1 K", "800 $" and
    /// "500 $". Because convertMoneyRound writes moneyBetGame, the amount that remains is the one
    /// written by the call inside sliderChange.
    /// </summary>
    private void resetSlider()
    {
        _goSliderBet.GetComponent<UISlider>().value = 0;
        moneyBetGame = minMoneyBet;
        // Linear positions within the range; they must stay equal to the values set by selectMuc1,
        // selectMuc2 and selectMuc3.
        float am = 0.8f * (maxMoneyBet - minMoneyBet) + minMoneyBet;
        float ac = 0.6f * (maxMoneyBet - minMoneyBet) + minMoneyBet;
        float ab = 0.3f * (maxMoneyBet - minMoneyBet) + minMoneyBet;

        goMuc1.transform.GetChild(0).GetComponent<UILabel>().text = convertMoneyRound(am);
        goMuc2.transform.GetChild(0).GetComponent<UILabel>().text = convertMoneyRound(ac);
        goMuc3.transform.GetChild(0).GetComponent<UILabel>().text = convertMoneyRound(ab);
        // Calling sliderChange here refreshes the amount label and colour for slider value 0
        // without waiting for user input.
        sliderChange();
    }
    /// <summary>
    /// Steps by 0.1 and clamps to 1. Example: 0.95 becomes 1, the value sliderChange treats as
    /// all-in.
    /// </summary>
    public void selectAdd()
    {
        _goSliderBet.GetComponent<UISlider>().value = _goSliderBet.GetComponent<UISlider>().value + 0.1f >= 1 ? 1 : _goSliderBet.GetComponent<UISlider>().value + 0.1f;
    }
    public void selectSub()
    {
        _goSliderBet.GetComponent<UISlider>().value = _goSliderBet.GetComponent<UISlider>().value - 0.1f <= 0 ? 0 : _goSliderBet.GetComponent<UISlider>().value - 0.1f;
    }
    /// <summary>
    /// These preset fractions match the goMuc labels computed in resetSlider.
    /// </summary>
    public void selectMuc1()
    {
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
    /// <summary>
    /// Linear mapping of the buy slider onto the buy-in range. Example: min 1000, max 5000, value
    /// 0.25 gives 2000. The label then follows the thumb, raised by dichuyen.
    /// </summary>
    public void sliderChangeMuaVao()
    {
        float sliderValue = _goSliderMua.GetComponent<UISlider>().value;
        moneySendMua = (sliderValue * (Convert.ToInt64(GameInfo.maxMoney) - Convert.ToInt64(GameInfo.minMoney)) + Convert.ToInt64(GameInfo.minMoney));
        lblMoneyBuyChange.text = convertMoney(Convert.ToInt64(moneySendMua).ToString());
        goTextTitleMua.GetComponent<UILabel>().text = convertMoney((Convert.ToInt64(User.money) - Convert.ToInt64(moneySendMua)).ToString());
        goTextUserMua.GetComponent<UILabel>().text = User.userName;
        lblMoneyBuyChange.transform.localPosition = _goSliderMua.GetComponent<UISlider>().thumb.transform.localPosition + dichuyen;
    }
    /// <summary>
    /// Turns the raise slider position into an amount. Below the top, the label goes through
    /// convertMoneyRound, which also stores the rounded amount in moneyBetGame. At exactly 1 the
    /// amount is maxMoneyBet unrounded and the label reads as all-in. When max does not exceed min,
    /// only the label colour and all-in text change.
    /// </summary>
    public void sliderChange()
    {
        float sliderValue = _goSliderBet.GetComponent<UISlider>().value;
        if (maxMoneyBet > minMoneyBet)
        {
            float moneyResult = (sliderValue) * (maxMoneyBet - minMoneyBet) + minMoneyBet;
            // Example: min 300, max 2000, value 0.4 gives 980, which rounds to "1000 $" and sets
            // moneyBetGame to 1000.
            if (sliderValue == 1)
            {
                moneyBetGame = moneyResult;
            }
            else
            {
                _lbAllIn.GetComponent<UILabel>().text = convertMoneyRound(moneyResult);
            }
        }

        if (sliderValue == 1)
        {
            _lbAllIn.GetComponent<UILabel>().text = "ALL IN";
            _lbAllIn.GetComponent<UILabel>().color = Color.yellow;
        }
        else
        {
            _lbAllIn.GetComponent<UILabel>().color = new Color32(80, 5, 0, 255);
        }

    }
    /// <summary>
    /// Formats an amount for display and also stores the rounded value in moneyBetGame as a side
    /// effect, so calling it changes what the next bet action sends. Below 1000 it rounds to
    /// hundreds, tens or units depending on size; above that it uses one decimal with a K, M or B
    /// suffix.
    /// </summary>
    private string convertMoneyRound(float moneyRate)
    {
        string me = string.Empty;
        float mr = 1;
        Debug.Log("clgt " + moneyRate);
        if (moneyRate < 1000)
        {
            donvi = 1;
            nameDonvi = " $";
            if (moneyRate >= 100)
            {
                // Example: 980 gives Math.Round(9.8) × 100 = 1000; 45 gives 50 through the tens
                // branch.
                mr = (float)Math.Round((moneyRate / 100)) * 100;
            }
            else if (moneyRate >= 10)
            {
                mr = (float)Math.Round((moneyRate / 10)) * 10;
            }
            else
            {
                mr = (float)Math.Round(moneyRate);
            }
        }
        else if (moneyRate >= 1000 && moneyRate < 1000000)
        {
            donvi = 1000;
            nameDonvi = " K";
            // Example: 1234 gives 1.2 with the K suffix, and moneyBetGame becomes about 1200.
            mr = (float)Math.Round(moneyRate / 1000, 1);
        }
        else if (moneyRate >= 1000000 && moneyRate < 1000000000)
        {
            donvi = 1000000;
            nameDonvi = " M";
            mr = (float)Math.Round(moneyRate / 1000000, 1);
        }
        else if (moneyRate >= 1000000000)
        {
            donvi = 1000000000;
            nameDonvi = " B";
            mr = (float)Math.Round(moneyRate / 1000000000, 1);
        }
        moneyBetGame = mr * donvi;
        me = mr + nameDonvi;
        Debug.Log("ket qua " + mr * donvi);
        return me;

    }
    /// <summary>
    /// Same suffixes as convertMoneyRound, but values under 1000 are kept exact and moneyBetGame is
    /// not touched. Pot labels use this so they do not disturb the pending bet.
    /// </summary>
    private string convertMoneyNotRoundThosuand(float moneyRate)
    {
        string me = string.Empty;
        float mr = 1;
        Debug.Log("clgt " + moneyRate);
        if (moneyRate < 1000)
        {
            donvi = 1;
            nameDonvi = " $";
            mr = moneyRate;
        }
        else if (moneyRate >= 1000 && moneyRate < 1000000)
        {
            donvi = 1000;
            nameDonvi = " K";
            mr = (float)Math.Round(moneyRate / 1000, 1);
        }
        else if (moneyRate >= 1000000 && moneyRate < 1000000000)
        {
            donvi = 1000000;
            nameDonvi = " M";
            mr = (float)Math.Round(moneyRate / 1000000, 1);
        }
        else if (moneyRate >= 1000000000)
        {
            donvi = 1000000000;
            nameDonvi = " B";
            mr = (float)Math.Round(moneyRate / 1000000000, 1);
        }
        me = mr + nameDonvi;
        Debug.Log("ket qua " + mr * donvi);
        return me;

    }
    /// <summary>
    /// Only shows the slider and confirm button. Nothing is sent until clickConfimBet.
    /// </summary>
    public void clickRaise()
    {
        _btnRaise.SetActive(false);
        _btnConFirmBet.SetActive(true);
        _goSliderBet.SetActive(true);
    }
    /// <summary>
    /// The loading view stays up until a reply hides it. A confirmed buy-in comes back as cmd 118,
    /// which then sends sitDown for the remembered seat.
    /// </summary>
    public void sendMuaVao()
    {
        PelviRexLoadView.instance.showLoading();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.muaVaoBanPoker(GameInfo.zoneID, GameInfo.roomID, moneySendMua));
    }
    /// <summary>
    /// Sends the current moneyBetGame with the action code this button uses. The controls are reset
    /// before sending, so a second tap cannot resend while the loading view is up.
    /// </summary>
    public void clickConfimBet()
    {
        _btnRaise.SetActive(true);
        _goSliderBet.SetActive(false);
        _btnConFirmBet.SetActive(false);
        PelviRexLoadView.instance.showLoading();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.playPoker(GameInfo.zoneID, GameInfo.roomID, 9, moneyBetGame));
    }
    /// <summary>
    /// Call, fold and check each pass their own action code to playPoker. Each also sends whatever
    /// moneyBetGame currently holds.
    /// </summary>
    public void clickCall()
    {
        PelviRexLoadView.instance.showLoading();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.playPoker(GameInfo.zoneID, GameInfo.roomID, 0, moneyBetGame));
    }
    public void clickFold()
    {
        PelviRexLoadView.instance.showLoading();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.playPoker(GameInfo.zoneID, GameInfo.roomID, 3, moneyBetGame));
    }
    public void clickCheck()
    {
        PelviRexLoadView.instance.showLoading();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.playPoker(GameInfo.zoneID, GameInfo.roomID, 2, moneyBetGame));
    }
    /// <summary>
    /// Sends the card numbers that the own-cards group reports as selected.
    /// </summary>
    public void danhBai()
    {
        int[] arrCardPush = mePhom.GetComponent<TUPhom>().getArrCardPush();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.danhBai(arrCardPush, GameInfo.zoneID, GameInfo.roomID));
    }
    public void boLuot()
    {
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.boLuot(GameInfo.roomID, GameInfo.zoneID));
    }
    /// <summary>
    /// Sets isQuitGame before sending, so the JoinRoomEvent that follows the quit loads SelectZone.
    /// </summary>
    public void quytGame()
    {
        goQuitGame.SetActive(false);
        PelviRexLoadView.instance.showLoading();
        isQuitGame = true;
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.quitGame(GameInfo.zoneID, GameInfo.roomID));
    }
    /// <summary>
    /// Routes a plugin message by plugin name: login-again replies go back to the socket and stop
    /// here; "NodePlugin" goes to handlePocker; lucky-cycle and remittance replies are handled
    /// inline. The friend-request check at the end runs for every other message, whatever the
    /// plugin.
    /// </summary>
    void onPluginMessageEvent(PluginMessageEvent ev)
    {
        Util.Log("PLUGIN NAME " + ev.PluginName);
        Util.Log("onPluginMessageEvent " + ev.Parameters);
        EsObject esObj = ev.Parameters;
        string pluginName = ev.PluginName;
        // 7777 is the fallback when "cmd" is missing. No branch here or in handlePocker matches
        // it.
        int cmd = ev.Parameters.getInteger("cmd", 7777);

        // Only a login-again reply whose "l" is "ok" returns early. Every other message also
        // reaches the friend-request check below.
        if(ev.PluginName.Equals("LaGenteACB") && ev.Parameters.getString("l", null) != null && ev.Parameters.getString("l").Equals("ok") ){
            goSocket.GetComponent<PelviRexSocket>().handleLoginAgain(ev);
            return;
        }else if (pluginName.Equals("NodePlugin"))
        {
            handlePocker(ev);
        }
        else if (pluginName.Contains("LuckyCyclePlugin"))
        {

            PelviRexLoadView.instance.hiddenLoading();
            // The lucky-cycle button is enabled again only when packs arrive. Otherwise it stays
            // disabled after clickVQGD.
            if (cmd == 706)
            {
                GameInfo.arrPacks = esObj.getEsObjectArray("packs", null);
                if (GameInfo.arrPacks != null)
                {
                    btVqgd.GetComponent<BoxCollider>().enabled = true;
                    pf_VongQuayGiaiDen.SetActive(true);
                }
            }
            else if (cmd == 91)
            {

                // Broadcasts sent by the local user are not echoed back onto their own banner.
                if (!User.userName.Equals(ev.Parameters.getString("u", string.Empty)))
                {
                    goNotify.SetActive(true);
                    lbNotify.text = ev.Parameters.getString("m", string.Empty);
                    StopCoroutine("onFinishNotify");
                    StartCoroutine("onFinishNotify");
                }

            }
        }
        else if (pluginName.Equals("RemittancePlugin"))
        {
            if (cmd == 91)
            {
                string name = ev.Parameters.getString("102", string.Empty);

                string toName = ev.Parameters.getString("104", string.Empty);
                string beforeBalance = ev.Parameters.getString("105", string.Empty);
                string afterBalance = ev.Parameters.getString("106", string.Empty);
                string balanceTransfer = ev.Parameters.getString("107", string.Empty);
                string feeTransfer = ev.Parameters.getString("108", string.Empty);
                // Only a transfer addressed to the local user is shown. The displayed amount comes
                // from field "108", and the new balance from "106" replaces User.money.
                if (toName.Equals(User.userName))
                {

                    gO_ChuyenThanhCong.SetActive(true);
                    gO_ChuyenThanhCong.transform.GetChild(1).transform.GetChild(3).GetComponent<UILabel>().text = "Bạn nhận được " + Save.convertMoney(feeTransfer) + " từ " + name + ". \n Chúc bạn chơi game vui vẻ.";
                    // The balance is also copied to the matching player and to seat 0's money
                    // label, which is where fillPosition places the local player.
                    User.money = afterBalance;
                    foreach (Player _player in _arrPlayers)
                    {
                        if (_player.userName.Equals(User.userName))
                        {
                            _player.money = afterBalance;
                            arrPlayerView[0].GetComponent<playView>().setTextMoney(afterBalance);
                            break;
                        }
                    }


                }
            }
        }

        
        // Key "1" is checked for every message. Requests 34 and 35 from the local user's own name
        // are ignored.
        if (esObj.variableExists("1"))
        {

            int request = esObj.getInteger("1", 0);

            if (request == 34)
            {

                if (esObj.variableExists("3"))
                {
                    // Shows the friend-request popup with the sender's name; showSelf is given the
                    // same name.
                    if (!esObj.getString("3").Equals(User.userName))
                    {
                        panel_askFriend.transform.GetChild(0).GetComponent<UILabel>().text = "Bạn đã nhận được lời mời kết bạn từ " + esObj.getString("3", string.Empty);
                        panel_askFriend.GetComponent<popRequireFriends>().showSelf(esObj.getString("3"));
                    }
                }


            }
            else if (request == 35)
            {
                if (esObj.variableExists("3"))
                {
                    if (!esObj.getString("3", string.Empty).Equals(User.userName))
                    {
                        PelviRexMess.instance.setText(esObj.getString("3", string.Empty) + " đã hủy kết bạn với bạn");
                    }
                }


            }
        }

       
    }


    /// <summary>
    /// New hand: it clears pot labels and the board, then deals the local player's own cards from
    /// "20" with animation. Every other seated player's face-down group deals from the same fixed
    /// two-value array with _isBaCay set. Rank labels and revealed cards from the previous hand are
    /// hidden.
    /// </summary>
    private void onGetPoker(PluginMessageEvent ev)
    {
        Util.Log("RUN onGetPoker 1");

        isPlaying = true;
        _btnCheck.SetActive(false);
        foreach (GameObject go in potMoneyS) {
            go.GetComponent<Pot>().goMoney.GetComponent<UILabel>().text = string.Empty;
        }

        communityPhom.GetComponent<TUPhom>().clearTuPhom();

        foreach (Player me in _arrPlayers)
        {
            if (me.uuid.Equals(User.uuid))
            {
                // Only the local player's cards come from the message.
                int[] arrNumberCardInHand = ev.Parameters.getIntegerArray("20");
                mePhom.GetComponent<TUPhom>().clearTuPhom();
                mePhom.GetComponent<TUPhom>().arrNumberCards = arrNumberCardInHand;
                mePhom.GetComponent<TUPhom>().arrCardNuberBaCay = arrNumberCardInHand;
                mePhom.GetComponent<TUPhom>().isDisTouch = true;
                mePhom.GetComponent<TUPhom>().dealCard();
                GameObject goGhe = getGheFromName(me.uuid);
                if (goGhe != null)
                {
                    goGhe.GetComponent<playView>().hideRankOfHand();
                }
            }
            else
            {
                // Players without a seat view get no cards and are not marked as holding cards.
                GameObject ghe = getGheFromName(me.uuid);
                if (ghe != null)
                {
                    int[] arr = { 1, 2 };

                    me.isHaveCardPoker = true;
                    ghe.GetComponent<playView>().goCardPoker.GetComponent<TUPhom>().arrNumberCards = arr;
                    ghe.GetComponent<playView>().goCardPoker.GetComponent<TUPhom>().clearTuPhom();
                    ghe.GetComponent<playView>().goCardPoker.GetComponent<TUPhom>()._isBaCay = true;
                    ghe.GetComponent<playView>().goCardPoker.GetComponent<TUPhom>().dealCard();

                    ghe.GetComponent<playView>().hideRankOfHand();
                    ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().clearTuPhom();
                }

            }
        }

    }

    /// <summary>
    /// Adds newly revealed board cards for the next betting round. Cards already on the table are
    /// skipped. A missing "cCs" shows an error message instead.
    /// </summary>
    private void onCommunityCards(PluginMessageEvent ev)
    {
        Util.Log("RUN onCommunityCards 1");
        Vector3 vpos = new Vector3(0, 250, 0);
        int[] _arrNumberCardOnTable2 = ev.Parameters.getIntegerArray("cCs", null);

        List<int> _arrayCurent = new List<int>();
        foreach (GameObject _cardG in communityPhom.GetComponent<TUPhom>().arrCards)
        {
            _arrayCurent.Add(_cardG.GetComponent<TUCard>().indexCard);
        }
        List<int> arrCardDanh = new List<int>();
        // "?? new int[0]" lets the comparison loop run safely when "cCs" is missing; the null case
        // is reported just below.
        foreach (int tmp in _arrNumberCardOnTable2 ?? new int[0])
        {
            bool isContain = false;
            foreach (int cc in _arrayCurent)
            {
                if (tmp == cc)
                {
                    isContain = true;
                    break;
                }
            }
            if (!isContain)
            {
                arrCardDanh.Add(tmp);
            }
        }
        if (_arrNumberCardOnTable2 != null)
        {
            if (GameInfo.enableSound)
            {
                communityPhom.GetComponent<AudioSource>().Play();
            }
            communityPhom.GetComponent<TUPhom>().insertNumber(arrCardDanh.ToArray(), false);
        }
        else
        {
            PelviRexMess.instance.setText("Lỗi lấy card");
        }
    }
    /// <summary>
    /// Dispatches table messages on "cmd". Cases 100 to 105 only hide the loading view, which ends
    /// the wait started by a button action. Most others hide it too and then call a handler.
    /// Unknown codes are ignored.
    /// </summary>
    private void handlePocker(PluginMessageEvent ev)
    {
        EsObject esObj = ev.Parameters;
        int cmd = esObj.getInteger("cmd", 7777);
        // Sub-code used only by case 111 to tell joins, leaves, stand-ups and out-of-money apart.
        string re = esObj.getString("28", string.Empty);
        switch (cmd)
        {
            // Cases 29, 31 and 32 keep GameInfo.listBanTrongPhong in step: update, add and remove.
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
            // Only User.money changes; no label is refreshed here.
            case 47:
                User.money = ev.Parameters.getString("6", string.Empty);
                break;
            case 91:
                if (!User.userName.Equals(ev.Parameters.getString("u", string.Empty)))
                {
                    goNotify.SetActive(true);
                    lbNotify.text = ev.Parameters.getString("m", string.Empty);
                    StopCoroutine("onFinishNotify");
                    StartCoroutine("onFinishNotify");
                }
                break;
            case 125:
                handelePluginReconnect(ev);
                break;
            // A player who reconnected is matched by user name, and only their uuid is replaced,
            // so later uuid lookups find them again.
            case 128:
                string usernameReconect = ev.Parameters.getString("u", string.Empty);
                foreach (Player _pl in _arrPlayers)
                {
                    if (_pl.userName.Equals(usernameReconect))
                    {


                        _pl.uuid = ev.Parameters.getString("5", string.Empty);
                        break;
                    }
                }
                break;
            case 100:
                Util.Log(" ===> RAISE ");
                PelviRexLoadView.instance.hiddenLoading();
                break;
            case 101:

                Util.Log(" ===> FOLD");
                PelviRexLoadView.instance.hiddenLoading();
                break;
            case 102:
                Util.Log(" ====> CHECK ");
                PelviRexLoadView.instance.hiddenLoading();
                break;
            case 103:
                Util.Log("=====> ALL_IN");
                PelviRexLoadView.instance.hiddenLoading();
                break;
            case 104:
                Util.Log("=====>> SIT");
                PelviRexLoadView.instance.hiddenLoading();
                break;
            case 105:
                Util.Log(" ====>> CALL");
                PelviRexLoadView.instance.hiddenLoading();
                break;
            case 106:
                Util.Log("UPDATE_HAND - quan bài trên tay");
                PelviRexLoadView.instance.hiddenLoading();
                onGetPoker(ev);
                break;
            case 107:
                Util.Log("UPDATE_POT: update pot sau moi vong");
                PelviRexLoadView.instance.hiddenLoading();
                onUpdatePot(ev);
                break;
            case 108:
                Util.Log("WAITING_FOR_DEAL: chuan bi chia bai");
                PelviRexLoadView.instance.hiddenLoading();
                onWaiting(ev);
                break;
            case 109:
                Util.Log("UPDATE_GAME_INFO: update thong tin van choi");
                PelviRexLoadView.instance.hiddenLoading();
                onUpdateGameInfo(ev);
                break;
            case 110:
                Util.Log("TURN: doi turn cho nguoi choi khac");
                PelviRexLoadView.instance.hiddenLoading();
                onPlayerHaveIsTurn(ev);
                break;
            case 111:
                Util.Log("PLAYER_LIST_CHANGED: thay doi nguoi choi trong phong");
                PelviRexLoadView.instance.hiddenLoading();

                // Sub-codes 1 and 2 add a player, 3 and 4 remove one, 5 is a stand-up and 6 is a
                // removal for lack of money. Other values do nothing.
                if (re.Equals("2"))
                {
                    onPlayerJoinRoom(ev);
                }
                else if (re.Equals("1"))
                {
                    onPlayerJoinRoom(ev);
                }
                else if (re.Equals("3"))
                {
                    onPlayerLeaveRoom(ev);
                }
                else if (re.Equals("4"))
                {
                    onPlayerLeaveRoom(ev);
                }
                else if (re.Equals("5"))
                {
                    onPlayerStandUp(ev);
                }
                else if (re.Equals("6"))
                {
                    onPlayerNoMoney(ev);
                }

                break;
            case 112:
                Util.Log("DEVIDE_MONEY_IN_POT: chia tiền trong pot");
                PelviRexLoadView.instance.hiddenLoading();
                onDeviceMoneyInPot(ev);
                break;
            case 113:
                Util.Log("NEW_ROUND sang vong moi");
                PelviRexLoadView.instance.hiddenLoading();
                onCommunityCards(ev);
                break;
            case 114:
                Util.Log("UPDATE_GAME: cap nhat trang thai game ");
                PelviRexLoadView.instance.hiddenLoading();
                onUpdateGame(ev);
                // onUpdateGame has just replaced GameInfo.arrPlayer with a new list, so the alias
                // must be refreshed before fillPosition reseats everyone.
                _arrPlayers = GameInfo.arrPlayer;
                fillPosition();
                foreach (GameObject _goPlayer in arrPlayerView)
                {
                    _goPlayer.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
                }
                // The countdown needs both a known current uuid and a "cP" object in this message.
                // All timers were already zeroed above.
                if (!GameInfo.uuidCurrent.Equals(string.Empty) && esObj.getEsObject("cP", null) !=null)
                {
                    Util.Log("kkkkkkkkkkkkkkkkkk " + GameInfo.uuidCurrent + "  va " + GameInfo.remainingTime);
                    GameObject goGhe = getGheFromName(GameInfo.uuidCurrent);
                    if (goGhe != null)
                    {
                        Util.Log("CURRENT CHAY TIME != null " + goGhe.name);
                        // The seconds value is applied after a 0.1-second wait by
                        // RunprocessShitdown, not immediately.
                        StartCoroutine(RunprocessShitdown(goGhe, GameInfo.remainingTime / 1000));
                        
                    }
                    else
                    {
                        Util.Log("GHE CURRENT NULL");
                    }
                }
                else { Util.Log("kkkkkkkkkkkkkkkkkk === 0"); }

                break;
            case 115:
                Util.Log("FINISH_GAME");
                PelviRexLoadView.instance.hiddenLoading();
                onMatchEnd(ev);
                break;
            case 116:
                Util.Log("UPDATE_RANK_OF_HAND: cap nhat rank poker hand");
                PelviRexLoadView.instance.hiddenLoading();
                onRankOfHand(ev);
                break;
            case 117:
                GameInfo.maxMoney = ev.Parameters.getString("MM");
                GameInfo.minMoney = ev.Parameters.getString("mM");
                resetMua();
                break;
            // Handles the buy-in confirmation. For the local player it hides the buy panel, stores
            // the new table chips from "mU" and sends sitDown for the seat chosen in clickSitDown.
            case 118:
                Util.Log("THONG TIN CUA TOI -- add vafo mang player");
                PelviRexLoadView.instance.hiddenLoading();
                EsObject myInfo = esObj.getEsObject("p");
                Player _player = new Player();
                _player.uuid = myInfo.getString("5", string.Empty);
                _player.userName = myInfo.getString("u", string.Empty);
                _player.money = myInfo.getString("6", string.Empty);
                _player.position = myInfo.getInteger("9", 0);
                _player.currentBet = myInfo.getString("cB", string.Empty);
                _player.isOwner = myInfo.getBoolean("11", false);

                if (myInfo.getString("5", string.Empty).Equals(User.uuid))
                {
                    goUserMua.SetActive(false);
                    isEnoughMoney = true;
                    moneyUseInGame = Convert.ToInt64( myInfo.getString("mU"));
                    // This completes the sequence clickSitDown → sendMuaVao → cmd 118 → sitDown.
                    goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.sitDown(GameInfo.zoneID, GameInfo.roomID, indexWhenBuy));

                }
                break;
            case 16:
                int state = ev.Parameters.getInteger("15");

                // State 2 also triggers a pingPong message before the state text is updated.
                if (state == 2)
                {
                    Util.Log("SEND PING PONG");
                    goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.pingPong(GameInfo.zoneID, GameInfo.roomID));
                }

                onGameState(ev);

                break;
            case 4:
                PelviRexLoadView.instance.hiddenLoading();
                onError(ev);
                break;
            case 5:
                onQuitGame(ev);
                break;
            case 14:
                PelviRexLoadView.instance.hiddenLoading();
                onPlayerLeaveRoom(ev);
                break;
            case 15:
                PelviRexLoadView.instance.hiddenLoading();
                onPlayerJoinRoom(ev);
                break;
            // Both cases join the zone and room given in "1" and "2". Case 121 also clears the
            // stored old zone and room to -1 and sets isQuitGame, so the resulting JoinRoomEvent
            // leaves for SelectZone.
            case 120:
                goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZoneNew(ev.Parameters.getInteger("1", 0), ev.Parameters.getInteger("2", 0)));
                break;
            case 121:
                GameInfo.zoneIDOld = -1;
                GameInfo.roomIDOld = -1;
                isQuitGame = true;
                goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZoneNew(ev.Parameters.getInteger("1", 0), ev.Parameters.getInteger("2", 0)));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Applies table-list changes to GameInfo.listBanTrongPhong, matching tables on their "3"
    /// field. Type 29 updates field "4", type 32 removes the first match, and type 31 appends the
    /// "data" object.
    /// </summary>
    private void updateRoom(PluginMessageEvent ev, int type)
    {
        if (type == 29)
        {
            int slotID = ev.Parameters.getInteger("3", 0);
            for (var i = 0; i < GameInfo.listBanTrongPhong.Count; i++)
            {
                EsObject obj = GameInfo.listBanTrongPhong[i];
                if (obj.getInteger("3") == slotID)
                {
                    obj.setInteger("4", ev.Parameters.getInteger("4", 0));
                    GameInfo.listBanTrongPhong[i] = obj;
                    break;
                }
            }
        }
        else if (type == 32)
        {
            Util.Log("XOA BAN NHE");
            int slotID = ev.Parameters.getInteger("3");
            for (var i = 0; i < GameInfo.listBanTrongPhong.Count; i++)
            {
                EsObject obj = GameInfo.listBanTrongPhong[i];
                if (obj.getInteger("3") == slotID)
                {
                    // Removing inside the indexed loop is safe because the loop breaks straight
                    // after.
                    GameInfo.listBanTrongPhong.Remove(obj);
                    break;
                }
            }
        }
        else if (type == 31)
        {
            EsObject esoBall = ev.Parameters.getEsObject("data", null);
            GameInfo.listBanTrongPhong.Add(esoBall);
        }

    }

    /// <summary>
    /// Sets the seat's countdown after 0.1 seconds. The null check covers a seat destroyed during
    /// the wait.
    /// </summary>
    private IEnumerator RunprocessShitdown(GameObject ghe, int time)
    {
        yield return new WaitForSeconds(0.1f);
        if (ghe != null)
        {
            ghe.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = time;
        }
    }
    /// <summary>
    /// Turns slot state "15" into a text stored in GameInfo.gameState, which inItUI shows the next
    /// time the scene starts. Values without a case leave the previous text.
    /// </summary>
    private void onGameState(PluginMessageEvent ev)
    {
        EsObject esObj = ev.Parameters;
        int slotState = esObj.getInteger("15", 0);
        switch (slotState)
        {
            case 1:
                GameInfo.gameState = "Chờ người chơi.";
                break;
            case 2:
                GameInfo.gameState = "Chờ người chơi sẵn sàng.";
                break;
            case 3:
                GameInfo.gameState = "Chờ chủ bàn bắt đầu.";
                break;
            case 4:
                GameInfo.gameState = "Bàn đang chơi.";
                break;
            case 5:
                GameInfo.gameState = "Bàn chơi đang kết thúc.";
                break;
            case 6:
                GameInfo.gameState = "Chia bài";
                break;
            case 13:
                GameInfo.gameState = "Đang xếp";
                break;
        }

    }
    /// <summary>
    /// Rebuilds the seat views from _arrPlayers. Every seat is emptied, server positions are
    /// copied, and if the local player sits at a nonzero position, all positions are rotated by the
    /// same offset so the local player ends at index 0. Then players are placed and pending bets
    /// shown.
    /// </summary>
    private void fillPosition()
    {
        // Reset to 0, so a local player who is not in the list causes no rotation.
        myPositon = 0;
        
        foreach (GameObject _goGhe in arrPlayerView)
        {
            _goGhe.GetComponent<playView>().player = null;
            _goGhe.GetComponent<playView>().bg_ghe.SetActive(false);
        }
        // positionNew is recomputed from position on every call, so repeated calls never rotate
        // twice.
        foreach (Player pl in _arrPlayers)
        {
            pl.positionNew = pl.position;
        }
        foreach (Player _player in _arrPlayers)
        {
            if (_player.uuid.Equals(User.uuid))
            {
                myPositon = _player.positionNew;
                break;
            }
        }
        int dich = 0;
        if(myPositon != 0)
        {
            // Example with 9 seats and the local player at 3: the offset is 6, the local player
            // moves to 0 and a player at 5 moves to 11 − 9 = 2.
            dich = arrPlayerView.Length - myPositon;
            foreach (Player pl in _arrPlayers)
            {
                int positionNewA = pl.positionNew + dich;
                // One subtraction is enough only while every position is below the seat count.
                if(positionNewA >= arrPlayerView.Length)
                {
                    positionNewA -= arrPlayerView.Length;
                }
                pl.positionNew = positionNewA;
            }
        }
        
        // When the local player is seated, every seat first gets a background and loses its invite
        // button. Occupied seats then have the background hidden again below.
        foreach (GameObject _goGhe in arrPlayerView)
        {
            if (isSitDown)
            {
                _goGhe.GetComponent<playView>().goMoiChoi.SetActive(false);
                _goGhe.GetComponent<playView>().bg_ghe.SetActive(true);

            }
        }
        foreach (Player _player in _arrPlayers)
        {
            GameObject _goGhe = arrPlayerView[_player.positionNew];
            _goGhe.GetComponent<playView>().player = _player;
            
            _goGhe.GetComponent<playView>().bg_ghe.SetActive(false);
            // A bet of "" or "0" is not drawn.
            if (!_player.currentBet.Equals(string.Empty) & !_player.currentBet.Equals("0"))
            {
                _goGhe.GetComponent<playView>().setMoneybet(_player.currentBet);
            }
        }

        // The local player's cards are shown in mePhom, so the face-down group on their own seat
        // is cleared.
        if (arrPlayerView[0].GetComponent<playView>().player != null && arrPlayerView[0].GetComponent<playView>().player.uuid == User.uuid)
        {
            arrPlayerView[0].GetComponent<playView>().goCardPoker.GetComponent<TUPhom>().clearTuPhom();
        }
        
    }
    void Update()
    {
    }
    /// <summary>
    /// Compares the two Player references, not their contents.
    /// </summary>
    bool isNotFour(Player n, Player m)
    {
        return n != m;
    }
    /// <summary>
    /// Clears each occupied seat's bet, rank, chat bubble and state text, and restores its user
    /// name label, before the next deal.
    /// </summary>
    private void onWaiting(PluginMessageEvent ev)
    {
        int timeWaiting = ev.Parameters.getInteger("t", 5000);
        foreach (GameObject _goGhe in arrPlayerView)
        {
            if (_goGhe.GetComponent<playView>().player != null)
            {
                _goGhe.GetComponent<playView>().hideMoneybet();
                 _goGhe.GetComponent<playView>().setRankOfHand(string.Empty);
                _goGhe.GetComponent<playView>().setTextChat(string.Empty);
                _goGhe.GetComponent<playView>().setGameState(string.Empty);
                 _goGhe.GetComponent<playView>().username.text = _goGhe.GetComponent<playView>().player.userName;
            }

        }
    }

    /// <summary>
    /// Formats with thousands separators in the invariant culture and appends " $". Example:
    /// "1234567" gives "1,234,567 $". The "0,0" pattern pads to two digits ("5" becomes "05"), so
    /// two-character results are parsed back to drop the padding. An empty string is returned
    /// unchanged; non-numeric text throws from Convert.ToInt64.
    /// </summary>
    private string convertMoney(string value)
    {
        if (!value.Equals(string.Empty))
        {
            string mone = Convert.ToInt64(value).ToString("0,0", System.Globalization.CultureInfo.InvariantCulture);
            if (mone.Length == 2)
            {
                mone = Convert.ToInt32( mone) + string.Empty;
            }
            return mone + " $";
        }
        return value;
    }

    /// <summary>
    /// Same grouping as convertMoney, but without the suffix and without removing the two-digit
    /// padding, so "5" gives "05".
    /// </summary>
    private string convertMoney2(string value)
    {
        return Convert.ToInt64(value).ToString("0,0", System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Only states 4 and 5 change isPlaying. The other listed states do nothing.
    /// </summary>
    private void onStatusGame(PluginMessageEvent ev)
    {
        int slotState = ev.Parameters.getInteger("15", 0);
        switch (slotState)
        {
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                isPlaying = true;
                break;
            case 5:
                isPlaying = false;
                break;
        }
    }
    /// <summary>
    /// Sets Save.isBack before leaving. A result "r" of "World" goes straight to SelectZone.
    /// Otherwise the table list "7" replaces GameInfo.listBanTrongPhong before the scene loads. If
    /// "7" is missing, nothing changes and no scene is loaded.
    /// </summary>
    private void onQuitGame(PluginMessageEvent ev)
    {
        Save.isBack = true;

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
                foreach (EsObject esoPhong in GameInfo.arrPhong)
                {
                    GameInfo.listBanTrongPhong.Add(esoPhong);
                }
                Application.LoadLevel("SelectZone");
            }
        }

    }
    /// <summary>
    /// Adds the player described in "p" and reseats everyone. "p" must be present, since its fields
    /// are read without a null check.
    /// </summary>
    private void onPlayerJoinRoom(PluginMessageEvent ev)
    {
        Util.Log("=== >> CO NGUOI JOIN PHONG");
        EsObject data = ev.Parameters.getEsObject("p", null);
        if (data.getString("5", string.Empty).Equals(User.uuid))
        {
            gobtnChat.SetActive(true);
        }
        Player player = new Player();
        player.uuid = data.getString("5", string.Empty);
        player.userName = data.getString("u", string.Empty);
        player.money = data.getString("6", string.Empty);
        player.moneyUseInGame = data.getString("mU", string.Empty);
        // Position defaults to 4 when "9" is missing.
        player.position = data.getInteger("9", 4);
        player.currentBet = data.getString("cB", string.Empty);
        player.stringState = data.getString("16", string.Empty);
        player.isOwner = data.getBoolean("11", false);
        player.avatar = "gp_bg_player";
        _arrPlayers.Add(player);
        

        // Must be set before fillPosition so the seat backgrounds reflect that the local player is
        // now seated.
        if (player.uuid.Equals(User.uuid))
        {
            Util.Log("NGUOI NGOI XUONG LA TOI 1");
            isSitDown = true;
        }
        fillPosition();
        
    }
    /// <summary>
    /// Only acts after quytGame or cmd 121 set isQuitGame. The flag is cleared first, so one join
    /// triggers one scene change.
    /// </summary>
    void onJoinRoomEvent(JoinRoomEvent ev)
    {

        if (isQuitGame)
        {
            isQuitGame = false;
            Application.LoadLevel("SelectZone");
        }
    }
    /// <summary>
    /// Empties the seat of the player in "p", removes them from the list and, when it is the local
    /// player, marks them unseated and shows invite buttons on every empty seat. fillPosition is
    /// not called here, so the other seats keep their current placement.
    /// </summary>
    private void onPlayerStandUp(PluginMessageEvent ev)
    {
        string uuidStandUp = ev.Parameters.getEsObject("p").getString("5", string.Empty);
        Util.Log("NGUOI dung len " + uuidStandUp);
        GameObject gheNgoi = getGheFromName(uuidStandUp);
        if (gheNgoi != null)
        {
            gheNgoi.GetComponent<playView>().player = null;
            gheNgoi.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().clearTuPhom();
            gheNgoi.GetComponent<playView>().goCardPoker.GetComponent<TUPhom>().clearTuPhom();
            gheNgoi.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
        }
        foreach (Player _player in _arrPlayers)
        {
            if (_player.uuid.Equals(uuidStandUp))
            {

                if (uuidStandUp.Equals(User.uuid))
                {
                    myPositon = _player.position;
                    isSitDown = false;
                }

                // Removing during foreach is safe only because the loop breaks right after;
                // continuing would invalidate the enumerator.
                _arrPlayers.Remove(_player);

                break;
            }
        }

        // Runs only for the local player's own stand-up.
        if (!isSitDown && User.uuid.Equals(uuidStandUp))
        {
            foreach (GameObject _goGhe in arrPlayerView)
            {
                if (_goGhe.GetComponent<playView>().player == null)
                {
                    _goGhe.GetComponent<playView>().gameObject.SetActive(true);
                    _goGhe.GetComponent<playView>().bg_ghe.SetActive(false);
                    _goGhe.GetComponent<playView>().goMoiChoi.SetActive(true);
                }
                else
                {
                    _goGhe.GetComponent<playView>().bg_ghe.SetActive(true);
                }
            }
        }


    }
    /// <summary>
    /// Clears the leaving player's seat, removes them and reseats everyone. A further cleanup runs
    /// 1.5 seconds later through onFinishRemoveCard, so cards that arrive during that time are
    /// cleared too. For the local player it also clears own cards and stores "mU" as table chips.
    /// </summary>
    private void onPlayerLeaveRoom(PluginMessageEvent ev)
    {

        Util.Log("CO NGUOI ROI PHONG");
        string uuidLeaveRom = ev.Parameters.getEsObject("p").getString("5", string.Empty);
        if (uuidLeaveRom.Equals(User.uuid))
        {
           gobtnChat.SetActive(false);
        }
        GameObject gheNgoi = getGheFromName(uuidLeaveRom);

        if (User.uuid.Equals(uuidLeaveRom))
        {
            isSitDown = false;
            moneyUseInGame =Convert.ToInt64( ev.Parameters.getEsObject("p").getString("mU","0"));
            mePhom.GetComponent<TUPhom>().clearTuPhom();
        }
        // A player without a seat view is not removed from the list here, but fillPosition still
        // runs.
        if (gheNgoi != null)
        {
            gheNgoi.GetComponent<playView>().player = null;
            gheNgoi.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().clearTuPhom();
            gheNgoi.GetComponent<playView>().goCardPoker.GetComponent<TUPhom>().clearTuPhom();
            gheNgoi.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;

            foreach (Player _player in _arrPlayers)
            {
                if (_player.uuid.Equals(uuidLeaveRom))
                {
                    _arrPlayers.Remove(_player);

                    break;
                }
            }
            // The handler removes its own subscription, so each timer start clears the seat once.
            TuTimer.instance(gheNgoi).Begin(1.5f);
            gheNgoi.GetComponent<TuTimer>().onFinish += onFinishRemoveCard;

        }
        fillPosition();
    }

    /// <summary>
    /// Delayed second cleanup of a vacated seat's card groups and countdown, started by
    /// onPlayerLeaveRoom.
    /// </summary>
    void onFinishRemoveCard(float timeDiff, GameObject goParent)
    {
        goParent.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().clearTuPhom();
        goParent.GetComponent<playView>().goCardPoker.GetComponent<TUPhom>().clearTuPhom();
        goParent.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
        goParent.GetComponent<TuTimer>().onFinish -= onFinishRemoveCard;
    }
    /// <summary>
    /// Same removal as onPlayerLeaveRoom, plus an out-of-money message for the local player, but
    /// without the delayed second cleanup.
    /// </summary>
    private void onPlayerNoMoney(PluginMessageEvent ev)
    {
        Util.Log("CO NGUOI ROI PHONG");
        string uuidLeaveRom = ev.Parameters.getEsObject("p").getString("5", string.Empty);
        if (uuidLeaveRom.Equals(User.uuid))
        {
           gobtnChat.SetActive(false);
        }
        GameObject gheNgoi = getGheFromName(uuidLeaveRom);

        if (User.uuid.Equals(uuidLeaveRom))
        {
            isSitDown = false;
            moneyUseInGame = Convert.ToInt64(ev.Parameters.getEsObject("p").getString("mU", "0"));
            mePhom.GetComponent<TUPhom>().clearTuPhom();
            PelviRexMess.instance.setText("Bạn đã thua hết tiền, hãy mua thêm tiền để chơi tiếp.");
        }
        if (gheNgoi != null)
        {
            gheNgoi.GetComponent<playView>().player = null;
            gheNgoi.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().clearTuPhom();
            gheNgoi.GetComponent<playView>().goCardPoker.GetComponent<TUPhom>().clearTuPhom();
            gheNgoi.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;

            foreach (Player _player in _arrPlayers)
            {
                if (_player.uuid.Equals(uuidLeaveRom))
                {
                    _arrPlayers.Remove(_player);

                    break;
                }
            }
            
        }
        fillPosition();
    }
    /// <summary>
    /// Handles a kick that names the uuid in "51". The local player leaves the event stream, loads
    /// SelectZone and joins a channel; anyone else just has their seat emptied.
    /// </summary>
    private void onKickTienLen(PluginMessageEvent ev)
    {

        string uuidTthoat = ev.Parameters.getString("51");

        if (ev.Parameters.getString("51").Equals(User.uuid))
        {
            // Unsubscribes directly on the engine's PluginMessageEvent, not on the socket's
            // MyEventPluginMessage that Start used.
            goSocket.GetComponent<PelviRexSocket>().eser.Engine.PluginMessageEvent -= onPluginMessageEvent;
            Application.LoadLevel("SelectZone");
            PelviRexLoadView.instance.showLoading();
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinChannel("DemLaPlugin", "TLMN_DemLa"));
        }
        else
        {

            foreach (Player _player in _arrPlayers)
            {
                if (_player.uuid.Equals(uuidTthoat))
                {
                    GameObject gheNgoi = arrPlayerView[_player.positionNew];

                    gheNgoi.GetComponent<playView>().player = null;
                    gheNgoi.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;

                    break;
                }
            }
        }
    }
    /// <summary>
    /// Handles a turn change. Every action control is hidden first. "tP", the player now to act,
    /// gets the countdown, refreshed money and, when it is the local player, the bet controls.
    /// "fP", the player who just acted, gets their bet, chip animation, money and state label.
    /// </summary>
    private void onPlayerHaveIsTurn(PluginMessageEvent ev)
    {
        EsObject tempPlayer = null;
        EsObject fromPlayer = null;
        EsObject esObj = ev.Parameters;
        tempPlayer = esObj.getEsObject("tP", null);
        fromPlayer = esObj.getEsObject("fP", null);
        _btnRaise.SetActive(false);
        _btnCall.SetActive(false);
        _btnCheck.SetActive(false);
        _btnFold.SetActive(false);
        _btnConFirmBet.SetActive(false);
        _goSliderBet.SetActive(false);
        _btnAllIn.SetActive(false);
        if (tempPlayer != null)
        {
            string uuidCurrent = string.Empty;
            uuidCurrent = tempPlayer.getString("5", string.Empty);

            // Only the new current player keeps a countdown. "tA" is in milliseconds and
            // integer-divided into seconds.
            foreach (GameObject _goPlayer in arrPlayerView)
            {
                _goPlayer.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun =0;
            }
            GameObject goPlayer = getGheFromName(uuidCurrent);
            if (goPlayer != null)
            {
                goPlayer.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = esObj.getInteger("tA", 0) / 1000;

                Player currentPlayer = getPlayer(uuidCurrent);
                if (currentPlayer != null)
                {
                    currentPlayer.money = tempPlayer.getString("6", string.Empty);
                    currentPlayer.moneyUseInGame = tempPlayer.getString("mU", string.Empty);
                    if (goPlayer != null && !currentPlayer.money.Equals("0"))
                    {
                        goPlayer.GetComponent<playView>().money.text = convertMoney(currentPlayer.moneyUseInGame);
                    }
                }
            }

            // Same control rules as the reconnect handler. Example: "mB1" 400 and "cB" 100 give
            // 300 to match; with "mU" 1000, 400 ≤ 1000, so call, raise and fold are shown with a
            // slider from 400 to 1000.
            if (uuidCurrent.Equals(User.uuid))
            {
                if (Convert.ToInt64(tempPlayer.getString("mU", "0")) <= 0)
                {
                    PelviRexMess.instance.setText("Bạn đã All in, đợi để xem bài");
                }
                else
                {
                    long curr = Convert.ToInt64(tempPlayer.getString("cB", "0"));
                    long bb =Convert.ToInt64( ev.Parameters.getString("mB1", "0"));
                    minMoneyBet = bb - curr;
                    Util.Log("TIỀN TỐI THIỂU ĐỂ CƯỢC " + minMoneyBet);
                    maxMoneyBet = Convert.ToInt64(tempPlayer.getString("mU", "0"));
                    // Nothing to match: check instead of call. A stack under 100 can only go all
                    // in.
                    if (minMoneyBet == 0)
                    {
                        _btnCall.SetActive(false);
                        _btnCheck.SetActive(true);
                        _btnRaise.SetActive(true);
                        _btnFold.SetActive(true);
                        if (maxMoneyBet >= 100)
                        {
                            minMoneyBet += 100;
                            resetSlider();
                        }
                        else
                        {
                            _goSliderBet.SetActive(false);
                            _btnConFirmBet.SetActive(false);
                            _btnAllIn.SetActive(true);
                            moneyBetGame = maxMoneyBet;
                        }

                    }
                    else
                    {
                        // When the stack cannot cover the match plus 100, no call or raise is
                        // shown; only all-in with the whole stack, plus fold.
                        if (minMoneyBet + 100 <= maxMoneyBet)
                        {
                            minMoneyBet = minMoneyBet + 100;
                            resetSlider();
                            _btnRaise.SetActive(true);
                            _btnCall.SetActive(true);
                        }
                        else
                        {
                            _goSliderBet.SetActive(false);
                            _btnConFirmBet.SetActive(false);
                            _btnAllIn.SetActive(true);
                            moneyBetGame = maxMoneyBet;
                        }
                        _btnFold.SetActive(true);
                    }

                }
            }
        }

        if (fromPlayer != null)
        {
            string uui = string.Empty;
            uui = fromPlayer.getString("5", string.Empty);

            GameObject goPlayer = getGheFromName(uui);

            UnityEngine.Debug.Log("player ===+++++++++> moneybet");
            if (goPlayer != null)
            {
                string currentBet = fromPlayer.getString("cB", string.Empty);

                // The bet label is updated only when "cB" is present, so an omitted value keeps
                // the previous label.
                if (!fromPlayer.getString("cB", string.Empty).Equals(string.Empty))
                {
                    goPlayer.GetComponent<playView>().setMoneybet(currentBet);
                    goPlayer.GetComponent<playView>().player.moneyBetPoker = currentBet;
                }
                // State "6" (shown as the fold label by convertGameState) and zero or empty bets
                // get no chip animation or sound.
                if (!fromPlayer.getString("16").Equals("6") && !currentBet.Equals("0") && !currentBet.Equals(string.Empty))
                {
                    if (Save.isSound)
                    {
                        _btnSettings.GetComponent<AudioSource>().Play();
                    }
                    MoveMoneyFormPlayer(goPlayer, goPlayer.GetComponent<playView>().goMoneyBet, true, true);
                }
                
            }
            // State "0" is not written over the seat's state label.
            Player fromPl = getPlayer(uui);
            if (fromPl != null)
            {
                fromPl.money = fromPlayer.getString("6", string.Empty);
                fromPl.moneyUseInGame = fromPlayer.getString("mU", string.Empty);
                if (goPlayer != null)
                {
                    goPlayer.GetComponent<playView>().money.text = convertMoney(fromPl.moneyUseInGame);
                    if (!fromPlayer.getString("16", string.Empty).Equals("0"))
                    {
                        goPlayer.GetComponent<playView>().setGameState(convertGameState(fromPlayer.getString("16", string.Empty)));
                    }
                }
            }
        }
    }
    /// <summary>
    /// Maps a player state code to its display label. Unknown codes, including "0", come back
    /// unchanged, which is why callers skip "0" before calling.
    /// </summary>
    public string convertGameState(string me)
    {
        string st = string.Empty;
        if (me.Equals("7"))
        {
            st = "Xem Bài";
        }
        else if (me.Equals("8"))
        {
            st = "quitGame";
        }
        else if (me.Equals("6"))
        {
            st = "Bỏ Bài";
        }
        else if (me.Equals("5"))
        {
            st = "all-in";
        }
        else if (me.Equals("4"))
        {
            st = "Thêm cược";
        }
        else if (me.Equals("3"))
        {
            st = "Theo";
        }
        else if (me.Equals("2"))
        {
            st = "bigBlind";
        }
        else if (me.Equals("1"))
        {
            st = "smallBlind";
        }
        else
        {
            st = me;
        }

        return st;
    }
    public void chuyenTien()
    {
    }
    public void batDau()
    {
    }
    /// <summary>
    /// Linear search of the seat views by their player's uuid. Empty seats are skipped, and null is
    /// returned when no seat matches.
    /// </summary>
    private GameObject getGheFromName(string uuid)
    {
        foreach (GameObject goGhe in arrPlayerView)
        {
            if (goGhe.GetComponent<playView>().player != null && goGhe.GetComponent<playView>().player.uuid.Equals(uuid))
            {
                return goGhe;
            }
        }
        return null;
    }
    /// <summary>
    /// Starts a hand: it clears pots, board and every seat's cards, state and owner icon, then
    /// applies small blind "sb", big blind "bb" and dealer "dl". Finally it sets the slider range
    /// from 0 up to the account balance. "sb" and "bb" must both be present; their fields are read
    /// without null checks.
    /// </summary>
    private void onUpdateGameInfo(PluginMessageEvent ev)
    {
        foreach (GameObject go in potMoneyS) {
            go.GetComponent<Pot>().goMoney.GetComponent<UILabel>().text = string.Empty;
        }
        communityPhom.GetComponent<TUPhom>().clearTuPhom();


        foreach (Player pl in _arrPlayers)
        {

            GameObject goGhe = getGheFromName(pl.uuid);
            if (goGhe != null)
            {
                goGhe.GetComponent<playView>().goCardPoker.GetComponent<TUPhom>().clearTuPhom();
                goGhe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().clearTuPhom();
                goGhe.GetComponent<playView>().player.stringState = string.Empty;
                goGhe.GetComponent<playView>().setGameState(pl.userName);
                goGhe.GetComponent<playView>().imgOwner.SetActive(false);
            }

        }
        EsObject esObj = ev.Parameters;

        // tinh SMALL_BLIND trc
        EsObject sm = esObj.getEsObject("sb", null);
        string uuidSM = sm.getString("5", string.Empty);
        GameObject gheSMAILLBlind = getGheFromName(uuidSM);

        
        if (gheSMAILLBlind != null)
        {
            Util.Log("gheSMAILLBlind");
            Player playerSM = getPlayer(uuidSM);
            if (playerSM != null)
            {
                playerSM.money = sm.getString("6", "0");
                playerSM.moneyUseInGame = sm.getString("mU", string.Empty);
                // The seat keeps the same Player object as the list, now with refreshed money.
                gheSMAILLBlind.GetComponent<playView>().player = playerSM;
            }
            if (Save.isSound)
            {
                _btnSettings.GetComponent<AudioSource>().Play();
            }
            

            // Chips are animated from the seat to its bet spot and destroyed after the tween
            // (isDelete true).
            MoveMoneyFormPlayer(gheSMAILLBlind, gheSMAILLBlind.GetComponent<playView>().goMoneyBet, true, false);
            // Only other players are marked as holding face-down cards; the local player's cards
            // live in mePhom.
            if (!uuidSM.Equals(User.uuid))
            {
                gheSMAILLBlind.GetComponent<playView>().player.isHaveCardPoker = true;
            }
            if (!sm.getString("16", string.Empty).Equals("0"))
            {
                gheSMAILLBlind.GetComponent<playView>().player.stringState = convertGameState(sm.getString("16", string.Empty));
            }
            if (!sm.getString("16", string.Empty).Equals("0"))
            {
                gheSMAILLBlind.GetComponent<playView>().setGameState(convertGameState(sm.getString("16", string.Empty)));
            }
            gheSMAILLBlind.GetComponent<playView>().setMoneybet(sm.getString("cB", "0"));
            gheSMAILLBlind.GetComponent<playView>().player.moneyBetPoker = sm.getString("cB", "0");
            //  update gia tien lenh bai
            if (User.uuid.Equals(uuidSM))
            {
                moneyBetGame = Convert.ToInt64(sm.getString("cB", "0"));
            }



        }
        EsObject bg = esObj.getEsObject("bb", null);
        string uuidBB = bg.getString("5", string.Empty);
        GameObject gheBigBlind = getGheFromName(uuidBB);
        if (gheBigBlind != null)
        {
            Util.Log("gheBigBlind");
            Player playerBB = getPlayer(uuidBB);
            if (playerBB != null)
            {
                playerBB.money = bg.getString("6", "0");
                playerBB.moneyUseInGame = bg.getString("mU", string.Empty);
                gheBigBlind.GetComponent<playView>().player = playerBB;
            }
            MoveMoneyFormPlayer(gheBigBlind, gheBigBlind.GetComponent<playView>().goMoneyBet, true, false);
            if (!uuidBB.Equals(User.uuid))
            {
                gheBigBlind.GetComponent<playView>().player.isHaveCardPoker = true;
            }
            if (!bg.getString("16", string.Empty).Equals("0"))
            {
                gheBigBlind.GetComponent<playView>().player.stringState = convertGameState(bg.getString("16", string.Empty));
            }
          
            if (User.uuid.Equals(uuidBB))
            {
                moneyBetGame = Convert.ToInt64(bg.getString("cB", "0"));
            }
            if (!bg.getString("16", string.Empty).Equals("0"))
            {
                gheBigBlind.GetComponent<playView>().setGameState(convertGameState(bg.getString("16", string.Empty)));
            }
            gheBigBlind.GetComponent<playView>().setMoneybet(bg.getString("cB", string.Empty));
            gheBigBlind.GetComponent<playView>().player.moneyBetPoker = bg.getString("cB", "0");
        }
        // The dealer's bet label is cleared unless the dealer is also a blind.
        string uuidDL = ev.Parameters.getString("dl", string.Empty);


        GameObject gheDL = getGheFromName(uuidDL);
        if (gheDL != null)
        {
            Debug.Log("gameobject" + gheDL);
            gheDL.GetComponent<playView>().player.isOwner = true;
            gheDL.GetComponent<playView>().imgOwner.SetActive(true);
            gheDL.GetComponent<playView>().imgOwner.GetComponent<UISprite>().spriteName = "gp_dealer";
            if (!uuidDL.Equals(uuidSM) && !uuidDL.Equals(uuidBB))
            {
                gheDL.GetComponent<playView>().setMoneybet(string.Empty);
            }
        }

        // The slider's upper bound here is User.money, the account balance, not the table chips
        // used on later turns.
        maxMoneyBet =Convert.ToInt64(User.money);
        
        resetSlider();
    }
    /// <summary>
    /// Stores the table state from cmd 114 in GameInfo: stake, title, a freshly built player list
    /// from "ps" and "wP", remaining and total time, and the current player's uuid. The caller then
    /// aliases the list and reseats.
    /// </summary>
    private void onUpdateGame(PluginMessageEvent ev)
    {
        EsObject esObj = ev.Parameters;
        GameInfo.betMoney = ev.Parameters.getInteger("b", 0);

        try
        {

            // Integer division: a stake of 25 shows 12/25. Exceptions are swallowed and leave the
            // old title.
            title.GetComponent<UILabel>().text = "Poker - " + GameInfo.convertMoney((GameInfo.betMoney / 2).ToString()) + "/" + GameInfo.convertMoney(GameInfo.betMoney.ToString());
        }
        catch (Exception eee)
        {

        }
        // update list player
        EsObject[] allPlayInfo = ev.Parameters.getEsObjectArray("ps", null);
        // Unlike the reconnect handler, "mU" defaults to an empty string here.
        List<Player> listThongTinNguoiCho = new List<Player>();

        if (allPlayInfo != null)
        {
            for (int i = 0; i < allPlayInfo.Length; i++)
            {
                EsObject data = allPlayInfo[i];
                Player _player = new Player();
                _player.uuid = data.getString("5", string.Empty);
                _player.userName = data.getString("u", string.Empty);
                _player.money = data.getString("6", string.Empty);
                _player.moneyUseInGame = data.getString("mU", string.Empty);
                _player.position = data.getInteger("9", 0);

                if (!data.getString("16", string.Empty).Equals("0"))
                {
                    _player.stringState = convertGameState(data.getString("16", string.Empty));
                }
                _player.currentBet = data.getString("cB", string.Empty);
                _player.isOwner = data.getBoolean("11", false);
                if (!_player.uuid.Equals(User.uuid))
                {
                    _player.isHaveCardPoker = true;
                }

                listThongTinNguoiCho.Add(_player);
            }
        }

        EsObject[] watchPlayerInfo = ev.Parameters.getEsObjectArray("wP", null);
        if (watchPlayerInfo != null)
        {
            for (int i = 0; i < watchPlayerInfo.Length; i++)
            {
                EsObject data = watchPlayerInfo[i];
                Player _player = new Player();
                _player.uuid = data.getString("5", string.Empty);
                _player.userName = data.getString("u", string.Empty);
                _player.money = data.getString("6", string.Empty);
                _player.moneyUseInGame = data.getString("mU", string.Empty);
                _player.position = data.getInteger("9", 0);
                _player.currentBet = data.getString("cB", string.Empty);
                _player.isOwner = data.getBoolean("11", false);
                listThongTinNguoiCho.Add(_player);
            }
        }

        GameInfo.arrPlayer = listThongTinNguoiCho;



        // end update

        GameInfo.remainingTime = esObj.getInteger("rmT", 0);
        GameInfo.totalTime = esObj.getInteger("tT", 0);
        // uuidCurrent keeps its previous value when "cP" is absent; handlePocker then checks "cP"
        // itself before starting a countdown.
        if (esObj.getEsObject("cP", null) != null)
        {
            GameInfo.uuidCurrent = esObj.getEsObject("cP").getString("5", string.Empty);
            Debug.Log("coooooooooooooooooooooo " + GameInfo.uuidCurrent + "va" + GameInfo.remainingTime);
        }



    }
    /// <summary>
    /// Turns an error code "ec" into a shown message. Codes without a case are ignored.
    /// </summary>
    private void onError(PluginMessageEvent ev)
    {
        int code = ev.Parameters.getInteger("ec", 0);
        switch (code)
        {
            case 10:
                PelviRexMess.instance.setText("Chỉ chủ phòng mới được  thực hiện");
                break;
            case 11:
                PelviRexMess.instance.setText("Phải đánh cây/bộ bài chứa cây nhỏ nhất.");
                break;
            case 12:
                PelviRexMess.instance.setText("Người thắng không được bỏ lượt.");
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

            case 100:
                PelviRexMess.instance.setText("Hành động không hợp lệ..");
                break;

            case 101:
                PelviRexMess.instance.setText("Cược không hợp lệ..");
                break;

            case 102:
                PelviRexMess.instance.setText("noSlotAvailable..");
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Clears the pot's chip stack one second later, after the pot-to-player chip animation has had
    /// time to start.
    /// </summary>
    IEnumerator removePotMatchEnd(GameObject goPot)
    {
        yield return new WaitForSeconds(1);
        goPot.GetComponent<Pot>().goPot.GetComponent<PotMoney>().removeAll();
    }
    /// <summary>
    /// Ends a hand: it hides all bet controls and resets every Pot.money to empty, so the next pot
    /// update treats any value as a change. It then shows the remaining board cards, stops all
    /// countdowns and, for each player in "ps", shows the hand rank, reveals other players' cards
    /// and highlights the local player's best cards. With auto-quit on, it leaves the table.
    /// </summary>
    private void onMatchEnd(PluginMessageEvent ev)
    {
        _goSliderBet.SetActive(false);
        _btnConFirmBet.SetActive(false);
        _btnRaise.SetActive(false);
        _btnFold.SetActive(false);
        _btnCheck.SetActive(false);
        _btnCall.SetActive(false);
        _btnAllIn.SetActive(false);
        isPlaying = false;

        foreach (GameObject go in potMoneyS) {
            UnityEngine.Debug.Log(" ======== >> reset  potMoneyS");
            go.GetComponent<Pot>().money = string.Empty;
        }

        int[] _arrNumberCardOnTable3 = ev.Parameters.getIntegerArray("cCs", null);

        List<int> _arrayCurent = new List<int>();
        foreach (GameObject _cardG in communityPhom.GetComponent<TUPhom>().arrCards)
        {
            _arrayCurent.Add(_cardG.GetComponent<TUCard>().indexCard);
        }
        List<int> arrCardDanh = new List<int>();
        foreach (int tmp in _arrNumberCardOnTable3 ?? new int[0])
        {
            bool isContain = false;
            foreach (int cc in _arrayCurent)
            {
                if (tmp == cc)
                {
                    isContain = true;
                    break;
                }
            }
            if (!isContain)
            {
                arrCardDanh.Add(tmp);
            }
        }
        if (_arrNumberCardOnTable3 != null)
        {
            communityPhom.GetComponent<TUPhom>().insertNumber(arrCardDanh.ToArray(), false);

        }
        // Every countdown stops, since no one is to act any more.
        foreach (GameObject _goPlayer in arrPlayerView) {
            _goPlayer.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
        }
        EsObject[] arrPlayerWinner = ev.Parameters.getEsObjectArray("ps", null);
        if (arrPlayerWinner != null)
        {
            for (var i = 0; i < arrPlayerWinner.Length; i++)
            {
                EsObject esoPlayer = arrPlayerWinner[i];
                string uuid = esoPlayer.getString("5");

                int rankOfHand = esoPlayer.getInteger("rH", 0);
                string strRankOfHand = getRankOfHand(rankOfHand);

                GameObject gheWinner = getGheFromName(uuid);

                if (gheWinner != null)
                {
                    gheWinner.GetComponent<playView>().setRankOfHand(strRankOfHand);
                    if (uuid.Equals(User.uuid))
                    {

                    }
                    else
                    {
                        // Only players whose cards "20" are included are revealed. Their face-down
                        // group is cleared and the real cards go into the open-hand group.
                        if (esoPlayer.getIntegerArray("20", null) != null)
                        {// show lai bai xem duoc
                            gheWinner.GetComponent<playView>().player.isHaveCardPoker = false;
                            gheWinner.GetComponent<playView>().player.stringState = string.Empty;

                            gheWinner.GetComponent<playView>().goCardPoker.GetComponent<TUPhom>().clearTuPhom();
                            gheWinner.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().clearTuPhom();
                            gheWinner.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().insertNumberFromOther(esoPlayer.getIntegerArray("20"), false, gheWinner.transform.localPosition, false);

                        }
                    }
                    // "pH" lists the local player's cards to highlight; both the sprite colour and
                    // the button default colour get the green tint.
                    int[] arrCardShow = esoPlayer.getIntegerArray("pH", null);

                    //tô màu cho bài được chọn
                    if (User.uuid.Equals(uuid) && arrCardShow != null)
                    {
                        foreach (GameObject goCard in communityPhom.GetComponent<TUPhom>().arrCards)
                        {
                            goCard.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
                            goCard.GetComponent<UIButton>().defaultColor = new Color32(255, 255, 255, 255);
                        }
                        foreach (GameObject goCard in mePhom.GetComponent<TUPhom>().arrCards)
                        {
                            goCard.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
                            goCard.GetComponent<UIButton>().defaultColor = new Color32(255, 255, 255, 255);
                        }
                        foreach (int indexCard in arrCardShow)
                        {
                            foreach (GameObject cardPoker in mePhom.GetComponent<TUPhom>().arrCards)
                            {
                                if (cardPoker.GetComponent<TUCard>().indexCard == indexCard)
                                {
                                    cardPoker.GetComponent<UISprite>().color = new Color32(150, 212, 176, 255);
                                    cardPoker.GetComponent<UIButton>().defaultColor = new Color32(150, 212, 176, 255);
                                    break;
                                }
                            }
                        }
                        foreach (int indexCard in arrCardShow)
                        {
                            foreach (GameObject cardPokerCom in communityPhom.GetComponent<TUPhom>().arrCards)
                            {
                                if (cardPokerCom.GetComponent<TUCard>().indexCard == indexCard)
                                {
                                    cardPokerCom.GetComponent<UISprite>().color = new Color32(150, 212, 176, 255);
                                    cardPokerCom.GetComponent<UIButton>().defaultColor = new Color32(150, 212, 176, 255);
                                    break;
                                }
                            }
                        }
                    }


                }



            }
        }
        // Checked only after the results are drawn, so the final hand stays visible until
        // quytGame's loading view appears.
        if (isTudongthoat)
        {
            quytGame();
        }
    }

    /// <summary>
    /// Applies new pot totals. Only a pot whose value changed gets a new label and chip animations
    /// from every occupied seat with a non-empty bet label. After all pots are processed, every
    /// occupied seat's bet is cleared. "potI" must index potMoneyS, and Pot.money must not be null
    /// for the comparison.
    /// </summary>
    private void onUpdatePot(PluginMessageEvent ev)
    {
        EsObject esObj = ev.Parameters;
        EsObject[] arrPotInfo = esObj.getEsObjectArray("pots", null);
        if (arrPotInfo != null && arrPotInfo.Length > 0)
        {
            foreach (EsObject pot in arrPotInfo)
            {
                int potNumber = pot.getInteger("potI", 0);
                string value = pot.getString("v", string.Empty);
                Util.Log("potMoneyS [potNumber] " + potMoneyS[potNumber].GetComponent<Pot>().money);
                if (!potMoneyS[potNumber].GetComponent<Pot>().money.Equals(value))
                {
                    potMoneyS[potNumber].GetComponent<Pot>().money = value;
                    potMoneyS[potNumber].GetComponent<Pot>().goMoney.GetComponent<UILabel>().text = convertMoneyNotRoundThosuand(Convert.ToInt64(value));

                    // When several pots change in one message, each seat's chips animate into each
                    // changed pot.
                    foreach (GameObject goPlayer in arrPlayerView)
                    {
                        string i = goPlayer.GetComponent<playView>().goMoneyBet.transform.GetChild(0).GetComponent<UILabel>().text;

                        if (goPlayer.GetComponent<playView>().player != null && !i.Equals(string.Empty))
                        {
                            if (GameInfo.enableSound)
                            {
                                btnAuto.GetComponent<AudioSource>().Play();
                            }
                            
                            MoveMoneyMoney2Pot(goPlayer.GetComponent<playView>().goMoneyBet, potMoneyS[potNumber]);
                        }
                    }
                }
            }
        }

        // Bets are cleared even when no pot changed.
        foreach (GameObject gheNgoi in arrPlayerView)
        {
            if (gheNgoi.GetComponent<playView>().player != null)
            {
                gheNgoi.GetComponent<playView>().setMoneybet(string.Empty);
                gheNgoi.GetComponent<playView>().player.moneyBetPoker = string.Empty;
            }
        }
    }
    /// <summary>
    /// Pays out pot "potI" to each player in "ps". The stack is cleared after one second, money is
    /// refreshed, chips fly from the pot to the seat, and the rank and the amount "mX" are shown as
    /// a rising text. "ps" and "potI" are read without defaults.
    /// </summary>
    void onDeviceMoneyInPot(PluginMessageEvent ev)
    {
        EsObject esObj = ev.Parameters;

        EsObject[] arrPlayerWinner = esObj.getEsObjectArray("ps");

        int numberPot = esObj.getInteger("potI");
        // Started before the winners are processed, so the stack disappears one second after the
        // payout begins.
        StartCoroutine(removePotMatchEnd(potMoneyS[numberPot]));
        int clsc = communityPhom.GetComponent<TUPhom>().arrCards.Count;
        GameObject cardGo = null;
        GameObject cardGo2 = null;
        int count = mePhom.GetComponent<TUPhom>().arrCards.Count;

        for (int i = 0; i < clsc; i++)
        {
            cardGo = communityPhom.GetComponent<TUPhom>().arrCards[i];
            cardGo.GetComponent<UIButton>().defaultColor = cardGo.GetComponent<UIButton>().defaultColor;
        }
        for (int i = 0; i < count; i++)
        {
            cardGo = mePhom.GetComponent<TUPhom>().arrCards[i];
            cardGo.GetComponent<UIButton>().defaultColor = cardGo.GetComponent<UIButton>().defaultColor;
        }
        if (arrPlayerWinner != null)
        {
            for (var i = 0; i < arrPlayerWinner.Length; i++)
            {
                EsObject esoPlayer = arrPlayerWinner[i];
                // A player missing from the list still gets the pot label cleared, in the else
                // branch.
                string uuid = esoPlayer.getString("5", string.Empty);

                int rankOfHand = esoPlayer.getInteger("rH", 0);
                string strRankOfHand = getRankOfHand(rankOfHand);
                Player pl = getPlayer(uuid);
                if (pl != null)
                {
                    pl.money = esoPlayer.getString("6", string.Empty);
                    pl.moneyUseInGame = esoPlayer.getString("mU", string.Empty);

                    GameObject goghe = getGheFromName(uuid);
                    potMoneyS[numberPot].GetComponent<Pot>().goMoney.GetComponent<UILabel>().text = string.Empty;
                    if (GameInfo.enableSound)
                    {
                        btnAuto.GetComponent<AudioSource>().Play();
                    }
                    
                    if (goghe != null)
                    {
                        MoveMoneyPot2Player(potMoneyS[numberPot], goghe);
                        goghe.GetComponent<playView>().player = pl;
                        goghe.GetComponent<playView>().setRankOfHand(strRankOfHand);
                        // "mX" is read from the message, not from each winner, so every winner in
                        // "ps" shows the same amount.
                        string tep = esObj.getString("mX", string.Empty);
                        goghe.GetComponent<playView>().setTextChat(tep);
                        GameObject textChat = goghe.GetComponent<playView>().textChat;
                        goghe.GetComponent<playView>().setTextChat(tep.Contains("-") ? tep : "+" + tep);
                        // A value containing "-" is shown as is with a grey gradient. Anything
                        // else gets a "+" prefix and a red gradient.
                        if (tep.Contains("-"))
                        {
                            textChat.GetComponent<UILabel>().gradientTop = new Color32(0, 0, 0, 255);
                            textChat.GetComponent<UILabel>().gradientBottom = new Color32(184, 184, 184, 255);
                        }
                        else
                        {
                            textChat.GetComponent<UILabel>().gradientTop = new Color32(137, 12, 11, 255);
                            textChat.GetComponent<UILabel>().gradientBottom = new Color32(255, 62, 86, 255);
                        }

                        // The text starts at y −90 at half alpha and over two seconds fades in and
                        // rises: to 35 for the local player's seat and to 90 for others.
                        textChat.transform.localPosition = new Vector3(textChat.transform.localPosition.x, -90, 0);
                        textChat.GetComponent<UILabel>().alpha = 0.5f;
                        TweenAlpha.Begin(textChat, 2, 1);
                        if (esoPlayer.getString("5").Equals(User.uuid))
                        {
                            TweenPosition.Begin(textChat, 2, new Vector3(textChat.transform.localPosition.x, 35, 0));
                        }
                        else
                        {
                            TweenPosition.Begin(textChat, 2, new Vector3(textChat.transform.localPosition.x, 90, 0));
                        }
                        int clsc1 = goghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().arrCards.Count;



                    }

                }
                else
                {
                    // ko thấy player thì phải delete đồng trên bàn
                    potMoneyS[numberPot].GetComponent<Pot>().goMoney.GetComponent<UILabel>().text = string.Empty;
                }
            }
        }
    }
    /// <summary>
    /// Maps rank codes 0 to 9 to hand names. Any other code gives an empty string, which hides the
    /// label.
    /// </summary>
    private string getRankOfHand(int rankOfHand)
    {
        string str = string.Empty;
        switch (rankOfHand)
        {
            case 0:
                str = "Bài Cao";
                break;
            case 1:
                str = "Một Đôi";
                break;
            case 2:
                str = "Hai Đôi";
                break;
            case 3:
                str = "Bộ Ba Lá";
                break;
            case 4:
                str = "Sảnh";
                break;
            case 5:
                str = "Đồng Chất";
                break;
            case 6:
                str = "Cù Lủ";
                break;
            case 7:
                str = "Tứ Quý";
                break;
            case 8:
                str = "Sảnh Đồng Chất";
                break;
            case 9:
                str = "Thùng Phá Sảnh";
                break;
            default:
                str = string.Empty;
                break;
        }
        return str;
    }
    /// <summary>
    /// Highlights the local player's best cards from "rCs" and shows the rank label on the seat
    /// named "Ghe1". Here only the button default colours are set, not the sprite colours, and a
    /// rank of 0 changes nothing.
    /// </summary>
    private void onRankOfHand(PluginMessageEvent ev)
    {
        EsObject esObj = ev.Parameters;
        int rankOfHand = esObj.getInteger("rH", 0);

        int[] arrCardShow = ev.Parameters.getIntegerArray("rCs", null);
        int clsc = communityPhom.GetComponent<TUPhom>().arrCards.Count;
        int count = mePhom.GetComponent<TUPhom>().arrCards.Count;
        GameObject cardGo = null;
        for (int i = 0; i < clsc; i++)
        {
            cardGo = communityPhom.GetComponent<TUPhom>().arrCards[i];
            cardGo.GetComponent<UIButton>().defaultColor = cardGo.GetComponent<UIButton>().defaultColor;
        }

        for (int i = 0; i < count; i++)
        {
            cardGo = mePhom.GetComponent<TUPhom>().arrCards[i];
            cardGo.GetComponent<UIButton>().defaultColor = cardGo.GetComponent<UIButton>().defaultColor;
        }

        if (rankOfHand != 0)
        {
            foreach (GameObject goCard in mePhom.GetComponent<TUPhom>().arrCards)
            {
                goCard.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
                goCard.GetComponent<UIButton>().defaultColor = new Color32(255, 255, 255, 255);
            }
            foreach (GameObject goCard in communityPhom.GetComponent<TUPhom>().arrCards)
            {
                goCard.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
                goCard.GetComponent<UIButton>().defaultColor = new Color32(255, 255, 255, 255);
            }

            // tô màu cho bài được chọn
            for (int j = 0; j < arrCardShow.Length; j++)
            {

                // Each listed card number is matched against board cards and own cards
                // independently, so a number can tint one card in each group.
                for (int k = 0; k < clsc; k++)
                {
                    if (communityPhom.GetComponent<TUPhom>().arrCards[k].GetComponent<TUCard>().indexCard == arrCardShow[j])
                    {
                        cardGo = communityPhom.GetComponent<TUPhom>().arrCards[k];
                        cardGo.GetComponent<UIButton>().defaultColor = new Color32(150, 212, 176, 255);
                    }
                }

                for (int k = 0; k < count; k++)
                {
                    if (mePhom.GetComponent<TUPhom>().arrCards[k].GetComponent<TUCard>().indexCard == arrCardShow[j])
                    {
                        cardGo = mePhom.GetComponent<TUPhom>().arrCards[k];
                        cardGo.GetComponent<UIButton>().defaultColor = new Color32(150, 212, 176, 255);
                    }
                }
            }

            // update all player
            string str = getRankOfHand(rankOfHand);
            // Seats are taken by positionNew, so this must run after fillPosition for the current
            // list.
            foreach (Player _player in _arrPlayers)
            {
                GameObject goGhe = arrPlayerView[_player.positionNew];
                if (goGhe.GetComponent<playView>().player != null && goGhe.name.Equals("Ghe1"))
                {
                    goGhe.GetComponent<playView>().setRankOfHand(str);
                }

            }
            // end update


        }
    }

    /// <summary>
    /// Returns the first player in _arrPlayers whose uuid matches, or null.
    /// </summary>
    private Player getPlayer(string uuid)
    {
        Player temp = null;
        foreach (Player pl in _arrPlayers)
        {
            if (pl.uuid.Equals(uuid))
            {
                temp = pl;
                break;
            }
        }
        return temp;
    }

    /// <summary>
    /// The checkbox sprite follows the flag: "lg_check_on" when auto-quit is armed.
    /// </summary>
    public void autoOut()
    {
        isTudongthoat = !isTudongthoat;
        btnAuto.transform.GetChild(0).GetComponent<UISprite>().spriteName = (!isTudongthoat) ? "lg_check_off" : "lg_check_on";
    }


    /// <summary>
    /// Loads SelectZone asynchronously and allows activation after one frame.
    /// </summary>
    IEnumerator loadCoroutine()
    {
        level = "SelectZone";
        Debug.Log("Loading starts");
        async = Application.LoadLevelAsync(level);
        yield return 0;
        async.allowSceneActivation = true;
    }

    public void clickQuitGame()
    {
        Util.Log("click Quit Game ");
        goQuitGame.SetActive(true);
    }
    /// <summary>
    /// Remembers the chosen seat. If the table chips are below GameInfo.minMoney, the buy panel
    /// opens and the sit-down waits for cmd 118; otherwise sitDown is sent at once.
    /// </summary>
    public void clickSitDown(int index)
    {
        go_standup.transform.GetChild(0).GetComponent<UISprite>().spriteName = "dunglen_on";
        go_standup.GetComponent<UIButton>().normalSprite = "bg_btn_on";
        indexWhenBuy = index;
        UnityEngine.Debug.Log("clgt nay" + moneyUseInGame + "aaa" + GameInfo.minMoney);
        // GameInfo.minMoney must be a numeric string for Convert.ToInt64.
        if (moneyUseInGame < Convert.ToInt64(GameInfo.minMoney))
        {
            goUserMua.SetActive(true);
        }
        else
        {
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.sitDown(GameInfo.zoneID, GameInfo.roomID, indexWhenBuy));
        }
    }
    /// <summary>
    /// Switches the stand-up button to its off look and sends standUp. Seat cleanup happens when
    /// the server's stand-up notice comes back.
    /// </summary>
    public void clickStandUp(int index)
    {
        go_standup.transform.GetChild(0).GetComponent<UISprite>().spriteName = "dunglen_off";
        go_standup.GetComponent<UIButton>().normalSprite = "bg_btn_off";
        goQuitGame.SetActive(false);
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.standUp(GameInfo.zoneID, GameInfo.roomID));
    }

    /// <summary>
    /// Animates four chip clones parented to the pot. Each starts at the offset of the given object
    /// relative to the pot and moves to (−15, 0) in 0.8 seconds, with delays 0, 0.1, 0.2 and 0.3
    /// and alpha 1, 0.8, 0.6 and 0.4 for a trailing effect.
    /// </summary>
    private void create4Xeng(GameObject gheNgoi, GameObject goPot)
    {
        float timeMoveCard = 0.8f;
        // Random.Range with int bounds excludes the upper bound, so sprites "gp_pot1" to "gp_pot4"
        // are chosen.
        int maxNumber = UnityEngine.Random.Range(1, 5);
        string spriteName = "gp_pot" + maxNumber;
        GameObject _goDuXeng = ((GameObject)Instantiate(Resources.Load("xeng")));
        _goDuXeng.GetComponent<UISprite>().spriteName = spriteName;
        _goDuXeng.transform.parent = goPot.transform;
        _goDuXeng.transform.localScale = new Vector3(1, 1, 1);
        _goDuXeng.GetComponent<UIWidget>().width = 54;
        _goDuXeng.GetComponent<UIWidget>().height = 52;
        _goDuXeng.GetComponent<UIWidget>().depth = 40;
        // The negated difference puts the clone, in the pot's local space, where the source object
        // sits.
        Vector3 dich1 = goPot.transform.localPosition - gheNgoi.transform.localPosition;
        _goDuXeng.transform.localPosition = new Vector3(-dich1.x, -dich1.y, 0);

        Vector3 pointme1;
        pointme1 = new Vector3(-15, 0, 0);

        TweenPosition.Begin(_goDuXeng, timeMoveCard, pointme1);
        _goDuXeng.GetComponent<TweenPosition>().delay = 0;

        int maxNumber2 = UnityEngine.Random.Range(1, 5);
        string spriteName2 = "gp_pot" + maxNumber2;
        GameObject _goDuXeng2 = ((GameObject)Instantiate(Resources.Load("xeng")));
        _goDuXeng2.GetComponent<UISprite>().spriteName = spriteName2;
        _goDuXeng2.GetComponent<UISprite>().alpha = 0.8f;
        _goDuXeng2.transform.parent = goPot.transform;
        _goDuXeng2.transform.localScale = new Vector3(1, 1, 1);
        _goDuXeng2.GetComponent<UIWidget>().width = 54;
        _goDuXeng2.GetComponent<UIWidget>().height = 52;
        _goDuXeng2.GetComponent<UIWidget>().depth = 40;
        _goDuXeng2.transform.localPosition = new Vector3(-dich1.x, -dich1.y, 0);
        TweenPosition.Begin(_goDuXeng2, timeMoveCard, pointme1);
        _goDuXeng2.GetComponent<TweenPosition>().delay = 0.1f;

        int maxNumber3 = UnityEngine.Random.Range(1, 5);
        string spriteName3 = "gp_pot" + maxNumber3;
        GameObject _goDuXeng3 = ((GameObject)Instantiate(Resources.Load("xeng")));
        _goDuXeng3.GetComponent<UISprite>().spriteName = spriteName3;
        _goDuXeng3.GetComponent<UISprite>().alpha = 0.6f;
        _goDuXeng3.transform.parent = goPot.transform;
        _goDuXeng3.transform.localScale = new Vector3(1, 1, 1);
        _goDuXeng3.GetComponent<UIWidget>().width = 54;
        _goDuXeng3.GetComponent<UIWidget>().height = 52;
        _goDuXeng3.GetComponent<UIWidget>().depth = 40;
        _goDuXeng3.transform.localPosition = new Vector3(-dich1.x, -dich1.y, 0);
        TweenPosition.Begin(_goDuXeng3, timeMoveCard, pointme1);
        _goDuXeng3.GetComponent<TweenPosition>().delay = 0.2f;

        int maxNumber4 = UnityEngine.Random.Range(1, 5);
        string spriteName4 = "gp_pot" + maxNumber4;
        GameObject _goDuXeng4 = ((GameObject)Instantiate(Resources.Load("xeng")));
        _goDuXeng4.GetComponent<UISprite>().spriteName = spriteName4;
        _goDuXeng4.GetComponent<UISprite>().alpha = 0.4f;
        _goDuXeng4.transform.parent = goPot.transform;
        _goDuXeng4.transform.localScale = new Vector3(1, 1, 1);
        _goDuXeng4.GetComponent<UIWidget>().width = 54;
        _goDuXeng4.GetComponent<UIWidget>().height = 52;
        _goDuXeng4.GetComponent<UIWidget>().depth = 40;
        _goDuXeng4.transform.localPosition = new Vector3(-dich1.x, -dich1.y, 0);
        TweenPosition.Begin(_goDuXeng4, timeMoveCard, pointme1);
        _goDuXeng4.GetComponent<TweenPosition>().delay = 0.3f;
    }

    /// <summary>
    /// The first argument is a seat's bet view. After 1.0 second the pot's stack grows
    /// (onFinishMoney2Pot); after 1.1 seconds the flying clones are destroyed (onFinishTuTime). The
    /// stack therefore appears just before the clones vanish.
    /// </summary>
    private void MoveMoneyMoney2Pot(GameObject gheNgoi, GameObject goPotParent)
    {
        UnityEngine.Debug.Log("nguy cong" + goPotParent.name);
        create4Xeng(gheNgoi, goPotParent);
        // Each finish handler removes its own subscription, so every timer start fires its handler
        // once.
        TuTimer.instance(goPotParent).Begin(1.1f);
        goPotParent.GetComponent<TuTimer>().onFinish += onFinishTuTime;
        TuTimer.instance(goPotParent.GetComponent<Pot>().goPot).Begin(1.0f);
        goPotParent.GetComponent<Pot>().goPot.GetComponent<TuTimer>().onFinish += onFinishMoney2Pot;

    }

    /// <summary>
    /// Grows the stack after 0.8 seconds.
    /// </summary>
    IEnumerator removePot(GameObject goPot)
    {
        yield return new WaitForSeconds(0.8f);
        goPot.GetComponent<PotMoney>().increteaAni();

    }
    /// <summary>
    /// Unsubscribes before animating, so a later timer on the same pot does not run this twice.
    /// </summary>
    void onFinishMoney2Pot(float time, GameObject goPot)
    {
        goPot.GetComponent<TuTimer>().onFinish -= onFinishMoney2Pot;
        goPot.GetComponent<PotMoney>().increteaAni();

    }

    /// <summary>
    /// Pays out chips: the first argument is the pot view (it must carry Pot) and the second the
    /// seat (it must carry playView). Four clones start at the pot's offset from the seat's
    /// goPosition and move to (−15, 0). They are destroyed after 1.1 seconds, while the pot's stack
    /// runs its removal animation.
    /// </summary>
    private void MoveMoneyPot2Player(GameObject gheNgoi, GameObject goPot)
    {
        float timeMoveCard = 0.8f;
        int maxNumber = UnityEngine.Random.Range(1, 5);
        string spriteName = "gp_pot" + maxNumber;
        GameObject _goDuXeng = ((GameObject)Instantiate(Resources.Load("xeng")));
        _goDuXeng.GetComponent<UISprite>().spriteName = spriteName;
        _goDuXeng.transform.parent = goPot.transform;
        _goDuXeng.transform.localScale = new Vector3(1, 1, 1);
        _goDuXeng.GetComponent<UIWidget>().width = 54;
        _goDuXeng.GetComponent<UIWidget>().height = 52;
        _goDuXeng.GetComponent<UIWidget>().depth = 40;
        UnityEngine.Debug.Log("ddssdsd");
        // Only the first clone gets the extra −30 on x; the other three start at the plain offset.
        Vector3 dich = goPot.GetComponent<playView>().goPosition.transform.localPosition - gheNgoi.transform.localPosition;
        _goDuXeng.transform.localPosition = new Vector3(-dich.x - 30, -dich.y, 0);

        Vector3 pointme;
        pointme = new Vector3(-15, 0, 0);

        TweenPosition.Begin(_goDuXeng, timeMoveCard, pointme);
        _goDuXeng.GetComponent<TweenPosition>().delay = 0;

        int maxNumber2 = UnityEngine.Random.Range(1, 5);
        string spriteName2 = "gp_pot" + maxNumber2;
        GameObject _goDuXeng2 = ((GameObject)Instantiate(Resources.Load("xeng")));
        _goDuXeng2.GetComponent<UISprite>().spriteName = spriteName2;
        _goDuXeng2.GetComponent<UISprite>().alpha = 0.8f;
        _goDuXeng2.transform.parent = goPot.transform;
        _goDuXeng2.transform.localScale = new Vector3(1, 1, 1);
        _goDuXeng2.GetComponent<UIWidget>().width = 54;
        _goDuXeng2.GetComponent<UIWidget>().height = 52;
        _goDuXeng2.GetComponent<UIWidget>().depth = 40;
        _goDuXeng2.transform.localPosition = new Vector3(-dich.x, -dich.y, 0);
        TweenPosition.Begin(_goDuXeng2, timeMoveCard, pointme);
        _goDuXeng2.GetComponent<TweenPosition>().delay = 0.1f;

        int maxNumber3 = UnityEngine.Random.Range(1, 5);
        string spriteName3 = "gp_pot" + maxNumber3;
        GameObject _goDuXeng3 = ((GameObject)Instantiate(Resources.Load("xeng")));
        _goDuXeng3.GetComponent<UISprite>().spriteName = spriteName3;
        _goDuXeng3.GetComponent<UISprite>().alpha = 0.6f;
        _goDuXeng3.transform.parent = goPot.transform;
        _goDuXeng3.transform.localScale = new Vector3(1, 1, 1);
        _goDuXeng3.GetComponent<UIWidget>().width = 54;
        _goDuXeng3.GetComponent<UIWidget>().height = 52;
        _goDuXeng3.GetComponent<UIWidget>().depth = 40;
        _goDuXeng3.transform.localPosition = new Vector3(-dich.x, -dich.y, 0);
        TweenPosition.Begin(_goDuXeng3, timeMoveCard, pointme);
        _goDuXeng3.GetComponent<TweenPosition>().delay = 0.2f;

        int maxNumber4 = UnityEngine.Random.Range(1, 5);
        string spriteName4 = "gp_pot" + maxNumber4;
        GameObject _goDuXeng4 = ((GameObject)Instantiate(Resources.Load("xeng")));
        _goDuXeng4.GetComponent<UISprite>().spriteName = spriteName4;
        _goDuXeng4.GetComponent<UISprite>().alpha = 0.4f;
        _goDuXeng4.transform.parent = goPot.transform;
        _goDuXeng4.transform.localScale = new Vector3(1, 1, 1);
        _goDuXeng4.GetComponent<UIWidget>().width = 54;
        _goDuXeng4.GetComponent<UIWidget>().height = 52;
        _goDuXeng4.GetComponent<UIWidget>().depth = 40;
        _goDuXeng4.transform.localPosition = new Vector3(-dich.x, -dich.y, 0);
        TweenPosition.Begin(_goDuXeng4, timeMoveCard, pointme);
        _goDuXeng4.GetComponent<TweenPosition>().delay = 0.3f;
        TuTimer.instance(goPot).Begin(1.1f);
        goPot.GetComponent<TuTimer>().onFinish += onFinishTuTime;
        gheNgoi.GetComponent<Pot>().goPot.GetComponent<PotMoney>().removeAni();
    }
    /// <summary>
    /// Moves four chip clones from the seat's goPosition to the bet view in 0.3 seconds. isDelete
    /// destroys them 0.6 seconds later, once the tweens and their delays have finished.
    /// </summary>
    private void MoveMoneyFormPlayer(GameObject gheNgoi, GameObject goPot, bool isDelete, bool isPlayerToPlay)
    {
        float timeMoveCard = 0.3f;
        int maxNumber = UnityEngine.Random.Range(1, 5);
        string spriteName = "gp_pot" + maxNumber;
        GameObject _goDuXeng = ((GameObject)Instantiate(Resources.Load("xeng")));
        _goDuXeng.GetComponent<UISprite>().spriteName = spriteName;
        _goDuXeng.transform.parent = goPot.transform;
        _goDuXeng.transform.localScale = new Vector3(1, 1, 1);
        _goDuXeng.GetComponent<UIWidget>().width = 54;
        _goDuXeng.GetComponent<UIWidget>().height = 52;
        _goDuXeng.GetComponent<UIWidget>().depth = 40;
        Vector3 dich1 = goPot.transform.localPosition - gheNgoi.GetComponent<playView>().goPosition.transform.localPosition;
        _goDuXeng.transform.localPosition = new Vector3(-dich1.x, -dich1.y, 0);

        Vector3 pointme1;
        pointme1 = new Vector3(-30, 0, 0);
        // Seats with slotIndex up to 5 land the chips at x 45, other seats at x −30.
        if (gheNgoi.GetComponent<playView>().slotIndex <= 5)
        {
            pointme1 = new Vector3(45, 0, 0);
        }

        TweenPosition.Begin(_goDuXeng, timeMoveCard, pointme1);
        _goDuXeng.GetComponent<TweenPosition>().delay = 0;

        int maxNumber2 = UnityEngine.Random.Range(1, 5);
        string spriteName2 = "gp_pot" + maxNumber2;
        GameObject _goDuXeng2 = ((GameObject)Instantiate(Resources.Load("xeng")));
        _goDuXeng2.GetComponent<UISprite>().spriteName = spriteName2;
        _goDuXeng2.GetComponent<UISprite>().alpha = 0.8f;
        _goDuXeng2.transform.parent = goPot.transform;
        _goDuXeng2.transform.localScale = new Vector3(1, 1, 1);
        _goDuXeng2.GetComponent<UIWidget>().width = 54;
        _goDuXeng2.GetComponent<UIWidget>().height = 52;
        _goDuXeng2.GetComponent<UIWidget>().depth = 40;
        _goDuXeng2.transform.localPosition = new Vector3(-dich1.x, -dich1.y, 0);
        TweenPosition.Begin(_goDuXeng2, timeMoveCard, pointme1);
        _goDuXeng2.GetComponent<TweenPosition>().delay = 0.1f;

        int maxNumber3 = UnityEngine.Random.Range(1, 5);
        string spriteName3 = "gp_pot" + maxNumber3;
        GameObject _goDuXeng3 = ((GameObject)Instantiate(Resources.Load("xeng")));
        _goDuXeng3.GetComponent<UISprite>().spriteName = spriteName3;
        _goDuXeng3.GetComponent<UISprite>().alpha = 0.6f;
        _goDuXeng3.transform.parent = goPot.transform;
        _goDuXeng3.transform.localScale = new Vector3(1, 1, 1);
        _goDuXeng3.GetComponent<UIWidget>().width = 54;
        _goDuXeng3.GetComponent<UIWidget>().height = 52;
        _goDuXeng3.GetComponent<UIWidget>().depth = 40;
        _goDuXeng3.transform.localPosition = new Vector3(-dich1.x, -dich1.y, 0);
        TweenPosition.Begin(_goDuXeng3, timeMoveCard, pointme1);
        _goDuXeng3.GetComponent<TweenPosition>().delay = 0.2f;

        int maxNumber4 = UnityEngine.Random.Range(1, 5);
        string spriteName4 = "gp_pot" + maxNumber4;
        GameObject _goDuXeng4 = ((GameObject)Instantiate(Resources.Load("xeng")));
        _goDuXeng4.GetComponent<UISprite>().spriteName = spriteName4;
        _goDuXeng4.GetComponent<UISprite>().alpha = 0.4f;
        _goDuXeng4.transform.parent = goPot.transform;
        _goDuXeng4.transform.localScale = new Vector3(1, 1, 1);
        _goDuXeng4.GetComponent<UIWidget>().width = 54;
        _goDuXeng4.GetComponent<UIWidget>().height = 52;
        _goDuXeng4.GetComponent<UIWidget>().depth = 40;
        _goDuXeng4.transform.localPosition = new Vector3(-dich1.x, -dich1.y, 0);
        TweenPosition.Begin(_goDuXeng4, timeMoveCard, pointme1);
        _goDuXeng4.GetComponent<TweenPosition>().delay = 0.3f;

        if (isDelete)
        {
            TuTimer.instance(goPot).Begin(0.6f);
            goPot.GetComponent<TuTimer>().onFinish += onFinishTuTime;
        }
    }
    /// <summary>
    /// Destroys every direct child named "xeng(Clone)", the name Unity gives instances of the
    /// "xeng" resource, after removing its own subscription.
    /// </summary>
    void onFinishTuTime(float timeDiff, GameObject goParent)
    {
        goParent.GetComponent<TuTimer>().onFinish -= onFinishTuTime;
        List<GameObject> arrCardObj = new List<GameObject>();
        // Children are collected first and destroyed afterwards, so the transform's child list is
        // not changed while it is being enumerated.
        foreach (Transform child in goParent.transform)
        {
            if (child.gameObject.name.Equals("xeng(Clone)"))
            {
                arrCardObj.Add(child.gameObject);
            }
        }
        foreach (GameObject goXeng in arrCardObj)
        {
            NGUITools.Destroy(goXeng);
        }

    }
    /// <summary>
    /// Builds a new "potCoc" object with a random stack of chips, 4 up to maxNumV − 1 of them, each
    /// 3 units above the last and one depth step higher.
    /// </summary>
    private GameObject cretatePot(int maxNumV)
    {

        GameObject pot = new GameObject();
        pot.name = "potCoc";
        int maxNumber = UnityEngine.Random.Range(4, maxNumV);

        for (int i = 0; i < maxNumber; i++)
        {
            int maxNumber2 = UnityEngine.Random.Range(1, 5);
            string spriteName = "gp_pot" + maxNumber2;
            GameObject _goDuXeng = ((GameObject)Instantiate(Resources.Load("xeng")));
            _goDuXeng.GetComponent<UISprite>().spriteName = spriteName;
            _goDuXeng.transform.parent = pot.transform;
            _goDuXeng.GetComponent<UIWidget>().width = 34;
            _goDuXeng.GetComponent<UIWidget>().height = 32;
            _goDuXeng.GetComponent<UIWidget>().depth = 40 + i;
            _goDuXeng.transform.localPosition = new Vector3(0, i * 3, 0);
        }
        return pot;
    }
    /// <summary>
    /// Adds 4 or 5 chips on top of an existing stack. childCount grows with each chip parented
    /// here, so together with i the spacing is 6 units. Example: with 2 chips already there, the
    /// new ones sit at y 6, 12 and 18.
    /// </summary>
    private void incrateXeng(GameObject goPot)
    {
        int count = 4;
        int maxNumber = UnityEngine.Random.Range(4, 6);

        for (int i = 0; i < maxNumber; i++)
        {
            int maxNumber2 = UnityEngine.Random.Range(1, 5);
            string spriteName = "gp_pot" + maxNumber2;
            GameObject _goDuXeng = ((GameObject)Instantiate(Resources.Load("xeng")));
            _goDuXeng.GetComponent<UISprite>().spriteName = spriteName;
            _goDuXeng.transform.parent = goPot.transform;
            _goDuXeng.GetComponent<UIWidget>().width = 34;
            _goDuXeng.GetComponent<UIWidget>().height = 32;
            _goDuXeng.GetComponent<UIWidget>().depth = 40 + i + goPot.transform.childCount;
            _goDuXeng.transform.localPosition = new Vector3(0, (goPot.transform.childCount + i) * 3, 0);
        }
    }
    private void moveFinish()
    {

    }
    /// <summary>
    /// goSocket is null if Start never ran, so the check avoids a null access when the scene is
    /// torn down early.
    /// </summary>
    private void OnDestroy()
    {
        if (goSocket != null)
        {
            goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage -= onPluginMessageEvent;
            goSocket.GetComponent<PelviRexSocket>().MyJoinRoomEvent -= onJoinRoomEvent;
            goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent -= onPrivateMessageEvent;
            goSocket.GetComponent<PelviRexSocket>().MyPublicMessageEvent -= onPublicMessageEvent;
        }
    }


}
