/*
 * Runs one card-game table scene. Start subscribes to four PelviRexSocket events, and the server's
 * messages then update the seats, the local hand, the action buttons and the turn timers; UI
 * buttons send the player's actions back as PelviRexBussinessMessage objects. Plugin messages
 * enter through onPluginMessageEvent, which sends the game plugin's commands to handlePhom, whose
 * switch calls one handler per command; the result of an action arrives later on that same path,
 * not as a return value. Shared state is the _arrPlayers list, the arrPlayerView seats (which
 * fillPosition rotates so the local player sits at index 0), the mePhom hand and the isPlaying,
 * isDanh and isQuitGame flags. getGheFromName can only find a seat after fillPosition has assigned
 * players, so handlers that rebuild or extend the player list call fillPosition again, and
 * OnDestroy removes the four handlers Start added.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Telsarex.Electroserver5.Api;
using System;

public class PhomVC : MonoBehaviour
{
    /// <summary>
    /// Banner for private messages and lucky-cycle broadcasts; each showing runs a 10-second
    /// TuTimer whose finish handler, onFinishNotify, hides it again.
    /// </summary>
    public GameObject goNotify;
    public UILabel lbNotify;
    /// <summary>
    /// Player records for this table, taken from GameInfo.arrPlayer in Start and rebuilt by
    /// handelePluginReconnect and onListPlayerPhom; fillPosition writes each entry's positionNew,
    /// which selects its seat in arrPlayerView.
    /// </summary>
    List<Player> _arrPlayers;
    /// <summary>
    /// Seat views, each expected to carry a playView component. In solo mode Start cuts this down
    /// to the seats named Ghe1 and Ghe3. After fillPosition, index 0 holds the local player, which
    /// is why the hand-to-table moves write straight into arrPlayerView[0].
    /// </summary>
    public GameObject[] arrPlayerView;
    /// <summary>
    /// Toggled by autoOut; when it is set at the end of onMatchEnd, the client leaves the table
    /// through quytGame.
    /// </summary>
    bool isTudongthoat=false;
    /// <summary>
    /// True from dealing or reconnect until uThanhCong or onMatchEnd; onIsMastOwerRoom reads it so
    /// that a player who becomes owner in the middle of a hand does not get the start button.
    /// </summary>
    bool isPlaying = false;
    /// <summary>
    /// Result rows; onMatchEnd fills them in the order of the server's result array and hides the
    /// rows that have no result.
    /// </summary>
    public GameObject[] arrKetQuaView;
    public GameObject btnAuto;
    /// <summary>
    /// Found by name in Start; every outgoing message and every event subscription goes through its
    /// PelviRexSocket component.
    /// </summary>
    GameObject goSocket;
    GameObject goUserInfor;
    /// <summary>
    /// The local player's hand as a TUPhom; the deal, draw, play, meld, send and U handlers add
    /// cards to it or take cards from it.
    /// </summary>
    public GameObject mePhom;
    /// <summary>
    /// Action buttons; the turn and phase handlers show and hide them to match whose turn it is and
    /// which action the server currently allows.
    /// </summary>
    public GameObject _btnDanh, _btnBatDau, _btnBoc, _btnHabai,_btnAn, _btnGuiBai, _btnU, _btnSapXep;
    public GameObject goKetQuaVIew;
    public GameObject goQuitGame;
    public GameObject title;
    public GameObject hotline;
    public GameObject goChat;
    /// <summary>
    /// Set by danhBaiThanhCong once any card has been played this match and cleared by onMatchEnd;
    /// cotheU uses it to pick a shorter delay.
    /// </summary>
    bool isDanh = false;
    public GameObject pf_VongQuayGiaiDen;
    public GameObject goPoolCards;
    public GameObject go_btnMoney;
    public GameObject go_panelChangeBet;
    public GameObject go_askuser;
    public GameObject go_btnChangeBet;
    /// <summary>
    /// Set by quytGame and by DELETE_ROOM_VIP; the next join-room event then loads the SelectZone
    /// scene instead of staying on this table.
    /// </summary>
    bool isQuitGame = false;
    public GameObject gO_ChuyenThanhCong;
    /// <summary>
    /// Its collider is turned off by clickVQGD and turned back on only when the lucky-cycle pack
    /// list arrives, so a second request cannot be sent while one is pending.
    /// </summary>
    public GameObject btVqgd;
    public GameObject panel_askFriend;
    /// <summary>
    /// Waits one frame, then gives the raw dealt card array to the hand and starts its deal
    /// animation.
    /// </summary>
    IEnumerator delayDealCard(int[] arrcard)
    {
        yield return null;
        mePhom.GetComponent<TUPhom>().arrNumberCards = arrcard;
        mePhom.GetComponent<TUPhom>().dealCard();
    }
    public void onClickSettings()
    {
        PelviRexSetting.instance.setShow(gameObject);
    }

    /// <summary>
    /// Sets up the scene: it registers with the shared message, loading and top-up views,
    /// subscribes to the socket, lays out the seats and buttons, then replays any deal, turn or
    /// reconnect event that GameInfo cached before this scene loaded.
    /// </summary>
    void Start()
    {
        PelviRexMess.instance.addTo(gameObject);
        PelviRexLoadView.instance.addTo(gameObject);
        PelviRexNapThe.instance.addTo(gameObject);
        // The label, chat and title setup runs one frame later in loadElementDelay.
        StartCoroutine(loadElementDelay());
        goKetQuaVIew.transform.localPosition = new Vector3(0, 0, 0);
        goSocket = GameObject.Find("PelviRexSocket");
        // OnDestroy removes these same four handlers; without that, the socket would keep calling
        // into a destroyed scene.
        goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage += new PelviRexSocket.DelegatePluginMessageOnProcess(onPluginMessageEvent);
        goSocket.GetComponent<PelviRexSocket>().MyJoinRoomEvent += new PelviRexSocket.DelegateJoinRoomEvent(onJoinRoomEvent);
        goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent += new PelviRexSocket.DelegatePrivateMessageEvent(onPrivateMessageEvent);
        goSocket.GetComponent<PelviRexSocket>().MyPublicMessageEvent += new PelviRexSocket.DelegatePublicMessageEvent(onPublicMessageEvent);
        _arrPlayers = GameInfo.arrPlayer;
        goKetQuaVIew.SetActive(false);
        // A charging value of "-1" hides the money button; any other value shows it.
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
        // Solo mode keeps only the seats named Ghe1 and Ghe3 and deactivates the rest, so
        // fillPosition then rotates positions modulo 2 instead of the full seat count.
        if (GameInfo.gameName.Equals("Phỏm SoLo"))
        {
            List<GameObject> lst = new List<GameObject>();
            foreach (GameObject go in arrPlayerView)
            {
                if (go.name.Equals("Ghe1") || go.name.Equals("Ghe3"))
                {
                    lst.Add(go);
                }
                else
                {
                    go.SetActive(false);
                }
            }
            arrPlayerView = lst.ToArray();
        }
        // Must run before anything looks up a seat by uuid, because getGheFromName only searches
        // the seats' assigned players.
        fillPosition();
        // Every action button starts hidden; the owner check below and the cached events replayed
        // after it turn back on the ones that apply.
        _btnDanh.SetActive(false);
        _btnBatDau.SetActive(false);
        _btnU.SetActive(false);
        _btnHabai.SetActive(false);
        _btnGuiBai.SetActive(false);
        _btnAn.SetActive(false);
        _btnSapXep.SetActive(false);
        _btnBoc.SetActive(false);
        go_btnChangeBet.SetActive(false);
        // Only the table owner, when the owner is the local player, gets the start and change-bet
        // buttons.
        for (int i = 0; i < _arrPlayers.Count; i++)
        {
            Player player = _arrPlayers[i];
            if (player.isOwner && player.uuid.Equals(User.uuid))
            {
                _btnBatDau.SetActive(true);
                go_btnChangeBet.SetActive(true);
            }
        }
        // Replays events that arrived before this scene existed: a cached deal rebuilds the hand,
        // and a cached next-turn event restores the buttons and the timer.
        if (GameInfo.evInforDealCard != null)
        {
            onGetPoker(GameInfo.evInforDealCard);
        }
        if (GameInfo.evTurnNext != null)
        {
            OnPlayerHaveIsTurn(GameInfo.evTurnNext, SFSConstant.TURN_NEXT);
        }
        // Reconnect state is applied only when the user is flagged as reconnecting, and the cached
        // event is cleared afterwards so that a later scene load cannot replay it.
        if (User.isReconnect)
        {
            if (GameInfo.evReconnect != null)
            {
                handelePluginReconnect(GameInfo.evReconnect);
            }
            GameInfo.evReconnect = null;
        }
    }

    /// <summary>
    /// Runs one frame after Start, resets the auto-quit checkbox sprite to off to match
    /// isTudongthoat's initial false, moves the chat panel under this object and hides it, fills
    /// the hotline and title labels, shows any pending game-state message and finally hides the
    /// loading view.
    /// </summary>
    IEnumerator loadElementDelay()
    {
        yield return null;
        btnAuto.transform.GetChild(0).GetComponent<UISprite>().spriteName = "lg_check_off";
        // Parenting under this object and then resetting the local position to zero and the scale
        // to one places the chat panel at the centre of the table at its natural size.
        goChat.transform.parent = gameObject.transform;
        goChat.transform.localPosition = new Vector3(0, 0, 0);
        goChat.transform.localScale = new Vector3(1, 1, 1);
        goChat.SetActive(false);
        goQuitGame.SetActive(false);
        hotline.GetComponent<UILabel>().text = "HỖ TRỢ : " + User.numberSupport;
        // Only an exact "Phom" game name gets the plain title; every other name, the solo mode
        // included, gets the solo title with the same formatted bet.
        if (GameInfo.gameName.Equals("Phom"))
        {
            title.GetComponent<UILabel>().text = "Phỏm - bàn " + GameInfo.convertMoney("" + GameInfo.betMoney);
        }
        else
        {
            title.GetComponent<UILabel>().text = "Phỏm SoLo - bàn " + GameInfo.convertMoney("" + GameInfo.betMoney);
        }

        // A non-empty GameInfo.gameState is shown once as a popup message when the table opens.
        if (!GameInfo.gameState.Equals(string.Empty))
        {
            PelviRexMess.instance.setText(GameInfo.gameState);
        }
        // With charging "-1" the quit dialog's first child is hidden as well, matching the hidden
        // money button from Start.
        if (User.charing.Equals("-1"))
        {
            goQuitGame.transform.GetChild(0).gameObject.SetActive(false);
        }
        PelviRexLoadView.instance.hiddenLoading();
    }

    /// <summary>
    /// Yields one frame and does nothing more.
    /// </summary>
    IEnumerator delayHandleReconnect()
    {
        yield return null;
    }

    /// <summary>
    /// A join-room event only matters after a quit or VIP-room deletion has set isQuitGame; the
    /// flag is cleared before the scene change so that a second join event does not load the scene
    /// twice.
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
    /// Rebuilds the whole table from a reconnect snapshot: bet and title, the local identity, the
    /// player list from "18", each seat's caught and dropped cards, the local hand with its meld
    /// groups first, and the current turn's timer and buttons. It is called from Start for a cached
    /// snapshot and from handlePhom for command 125.
    /// </summary>
    void handelePluginReconnect(PluginMessageEvent ev)
    {
        GameInfo.betMoney = ev.Parameters.getInteger("b", 0);
        if (GameInfo.gameName.Equals("Phom"))
        {
            title.GetComponent<UILabel>().text = "Phỏm - bàn " + GameInfo.convertMoney("" + GameInfo.betMoney);
        }
        else
        {
            title.GetComponent<UILabel>().text = "Phỏm SoLo - bàn " + GameInfo.convertMoney("" + GameInfo.betMoney);
        }
        // If "p" is present, it overwrites User.uuid and User.userName, so all later comparisons
        // with the local player use the server's values.
        EsObject objMe = ev.Parameters.getEsObject("p", null);
        Util.Log("thong tin cua minh");
        isPlaying = true;
        if (objMe != null)
        {
            User.uuid = objMe.getString("5", string.Empty);
            User.userName = objMe.getString("u", string.Empty);
        }
        // The phase from "16" decides below whether the owner gets the start button (phase 3) and
        // whether the play button may appear.
        int phase = ev.Parameters.getInteger("16", 0);
        int[] arrBai = null;
        EsObject[] objEsCardPhom = null;
        EsObject[] darrData = ev.Parameters.getEsObjectArray("18", null);
        // The old list and every seat's caught and dropped cards are cleared before the snapshot
        // is applied, so nothing from before the reconnect remains.
        _arrPlayers.Clear();
        foreach (GameObject go in arrPlayerView)
        {
            // dealCardEnable is turned off before clearing, so that the cards inserted again from
            // the snapshot are placed without the deal behaviour.
            go.GetComponent<playView>().goPhomCatch.GetComponent<TUPhom>().dealCardEnable = false;
            go.GetComponent<playView>().goPhomDrop.GetComponent<TUPhom>().dealCardEnable = false;
            go.GetComponent<playView>().goPhomCatch.GetComponent<TUPhom>().clearTuPhom();
            go.GetComponent<playView>().goPhomDrop.GetComponent<TUPhom>().clearTuPhom();
        }
        int[] arrayCardAn = null;

        if (darrData != null)
        {
            foreach (EsObject eo in darrData)
            {
                Player p = new Player();
                p.uuid = eo.getString("5", string.Empty);
                p.userName = eo.getString("u", string.Empty);
                p.money = eo.getString("6", string.Empty);
                // A missing position defaults to 4 here, unlike onListPlayerPhom, which defaults
                // to 0.
                p.position = eo.getInteger("9", 4);
                p.isOwner = eo.getBoolean("11", false);
                p.avatar = "sg_avata";
                p.arrCardAn = eo.getIntegerArray(SFSConstant.CARD_AN, null);
                p.arrCardDanh = eo.getIntegerArray(SFSConstant.CARD_DANH, null);
                p.arrCardHa = eo.getIntegerArray(SFSConstant.CARD_HA, null);
                p.isLaying = eo.getBoolean("iL", false);
                // Only the local player's entry supplies the hand, the eaten cards to highlight
                // and the meld groups.
                if (User.uuid.Equals(p.uuid))
                {
                    arrayCardAn = eo.getIntegerArray(SFSConstant.CARD_AN, null);

                    // A player who has laid down takes the hand from "44"; otherwise it comes from
                    // "20".
                    if (p.isLaying)
                    {
                        arrBai = eo.getIntegerArray("44", null);
                    }
                    else
                    {
                        arrBai = eo.getIntegerArray("20", null);
                    }
                    objEsCardPhom = eo.getEsObjectArray("46", null);
                    // An owner reconnecting in phase 3 gets the start and change-bet buttons back.
                    if (p.isOwner)
                    {
                        if (phase == 3)
                        {
                            _btnBatDau.SetActive(true);
                            go_btnChangeBet.SetActive(true);

                        }
                    }
                }
                _arrPlayers.Add(p);
            }
        }
        Util.Log("Danh sach MOI " + _arrPlayers.Count);
        // Seats are reassigned from the rebuilt list before insertDropCatch and the turn lookup
        // below search them by uuid.
        fillPosition();
        // The table cards are filled one frame later by insertDropCatch, after the clearTuPhom
        // calls above.
        StartCoroutine(insertDropCatch());
        isPlaying = true;
        if (arrBai != null)
        {
            Util.Log("BAT FAU CHIA BAI ");
            List<int> arrPhomCatch = new List<int>();
            // Meld cards go first, sorted within each group; the rest of the hand follows in
            // ascending order. Example: groups giving [3,5,8] and a hand [12,3,8,5,1] leave [12,1]
            // after removal, which sorts to [1,12], so the hand is laid out as [3,5,8,1,12].
            int[] arrPhom = GetPhom(objEsCardPhom);
            mePhom.GetComponent<TUPhom>()._arrPhomKhiAn = arrPhom;

            arrPhomCatch.AddRange(arrPhom);
            List<int> listBai = new List<int>();
            foreach (int iBai in arrBai)
            {
                listBai.Add(iBai);
            }



            if (arrPhomCatch.Count > 0)
            {
                foreach (int number in arrPhomCatch)
                {
                    int numberCard = number;
                    // List.Find returns the int default 0 when nothing matches, so a meld card
                    // missing from the hand removes nothing unless the hand holds a 0.
                    int found = listBai.Find((xx) =>
                    {
                        return xx == numberCard;
                    }
                    );
                    listBai.Remove(found);
                }
            }
            listBai.Sort();
            arrPhomCatch.AddRange(listBai);

            foreach (int i in arrBai)
            {
                Util.Log("mang card" + i);
            }
            mePhom.GetComponent<TUPhom>().clearTuPhom();
            // The hand is cleared and filled again from the merged order, then the cards listed in
            // CARD_AN are highlighted among them.
            mePhom.GetComponent<TUPhom>().insertNumber(arrPhomCatch.ToArray(), true);
            mePhom.GetComponent<TUPhom>().toMauCardAnReconnect(arrayCardAn);
            _btnSapXep.SetActive(true);
        }
        // xet tu round
        EsObject objCurrentPlayer = ev.Parameters.getEsObject("cP", null);
        // Every seat's turn timer is zeroed first, so only the current player's seat counts down.
        if (objCurrentPlayer != null)
        {

            string uuidCurrentPlayer = objCurrentPlayer.getString("5", string.Empty);
            foreach (GameObject gechoi in arrPlayerView)
            {
                gechoi.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
            }
            GameObject ghetutru = getGheFromName(uuidCurrentPlayer);
            if (ghetutru != null)
            {
                // The remaining time "rmT" is divided by SFSConstant.COUNT_DOWN with integer
                // division, which drops the remainder: 14500 divided by 1000 would give 14. The
                // value is written one frame later by drawTime.
                StartCoroutine(drawTime(ghetutru, ev.Parameters.getInteger("rmT", 0) / SFSConstant.COUNT_DOWN));
            }
            // The player state "pS" restores the local buttons: WAITING_DROP shows draw and hides
            // play; WAITING_TAKE_POKER hides draw and shows play unless the phase is 3. Any other
            // state, or a current player who is not local, leaves the buttons as they were.
            int pS = objCurrentPlayer.getInteger("pS", -1);
            if (uuidCurrentPlayer.Equals(User.uuid))
            {
                if (pS == SFSConstant.WAITING_DROP)
                {
                    _btnBoc.SetActive(true);
                    _btnDanh.SetActive(false);
                }
                else if (pS == SFSConstant.WAITING_TAKE_POKER)
                {
                    _btnBoc.SetActive(false);
                    if (phase != 3)
                    {
                        _btnDanh.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Waits one frame and then redraws each seated player's table cards. A player who has laid
    /// down shows the laid cards; other players show their eaten cards, except the local player,
    /// whose eaten cards are already highlighted in the hand. Every player's discards go to the
    /// drop pile.
    /// </summary>
    IEnumerator insertDropCatch()
    {
        yield return null;
        foreach (Player temp in _arrPlayers)
        {
            GameObject gheTemp = getGheFromName(temp.uuid);
            if (gheTemp != null)
            {
                if (temp.isLaying)
                {
                    gheTemp.GetComponent<playView>().goPhomCatch.GetComponent<TUPhom>().insertNumber(temp.arrCardHa, true);
                }
                else if (!temp.uuid.Equals(User.uuid))
                {
                    gheTemp.GetComponent<playView>().goPhomCatch.GetComponent<TUPhom>().insertNumber(temp.arrCardAn, true);
                }
                // The drop pile gets the array both as arrNumberCards and through insertNumber.
                gheTemp.GetComponent<playView>().goPhomDrop.GetComponent<TUPhom>().arrNumberCards = temp.arrCardDanh;
                gheTemp.GetComponent<playView>().goPhomDrop.GetComponent<TUPhom>().insertNumber(temp.arrCardDanh, true);
            }

        }
    }

    /// <summary>
    /// Waits one frame before starting the seat's turn timer with the given time, so the zeroing of
    /// all timers above has already been applied.
    /// </summary>
    IEnumerator drawTime(GameObject gheNGuoiDanh1, int time)
    {
        yield return null;
        gheNGuoiDanh1.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = time;
    }

    /// <summary>
    /// Chat text appears in a bubble over the sender's seat; the sender is matched by comparing the
    /// event's UserName with the players' uuids, and a message with no match is dropped.
    /// </summary>
    void onPublicMessageEvent(PublicMessageEvent ev)
    {
        GameObject ghe = getGheFromName(ev.UserName);
        if (ghe != null)
        {
            ghe.GetComponent<playView>().goTapChat.GetComponent<TapChat>().setText(ev.Message);
        }
    }
    /// <summary>
    /// Messages of six characters or fewer are ignored, and so are longer ones that begin with
    /// "invite"; any other message is shown in the banner for 10 seconds.
    /// </summary>
    void onPrivateMessageEvent(PrivateMessageEvent ev)
    {
        Debug.Log("sadasda asda sdas" + ev.Message);
        if (ev.Message.Length > 6)
        {
            if (!ev.Message.Substring(0, 6).Equals("invite"))
            {
                goNotify.SetActive(true);
                lbNotify.text = ev.Message;
                TuTimer.instance(goNotify).Begin(10);
                // The handler is added after each Begin and removes itself in onFinishNotify, so
                // each shown banner leaves no subscription behind.
                goNotify.GetComponent<TuTimer>().onFinish += new TuTimer.Finish(onFinishNotify);
            }
        }

    }
    void onFinishNotify(float timeDiff, GameObject goParent)
    {
        // Removing a newly created delegate works because C# delegates compare equal by target and
        // method.
        goNotify.GetComponent<TuTimer>().onFinish -= new TuTimer.Finish(onFinishNotify);
        goNotify.SetActive(false);
    }
    public void inItUI()
    {
    }
    public void clickNapthe()
    {
        goQuitGame.SetActive(false);
        PelviRexNapThe.instance.setShow();
    }
    /// <summary>
    /// The request for the lucky-cycle packs goes out while the button is disabled; the
    /// LuckyCyclePlugin reply in onPluginMessageEvent enables it again only when the pack list is
    /// not null.
    /// </summary>
    public void clickVQGD()
    {
        btVqgd.GetComponent<BoxCollider>().enabled = false;
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getItemLuckyCycle());
    }

    public void clickChat()
    {
        Util.Log("clickChat ");
        goChat.SetActive(true);
    }

    public void sapXep()
    {
        mePhom.GetComponent<TUPhom>().sapXepPhomWhenClickNut();
    }

    /// <summary>
    /// The loading view stays up until a plugin reply arrives, because onPluginMessageEvent hides
    /// it for every plugin message except the login-again case.
    /// </summary>
    public void batDau()
    {
        PelviRexLoadView.instance.showLoading();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.startGame(GameInfo.zoneID, GameInfo.roomID));
    }
    /// <summary>
    /// Exactly one selected card is required; zero or several selected cards show a prompt, and
    /// nothing is sent.
    /// </summary>
    public void danhBai()
    {
        int[] arr = mePhom.GetComponent<TUPhom>().getArrCardPush();
        if (arr.Length > 1 || arr.Length == 0)
        {
            PelviRexMess.instance.setText("Chọn 1 quân bài để đánh.");
        }
        else
        {
            Util.Log("Nhung con bai danh len " + arr.ToString());
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.danhBaiPhom(arr[0], GameInfo.zoneID, GameInfo.roomID));
        }
    }
    public void bocBai()
    {
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.bocBai(GameInfo.roomID, GameInfo.zoneID));
    }
    /// <summary>
    /// Sends whatever cards are selected, with no count check here; the server's reply arrives as
    /// PHOM_CARD or MELD_SUCCESS.
    /// </summary>
    public void haBai()
    {
        int[] arr = mePhom.GetComponent<TUPhom>().getArrCardPush();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.haBai(GameInfo.roomID, GameInfo.zoneID, arr));
    }

    public void guiBai()
    {
        Debug.Log("guibai");
        int[] arr = mePhom.GetComponent<TUPhom>().getArrCardPush();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.guiBai(GameInfo.roomID, GameInfo.zoneID, arr));
    }
    public void U()
    {
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.uDi(GameInfo.roomID, GameInfo.zoneID));
    }
    public void AnBai()
    {
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.anBai(GameInfo.roomID, GameInfo.zoneID));
    }
    public void boLuot()
    {
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.boLuot(GameInfo.roomID, GameInfo.zoneID));
    }
    /// <summary>
    /// Sets isQuitGame before sending, so the join-room event that follows the quit loads the
    /// SelectZone scene.
    /// </summary>
    public void quytGame()
    {
        PelviRexLoadView.instance.showLoading();
        isQuitGame = true;
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.quitGame(GameInfo.zoneID, GameInfo.roomID));
    }
    /// <summary>
    /// Entry point for all plugin messages. The login-again reply is handed to the socket and
    /// nothing else runs. For any other message, the loading view is hidden, the message is routed
    /// by plugin name, and afterwards, for every plugin, a "1" key carrying 34 or 35 shows a friend
    /// request or a friend-removal notice.
    /// </summary>
    void onPluginMessageEvent(PluginMessageEvent ev)
    {
        Util.Log("onPluginMessageEvent  " + ev.Parameters.ToString());
        Util.Log("PluginName  " + ev.PluginName);
        EsObject data = ev.Parameters;
        string pluginName = ev.PluginName;
        int cmd = ev.Parameters.getInteger(SFSConstant.CMD, SFSConstant.CMD_NULL);
        // Only a message from that plugin whose "l" string equals "ok" takes this path; the null
        // check first keeps the default lookup from being compared.
        if (ev.PluginName.Equals("LaGenteACB") && ev.Parameters.getString("l", null) != null && ev.Parameters.getString("l").Equals("ok"))
        {
            goSocket.GetComponent<PelviRexSocket>().handleLoginAgain(ev);
            return;
        }
        PelviRexLoadView.instance.hiddenLoading();
        // Commands from the game plugin named by SFSConstant.PLUGIN_NAME all go through
        // handlePhom.
        if (pluginName.Equals(SFSConstant.PLUGIN_NAME))
        {

            handlePhom(ev);
        }
        else if (pluginName.Contains("LuckyCyclePlugin"))
        {
            PelviRexLoadView.instance.hiddenLoading();
            // GET_ITEM_LUCKY_CYCLE stores the packs in GameInfo.arrPacks and opens the wheel only
            // when packs are present; a broadcast is shown to every user except the one named in
            // "u".
            if (cmd == SFSConstant.GET_ITEM_LUCKY_CYCLE)
            {
                GameInfo.arrPacks = data.getEsObjectArray("packs", null);
                if (GameInfo.arrPacks != null)
                {
                    btVqgd.GetComponent<BoxCollider>().enabled = true;
                    pf_VongQuayGiaiDen.SetActive(true);
                }
            }
            else if (cmd == SFSConstant.BROADCAST_LUCKY_CYCLE && !User.userName.Equals(ev.Parameters.getString("u",string.Empty)))
            {
                goNotify.SetActive(true);
                lbNotify.text = ev.Parameters.getString("m", string.Empty);
                TuTimer.instance(goNotify).Begin(10);
                goNotify.GetComponent<TuTimer>().onFinish += new TuTimer.Finish(onFinishNotify);
            }
        }
        else if (pluginName.Equals("RemittancePlugin") && cmd == 91)
        {
            // Command 91 from RemittancePlugin carries a transfer; only the recipient named in
            // "104" reacts, using "108" as the amount and "106" as the recipient's new balance.
            string un_from = ev.Parameters.getString("102", string.Empty);
            string un_to = ev.Parameters.getString("104", string.Empty);
            string nlpf_from = ev.Parameters.getString("105", string.Empty);
            string nlpf_to = ev.Parameters.getString("106", string.Empty);
            string nlw_to = ev.Parameters.getString("107", string.Empty);
            string amount = ev.Parameters.getString("108", string.Empty);
            if (un_to.Equals(User.userName))
            {
                gO_ChuyenThanhCong.SetActive(true);
                gO_ChuyenThanhCong.transform.GetChild(1).transform.GetChild(3).GetComponent<UILabel>().text = "Bạn nhận được " + Save.convertMoney(amount) + " từ " + un_from + ". \n Chúc bạn chơi game vui vẻ.";
                User.money = nlpf_to;
                // The balance is written to User.money, to the first matching player entry and to
                // seat 0's label, which fillPosition keeps for the local player.
                foreach (Player p in _arrPlayers)
                {
                    if (p.userName.Equals(User.userName))
                    {
                        p.money = nlpf_to;
                        break;
                    }
                }
                arrPlayerView[0].GetComponent<playView>().setTextMoney(nlpf_to);
            }
        }
        // This check is not in the else-chain above, so a message from any plugin that has a "1"
        // key is also examined here.
        if (data.variableExists("1"))
        {
            int type = data.getInteger("1", 0);
            switch (type)
            {
                // A friend request whose sender in "3" is not the local user fills the popup label
                // and shows the popup with the sender's name.
                case 34:
                    if (data.variableExists("3"))
                    {
                        if (!data.getString("3").Equals(User.userName))
                        {
                            panel_askFriend.transform.GetChild(0).GetComponent<UILabel>().text = "Bạn đã nhận được lời mời kết bạn từ " + data.getString("3", string.Empty);
                            panel_askFriend.GetComponent<popRequireFriends>().showSelf(data.getString("3"));
                        }
                    }
                    break;
                // A removal notice is shown only when the name in "3" is not the local user.
                case 35:
                    if (data.variableExists("3"))
                    {
                        if (!data.getString("3", string.Empty).Equals(User.userName))
                        {
                            PelviRexMess.instance.setText(data.getString("3", string.Empty) + " đã hủy kết bạn với bạn");
                        }
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Starts a new hand: it marks the table as playing, hides start, clears every seat's table
    /// cards, stores the meld groups as the hand's _arrPhomKhiAn, deals the raw "20" array one
    /// frame later, plays the deal sound 13 times if sound is on and shows the sort button.
    /// </summary>
    private void onGetPoker(PluginMessageEvent ev)
    {
        isPlaying = true;
        _btnBatDau.SetActive(false);
        foreach (GameObject go in arrPlayerView)
        {
            go.GetComponent<playView>().goPhomCatch.GetComponent<TUPhom>().clearTuPhom();
            go.GetComponent<playView>().goPhomDrop.GetComponent<TUPhom>().clearTuPhom();
        }
        Util.Log("BAT FAU CHIA BAI ");
        List<int> arrPhomCatch = new List<int>();
        // GetPhom flattens the meld groups, sorting within each group; the result is stored for
        // the hand and also seeds the merged order below.
        int[] arrPhom = GetPhom(ev.Parameters.getEsObjectArray("46", null));
        mePhom.GetComponent<TUPhom>()._arrPhomKhiAn = arrPhom;
        arrPhomCatch.AddRange(arrPhom);
        int[] arrBai = ev.Parameters.getIntegerArray("20");
        List<int> listBai = new List<int>();
        foreach (int iBai in arrBai)
        {
            listBai.Add(iBai);
        }
        // The merged order (melds first, then the remaining cards sorted) is built the same way as
        // in the reconnect handler, but delayDealCard below receives the raw arrBai.
        if (arrPhomCatch.Count > 0)
        {
            foreach (int number in arrPhomCatch)
            {
                int numberCard = number;
                int found = listBai.Find((xx) =>
                {
                    return xx == numberCard;
                }
                );
                listBai.Remove(found);
            }
        }
        listBai.Sort();
        arrPhomCatch.AddRange(listBai);
        foreach (int i in arrBai)
        {
            Util.Log("mang card" + i);
        }
        mePhom.GetComponent<TUPhom>().clearTuPhom();
        StartCoroutine(delayDealCard(arrBai));
        if (Save.isSound)
        {
            playSound(13);
        }
        _btnSapXep.SetActive(true);
    }
    /// <summary>
    /// Counts down by recursion: each call with a count above zero starts playSoundCard, which
    /// waits 0.1 s, plays once and calls back with count minus one. A count of 13 gives 13 plays
    /// over about 1.3 s, and zero or less plays nothing.
    /// </summary>
    void playSound(int numberCard)
    {
        if (numberCard > 0)
        {
            StartCoroutine(playSoundCard(numberCard));
        }
    }
    IEnumerator playSoundCard(int numberCard)
    {
        yield return new WaitForSeconds(0.1f);
        title.GetComponent<AudioSource>().Play();
        numberCard--;
        playSound(numberCard);
    }

    /// <summary>
    /// Dispatches one game-plugin message on its SFSConstant.CMD value. Request replies carry an
    /// error string under SFSConstant.EC: an empty string means success and calls the matching
    /// handler, a known code shows a message, and an unknown code shows nothing. Push notifications
    /// call their handler directly. Commands not listed fall through to default and are ignored.
    /// </summary>
    void handlePhom(PluginMessageEvent ev)
    {
        int cmd = ev.Parameters.getInteger(SFSConstant.CMD, SFSConstant.CMD_NULL);
        switch (cmd)
        {
            // A start reply without an error deals the hand at once through onGetPoker, the same
            // path GET_POKER uses.
            case SFSConstant.START_GAME:
                string errORsG = ev.Parameters.getString(SFSConstant.EC, string.Empty);
                if (!errORsG.Equals(string.Empty))
                {
                    if (errORsG.Equals(SFSConstant.EC_START_GAME_NOT_OWNER))
                    {
                        PelviRexMess.instance.setText("Không phải là chủ phòng !");
                    }
                    else if (errORsG.Equals(SFSConstant.EC_START_GAME_PLAYING))
                    {
                        PelviRexMess.instance.setText("Bàn đã đang chơi rồi !");
                    }
                    else if (errORsG.Equals(SFSConstant.EC_START_GAME_PLAYER_NOT_ENOUGH))
                    {
                        PelviRexMess.instance.setText("Số người chơi không đủ bắt đầu !");
                    }
                }
                else
                {
                    onGetPoker(ev);
                }
                break;
            // A play reply with an empty error moves the card through danhBaiThanhCong, as
            // DROP_POKER_SUCCESS does.
            case SFSConstant.DROP_POKER_URO:
                string errOrDanh = ev.Parameters.getString(SFSConstant.EC, string.Empty);
                if (!errOrDanh.Equals(string.Empty))
                {
                    if (errOrDanh.Equals(SFSConstant.EC_DROP_POKER_AGAIN))
                    {
                        PelviRexMess.instance.setText("Bài đánh không đúng !");
                    }
                    else if (errOrDanh.Equals(SFSConstant.EC_DROP_IN_MELT))
                    {
                        PelviRexMess.instance.setText("Bài đánh trong phỏm !");
                    }
                    else if (errOrDanh.Equals(SFSConstant.EC_NOT_TURN))
                    {
                        PelviRexMess.instance.setText("Chưa đến lượt !");
                    }
                    else if (errOrDanh.Equals("23"))
                    {
                        PelviRexMess.instance.setText("Quân bài đánh không thuộc giải cho phép !");
                    }
                }
                else
                {
                    danhBaiThanhCong(ev);
                }
                break;
            // A draw reply with an empty error goes through bocBaiThanhCong, as TAKE_POKER_SUCCESS
            // does.
            case SFSConstant.TAKE_POKER:
                string errOrBoc = ev.Parameters.getString(SFSConstant.EC, string.Empty);
                if (!errOrBoc.Equals(string.Empty))
                {
                    if (errOrBoc.Equals(SFSConstant.EC_TAKE_POKER_NO_DROP))
                    {
                        PelviRexMess.instance.setText("Bốc card không hợp lệ");
                    }
                }
                else
                {
                    bocBaiThanhCong(ev);
                }
                break;
            case SFSConstant.ERROR:
                PelviRexLoadView.instance.hiddenLoading();
                onError(ev);
                break;
            case SFSConstant.QUIT_GAME:
                Util.Log("QUIT GAME");
                onQuitGame(ev);
                break;
            case SFSConstant.PLAYER_LEVE_ROOM:

                Util.Log("CO NGUOI ROI PHONG");
                PelviRexLoadView.instance.hiddenLoading();
                onPlayerLeaveRoom(ev);
                break;
            case SFSConstant.PLAYER_JOIN_ROOM:

                Util.Log("CO NGUOI JOIN PHONG");
                PelviRexLoadView.instance.hiddenLoading();
                onPlayerJoinRoom(ev);
                break;
            // Entering the dealing phase makes the client send a ping message back; entering the
            // prepare phase gives the local owner the start and change-bet buttons again and hides
            // the meld button.
            case SFSConstant.PHASE_CHANGE://updatePHASE   
                int phase_next = ev.Parameters.getInteger("15");
                if (phase_next == SFSConstant.PHASE.DEALING_CARD)//chia card
                {
                    goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.pingPong(GameInfo.zoneID, GameInfo.roomID));


                }
                else if (phase_next == SFSConstant.PHASE.PREPARE)//san sang
                {
                    if (_arrPlayers != null)
                    {
                        foreach (Player p in _arrPlayers)
                        {
                            if (p.uuid == User.uuid && p.isOwner)
                            {
                                _btnBatDau.SetActive(true);
                                _btnHabai.SetActive(false);
                                go_btnChangeBet.SetActive(true);
                            }
                        }
                    }

                }
                break;
            case SFSConstant.TAKE_POKER_SUCCESS:
                Util.Log("BOC BAI THANH CONG");
                PelviRexLoadView.instance.hiddenLoading();
                bocBaiThanhCong(ev);
                break;
            case SFSConstant.BROADCAST_LUCKY_CYCLE:
                if (!User.userName.Equals(ev.Parameters.getString("u", string.Empty)))
                {
                    goNotify.SetActive(true);
                    lbNotify.text = ev.Parameters.getString("m", string.Empty);
                    TuTimer.instance(goNotify).Begin(10);
                    goNotify.GetComponent<TuTimer>().onFinish += new TuTimer.Finish(onFinishNotify);
                }
                break;
            // Command 125 carries a full reconnect snapshot and rebuilds the table in place.
            case 125:
                handelePluginReconnect(ev);
                break;
            // Only the first player whose userName matches "u" has their uuid replaced by "5", so
            // later seat lookups by uuid find that player under the new id.
            case SFSConstant.PLAYER_UPDATE_ID_SFS:
                string un = ev.Parameters.getString("u",string.Empty);
                foreach (Player playing in _arrPlayers)
                {
                    if (playing.userName.Equals(un))
                    {
                        playing.uuid = ev.Parameters.getString("5", string.Empty);
                        break;
                    }
                }
                break;
            // The new bet is stored at once; every user except the one named in "u" gets a dialog,
            // and the title is updated only when OnAcceptNewBet closes it.
            case SFSConstant.CHANGE_BET_VALUE://đổi mức cược
                GameInfo.betMoney = ev.Parameters.getInteger("b", 0);
                if (!User.userName.Equals(ev.Parameters.getString("u", string.Empty)))
                {
                    go_askuser.transform.GetChild(0).GetComponent<UILabel>().text =
                        "Chủ phòng đã thay đổi mức cược bàn chơi là " + GameInfo.convertMoney("" + GameInfo.betMoney);
                    go_askuser.SetActive(true);
                }
                break;
            // Only hides the loading view and shows the wait notice; the start request is not sent
            // again.
            case SFSConstant.CHANGE_BET_BEFORE_START:
                PelviRexLoadView.instance.hiddenLoading();
                PelviRexMess.instance.setText("Phải chờ 5 giây sau khi đổi mức cược mới được bắt đầu");
                break;
            case SFSConstant.GET_POKER:
                Util.Log("CHIA BAI");
                PelviRexLoadView.instance.hiddenLoading();
                onGetPoker(ev);
                break;
            case SFSConstant.GET_MASTER_ROOM:
                Util.Log("CHU PHONG");
                PelviRexLoadView.instance.hiddenLoading();
                onIsMastOwerRoom(ev);
                break;
            // Next-turn and draw-turn messages share OnPlayerHaveIsTurn; the type argument chooses
            // which button the local player gets.
            case SFSConstant.TURN_NEXT:
                Util.Log("NGUOI CO LUOT DANh");
                PelviRexLoadView.instance.hiddenLoading();
                OnPlayerHaveIsTurn(ev, SFSConstant.TURN_NEXT);
                break;
            case SFSConstant.DROP_POKER_SUCCESS:
                Util.Log("DANH BAI THANH CONG");
                danhBaiThanhCong(ev);
                break;
            case SFSConstant.TAKE_POKER_TURN://Bốc bài
                Util.Log("NGUOI CO TURN BOC BAI");
                PelviRexLoadView.instance.hiddenLoading();
                OnPlayerHaveIsTurn(ev, SFSConstant.TAKE_POKER_TURN);
                break;
            case SFSConstant.MATCH_END:
                Util.Log("BAN TIN KET THUC VAN CHOI");
                PelviRexLoadView.instance.hiddenLoading();
                onMatchEnd(ev);
                break;
            // Commands 29, 31 and 32 edit the cached table list GameInfo.listBanTrongPhong in
            // updateRoom, with no visible change on this screen.
            case 29://Cap nhap phong
                updateRoom(ev, 29);
                break;
            case 31://Cap nhap phong
                updateRoom(ev, 31);
                break;
            case 32://Cap nhap phong
                Util.Log("XOA BAN");
                updateRoom(ev, 32);
                break;
            case SFSConstant.CHAT_CHEM:
                Util.Log("CHAT CHEM");
                PelviRexLoadView.instance.hiddenLoading();
                onChatChem(ev);
                break;
            // Only the local player's User.money changes here; seat labels are not refreshed.
            case SFSConstant.UPDATE_MONEY:
                Util.Log("Update Monery");
                if (ev.Parameters.getString("5", string.Empty).Equals(User.uuid))
                { 
                    User.money = ev.Parameters.getString("6", string.Empty);
                }
                break;
            // Hides play and meld and shows eat and draw, leaving the choice between them to the
            // player.
            case SFSConstant.ACTION_TAKE_OVER_POKER:
                Util.Log("TIN HIEU AN BAI");
                PelviRexLoadView.instance.hiddenLoading();
                _btnDanh.SetActive(false);
                _btnAn.SetActive(true);
                _btnBoc.SetActive(true);
                _btnHabai.SetActive(false);
                break;
            case SFSConstant.ACTION_MEN:
                Util.Log("TIN HIEU MOM");
                PelviRexLoadView.instance.hiddenLoading();
                break;
            case SFSConstant.MELD_SUCCESS://Hạ bài thành công
                Util.Log("NGUOI CHOI HA BAI");
                PelviRexLoadView.instance.hiddenLoading();
                haBaiThanhCong(ev);
                break;
            case SFSConstant.TAKE_OVER_POKER_SUCCESS://An Bai
                Util.Log("AN BAI THANH CONG");
                PelviRexLoadView.instance.hiddenLoading();
                anBaiThanhCong(ev);
                break;
            case SFSConstant.LIST_PHOM:
                Util.Log("DANH SACH PHOM");
                PelviRexLoadView.instance.hiddenLoading();
                onMeldPhom(ev);
                break;
            // cotheHa highlights the meldable cards after a 0.5 s timer, while the buttons change
            // at once: play and meld shown, eat and draw hidden.
            case SFSConstant.TURN_2://Tin hieu Hạ
                Util.Log("TÍN HIEU HA BAI");
                PelviRexLoadView.instance.hiddenLoading();
                cotheHa(ev);
                _btnDanh.SetActive(true);
                _btnAn.SetActive(false);
                _btnBoc.SetActive(false);
                _btnHabai.SetActive(true);
                break;
            case SFSConstant.NOTIFY_U:
                Util.Log("TÍN HIEU CHUYEN BAI");
                PelviRexLoadView.instance.hiddenLoading();
                chuyenBai(ev);
                break;
            case SFSConstant.TURN_3://Tin hieu U
                Util.Log("TÍN HIEU U");
                PelviRexLoadView.instance.hiddenLoading();
                cotheU(ev);
                break;
            case SFSConstant.SUCCESS_U://U thanh cong
                Util.Log("TÍN HIEU U");
                PelviRexLoadView.instance.hiddenLoading();
                uThanhCong(ev);
                break;
            case SFSConstant.TURN_4://Tin hieu Gui
                Util.Log("TÍN Gui");
                PelviRexLoadView.instance.hiddenLoading();
                cotheGui(ev);
                break;
            case SFSConstant.SUCCESS_GUI://Gui bai
                Util.Log("Gui bai thanh cong");
                PelviRexLoadView.instance.hiddenLoading();
                guiBaiThanhCong(ev);
                break;
            // An eat reply with an empty error is handled by anBaiThanhCong, the same handler as
            // TAKE_OVER_POKER_SUCCESS.
            case SFSConstant.SUCCESS_CHAT_U:
                string errORana = ev.Parameters.getString(SFSConstant.EC, string.Empty);
                if (!errORana.Equals(string.Empty))
                {
                    if (errORana.Equals(SFSConstant.EC_TAKE_OVER_UO_NO_CARD))
                    {
                        PelviRexMess.instance.setText("Người ăn card không hợp lệ");
                    }
                    else if (errORana.Equals(SFSConstant.EC_TAKE_OVER_IN_MELT_UO))
                    {
                        PelviRexMess.instance.setText("Ăn card không hợp lệ !");
                    }
                }
                else
                {
                    anBaiThanhCong(ev);
                }
                break;
            case SFSConstant.SUCCESS_CHUYEN_BAI:
                chuyenBai(ev);
                break;
            case SFSConstant.MATCH_END_EXCEPTION:
                onMatchEnd(ev);
                break;
            // A meld reply with an empty error is handled by haBaiThanhCong, the same handler as
            // MELD_SUCCESS.
            case SFSConstant.PHOM_CARD://hạ bài
                string errOrha = ev.Parameters.getString(SFSConstant.EC, string.Empty);
                if (!errOrha.Equals(string.Empty))
                {
                    if (errOrha.Equals(SFSConstant.EC_SUCCESS_MELD_POKER_TURN))
                    {
                        PelviRexMess.instance.setText("Người chơi chưa đến lượt hạ phỏm");
                    }
                    else if (errOrha.Equals(SFSConstant.EC_SUCCESS_MELD_POKER_EMPTY))
                    {
                        PelviRexMess.instance.setText("Phỏm rỗng ,không hợp lệ !");
                    }
                    else if (errOrha.Equals(SFSConstant.EC_SUCCESS_MELD_POKER_INVALID))
                    {
                        PelviRexMess.instance.setText("ĂPhỏm không hợp lệ !");
                    }
                    else if (errOrha.Equals(SFSConstant.EC_SUCCESS_CARD_UO_IN_HAND))
                    {
                        PelviRexMess.instance.setText("Con bài ăn vẫn ở trên bài !");
                    }
                }
                else
                {
                    haBaiThanhCong(ev);
                }
                break;
            case SFSConstant.NOTIFY_U_TURN:
                cotheU(ev);
                break;
            // U_CARD is routed to cotheHa, which highlights the cards and shows the meld button.
            case SFSConstant.U_CARD:
                cotheHa(ev);
                break;
            // Requests a move to the zone and room given in "1" and "2" without setting
            // isQuitGame, so the join event that follows does not leave the scene.
            case SFSConstant.UPDATE_NEW_ROOM_VIP:
                goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZoneNew(ev.Parameters.getInteger("1", 0), ev.Parameters.getInteger("2", 0)));
                break;
            // Clears the stored previous zone and room and sets isQuitGame before the join
            // request, so the join event that follows loads SelectZone.
            case SFSConstant.DELETE_ROOM_VIP:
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
    /// Keeps GameInfo.listBanTrongPhong in step with the server. Type 29 copies "4" into the first
    /// entry whose "3" matches; type 32 removes the first such entry; type 31 appends the EsObject
    /// under "data". An id with no match changes nothing.
    /// </summary>
    void updateRoom(PluginMessageEvent ev, int type)
    {
        if (type == 29)
        {
            int id = ev.Parameters.getInteger("3", 0);
            for (int i = 0; i < GameInfo.listBanTrongPhong.Count; i++)
            {
                EsObject itemRoom = GameInfo.listBanTrongPhong[i];
                if (itemRoom.getInteger("3") == id)
                {
                    itemRoom.setInteger("4", ev.Parameters.getInteger("4", 0));
                    GameInfo.listBanTrongPhong[i] = itemRoom;
                    break;
                }
            }
        }
        else if (type == 32)
        {
            Util.Log("XOA BAN NHE");
            int id = ev.Parameters.getInteger("3");
            for (int i = 0; i < GameInfo.listBanTrongPhong.Count; i++)
            {
                EsObject itemRoom = GameInfo.listBanTrongPhong[i];
                if (itemRoom.getInteger("3") == id)
                {       
                    GameInfo.listBanTrongPhong.Remove(itemRoom);
                    break;
                }
            }
        }
        else if (type == 31)
        {
            EsObject objRoom = ev.Parameters.getEsObject("data", null);
            GameInfo.listBanTrongPhong.Add(objRoom);
        }
    }
    /// <summary>
    /// Replaces the hand's meld list with the given cards as they stand, with no sorting or
    /// grouping.
    /// </summary>
    void pushPhomLeft(int[] arrNumber)
    {
        mePhom.GetComponent<TUPhom>()._arrPhomKhiAn = arrNumber;
    }

    /// <summary>
    /// Maps server positions to seats so the local player always lands on seat 0. It shifts every
    /// position by m = seat count − own position, wrapping once. With 4 seats and own position 2, m
    /// is 2: own position becomes 4 − 4 = 0, position 3 becomes 5 − 4 = 1, and position 0 becomes
    /// 2. When the own position is 0, or the local uuid is not in the list, there is no shift.
    /// </summary>
    void fillPosition()
    {
        int posMe = 0;
        foreach (GameObject go in arrPlayerView)
        {
            // Every seat is emptied first, so a seat whose player is gone from the list stays
            // empty after the remap.
            go.GetComponent<playView>().player = null;
        }
        foreach (Player p in _arrPlayers)
        {
            Debug.Log("nguyen " + p.position);
            // positionNew is reset from position on every call, so repeated calls never add up the
            // shift.
            p.positionNew = p.position;
        }
        foreach (Player p in _arrPlayers)
        {
            if (p.uuid.Equals(User.uuid))
            {
                posMe = p.positionNew;
                break;
            }
        }
        int m = 0;
        if (posMe != 0)
        {
            m = arrPlayerView.Length - posMe;
            foreach (Player p in _arrPlayers)
            {
                // A single subtraction is enough for the wrap because m is at most the seat count
                // and positions are expected to lie below it.
                int t = p.positionNew + m;
                if (t >= arrPlayerView.Length)
                {
                    t = t - arrPlayerView.Length;
                }
                p.positionNew = t;
            }
        }
        foreach (Player p in _arrPlayers)
        {
            GameObject go = arrPlayerView[p.positionNew];
            go.GetComponent<playView>().player = p;
        }
    }
    void Update()
    {

    }

    /// <summary>
    /// Maps the server's ERROR_CODE to a popup text; unknown codes show nothing.
    /// </summary>
    void onError(PluginMessageEvent ev)
    {
        int errorCode = ev.Parameters.getInteger(SFSConstant.ERROR_CODE, 0);

        switch (errorCode)
        {
            case SFSConstant.ERROR_CODE_NOT_MASTER_ROOM:
                PelviRexMess.instance.setText("Chỉ chủ phòng mới được  thực hiện");
                break;
            case SFSConstant.ERROR_CODE_PUT_SMALLEST_SET:
                PelviRexMess.instance.setText("Phải đánh cây/bộ bài chứa cây nhỏ nhất.");
                break;
            case SFSConstant.ERROR_CODE_PLAYER_WIN_CAN_NOT_NEXTTURN:
                PelviRexMess.instance.setText("Người thắng không được bỏ lượt.");
                break;
            case SFSConstant.ERROR_CODE_PLAYER_NOT_ENOUGH:
                PelviRexMess.instance.setText("Không đủ người chơi để bắt đầu");
                break;
            case SFSConstant.ERROR_CODE_ROD_NOT_STANDING:
                PelviRexMess.instance.setText("Bàn chơi chưa sẵn sang để bắt đầu");
                break;
            case SFSConstant.ERROR_CODE_TURN_INVALID:
                PelviRexMess.instance.setText("Chưa đến lượt");
                break;
            case SFSConstant.ERROR_CODE_POKER_PUT_INVALID:
                PelviRexMess.instance.setText("Bài đánh không hợp lệ.");
                break;
            case SFSConstant.ERROR_CODE_PHOM_CARD_INVALID:
                PelviRexMess.instance.setText("Không thể ăn bài.");
                break;
            case SFSConstant.ERROR_CODE_MELD_POKER_FAIL:
                PelviRexMess.instance.setText("Hạ bài không hợp lệ..");
                break;
            case SFSConstant.ERROR_CODE_CHANGE_BET:
                PelviRexMess.instance.setText("Không được đổi mức cược khi đang chơi");
                break;
            case SFSConstant.ERROR_CODE_CHANGE_BET_NO_OWNER:
                PelviRexMess.instance.setText("Chỉ chủ phòng mới được đổi mức cược");
                break;
            case SFSConstant.ERROR_CODE_CHANGE_BET_NO_MONERY:
                PelviRexMess.instance.setText("Không đủ tiền để đổi mức cược");
                break;
        }
    }
    /// <summary>
    /// Marks the return and leaves the table. A quit by zone loads SelectZone at once; otherwise
    /// the cached table list is replaced with the "7" array and the scene loads asynchronously.
    /// When "7" is missing, no scene is loaded.
    /// </summary>
    void onQuitGame(PluginMessageEvent ev)
    {
        Save.isBack = true;
        if (ev.Parameters.getString(SFSConstant.ROOM_QUIT, string.Empty).Equals(SFSConstant.MINI_GAME_QUIT_BY_ZONE))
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
                foreach (EsObject p in GameInfo.arrPhong)
                {
                    GameInfo.listBanTrongPhong.Add(p);
                }
                StartCoroutine(loadCoroutine());
            }
        }
    }

    /// <summary>
    /// Moves the owner mark: every player's flag and every seat's owner image are cleared, then the
    /// seat whose player has the uuid in "5" gets both back. The local player gets start and
    /// change-bet only while no hand is in play, and loses them as soon as someone else owns the
    /// table.
    /// </summary>
    void onIsMastOwerRoom(PluginMessageEvent ev)
    {
        string uuidOwerRoom = ev.Parameters.getString("5", string.Empty);
        GameObject gheOwer = getGheFromName(uuidOwerRoom);
        foreach (Player p in _arrPlayers)
        {
            p.isOwner = false;
        }
        foreach (GameObject go in arrPlayerView)
        {
            go.GetComponent<playView>().imgOwner.SetActive(false);
        }
        if (gheOwer != null)
        {
            gheOwer.GetComponent<playView>().player.isOwner = true;
            gheOwer.GetComponent<playView>().imgOwner.SetActive(true);
        }
        if (uuidOwerRoom.Equals(User.uuid) && !isPlaying)
        {
            _btnBatDau.SetActive(true);
            _btnHabai.SetActive(false);
            go_btnChangeBet.SetActive(true);
        }
        else if (!uuidOwerRoom.Equals(User.uuid))
        {
            _btnBatDau.SetActive(false);
            go_btnChangeBet.SetActive(false);
        }
    }
    public AsyncOperation async;
    public string level;
    /// <summary>
    /// Starts loading SelectZone asynchronously, yields one frame, then allows the new scene to
    /// activate.
    /// </summary>
    private IEnumerator loadCoroutine()
    {
        level = "SelectZone";
        Debug.Log("Loading starts");
        async = Application.LoadLevelAsync(level);

        yield return 0;

        async.allowSceneActivation = true;

    }

    /// <summary>
    /// For the player in "9", when that is the local player, highlights the "13" cards in the hand
    /// and shows the meld button.
    /// </summary>
    void cotheHaBai(PluginMessageEvent ev)
    {
        string uuidCTNHaBaii = ev.Parameters.getString("9");
        if (uuidCTNHaBaii.Equals(User.uuid))
        {
            mePhom.GetComponent<TUPhom>().pushPhom(ev.Parameters.getIntegerArray("13"));
            _btnHabai.SetActive(true);
        }
    }
    /// <summary>
    /// Moves a laid-down meld from a hand to a table area. Only the first two groups of "46" are
    /// read, and their "47" cards are joined: [3,4,5] and [10,23,36] give six cards. For the local
    /// player, the matching card objects leave the hand, are locked against touch and drag, and go
    /// to seat 0's catch area; for anyone else, cards are created from the numbers at the seat's
    /// position.
    /// </summary>
    void haBaiThanhCong(PluginMessageEvent ev)
    {
        int[] arrBai1 = null, arrBai2 = null;
        EsObject data = ev.Parameters;
        string uuid = data.getString("5", string.Empty);
        _btnHabai.SetActive(false);
        EsObject[] arrPhom = data.getEsObjectArray("46", null);
        if ((arrPhom != null) && arrPhom.Length > 0)
        {
            arrBai1 = arrPhom[0].getIntegerArray("47", null);
            if (arrPhom.Length > 1)
            {
                arrBai2 = arrPhom[1].getIntegerArray("47", null);
            }
        }
        // The joined array is sized from whichever of the two groups exist, so a missing group
        // contributes zero length.
        int[] arrCard = new int[(arrBai1 != null ? arrBai1.Length : 0) + (arrBai2 != null ? arrBai2.Length : 0)];
        if (arrBai1 != null)
        {
            Array.Copy(arrBai1, arrCard, arrBai1.Length);
        }
        if (arrBai2 != null)
        {
            Array.Copy(arrBai2, 0, arrCard, arrBai1.Length, arrBai2.Length);
        }
        if (uuid.Equals(User.uuid))
        {
            GameObject ghe = arrPlayerView[0];
            List<GameObject> listCardsPham = mePhom.GetComponent<TUPhom>().convertCardsPush(arrCard);
            foreach (GameObject go in listCardsPham)
            {
                // The cards are locked before the move so they can no longer be dragged back into
                // the hand.
                go.GetComponent<TUCard>().isDisTouch = true;
                go.GetComponent<UIDragDropItem>().enabled = false;
            }
            mePhom.GetComponent<TUPhom>().removeCardsPhom(listCardsPham);
            ghe.GetComponent<playView>().goPhomCatch.GetComponent<TUPhom>().insertTuCard(listCardsPham, false, false);
        }
        else
        {
            GameObject ghc = getGheFromName(uuid);
            if (ghc != null)
            {
                ghc.GetComponent<playView>().goPhomCatch.GetComponent<TUPhom>().insertNumberU(arrCard, false, ghc.
                    transform.localPosition,true);
            }
        }
    }
    /// <summary>
    /// Moves the single card in "19" from the drop pile of the player in "54" to the drop pile of
    /// the player in "55"; the card object found on the source pile is the one inserted at the
    /// target.
    /// </summary>
    void chuyenBai(PluginMessageEvent ev)
    {
        string uuidFrom = ev.Parameters.getString("54", string.Empty);
        string uuidTo = ev.Parameters.getString("55", string.Empty);
        GameObject cardFrom = getGheFromName(uuidFrom);
        GameObject cardTo = getGheFromName(uuidTo);
        int[] arrCardPush = { ev.Parameters.getInteger("19", 0) };
        List<GameObject> list = null;
        if (cardFrom != null)
        {
            list = cardFrom.GetComponent<playView>().goPhomDrop.GetComponent<TUPhom>().convertCardsPush(arrCardPush);
            cardFrom.GetComponent<playView>().goPhomDrop.GetComponent<TUPhom>().removeCardsPush(arrCardPush);
        }
        if (cardTo != null)
        {
            cardTo.GetComponent<playView>().goPhomDrop.GetComponent<TUPhom>().insertTuCard(list, true, false);
        }
    }

    /// <summary>
    /// Handles a successful draw. The local player gets play instead of draw and eat, has the meld
    /// list refreshed from "46" and receives card "19" in the hand. For another player, a face-down
    /// card sprite is created at the centre, moves to that seat over 0.2 s and is destroyed after
    /// 0.2 s. The drawer's seat then gets the full turn time and every other seat a zero timer.
    /// </summary>
    void bocBaiThanhCong(PluginMessageEvent ev)
    {
        string uuid = ev.Parameters.getString("5", string.Empty);
        if (uuid.Equals(User.uuid))
        {
            _btnDanh.SetActive(true);
            _btnBoc.SetActive(false);
            _btnAn.SetActive(false);
            int[] arrThanhCongTayBai = { ev.Parameters.getInteger("19", 0) };
            EsObject[] darrData = ev.Parameters.getEsObjectArray("46", null);
            Debug.Log("die here");
            int[] arrPhom = GetPhom(darrData);
            mePhom.GetComponent<TUPhom>()._arrPhomKhiAn = arrPhom;
            mePhom.GetComponent<TUPhom>().insertNumber(arrThanhCongTayBai, true);
        }
        else
        {
            GameObject ghe = getGheFromName(uuid);
            // Other players' drawn cards stay hidden: only the "1b" sprite is shown, and nothing
            // is added to their seat's cards.
            GameObject tron = (GameObject)Instantiate(Resources.Load("card"));
            tron.GetComponent<TUCard>().nameCard = "1b";
            tron.GetComponent<UISprite>().spriteName = "1b";
            tron.GetComponent<TUCard>().distanceCard = 0;
            tron.GetComponent<UIButton>().normalSprite = "1b"; ;
            tron.transform.parent = gameObject.transform;
            tron.GetComponent<UISprite>().height = 70;
            tron.GetComponent<UISprite>().width = 40;
            tron.transform.localPosition = new Vector3(0, 0, 0);
            tron.transform.localScale = new Vector3(1, 1, 1);
            if (ghe != null)
            {
                TweenPosition.Begin(tron, 0.2f, ghe.GetComponent<playView>().goPosition.transform.localPosition);
            }
            DestroyObject(tron, 0.2f);
        }
        foreach (GameObject gechoi in arrPlayerView)
        {
            gechoi.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
        }
        GameObject gheNGuoiDanh = getGheFromName(uuid);
        if (gheNGuoiDanh != null)
        {
            gheNGuoiDanh.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = SFSConstant.TIME_TURN;
        }
    }


    /// <summary>
    /// Flattens meld groups into one array: each group's SFSConstant.CARD cards are sorted on their
    /// own, and the groups keep their order. Groups [9,7,8] and [2,15,28] give [7,8,9,2,15,28]. A
    /// null array gives an empty result, and repeated cards are kept.
    /// </summary>
    public int[] GetPhom(EsObject[] arrPhom)
    {
        List<int> phomKhiAn = new List<int>();
        if (arrPhom != null)
        {
            foreach (EsObject arrcardTempt in arrPhom)
            {
                List<int> temp = new List<int>();
                temp.AddRange(arrcardTempt.getIntegerArray(SFSConstant.CARD, null));
                temp.Sort();
                if (temp != null)
                {
                    foreach (int card in temp)
                    {
                        phomKhiAn.Add(card);
                    }
                }
            }
        }
        return phomKhiAn.ToArray();
    }

    /// <summary>
    /// Stores the union of all "46" groups as the hand's meld list, keeping the first occurrence of
    /// each card in arrival order without sorting: [4,5,6] and [6,19,32] give [4,5,6,19,32].
    /// </summary>
    public void onMeldPhom(PluginMessageEvent ev)
    {
        EsObject[] arrPhom = ev.Parameters.getEsObjectArray("46", null);

        List<int> arrCards = new List<int>();
        foreach (EsObject es in arrPhom)
        {
            int[] arrtempt = es.getIntegerArray(SFSConstant.CARD, null);
            foreach (int card in arrtempt)
            {
                arrCards.Add(card);
            }
        }
        List<int> arrLoai = new List<int>();
        foreach (int tempt in arrCards)
        {
            if (!arrLoai.Contains(tempt))
            {
                arrLoai.Add(tempt);
            }
        }
        mePhom.GetComponent<TUPhom>()._arrPhomKhiAn = arrLoai.ToArray();
    }
    /// <summary>
    /// Moves the eaten card "19" from the drop pile of the player in "50" to the player in "5".
    /// When the card object is found on that pile it is moved; otherwise a card is created from its
    /// number, starting at the source seat's position. The local eater receives it in the hand,
    /// gets the play button and has the meld list refreshed; another eater receives it in their
    /// catch area.
    /// </summary>
    void anBaiThanhCong(PluginMessageEvent ev)
    {
        _btnAn.SetActive(false);
        _btnBoc.SetActive(false);
        string uuidFromUO = ev.Parameters.getString("5", string.Empty);
        string uuidToUO = ev.Parameters.getString("50", string.Empty);
        GameObject cardFromUO = getGheFromName(uuidFromUO);
        GameObject cardToUO = getGheFromName(uuidToUO);
        arrConBaiAn = new int[] { ev.Parameters.getInteger("19", 0) };
        List<GameObject> list = null;


        if (uuidFromUO.Equals(User.uuid))
        {
            _btnDanh.SetActive(true);
            int[] arrPhom = GetPhom(ev.Parameters.getEsObjectArray("46", null));
            mePhom.GetComponent<TUPhom>()._arrPhomKhiAn = arrPhom;
            list = cardToUO.GetComponent<playView>().goPhomDrop.GetComponent<TUPhom>().convertCardsPush(arrConBaiAn);
            // convertCardsPush returning no objects means the pile does not show that card, so the
            // card is built from its number instead of being moved.
            if (list.Count > 0)
            {
                cardToUO.GetComponent<playView>().goPhomDrop.GetComponent<TUPhom>().removeCardsPush(arrConBaiAn);
                mePhom.GetComponent<TUPhom>().insertTuCard(list, true, true);
            }
            else
            {
                mePhom.GetComponent<TUPhom>().insertNumberFromOther(arrConBaiAn, true, cardToUO.GetComponent<playView>().goPosition.transform.localPosition, false);
            }
        }
        else
        {
            list = cardToUO.GetComponent<playView>().goPhomDrop.GetComponent<TUPhom>().convertCardsPush(arrConBaiAn);
            if (list.Count > 0)
            {
                cardToUO.GetComponent<playView>().goPhomDrop.GetComponent<TUPhom>().removeCardsPush(arrConBaiAn);
                cardFromUO.GetComponent<playView>().goPhomCatch.GetComponent<TUPhom>().insertTuCard(list, false, true);
            }
            else
            {
                cardFromUO.GetComponent<playView>().goPhomCatch.GetComponent<TUPhom>().insertNumberFromOther(arrConBaiAn, false, cardToUO.GetComponent<playView>().goPosition.transform.localPosition, false);
            }
        }

    }
    /// <summary>
    /// Ends play for this client when someone goes U. The meld cards from "46" move from the local
    /// hand to seat 0's catch area; for another player they are created at that seat's catch area
    /// and the "48" cards are highlighted there.
    /// </summary>
    void uThanhCong(PluginMessageEvent ev)
    {
        isPlaying = false;
        _btnU.SetActive(false);
        _btnSapXep.SetActive(false);
        _btnBoc.SetActive(false);
        int[] arrThanhCongTayU = ev.Parameters.getIntegerArray("48", null);
        GameObject cardToU = getGheFromName(ev.Parameters.getString("5", string.Empty));
        int[] arrPhom = GetPhom(ev.Parameters.getEsObjectArray("46", null));
        if (ev.Parameters.getString("5", string.Empty).Equals(User.uuid))
        {
            List<GameObject> listm = mePhom.GetComponent<TUPhom>().convertCardsPush(arrPhom);
            mePhom.GetComponent<TUPhom>().removeCardsPush(arrPhom);
            GameObject tron1 = arrPlayerView[0];
            tron1.GetComponent<playView>().goPhomCatch.GetComponent<TUPhom>().insertTuCard(listm, false, false);

        }
        else
        {
            cardToU.GetComponent<playView>().goPhomCatch.GetComponent<TUPhom>().insertNumberFromOther(arrPhom, false, cardToU.transform.localPosition, false);
            cardToU.GetComponent<playView>().goPhomCatch.GetComponent<TUPhom>().toMauCardAnReconnect(arrThanhCongTayU);
        }
    }
    /// <summary>
    /// Holds the one eaten card number; set and read only inside anBaiThanhCong.
    /// </summary>
    int[] arrConBaiAn;
    /// <summary>
    /// Card list handed from cotheU, cotheHa or cotheGui to their timer callbacks; a second call
    /// before the timer fires overwrites it, and the callback uses whatever was written last.
    /// </summary>
    int[] arrTemp;
    /// <summary>
    /// Waits before showing the U choice: 0.5 s once a card has been played this match, 1.5 s
    /// before that. The callback onFinishTuTimeU then shows U and play, hides meld and highlights
    /// the "46" cards.
    /// </summary>
    void cotheU(PluginMessageEvent ev)
    {//Phai delay 1 chut de ko bi tac board
        int[] arrAn = GetPhom(ev.Parameters.getEsObjectArray("46", null));
        float time = 0.5f;
        if (!isDanh)
        {
            time = 1.5f;
        }
        TuTimer.instance(gameObject).Begin(time);
        arrTemp = arrAn;
        gameObject.GetComponent<TuTimer>().onFinish += new TuTimer.Finish(onFinishTuTimeU);
    }
    /// <summary>
    /// After 0.5 s, onFinishTuTime shows the meld button and highlights the flattened "46" cards.
    /// </summary>
    void cotheHa(PluginMessageEvent ev)
    {
        int[] arrAn = GetPhom(ev.Parameters.getEsObjectArray("46", null));
        TuTimer.instance(gameObject).Begin(0.5f);
        arrTemp = arrAn;
        gameObject.GetComponent<TuTimer>().onFinish += new TuTimer.Finish(onFinishTuTime);
    }
    /// <summary>
    /// Only a non-null "45" array starts the 0.5 s timer; the callback then highlights those cards
    /// and shows the send button.
    /// </summary>
    void cotheGui(PluginMessageEvent ev)
    {
        int[] arrAn = ev.Parameters.getIntegerArray("45",null);
        if (arrAn != null)
        {
            arrTemp = arrAn;
            TuTimer.instance(gameObject).Begin(0.5f);
            gameObject.GetComponent<TuTimer>().onFinish += new TuTimer.Finish(onFinishTuTimeGui);
        }

    }

    /// <summary>
    /// Each timer callback first removes itself from the shared TuTimer on this object, so it runs
    /// once per subscription.
    /// </summary>
    void onFinishTuTimeU(float timeDiff, GameObject goParent)
    {
        gameObject.GetComponent<TuTimer>().onFinish -= new TuTimer.Finish(onFinishTuTimeU);
        _btnU.SetActive(true);
        _btnDanh.SetActive(true);
        _btnHabai.SetActive(false);
        mePhom.GetComponent<TUPhom>().pushPhom(arrTemp);
    }

    void onFinishTuTimeGui(float timeDiff, GameObject goParent)
    {
        gameObject.GetComponent<TuTimer>().onFinish -= new TuTimer.Finish(onFinishTuTimeGui);
        mePhom.GetComponent<TUPhom>().pushPhom(arrTemp);
        _btnGuiBai.SetActive(true);
    }
    void onFinishTuTime(float timeDiff, GameObject goParent)
    {
        gameObject.GetComponent<TuTimer>().onFinish -= new TuTimer.Finish(onFinishTuTime);
        _btnHabai.SetActive(true);
        mePhom.GetComponent<TUPhom>().pushPhom(arrTemp);
    }

    /// <summary>
    /// Shows play; when "19" holds cards, also shows meld and highlights them in the hand.
    /// </summary>
    void onGuiBaiSauHabai(PluginMessageEvent ev)
    {
        _btnDanh.SetActive(true);
        int[] cardPham = ev.Parameters.getIntegerArray("19", null);
        if (cardPham != null)
        {
            _btnHabai.SetActive(true);
            mePhom.GetComponent<TUPhom>().pushPhom(cardPham);
        }
    }
    /// <summary>
    /// Applies each transfer in "57": the card "19" goes from the player in "54" to the catch area
    /// of the player in "55". When the sender is the local player, the card object leaves the hand
    /// and the send button hides; otherwise a card is created from its number at the sender's seat
    /// position.
    /// </summary>
    void guiBaiThanhCong(PluginMessageEvent ev)
    {
        EsObject[] arrObj = ev.Parameters.getEsObjectArray("57", null);
        foreach (EsObject obj in arrObj)
        {
            string uuidFrom = obj.getString("54", string.Empty);
            string uuidTo = obj.getString("55", string.Empty);
            int[] arrCardPush = { obj.getInteger("19", 0) };
            GameObject cardFrom = getGheFromName(uuidFrom);
            GameObject cardTo = getGheFromName(uuidTo);
            if (uuidFrom.Equals(User.uuid))
            {
                _btnGuiBai.SetActive(false);
                List<GameObject> list = mePhom.GetComponent<TUPhom>().convertCardsPush(arrCardPush);
                mePhom.GetComponent<TUPhom>().removeCardsPush(arrCardPush);
                cardTo.GetComponent<playView>().goPhomCatch.GetComponent<TUPhom>().insertTuCard(list, false, false);
            }
            else
            {
                cardTo.GetComponent<playView>().goPhomCatch.GetComponent<TUPhom>().insertNumberFromOther(arrCardPush, false, cardFrom.transform.localPosition, false);
            }
        }
    }
    /// <summary>
    /// Gives the turn to the player in "5". When that is not the local player, all action buttons
    /// hide, and on TURN_NEXT a face-up card sprite moves to their seat and is destroyed after 0.12
    /// s, before its 0.2 s movement ends. When it is the local player, TURN_NEXT shows only play
    /// and TAKE_POKER_TURN shows only draw. In both cases only that player's seat gets the full
    /// turn time.
    /// </summary>
    void OnPlayerHaveIsTurn(PluginMessageEvent ev, int type)
    {
        EsObject data = ev.Parameters;
        string uuid = data.getString("5", string.Empty);
        if (!User.uuid.Equals(uuid))
        {
            _btnDanh.SetActive(false);
            _btnAn.SetActive(false);
            _btnBoc.SetActive(false);
            _btnHabai.SetActive(false);
            if (type == SFSConstant.TURN_NEXT)
            {
                GameObject ghe = getGheFromName(uuid);
                GameObject card = (GameObject)Instantiate(Resources.Load("card"));
                card.GetComponent<TUCard>().nameCard = "gp_card_up";
                card.GetComponent<UISprite>().spriteName = "gp_card_up";
                card.GetComponent<TUCard>().distanceCard = 0;
                card.GetComponent<UIButton>().normalSprite = "gp_card_up";
                card.transform.parent = gameObject.transform;
                card.GetComponent<UISprite>().height = 70;
                card.GetComponent<UISprite>().width = 45;

                card.transform.localPosition = new Vector3(0, 0, 0);
                card.transform.localScale = new Vector3(1, 1, 1);
                if (ghe != null)
                {
                    TweenPosition.Begin(card, 0.2f, ghe.GetComponent<playView>().goPosition.transform.localPosition);
                }
                DestroyObject(card, 0.12f);
            }
        }
        else
        {
            switch (type)
            {
                case SFSConstant.TURN_NEXT:
                    _btnDanh.SetActive(true);
                    _btnAn.SetActive(false);
                    _btnBoc.SetActive(false);
                    _btnHabai.SetActive(false);
                    break;
                case SFSConstant.TAKE_POKER_TURN://Bốc bài
                    _btnDanh.SetActive(false);
                    _btnAn.SetActive(false);
                    _btnBoc.SetActive(true);
                    _btnHabai.SetActive(false);
                    break;
            }
        }
        foreach (GameObject gechoi in arrPlayerView)
        {
            gechoi.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
        }
        GameObject gheNGuoiDanh1 = getGheFromName(uuid);
        if (gheNGuoiDanh1 != null)
        {
            gheNGuoiDanh1.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = SFSConstant.TIME_TURN;
        }
    }
    /// <summary>
    /// Gives the first play to the player in "5": the local player sees only the play button,
    /// anyone else sees none, and only that seat's timer runs.
    /// </summary>
    void onNguoiDuocDanhDauTien(PluginMessageEvent ev)
    {
        string uuid = ev.Parameters.getString("5", string.Empty);
        if (uuid.Equals(User.uuid))
        {
            _btnDanh.SetActive(true);
            _btnAn.SetActive(false);
            _btnBoc.SetActive(false);
            _btnHabai.SetActive(false);
        }
        else
        {
            _btnDanh.SetActive(false);
            _btnAn.SetActive(false);
            _btnBoc.SetActive(false);
            _btnHabai.SetActive(false);
        }
        foreach (GameObject gechoi in arrPlayerView)
        {
            gechoi.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
        }
        GameObject gheNGuoiDanh = getGheFromName(uuid);
        if (gheNGuoiDanh != null)
        {
            gheNGuoiDanh.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = SFSConstant.TIME_TURN;
        }
    }

    void onGetMucCuocKhiTaoBan(PluginMessageEvent ev)
    {
    }
    /// <summary>
    /// Offers draw to the player in "9" and offers eat as well only when "40" equals
    /// SFSConstant.CO_THE_TAN; everyone else has both hidden. That player's seat then gets the full
    /// turn time.
    /// </summary>
    void onNguoiDuocDanh(PluginMessageEvent ev)
    {
        int ctnCoTheAn = ev.Parameters.getInteger("40");

        string uuid = ev.Parameters.getString("9");

        if (User.uuid.Equals(uuid))
        {
            _btnBoc.SetActive(true);
            if (ctnCoTheAn == SFSConstant.CO_THE_TAN)
            {
                _btnAn.SetActive(true);
            }
            else
            {
                _btnAn.SetActive(false);
            }
        }
        else
        {
            _btnBoc.SetActive(false);
            _btnAn.SetActive(false);
        }
        foreach (GameObject gechoi in arrPlayerView)
        {
            gechoi.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0f;
        }
        GameObject gheNGuoiDanh = getGheFromName(uuid);
        if (gheNGuoiDanh != null)
        {
            gheNGuoiDanh.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = SFSConstant.TIME_TURN;
        }
    }

    /// <summary>
    /// Replaces _arrPlayers with a new list built from "18" and reseats everyone; a missing
    /// position defaults to 0, which puts that player at seat 0 when the local player's position is
    /// also 0.
    /// </summary>
    public void onListPlayerPhom(PluginMessageEvent ev)
    {
        EsObject[] arrPlayer = ev.Parameters.getEsObjectArray("18", null);
        List<Player> listTemp = new List<Player>();
        for (int i = 0; i < arrPlayer.Length; i++)
        {
            EsObject itemPlayer = arrPlayer[i];
            Player player = new Player();
            player.uuid = itemPlayer.getString("5", string.Empty);
            player.userName = itemPlayer.getString("u", string.Empty);
            player.money = itemPlayer.getString("6", string.Empty);
            player.position = itemPlayer.getInteger("9", 0);
            player.isOwner = itemPlayer.getBoolean("11", false);
            player.avatar = "sg_avata";
            listTemp.Add(player);
        }
        _arrPlayers = listTemp;
        fillPosition();
    }

    /// <summary>
    /// Returns true when the two arguments are different object references.
    /// </summary>
    private bool isNotFour(Player n, Player m)
    {
        return !System.Object.ReferenceEquals(n, m);
    }

    /// <summary>
    /// Only logs the name of the loaded scene.
    /// </summary>
    private void onLeveRoom(LeaveRoomEvent ev)
    {
        Util.Log("RUN LEVE ROM " + Application.loadedLevelName);
    }

    /// <summary>
    /// Adds the joining player from the message fields, defaulting a missing position to 4, and
    /// reseats everyone so the newcomer's seat is found by uuid.
    /// </summary>
    private void onPlayerJoinRoom(PluginMessageEvent ev)
    {
        EsObject data = ev.Parameters;
        Player player = new Player();
        player.uuid = data.getString("5", string.Empty);
        player.userName = data.getString("u", string.Empty);
        player.money = data.getString("6", string.Empty);
        player.position = data.getInteger("9", 4);
        player.isOwner = data.getBoolean("11", false);
        player.avatar = "sg_avata";
        _arrPlayers.Add(player);
        foreach (Player p in _arrPlayers)
        {
            Debug.Log("new:" + p.position + "new:" + p.positionNew);
        }
        fillPosition();
    }

    /// <summary>
    /// When the local player is the one leaving, only the loading view is shown and the scene
    /// change follows from later events. For another player, the seat is emptied, its timer
    /// stopped, its card areas cleared and the first matching entry removed from the list.
    /// </summary>
    private void onPlayerLeaveRoom(PluginMessageEvent ev)
    {
        Util.Log("co nguoi roi phong");
        string uuidPlayerLeaveRoom = ev.Parameters.getString("5", string.Empty);
        GameObject ghe = getGheFromName(uuidPlayerLeaveRoom);
        if (uuidPlayerLeaveRoom.Equals(User.uuid))
        {
            PelviRexLoadView.instance.showLoading();
        }
        else if (ghe != null)
        {
            ghe.GetComponent<playView>().player = null;
            ghe.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
            ghe.GetComponent<playView>().goPhomCatch.GetComponent<TUPhom>().clearTuPhom();
            ghe.GetComponent<playView>().goPhomDrop.GetComponent<TUPhom>().clearTuPhom();
            foreach (Player p in _arrPlayers)
            {
                if (p.uuid.Equals(uuidPlayerLeaveRoom))
                {
                    // The loop stops right after Remove, so the enumeration does not continue over
                    // the list it has just changed.
                    _arrPlayers.Remove(p);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Places a played card on the table for the player in "5", stops that seat's timer and marks
    /// that a card has been played this match. The local player's buttons for U, send, play and
    /// meld hide, and the card object leaves the hand, locked, for seat 0's drop pile; another
    /// player's card is created from its number at that seat's position. A player with no seat is
    /// ignored.
    /// </summary>
    void danhBaiThanhCong(PluginMessageEvent ev)
    {
        if (Save.isSound)
        {
            mePhom.GetComponent<UnityEngine.AudioSource>().Play();
        }
        isDanh = true;
        string uuid = ev.Parameters.getString("5", string.Empty);
        GameObject ghe = getGheFromName(uuid);
        if (ghe != null)
        {
            ghe.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
            int[] cardDanhLen = { ev.Parameters.getInteger("19", 0) };
            if (uuid.Equals(User.uuid))
            {
                _btnU.SetActive(false);
                _btnGuiBai.SetActive(false);
                _btnDanh.SetActive(false);
                _btnHabai.SetActive(false);
                List<GameObject> list = mePhom.GetComponent<TUPhom>().convertCardsPush(cardDanhLen);
                foreach (GameObject go in list)
                {
                    go.GetComponent<TUCard>().isDisTouch = true;
                    go.GetComponent<UIDragDropItem>().enabled = false;
                }
                mePhom.GetComponent<TUPhom>().removeCardsPush(cardDanhLen);
                GameObject tron = arrPlayerView[0];
                tron.GetComponent<playView>().goPhomDrop.GetComponent<TUPhom>().insertTuCard(list, false, false);
            }
            else
            {
                ghe.GetComponent<playView>().goPhomDrop.GetComponent<TUPhom>().insertNumberFromOther(cardDanhLen, false, ghe.transform.localPosition, false);
            }
        }
    }

    /// <summary>
    /// Searches the seats, not _arrPlayers, and returns the first seat whose assigned player has
    /// the given uuid, or null when none matches, so players not placed by fillPosition cannot be
    /// found.
    /// </summary>
    GameObject getGheFromName(string uuid)
    {
        foreach (GameObject go in arrPlayerView)
        {
            if (go.GetComponent<playView>().player != null)
            {
                if (go.GetComponent<playView>().player.uuid.Equals(uuid))
                {
                    return go;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Closes a match: it shows the result view, hides every action button, stops all timers and
    /// fills one result row per entry of "18" in order. Each seated player gets a floating money
    /// label that fades in while rising over 2 s. If auto-quit is on, it then leaves through
    /// quytGame.
    /// </summary>
    void onMatchEnd(PluginMessageEvent ev)
    {
        isDanh = false;
        EsObject data = ev.Parameters;
        goKetQuaVIew.SetActive(true);
        _btnDanh.SetActive(false);
        _btnBoc.SetActive(false);
        _btnHabai.SetActive(false);
        _btnAn.SetActive(false);
        _btnGuiBai.SetActive(false);
        _btnU.SetActive(false);
        isPlaying = false;
        foreach (GameObject gechoi in arrPlayerView)
        {
            gechoi.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
        }

        // The match type "41" describes the whole hand, and each player's "42" is read against it;
        // a player's status is filled only by the cases below and otherwise stays empty.
        int phomType = data.getInteger("41", SFSConstant.PHOM_TYPE_NHAT);
        EsObject[] arrResult = ev.Parameters.getEsObjectArray("18", null);
        KetQuaValue[] arrValues = new KetQuaValue[arrResult.Length];
        for (int i = 0; i < arrResult.Length; i++)
        {
            EsObject objResult = arrResult[i];
            KetQuaValue kqVal = new KetQuaValue();
            kqVal.userName = objResult.getString("u", string.Empty);
            string cash = objResult.getString(SFSConstant.MON, string.Empty);
            string status = string.Empty;
            int type = objResult.getInteger("42", SFSConstant.PHOM_TYPE_NHAT);
            int score = objResult.getInteger("53", SFSConstant.SCORE_INITIALIZED);
            switch (type)
            {
                // A player's own type is shown only when the match type is none of the three U
                // types.
                case SFSConstant.PHOM_TYPE_MOM:
                    if (phomType != SFSConstant.PHOM_TYPE_U && phomType != SFSConstant.PHOM_TYPE_U_DEN && phomType != SFSConstant.PHOM_TYPE_U_TRON)
                    {
                        status = SFSConstant.RESULT_TYPE_MOM;
                    }
                    break;
                // A player of the first type shows as first place in a normal match, or as the U
                // or U_DEN result when the match ended that way; under U_TRON that player gets no
                // status.
                case SFSConstant.PHOM_TYPE_NHAT:
                    if (phomType == SFSConstant.PHOM_TYPE_NHAT)
                    {
                        status = SFSConstant.RESULT_TYPE_NHAT;
                    }
                    else if (phomType == SFSConstant.PHOM_TYPE_U)
                    {
                        status = SFSConstant.RESULT_TYPE_U;
                    }
                    else if (phomType == SFSConstant.PHOM_TYPE_U_DEN)
                    {
                        status = SFSConstant.RESULT_TYPE_U_DEN;
                    }
                    break;
                case SFSConstant.PHOM_TYPE_NHI:
                    status = SFSConstant.RESULT_TYPE_NHI;
                    break;
                case SFSConstant.PHOM_TYPE_BA:
                    status = SFSConstant.RESULT_TYPE_BA;
                    break;
                case SFSConstant.PHOM_TYPE_BET:
                    status = SFSConstant.RESULT_TYPE_BET;
                    break;
                default:
                    break;
            }
            kqVal.status = status;
            // The score is set, with SCORE_TITLE added, only outside U matches and only for a
            // non-MOM player; otherwise it keeps the value KetQuaValue starts with.
            if (type != SFSConstant.PHOM_TYPE_MOM && phomType != SFSConstant.PHOM_TYPE_U && phomType != SFSConstant.PHOM_TYPE_U_DEN && phomType != SFSConstant.PHOM_TYPE_U_TRON)
            {
                kqVal.score = score + SFSConstant.SCORE_TITLE;
            }
            kqVal.money = Save.convertMoney(cash);
            kqVal.arrCard = objResult.getIntegerArray("44");

            arrValues[i] = kqVal;

            // Only players already in the list are refreshed; a result row for an unknown uuid
            // still appears in the result view.
            Player p = getPlayer(objResult.getString("5", string.Empty));
            if (p != null)
            {
                p.uuid = objResult.getString("5", string.Empty);
                p.userName = objResult.getString("u", string.Empty);
                p.money = objResult.getString("6", string.Empty);
                p.isOwner = objResult.getBoolean("11", false);
                GameObject ghe = getGheFromName(p.uuid);
                if (ghe != null)
                {
                    ghe.GetComponent<playView>().player = p;
                    string score1 = objResult.getString(SFSConstant.MON, string.Empty);
                    // The amount string decides the label: one containing "-" is shown as it is,
                    // in a dark gradient; any other gets a leading "+" and a red gradient.
                    ghe.GetComponent<playView>().setTextChat(score1.Contains("-") ? Save.convertMoney(score1) : "+" + Save.convertMoney(score1));
                    if (ghe != null)
                    {
                        GameObject go = ghe.GetComponent<playView>().textChat;
                        if (score1.Contains("-"))
                        {
                            go.GetComponent<UILabel>().gradientTop = new Color32(0, 0, 0, 255);
                            go.GetComponent<UILabel>().gradientBottom = new Color32(184, 184, 184, 255);
                        }
                        else
                        {
                            go.GetComponent<UILabel>().gradientTop = new Color32(137, 12, 11, 255);
                            go.GetComponent<UILabel>().gradientBottom = new Color32(255, 62, 86, 255);
                        }
                        // The label starts at y = -90 at half opacity and rises over 2 s to y = 35
                        // for the local player, or to y = 90 for everyone else.
                        go.transform.localPosition = new Vector3(go.transform.localPosition.x, -90, 0);
                        go.GetComponent<UILabel>().alpha = 0.5f;
                        TweenAlpha.Begin(go, 2, 1f);
                        if(objResult.getString("5", string.Empty).Equals(User.uuid))
                        {
                            TweenPosition.Begin(go, 2, new Vector3(go.transform.localPosition.x, 35, 0));
                        }
                        else
                        {
                            TweenPosition.Begin(go, 2, new Vector3(go.transform.localPosition.x, 90, 0));
                        }
                    }
                }
            }
        }
        // Result rows follow the server's order: rows beyond the number of results are hidden, and
        // results beyond the number of rows are not shown.
        for (int i = 0; i < arrKetQuaView.Length; i++)
        {
            GameObject go = arrKetQuaView[i];
            Util.Log("ket qua " + go.name);
            if (i < arrResult.Length)
            {
                go.SetActive(true);
                go.GetComponent<KetQua>().ketquaValue = arrValues[i];
            }
            else
            {
                arrKetQuaView[i].SetActive(false);
            }
        }
        isPlaying = false;
        if (isTudongthoat)
        {
            quytGame();
            return;
        }
    }


    /// <summary>
    /// Returns the first player whose uuid matches, or null.
    /// </summary>
    private Player getPlayer(string uuid)
    {
        Player player = null;
        foreach (Player p in _arrPlayers)
        {
            if (p.uuid.Equals(uuid))
            {
                player = p;
                break;
            }
        }
        return player;
    }

    /// <summary>
    /// The checkbox sprite is set from the new value, so the checkbox and the flag stay in step.
    /// </summary>
    public void autoOut()
    {
        isTudongthoat = !isTudongthoat;
        btnAuto.transform.GetChild(0).GetComponent<UISprite>().spriteName = isTudongthoat ? "lg_check_on" : "lg_check_off";
    }
    /// <summary>
    /// Applies a transfer between two players: the player in "37" gains "39" and the player in "38"
    /// loses "40". Each change is parsed with Convert.ToInt64 on the money strings and stored back
    /// as text. Only players who have a seat are changed, and each gets the same rising label as at
    /// match end, red for the gain and dark for the loss.
    /// </summary>
    void onChatChem(PluginMessageEvent ev)
    {
        EsObject dataMe = ev.Parameters;
        String ownerChip = dataMe.getString("37", string.Empty);
        String ownerOwnerChip = dataMe.getString("38", string.Empty);
        String cashValue = dataMe.getString("39", "0");
        String amountChipVal = dataMe.getString("40", "0");
        foreach (Player p in _arrPlayers)
        {
            if (p.uuid.Equals(ownerChip))
            {
                GameObject gheOwerChip = getGheFromName(ownerChip);
                if (gheOwerChip != null)
                {
                    // The balance is stored back into the player object that the seat also holds,
                    // so the seat shows the new value.
                    p.money = "" + (Convert.ToInt64(p.money) + Convert.ToInt64(cashValue));
                    gheOwerChip.GetComponent<playView>().player = p;
                    gheOwerChip.GetComponent<playView>().setTextChat("+" + Save.convertMoney(cashValue));
                    if (gheOwerChip != null)
                    {
                        GameObject go = gheOwerChip.GetComponent<playView>().textChat;
                        go.GetComponent<UILabel>().gradientTop = new Color32(137, 12, 11, 255);
                        go.GetComponent<UILabel>().gradientBottom = new Color32(255, 62, 86, 255);
                        go.transform.localPosition = new Vector3(go.transform.localPosition.x, -90, 0);
                        go.GetComponent<UILabel>().alpha = 0.5f;
                        TweenAlpha.Begin(go, 2, 1f);
                        if (ownerChip.Equals(User.uuid))
                        {
                            TweenPosition.Begin(go, 2, new Vector3(go.transform.localPosition.x, 35, 0));
                        }
                        else
                        {
                            TweenPosition.Begin(go, 2, new Vector3(go.transform.localPosition.x, 90, 0));
                        }
                    }
                }
            }
            if (p.uuid.Equals(ownerOwnerChip))
            {
                GameObject gheOwnerChip = getGheFromName(ownerOwnerChip);
                if (gheOwnerChip != null)
                {
                    p.money = "" + (Convert.ToInt64(p.money) - Convert.ToInt64(amountChipVal));
                    gheOwnerChip.GetComponent<playView>().player = p;
                    gheOwnerChip.GetComponent<playView>().setTextChat("-" + Save.convertMoney(amountChipVal));
                    if (gheOwnerChip != null)
                    {
                        GameObject go = gheOwnerChip.GetComponent<playView>().textChat;
                        go.GetComponent<UILabel>().gradientTop = new Color32(0, 0, 0, 255);
                        go.GetComponent<UILabel>().gradientBottom = new Color32(184, 184, 184, 255);
                        go.transform.localPosition = new Vector3(go.transform.localPosition.x, -90, 0);
                        go.GetComponent<UILabel>().alpha = 0.5f;
                        TweenAlpha.Begin(go, 2, 1f);
                        if (ownerOwnerChip.Equals(User.uuid))
                        {
                            TweenPosition.Begin(go, 2, new Vector3(go.transform.localPosition.x, 35, 0));
                        }
                        else
                        {
                            TweenPosition.Begin(go, 2, new Vector3(go.transform.localPosition.x, 90, 0));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Removes the four handlers added in Start with new delegates, which match because C#
    /// delegates compare equal by target and method; the null check covers a scene destroyed before
    /// Start found the socket.
    /// </summary>
    void OnDestroy()
    {
        if (goSocket != null)
        {
            Util.Log("HUY BEN CUA CHU " + Application.loadedLevelName);
           goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage -= new PelviRexSocket.DelegatePluginMessageOnProcess(onPluginMessageEvent);
           goSocket.GetComponent<PelviRexSocket>().MyJoinRoomEvent -= new PelviRexSocket.DelegateJoinRoomEvent(onJoinRoomEvent);
           goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent -= new PelviRexSocket.DelegatePrivateMessageEvent(onPrivateMessageEvent);
           goSocket.GetComponent<PelviRexSocket>().MyPublicMessageEvent -= new PelviRexSocket.DelegatePublicMessageEvent(onPublicMessageEvent);
        }
    }
    public void donothing()
    {
    }

    /// <summary>
    /// Closes the bet-change dialog and only then writes the bet stored earlier by CHANGE_BET_VALUE
    /// into the title, using the same "Phom" check as loadElementDelay.
    /// </summary>
    public void OnAcceptNewBet()
    {
        go_askuser.SetActive(false);
        if (GameInfo.gameName.Equals("Phom"))
        {
            title.GetComponent<UILabel>().text = "Phỏm - bàn " + GameInfo.convertMoney("" + GameInfo.betMoney);
        }
        else
        {
            title.GetComponent<UILabel>().text = "Phỏm SoLo - bàn " + GameInfo.convertMoney("" + GameInfo.betMoney);
        }
    }
    public void OnShowChangeBet()
    {
        go_panelChangeBet.SetActive(true);
    }

    public void clickQuitGame()
    {
        Util.Log("click Quit Game ");
        goQuitGame.SetActive(true);
    }
}
