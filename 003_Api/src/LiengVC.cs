/*
 * Client-side controller for one three-card betting table. Start subscribes to the socket's
 * plugin, join-room, private and public message events, and OnDestroy removes the same four
 * handlers. NodePlugin replies go through handleLieng, which picks a handler by "cmd". Those
 * handlers update the player list, which it shares with GameInfo.arrPlayer, and then the seat
 * views. fillPosition maps server seats onto arrPlayerView so the local player always sits at
 * index 0. The turn clock runs in Update, the bet slider is set up on the local player's turn, and
 * coin sprites are animated between seats and pots.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using GameCommon;
using Telsarex.Electroserver5.Api;
using System;
using System.Linq;
using Telsarex.Electroserver5.Core;
using System.Xml.Serialization;

/// <summary>
/// Every server reply reaches this component through the socket delegates wired in Start. Seats are
/// found through the playView component on each arrPlayerView entry, matched by the uuid of the
/// Player bound to it.
/// </summary>
public class LiengVC : MonoBehaviour
{
	/// <summary>
	/// Working player list. After Start or handleLieng case 951 it is the same List object as
	/// GameInfo.arrPlayer, so joins and leaves change the shared list until onResetMatch assigns a
	/// new list here.
	/// </summary>
	private List<Player> _arrPlayers; 
	/// <summary>
	/// Seat views in screen order. fillPosition rotates server seats so the local player's seat is
	/// index 0, and the remittance handler writes to index 0 for that reason.
	/// </summary>
	public GameObject[] arrPlayerView;
	
	/// <summary>
	/// Stepped bet amount changed by giamTien/tangTien and clickSubCuoc/clickAddCuoc, sent by
	/// clickOkCuoc, and reset to the base stake by onMatchEnd and the turn handlers.
	/// </summary>
	private long moneyBet;
	/// <summary>
	/// Auto-leave toggle flipped by autoOut; onMatchEnd and onResetMatch call quytGame and stop
	/// when it is true.
	/// </summary>
	private bool isTudongthoat;
	private bool isPlaying;
	public GameObject btnAuto;
	private GameObject goSocket;
	public GameObject goQuitGame;
	public GameObject goUserInfor;
	public GameObject mePhom;
	public GameObject goKetQuaVIew;
	public GameObject btn_LatBai;
	public GameObject btn_Raise;
	public GameObject btn_Fold;
	public GameObject btn_Call;
	/// <summary>
	/// Table base stake, taken from GameInfo.betMoney in Start and from key "b" on reconnect or
	/// update; the bet steps and slider floors are multiples or maxima of it.
	/// </summary>
	public long _betBaseMoney;
	private long moneyMin;
	public  GameObject goClock;
	public 	UILabel lblClock;
	
	public UILabel lbTotalMoneyBet;
	
	private bool isEnbleKCVsDD;
	/// <summary>
	/// Collects parameter objects that onDiDemSuccess receives with code 0; it is created in Start,
	/// so it is null before Start runs its main branch.
	/// </summary>
	private List<EsObject> listDiDem;
	
	private string banker = string.Empty;

	public GameObject title;
	public GameObject gameState;
	public GameObject go_btnMoney;
	public GameObject go_sliderCuoc;
	
	public GameObject gO_ChuyenThanhCong;
	public GameObject goChat;
	
	public GameObject panel_askFriend;
	
	/// <summary>
	/// Number of first-player actions that moved chips this hand. countBet/5 capped at 4 selects
	/// the pot in potMoneyS, and onGetPokerLieng resets it to 0 when cards are dealt.
	/// </summary>
	private int countBet;
	public GameObject go_money_add;
	
	public GameObject _goSliderBet; 	
	public GameObject _lbAllIn;
	public GameObject goMuc1, goMuc2, goMuc3, panelCuoc;
	public GameObject goMoneyCuoc;
	/// <summary>
	/// Pots addressed by index 0 to 4 through the countBet formula; index 4 is read once countBet
	/// reaches 20.
	/// </summary>
	public GameObject[] potMoneyS;
	
	/// <summary>
	/// Local player's server seat, found in fillPosition; if the local uuid is not in the list it
	/// keeps its previous value.
	/// </summary>
	private int myPositon;
	
	/// <summary>
	/// Countdown state consumed by Update: while true, timeClock drops by one each second until it
	/// reaches zero.
	/// </summary>
	private bool isActiveClock;
	private float timeClock;
	
	/// <summary>
	/// Slider bounds for the local turn. The turn handlers set them first, then resetSlider and
	/// sliderChange clamp them against the base stake and User.money.
	/// </summary>
	private long minMoneyBet = 1;
	private long maxMoneyBet = 10000;
	/// <summary>
	/// Amount sent by clickConfimBet, clickCall and clickFold. Every convertMoneyRound call also
	/// overwrites it with the rounded value it formats.
	/// </summary>
	private float moneyBetGame = 1.0f;
	/// <summary>
	/// Unit divisor and suffix last chosen by convertMoneyRound; they are only meaningful straight
	/// after that call.
	/// </summary>
	private int donvi = 1;
	private string nameDonvi = " $";
	/// <summary>
	/// Seconds left before Update decrements timeClock again; reset to 1 on each tick and on each
	/// new turn.
	/// </summary>
	private float intevalTime = 1f;

	/// <summary>
	/// Scratch list rebuilt by handelePluginReconnect and onUpdateGame from "ps" then "wP", then
	/// published to GameInfo.arrPlayer.
	/// </summary>
	private List<Player> arrPlayer;
	
	void Start ()
	{
		// Setup runs only when no level load is in progress; the reconnect or deal-timer branch
		// below runs in either case.
		if (!Application.isLoadingLevel)
		{
			PelviRexLoadView.instance.hiddenLoading();
			PelviRexNapThe.instance.addTo(gameObject);
			StartCoroutine (loadElementDelay ());
			listDiDem = new List<EsObject> ();
				
			_betBaseMoney = GameInfo.betMoney;
			moneyBet = _betBaseMoney;
			Debug.Log ("so tien la " + _betBaseMoney.ToString ());
			// A charing value of "-1" hides the money button; every other value shows it.
			if (User.charing.Equals ("-1")) {
				go_btnMoney.SetActive (false);
			} else if (User.charing.Equals ("0")) {
				go_btnMoney.SetActive (true);
			} else {
				go_btnMoney.SetActive (true);
			} 
			goUserInfor.transform.localPosition = new Vector3 (0, 0, 0);
			goUserInfor.SetActive (false);
			panelCuoc.SetActive (false);
			// Clears every pot label so stale totals from an earlier table are not shown.
			foreach (GameObject go in potMoneyS) {
				go.GetComponent<Pot> ().goMoney.GetComponent<UILabel>().text = string.Empty;
			}
			
			goQuitGame.SetActive (false);
			goSocket = GameObject.Find ("PelviRexSocket");
			// These four subscriptions are matched one for one by the removals in OnDestroy; a
			// handler added here without a removal there would keep firing after the scene is
			// gone.
			goSocket.GetComponent<PelviRexSocket> ().MyEventPluginMessage += new PelviRexSocket.DelegatePluginMessageOnProcess (onPluginMessageEvent);
			goSocket.GetComponent<PelviRexSocket> ().MyJoinRoomEvent += new PelviRexSocket.DelegateJoinRoomEvent (onJoinRoomEvent);

			goSocket.GetComponent<PelviRexSocket> ().MyPrivateMessageEvent += new PelviRexSocket.DelegatePrivateMessageEvent (onPrivateMessageEvent);
			goSocket.GetComponent<PelviRexSocket> ().MyPublicMessageEvent += new PelviRexSocket.DelegatePublicMessageEvent (onPublicMessageEvent);
			// The list must be assigned before fillPosition and the seat loop, because both read
			// _arrPlayers.
			_arrPlayers = GameInfo.arrPlayer;

			fillPosition ();
			inItUI ();
			foreach (GameObject go in arrPlayerView) {
				go.GetComponent<playView> ().goMoneyBet.SetActive (false);
				go.GetComponent<playView> ().rankOfHand.SetActive (false);
			}
		}
		Util.Log("GAME STATE TRONG GAME LA " + GameInfo.gameState);
		// On reconnect the saved event is replayed once and then cleared, so a later Start cannot
		// replay it. Otherwise a one-second TuTimer leads to onFinishChiaBai, which deals
		// placeholder cards.
		if (User.isReconnect)
		{
			if (GameInfo.evReconnect != null)
			{
				handelePluginReconnect (GameInfo.evReconnect);
			}
			GameInfo.evReconnect = null;
		}
		else
		{
			TuTimer.instance (this.gameObject).Begin (1f);
			// onFinishChiaBai removes itself from onFinish on its first call, so this runs once
			// per Start.
			this.gameObject.GetComponent <TuTimer> ().onFinish += onFinishChiaBai;
		}
	}
	/// <summary>
	/// Rebuilds the table from a reconnect snapshot: stake and title from "b", local identity and
	/// cards from "p", players from "ps" and "wP", and seats through fillPosition. It then shows
	/// the local hand face up and three face-down placeholders for everyone else, restores the
	/// total, and restores the current player's timer. When the current player is local and "16"
	/// equals 4, it sets up the betting controls.
	/// </summary>
	private void handelePluginReconnect(PluginMessageEvent ev){
		Debug.Log ("=>>reconnect");
		int[] bacayPoker = null;
		_betBaseMoney = ev.Parameters.getInteger ("b");
		int cmd = ev.Parameters.getInteger ("16");
		GameInfo.betMoney = ev.Parameters.getInteger ("b");
		title.GetComponent <UILabel> ().text = "Liêng - bàn " + GameInfo.convertMoney (GameInfo.betMoney.ToString ());
		EsObject esConnect = ev.Parameters.getEsObject ("p");
		if (esConnect != null) {
			User.uuid = esConnect.getString ("5");
			User.userName = esConnect.getString ("u");
			// The local hand ("20") is read only when "p" is present; otherwise bacayPoker stays
			// null and the face-up block below is skipped.
			bacayPoker = esConnect.getIntegerArray ("20");
		}

		// Seated players ("ps") and waiting players ("wP") go into one list, so fillPosition gives
		// every one of them a seat.
		EsObject[] psArr = ev.Parameters.getEsObjectArray ("ps");
		arrPlayer = new List<Player> ();
		if (psArr != null) {
			for (int i = 0; i < psArr.Length; i++) {
				EsObject ps = psArr [i];
				Player p = new Player ();
				p.uuid = ps.getString ("5");
				p.userName = ps.getString ("u");
				p.money = ps.getString ("6");
				p.position = ps.getInteger ("9");
				p.currentBet = ps.getString ("cB");
				p.isOwner = ps.getBoolean ("11");
				arrPlayer.Add (p);
			}
		}
		
		EsObject[] pwArr = ev.Parameters.getEsObjectArray ("wP");
		if (pwArr != null) {
			for (int i = 0; i < pwArr.Length; i++) {
				EsObject ps = pwArr [i];
				Player p = new Player ();
				p.uuid = ps.getString ("5");
				p.userName = ps.getString ("u");
				p.money = ps.getString ("6");
				p.position = ps.getInteger ("9");
				p.currentBet = ps.getString ("cB");
				p.isOwner = ps.getBoolean ("11");
				arrPlayer.Add (p);
			}
		}
		
		GameInfo.arrPlayer = arrPlayer;
		_arrPlayers = GameInfo.arrPlayer;

		fillPosition ();
		// insertNumber with true and then latbaiAll puts the cards in place face up;
		// dealCardEnable is cleared first so no dealing animation plays.
		if (bacayPoker != null) {
			mePhom.GetComponent<TUPhom> ().dealCardEnable = false;
			mePhom.GetComponent <TUPhom> ().clearTuPhom ();
			mePhom.GetComponent <TUPhom> ()._isBaCay = true;
			mePhom.GetComponent <TUPhom> ().arrNumberCards = bacayPoker;
			mePhom.GetComponent <TUPhom> ().arrCardNuberBaCay = bacayPoker;
			mePhom.GetComponent <TUPhom> ().insertNumber (bacayPoker,true);
			mePhom.GetComponent <TUPhom> ().latbaiAll ();

		}

		// Every other player gets the placeholder ids {1,2,3} inserted with false, so only card
		// backs show and no real values are needed.
		foreach (Player p in _arrPlayers) {
			if(!p.uuid.Equals(User.uuid)){
				GameObject gheOut = getGheFromName (p.uuid);
				int[] bodem = new int[]{ 1,2,3};
				gheOut.GetComponent<playView> ().goOnHandCardView.GetComponent<TUPhom> ().dealCardEnable = false;
				gheOut.GetComponent<playView> ().goOnHandCardView.GetComponent <TUPhom> ().arrNumberCards = bodem;
				gheOut.GetComponent<playView> ().goOnHandCardView.GetComponent <TUPhom> ().clearTuPhom ();
				gheOut.GetComponent<playView> ().goOnHandCardView.GetComponent <TUPhom> ()._isBaCay = true;
				gheOut.GetComponent<playView> ().goOnHandCardView.GetComponent <TUPhom> ().insertNumber (bodem, false);
			}
		}
		

		EsObject es = ev.Parameters;
		EsObject esCurrent = es.getEsObject ("cP");
		// "rmT" is in milliseconds and integer division gives whole seconds, for example 14500
		// gives 14.
		int tA = es.getInteger ("rmT") / 1000;
		// These amounts arrive as strings; the "0" default keeps Convert.ToInt64 working when a
		// key is absent.
		long mBR = Convert.ToInt64 (ev.Parameters.getString ("mBR",  "0"));
		long cB = Convert.ToInt64 (ev.Parameters.getString ("cB",  "0"));
		long tp = Convert.ToInt64 (ev.Parameters.getString ("tp",  "0"));  
		lbTotalMoneyBet.GetComponent<UILabel> ().text = "Tổng cược: " +GameInfo.convertMoney(string.Empty + tp);   

		if (esCurrent != null) {
			
			string uuid = string.Empty;
			uuid = esCurrent.getString ("5");
			GameObject gheCurrent = getGheFromName (uuid);
			if (gheCurrent != null) {
				gheCurrent.GetComponent<playView> ().goTuRound.GetComponent<TuProcessRound> ().timeRun = tA ;
			}
			
			// The 7777 default makes the local-turn branch run only when the server really sends
			// 4.
			int cmdNoew = es.getInteger ("16" , 7777);
			if (uuid.Equals (User.uuid) && cmdNoew ==  4) {
				setupButton (1);
				//bạn phải cược bằng hoặc cao hơn mức cược vòng này
				
				minMoneyBet = mBR - cB ;
				Util.Log ("TIỀN TỐI THIỂU ĐỂ CƯỢC " + minMoneyBet);
				// The upper bound is the user's balance when it is below 500, otherwise 500;
				// resetSlider later recomputes it from the base stake and User.money.
				if (Convert.ToInt64 (User.money) < 500) {
					maxMoneyBet = Convert.ToInt64 (User.money);
				} else {
					maxMoneyBet = 500;
				}
				// The controls are set up here only when nothing is owed (mBR equals cB);
				// otherwise the player keeps just the three buttons from setupButton(1).
				if (minMoneyBet == 0) {
					btn_Call.SetActive (true);
					panelCuoc.SetActive (true);
					moneyBet = _betBaseMoney;
					goMoneyCuoc.transform.GetChild (0).GetComponent<UILabel> ().text = string.Empty + moneyBet;
					btn_Fold.SetActive (true);
					// With at least 100 available, the floor rises by 100 so a raise is at least
					// 100 more. Otherwise the slider is hidden and moneyBetGame becomes the whole
					// available amount.
					if (maxMoneyBet >= 100) {
						// nếu tiền mình nhiều hơn tối thiểu để ăn
						minMoneyBet = minMoneyBet + 100;
					} else {
						// không đủ tiền
						_goSliderBet.SetActive (false);
						moneyBetGame = maxMoneyBet;
					}
					resetSlider (); 
				}
			}
		}
	}

	/// <summary>
	/// Waits one frame, then moves the chat panel under this object with an identity local
	/// transform and hides it. A non-empty GameInfo.gameState is shown as a message.
	/// </summary>
	private IEnumerator loadElementDelay(){
		yield return null;
		goChat.transform.parent = gameObject.transform;
		goChat.transform.localPosition = new Vector3 (0, 0, 0);
		goChat.transform.localScale = new Vector3 (1, 1, 1);
		goChat.SetActive (false);
		if (!GameInfo.gameState.Equals (string.Empty)) {
			PelviRexMess.instance.setText (GameInfo.gameState);
		}

	}
 
	public void clickChat ()
	{
		Util.Log ("clickChat ");
		goChat.SetActive (true);
	}
	
	/// <summary>
	/// Type 0 hides the bet panel and the raise, fold and call buttons. Any other value shows the
	/// three buttons but leaves panelCuoc as it was.
	/// </summary>
	private void setupButton (int type)
	{
		if (type == 0) {
			panelCuoc.SetActive (false);
			btn_Raise.SetActive (false);
			btn_Fold.SetActive (false);
			btn_Call.SetActive (false);
		} else {
			btn_Raise.SetActive (true);
			btn_Fold.SetActive (true);
			btn_Call.SetActive (true);
		}
	}
	/// <summary>
	/// Runs once after the one-second timer. It deals only when the stored state equals one of the
	/// strings written by onGameState cases 4 and 5, giving every other player flagged
	/// isPlayingPlayer face-down placeholder cards. The single | evaluates both Equals calls.
	/// </summary>
	private void onFinishChiaBai (float timeDiff, GameObject goParent)
	{
		gameObject.GetComponent <TuTimer> ().onFinish -= onFinishChiaBai;
		if(GameInfo.gameState.Equals("Bàn đang chơi.")|GameInfo.gameState.Equals("Bàn chơi đang kết thúc."))
		{
			Util.Log ("RUN CHIA BAI DA CO CHO THANG KHAC ");
			foreach (Player p in _arrPlayers) {
				if (!p.uuid.Equals (User.uuid) && p.isPlayingPlayer) {
					GameObject gheOut = getGheFromName (p.uuid);
					if (gheOut != null) {
						GameObject ghe = getGheFromName (p.uuid);
						int[] bodem = new int[]{ 1, 2, 3 };
						ghe.GetComponent<playView> ().goOnHandCardView.GetComponent <TUPhom> ().arrNumberCards = bodem;
						ghe.GetComponent<playView> ().goOnHandCardView.GetComponent <TUPhom> ().clearTuPhom ();
						ghe.GetComponent<playView> ().goOnHandCardView.GetComponent <TUPhom> ()._isBaCay = true;
						
						gheOut.GetComponent<playView> ().goOnHandCardView.GetComponent<TUPhom> ().isMauBinh = true;
						ghe.GetComponent<playView> ().goOnHandCardView.GetComponent <TUPhom> ().dealCard ();  
						if (ghe != null) {
							ghe.GetComponent<playView> ().hideRankOfHand ();
						}
					}
				}
			}
		}else
		{
		Util.Log ("KHONG CHIA BAI NHE");
		}
	}
	/// <summary>
	/// Attaches the message and loading overlays to this object, then resets the title, the state
	/// text, the auto-leave checkbox sprite and the total label.
	/// </summary>
	public void inItUI ()
	{
		PelviRexMess.instance.addTo (this.gameObject);
		PelviRexLoadView.instance.addTo (this.gameObject);

		goClock.SetActive (false);
		title.GetComponent<UILabel>().text = "Liêng - bàn " + GameInfo.convertMoney (GameInfo.betMoney.ToString ());
		gameState.GetComponent<UILabel> ().text = string.Empty;
		btnAuto.transform.GetChild (0).GetComponent<UISprite> ().spriteName = "lg_check_off";
		lbTotalMoneyBet.GetComponent<UILabel> ().text = string.Empty; 
	}
	
	public 	void cuocLoL ()
	{
		PelviRexLoadView.instance.showLoading ();
	}
	
	public 	void didem ()
	{
		
	}
	
	public 	void kecua ()
	{
	}
	
	public 	void batDau ()
	{
		PelviRexLoadView.instance.showLoading ();
	}
	
	/// <summary>
	/// Hides the reveal button and turns over the local cards on this client only; nothing is sent
	/// to the server.
	/// </summary>
	public 	void latBai ()
	{
		btn_LatBai.SetActive (false);
		mePhom.GetComponent <TUPhom> ().latbaiAll ();
	} 

	public 	void danhBai ()
	{
		int[] arr = mePhom.GetComponent<TUPhom> ().getArrCardPush ();
		Debug.Log ("Nhung con bai danh len " + arr.ToString ());
	} 
	
	/// <summary>
	/// Steps down by the base stake and skips 4x. With base 100: 500 gives 400, which becomes 300;
	/// 100 gives 0, which is raised back to 100.
	/// </summary>
	public 	void giamTien ()
	{
		moneyBet = moneyBet - _betBaseMoney;
		if (moneyBet == (4 * _betBaseMoney)) {
			moneyBet = 3 * _betBaseMoney;
		}
		if (moneyBet < _betBaseMoney) {
			moneyBet = _betBaseMoney;
		}
	}
	
	/// <summary>
	/// Steps up by the base stake, skips 4x and caps at 5x. With base 100: 300 gives 400, which
	/// becomes 500; 500 gives 600, which is capped to 500.
	/// </summary>
	public 	void tangTien ()
	{
		moneyBet = moneyBet + _betBaseMoney;
		if (moneyBet == (4 * _betBaseMoney)) {
			moneyBet = 5 * _betBaseMoney;
		}
		if (moneyBet > (_betBaseMoney * 5)) {
			moneyBet = 5 * _betBaseMoney;
		}
		
	}
	
	public 	void boLuot ()
	{
	}
	
	/// <summary>
	/// Shows the loading overlay and sends the quit request; the scene change is handled in
	/// onQuitGame when a cmd 5 reply arrives.
	/// </summary>
	public 	void quytGame ()
	{
		PelviRexLoadView.instance.showLoading ();
		goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.quitGame (GameInfo.zoneID, GameInfo.roomID));
	}
	
	/**
	 * 
	 * event from You Network to deal
	 * */
	private void onPrivateMessageEvent (PrivateMessageEvent ev)
	{
		Debug.Log ("sadasda asda sdas" + ev.Message);
	}
	
	/// <summary>
	/// Any join-room event sends the client back to the SelectZone scene.
	/// </summary>
	private void onJoinRoomEvent (JoinRoomEvent ev)
	{
		
		Application.LoadLevel ("SelectZone");
	}	
	
	/// <summary>
	/// Shows a public chat line above the seat whose player's uuid equals the sender's user name;
	/// if no seat matches, the message is dropped.
	/// </summary>
	private void onPublicMessageEvent(PublicMessageEvent ev){
		GameObject go = getGheFromName (ev.UserName);
		if (go != null) {
				go.GetComponent<playView>().goTapChat.GetComponent<TapChat>().setText(ev.Message);
		}
	}
	
	/// <summary>
	/// Hides the loading overlay for every plugin message. NodePlugin goes to handleLieng, and
	/// RemittancePlugin cmd 91 shows the transfer popup and updates money. The friend-request codes
	/// under key "1" are then checked for every plugin, after the branches above.
	/// </summary>
	private void onPluginMessageEvent (PluginMessageEvent ev)
	{
		Util.Log("onPluginMessageEvent LIENG "+ ev.Parameters.ToString());
		Util.Log("PLUGIN NAME "+ ev.PluginName);

		PelviRexLoadView.instance.hiddenLoading ();
		EsObject outES = ev.Parameters;
		string s = ev.PluginName;
		if(s.Equals("NodePlugin"))
		{
			handleLieng(ev);
		}
		else if (s.Equals("RemittancePlugin"))
		{
		int cmd = ev.Parameters.getInteger("cmd",7777);	
			if(cmd == 91)
			{
				string uuidSend = ev.Parameters.getString ("102", string.Empty); 
				string uuidReceiver = ev.Parameters.getString ("104", string.Empty);
				string userNameSend = ev.Parameters.getString ("105", string.Empty);
				string userNameReceiver = ev.Parameters.getString ("106", string.Empty);
				string moneyToSend = ev.Parameters.getString ("107", string.Empty);
				string moneyReceive = ev.Parameters.getString ("108", string.Empty);
				// Compares key "104" with User.userName, then writes the value from key "106" into
				// User.money, into the first player whose userName matches, and into seat 0's
				// money label.
				if(uuidReceiver.Equals(User.userName))
				{
					gO_ChuyenThanhCong.SetActive(true);
					gO_ChuyenThanhCong.transform.GetChild(1).transform.GetChild(3).GetComponent<UILabel>().text = "Bạn nhận được "+Save.convertMoney(moneyReceive)+" từ "
						+uuidSend + ". \n Chúc bạn chơi game vui vẻ.";
					User.money = userNameReceiver;
					foreach (Player p in _arrPlayers) {
						if(p.userName.Equals(User.userName))
						{
							p.money = userNameReceiver;
							break;
						}
					}
					arrPlayerView[0].GetComponent<playView>().setTextMoney(userNameReceiver);
				}
			}
		}
		// Code 34 shows the friend-request popup for the sender in key "3", and code 35 shows a
		// cancelled-friendship message; both are skipped when the sender is the local user.
		if (outES.variableExists ("1")) {
			int cmd = outES.getInteger("1");
			switch (cmd) {
				   case 34:
					if(outES.variableExists("3") && !outES.getString("3").Equals(User.userName)){
						panel_askFriend.transform.GetChild(0).GetComponent<UILabel>().text = "Bạn đã nhận được lời mời kết bạn từ " +
								outES.getString("3");		
						panel_askFriend.GetComponent<popRequireFriends>().showSelf (outES.getString("3"));
				}
				break;
				case 35:
					if(outES.variableExists("3") && !outES.getString("3", string.Empty).Equals(User.userName))
						PelviRexMess.instance.setText(outES.getString("3",string.Empty) +" đã hủy kết bạn với bạn");

				break;
			}
		}
	}
	

	
	/// <summary>
	/// Start of a hand: marks play on, resets countBet, shows the reveal button and clears pot
	/// labels. The local player gets real cards from "20" and the others get face-down
	/// placeholders. Every seated player triggers a chip animation into pot 0 and, if enabled, the
	/// chip sound.
	/// </summary>
	private void onGetPokerLieng (PluginMessageEvent ev)
	{	
		isPlaying = true;
		countBet = 0;
		btn_LatBai.SetActive (true);
		foreach (GameObject go in potMoneyS) {
			go.GetComponent<Pot> ().goMoney.GetComponent<UILabel> ().text = string.Empty;
		}
		
		foreach (Player p in _arrPlayers) {
			if (p.uuid.Equals (User.uuid)) {
				int[] bacayPoker = ev.Parameters.getIntegerArray ("20");
				mePhom.GetComponent<TUPhom> ().clearTuPhom ();
				mePhom.GetComponent <TUPhom> ()._isBaCay = true;
				mePhom.GetComponent <TUPhom> ().arrNumberCards = bacayPoker;
				mePhom.GetComponent <TUPhom> ().arrCardNuberBaCay = bacayPoker;
				mePhom.GetComponent <TUPhom> ().dealCard ();
				
				GameObject gheOut = getGheFromName (p.uuid);
				
				if (gheOut != null) {
					gheOut.GetComponent<playView> ().setPlayerGameState (string.Empty);
					gheOut.GetComponent<playView> ().hideRankOfHand ();
				
					if (gheOut.GetComponent<playView> ().player != null) {
						if (GameInfo.enableSound) {
							btnAuto.GetComponent<AudioSource> ().Play ();
						}
						// Each seated player's stake flies from that seat's goPosition into the
						// first pot.
						MoveMoneyMoney2Pot (gheOut.GetComponent<playView> ().goPosition, potMoneyS [0]);
					}
				}
			} else {
				GameObject gheOut = getGheFromName (p.uuid);
				int[] bodem = new int[]{ 1, 2, 3 };
				gheOut.GetComponent<playView> ().goOnHandCardView.GetComponent<TUPhom> ().arrNumberCards = bodem;
				gheOut.GetComponent<playView> ().goOnHandCardView.GetComponent <TUPhom> ().clearTuPhom ();
				gheOut.GetComponent<playView> ().goOnHandCardView.GetComponent <TUPhom> ()._isBaCay = true;
				gheOut.GetComponent<playView> ().goOnHandCardView.GetComponent <TUPhom> ().dealCard ();
				
				if (gheOut != null) {
					gheOut.GetComponent<playView> ().setPlayerGameState (string.Empty);
					gheOut.GetComponent<playView> ().hideRankOfHand ();
					if (gheOut.GetComponent<playView> ().player != null) {
						if (GameInfo.enableSound) {
							btnAuto.GetComponent<AudioSource> ().Play ();
						}
						MoveMoneyMoney2Pot (gheOut.GetComponent<playView> ().goPosition, potMoneyS [0]);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Starts four coins flying into the pot and two timers on different objects: after 1.1 s
	/// onFinishTuTime destroys the coin clones under the pot, and after 1 s onFinishMoney2Pot plays
	/// the pot's increase animation.
	/// </summary>
	private void MoveMoneyMoney2Pot (GameObject gheNgoi, GameObject goPotParent)
	{
		Debug.Log("MoveMoneyMoney2Pot" + goPotParent.name);
		create4Xeng (gheNgoi, goPotParent);
		TuTimer.instance (goPotParent).Begin (1.1f);
		goPotParent.GetComponent <TuTimer> ().onFinish += onFinishTuTime;
		TuTimer.instance (goPotParent.GetComponent<Pot> ().goPot).Begin (1f);
		goPotParent.GetComponent<Pot> ().goPot.GetComponent <TuTimer> ().onFinish += onFinishMoney2Pot;
	}
	
	/// <summary>
	/// Removes itself first, so each Begin on the inner pot triggers the increase animation once.
	/// </summary>
	private void onFinishMoney2Pot (float time, GameObject goPot)
	{
		goPot.GetComponent <TuTimer> ().onFinish -= onFinishMoney2Pot;
		goPot.GetComponent<PotMoney> ().increteaAni ();
	}
	
	/// <summary>
	/// Creates four "xeng" coins under the pot, each with a random sprite, 54x52 size and depth 40.
	/// They start at the seat and tween to (-15,0,0) over 0.8 s, with delays of 0, 0.1, 0.2 and 0.3
	/// s and alpha 1, 0.8, 0.6 and 0.4, so they read as a trail.
	/// </summary>
	private void create4Xeng (GameObject gheNgoi, GameObject goPot)
	{

		float time = 0.8f;
		// Random.Range with int bounds excludes the upper bound, so only gp_pot1 to gp_pot4 are
		// picked.
		int t = UnityEngine.Random.Range (1, 5);
		string spriteName = "gp_pot" + t.ToString ();
		GameObject go = (GameObject)Instantiate (Resources.Load ("xeng"));
		go.GetComponent<UISprite>().spriteName = spriteName;

		go.transform.parent = goPot.transform;
		go.transform.localScale = new Vector3 (1, 1, 1);
		go.GetComponent<UIWidget> ().width = 54;
		go.GetComponent<UIWidget> ().height = 52;
		go.GetComponent<UIWidget> ().depth = 40;	
		// The start point is seat minus pot in the pot's local space when both share a parent. Pot
		// (0,50) and seat (-300,-200) give posChange (300,250) and start (-300,-250).
		Vector3 posChange = goPot.transform.localPosition - gheNgoi.transform.localPosition;
				
		go.transform.localPosition = new Vector3 (-posChange.x, -posChange.y, 0);
		Vector3 posFinal = new Vector3 (-15, 0, 0);
		TweenPosition.Begin (go, time, posFinal);
		go.GetComponent<TweenPosition>().delay = 0;
	
		
		int t1 = UnityEngine.Random.Range (1, 5);
		string spriteName1 = "gp_pot" + t1.ToString ();
		GameObject go1 = (GameObject)Instantiate (Resources.Load ("xeng"));
		go1.GetComponent<UISprite>().spriteName = spriteName1;
		go1.GetComponent<UISprite>().alpha = 0.8f;

		go1.transform.parent = goPot.transform;
		go1.transform.localScale = new Vector3 (1, 1, 1);
		go1.GetComponent<UIWidget> ().width = 54;
		go1.GetComponent<UIWidget> ().height = 52;
		go1.GetComponent<UIWidget> ().depth = 40;	
		
		go1.transform.localPosition = new Vector3 (-posChange.x, -posChange.y, 0);
		TweenPosition.Begin (go1, time, posFinal);
		go1.GetComponent<TweenPosition>().delay = 0.1F;
		
		int t2 = UnityEngine.Random.Range (1, 5);
		string spriteName2 = "gp_pot" + t2.ToString ();
		GameObject go2 = (GameObject)Instantiate (Resources.Load ("xeng"));
		go2.GetComponent<UISprite>().spriteName = spriteName2;
		go2.GetComponent<UISprite>().alpha = 0.6f;

		go2.transform.parent = goPot.transform;
		go2.transform.localScale = new Vector3 (1, 1, 1);
		go2.GetComponent<UIWidget> ().width = 54;
		go2.GetComponent<UIWidget> ().height = 52;
		go2.GetComponent<UIWidget> ().depth = 40;	
		
		go2.transform.localPosition = new Vector3 (-posChange.x, -posChange.y, 0);
		TweenPosition.Begin (go2, time, posFinal);
		go2.GetComponent<TweenPosition>().delay = 0.2F;
		
		int t3 = UnityEngine.Random.Range (1, 5);
		string spriteName3 = "gp_pot" + t3.ToString ();
		GameObject go3 = (GameObject)Instantiate (Resources.Load ("xeng"));
		go3.GetComponent<UISprite>().spriteName = spriteName3;
		go3.GetComponent<UISprite>().alpha = 0.4f;

		go3.transform.parent = goPot.transform;
		go3.transform.localScale = new Vector3 (1, 1, 1);
		go3.GetComponent<UIWidget> ().width = 54;
		go3.GetComponent<UIWidget> ().height = 52;
		go3.GetComponent<UIWidget> ().depth = 40;	
		
		go3.transform.localPosition = new Vector3 (-posChange.x, -posChange.y, 0);
		TweenPosition.Begin (go3, time, posFinal);
		go3.GetComponent<TweenPosition>().delay = 0.3F;
	}

	/// <summary>
	/// Labels a three-card hand. Ids decode as rank card/4+1 and suit card%4. The checks run in
	/// this order: consecutive ranks, then triples and all-face hands among ranks above 9, then a
	/// units-digit point total with two suit-and-rank markers, then low triples and the one-point
	/// case.
	/// </summary>
	private string tinhDiem(int[] arrCard){
		string diem = string.Empty;
		// Array.Sort sorts the caller's array in place, so callers see their array reordered after
		// this returns.
		Array.Sort(arrCard);
		
		int A1 = arrCard [0]/4 + 1;
		int B1 = arrCard [0] % 4;
		int A2 = arrCard [1]/4 + 1;
		int B2 = arrCard [1] % 4;
		int A3 = arrCard [2]/4 + 1;
		int B3 = arrCard [2] % 4;
		// Consecutive ranks after sorting: ids {0,4,8} decode to ranks 1,2,3 and return " Liêng ".
		if (A2 == A1 + 1 && A3 == A2 + 1) {
			diem = " Liêng ";
			return diem;
		}
		// With all ranks above 9, three equal ranks 10 to 13 get a named triple; otherwise all
		// ranks above 10 return " Đẹp Trai ". A mix containing 10 falls through to points.
		if (A1 > 9 && A2 > 9 && A3 > 9) {
			if( A1 == A2 && A1 == A3){
				if (A1 == 11) {
					diem = " Sáp J";
				} else if (A1 == 12) {
					diem = " Sáp Q";
				} else if (A1 == 13) {
					diem = " Sáp K";
				} else if (A1 == 10) {
					diem = " Sáp 10";
				}
				return diem;
			}else if(A1 > 10 && A2 > 10 && A3 > 10){
				diem = " Đẹp Trai ";
				return diem;
			}
		}
		
		Debug.Log("card "+ A1+" "+ A2+" "+ A3);

		// Ranks above 9 count as zero points from here on, but the suffix tests below use these
		// changed values.
		if (A1 > 9) {
			A1 = 0;
		}
		if (A2 > 9) {
			A2 = 0;
		}
		if (A3 > 9) {
			A3 = 0;
		}	
		// Keeps only the units digit: 9+9+8=26 gives 6, 20 becomes 10 and then 0, and 10 becomes
		// 0.
		int innt = A1 + A2 + A3;
		
		if (innt > 20) {
			innt -= 20;
		} else if (innt > 10) {
			innt -= 10;
		}
		if (innt == 10) {
			innt = 0;
		}
		// Rank 9 or rank 1 with suit 3 sets a suffix; if both appear, the rank 1 test runs later
		// and its text wins.
		if ((A1 == 9 && B1 == 3) || (A2 == 9 && B2 == 3) || (A3 == 9 && B3 == 3)) {
			diem = " Cửu sừng";
		}
		if ((A1 == 1 && B1 == 3) || (A2 == 1 && B2 == 3) || (A3 == 1 && B3 == 3)) {
			diem = " Át cụ";
		}
		
		
		
		// A total of 1 with no suffix and no triple gives " Tịt lòi". Triples of ranks up to 9
		// return "Sáp" text with no number. Anything else gets " Điểm" unless a suffix is already
		// set.
		if (innt == 1 && diem.Equals(string.Empty) && !(A1 == A2 && A1 == A3)) {
			diem = " Tịt lòi";
			return diem;
		} else if (A1 == A2 && A1 == A3) {
			if (A1 == 1) {
				diem = " Sáp Át ";
			} else {
				diem = " Sáp " + A1;
			}
			return diem;
		}else if (diem.Equals (string.Empty)) {
			diem = " Điểm";
		}
		
		// Example: ids {36,2,20} sort to {2,20,36}, ranks 1,6,10 and suits 2,0,0. The 10 counts as
		// 0, the total is 7, neither suffix matches, and the result is "7 Điểm".
		return innt +diem;
	}
	
	
	/// <summary>
	/// Reveals one player's hand from "37" for the uuid in "51": sets the cards, shows the point
	/// label from tinhDiem and flips them, and hides the reveal button if the hand is the local
	/// player's.
	/// </summary>
	private void onLatBatSucccess (PluginMessageEvent ev)
	{
		string s = tinhDiem (ev.Parameters.getIntegerArray ("37"));
		string uuidChunBai = ev.Parameters.getString ("51");
		GameObject gheOut = getGheFromName (uuidChunBai);

		gheOut.GetComponent<playView> ().goOnHandCardView.GetComponent<TUPhom> ().arrCardNuberBaCay = ev.Parameters.getIntegerArray ("37");
		gheOut.GetComponent<playView> ().lblDiem.GetComponent<UILabel> ().text = s;
		
		gheOut.GetComponent<playView> ().lblDiem.SetActive (true);
		gheOut.GetComponent<playView> ().goOnHandCardView.GetComponent <TUPhom> ().latbaiAll ();
		if (uuidChunBai.Equals (User.uuid)) {
			btn_LatBai.SetActive (false);
		}
	}
	
	/// <summary>
	/// Shows the bet amount from "10" on the seat of the uuid in "51".
	/// </summary>
	private void onBetSuccess (PluginMessageEvent ev)
	{
		string uuidChunBai = ev.Parameters.getString ("51");
		GameObject gheOut = getGheFromName (uuidChunBai);
		
		gheOut.GetComponent<playView> ().lblMoneyCuoc.SetActive (true);
		gheOut.GetComponent<playView> ().lblMoneyCuoc.GetComponent<UILabel> ().text = ev.Parameters.getString ("10");
	}
	
	private void onKeCuaSuccess (PluginMessageEvent ev)
	{
		string s = ev.Parameters.getString ("74") + "ké cửa " + ev.Parameters.getString ("74") + ":" + ev.Parameters.getString ("25") + " Xu";
	}
	
	/// <summary>
	/// Code 0 from "65" stores the whole parameter object in listDiDem; code 1 only builds a text
	/// string here.
	/// </summary>
	private void onDiDemSuccess (PluginMessageEvent ev)
	{
		int i = ev.Parameters.getInteger ("65");
		if (i == 0) {

			listDiDem.Add (ev.Parameters);
		} else if (i == 1) {
			string s = ev.Parameters.getString ("75") + "đồng ý đi đêm " + ev.Parameters.getString ("25") + ":" + ev.Parameters.getString ("74") + " Xu";
		} else if (i == 2) {

		}
	}
	
	/// <summary>
	/// Clears every seat's cards and point label, then deals the single card id from "37" to the
	/// seat of the uuid in "51", with the three-card mode turned off.
	/// </summary>
	private void onChiaChuong (PluginMessageEvent ev)
	{
		isPlaying = true;
		foreach (GameObject go in arrPlayerView) {
			go.GetComponent<playView> ().lblDiem.SetActive (false);
			go.GetComponent<playView> ().goOnHandCardView.GetComponent<TUPhom> ().clearTuPhom ();
		}
		string uuidChunBai = ev.Parameters.getString ("51");
		int[] c = new int[]{ ev.Parameters.getInteger ("37") };
		GameObject gheOut = getGheFromName (uuidChunBai);
		gheOut.GetComponent<playView> ().goOnHandCardView.GetComponent<TUPhom> ().clearTuPhom ();
		gheOut.GetComponent<playView> ().goOnHandCardView.GetComponent<TUPhom> ()._isBaCay = false;
		gheOut.GetComponent<playView> ().goOnHandCardView.GetComponent<TUPhom> ().arrNumberCards = c;
		gheOut.GetComponent<playView> ().goOnHandCardView.GetComponent <TUPhom> ().dealCard ();
	}
	
	private void onThitGaSuccess (PluginMessageEvent ev)
	{
	}
	
	private void onGetMucCuocKhiTaoBan (PluginMessageEvent ev)
	{
	}
	
	/// <summary>
	/// If "51" equals the local user name, loads ChonPhong; otherwise it empties the seat at that
	/// player's server position and stops its timer.
	/// </summary>
	private void onQuytGameBaCay (PluginMessageEvent ev)
	{
		string uuidOut = ev.Parameters.getString ("51");
		
		if (ev.Parameters.getString ("51").Equals (User.userName)) {
			Application.LoadLevel ("ChonPhong");
			PelviRexLoadView.instance.showLoading ();
		} else {
			foreach (Player p in _arrPlayers) {
				if (p.userName.Equals (uuidOut)) {
					GameObject ghe = arrPlayerView [p.position];
					ghe.GetComponent<playView> ().player = null;
					ghe.GetComponent<playView> ().goTuRound.GetComponent<TuProcessRound> ().timeRun = 0;
					
					break;
				}
			}

		}
	}
	

	/// <summary>
	/// Dispatches NodePlugin replies by "cmd"; a missing cmd becomes 7777 and is ignored, as are
	/// unknown values.
	/// </summary>
	private void handleLieng (PluginMessageEvent ev)
	{
		int type = ev.Parameters.getInteger ("cmd",7777);

		if(type!=7777){
		switch (type) {
		case 4:
			PelviRexLoadView.instance.hiddenLoading();
			onError (ev);
			break;
		case 5:
				onQuitGame(ev);
			break;
		case 16:
			onGameState(ev);
			break;
		case 950:
			Util.Log("CAP NHAT TIEN KHI TO THEM ");
			PelviRexLoadView.instance.hiddenLoading();
			onUpdateToChuyen (ev);
			break;
		case 951:
			Util.Log("UPDATE_GAME: cap nhat trang thai game ");
			PelviRexLoadView.instance.hiddenLoading();
			// onUpdateGame only rewrites GameInfo.arrPlayer, so the list must then be copied here
			// and the seats refilled in this order.
			onUpdateGame (ev);
			_arrPlayers= GameInfo.arrPlayer;
			fillPosition();
			break;
		case 952:
			Util.Log("CHIA TIEN TRONG POT");
			PelviRexLoadView.instance.hiddenLoading();
			onDeviceMoneyInPot(ev);
			break;
		case 953:
			Util.Log("KET THUC VAN CHOI ");
			PelviRexLoadView.instance.hiddenLoading();
			// Case 953 turns over the local cards before onMatchEnd reveals the other hands.
			mePhom.GetComponent<TUPhom>().latbaiAll();
			onMatchEnd(ev);
			break;
		case 954:
			Util.Log("PLAYER_LIST_CHANGED: thay doi nguoi choi trong phong");
			PelviRexLoadView.instance.hiddenLoading();
			// Sub-code "28" values 1 and 2 add a player and 3 and 4 remove one; other values do
			// nothing.
			string cmd = ev.Parameters.getString("28",string.Empty);
			if(cmd.Equals("2"))
			{
				onPlayerJoinRoom(ev);
				
			}else if(cmd.Equals("1"))
			{
				onPlayerJoinRoom(ev);
				
			}else if(cmd.Equals("3"))
			{
				onPlayerLeaveRoom(ev);
			}else if(cmd.Equals("4"))
			{
				onPlayerLeaveRoom(ev);
			}
			break;
		case 955:
			Util.Log("CHIA BAI CHO ƯSER");
			// Case 955 clears the total label before the deal, because onGetPokerLieng does not
			// touch it.
			gameState.GetComponent<UILabel>().text = "Nặn bài đi anh em ơi.";
			lbTotalMoneyBet.GetComponent<UILabel> ().text = string.Empty; 
			onGetPokerLieng(ev);
			break;
		case 956:
			Util.Log("CHUYEN TURURN");
			PelviRexLoadView.instance.hiddenLoading();
			onPlayerHaveIsTurn(ev);
			break;
		case 47:
			onUpdateMoney (ev);
			break;

		case 1002:
			break;
		case 120:
			// Case 120 re-joins the zone and room given in "1" and "2"; case 121 first sets the
			// stored old zone and room ids to -1.
			int zoneConnect = ev.Parameters.getInteger ("1");
			int roomConnect = ev.Parameters.getInteger ("2");
			goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.joinZoneNew (zoneConnect, roomConnect));
			break;
		case 121:
			GameInfo.zoneIDOld = -1;
			GameInfo.roomIDOld = -1;
			goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.joinZoneNew (ev.Parameters.getInteger ("1"), ev.Parameters.getInteger ("2")));
			break;
		default:
			break;
		}
		}
	}
	
	/// <summary>
	/// Maps state code "15" to the on-screen label and to GameInfo.gameState. The stored text
	/// differs from the label for codes 3, 5, 6 and 7, and onFinishChiaBai and loadElementDelay
	/// read the stored text.
	/// </summary>
	private void onGameState (PluginMessageEvent ev)
	{
		EsObject es = ev.Parameters;
		int cmd = es.getInteger ("15",0);
		switch (cmd) {
		case 1:
			gameState.GetComponent<UILabel> ().text = "Chờ người chơi.";
			timeClock = 1;
			goClock.SetActive (false);
			GameInfo.gameState = "Chờ người chơi.";
			break;
		
		case 2:
			gameState.GetComponent<UILabel> ().text = "Chờ người chơi sẵn sàng.";
			// State 2 also sends a pingPong message for the current zone and room.
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.pingPong(GameInfo.zoneID,GameInfo.roomID));
			GameInfo.gameState = "Chờ người chơi sẵn sàng.";
			break;
		
		case 3:
			gameState.GetComponent<UILabel> ().text = "Chuẩn bị bắt đầu.";
			GameInfo.gameState = "Chờ chủ bàn bắt đầu.";
			break;
		
		case 4:
			gameState.GetComponent<UILabel> ().text = "Bàn đang chơi.";
			GameInfo.gameState = "Bàn đang chơi.";
				break;
		
		case 5:
			gameState.GetComponent<UILabel> ().text = "Bàn chơi kết thúc.";
			GameInfo.gameState = "Bàn chơi đang kết thúc.";
			break;
		
		case 6:
			gameState.GetComponent<UILabel> ().text = "Chuẩn bị chia bài";
			GameInfo.gameState = "Chia bài";
			break;
		
		case 7:
			gameState.GetComponent<UILabel> ().text = "Chia bài.";
			GameInfo.gameState = "Đang xếp";
			break;
		
		default:
			break;
		}
		
	}
	
	/// <summary>
	/// Turn change. "tP" is the player whose turn it is: their round timer starts and, when local,
	/// bet limits and buttons are set. "fP" carries the last action: its floating amount text and
	/// chip animation. "ps" refreshes every balance. The clock and the total are updated first, and
	/// the slider is always hidden at the end.
	/// </summary>
	private void onPlayerHaveIsTurn (PluginMessageEvent ev)
	{
		EsObject currentPlayer = null;
		EsObject firstPlayer = null;
		
		EsObject es = ev.Parameters;
		currentPlayer = es.getEsObject ("tP");
		firstPlayer = es.getEsObject ("fP");
		
		// "tA" is in milliseconds; integer division gives whole seconds for both the seat timer
		// and the clock.
		int timeBetRound = es.getInteger ("tA") / 1000; // thoi gian cho phep nguoi choi quyetd inh
		long mBR = Convert.ToInt64 (ev.Parameters.getString ("mBR",  "0"));
		long tp = Convert.ToInt64 (ev.Parameters.getString ("tp",  "0")); 
		lbTotalMoneyBet.GetComponent<UILabel> ().text = "Tổng cược: " +GameInfo.convertMoney(string.Empty + tp); 
		goClock.SetActive (true);
		isActiveClock = true;
		intevalTime = 1;
		timeClock =  (ev.Parameters.getInteger ("tA") / 1000);
		lblClock.text = timeClock.ToString ();
		// Hides all action controls before anything else, so only the local player's branch can
		// show them again.
		setupButton (0);
		if (currentPlayer != null) {
			string uuidout = string.Empty;
			uuidout = currentPlayer.getString ("5");
			// Every seat timer is zeroed so only the current player's timer runs.
			foreach (GameObject go in arrPlayerView) {
				go.GetComponent<playView> ().goTuRound.GetComponent<TuProcessRound> ().timeRun = 0;
			}
			
			GameObject gheOut = getGheFromName (uuidout);
			
			if (gheOut != null) {
				gheOut.GetComponent<playView> ().goTuRound.GetComponent<TuProcessRound> ().timeRun = timeBetRound;
				Player p = getPlayer (uuidout);
				if (p != null) {
					p.money = currentPlayer.getString ("6");
					Util.Log("UPDATE MONEY "+ p.money);
					// A money string of "0" is not drawn, so the seat keeps its previous amount.
					if (gheOut != null && !p.money.Equals ("0")) {
						gheOut.GetComponent<playView> ().money.text = GameInfo.convertMoney (p.money);
					}
					string cB = currentPlayer.getString ("cB");
					if(!currentPlayer.getString ("cB").Equals(string.Empty))
					{
						gheOut.GetComponent<playView> ().setMoneybet (cB);
					}
				}
			}

			// Local turn. The minimum is mBR minus the player's cB, for example 300 − 100 = 200;
			// the cap is the balance in "6" when below 500, otherwise 500.
			if (uuidout.Equals (User.uuid)) {
				long cB = Convert.ToInt64(currentPlayer.getString("cB",  "0"));
				// bạn phải cược bằng hoặc cao hơn mức cược vòng này
				minMoneyBet = mBR - cB ;
				Util.Log ("TIỀN TỐI THIỂU ĐỂ CƯỢC " + minMoneyBet);
				if (Convert.ToInt64 (currentPlayer.getString ("6",  "0")) < 500) {
					maxMoneyBet = Convert.ToInt64 (currentPlayer.getString ("6",  "0"));
				} else {
					maxMoneyBet = 500;
				}
				// Nothing owed: call, raise and the bet panel are shown, and the floor rises by
				// 100 when at least 100 is available, otherwise the slider is hidden.
				if (minMoneyBet == 0) {
					btn_Call.SetActive (true);
					btn_Raise.SetActive (true);
					panelCuoc.SetActive (true);
					moneyBet = _betBaseMoney;
					goMoneyCuoc.transform.GetChild (0).GetComponent<UILabel> ().text = string.Empty + moneyBet;
					btn_Fold.SetActive (true);
					if (maxMoneyBet >= 100) {
						// nếu tiền mình nhiều hơn tối thiểu để ăn
						minMoneyBet = minMoneyBet + 100;
					} else {
						// không đủ tiền
						_goSliderBet.SetActive (false);
						moneyBetGame = maxMoneyBet;
					}
					resetSlider ();
					
				} else {
					// Example: minimum 200 and balance 1000 give 300 ≤ 1000, so the floor becomes
					// 300 and raise is offered. With a balance of 250 the test fails, and only
					// fold plus the full available amount remain.
					if ((minMoneyBet + 100) <= Convert.ToInt64(currentPlayer.getString ("6",  "0")) ) {
						// nếu tiền mình nhiều hơn tối thiểu để ăn
						minMoneyBet = minMoneyBet + 100;
						resetSlider ();
						btn_Raise.SetActive (true);
						panelCuoc.SetActive (true);
						moneyBet = _betBaseMoney;
						goMoneyCuoc.transform.GetChild (0).GetComponent<UILabel> ().text = string.Empty + moneyBet;
						
						btn_Call.SetActive (true);
					} else {
						_goSliderBet.SetActive (false);
						moneyBetGame = maxMoneyBet;
						
					}
					btn_Fold.SetActive (true);
				}
				
			}
		}
		// The first-player block reflects the previous action: balance, amount text, current bet
		// and chip movement.
		if (firstPlayer != null) {
			string uuidout = string.Empty;
			uuidout = firstPlayer.getString ("5");
			GameObject gheOut = getGheFromName (uuidout);
			Debug.Log("player ===+++++++++> moneybet" );
			
			if (gheOut != null) {
				Player p = getPlayer (uuidout);
				if (p != null) {
					p.money = firstPlayer.getString ("6");
					Util.Log("UPDATE MONEY "+ p.money);
					if (gheOut != null && !p.money.Equals ("0")) {
						gheOut.GetComponent<playView> ().money.text = GameInfo.convertMoney (p.money);
					}
				}
				
				string moneyBet = firstPlayer.getString ("mB");
				
				
				// A non-zero "mB" floats up as "+amount" unless it already has a minus sign, drawn
				// in a red gradient from y −90 to 40 over 2 s while alpha goes from 0.5 to 1.
				if(!moneyBet.Equals("0"))
				{
					GameObject go = gheOut.GetComponent<playView> ().textChat;
					gheOut.GetComponent<playView> ().setTextChat (moneyBet.Contains("-")?moneyBet:"+"+moneyBet);

					go.GetComponent<UILabel>().gradientTop = new Color32( (byte)137, (byte)12, (byte)11, (byte)255);
					go.GetComponent<UILabel>().gradientBottom = new Color32( (byte)255, (byte)62, (byte)86, (byte)255);
					go.transform.localPosition = new Vector3(go_money_add.transform.localPosition.x - go.transform.localPosition.x,-90,0);
					go.GetComponent<UILabel>().alpha = 0.5f;
					TweenAlpha.Begin(go,2,1);
					TweenPosition.Begin(go,2,new Vector3(go_money_add.transform.localPosition.x - go.transform.localPosition.x,40,0));
				}
				if(!firstPlayer.getString ("cB").Equals(string.Empty))
				{
					gheOut.GetComponent<playView> ().setMoneybet (firstPlayer.getString ("cB"));
				}
				// States other than "0" and "1" move chips. countBet is incremented before the
				// index is taken, so actions 1 to 4 go to pot 0, 5 to 9 to pot 1, and 20 or more
				// to pot 4.
				if(!firstPlayer.getString ("pGS").Equals("1") && !firstPlayer.getString ("pGS").Equals("0"))
				{
					if(Save.isSound){
						btnAuto.GetComponent<AudioSource>().Play();
					}
					countBet ++;
					int indexPot =(countBet/5)>4?4:(countBet/5);
					Util.Log("POTID " + indexPot);

					MoveMoneyMoney2Pot(gheOut.GetComponent<playView> ().goPosition,potMoneyS[indexPot]);
				}
				
				
			}
		}
		// Each balance in "ps" is matched to a player by uuid, then to a seat by the user name
		// shown in that seat's label.
		if (ev.Parameters.variableExists ("ps")) {
			EsObject[] bobo = ev.Parameters.getEsObjectArray ("ps");
			foreach (Player p in _arrPlayers) {
				foreach (EsObject esPlayer in bobo) {
					if (esPlayer.getString ("5", string.Empty).Equals (p.uuid)) {
						p.money = esPlayer.getString ("6", string.Empty);
						foreach (GameObject go in arrPlayerView) {
							if (p.userName.Equals (go.GetComponent<playView> ().username.text)) {
								go.GetComponent<playView> ().money.text = GameInfo.convertMoney (p.money);
							}
						}
					}
				}
			}
		}
		// The slider stays hidden even on the local turn; clickRaise is what shows it.
		_goSliderBet.SetActive (false);
		
	}
	
	/// <summary>
	/// Callers pass the pot first and the seat second, so here gheNgoi is the pot and goPot is the
	/// seat. Two coins are parented to the seat, start at the pot's offset from the seat's
	/// goPosition (the first shifted 30 left), and tween to (-15,0,0). The seat's timer removes the
	/// clones after 1.1 s, and the pot's removal animation runs.
	/// </summary>
	private void MoveMoneyPot2Player (GameObject gheNgoi, GameObject goPot)
	{
		float time = 0.8f;
		int t = UnityEngine.Random.Range (1, 5);
		string spriteName = "gp_pot" + t.ToString ();
		GameObject go = (GameObject)Instantiate (Resources.Load ("xeng"));
		go.GetComponent<UISprite>().spriteName = spriteName;
		
		go.transform.parent = goPot.transform;
		go.transform.localScale = new Vector3 (1, 1, 1);
		go.GetComponent<UIWidget> ().width = 54;
		go.GetComponent<UIWidget> ().height = 52;
		go.GetComponent<UIWidget> ().depth = 40;	
		Debug.Log("ddssdsd");
		Vector3 posChange = goPot.GetComponent<playView> ().goPosition.transform.localPosition - gheNgoi.transform.localPosition;
		
		go.transform.localPosition = new Vector3 (-posChange.x-30, -posChange.y, 0);
		Vector3 posFinal = new Vector3 (-15, 0, 0);
		TweenPosition.Begin (go, time, posFinal);
		go.GetComponent<TweenPosition>().delay = 0;
		
		
		int t1 = UnityEngine.Random.Range (1, 5);
		string spriteName1 = "gp_pot" + t1.ToString ();
		GameObject go1 = (GameObject)Instantiate (Resources.Load ("xeng"));
		go1.GetComponent<UISprite>().spriteName = spriteName1;
		go1.GetComponent<UISprite>().alpha = 0.8f;

		go1.transform.parent = goPot.transform;
		go1.transform.localScale = new Vector3 (1, 1, 1);
		go1.GetComponent<UIWidget> ().width = 54;
		go1.GetComponent<UIWidget> ().height = 52;
		go1.GetComponent<UIWidget> ().depth = 40;	
		
		go1.transform.localPosition = new Vector3 (-posChange.x, -posChange.y, 0);
		TweenPosition.Begin (go1, time, posFinal);
		go1.GetComponent<TweenPosition>().delay = 0.1F;
		
		TuTimer.instance (goPot).Begin (1.1f);
		goPot.GetComponent <TuTimer> ().onFinish += onFinishTuTime;
		gheNgoi.GetComponent<Pot>().goPot.GetComponent<PotMoney>().removeAni();
	}
	
	/// <summary>
	/// Four coins go from the seat's goPosition toward goPot in 0.3 s, with the same stagger and
	/// fading as create4Xeng. When isDelete is true, the clones under goPot are removed after 0.6
	/// s.
	/// </summary>
	private void MoveMoneyFormPlayer (GameObject gheNgoi, GameObject goPot, bool isDelete, bool isPlayerToPlay)
	{
	
		float time = 0.3f;
		int t = UnityEngine.Random.Range (1, 5);
		string spriteName = "gp_pot" + t.ToString ();
		GameObject go = (GameObject)Instantiate (Resources.Load ("xeng"));
		go.GetComponent<UISprite>().spriteName = spriteName;
		go.transform.parent = goPot.transform;
		go.transform.localScale = new Vector3 (1, 1, 1);
		go.GetComponent<UIWidget> ().width = 54;
		go.GetComponent<UIWidget> ().height = 52;
		go.GetComponent<UIWidget> ().depth = 40;	
		Vector3 posChange = goPot.transform.localPosition - gheNgoi.GetComponent<playView> ().goPosition.transform.localPosition;
		go.transform.localPosition = new Vector3 (-posChange.x, -posChange.y, 0);
		Vector3 posFinal = new Vector3 (-30, 0, 0);
		
		// Seats with slotIndex 5 or lower land at x 45; the others land at x −30.
		if (gheNgoi.GetComponent<playView>().slotIndex <= 5) {
			 posFinal = new Vector3 (45, 0, 0);
		} 
		TweenPosition.Begin (go, time, posFinal);
		go.GetComponent<TweenPosition>().delay = 0;
		
		
		int t1 = UnityEngine.Random.Range (1, 5);
		string spriteName1 = "gp_pot" + t1.ToString ();
		GameObject go1 = (GameObject)Instantiate (Resources.Load ("xeng"));
		go1.GetComponent<UISprite>().spriteName = spriteName1;
		go1.GetComponent<UISprite>().alpha = 0.8f;

		go1.transform.parent = goPot.transform;
		go1.transform.localScale = new Vector3 (1, 1, 1);
		go1.GetComponent<UIWidget> ().width = 54;
		go1.GetComponent<UIWidget> ().height = 52;
		go1.GetComponent<UIWidget> ().depth = 40;	
		
		go1.transform.localPosition = new Vector3 (-posChange.x , -posChange.y, 0);
		TweenPosition.Begin (go1, time, posFinal);
		go1.GetComponent<TweenPosition>().delay = 0.1F;
		
		int t2 = UnityEngine.Random.Range (1, 5);
		string spriteName2 = "gp_pot" + t2.ToString ();
		GameObject go2 = (GameObject)Instantiate (Resources.Load ("xeng"));
		go2.GetComponent<UISprite>().spriteName = spriteName2;
		go2.GetComponent<UISprite>().alpha = 0.6f;

		go2.transform.parent = goPot.transform;
		go2.transform.localScale = new Vector3 (1, 1, 1);
		go2.GetComponent<UIWidget> ().width = 54;
		go2.GetComponent<UIWidget> ().height = 52;
		go2.GetComponent<UIWidget> ().depth = 40;	
		
		go2.transform.localPosition = new Vector3 (-posChange.x, -posChange.y - 0, 0);
		TweenPosition.Begin (go2, time, posFinal);
		go2.GetComponent<TweenPosition>().delay = 0.2F;
		
		int t3 = UnityEngine.Random.Range (1, 5);
		string spriteName3 = "gp_pot" + t3.ToString ();
		GameObject go3 = (GameObject)Instantiate (Resources.Load ("xeng"));
		go3.GetComponent<UISprite>().spriteName = spriteName3;
		go3.GetComponent<UISprite>().alpha = 0.4f;

		go3.transform.parent = goPot.transform;
		go3.transform.localScale = new Vector3 (1, 1, 1);
		go3.GetComponent<UIWidget> ().width = 54;
		go3.GetComponent<UIWidget> ().height = 52;
		go3.GetComponent<UIWidget> ().depth = 40;	
		
		go3.transform.localPosition = new Vector3 (-posChange.x, -posChange.y, 0);
		TweenPosition.Begin (go3, time, posFinal);
		go3.GetComponent<TweenPosition>().delay = 0.3F;
		if (isDelete) {
			TuTimer.instance (goPot).Begin (0.6f);
			goPot.GetComponent <TuTimer> ().onFinish += onFinishTuTime;
		}
	}
	
	/// <summary>
	/// Removes itself, then destroys only children named as Unity names instantiated "xeng" copies.
	/// They are collected into a list first so the child enumeration ends before anything is
	/// destroyed.
	/// </summary>
	private void onFinishTuTime (float timeDiff, GameObject goParent)
	{
		goParent.GetComponent <TuTimer> ().onFinish -= onFinishTuTime;
		List<GameObject> potLis = new List<GameObject> ();
		foreach (Transform t in goParent.transform) {
			if (t.gameObject.name.Equals ("xeng(Clone)")) {
				potLis.Add (t.gameObject);
			}
		}
		foreach (GameObject t in potLis) {
			NGUITools.Destroy (t);
		}
		
	}

	/// <summary>
	/// Maps pGS codes: 4 all-in, 3 raise, 2 call, 1 fold, and 0 an empty string; any other value is
	/// returned unchanged.
	/// </summary>
	public string convertGameState (string me)
	{
		string state = string.Empty;
		if (me.Equals ("4")) {
			state = "all-in";
		} else if (me.Equals ("3")) {
			state = "Thêm cược";
		} else if (me.Equals ("2")) {
			state = "Theo";
		} else if (me.Equals ("1")) {
			state = "Bỏ lượt";
		} else if (me.Equals ("0")) {
			state = string.Empty;
		} else {
			state =me;
		}
		return state;
	}

	/// slider lua chon gia cước. 
	private void resetSlider ()
	{


			// Resets the slider to 0, raises the floor to at least the base stake, sets the cap to
			// the larger of floor and 10x base, and then clamps the cap to User.money.
			_goSliderBet.GetComponent<UISlider> ().value = 0;
			minMoneyBet = Math.Max (minMoneyBet, _betBaseMoney);
			maxMoneyBet = Math.Max (minMoneyBet, _betBaseMoney * 10);
		if (maxMoneyBet > Convert.ToInt64 (User.money)) {
			maxMoneyBet = Convert.ToInt64 (User.money);
		}
			Debug.Log ("maxMoneyBet : " + maxMoneyBet + " / minMoneyBet : " + minMoneyBet);
			moneyBetGame = minMoneyBet;
			// Preset labels are 80%, 60% and 30% of the cap, never below the floor. With base 100,
			// floor 150 and balance 5000, the cap is 1000 and the labels read 800, 600 and 300.
			float old = Math.Max (0.8f * maxMoneyBet, minMoneyBet);
			float midle = Math.Max (0.6f * maxMoneyBet, minMoneyBet);
			float min = Math.Max (0.3f * maxMoneyBet, minMoneyBet);
			goMuc1.transform.GetChild (0).GetComponent<UILabel> ().text = convertMoneyRound (old);
			goMuc2.transform.GetChild (0).GetComponent<UILabel> ().text = convertMoneyRound (midle);
			goMuc3.transform.GetChild (0).GetComponent<UILabel> ().text = convertMoneyRound (min);
			// Each convertMoneyRound call overwrites moneyBetGame, and this one runs last, so
			// moneyBetGame ends as the rounded floor and not the value set above.
			_lbAllIn.GetComponent<UILabel> ().text = convertMoneyRound (minMoneyBet);
	}
	
	/// <summary>
	/// Preset buttons only move the slider to the matching fraction; the amount is worked out in
	/// sliderChange.
	/// </summary>
	public void selectMuc1 ()
	{
		_goSliderBet.GetComponent<UISlider> ().value = 0.8f;
	}
	
	public void selectMuc2 ()
	{
		_goSliderBet.GetComponent<UISlider> ().value = 0.6f;
	}
	
	public void selectMuc3 ()
	{
		_goSliderBet.GetComponent<UISlider> ().value = 0.3f;
	}
	
	/// <summary>
	/// Steps down by the base stake, never below it; a step that lands exactly on 10x becomes 9x.
	/// The new value is written to the bet label.
	/// </summary>
	public void clickSubCuoc ()
	{
		moneyBet = moneyBet - _betBaseMoney;
		if (moneyBet == (10 * _betBaseMoney)) {
			moneyBet = 9 * _betBaseMoney;
		}
		if (moneyBet < _betBaseMoney) {
			moneyBet = _betBaseMoney;
		}
		goMoneyCuoc.transform.GetChild (0).GetComponent<UILabel> ().text = string.Empty + moneyBet;
	}
	
	/// <summary>
	/// Steps up by the base stake, capped at 10x; landing on 9x jumps to 10x. With base 100: 800
	/// gives 900, which becomes 1000.
	/// </summary>
	public void clickAddCuoc ()
	{
		moneyBet = moneyBet + _betBaseMoney;
		if (moneyBet == (9 * _betBaseMoney)) {
			moneyBet = 10 * _betBaseMoney;
		}
		if (moneyBet > (_betBaseMoney * 10)) {
			moneyBet = 10 * _betBaseMoney;
		}
		goMoneyCuoc.transform.GetChild (0).GetComponent<UILabel> ().text = string.Empty + moneyBet;
	}
	
	
	/// <summary>
	/// Sends action 3 with the stepped moneyBet, not the slider amount.
	/// </summary>
	public void clickOkCuoc ()
	{
		PelviRexLoadView.instance.showLoading ();
		goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.playLieng (GameInfo.zoneID, GameInfo.roomID, 3,moneyBet));
	}
	
	public void selectall ()
	{
		_goSliderBet.GetComponent<UISlider> ().value = 1f;
	}
	
	/// <summary>
	/// Amount is rate times the cap, never below the floor, with exact ends at 0 and 1; it is not
	/// interpolated between floor and cap. Floor 150, cap 1000 and rate 0.6 give 600. Nothing
	/// changes when the cap is not above the floor.
	/// </summary>
	public void sliderChange ()
	{
		minMoneyBet = Math.Max (minMoneyBet, _betBaseMoney);
		maxMoneyBet = Math.Min (Math.Max (minMoneyBet, _betBaseMoney * 10), Convert.ToInt64 (User.money));
		float rate = _goSliderBet.GetComponent<UISlider> ().value;
		Debug.Log ("maxMoneyBet : " + maxMoneyBet + " / minMoneyBet : " + minMoneyBet + " / =>> " + rate * (maxMoneyBet - minMoneyBet) + minMoneyBet);
		if (maxMoneyBet > minMoneyBet) {
			float money = Math.Max (rate * maxMoneyBet, minMoneyBet);
			if (rate == 1) {
				moneyBetGame = (long)maxMoneyBet;
			} else if (rate == 0) {
				moneyBetGame = (long)minMoneyBet;
			} else {
				moneyBetGame = money;
			}
		
			// The label call rounds moneyBetGame in place, so the value sent later is the rounded
			// one.
			_lbAllIn.GetComponent<UILabel> ().text = convertMoneyRound (moneyBetGame);
			Debug.Log ("mosss" + money);
		}
	
	}
	
	/// <summary>
	/// Rounds for display and stores the rounded amount in moneyBetGame. Below 1000 it rounds to
	/// hundreds, tens or units; above that it uses one decimal of K, M or B. Example: 1234.5 gives
	/// 1.2 and "1.2 K", and moneyBetGame becomes 1200.
	/// </summary>
	private string convertMoneyRound (float moneyRate)
	{
		string ketqua = string.Empty;
		float tmp = 1;
		Debug.Log ("clgt " + moneyRate);
		if (moneyRate < 1000) {
			donvi = 1;
			nameDonvi = " $";
			if (moneyRate >= 100) {
				// Math.Round rounds halves to even by default, so 250 gives 2.5, then 2, then 200,
				// while 350 gives 400.
				tmp = (int)(System.Math.Round (moneyRate / 100, 0)) * 100;
			} else if (moneyRate >= 10) {
				tmp = (int)(System.Math.Round (moneyRate / 10, 0)) * 10;
			} else {
				tmp = (int)(System.Math.Round (moneyRate, 0));
			}	
		} else if (moneyRate >= 1000 && moneyRate < 1000000) {
			donvi = 1000;
			nameDonvi = " K";
			tmp = (float)(System.Math.Round (moneyRate / 1000, 1));
		} else if (moneyRate >= 1000000 && moneyRate < 1000000000) {
			donvi = 1000000;
			nameDonvi = " M";
			tmp = (float)(System.Math.Round (moneyRate / 1000000, 1));
		} else if (moneyRate >= 1000000000) {
			donvi = 1000000000;
			nameDonvi = " B";
			tmp = (float)(System.Math.Round (moneyRate / 1000000000, 1));
		}
		moneyBetGame = tmp * donvi;
		ketqua = string.Concat (tmp, nameDonvi);
		Debug.Log ("ket qua " + tmp * donvi);
		return ketqua;
	}
	
	/// <summary>
	/// Swaps the raise button for the slider so an amount can be chosen.
	/// </summary>
	public void clickRaise ()
	{
		btn_Raise.SetActive (false);
		_goSliderBet.SetActive (true);
	}
	
	/// <summary>
	/// Hides the slider and sends action 3 with the amount from the slider.
	/// </summary>
	public void clickConfimBet ()
	{
		_goSliderBet.SetActive (false);
		PelviRexLoadView.instance.showLoading ();
		goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.playLieng (GameInfo.zoneID, GameInfo.roomID, 3,moneyBetGame));
	}
	
	/// <summary>
	/// Call sends action 2 and fold sends action 4, both with the current moneyBetGame.
	/// </summary>
	public void clickCall ()
	{
		PelviRexLoadView.instance.showLoading ();
		goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.playLieng (GameInfo.zoneID, GameInfo.roomID, 2,moneyBetGame));
	}
	
	public void clickFold ()
	{
		PelviRexLoadView.instance.showLoading ();
		goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.playLieng (GameInfo.zoneID, GameInfo.roomID, 4,moneyBetGame));
	}
	
	/// <summary>
	/// update infomation to not show UI player
	/// </summary> 
	/// <param name='ev'>
	/// Ev.
	/// </param>
	private void onUpdateToChuyen(PluginMessageEvent ev){
		EsObject es = ev.Parameters;
		// Updates each listed seat's state label from "pGS" through convertGameState; entries
		// without a seat are skipped.
		EsObject[] ps = ev.Parameters.getEsObjectArray ("ps");
		foreach (EsObject p in ps) {
			string uuid = p.getString ("5", string.Empty);
			
			GameObject gheOut = getGheFromName (uuid);
			if (gheOut != null) {
				gheOut.GetComponent<playView>().setPlayerGameState(convertGameState(p.getString("pGS",string.Empty)));
			}
		}
	}
	
	/// <summary>
	/// Pays a pot out: stops all timers and hides the clock, updates the winner from "p", animates
	/// coins from each used pot to the winner, and floats the "mX" amount. Negative amounts get a
	/// grey gradient and gains get red.
	/// </summary>
	private void onDeviceMoneyInPot (PluginMessageEvent ev)
	{
		foreach (GameObject go in arrPlayerView) {
			
			go.GetComponent<playView> ().goTuRound.GetComponent<TuProcessRound> ().timeRun = 0;
		}
		
		timeClock = 1;
		goClock.SetActive(false);
		
		EsObject es = ev.Parameters;
		EsObject potData = es.getEsObject ("p");
		
		if (potData != null) {
			string uuid = potData.getString ("5", string.Empty);
			
			Player p = getPlayer (uuid);
			Util.Log("Loi 3 ");
			if (p != null) {
				p.money = potData.getString ("6", string.Empty);
				
				GameObject gheOut = getGheFromName (uuid);
				if (GameInfo.enableSound) {
					btnAuto.GetComponent<AudioSource> ().Play ();
				}
				Util.Log("onDeviceMoneyInPot countBet "+ countBet);
				// Pots used follow the countBet formula: countBet 12 gives index 2, so pots 0, 1
				// and 2 are animated.
				int indexPot = (countBet/5)>4?4:(countBet/5);
				Util.Log("LENG POT " + indexPot);
				for(int i =0 ; i< indexPot + 1 ; i ++)
				{
					MoveMoneyPot2Player (potMoneyS [i], gheOut);
				} 
				Util.Log("Loi 4 ");
				if (gheOut != null) {
					gheOut.GetComponent<playView> ().player = p;
					
					string mX = potData.getString ("mX", string.Empty);
					gheOut.GetComponent<playView> ().setTextChat (mX);
					
					GameObject go = gheOut.GetComponent<playView> ().textChat;
					gheOut.GetComponent<playView> ().setTextChat (mX.Contains ("-") ? mX : "+" + mX);
					Debug.Log("tam =======>  " + mX);
					if (mX.Contains ("-")) {
						go.GetComponent<UILabel> ().gradientTop = new Color32 ((byte)0, (byte)0, (byte)0, (byte)255);
						go.GetComponent<UILabel> ().gradientBottom = new Color32 ((byte)184, (byte)184, (byte)184, (byte)255);
					} else {
						go.GetComponent<UILabel> ().gradientTop = new Color32 ((byte)137, (byte)12, (byte)11, (byte)255);
						go.GetComponent<UILabel> ().gradientBottom = new Color32 ((byte)255, (byte)62, (byte)86, (byte)255);
					}
					Util.Log("Loi 5 ");
					go.transform.localPosition = new Vector3 (go.transform.localPosition.x, -90, 0);
					go.GetComponent<UILabel> ().alpha = 0.5f;
					TweenAlpha.Begin (go, 2, 1);
					
					// The local player's text rises to y 35 and other players' to y 90.
					if(potData.getString("5").Equals(User.uuid)){
						TweenPosition.Begin (go, 2, new Vector3 (go.transform.localPosition.x, 35, 0));					      
					}else{
						TweenPosition.Begin (go, 2, new Vector3 (go.transform.localPosition.x, 90, 0));	
					}
					Util.Log("Loi 6 ");			
				}
			}
		}
	}
	
	/// <summary>
	/// Shows a message for known codes in "ec"; unknown codes, and a missing "ec" read as 0, show
	/// nothing.
	/// </summary>
	private void onError (PluginMessageEvent ev)
	{
		int errLog = ev.Parameters.getInteger ("ec", 0);
		switch (errLog) {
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
		case 150:
			PelviRexMess.instance.setText ("Hành động không hợp lệ.");
			break;
		case 151:
			PelviRexMess.instance.setText ("Tiền cược ko hợp lệ.");
			break;
		case 152:
			PelviRexMess.instance.setText ("Không đủ tiền.");
			break;
		case 153:
			PelviRexMess.instance.setText ("Không được cược thêm nữa do giới hạn 10 lần tố trong 1 ván.");
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Replaces the stored balance with "6"; seat labels are not touched here.
	/// </summary>
	private void onUpdateMoney (PluginMessageEvent ev)
	{
		User.money = ev.Parameters.getString ("6", string.Empty);
	}
	
	/// <summary>
	/// A "World" reply goes straight to SelectZone. Otherwise the table list from "7" replaces
	/// listBanTrongPhong before loading; if "7" is absent, no scene is loaded.
	/// </summary>
	private void onQuitGame (PluginMessageEvent ev)
	{
		Save.isBack = true;
		if (ev.Parameters.getString ("r", string.Empty).Equals ("World")) {
			Application.LoadLevel ("SelectZone");
		} else {
			GameInfo.arrPhong = ev.Parameters.getEsObjectArray ("7");
			if (GameInfo.arrPhong != null) {
				if (GameInfo.listBanTrongPhong.Count != 0) {
					GameInfo.listBanTrongPhong.Clear ();
				}
				foreach (EsObject es in GameInfo.arrPhong) {
					GameInfo.listBanTrongPhong.Add (es);
				}
				Application.LoadLevel ("SelectZone");
			}
		}
	}

	
	
	/// <summary>
	/// Empties every seat, then rotates server positions so the local player lands on index 0. With
	/// five seats and local seat 2, the shift is 3: seat 2 goes to 0, seat 4 to 2 and seat 0 to 3.
	/// When the local seat is 0, positions are kept as they are.
	/// </summary>
	private void fillPosition ()
	{
		foreach (GameObject go in arrPlayerView) {
			go.GetComponent<playView> ().player = null;
		}
		foreach (Player p in _arrPlayers) {
			p.positionNew = p.position;
		}

		foreach (Player p in _arrPlayers) {
			if (p.uuid.Equals (User.uuid)) {
				myPositon = p.positionNew;
				break;
			}
		}

		int diffrent = 0;
		if (myPositon != 0) {
			diffrent = arrPlayerView.Length - myPositon;
			foreach (Player p in _arrPlayers) {
				int posinew = p.positionNew + diffrent;
				if (posinew >= arrPlayerView.Length) {
					posinew = posinew - arrPlayerView.Length;
				}
				p.positionNew = posinew;
				
			}
		}
		
		
		foreach (Player p in _arrPlayers) {
			GameObject go = arrPlayerView [p.positionNew];
			go.GetComponent<playView> ().player = p;
		}
	}
	
	
	/// <summary>
	/// Once per second while active, decrements and redraws the clock, stopping at zero.
	/// </summary>
	void Update ()
	{
		if (isActiveClock) {
			intevalTime -= Time.deltaTime;
			if (intevalTime <= 0) {
				intevalTime = 1;
				timeClock --;
				lblClock.text = timeClock.ToString ();
				if (timeClock <= 0) {
					isActiveClock = false;
				}
			}			
		}
	}
	
	/// <summary>
	/// True when the two arguments are different object instances.
	/// </summary>
	private bool isNotFour (Player n, Player m)
	{			
		return !object.ReferenceEquals (n, m);
	}
	
	private void onLeveRoom (LeaveRoomEvent ev)
	{ 
		
	}
	
	/// <summary>
	/// Sets the base stake and title from "b" and rebuilds GameInfo.arrPlayer from "ps" and "wP";
	/// the caller has to copy it into _arrPlayers and call fillPosition.
	/// </summary>
	private void onUpdateGame (PluginMessageEvent ev)
	{
		EsObject es = ev.Parameters;
		GameInfo.betMoney = ev.Parameters.getInteger ("b");
		_betBaseMoney = GameInfo.betMoney;
		title.GetComponent <UILabel> ().text = "Liêng - bàn " + GameInfo.convertMoney (GameInfo.betMoney.ToString ());
		EsObject[] psArr = ev.Parameters.getEsObjectArray ("ps");
		arrPlayer = new List<Player> ();
		if (psArr != null) {
			for (int i = 0; i < psArr.Length; i++) {
				EsObject ps = psArr [i];
				Player p = new Player ();
				p.uuid = ps.getString ("5");
				p.userName = ps.getString ("u");
				p.money = ps.getString ("6");
				p.position = ps.getInteger ("9");
				p.currentBet = ps.getString ("cB");
				p.isOwner = ps.getBoolean ("11");
				arrPlayer.Add (p);
			}
		}
		
		EsObject[] pwArr = ev.Parameters.getEsObjectArray ("wP");
		if (pwArr != null) {
			for (int i = 0; i < pwArr.Length; i++) {
				EsObject ps = pwArr [i];
				Player p = new Player ();
				p.uuid = ps.getString ("5");
				p.userName = ps.getString ("u");
				p.money = ps.getString ("6");
				p.position = ps.getInteger ("9");
				p.currentBet = ps.getString ("cB");
				p.isOwner = ps.getBoolean ("11");
				arrPlayer.Add (p);
			}
		}
		
		GameInfo.arrPlayer = arrPlayer;
	}
	
	private void onPlayerJoinRoom (PluginMessageEvent ev)
	{
		Util.Log ("=== >> CO NGUOI JOIN PHONG");
		EsObject es = ev.Parameters.getEsObject ("p");
		Player p = new Player ();
		p.uuid = es.getString ("5");
		p.userName = es.getString ("u");
		p.money = es.getString ("6");
		// A missing seat defaults to position 4; the player is added to the shared list and seats
		// are refilled.
		p.position = es.getInteger ("9", 4);
		p.currentBet = es.getString ("cB");
		p.isOwner = es.getBoolean ("11");
		p.avatar = "sg_avata";
		_arrPlayers.Add (p);
		Util.Log ("Danh sach MOI " + _arrPlayers.Count);
		fillPosition ();
	}

	/// <summary>
	/// A leave by the local player changes nothing. For others, the seat is cleared of player,
	/// cards, points, timer, rank, state and bet, then the player is removed from the list.
	/// </summary>
	private void onPlayerLeaveRoom (PluginMessageEvent ev)
	{
		Util.Log ("CO NGUOI ROI PHONG");
		string uuidOut = ev.Parameters.getEsObject ("p").getString ("5", string.Empty);
		Util.Log ("NGUOI OUT " + uuidOut);
		
		GameObject gheOut = getGheFromName (uuidOut);
		if (uuidOut.Equals (User.uuid)) {
			Util.Log ("RUN onPlayerLeaveRoom 4 ");
		} else {
			Util.Log ("RUN onPlayerLeaveRoom 5 ");  
			if (gheOut != null) {
				Util.Log ("GHEOUT ! NULL MANG _ÀARR LÀ " + _arrPlayers.Count);
				gheOut.GetComponent<playView> ().player = null;
				gheOut.GetComponent<playView> ().goOnHandCardView.GetComponent <TUPhom> ().clearTuPhom ();
				gheOut.GetComponent<playView> ().lblDiem.GetComponent<UILabel> ().text = string.Empty;
				gheOut.GetComponent<playView> ().goTuRound.GetComponent<TuProcessRound> ().timeRun = 0;
				gheOut.GetComponent<playView> ().hideRankOfHand ();
				gheOut.GetComponent<playView> ().setPlayerGameState(string.Empty);
				gheOut.GetComponent<playView>().setMoneybet(string.Empty);
				gheOut.GetComponent<playView>().hideMoneybet();
				foreach (Player p in _arrPlayers) {
					if (p.uuid.Equals (uuidOut)) {
						Util.Log ("UTIL REMOVE");
						// The break is required: continuing a foreach over a List after Remove
						// throws on the next step.
						_arrPlayers.Remove (p);
						break;
					}
				}
				Util.Log ("RUN onPlayerLeaveRoom 6 ");
				
			} else {
				Util.Log ("GHEOUT = NULL");
			}
			Util.Log ("Danh sach con lai " + _arrPlayers.Count);
		}
	}
	
	
	/// <summary>
	/// đá người chơi khỏi phòng
	/// </summary> 
	/// <param name='ev'>
	/// Ev.
	/// </param>
	private void onKickPlayerBaCay (PluginMessageEvent ev)
	{
		// If "51" equals the local user name, the handler is removed straight from the engine
		// event before ChonPhong loads; otherwise that player's seat at their server position is
		// emptied.
		string uuidOut = ev.Parameters.getString ("51");
		if (ev.Parameters.getString ("51").Equals (User.userName)) {
			goSocket.GetComponent<PelviRexSocket> ().eser.Engine.PluginMessageEvent -= new EsEngine.EsDelegate<PluginMessageEvent> (onPluginMessageEvent);
			Application.LoadLevel ("ChonPhong");
			PelviRexLoadView.instance.showLoading ();
		} else {
			foreach (Player p in _arrPlayers) {
				if (p.userName.Equals (uuidOut)) {
					GameObject ghe = arrPlayerView [p.position];
					ghe.GetComponent<playView> ().player = null;
					ghe.GetComponent<playView> ().goTuRound.GetComponent<TuProcessRound> ().timeRun = 0;
					break;
				}
			}
		}
	}		
	
	/// <summary>
	/// Finds a seat by the uuid of its bound player; returns null when no seat has that uuid.
	/// </summary>
	private GameObject getGheFromName (string uuid)
	{
		foreach (GameObject go in arrPlayerView) {
			if (go.GetComponent<playView> ().player != null) {
				if (go.GetComponent<playView> ().player.uuid.Equals (uuid)) {
					return go;
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// End of a hand: hides the controls, resets bet and pot money, shows the final total, and
	/// reveals each listed player's hand with its rank. The seated Player is then refreshed from
	/// "5", "u" and "11". If auto-leave is on, it quits afterwards.
	/// </summary>
	private void onMatchEnd (PluginMessageEvent ev)
	{
		setupButton (0);
		btn_LatBai.SetActive (false);
		isPlaying = false;
		moneyBet = _betBaseMoney;
		foreach (GameObject go in potMoneyS) {
			go.GetComponent<Pot> ().money = string.Empty;
		}
		
		EsObject[] rsArr = ev.Parameters.getEsObjectArray ("ps");
		long tp = Convert.ToInt64 (ev.Parameters.getString ("tp",  "0"));  
		lbTotalMoneyBet.GetComponent<UILabel> ().text = "Tổng cược: " +GameInfo.convertMoney(string.Empty + tp); 

		foreach (EsObject esPlayer in rsArr) {
			string uuid = esPlayer.getString ("5", string.Empty);
			string mX = esPlayer.getString ("mX", string.Empty);
			
			int rH = esPlayer.getInteger ("rH",0);
			GameObject gheOut = getGheFromName (uuid);
			
			if (gheOut != null) {
				int[] arrRs = esPlayer.getIntegerArray ("20");
				if (arrRs != null) {
					// tinhDiem sorts arrRs in place, so the array given to arrCardNuberBaCay is
					// already in ascending order.
					string s = tinhDiem (arrRs);

					Util.Log("DIEM LA " + rH);
					gheOut.GetComponent<playView> ().setRankOfHand (s);
					gheOut.GetComponent<playView> ().lblDiem.GetComponent<UILabel> ().text = s;
					gheOut.GetComponent<playView> ().lblDiem.SetActive (false);
					gheOut.GetComponent<playView> ().goOnHandCardView.GetComponent<TUPhom> ().arrCardNuberBaCay = arrRs;
					gheOut.GetComponent<playView> ().goOnHandCardView.GetComponent <TUPhom> ().latbaiAll ();

				}
				
				Player p = getPlayer (esPlayer.getString ("5", string.Empty));
				if (p != null) {
					p.uuid = esPlayer.getString ("5", string.Empty);
					p.userName = esPlayer.getString ("u", string.Empty);
					p.isOwner = esPlayer.getBoolean ("11", false);
					GameObject  gheP = getGheFromName (p.uuid);
					if( gheP != null){
						gheP.GetComponent<playView> ().player = p;
					}
					
				}				
			}
		}
		if (isTudongthoat) {
			quytGame ();
			return;
		}
		
	}
	
	/// <summary>
	/// Linear search by uuid; returns null when no player matches.
	/// </summary>
	private Player getPlayer (string uuid)
	{				
		Player p = null;
		foreach (Player p1 in _arrPlayers) {
			if (p1.uuid.Equals (uuid)) {
				p = p1;
				break;
			}
		}
		return p;
	}
	
	/// <summary>
	/// Flips auto-leave and swaps the checkbox sprite to match.
	/// </summary>
	public void autoOut ()
	{
		isTudongthoat = !isTudongthoat;
		btnAuto.transform.GetChild (0).GetComponent<UISprite> ().spriteName = !isTudongthoat ? "lg_check_off" : "lg_check_on";
	}
	
	public void clickQuitGame ()
	{
		Util.Log ("click Quit Game ");
		goQuitGame.SetActive (true);
	}

	/// <summary>
	/// Rebuilds players from "6" using keys of its own, with no uuid set, and assigns a new list.
	/// This ends the sharing with GameInfo.arrPlayer, and the seats are then refilled. Auto-leave
	/// quits before any of this.
	/// </summary>
	private void onResetMatch (PluginMessageEvent ev)
	{
		isPlaying = false;

		if (isTudongthoat) {
			quytGame ();
			return;
		}
		EsObject[] playerOut = ev.Parameters.getEsObjectArray ("6");
		
		List<Player> arrPlayer = new List<Player> ();
		for (int i = 0; i < playerOut.Length; i++) {
			EsObject esPlayer = playerOut [i];
			Player p = new Player ();
			p.userName = esPlayer.getString ("51");
			p.money = esPlayer.getString ("10");
			p.position = esPlayer.getInteger ("26");
			p.isOwner = esPlayer.getBoolean ("61");
			p.avatar = esPlayer.getString ("11").Equals ("1") ? "avatarZ" : "avatarZ";
			arrPlayer.Add (p);

		}
		Debug.Log ("so luong nguoi choi" + arrPlayer.Count.ToString ());
		_arrPlayers = arrPlayer;
		if (playerOut.Length == 1) {
			foreach (Player p in _arrPlayers) {
				if (p.userName.Equals (User.userName) && p.isOwner && !isPlaying) {
					
				}
			}
		}
		fillPosition ();
	}
	
	public void onClickSettings ()
	{
		PelviRexSetting.instance.setShow (this.gameObject);
	}
	
	public void clickNapthe ()
	{
		goQuitGame.SetActive (false);
		PelviRexNapThe.instance.setShow ();
	}
	/// <summary>
	/// Removes the four socket handlers added in Start, as long as Start found the socket object.
	/// </summary>
	private void OnDestroy ()
	{
		Util.Log("ON DESTROY BA CAY");
		if (goSocket != null) {
			Util.Log("HUY BEN CUA CHU " +Application.loadedLevelName );
			goSocket.GetComponent<PelviRexSocket> ().MyEventPluginMessage -= new PelviRexSocket.DelegatePluginMessageOnProcess (onPluginMessageEvent);
			goSocket.GetComponent<PelviRexSocket> ().MyJoinRoomEvent -= new PelviRexSocket.DelegateJoinRoomEvent (onJoinRoomEvent); 
			goSocket.GetComponent<PelviRexSocket> ().MyPrivateMessageEvent -= new PelviRexSocket.DelegatePrivateMessageEvent (onPrivateMessageEvent); 
			goSocket.GetComponent<PelviRexSocket> ().MyPublicMessageEvent -= new PelviRexSocket.DelegatePublicMessageEvent (onPublicMessageEvent);
		}
	}
}
