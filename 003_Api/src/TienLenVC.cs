/*
 * Runs the card-table screen. Start attaches handlers to the events of the "PelviRexSocket"
 * object, seats the cached player list and replays any deal, turn or reconnect events that were
 * cached in GameInfo. onPluginMessageEvent receives server replies and passes "NodePlugin"
 * messages to handleTienLen, which routes them by their "cmd" integer. Those handlers update the
 * shared _arrPlayers list, the seat views in arrPlayerView and the card piles mePhom, otherPhom
 * and otherNewPhom. Button handlers send requests through the same socket and often show a loading
 * view, which the handler for the reply hides. getGheFromName can only find a player that
 * fillPosition or a handler has placed into a seat view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Telsarex.Electroserver5.Api;

public class TienLenVC : MonoBehaviour
{
	public GameObject goNotify;
	public UILabel lbNotify;
	public GameObject gotest;
	/// <summary>
	/// Start sets this to the same list object as GameInfo.arrPlayer, so in-place edits such as
	/// Clear and Add are shared with it. onCreateRoomZ replaces it with a new list.
	/// </summary>
	private List<Player> _arrPlayers;
	/// <summary>
	/// Seat views indexed by table position relative to the local user. After fillPosition the
	/// local user is always at index 0, and every name check treats the seat named "Ghe1" as that
	/// seat.
	/// </summary>
	public GameObject[] arrPlayerView;
	/// <summary>
	/// Toggled by autoOut. When true, onMatchEnd calls quytGame after it has filled the result
	/// panels.
	/// </summary>
	private bool isTudongthoat;
	/// <summary>
	/// Set true when cards are dealt or a reconnect snapshot arrives, and false at match end.
	/// onIsMastOwerRoom reads it so a new owner does not get the start button during a hand.
	/// </summary>
	private bool isPlaying;
	public GameObject[] arrKetQuaView;
	public GameObject btnAuto;
	private GameObject goSocket;
	public GameObject goChat;
	public GameObject goUserInfor;
	public GameObject mePhom;
	public GameObject otherPhom;
	public GameObject _btnDanh;
	public GameObject _btnXepSap;
	public GameObject _btnBoLuot;
	public GameObject _btnBatDau;
	public GameObject otherNewPhom;
	public GameObject goKetQuaVIew;
	public GameObject goQuitGame;
	public GameObject title;
	public GameObject hotline;
	public GameObject pf_VongQuayGiaiDen;
	public GameObject go_myMoney;
	public GameObject goPoolCards;
	public GameObject go_btnMoney;
	public GameObject go_panelChangeBet;
	public GameObject go_askuser;
	public GameObject go_btnChangeBet;
	public GameObject gO_ChuyenThanhCong;
	public GameObject btVqgd;
	public GameObject panel_askFriend;
	/// <summary>
	/// Set by quytGame and by cmd 121. The next JoinRoomEvent loads the "SelectZone" scene and
	/// clears the flag.
	/// </summary>
	private bool isThoatGame;
	public AsyncOperation async;
	public string level;

	/// <summary>
	/// Waits one frame before it gives the sorted card numbers to mePhom and starts its deal.
	/// onGetPoker clears the pile before starting this coroutine.
	/// </summary>
	private IEnumerator delayDealCard (int[] arrcard)
	{
		yield return null;
		mePhom.GetComponent<TUPhom>().arrNumberCards = arrcard;
		mePhom.GetComponent<TUPhom>().dealCard();
	}

	public void onClickSettings ()
	{
		PelviRexSetting.instance.setShow(gameObject);
	}

	/// <summary>
	/// The order matters here: event handlers and the seat layout must exist before the cached
	/// deal, turn and reconnect events are replayed at the end.
	/// </summary>
	void Start()
	{
		Util.Log("ON START TIEN LEN");
		PelviRexMess.instance.addTo (gameObject);
		PelviRexLoadView.instance.addTo (gameObject);
		PelviRexNapThe.instance.addTo (gameObject);

		// A charging flag of "-1" hides the money button. Any other value, "0" included, shows it.
		if (User.charing.Equals ("-1")) 
		{
			go_btnMoney.SetActive (false);
		}
		else if (User.charing.Equals ("0")) 
		{
			go_btnMoney.SetActive (true);
		}
		else 
		{
			go_btnMoney.SetActive (true);

		}

		goKetQuaVIew.transform.localPosition = new Vector3 (0, 0, 0);

		goSocket = GameObject.Find ("PelviRexSocket");
		// These four subscriptions are removed in OnDestroy.
		goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage += onPluginMessageEvent;
		goSocket.GetComponent<PelviRexSocket>().MyJoinRoomEvent += onJoinRoomEvent;
		goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent += onPrivateMessageEvent;
		goSocket.GetComponent<PelviRexSocket>().MyPublicMessageEvent += onPublicMessageEvent;

		// The player list is shared with GameInfo, so players received before this scene loaded
		// are seated at once.
		_arrPlayers = GameInfo.arrPlayer;
		goKetQuaVIew.SetActive (false);

		// The two-player mode keeps only the seats "Ghe1" and "Ghe3", in their original array
		// order, and hides the others. arrPlayerView then has length 2, and fillPosition wraps
		// positions modulo 2.
		if (GameInfo.gameName.Equals ("Đếm Lá SoLo")) {
			List<GameObject> arrViewTest = new List<GameObject > ();
			foreach (GameObject item in arrPlayerView) {
				if (item.name.Equals ("Ghe1") || item.name.Equals ("Ghe3")) {
					arrViewTest.Add (item);
				} else {
					item.GetComponent<playView> ().goCardConLai.SetActive (false);
					item.SetActive (false);
				}
			}
			arrPlayerView = arrViewTest.ToArray ();
		}
		fillPosition ();

		go_btnChangeBet.SetActive (false);
		_btnDanh.SetActive (false);
		_btnBoLuot.SetActive (false);
		_btnBatDau.SetActive (false);
		_btnXepSap.SetActive (false);

		// Only the room owner, when that owner is the local user, gets the start and change-bet
		// buttons.
		for (int i = 0; i < _arrPlayers.Count; i++) {
			Player p = _arrPlayers [i];
			if (p.isOwner && p.uuid.Equals(User.uuid)) {
				_btnBatDau.SetActive (true);
				go_btnChangeBet.SetActive (true);
			}
		}

		// Card-count badges are hidden for every seat except the local one until a deal or a
		// reconnect shows them again.
		foreach (GameObject item in arrPlayerView) {

			if (!item.name.Equals ("Ghe1")) {
				item.GetComponent<playView> ().goCardConLai.SetActive (false);
			}
		}
		// Replays events that GameInfo cached before this component existed. The deal is replayed
		// first so that the turn replay finds the table already dealt.
		if (GameInfo.evInforDealCard != null) {
			onGetPoker(GameInfo.evInforDealCard);
		}
		if (GameInfo.evTurnNext != null) {
			onPlayerHaveIsTurn(GameInfo.evTurnNext);
		}
		// A reconnect rebuilds the table from the cached snapshot and skips loadElementDelay,
		// because handelePluginReconnect sets the title and hides the loading view itself.
		// Clearing evReconnect stops a later scene load from replaying it.
		if (User.isReconnect) {
			if (GameInfo.evReconnect != null) {
				handelePluginReconnect (GameInfo.evReconnect);
			}
			GameInfo.evReconnect = null;
		} else {

			StartCoroutine (loadElementDelay ());
		}
	}

	/// <summary>
	/// Waits one frame, then fills the hotline label and sets the title from gameName ("TLMN_DemLa"
	/// gives the Đếm Lá title, anything else the 123 title) and the current bet. It shows any
	/// pending game-state message, moves the chat panel under this object, hides it and the quit
	/// dialog, resets the auto-quit checkbox, and hides the loading view.
	/// </summary>
	private IEnumerator loadElementDelay ()
	{
		yield return null;
		hotline.GetComponent<UILabel> ().text = "HỖ TRỢ : " + User.numberSupport;
		if (GameInfo.gameName.Equals ("TLMN_DemLa"))
		{
			title.GetComponent<UILabel> ().text = "TLMN Đếm Lá - bàn " + GameInfo.convertMoney (GameInfo.betMoney.ToString ());
		}
		else 
		{
			title.GetComponent<UILabel> ().text = "TLMN 123 - bàn " + GameInfo.convertMoney (GameInfo.betMoney.ToString ());
		}
		if (!GameInfo.gameState.Equals (string.Empty)) {
			PelviRexMess.instance.setText (GameInfo.gameState);
		}
		if (User.charing.Equals("-1"))
		{
			goQuitGame.transform.GetChild(0).gameObject.SetActive(false);
		}

		if (User.charing.Equals("-1"))
		{
			goQuitGame.transform.GetChild(0).gameObject.SetActive(false);
		}

		goChat.transform.parent = gameObject.transform;
		goChat.transform.localPosition = new Vector3 (0, 0, 0);
		goChat.transform.localScale = new Vector3 (1, 1, 1);
		goChat.SetActive (false);
		goQuitGame.SetActive (false);
		btnAuto.transform.GetChild (0).GetComponent<UISprite> ().spriteName = "lg_check_off";
		PelviRexLoadView.instance.hiddenLoading();
	}

	/// <summary>
	/// Rebuilds the whole table from a reconnect snapshot. "p" holds the local identity, "16" the
	/// table status, "b" the bet, "18" the players, "20" the local hand, "cP" the player whose turn
	/// it is, "rmT" that player's remaining milliseconds, and "cDC" the cards currently on the
	/// table. A status of 3 counts as a table that is not in play.
	/// </summary>
	private void handelePluginReconnect(PluginMessageEvent ev)
	{
		EsObject p = ev.Parameters.getEsObject ("p", null);
		Util.Log ("thong tin cua minh");
		isPlaying = true;
		if (p != null) {
			User.uuid = p.getString("5",string.Empty);
			User.userName = p.getString("u",string.Empty);
		}
		int[] arrNumberCard = null;

		int status = ev.Parameters.getInteger("16",0);
		GameInfo.betMoney = ev.Parameters.getInteger ("b", 0);
		if (GameInfo.gameName.Equals ("TLMN_DemLa"))
		{
			title.GetComponent<UILabel> ().text = "TLMN Đếm Lá - bàn " + GameInfo.convertMoney (GameInfo.betMoney.ToString ());
		}
		else 
		{
			title.GetComponent<UILabel> ().text = "TLMN 123 - bàn " + GameInfo.convertMoney (GameInfo.betMoney.ToString ());
		}
		EsObject[] arrInRoom = ev.Parameters.getEsObjectArray ("18", null);
		// The list is cleared in place, so GameInfo.arrPlayer sees the rebuilt roster too.
		_arrPlayers.Clear ();
		if (arrInRoom != null) {
			foreach (EsObject item in arrInRoom) {
				Player player = new Player ();
				player.numberRemainCardTL = item.getInteger ("nCs", 0);
				player.uuid = item.getString ("5", string.Empty);
				player.userName = item.getString ("u", string.Empty);
				player.money = item.getString ("6", string.Empty);
				// A missing position defaults to 4.
				player.position = item.getInteger ("9", 4);
				player.currentBet = item.getString ("cB", string.Empty);
				player.isOwner = item.getBoolean ("11", false);
				Debug.Log("sds" + player.uuid+ "dsds"+ item.ToString(), null);
				if (User.uuid.Equals (player.uuid)) {
					Debug.Log("sdsdsd", null);
					arrNumberCard = item.getIntegerArray ("20", null);
					// The start and change-bet buttons come back only for the owner, and only when
					// the table is not in play (status 3).
					if (player.isOwner && status == 3) {
						_btnBatDau.SetActive (true);
						go_btnChangeBet.SetActive (true);
					}
				}
				player.avatar = "sg_avata";
				_arrPlayers.Add (player);
			}
		}
		// Seats must be reassigned before the loop below, because the loop reads each seat's
		// player to place the card-count badges.
		fillPosition ();
		foreach (var item in arrPlayerView) {
			if (item.GetComponent<playView>().player != null && !item.name.Equals ("Ghe1") && item.GetComponent<playView> ().player.numberRemainCardTL > 0) {
				item.GetComponent<playView> ().goCardConLai.SetActive (true);
				item.GetComponent<playView> ().goCardConLai.transform.GetChild (1).GetComponent<UILabel> ().text = item.GetComponent<playView> ().player.numberRemainCardTL.ToString ();
			}
		}
		Util.Log ("RUN onGetPoker 1");
		isPlaying = true;
		if (arrNumberCard != null) {
			System.Array.Sort (arrNumberCard);
			foreach (var item in  arrNumberCard) {
				Util.Log ("mang card" + item.ToString ());
			}
			// The restored hand is inserted directly with insertNumber. It does not go through the
			// dealCard path that onGetPoker uses.
			mePhom.GetComponent<TUPhom>().dealCardEnable = false;
			mePhom.GetComponent<TUPhom>().clearTuPhom();
			mePhom.GetComponent<TUPhom>().arrNumberCards = arrNumberCard;
			mePhom.GetComponent<TUPhom>().insertNumber(arrNumberCard, false);
			if (status != 3) {
				_btnXepSap.SetActive (true);
			}
		}
		// Turn state and table cards are restored only while a hand is in progress.
		if (status != 3) {
			string uuidNguoiDanh = ev.Parameters.getString ("cP",string.Empty);
			foreach (GameObject item in arrPlayerView) {
				// Every seat's timer is zeroed first, so only the current player's seat shows a
				// countdown.
				item.GetComponent<playView> ().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
			}
			GameObject gheNGuoiDanh = getGheFromName (uuidNguoiDanh);
			if (gheNGuoiDanh != null) {
				Debug.Log ("nguyen cong", null);
				// "rmT" is in milliseconds, and integer division turns it into whole seconds:
				// 12500 becomes 12. drawTime applies the value one frame later.
				StartCoroutine (drawTime (gheNGuoiDanh, ev.Parameters.getInteger ("rmT", 0) / 1000));
			}

			if (uuidNguoiDanh.Equals (User.uuid)) {
				_btnDanh.SetActive (true);
				_btnBoLuot.SetActive (true);
			} else {
				_btnDanh.SetActive (false);
				_btnBoLuot.SetActive (false);
			}

			int[] arrNumberCardNew = ev.Parameters.getIntegerArray ("cDC", null);
			if (arrNumberCardNew != null) {
				otherPhom.GetComponent<TUPhom> ().clearTuPhom ();
				otherNewPhom.GetComponent<TUPhom> ().clearTuPhom ();
				otherPhom.GetComponent<TUPhom> ().insertNumber (arrNumberCardNew, false);
			}
		}
		PelviRexLoadView.instance.hiddenLoading();

	}

	/// <summary>
	/// Sets the seat's countdown after one frame has passed.
	/// </summary>
	private IEnumerator drawTime (GameObject gheNGuoiDanh1, int time)
	{
		yield return null;
		gheNGuoiDanh1.GetComponent<playView> ().goTuRound.GetComponent<TuProcessRound>().timeRun = time;
	}

	private void onPublicMessageEvent(PublicMessageEvent ev)
	{
		// getGheFromName compares against each seated player's uuid, so the chat bubble only
		// appears on a seat whose uuid equals ev.UserName.
		GameObject gheUserName = getGheFromName (ev.UserName);
		if (gheUserName != null) {
			gheUserName.GetComponent<playView> ().goTapChat.GetComponent<TapChat> ().setText (ev.Message);
		}
	}

	private void onPrivateMessageEvent(PrivateMessageEvent ev)
	{
		// Messages of six characters or fewer are ignored, and so are messages starting with
		// "invite". Any other message is shown in the notify bar.
		if (ev.Message.Length > 6) {
			if (!ev.Message.Substring (0, 6).Equals ("invite")) {
				goNotify.SetActive (true);
				lbNotify.text = ev.Message;
				// The coroutine is stopped and started by name, because StopCoroutine(string) only
				// stops coroutines started with the string overload. Each new message therefore
				// restarts the ten-second timer.
				StopCoroutine ("onFinishNotify");
				StartCoroutine ("onFinishNotify");
			}
		}
	}
	private IEnumerator onFinishNotify()
	{
		yield return new WaitForSeconds(10f);
		goNotify.SetActive(false);
	}

	public void onSapXep()
	{
		mePhom.GetComponent<TUPhom> ().sapXepPhomWhenClickNutDemLA ();
	}

	public void inItUI()
	{
	}

	public void clickNapthe()
	{
		goQuitGame.SetActive (false);
		PelviRexNapThe.instance.setShow ();
	}		

	/// <summary>
	/// Shows the loading view. Replies such as cmd 4, 20 or 130 hide it again.
	/// </summary>
	public void batDau()
	{
		PelviRexLoadView.instance.showLoading();

		goSocket.GetComponent<PelviRexSocket>().sendEsMess (PelviRexBussinessMessage.startGame(GameInfo.zoneID,GameInfo.roomID));
	}

	public void clickVQGD()
	{
		// The wheel button's collider stays disabled until a cmd 706 reply that carries packs
		// enables it again.
		btVqgd.GetComponent<BoxCollider>().enabled = false;
		goSocket.GetComponent<PelviRexSocket>().sendEsMess (PelviRexBussinessMessage.getItemLuckyCycle());
	}

	public void danhBai()
	{
		// Sends the cards currently selected in the local hand. Success arrives as cmd 23, and
		// rejections as cmd 28 or cmd 4.
		int[] cards = mePhom.GetComponent<TUPhom>().getArrCardPush ();
		goSocket.GetComponent<PelviRexSocket>().sendEsMess (PelviRexBussinessMessage.danhBai(cards,GameInfo.zoneID,GameInfo.roomID));
	}		

	public void boLuot()
	{
		goSocket.GetComponent<PelviRexSocket>().sendEsMess (PelviRexBussinessMessage.boLuot(GameInfo.roomID,GameInfo.zoneID));
	}

	public void quytGame()
	{
		PelviRexLoadView.instance.showLoading();

		// When the server moves this client to another room after the quit, the resulting
		// JoinRoomEvent loads "SelectZone" because this flag is set.
		isThoatGame = true;
		goSocket.GetComponent<PelviRexSocket>().sendEsMess (PelviRexBussinessMessage.quitGame(GameInfo.zoneID,GameInfo.roomID));
	}

	private void onPluginMessageEvent (PluginMessageEvent ev)
	{
		Util.Log ("PLUGIN NAME " + ev.PluginName);
		Util.Log("onPluginMessageEvent " + ev.Parameters);
		EsObject kqe = ev.Parameters;
		string fullPluginNAme = ev.PluginName;
		// 7777 is the value used when the message has no "cmd" key.
		int ecc = ev.Parameters.getInteger ("cmd", 7777);
		// A "LaGenteACB" message whose "l" is "ok" is handed to the socket's re-login handling,
		// and nothing else runs. The null check stops Equals from being called on a missing "l".
		if (ev.PluginName.Equals ("LaGenteACB") 
			&& ev.Parameters.getString ("l", null) != null
			&& ev.Parameters.getString ("l").Equals ("ok")) {
			goSocket.GetComponent<PelviRexSocket>().handleLoginAgain (ev);
			return;
		}
		if (fullPluginNAme.Equals ("NodePlugin")) {
			Util.Log ("RUN DAY 1");
			handleTienLen (ev);
		} else if (fullPluginNAme.Contains ("LuckyCyclePlugin")) {
			PelviRexLoadView.instance.hiddenLoading();
			if (ecc == 706) {
				GameInfo.arrPacks = kqe.getEsObjectArray("packs", null);
				if (GameInfo.arrPacks != null) {
					btVqgd.GetComponent<BoxCollider>().enabled = true;
					
					pf_VongQuayGiaiDen.SetActive(true);
				}
			} else if (ecc == 91) 
			{
				if (!User.userName.Equals (ev.Parameters.getString("u", string.Empty))) {
					goNotify.SetActive (true);
					
					lbNotify.text = ev.Parameters.getString("m",string.Empty);
					
					StopCoroutine ("onFinishNotify");
					StartCoroutine ("onFinishNotify");
				}
			}
		} else if (fullPluginNAme.Equals ("RemittancePlugin")) {
			// A transfer notice is acted on only when "104" equals the local user name. It shows
			// the amount from "108" with the text in "102", sets the balance to "106", and updates
			// the local Player record and seat 0, which fillPosition keeps for the local user.
			if (ecc == 91) 
			{
				string amountNotify = ev.Parameters.getString("102",string.Empty);
				string userNameTransfer = ev.Parameters.getString("104",string.Empty);
				// ai chuyển cho ai
				string accountName = ev.Parameters.getString("105",string.Empty);
				string money = ev.Parameters.getString("106",string.Empty);
				string profileName = ev.Parameters.getString("107",string.Empty);
				string amount = ev.Parameters.getString("108",string.Empty);

				if (userNameTransfer.Equals(User.userName)) 
				{
					gO_ChuyenThanhCong.SetActive (true);
					gO_ChuyenThanhCong.transform.GetChild(1).transform.GetChild(3).GetComponent<UILabel>().text = "Bạn nhận được " + Save.convertMoney(amount) + " từ " + amountNotify + ". \n Chúc bạn chơi game vui vẻ.";
					User.money = money;
					foreach (var item in _arrPlayers)
					{
						if(item.userName.Equals(User.userName))
						{
							item.money =money;
							break;
						}
					}
					arrPlayerView [0].GetComponent<playView> ().setTextMoney (money);
				}
			}
		}
		//thôn báo event
		if (kqe.variableExists ("1")) {
			int type = kqe.getInteger ("1", 0);
			switch (type) {
			// friend
			case 34:
				{
					if (kqe.variableExists ("3") && !kqe.getString ("3").Equals (User.userName)) {
						panel_askFriend.transform.GetChild (0).GetComponent<UILabel> ().text = "Bạn đã nhận được lời mời kết bạn từ " + kqe.getString ("3", string.Empty);
						panel_askFriend.GetComponent<popRequireFriends> ().showSelf (kqe.getString ("3"));
					}
				}
				break;
			case 35:
				{
					if (kqe.variableExists ("3") && !kqe.getString ("3", string.Empty).Equals (User.userName)) {
						PelviRexMess.instance.setText (kqe.getString ("3", string.Empty) + " đã hủy kết bạn với bạn");
					}
				}
				break;
			}
		}
	}
	/// <summary>
	/// Starts a new hand. It hides the results and the start button, sets every other occupied
	/// seat's badge to "13", and clears every seat's game-state text.
	/// </summary>
	private void onGetPoker(PluginMessageEvent ev)
	{
		Util.Log ("RUN onGetPoker 1");
		goKetQuaVIew.SetActive (false);
		isPlaying = true;
		_btnBatDau.SetActive(false);
		foreach (GameObject item in arrPlayerView) {
			if(item.GetComponent<playView>().player != null && !item.name.Equals ("Ghe1")) {
				item.GetComponent<playView> ().goCardConLai.SetActive (true);
				item.GetComponent<playView> ().goCardConLai.transform.GetChild (1).GetComponent<UILabel> ().text = "13";
			}
			item.GetComponent<playView> ().setPlayerGameState (string.Empty);
		}
		int[] arrNumber = ev.Parameters.getIntegerArray ("20",null);
		if (arrNumber != null) {
			// The hand is sorted before dealing, so mePhom receives the cards in ascending numeric
			// order.
			System.Array.Sort (arrNumber);
			foreach (var item in  arrNumber) {
				Util.Log ("mang card" + item.ToString ());
			}
			mePhom.GetComponent<TUPhom>().clearTuPhom();
			StartCoroutine (delayDealCard (arrNumber));
			if (Save.isSound) {
				// Queues 15 card sounds, one every 0.1 s.
				playSound(15);
			}
		} else {
			PelviRexMess.instance.setText("Lỗi lấy card");
		}

		// After a two-second TuTimer, onFinishTuTime shows the sort button. The handler is
		// attached right after Begin, and it detaches itself when it fires.
		TuTimer.instance (gameObject).Begin (2f);
		gameObject.GetComponent<TuTimer> ().onFinish += onFinishTuTime;

	}

	/// <summary>
	/// Plays the sound numberCard times through a chain of coroutines, each waiting 0.1 s, playing
	/// once and calling back with one fewer. 15 gives 15 plays over about 1.5 s, and 0 or less
	/// plays nothing.
	/// </summary>
	private void playSound(int numberCard)
	{
		if (numberCard > 0) {
			StartCoroutine(playSoundCard(numberCard));
		}
	}

	private IEnumerator playSoundCard(int numberCard)
	{
		yield return new WaitForSeconds(0.1f);
		title.GetComponent<AudioSource>().Play ();
		numberCard--;
		playSound (numberCard);
	}

	private void onFinishTuTime(float timeDiff,GameObject goParent)
	{
		// Detaching here stops the next deal from attaching a second copy of this handler.
		gameObject.GetComponent<TuTimer> ().onFinish -= onFinishTuTime;
		_btnXepSap.SetActive (true);
	}

	/// <summary>
	/// Routes NodePlugin messages by "cmd", with 7777 when it is absent. Commands that end a wait
	/// for the server hide the loading view first. Commands 2020, 2320, 100, 200 and 1002 are
	/// accepted and do nothing, the same as the default.
	/// </summary>
	private void handleTienLen(PluginMessageEvent ev)
	{
		int cmd = ev.Parameters.getInteger ("cmd", 7777);
		switch (cmd) {
		// Server error. onError maps the "ec" code to a message.
		case 4:
			PelviRexLoadView.instance.hiddenLoading();
			onError (ev);
			break;
		case 91:
			if (!User.userName.Equals (ev.Parameters.getString("u", string.Empty))) {
				goNotify.SetActive (true);
				
				lbNotify.text = ev.Parameters.getString("m",string.Empty);
				
				StopCoroutine ("onFinishNotify");
				StartCoroutine ("onFinishNotify");
			}
			break;
		case 125:
			handelePluginReconnect (ev);
			break;
		// Fills in the uuid of the first player whose name matches "u".
		case 128:
			{
				string name = ev.Parameters.getString("u",string.Empty);
				foreach (Player item in _arrPlayers) {
					if(item.userName.Equals(name)){
						item.uuid = ev.Parameters.getString("5",string.Empty);
						break;
					}
				}
			}
			break;
		case 129:
			// The new bet is stored at once. Users other than the sender "u" get a prompt, and
			// OnAcceptNewBet redraws the title when they accept it.
			GameInfo.betMoney = ev.Parameters.getInteger ("b", 0);
			if(!User.userName.Equals(ev.Parameters.getString("u",string.Empty))){
				go_askuser.transform.GetChild(0).GetComponent<UILabel>().text = "Chủ phòng đã thay đổi mức cược bàn chơi là "+GameInfo.convertMoney(GameInfo.betMoney.ToString());
				go_askuser.SetActive(true);
			}
			break;
		case 130:
			PelviRexLoadView.instance.hiddenLoading();
			PelviRexMess.instance.setText("Phải chờ 5 giây sau khi đổi mức cược mới được bắt đầu");
			break;
		case 5:
			onQuitGame (ev);
			break;
		// Both cmd 6 and cmd 27 end the match through onMatchEnd.
		case 6:
			PelviRexLoadView.instance.hiddenLoading();
			onMatchEnd(ev);
			break;
		case 14:
			PelviRexLoadView.instance.hiddenLoading();
			// Before the leave is handled, the local Player record takes the global balance.
			// onPlayerLeaveRoom itself ignores the local uuid.
			foreach (Player item in _arrPlayers) {
				if(item.uuid.Equals(User.uuid)){
					item.money = User.money;
					break;
				}
			}
			onPlayerLeaveRoom (ev);
			break;
		case 15:
			PelviRexLoadView.instance.hiddenLoading();
			onPlayerJoinRoom (ev);
			break;
		case 16:
			// Flag 2 is answered with a ping-pong message. Flag 3 gives the owner, when that is
			// the local user, the start and change-bet buttons.
			int flag = ev.Parameters.getInteger ("15");
			if(flag == 2){
				goSocket.GetComponent<PelviRexSocket>().sendEsMess (PelviRexBussinessMessage.pingPong(GameInfo.zoneID,GameInfo.roomID));
			}
			else if (flag == 3)
			{
				foreach (var item in _arrPlayers)
				{
					if(item.uuid == User.uuid && item.isOwner)
					{
						_btnBatDau.SetActive(true);
						go_btnChangeBet.SetActive (true);
					}
				}
			}
			break;
		case 20:
			PelviRexLoadView.instance.hiddenLoading();
			onGetPoker(ev);
			break;
		case 21:
			PelviRexLoadView.instance.hiddenLoading();
			onIsMastOwerRoom (ev);
			break;
		case 23:
			PelviRexLoadView.instance.hiddenLoading();
			danhBaiThanhCong (ev);
			break;
		case 26:
			PelviRexLoadView.instance.hiddenLoading();
			onPlayerHaveIsTurn (ev);
			break;
		case 27:
			PelviRexLoadView.instance.hiddenLoading();
			onMatchEnd (ev);
			break;
		case 44:
			PelviRexLoadView.instance.hiddenLoading();
			onBoLuot (ev);
			break;
		case 45:
			PelviRexLoadView.instance.hiddenLoading();
			onNextRound (ev);
			break;
		case 46:
			PelviRexLoadView.instance.hiddenLoading();
			onChatChem (ev);
			break;
		// Updates only the global balance, and only when "5" is the local uuid. Seat views are
		// left unchanged.
		case 47:
			if (ev.Parameters.getString("5",string.Empty).Equals(User.uuid))
			{
				User.money = ev.Parameters.getString("6", string.Empty);
			}
			break;
		case 2020:
			
			break;
		case 2120:
			onChatChem (ev);
			break;
		case 2320:
			
			break;
		case 28:
			// The string code in "4" is mapped to a message. A code not listed leaves textNotify
			// empty, and that empty text is still passed to setText.
			string arrObjError = ev.Parameters.getString ("4");
			
			string textNotify = string.Empty;
			switch (arrObjError) {
			case "99":
				textNotify = "Trùng IP";
				break;
			case "105":
				textNotify = "Không đủ tiền";
				break;
			case "12":
				textNotify = "số người chơi không đủ bắt đầu";
				break;
			case "11":
				textNotify = "Nếu bàn đã đang chơi rồi, sẽ không được start";
				break;
			case "7":
				textNotify = "không phải là chủ phòng";
				break;
			case "15":
				textNotify = "Game chưa bắt đầu";
				break;
			case "6":
				textNotify = "Chưa đến lượt đánh";
				break;
			case "13":
				textNotify = "Khong phai nhom bai danh";
				break;
			case "2":
				textNotify = "danh bai khong phai cua minh";
				break;
			case "16":
				textNotify = "Người chơi đầu tiên không đc đánh quân nhở nhất";
				break;
			case "17":
				textNotify = "bon doi thong khong hop le";
				break;
			case "9":
				textNotify = "bai danh khong hop le";
				break;

			case "18":
				textNotify = "người chơi là người chiến thắng phải đánh vòng mới không được bỏ lượt";
				break;
			}
			
			PelviRexMess.instance.setText(textNotify);
			break;
		// Commands 29, 31 and 32 keep the lobby table list in GameInfo up to date while the player
		// is seated.
		case 29:
			this.updateRoom(ev,29);
			break;
		case 31:
			this.updateRoom(ev,31);
			break;
		case 32:
			Util.Log("XOA BAN");
			this.updateRoom(ev,32);
			break;
		case 36:
			onPlayerLeaveRoom (ev);
			break;
		// Starts a new round: both table piles are cleared, and the player named in "7" gets a
		// 20-second countdown and, if that player is the local user, the play and pass buttons.
		case 40:
			otherPhom.GetComponent<TUPhom> ().clearTuPhom ();
			otherNewPhom.GetComponent<TUPhom> ().clearTuPhom ();
			
			string uuidNguoiDanh = ev.Parameters.getString ("7");
			foreach (GameObject item in arrPlayerView) {
				item.GetComponent<playView> ().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
			}
			
			GameObject gheNGuoiDanh = getGheFromName (uuidNguoiDanh);
			if (gheNGuoiDanh != null) {
				gheNGuoiDanh.GetComponent<playView> ().goTuRound.GetComponent<TuProcessRound>().timeRun = 20;
			}
			
			if (uuidNguoiDanh.Equals (User.uuid)) {
				_btnDanh.SetActive (true);
				_btnBoLuot.SetActive (true);
			} else {
				_btnDanh.SetActive (false);
				_btnBoLuot.SetActive (false);
			}
			
			break;
		case 100:
			
			break;
		case 200:
			
			break;
		case 1002:
			
			break;
		case 120:
			// Rejoins the zone and room given in "1" and "2" after a 0.01 s wait. The coroutine is
			// started by name so the event can be passed as its argument.
			StartCoroutine("delayjoinGame",ev);
			break;
		case 121:
			// The old zone and room ids are reset to -1, and isThoatGame makes the JoinRoomEvent
			// that follows load "SelectZone".
			GameInfo.zoneIDOld = -1;
			GameInfo.roomIDOld = -1;
			isThoatGame = true;
			goSocket.GetComponent<PelviRexSocket>().sendEsMess (PelviRexBussinessMessage.joinZoneNew(ev.Parameters.getInteger("1",0),
			                                                                                     ev.Parameters.getInteger("2",0)));
			break;
		default:
			break;
		}
	}
	private IEnumerator delayjoinGame(PluginMessageEvent ev)
	{
		yield return new WaitForSeconds (0.01f);
		goSocket.GetComponent<PelviRexSocket>().sendEsMess (PelviRexBussinessMessage.joinZoneNew(ev.Parameters.getInteger("1",0),
		                                                                                     ev.Parameters.getInteger("2",0)));
	}

	/// <summary>
	/// Type 29 writes "4" into the listed table whose "3" matches the room id. Type 32 removes that
	/// table, and type 31 appends the "data" object. Only the first match is changed, and an
	/// unknown room id changes nothing.
	/// </summary>
	private void updateRoom(PluginMessageEvent ev, int type)
	{
		if (type == 29) {
			int roomID = ev.Parameters.getInteger ("3", 0);
			for (int i = 0; i < GameInfo.listBanTrongPhong.Count; i++) {
				EsObject phong = GameInfo.listBanTrongPhong [i];
				if (phong.getInteger ("3") == roomID) {
					phong.setInteger ("4", ev.Parameters.getInteger ("4", 0));
					GameInfo.listBanTrongPhong [i] = phong;
					break;
				}
			}
		} else if (type == 32) {
			Util.Log ("XOA BAN NHE");
			int roomID = ev.Parameters.getInteger ("3");
			for (int i = 0; i < GameInfo.listBanTrongPhong.Count; i++) {
				EsObject phong = GameInfo.listBanTrongPhong [i];
				if (phong.getInteger ("3") == roomID) {
					// Removing inside the for loop works here because the loop breaks straight
					// after the removal.
					GameInfo.listBanTrongPhong.Remove (phong);
					break;
				}
			}
		} else if (type == 31) {
			EsObject phong = ev.Parameters.getEsObject ("data", null);
			GameInfo.listBanTrongPhong.Add (phong);
		}
	}

	/// <summary>
	/// Rotates server positions so that the local user sits at index 0. Every seat's player is
	/// cleared first, so players who are no longer in the list vanish from the seats.
	/// </summary>
	private void fillPosition()
	{
		int currentPosition = 0;
		foreach (GameObject item in arrPlayerView) {
			item.GetComponent<playView>().player = null;
		}
		foreach (Player item in _arrPlayers) {
			item.positionNew = item.position;
		}
		foreach (Player item in _arrPlayers) {
			if(item.uuid.Equals (User.uuid))
			{
				currentPosition = item.positionNew;
				break;
			}
		}
		// If the local uuid is not in the list, currentPosition stays 0 and no rotation happens.
		int positionEquals = 0;
		//buoc 2 : Tính khoảng ách giữa vị trí mình thực tế và ghế của mình số 1
		if (currentPosition != 0) {
			//khoảng cách thực tế giữa me và ghế 1
			positionEquals = arrPlayerView.Length - currentPosition;
			foreach (Player item in _arrPlayers) {
				// Example with 4 seats and the local user at server position 2: the shift is 2.
				// The user moves 2→4→0, a player at 3 goes to 5→1, and a player at 0 goes to 2.
				// One subtraction is enough while positions lie between 0 and the seat count minus
				// 1.
				int positionEqualsNew = item.positionNew + positionEquals;
				if (positionEqualsNew >= arrPlayerView.Length) {
					positionEqualsNew -= arrPlayerView.Length;
				}
				item.positionNew = positionEqualsNew;
			}
		}
		//bước 3 : sắp xếp lại các chỗ ngồi cho các bạn khác
		foreach (Player item in _arrPlayers) {
			// If two players map to the same seat, the one later in the list ends up in it.
			GameObject gheNoi = arrPlayerView [item.positionNew];
			gheNoi.GetComponent<playView>().player = item;
		}
	}
	
	void Update ()
	{
	}
	void LateUpdate()
	{
	}

	/// <summary>
	/// Builds a new player list from "6", using key names that differ from the join handlers. It
	/// replaces _arrPlayers, so the list is no longer shared with GameInfo.arrPlayer, and then
	/// reseats everyone.
	/// </summary>
	public void onCreateRoomZ(PluginMessageEvent ev)
	{
		EsObject[] arrPlayerJoined = ev.Parameters.getEsObjectArray ("6");
		List<Player> arrPlayer = new List<Player> ();
		for(int i = 0; i< arrPlayerJoined.Length;i++)
		{
			EsObject esPlayer = arrPlayerJoined[i];
			Player player = new Player();
			player.uuid = esPlayer.getString("5", string.Empty);
			player.userName = esPlayer.getString("51");
			player.money = esPlayer.getString("10");
			player.position = esPlayer.getInteger("26");
			player.isOwner = esPlayer.getBoolean("61");
			player.avatar = "sg_avata";
			arrPlayer.Add(player);
		}
		Util.Log ("so luong nguoi choi" + arrPlayer.Count);
		_arrPlayers = arrPlayer;
		//gọi hàm láp đầy dử liệu vào ghế
		fillPosition ();
	}

	/// <summary>
	/// Returns false only when both arguments are the same reference or both are null.
	/// </summary>
	private bool isNotFour (Player n , Player m)
	{
		if (n == m) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// Status 4 in "15" marks the table as playing and 5 as not playing. Other values leave
	/// isPlaying unchanged.
	/// </summary>
	private void onStatusGame(PluginMessageEvent ev)
	{
		int status = ev.Parameters.getInteger ("15", 0);
		switch (status) {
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
		default:
			break;
		}
	}

	private void onQuitGame(PluginMessageEvent ev)
	{
		// Save.isBack is set before any scene change.
		Save.isBack = true;
		// Leaving to "World" goes straight to "SelectZone". Otherwise the table list in "7"
		// replaces listBanTrongPhong first; if "7" is missing, no scene is loaded.
		if (ev.Parameters.getString ("r", string.Empty).Equals ("World")) {
			Application.LoadLevel ("SelectZone");
		} else {
			GameInfo.arrPhong = ev.Parameters.getEsObjectArray ("7", null);
			if (GameInfo.arrPhong != null) {
				if (GameInfo.listBanTrongPhong.Count != 0) {
					GameInfo.listBanTrongPhong.Clear ();
				}
				foreach (var item in GameInfo.arrPhong) {
					GameInfo.listBanTrongPhong.Add (item);
				}
				Application.LoadLevel ("SelectZone");
			}
		}
	}
	
	private void onLeveRoom(LeaveRoomEvent ev)
	{
		Util.Log ("RUN ON LEVEATE " + Application.loadedLevelName);

	}

	/**
	 * vào phòng
	 */
	private void onPlayerJoinRoom(PluginMessageEvent ev)
	{
		Util.Log ("=== >> CO NGUOI JOIN PHONG");
		
		// The player is read from the root of the event, and a missing position defaults to 4.
		// Nothing checks for an existing uuid, so a repeated join adds a second record for the
		// same seat.
		EsObject esPlayer = ev.Parameters;
		Player player = new Player ();
		player.uuid = esPlayer.getString ("5", string.Empty);
		player.userName = esPlayer.getString ("u", string.Empty);
		player.money = esPlayer.getString ("6", string.Empty);
		player.position = esPlayer.getInteger ("9", 4);
		player.isOwner = esPlayer.getBoolean ("11", false);
		player.avatar = "sg_avata";
		_arrPlayers.Add (player);
		Util.Log ("Danh sach MOI " + _arrPlayers.Count);
		fillPosition ();

	}

	private void onJoinRoomEvent(JoinRoomEvent ev)
	{
		// Only a join that follows quytGame or cmd 121 leaves the table scene.
		if (isThoatGame) {
			isThoatGame = false;
			Application.LoadLevel("SelectZone");
		}
	}

	/**
	 * thoát khỏi ghế
	 */
	private void onPlayerLeaveRoom(PluginMessageEvent ev)
	{
		Util.Log ("co nguoi roi phong");
		// The local user's own leave is ignored here. Cmd 14 and the quit flow deal with it
		// instead.
		string uuid = ev.Parameters.getString ("5", string.Empty);
		GameObject gheNguoiThoiDi = getGheFromName (uuid);
		if (uuid.Equals (User.uuid)) {
			return;
		}
		// The player is removed from _arrPlayers only when a seat was found for it. fillPosition
		// is not called, so the other players keep their seats.
		if (gheNguoiThoiDi != null) {
			
			gheNguoiThoiDi.GetComponent<playView> ().player = null;
			gheNguoiThoiDi.GetComponent<playView> ().goCardConLai.SetActive (false);
			gheNguoiThoiDi.GetComponent<playView> ().goTuRound.GetComponent<TuProcessRound> ().timeRun = 0;
			foreach (Player item in _arrPlayers) {
				if(item.uuid.Equals(uuid)){
					// Removing inside the foreach is followed at once by break, so the enumerator
					// is never advanced after the list changes.
					_arrPlayers.Remove(item);
					break;
				}
			}
		}
		Util.Log ("Danh sach con lai " + _arrPlayers.Count);
	}
	
	//neu co chu khac thi set chu cho nguoi moi	
	private void onIsMastOwerRoom(PluginMessageEvent ev)
	{
		// Ownership flags and owner icons are cleared everywhere before the player in "5" is
		// marked, so exactly one seat shows the icon when that uuid is seated.
		string uuid = ev.Parameters.getString ("5", string.Empty);
		GameObject ghe = getGheFromName (uuid);
		foreach (Player item in _arrPlayers) {
			item.isOwner = false;
		}
		foreach (GameObject item in arrPlayerView) {
			item.GetComponent<playView>().imgOwner.SetActive(false);
		}
		if (ghe != null) {
			ghe.GetComponent<playView>().player.isOwner = true;
			ghe.GetComponent<playView>().imgOwner.SetActive(true);
		}
		// If the local user becomes owner during a hand, the buttons are left as they are.
		// onMatchEnd does not bring them back, so later status flag 3 messages have to.
		if (uuid.Equals (User.uuid) && !isPlaying) {
			_btnBatDau.SetActive (true);
			go_btnChangeBet.SetActive (true);
		} else if (!uuid.Equals (User.uuid)) {
			_btnBatDau.SetActive (false);
			go_btnChangeBet.SetActive (false);
		}
	}
	
	private void onPlayerHaveIsTurn(PluginMessageEvent ev)
	{
		string uuidNguoiDanh = string.Empty;
		// The acting player comes from "5", or from "u" when "5" is missing. That seat gets a
		// 20-second countdown and all other seats are reset to 0.
		uuidNguoiDanh = ev.Parameters.getString ("5", string.Empty);
		if(uuidNguoiDanh.Equals(string.Empty)){
			uuidNguoiDanh = ev.Parameters.getString("u", string.Empty);
		}
		foreach (GameObject item in arrPlayerView) {
			item.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
		}
		GameObject gheNGuoiDanh = getGheFromName (uuidNguoiDanh);
		if (gheNGuoiDanh != null) {
			gheNGuoiDanh.GetComponent<playView> ().goTuRound.GetComponent<TuProcessRound>().timeRun = 20;
		}
		
		if (uuidNguoiDanh.Equals (User.uuid)) {
			_btnDanh.SetActive (true);
			_btnBoLuot.SetActive (true);
		} else {
			_btnDanh.SetActive (false);
			_btnBoLuot.SetActive (false);
		}
	}

	private void onBoLuot(PluginMessageEvent ev)
	{
		string uuid = ev.Parameters.getString ("5", string.Empty);
		GameObject gheUuidBoluot = getGheFromName (uuid);
		// Other players' seats show a "Bỏ lượt" bubble. A pass by the local user clears the
		// selection in the local hand instead.
		if (gheUuidBoluot != null && !uuid.Equals (User.uuid)) {
			gheUuidBoluot.GetComponent<playView> ().setTextChat ("Bỏ lượt");
		}
		if (uuid.Equals (User.uuid))
		{
			mePhom.GetComponent<TUPhom> ().resetCardPush ();
		}
	}
	/// <summary>
	/// A new round empties both table piles before the next player's countdown and buttons are set.
	/// </summary>
	private void onNextRound(PluginMessageEvent ev)
	{
		
		otherPhom.GetComponent<TUPhom> ().clearTuPhom ();
		otherNewPhom.GetComponent<TUPhom> ().clearTuPhom ();
		
		string uuidNguoiDanh = ev.Parameters.getString ("5", string.Empty);
		foreach (GameObject item in arrPlayerView) {
			item.GetComponent<playView> ().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
		}
		
		GameObject gheNGuoiDanh = getGheFromName (uuidNguoiDanh);
		if (gheNGuoiDanh != null) {
			gheNGuoiDanh.GetComponent<playView> ().goTuRound.GetComponent<TuProcessRound>().timeRun = 20;
		}
		
		if (uuidNguoiDanh.Equals (User.uuid)) {
			_btnDanh.SetActive (true);
			_btnBoLuot.SetActive (true);
		} else {
			_btnDanh.SetActive (false);
			_btnBoLuot.SetActive (false);
		}
		
	}


	/// <summary>
	/// Moves a successful play onto the table. The cards already on otherPhom move to otherNewPhom
	/// first, and the new cards then go into otherPhom. Nothing happens unless the player in "5"
	/// has a seat.
	/// </summary>
	private void danhBaiThanhCong(PluginMessageEvent ev)
	{
		if (Save.isSound) {
			mePhom.GetComponent<AudioSource>().Play();
		}
		string uuid = ev.Parameters.getString ("5", string.Empty);
		GameObject gheUserDanh = getGheFromName (uuid);
		if (gheUserDanh != null) {
			gheUserDanh.GetComponent<playView> ().goTuRound.GetComponent<TuProcessRound> ().timeRun = 0;
			int[] arrNumber = ev.Parameters.getIntegerArray ("19");
			List<GameObject> listOld = otherPhom.GetComponent<TUPhom> ().getListAll ();
			
			if (listOld != null) {
				otherNewPhom.GetComponent<TUPhom> ().addArrCardViewNew (listOld, true);
			}
			
			if (uuid.Equals (User.uuid)) {
		
				// For the local user, the card views matching "19" are taken out of the hand and
				// moved to the table, and the play and pass buttons are hidden.
				List<GameObject> arrUserCard = mePhom.GetComponent<TUPhom> ().getListCardRemove (arrNumber);
				otherPhom.GetComponent<TUPhom> ().addArrCardViewNew (arrUserCard, true);
				_btnDanh.SetActive (false);
				_btnBoLuot.SetActive (false);
			} else {
				Vector3 positionXuat = gheUserDanh == null ? new Vector3 (0, 0, 0) : gheUserDanh.GetComponent<playView> ().goPosition.transform.localPosition;
				
				// For others, new card views are built from the numbers, starting at that seat's
				// position.
				otherPhom.GetComponent<TUPhom> ().addArrCardNumber (arrNumber,positionXuat,true);
				
				// The badge text is read back as a number and reduced by the cards played, so a
				// badge at "13" after a play of 3 shows "10". The text must stay numeric for
				// Convert.ToInt32.
				gheUserDanh.GetComponent<playView> ().goCardConLai.transform.GetChild (1).GetComponent<UILabel> ().text = "" + (System.Convert.ToInt32 (gheUserDanh.GetComponent<playView> ().goCardConLai.transform.GetChild (1).GetComponent<UILabel> ().text) - arrNumber.Length);
			}
		}
	}

	/// <summary>
	/// Returns the first seat whose player's uuid equals the argument, or null if no seat has one.
	/// </summary>
	private GameObject getGheFromName (string uuid) 
	{
		foreach (GameObject item in arrPlayerView) {
			if (item.GetComponent<playView>().player != null && item.GetComponent<playView>().player.uuid.Equals(uuid)) {
				return item;
			}
		}
		return null;
	}
	
	private void onError(PluginMessageEvent ev)
	{
		PelviRexLoadView.instance.hiddenLoading();
		// A missing "ec" reads as 0 and, like any code not listed, shows "Lỗi khác.".
		int ec = ev.Parameters.getInteger ("ec", 0);
		switch (ec) {
		case 10:
			PelviRexMess.instance.setText ("Chỉ chủ phòng mới được  thực hiện");
			break;
		case 11:
			PelviRexMess.instance.setText ("Phải đánh cây/bộ bài chứa cây nhỏ nhất.");
			break;
		case 12:
			PelviRexMess.instance.setText ("Vòng mới không được bỏ lượt.");
			break;
		case 13:
			PelviRexMess.instance.setText ("Không đủ người chơi để bắt đầu");
			break;
		case 14:
			PelviRexMess.instance.setText ("Bàn chơi chưa sẵn sang để bắt đầu");
			break;
		case 15:
			PelviRexMess.instance.setText ("Chưa đến lượt");
			break;
		case 16:
			PelviRexMess.instance.setText ("Bài đánh không hợp lệ.");
			break;  
		case 20:
			PelviRexMess.instance.setText ("Không thể ăn bài.");
			break;  
		case 21:
			PelviRexMess.instance.setText ("Hạ bài không hợp lệ..");
			break; 
		case 80:
			PelviRexMess.instance.setText ("Không được đánh Hai cuối.");
			break;
		case 85:
			PelviRexMess.instance.setText ("Báo sâm không hợp lệ.");
			break;
		case 90:
			PelviRexMess.instance.setText ("Không được đổi mức cược khi đang chơi");
			break;
		case 91:
			PelviRexMess.instance.setText ("Chỉ chủ phòng mới được đổi mức cược");
			break;
		case 92:
			PelviRexMess.instance.setText ("Không đủ tiền để đổi mức cược");
			break;
		default:
			PelviRexMess.instance.setText ("Lỗi khác.");
			break;
		}
	}
	/// <summary>
	/// Ends the hand: it hides the play controls, clears the table piles, stops the timers, builds
	/// one result per entry in "18", refreshes the seated players, shows floating money labels and
	/// fills the result panels.
	/// </summary>
	private void onMatchEnd(PluginMessageEvent ev)
	{
		_btnXepSap.SetActive (false);
		goKetQuaVIew.SetActive (true);
		_btnDanh.SetActive (false);
		_btnBoLuot.SetActive (false);
		otherPhom.GetComponent<TUPhom> ().clearTuPhom ();
		otherNewPhom.GetComponent<TUPhom> ().clearTuPhom ();
		isPlaying = false;

		foreach (GameObject item in arrPlayerView) 
		{
			if(!item.name.Equals ("Ghe1")){
				item.GetComponent<playView>().goCardConLai.SetActive(false);
			}
			item.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
		}

		string checkNameSpec = string.Empty;
		
		//********** bat dat biet trang ***********
		
		if (ev.Parameters.getInteger ("41", 7777) != 7777 )
		{
			int splitMoney = ev.Parameters.getInteger ("41");
			
			switch (splitMoney) {
			case 0:
				checkNameSpec = "Tứ quý 3" ;
				break;
			case 1:
				checkNameSpec = "3 đôi thông chứa 3 bích";
				break;
			case 2:
				checkNameSpec = "Tứ quý 2";
				break;
			case 3:
				checkNameSpec = "6 Đôi";
				break;
			case 4:
				checkNameSpec = "5 Đôi thông";
				break;
			case 5:
				checkNameSpec = "Sảnh rồng";
				break;
			}
		}
		
		// This read has no default, so the loops below rely on "18" being present.
		EsObject[] arrInfo = ev.Parameters.getEsObjectArray("18");
		List<Player> arrPlayer = new List<Player> ();
		
		KetQuaValue[] ketQuas = new KetQuaValue[arrInfo.Length];
		for (int i = 0; i < arrInfo.Length; i++) {
			EsObject infoP = arrInfo[i];
			
			KetQuaValue ketqua = new KetQuaValue();
			ketqua.userName = infoP.getString("u", string.Empty);
			
			string moneyOut = infoP.getString("40",string.Empty);
			// In the special-hand branch a winner's money text gets the hand name as a prefix.
			// Losers show only the amount, with no remaining-card count.
			if(!checkNameSpec.Equals(string.Empty)){
				// The net amount in "40" is parsed as a double. Only a value above 0 counts as a
				// win, so 0 is shown as "Thua".
				if(System.Convert.ToDouble(moneyOut) > 0){
					
					moneyOut = string.Empty + moneyOut;
					
					ketqua.money = checkNameSpec + " " + Save.convertMoney(moneyOut);
					ketqua.status = "Thắng";
				} else {
					ketqua.status = "Thua";
					
					moneyOut = string.Empty + moneyOut;
					
					ketqua.money = Save.convertMoney(moneyOut);
				}
				ketqua.arrCard = infoP.getIntegerArray ("44");
				ketQuas[i] = ketqua;
			} else {
				if(System.Convert.ToDouble(moneyOut) > 0){
					
					moneyOut =string.Empty + moneyOut;
					ketqua.status = "Thắng";
				} else {
					ketqua.status = "Thua";
					
					moneyOut = string.Empty + moneyOut;
					// A loser holding 4 cards in "44" gets "Còn 4 lá".
					ketqua.score = "Còn " + infoP.getIntegerArray("44").Length.ToString() + " lá";
				}
				ketqua.money = Save.convertMoney(moneyOut);
				ketqua.arrCard = infoP.getIntegerArray ("44");
				
				ketQuas[i] = ketqua;
			}
			
			//thay danh sach player 
			Player player = getPlayer(infoP.getString("5",string.Empty));
			
			// Only players already in _arrPlayers are refreshed. Entries for unknown uuids still
			// get a result panel.
			if(player != null){
				player.uuid = infoP.getString("5", string.Empty);
				player.userName = infoP.getString("u", string.Empty);
				player.money = infoP.getString("6", string.Empty);
				player.isOwner = infoP.getBoolean("11", false);
				GameObject gheNgoi = getGheFromName(player.uuid);
				
				if(gheNgoi != null){
					
					gheNgoi.GetComponent<playView>().player = player;
					
					// The sign decides the style: text containing "-" is shown as it is on a gray
					// gradient, and anything else gets "+" and a red gradient.
					gheNgoi.GetComponent<playView>().setTextChat(moneyOut.Contains("-") ? Save.convertMoney(moneyOut): "+" +  Save.convertMoney(moneyOut));
					
					GameObject infoPlayer = gheNgoi.GetComponent<playView>().textChat;
					if(moneyOut.Contains("-")){
						infoPlayer.GetComponent<UILabel>().gradientTop = new Color32(0x00, 0x00,0x00, 0xff);
						infoPlayer.GetComponent<UILabel>().gradientBottom =new Color32(0xb8, 0xb8,0xb8, 0xff);
					}else {
						infoPlayer.GetComponent<UILabel>().gradientTop = new Color32(0x89, 0x0c,0x0b, 0xff);
						infoPlayer.GetComponent<UILabel>().gradientBottom = new Color32(0xff, 0x3e,0x56, 0xff);
					}
					// The label starts at y -90 and tweens over 2 s to y 35 on the local seat or y
					// 90 on other seats.
					infoPlayer.transform.localPosition = new Vector3(infoPlayer.transform.localPosition.x,-90,0);
					infoPlayer.GetComponent<UILabel>().alpha = 1;
					TweenAlpha.Begin(infoPlayer, 2, 1);
					
					if(player.uuid.Equals(User.uuid))
					{
						TweenPosition.Begin(infoPlayer, 2, new Vector3(infoPlayer.transform.localPosition.x,35,0));
					}else{
						TweenPosition.Begin(infoPlayer, 2, new Vector3(infoPlayer.transform.localPosition.x,90,0));
					}
				}
			}
		}
		
		// Panels are filled in the order of the results. Panels beyond the result count are
		// hidden, and results beyond the panel count are not shown.
		for (int i = 0; i < arrKetQuaView.Length; i ++) {
			GameObject ketqua = arrKetQuaView[i];
			if (i < arrInfo.Length) {	
				ketqua.SetActive(true);
				ketqua.GetComponent<KetQua>().ketquaValue = ketQuas[i];
			} else {
				arrKetQuaView[i].SetActive(false);
			}
		}
		// Auto-quit runs only after the results are on screen.
		if (isTudongthoat) {
			quytGame();
			return;
		}
		Util.Log ("so luong nguoi choi" + arrPlayer.Count);
	}

	/// <summary>
	/// Linear search by uuid. Returns null when no player has it.
	/// </summary>
	private Player getPlayer (string uuid)
	{
		Player playerOut = null;
		foreach (Player item in _arrPlayers) {
			if(item.uuid.Equals(uuid))
			{
				playerOut = item;
				break;
			}
		}
		return playerOut;
	}
	public void autoOut()
	{
		isTudongthoat = !isTudongthoat;
		// The checkbox sprite follows the new state of the flag.
		btnAuto.transform.GetChild (0).GetComponent<UISprite> ().spriteName = !isTudongthoat ? "lg_check_off" : "lg_check_on";
	}

	/// <summary>
	/// Settles a chop: the player whose uuid is in "37" gains "39" and the player whose uuid is in
	/// "38" loses "40". Each gets a floating label styled like the match-end labels. A player
	/// matching both uuids only takes the gain branch.
	/// </summary>
	private void onChatChem(PluginMessageEvent ev)
	{
		string unamecb = ev.Parameters.getString ("37", string.Empty);
		string unamekb = ev.Parameters.getString ("38", string.Empty);
		string money_pay = ev.Parameters.getString ("39", "0");
		string money_back = ev.Parameters.getString ("40", "0");

		GameObject gheCaChem = getGheFromName (unamecb);
		GameObject gheBaChem = getGheFromName (unamekb);
		foreach (Player item in _arrPlayers) {
			if (item.uuid.Equals(unamecb)) {
				// Money is kept as a string and must hold an integer, since Convert.ToInt64 throws
				// otherwise. Example: "50000" plus "2000" gives "52000".
				item.money = (System.Convert.ToInt64(item.money) + System.Convert.ToInt64( money_pay)).ToString();
				if(gheCaChem != null){
					gheCaChem.GetComponent<playView>().player = item;

					gheCaChem.GetComponent<playView>().setTextChat("+" +  Save.convertMoney(money_pay));
					
					GameObject infoPlayer = gheCaChem.GetComponent<playView>().textChat;
					infoPlayer.GetComponent<UILabel>().gradientTop = new Color32(0x89, 0x0c,0x0b, 0xff);
					infoPlayer.GetComponent<UILabel>().gradientBottom = new Color32(0xff, 0x3e,0x56, 0xff);
					infoPlayer.transform.localPosition = new Vector3(infoPlayer.transform.localPosition.x,-90,0);
					infoPlayer.GetComponent<UILabel>().alpha = 1;
					TweenAlpha.Begin(infoPlayer, 2, 1);
					
					if(item.uuid.Equals(User.uuid))
					{
						TweenPosition.Begin(infoPlayer, 2, new Vector3(infoPlayer.transform.localPosition.x,35,0));
					}else{
						TweenPosition.Begin(infoPlayer, 2, new Vector3(infoPlayer.transform.localPosition.x,90,0));
					}
				}
			} else if(item.uuid.Equals(unamekb))
			{
				item.money = (System.Convert.ToInt64(item.money) -System.Convert.ToInt64( money_back)).ToString();
				
				if(gheBaChem != null){
					gheBaChem.GetComponent<playView>().player = item;
					gheBaChem.GetComponent<playView>().setTextChat("-" +  Save.convertMoney(money_back));
					
					GameObject infoPlayer = gheBaChem.GetComponent<playView>().textChat;
					infoPlayer.transform.localPosition = new Vector3(infoPlayer.transform.localPosition.x,-90,0);
					infoPlayer.GetComponent<UILabel>().gradientTop = new Color32(0x00, 0x00,0x00, 0xff);
					infoPlayer.GetComponent<UILabel>().gradientBottom =new Color32(0xb8, 0xb8,0xb8, 0xff);
					infoPlayer.GetComponent<UILabel>().alpha = 1;
					TweenAlpha.Begin(infoPlayer, 2, 1);
					
					if(item.uuid.Equals(User.uuid))
					{
						TweenPosition.Begin(infoPlayer, 2, new Vector3(infoPlayer.transform.localPosition.x,35,0));
					}else{
						TweenPosition.Begin(infoPlayer, 2, new Vector3(infoPlayer.transform.localPosition.x,90,0));
					}
				}
			}
		}
	}
	// LOAD VÔ
	private IEnumerator loadCoroutine() 
	{
		// Loads "SelectZone" asynchronously and allows activation after one frame has passed.
		level = "SelectZone";
		Debug.Log ("Loading starts",null);
		async = Application.LoadLevelAsync(level);
		yield return 0;
		
		async.allowSceneActivation = true;
	}
	
	/**
	 * 
	 * click chat
	 */	
	public void clickChat()
	{
		Util.Log ("clickChat ");
		goChat.SetActive (true);
	}
	
	public void clickQuitGame()
	{
		Util.Log ("click Quit Game ");
		goQuitGame.SetActive (true);
	}

	/// <summary>
	/// Maps finishing orders 1 to 4 to rank words. Any other value gives an empty string.
	/// </summary>
	private string convertGameState (int winOder)
	{
		string outValue = string.Empty;
		switch (winOder) {
		case 1:
			outValue = "Nhất";
			break;
		case 2:
			outValue = "Nhì";
			break;
		case 3:
			outValue = "Ba";
			break;
		case 4:
			outValue = "Bét";
			break;
		default:
			outValue = string.Empty;
			break;
		}
		return outValue;
	}

	public void donothing()
	{

	}
	               
	/// <summary>
	/// Closes the bet-change prompt and redraws the title with the bet that cmd 129 stored.
	/// </summary>
	public void OnAcceptNewBet()
	{
		go_askuser.SetActive(false);	
		if (GameInfo.gameName.Equals ("TLMN_DemLa"))
		{
			title.GetComponent<UILabel> ().text = "TLMN Đếm Lá - bàn " + GameInfo.convertMoney (GameInfo.betMoney.ToString ());
		}
		else 
		{
			title.GetComponent<UILabel> ().text = "TLMN 123 - bàn " + GameInfo.convertMoney (GameInfo.betMoney.ToString ());
		}
	}

	public void OnShowChangeBet()
	{
		go_panelChangeBet.SetActive (true);
	}

	/// <summary>
	/// Removes the four handlers added in Start, so the socket object no longer calls into this
	/// component after it is destroyed. The null check covers the case where Start never assigned
	/// goSocket.
	/// </summary>
	private void OnDestroy()
	{
		Util.Log ("ON DESTROY TIEN LEN");
		Util.Log ("HUY BEN CUA CHU " + Application.loadedLevelName);
		if (goSocket != null) {
			goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage -= onPluginMessageEvent;
			goSocket.GetComponent<PelviRexSocket>().MyJoinRoomEvent -= onJoinRoomEvent;
			goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent -= onPrivateMessageEvent;
			goSocket.GetComponent<PelviRexSocket>().MyPublicMessageEvent -= onPublicMessageEvent;
		}
	}
}
