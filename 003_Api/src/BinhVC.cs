/*
 * Runs one table screen of a card game in which each player's thirteen cards are split into rows
 * of five, five and three. Start subscribes to four socket events and seats players by rotating
 * server positions so the local player lands in seat view 0. It then replays any deal or reconnect
 * state kept in GameInfo. Plugin messages pass through onPluginMessageEvent into handleBinh, whose
 * command switch updates the player list, deals cards, drives the countdown read by Update,
 * reveals rows at game end and resets the table. The local rows are enlarged for editing by
 * phongTo and shrunk by thuNho, every card swap recomputes the hand ranking, and the button
 * handlers send the arranged card order back to the server.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Telsarex.Electroserver5.Api;
using ChinesePokerGameLogicLib;
using CardGameCommonLib.En;

public class BinhVC : MonoBehaviour
{
		/// <summary>
		/// Notification banner and its text, used for private messages and command 91 broadcasts;
		/// onFinishNotify hides the banner again after 10 seconds.
		/// </summary>
		public GameObject goNotify;
		public UILabel lbNotify;
		/// <summary>
		/// The local player's three row containers. chiaBai and chiaBaiNotEffect give them typeChi
		/// 0, 1 and 2, getChi maps those numbers back to these objects, and getListNumberCardMe
		/// reads the rows in this same order.
		/// </summary>
		public GameObject chiDau;
		public GameObject chiGiua;
		public GameObject chiCuoi;
		/// <summary>
		/// The card that a dragged card was dropped on; it is read only by DoiChoCard2Chi, which
		/// swaps the two cards, and a null value sends the dragged card back to where it was.
		/// </summary>
		public GameObject goCardDoi;
		public GameObject gO_ChuyenThanhCong;
		private GameObject goSocket;
		/// <summary>
		/// Player list that fillPosition seats. Start and command 203 take it from
		/// GameInfo.arrPlayer, reconnect clears and refills it, join events append to it and leave
		/// events remove from it.
		/// </summary>
		private 	List<Player> _arrPlayers;
		/// <summary>
		/// Seat views, each of which must carry a playView component because the loops below call
		/// GetComponent on every element; after fillPosition, index 0 holds the local player.
		/// </summary>
		public GameObject[] arrPlayerView;
		public GameObject title;
		public GameObject hotline;
		public GameObject goChat;
		public GameObject goQuitGame;
		public GameObject _btnBatDau;
		public GameObject _btnSapXep;
		public GameObject _btnAgain;
		public GameObject _btnBaoLang;
		public UILabel lblClock;
		public GameObject goTextCD;
		public GameObject goTextCG;
		public GameObject goTextCC;
		public GameObject goClock;
		public GameObject goCover;
		public GameObject btnAuto;
		/// <summary>
		/// Last thirteen-card array received under key "20", either from a deal in onGetPoker or
		/// from a reconnect snapshot.
		/// </summary>
		int[] numberCardMe;
		/// <summary>
		/// Set when cards are dealt and cleared at the first row comparison or after a successful
		/// special-hand claim. onEndGame shows the cover only while it is set, and command 205
		/// offers the start button only while it is clear.
		/// </summary>
		bool isPlaying = false;
		/// <summary>
		/// Toggled by autoOut; when set, onResetGame leaves the table instead of starting a new
		/// round.
		/// </summary>
		bool isTudongthoat = false;
		private bool m_sapxep = false;
		/// <summary>
		/// Scene anchor offsets of the middle and last rows, captured in Start before thuNho
		/// overwrites them, so that phongTo can put the rows back to their original layout.
		/// </summary>
		private int default_chigiuaBottom;
		private int default_chigiuaTop;
		private int default_chicuoiBottom;
		private int default_chicuoiTop;
		public GameObject go_btnMoney;
		public GameObject pf_VongQuayGiaiDen;
		/// <summary>
		/// Small layout used by thuNho and thunhokhihetgio: rows of height 80 at y -200, -120 and
		/// -40, so each row sits exactly one row height above the previous one.
		/// </summary>
		private int orgYDau = -200;
		private int orgYGiua = -120;
		private int orgYCuoi = -40;
		private int higthPhom = 80;
		/// <summary>
		/// Large layout used by phongTo: rows of height 120 at y -221, -101 and 15, so the middle
		/// row is 120 above the first and the last row is 116 above the middle.
		/// </summary>
		private int orgYDau2 = -221;
		private int orgYGiua2 = -101;
		private int orgYCuoi2 = 15;
		private int higthPhom2 = 120;
		/// <summary>
		/// Set by quytGame and by command 121; onJoinRoomEvent loads SelectZone only while it is
		/// set, and clears it first.
		/// </summary>
		private bool isQuitGame = false;
		public GameObject go_panelChangeBet;
		public GameObject go_askuser;
		public GameObject go_btnChangeBet;
		public GameObject panel_askFriend;
		public GameObject btVqgd;
		/// <summary>
		/// Player list rebuilt from scratch by onUpdateGame and then handed to GameInfo.arrPlayer.
		/// </summary>
		private List<Player> arrPlayer;
		private int myPositon;

		public void onClickSettings ()
		{
				PelviRexSetting.instance.setShow (gameObject);
		}

		public void autoOut ()
		{
				// Toggles the auto-leave flag and flips the checkbox sprite to match; the flag
				// itself is read only in onResetGame.
				isTudongthoat = !isTudongthoat;
				btnAuto.transform.GetChild (0).GetComponent<UISprite> ().spriteName = !isTudongthoat ? "lg_check_off" : "lg_check_on";
		}

		/// <summary>
		/// Plays the title's AudioSource numberCard times, 0.1 seconds apart, by chaining
		/// coroutines rather than looping. A count of zero or less plays nothing; onGetPoker passes
		/// 10, which gives ten clicks over about one second.
		/// </summary>
		private void playSound (int numberCard)
		{
				if (numberCard > 0) {
						StartCoroutine (playSoundCard (numberCard));
				}
		}

		private IEnumerator playSoundCard (int numberCard)
		{
				yield return new WaitForSeconds (0.1f);
				title.GetComponent<AudioSource> ().Play ();
				// Each coroutine starts the next one with one fewer remaining. For a count of 3,
				// sounds play at 0.1, 0.2 and 0.3 seconds, and the call with 0 stops the chain.
				numberCard--;
				playSound (numberCard);
		}

		void Start ()
		{
				// The clock stays hidden until onGetPoker shows it; the reconnect path sets the
				// countdown but does not reactivate this object.
				goClock.SetActive (false);
				StartCoroutine (loadElementDelay ());
				PelviRexNapThe.instance.addTo (gameObject);
				// The socket object must exist in the scene under this name, because every later
				// send and every event subscription goes through goSocket.
				goSocket = GameObject.Find ("PelviRexSocket");
				goSocket.GetComponent<PelviRexSocket> ().MyEventPluginMessage += onPluginMessageEvent;
				goSocket.GetComponent<PelviRexSocket> ().MyJoinRoomEvent += onJoinRoomEvent;
				goSocket.GetComponent<PelviRexSocket> ().MyPrivateMessageEvent += onPrivateMessageEvent;
				goSocket.GetComponent<PelviRexSocket> ().MyPublicMessageEvent += onPublicMessageEvent;
				// Seats are filled before the anchors are read, and before inItUI looks players up
				// by seat.
				_arrPlayers = GameInfo.arrPlayer; 
				Util.Log ("MANG TRONG GAME " + GameInfo.arrPlayer.Count);
				fillPosition ();
				// These anchors are read here, before thuNho sets the rows to anchors 0 and 80;
				// phongTo later restores these saved values.
				default_chicuoiBottom = chiCuoi.GetComponent<UIWidget> ().bottomAnchor.absolute;
				default_chicuoiTop = chiCuoi.GetComponent<UIWidget> ().topAnchor.absolute;
				default_chigiuaBottom = chiGiua.GetComponent<UIWidget> ().bottomAnchor.absolute;
				default_chigiuaTop = chiGiua.GetComponent<UIWidget> ().topAnchor.absolute;
				// thuNho applies the small layout and locks card dragging. inItUI then sets the
				// title and may lay out other players' rows if the stored game state says a round
				// is in progress.
				thuNho ();
				inItUI ();           
				_btnBatDau.SetActive (false);
				go_btnChangeBet.SetActive (false);


				// The start button, hidden just above, comes back only when the local uuid belongs
				// to the table owner.
				foreach (Player pl in _arrPlayers) {
						if (pl.isOwner && pl.uuid.Equals (User.uuid)) {
								setOnBtBatDau ();
						}
				}
				_btnAgain.SetActive (false);
				_btnBaoLang.SetActive (false);
				_btnSapXep.SetActive (false);
				goCover.SetActive (false);
				goTextCC.GetComponent<UILabel> ().text = string.Empty;
				goTextCD.GetComponent<UILabel> ().text = string.Empty;
				goTextCG.GetComponent<UILabel> ().text = string.Empty;
				foreach (GameObject ge in arrPlayerView) {
						ge.GetComponent<playView> ().lblMoneyCuoc.GetComponent<UILabel> ().text = string.Empty;
						if (ge.GetComponent<playView> ().lblDiem != null) {
								ge.GetComponent<playView> ().lblDiem.GetComponent<UILabel> ().text = string.Empty;
						}
				}
				// A deal event stored before this scene loaded is replayed here, so the local
				// player still receives their cards.
				if (GameInfo.evInforDealCard != null) {
						onGetPoker (GameInfo.evInforDealCard);
				}
				// The reconnect snapshot is applied once and then removed from GameInfo, so a
				// later Start does not replay it.
				if (User.isReconnect) {
						if (GameInfo.evReconnect != null) {
								handelePluginReconnect (GameInfo.evReconnect);
						}
						GameInfo.evReconnect = null;
				}
				// The value "-1" hides the top-up button; "0" and every other value show it.
				if (User.charing.Equals ("-1")) {
						go_btnMoney.SetActive (false);
				} else if (User.charing.Equals ("0")) {
						go_btnMoney.SetActive (true);
				} else {
						go_btnMoney.SetActive (true);
				}
		}

		private IEnumerator loadElementDelay ()
		{  
				// Waits one frame, so the sprite change and the hiding of the loading view happen
				// after Start has finished.
				yield return null;
				btnAuto.transform.GetChild (0).GetComponent<UISprite> ().spriteName = "lg_check_off";
				PelviRexLoadView.instance.hiddenLoading ();
		}

		public void clickNapthe ()
		{
				// Closes the quit panel before opening the top-up view over this screen.
				goQuitGame.SetActive (false);
				PelviRexNapThe.instance.setShow ();
		}

		/// <summary>
		/// Rebuilds the table from a server snapshot: the bet comes from "b", the local identity
		/// from "p", and the player list from "pP". The local cards and buttons are then restored
		/// according to the local player's status in that list.
		/// </summary>
		private void handelePluginReconnect (PluginMessageEvent ev)
		{
				Debug.Log ("handle reconnnectsds");
				GameInfo.betMoney = ev.Parameters.getInteger ("b", 0);
				title.GetComponent<UILabel> ().text = "Binh - bàn " + GameInfo.convertMoney (GameInfo.betMoney.ToString ());
				EsObject p = ev.Parameters.getEsObject ("p", null);
				if (p != null) {
						// User.uuid is replaced before the player loop below, so the status lookup
						// compares against the identity from this snapshot.
						User.uuid = p.getString ("5", string.Empty);
						User.userName = p.getString ("u", string.Empty);
				}
				_btnBaoLang.SetActive (false);
				_btnAgain.SetActive (false);
				_btnBatDau.SetActive (false);
				chiDau.GetComponent<TUPhom> ().clearTuPhom ();
				chiGiua.GetComponent<TUPhom> ().clearTuPhom ();
				chiCuoi.GetComponent<TUPhom> ().clearTuPhom ();
				foreach (GameObject ge in arrPlayerView) {
						ge.GetComponent<playView> ().lblMoneyCuoc.GetComponent<UILabel> ().text = string.Empty;
						if (ge.GetComponent<playView> ().player != null && ge.GetComponent<playView> ().player.uuid != User.uuid) {
								ge.GetComponent<playView> ().goOnHandCardView.GetComponent<TUPhom> ().clearTuPhom ();
								ge.GetComponent<playView> ().goPhomCatch.GetComponent<TUPhom> ().clearTuPhom ();
								ge.GetComponent<playView> ().goPhomDrop.GetComponent<TUPhom> ().clearTuPhom ();
								ge.GetComponent<playView> ().lblDiem.GetComponent<UILabel> ().text = string.Empty;  
						}
				}
				// The status defaults to 1 and changes only when an entry in "pP" carries the
				// local uuid; while it stays 1, every card restore below is skipped.
				int myStatus = 1;
				EsObject[] arr1 = ev.Parameters.getEsObjectArray ("pP", null);
				// The list is emptied before refilling so that fillPosition sees only the
				// snapshot; players missing from "pP" lose their seat.
				_arrPlayers.Clear ();    
				if (arr1 != null) {
						foreach (EsObject o in arr1) {
								Player player = new Player ();
								player.uuid = o.getString ("5", string.Empty);
								if (User.uuid.Equals (player.uuid)) {
										myStatus = o.getInteger ("pS", 1);
								}
								player.userName = o.getString ("u", string.Empty);
								player.money = o.getString ("6", string.Empty);
								// Players without a position key default to seat position 4 here,
								// while onUpdateGame defaults to 0.
								player.position = o.getInteger ("9", 4);
								player.currentBet = o.getString ("cB", string.Empty);
								player.isOwner = o.getBoolean ("11", false);
								player.avatar = "sg_avata";
								_arrPlayers.Add (player);
						}
				}
				Util.Log ("Danh sach MOI " + _arrPlayers.Count);
				fillPosition ();
				EsObject o1 = ev.Parameters.getEsObject ("p", null);
				if (o1 != null) {

						Util.Log ("RUN onGetPoker 1");
						isPlaying = true;
						User.uuid = o1.getString ("5", string.Empty);
						// The owner gets the start and change-bet buttons only when the status is
						// neither 2 nor 3.
						if (o1.getBoolean ("11", false) && myStatus != 2 && myStatus != 3) {
								_btnBatDau.SetActive (true);
								go_btnChangeBet.SetActive (true);
						}
						// With status 2 or 3, other players' three views are dealt the fixed
						// arrays below without effect, and the local rows are laid out from "20"
						// with dealing animation turned off.
						if (myStatus == 2 || myStatus == 3) {
								foreach (Player pl in _arrPlayers) {
										if (!pl.uuid.Equals (User.uuid)) {
												GameObject ghe = getGheFromName (pl.uuid);
												int[] chiDauTemp = new int[]{ 1, 32, 14, 5, 6 };
												int[] chiGiuaTemp = new int[]{ 10, 11, 16, 15, 34 };
												int[] chiCuoiTemp = new int[]{ 22, 33, 41 };
												if (ghe != null) {
														ghe.GetComponent<playView> ().goPhomCatch.GetComponent<UIWidget> ().depth = 20;
														ghe.GetComponent<playView> ().goPhomDrop.GetComponent<UIWidget> ().depth = 80;
														ghe.GetComponent<playView> ().goOnHandCardView.GetComponent<UIWidget> ().depth = 140;
														chiaBaiOther (ghe, chiDauTemp, chiGiuaTemp, chiCuoiTemp, false);
												}
										}
                               
								}
								numberCardMe = o1.getIntegerArray ("20", null);
								if (numberCardMe != null) {
										chiDau.GetComponent<TUPhom> ().dealCardEnable = false;
										chiCuoi.GetComponent<TUPhom> ().dealCardEnable = false;
										chiGiua.GetComponent<TUPhom> ().dealCardEnable = false;
										chiabainaoNotEffect (numberCardMe);
								} else {
										PelviRexMess.instance.setText ("Lỗi lấy card");
								}
								_btnSapXep.SetActive (true);
								caculateMauBinh (getListNumberCardMe ());
						}
						// Status 2 restores the same state as the "arranging" update of command
						// 200: sort button shown, rows enlarged, and the countdown set from "rmT"
						// in milliseconds, so 45000 gives 45. Status 3 matches "arranged": the
						// again button is shown and the rows are shrunk.
						if (myStatus == 2) {
								_btnSapXep.SetActive (true);
								_btnAgain.SetActive (false);
								phongTo ();
								isActiveClock = true;
								intevalTime = 1f;
								timeClock = (int)ev.Parameters.getInteger ("rmT", 0) / 1000;
								lblClock.text = timeClock.ToString ();
						} else if (myStatus == 3) {
								_btnSapXep.SetActive (false);
								_btnAgain.SetActive (true);
								thuNho ();
						}
               
				}
		}

		/// <summary>
		/// Splits a thirteen-card array into rows by fixed offsets: entries 0 to 4 go to chiDau, 5
		/// to 9 to chiGiua and 10 to 12 to chiCuoi. Any entries past 13 are ignored, and fewer than
		/// 13 makes Array.Copy throw. The result is laid out without the staggered deal.
		/// </summary>
		public void chiabainaoNotEffect (int[] arrCard)
		{
				int[] arrCard_CD = new int[5];
				int[] arrCard_CG = new int[5];
				int[] arrCard_CC = new int[3];
				Array.Copy (arrCard, 0, arrCard_CD, 0, 5);
				Array.Copy (arrCard, 5, arrCard_CG, 0, 5);
				Array.Copy (arrCard, 10, arrCard_CC, 0, 3);
				chiaBaiNotEffect (arrCard_CD, arrCard_CG, arrCard_CC);
		}

		private void chiaBaiNotEffect (int[] arrCard_CD, int[] arrCard_CG, int[] arrCard_CC)
		{
				// Each row gets its numbers, its typeChi (0, 1 or 2) and the isMauBinh flag before
				// insertNumber places the cards immediately, unlike chiaBai, which deals through a
				// coroutine.
				chiDau.GetComponent<TUPhom> ().arrNumberCards = arrCard_CD;
				chiDau.GetComponent<TUPhom> ().typeChi = 0;
				chiDau.GetComponent<TUPhom> ().isMauBinh = true;
				chiDau.GetComponent<TUPhom> ().insertNumber (arrCard_CD, true);
        
				chiGiua.GetComponent<TUPhom> ().arrNumberCards = arrCard_CG;
				chiGiua.GetComponent<TUPhom> ().typeChi = 1;
				chiGiua.GetComponent<TUPhom> ().isMauBinh = true;
				chiGiua.GetComponent<TUPhom> ().insertNumber (arrCard_CG, true);
        
				chiCuoi.GetComponent<TUPhom> ().arrNumberCards = arrCard_CC;
				chiCuoi.GetComponent<TUPhom> ().typeChi = 2;
				chiCuoi.GetComponent<TUPhom> ().isMauBinh = true;
				chiCuoi.GetComponent<TUPhom> ().insertNumber (arrCard_CC, true);
    
		}

		//CHAT
		private void onPublicMessageEvent (PublicMessageEvent ev)
		{
				// getGheFromName compares the given string with each seated player's uuid. A
				// bubble appears only when the sender name equals some seated player's uuid.
				GameObject pl = getGheFromName (ev.UserName);
				if (pl != null) {
						pl.GetComponent<playView> ().goTapChat.GetComponent<TapChat> ().setText (ev.Message);
				}
		}

		private void onPrivateMessageEvent (PrivateMessageEvent ev)
		{
				// Only messages longer than six characters whose first six characters are not
				// "invite" are shown; shorter messages are ignored. Stopping and then restarting
				// the coroutine by name resets the 10-second hide timer.
				if (ev.Message.Length > 6 && !ev.Message.Substring (0, 6).Equals ("invite")) {
						goNotify.SetActive (true);
						lbNotify.text = ev.Message;
						StopCoroutine ("onFinishNotify");
						StartCoroutine ("onFinishNotify");
				}
		}

		private IEnumerator onFinishNotify ()
		{
				yield return new WaitForSeconds (10f);
				goNotify.SetActive (false);
		}
    
		public void inItUI ()
		{
				// Moves the chat panel under this screen at the origin with unit scale and keeps
				// it hidden until clickChat.
				goChat.transform.parent = gameObject.transform;
				goChat.transform.localPosition = new Vector3 (0, 0, 0);
				goChat.transform.localScale = new Vector3 (1, 1, 1);
				goChat.SetActive (false);
				goQuitGame.SetActive (false);
				title.GetComponent<UILabel> ().text = "Binh - bàn " + GameInfo.convertMoney (GameInfo.betMoney.ToString ());
				hotline.GetComponent<UILabel> ().text = "HỖ TRỢ : " + User.numberSupport;
				PelviRexMess.instance.addTo (gameObject);
				PelviRexLoadView.instance.addTo (gameObject);
				if (!GameInfo.gameState.Equals (string.Empty)) {
						PelviRexMess.instance.setText (GameInfo.gameState);
				}
				// When the stored game state is one of these two texts, every other player flagged
				// as playing gets the fixed arrays below in their three views, with isMauBinh set
				// and no dealing effect. The single bar evaluates both comparisons, which gives
				// the same result as an or here.
				if (GameInfo.gameState.Equals ("Đang xếp") | GameInfo.gameState.Equals ("Bàn chơi đang kết thúc.")) {
						foreach (Player pl in _arrPlayers) {
								if (!pl.uuid.Equals (User.uuid) && pl.isPlayingPlayer) {
										GameObject ghe = getGheFromName (pl.uuid);
										if (ghe != null) {
												int[] chiDauTemp = new int[]{ 1, 32, 14, 5, 6 };
												int[] chiGiuaTemp = new int[]{ 10, 11, 16, 15, 34 };
												int[] chiCuoiTemp = new int[]{ 22, 33, 41 };

												ghe.GetComponent<playView> ().goPhomCatch.GetComponent<UIWidget> ().depth = 20;
												ghe.GetComponent<playView> ().goPhomDrop.GetComponent<UIWidget> ().depth = 80;
												ghe.GetComponent<playView> ().goOnHandCardView.GetComponent<UIWidget> ().depth = 140;
												ghe.GetComponent<playView> ().goPhomCatch.GetComponent<TUPhom> ().isMauBinh = true;
												ghe.GetComponent<playView> ().goPhomDrop.GetComponent<TUPhom> ().isMauBinh = true;
												ghe.GetComponent<playView> ().goOnHandCardView.GetComponent<TUPhom> ().isMauBinh = true;
												chiaBaiOther (ghe, chiDauTemp, chiGiuaTemp, chiCuoiTemp, false);
										}
								}
                                
						}
				}
				// For the "-1" charging value, the first child of the quit panel is hidden, just
				// as Start hides the top-up button.
				if (User.charing.Equals ("-1")) {
						goQuitGame.transform.GetChild (0).gameObject.SetActive (false);
				}
		}

		private void onPluginMessageEvent (PluginMessageEvent ev)
		{
				Util.Log ("PLUGIN NAME " + ev.PluginName);
				Util.Log ("onPluginMessageEvent " + ev.Parameters);
				EsObject p = ev.Parameters;
				string pluginName = ev.PluginName;
				// 7777 is the value returned when there is no "cmd" key; handleBinh ignores
				// messages carrying it.
				int cmd = ev.Parameters.getInteger ("cmd", 7777);
				// A login-again reply whose "l" is "ok" is handed to the socket, and the method
				// returns, so none of the later branches or the friend checks run for it.
				if (ev.PluginName.Equals ("LaGenteACB")) {
						if (ev.Parameters.getString ("l", null) != null && ev.Parameters.getString ("l").Equals ("ok")) {
								goSocket.GetComponent<PelviRexSocket> ().handleLoginAgain (ev);
								return;
						}
				}
				if (pluginName.Equals ("NodePlugin")) {
						handleBinh (ev);
				} else if (pluginName.Contains ("LuckyCyclePlugin")) {
						PelviRexLoadView.instance.hiddenLoading ();
						if (cmd == 706) {
								GameInfo.arrPacks = p.getEsObjectArray ("packs", null);
								if (GameInfo.arrPacks != null) {
										btVqgd.GetComponent<BoxCollider> ().enabled = true;
										pf_VongQuayGiaiDen.SetActive (true);
								}
						} else if (cmd == 91 && !User.userName.Equals (ev.Parameters.getString ("u", string.Empty))) {
								goNotify.SetActive (true);
								lbNotify.text = ev.Parameters.getString ("m", string.Empty);
								StopCoroutine ("onFinishNotify");
								StartCoroutine ("onFinishNotify");
						}
            
				} else if (pluginName.Equals ("RemittancePlugin") && cmd == 91) {
						string nameSource = ev.Parameters.getString ("102", string.Empty);
						string nameDestination = ev.Parameters.getString ("104", string.Empty);
						string roomMoneyBefore = ev.Parameters.getString ("105", string.Empty);
						string roomMoney = ev.Parameters.getString ("106", string.Empty);
						string moneyBefore = ev.Parameters.getString ("107", string.Empty);
						string money = ev.Parameters.getString ("108", string.Empty);
						if (nameDestination.Equals (User.userName)) {
								gO_ChuyenThanhCong.SetActive (true);
								gO_ChuyenThanhCong.transform.GetChild (1).transform.GetChild (3).GetComponent<UILabel> ().text = "Bạn nhận được " + Save.convertMoney (money) + " từ " + nameSource + ". \n Chúc bạn chơi game vui vẻ.";
								User.money = roomMoney;

								foreach (Player pl in _arrPlayers) {
										if (pl.userName.Equals (User.userName)) {
												pl.money = roomMoney;
												break;
										}
								}
								arrPlayerView [0].GetComponent<playView> ().setTextMoney (roomMoney);
						}
				}

				// This check runs for every message that reaches this point, whatever plugin sent
				// it. Type 34 opens the friend-request popup and type 35 reports an unfriend, and
				// both are skipped when name "3" is the local user.
				if (p.variableExists ("1")) {
						int type = p.getInteger ("1", 0);
						switch (type) {
						case 34:
								if (p.variableExists ("3") && !p.getString ("3").Equals (User.userName)) {
										panel_askFriend.transform.GetChild (0).GetComponent<UILabel> ().text = "Bạn đã nhận được lời mời kết bạn từ " + p.getString ("3", string.Empty);
										panel_askFriend.GetComponent<popRequireFriends> ().showSelf (p.getString ("3"));
								}
								break;
						case 35:
								if (p.variableExists ("3") && !p.getString ("3", string.Empty).Equals (User.userName)) {
										PelviRexMess.instance.setText (p.getString ("3", string.Empty) + " đã hủy kết bạn với bạn");
								}
								break;
                
						}
				}
				
		}

		/// <summary>
		/// Passing true locks every local card: touch is flagged off and dragging is disabled.
		/// Passing false unlocks them and resets the button default and hover colours to opaque
		/// white, undoing the half-transparent dimming applied when rows are revealed.
		/// </summary>
		private void disEnableAllCard (bool isDisTouch)
		{
				foreach (GameObject ga in chiDau.GetComponent<TUPhom>().arrCards) {
						ga.GetComponent<TUCard> ().isDisTouch = isDisTouch;
						ga.GetComponent<UIDragDropItem> ().enabled = !isDisTouch;
						if (!isDisTouch) {
								ga.GetComponent<UIButton> ().defaultColor = new Color (1, 1, 1, 1);
								ga.GetComponent<UIButton> ().hover = new Color (1, 1, 1, 1);
						}
				}
				foreach (GameObject ga in chiGiua.GetComponent<TUPhom>().arrCards) {
						ga.GetComponent<TUCard> ().isDisTouch = isDisTouch;
						ga.GetComponent<UIDragDropItem> ().enabled = !isDisTouch;
						if (!isDisTouch) {
								ga.GetComponent<UIButton> ().defaultColor = new Color (1, 1, 1, 1);
								ga.GetComponent<UIButton> ().hover = new Color (1, 1, 1, 1);
						}
				}
				foreach (GameObject ga in chiCuoi.GetComponent<TUPhom>().arrCards) {
						ga.GetComponent<TUCard> ().isDisTouch = isDisTouch;
						ga.GetComponent<UIDragDropItem> ().enabled = !isDisTouch;
						if (!isDisTouch) {
								ga.GetComponent<UIButton> ().defaultColor = new Color (1, 1, 1, 1);
								ga.GetComponent<UIButton> ().hover = new Color (1, 1, 1, 1);
						}
				}
		}

		/// <summary>
		/// Converts the thirteen card numbers into a Hand and ranks all of it. Without a special
		/// ranking, each row label shows the rank of its own part; with one, all three labels show
		/// the special ranking's name.
		/// </summary>
		private void caculateMauBinh (int[] arrNum)
		{
				ECardGroup group = ECardGroup.FromIntegerArray (arrNum);
				Hand hand = new Hand (group.Cards);
				hand.CalculateRankAll ();
				if (hand.SpecialRanking == null) {
						// The labels map as follows: goTextCD shows Back, goTextCC shows Front and
						// goTextCG shows Middle.
						goTextCD.GetComponent<UILabel> ().text = hand.Back.Ranking.Name;
						goTextCC.GetComponent<UILabel> ().text = hand.Front.Ranking.Name;
						goTextCG.GetComponent<UILabel> ().text = hand.Middle.Ranking.Name;

				} else if (hand.SpecialRanking == SpecialRanking.BAD_HAND) {
						goTextCD.GetComponent<UILabel> ().text = hand.SpecialRanking.Name;
						goTextCC.GetComponent<UILabel> ().text = hand.SpecialRanking.Name;
						goTextCG.GetComponent<UILabel> ().text = hand.SpecialRanking.Name;
				} else {
						_btnBaoLang.SetActive (true);
						goTextCD.GetComponent<UILabel> ().text = hand.SpecialRanking.Name;
						goTextCC.GetComponent<UILabel> ().text = hand.SpecialRanking.Name;
						goTextCG.GetComponent<UILabel> ().text = hand.SpecialRanking.Name;
				}
		}
    
		private void onJoinRoomEvent (JoinRoomEvent ev)
		{
				// A join-room event leads to the zone screen only after quytGame or command 121
				// has set the flag. Clearing the flag first stops a second event from loading the
				// screen again.
				if (isQuitGame) {
						isQuitGame = false;
						Application.LoadLevel ("SelectZone");
				}
		}
    
		private void handleBinh (PluginMessageEvent ev)
		{
				EsObject p = ev.Parameters;
				// "cmd" selects the action and "28" carries the sub-type used by command 111; 7777
				// means the message had no command and is dropped.
				int cmd = ev.Parameters.getInteger ("cmd", 7777);
				string subType = p.getString ("28", string.Empty);
				if (cmd != 7777) {
						switch (cmd) {
						case 29:
								updateRoom (ev, 29);
								break;
						case 31:
								updateRoom (ev, 31);
								break;
						case 32:
								Util.Log ("XOA BAN");
								updateRoom (ev, 32);
								break;
						case 47:
								// Command 47 updates only User.money; seat labels are left
								// unchanged.
								User.money = ev.Parameters.getString ("6", string.Empty);
								break;
						case 104:
								Util.Log ("=====>> SIT");
								break;
						// A broadcast from another user shows in the banner for 10 seconds, while
						// the sender's own broadcast is ignored.
						case 91://THONG BAO
								if (!User.userName.Equals (ev.Parameters.getString ("u", string.Empty))) {
										goNotify.SetActive (true);
										lbNotify.text = ev.Parameters.getString ("m", string.Empty);
										StopCoroutine ("onFinishNotify");
										StartCoroutine ("onFinishNotify");
								}

								break;   
                    
						case 125:
								handelePluginReconnect (ev);
								break;
                
						case 128: 
								// Gives the first player whose user name matches "u" the uuid from
								// "5"; seats are not refilled, so getGheFromName finds that player
								// under the new uuid.
								string us = ev.Parameters.getString ("u", string.Empty);
								foreach (Player pl in _arrPlayers) {
										if (pl.userName.Equals (us)) {
												pl.uuid = ev.Parameters.getString ("5", string.Empty);
												break;
										}
								}
								break;
						case 129:
								// A new bet updates GameInfo and the title. Every user except the
								// one named in "u" also gets the confirmation popup, which
								// OnAcceptNewBet closes.
								GameInfo.betMoney = ev.Parameters.getInteger ("b", 0);
								title.GetComponent<UILabel> ().text = "Binh - bàn " + GameInfo.convertMoney (GameInfo.betMoney.ToString ());
					
								if (!User.userName.Equals (ev.Parameters.getString ("u", string.Empty))) {
										go_askuser.transform.GetChild (0).GetComponent<UILabel> ().text = "Chủ phòng đã thay đổi mức cược bàn chơi là " + GameInfo.convertMoney (GameInfo.betMoney.ToString ());
										go_askuser.SetActive (true);
								}
					
								break;
						case 130:
								PelviRexLoadView.instance.hiddenLoading ();
								PelviRexMess.instance.setText ("Phải chờ 5 giây sau khi đổi mức cược mới được bắt đầu");
								break;

						case 110:
								Util.Log ("TURN: doi turn cho nguoi choi khac");
								PelviRexLoadView.instance.hiddenLoading ();
								break;
                
						case 111:
								Util.Log ("PLAYER_LIST_CHANGED: thay doi nguoi choi trong phong");
								PelviRexLoadView.instance.hiddenLoading ();
								// Sub-types "1" and "2" add a player and "3" and "4" remove one;
								// any other sub-type only hides the loading view.
								if (subType.Equals ("2") || subType.Equals ("1")) {// nguoi choi moi vao
										onPlayerJoinRoom (ev);
								} else if (subType.Equals ("3") || subType.Equals ("4")) {
										onPlayerLeaveRoom (ev);
								}
								break;
						case 203:
								Util.Log ("UPDATE_GAME: cap nhat trang thai game ");
								// onUpdateGame replaces GameInfo.arrPlayer with a new list, so
								// _arrPlayers is read from it afterwards. Reading it first would
								// leave the seats filled from the previous list.
								GameInfo.betMoney = p.getInteger ("b", 0);
								title.GetComponent<UILabel> ().text = "Binh - bàn " + GameInfo.convertMoney (GameInfo.betMoney.ToString ());
								PelviRexLoadView.instance.hiddenLoading ();
								onUpdateGame (ev);
								_arrPlayers = GameInfo.arrPlayer; 
								fillPosition ();

								break;
						case 202:
								Util.Log ("So sanh chi");
								PelviRexLoadView.instance.hiddenLoading ();
								// Command 202 reveals one row comparison; see onEndGame for how
								// the row index is chosen.
								onEndGame (ev);
								break;
						case 206:
								PelviRexLoadView.instance.hiddenLoading ();
								onBaoLangThanhCong (ev);
								break;
						case 201:
								Util.Log ("End game");
								PelviRexLoadView.instance.hiddenLoading ();
								break;
						case 205:
								// Marks the player with uuid "5" as owner and shows their owner
								// icon. The local player gets the start button only if no round is
								// being played.
								GameObject ownerGhe = getGheFromName (ev.Parameters.getString ("5"));
								if (ownerGhe != null) {
										ownerGhe.GetComponent<playView> ().player.isOwner = true;
										ownerGhe.GetComponent<playView> ().imgOwner.SetActive (true);
								}
								Util.Log ("User.uuid " + User.uuid + isPlaying);
								if (ev.Parameters.getString ("5").Equals (User.uuid) && !isPlaying) {
										Util.Log ("Cap nhat lai chu phong");
										setOnBtBatDau ();
								}
								break;
						case 16:
								// Type 2 answers with a ping for the current zone and room; type 3
								// shows the start button when the local player owns the table.
								int type = ev.Parameters.getInteger ("15");
								if (type == 2) {
										goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.pingPong (GameInfo.zoneID, GameInfo.roomID));
								} else if (type == 3) {
										foreach (Player pl in _arrPlayers) {
												if (pl.uuid == User.uuid && pl.isOwner) {
														setOnBtBatDau ();
												}
										}
								}
								break;
						case 204:
								Util.Log ("Util game");
								onResetGame (ev);
								break;
						case 208:
								Util.Log ("HetTime");
								onTimeOut (ev);
								break;
						case 200: 
								Util.Log ("Update Status nguoi choi");
								PelviRexLoadView.instance.hiddenLoading ();
								string st = ev.Parameters.getString ("pS");
								string gheuuid = ev.Parameters.getString ("5");
								// The "ready" status changes nothing. "arranged" and "arranging"
								// swap the local sort and again buttons; for other players they
								// either show "XẾP XONG" or clear that player's points and rank
								// text.
								if (st.Equals ("ready")) {
										if (gheuuid.Equals (User.uuid)) {
										}
								} else if (st.Equals ("arranged")) {
										
										if (gheuuid.Equals (User.uuid)) {
												_btnSapXep.SetActive (false);
												_btnAgain.SetActive (true);
										} else {
												
												GameObject nguoiChangBai = getGheFromName (gheuuid);
												if (nguoiChangBai != null) {
														if (nguoiChangBai.GetComponent<playView> ().rankOfHand != null) {
																nguoiChangBai.GetComponent<playView> ().setRankOfHand ("XẾP XONG");
														}
												}
										}
								} else if (st.Equals ("arranging")) {
										if (gheuuid.Equals (User.uuid)) {
												_btnSapXep.SetActive (true);
												_btnAgain.SetActive (false);
										} else {
												GameObject nguoiChangBai = getGheFromName (gheuuid);
												if (nguoiChangBai != null) {
														if (nguoiChangBai.GetComponent<playView> ().lblDiem != null) {
																nguoiChangBai.GetComponent<playView> ().lblDiem.GetComponent<UILabel> ().text = string.Empty;
														}
														if (nguoiChangBai.GetComponent<playView> ().rankOfHand != null) {
																nguoiChangBai.GetComponent<playView> ().hideRankOfHand ();
														}
												}
										}
								}
								break;
						case 4:
								PelviRexLoadView.instance.hiddenLoading ();
								onError (ev);
								break;
						case 20:
								PelviRexLoadView.instance.hiddenLoading ();
								onGetPoker (ev);
								break;

						case 27://EV_SPECIAL_HAND :
								PelviRexLoadView.instance.hiddenLoading ();
								onEndGameSpecial (ev);
								break;

						case 5:
								onQuitGame (ev);
								break;
						case 14:
								PelviRexLoadView.instance.hiddenLoading ();
								onPlayerLeaveRoom (ev);
								break;
						case 15:
								PelviRexLoadView.instance.hiddenLoading ();
								onPlayerJoinRoom (ev);
								break;
                
						case 120:
								// Command 120 joins the zone and room taken from "1" and "2".
								// Command 121 does the same after clearing the stored previous ids
								// and setting isQuitGame, so the join-room reply then loads
								// SelectZone.
								goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.joinZoneNew (ev.Parameters.getInteger ("1", 0), ev.Parameters.getInteger ("2", 0)));
								break;
						case 121:
								GameInfo.zoneIDOld = -1;
								GameInfo.roomIDOld = -1;
								isQuitGame = true;
								goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.joinZoneNew (ev.Parameters.getInteger ("1", 0), ev.Parameters.getInteger ("2", 0)));
								break;
						default:
								break;
						}
				}
		}

		private void updateRoom (PluginMessageEvent ev, int type)
		{
				// Keeps GameInfo.listBanTrongPhong in step with the server. Type 29 copies field
				// "4" into the first table whose "3" matches, type 32 removes the first match, and
				// type 31 appends "data". When no table matches, nothing changes.
				if (type == 29) {
						int tableID = ev.Parameters.getInteger ("3", 0);
						for (int i = 0; i < GameInfo.listBanTrongPhong.Count; i++) {
								EsObject ob1 = GameInfo.listBanTrongPhong [i];
								if (ob1.getInteger ("3") == (tableID)) {
										ob1.setInteger ("4", ev.Parameters.getInteger ("4", 0));
										GameInfo.listBanTrongPhong [i] = ob1;
										break;
								}
						}
				} else if (type == 32) {
						Util.Log ("XOA BAN NHE");
						int tableID = ev.Parameters.getInteger ("3");
						for (int i = 0; i < GameInfo.listBanTrongPhong.Count; i++) {
								EsObject ob1 = GameInfo.listBanTrongPhong [i];
								if (ob1.getInteger ("3") == (tableID)) {
										GameInfo.listBanTrongPhong.Remove (ob1);
										break;
								}
						}
				} else if (type == 31) {
						// Without a "data" object, null is appended to the table list.
						EsObject ob1 = ev.Parameters.getEsObject ("data", null);
						GameInfo.listBanTrongPhong.Add (ob1);
				}
		}

		/// <summary>
		/// Linear search that returns the first player with the given uuid, or null; the callers
		/// below skip their update when it returns null.
		/// </summary>
		private Player getPlayer (string uuid)
		{
				Player p = null;
				foreach (Player player in _arrPlayers) {
						if (player.uuid.Equals (uuid)) {
								p = player;
								break;
						}
				}
				return p;
		}
    
		private void onResetGame (PluginMessageEvent ev)
		{
				// The clock and row labels are cleared even when the auto-leave branch below
				// returns early.
				goClock.SetActive (false);
				goTextCC.GetComponent<UILabel> ().text = string.Empty;
				goTextCD.GetComponent<UILabel> ().text = string.Empty;
				goTextCG.GetComponent<UILabel> ().text = string.Empty;
				// With auto-leave on, the quit request is sent and the rest of the reset is
				// skipped.
				if (isTudongthoat) {
						quytGame ();
						return;
				}

				// Other players' points are cleared, and every seated player's rank text is
				// hidden.
				foreach (GameObject pl in arrPlayerView) {
						if (pl.GetComponent<playView> ().player != null) {
								if (pl.GetComponent<playView> ().player.uuid != User.uuid) {
										pl.GetComponent<playView> ().lblDiem.GetComponent<UILabel> ().text = string.Empty;
								}
								if (pl.GetComponent<playView> ().rankOfHand != null) {
										pl.GetComponent<playView> ().hideRankOfHand ();
								}

						}
				}
				goCover.SetActive (false);
				Debug.Log ("reset game");
				_btnAgain.SetActive (false);
				_btnBaoLang.SetActive (false);
				// Every seat view is shown again, including the empty ones that onEndGame hid, and
				// each round timer is set to zero.
				foreach (GameObject ob in arrPlayerView) {
						ob.GetComponent<playView> ().goTuRound.GetComponent<TuProcessRound> ().timeRun = 0;
						ob.SetActive (true);
				}
				_btnSapXep.SetActive (false);
				// The local rows are cleared only when a single player remains; otherwise the old
				// cards stay until the next deal clears them in onGetPoker.
				if (_arrPlayers.Count == 1) {
						chiDau.GetComponent<TUPhom> ().clearTuPhom ();
						chiGiua.GetComponent<TUPhom> ().clearTuPhom ();
						chiCuoi.GetComponent<TUPhom> ().clearTuPhom ();
				}
				// Refreshes players already in the list from "pP" and then from the waiting list
				// "wP". Uuids not already known are ignored because getPlayer returns null, so new
				// players arrive only through join events. An owner match on the local uuid shows
				// the start button.
				EsObject[] listPlayer = ev.Parameters.getEsObjectArray ("pP");
				foreach (EsObject ob in listPlayer) {
						Player pl = getPlayer (ob.getString ("5", string.Empty));
						if (pl != null) {
								pl.uuid = ob.getString ("5", string.Empty);
								pl.userName = ob.getString ("u", string.Empty);
								pl.money = ob.getString ("6", string.Empty);
								pl.isOwner = ob.getBoolean ("11", false);
								if (pl.isOwner && pl.uuid.Equals (User.uuid)) {
										setOnBtBatDau ();
								}
								GameObject ghe = getGheFromName (pl.uuid);
								if (ghe != null) {
										ghe.GetComponent<playView> ().player = pl;
								}
						}
				}
				EsObject[] listWatings = ev.Parameters.getEsObjectArray ("wP", null);
				if (listWatings != null) {
						foreach (EsObject ob in listWatings) {
								Player pl = getPlayer (ob.getString ("5", string.Empty));
								if (pl != null) {
										pl.uuid = ob.getString ("5", string.Empty);
										pl.userName = ob.getString ("u", string.Empty);
										pl.money = ob.getString ("6", string.Empty);
										pl.isOwner = ob.getBoolean ("11", false);
										if (pl.isOwner && pl.uuid.Equals (User.uuid)) {
												setOnBtBatDau ();
										}
										GameObject ghe = getGheFromName (pl.uuid);
										if (ghe != null) {
												ghe.GetComponent<playView> ().player = pl;
										}
								}
						}
				}
		}

		/// <summary>
		/// Ends the local round after a successful special-hand claim: buttons, clock and card
		/// dragging are turned off, and each claimer's hand is announced.
		/// </summary>
		private void onBaoLangThanhCong (PluginMessageEvent ev)
		{
				isPlaying = false;
				_btnBaoLang.SetActive (false);
				_btnSapXep.SetActive (false);
				goClock.SetActive (false);
				thuNho ();
				EsObject[] arrPlayers = ev.Parameters.getEsObjectArray ("ps");
				foreach (EsObject o in arrPlayers) {
						bool isBaolang = o.getBoolean ("43", false);
						string userMoney = o.getString ("6", string.Empty);
						string textChat = o.getString ("mX", string.Empty);
						GameObject ghe = getGheFromName (o.getString ("5", string.Empty));
						if (ghe != null) {
								// For each entry flagged "43", the special ranking from "rH" is
								// written on the bet label. For players other than the local one,
								// their thirteen cards in "20" are revealed across their three
								// views through moBaiOther.
								if (isBaolang) {
										int rankValue = o.getInteger ("rH", 0);
										int[] arrCard = o.getIntegerArray ("20", null);
										string hang = SpecialRanking.FromValue (rankValue).Name;
										ghe.GetComponent<playView> ().lblMoneyCuoc.GetComponent<UILabel> ().text = hang;
										if (!o.getString ("5", string.Empty).Equals (User.uuid)) {
												moBaiOther (arrCard, ghe);
										}
								}
								Player pl = getPlayer (o.getString ("5", string.Empty));
								if (pl != null) {
										pl.uuid = o.getString ("5", string.Empty);
										ghe.GetComponent<playView> ().player = pl;
								}
								// "0" means no text to show. Otherwise the text starts at y -90
								// and moves over 2 seconds to 35 for the local player, 25 for the
								// seat named Ghe3 and 90 for everyone else, while alpha stays at
								// 1.
								if (!textChat.Equals ("0")) {
										GameObject chat = ghe.GetComponent<playView> ().textChat;
										ghe.GetComponent<playView> ().setTextChat (textChat);
										chat.transform.localPosition = new Vector3 (chat.transform.localPosition.x, -90f, 0);
										chat.GetComponent<UILabel> ().alpha = 1f;
										TweenAlpha.Begin (chat, 2f, 1f);
										if (o.getString ("5").Equals (User.uuid)) {
												TweenPosition.Begin (chat, 2f, new Vector3 (chat.transform.localPosition.x, 35f, 0));
										} else if (ghe.name.Equals ("Ghe3")) {
												TweenPosition.Begin (chat, 2f, new Vector3 (chat.transform.localPosition.x, 25f, 0));
										} else {
												TweenPosition.Begin (chat, 2f, new Vector3 (chat.transform.localPosition.x, 90f, 0));
										}
								}
						}
				}
		}
    
		private void onTimeOut (PluginMessageEvent ev)
		{    
				try {
						goClock.SetActive (false);
						/* END GAME O TROONG HOP THOI GIAN */
						int[] arrNum = new int[]{ 100, 100, 100, 100, 100 };
						int[] arrNumGiua = new int[]{ 100, 100, 100, 100, 100 };
						int[] arrNumCuoi = new int[]{ 100, 100, 100 };
						// Each local row gets a five-entry array filled with one repeated value
						// and is flipped with latbaiAll.
						chiDau.GetComponent<TUPhom> ().arrCardNuberBaCay = arrNum;
						chiDau.GetComponent<TUPhom> ().latbaiAll ();
						chiGiua.GetComponent<TUPhom> ().arrCardNuberBaCay = arrNum;
						chiGiua.GetComponent<TUPhom> ().latbaiAll ();
						chiCuoi.GetComponent<TUPhom> ().arrCardNuberBaCay = arrNum;
						chiCuoi.GetComponent<TUPhom> ().latbaiAll ();
						// Scaling x to -1 over 0.5 seconds mirrors every local card horizontally.
						foreach (GameObject objectin in chiDau.GetComponent<TUPhom>().arrCards) {
								TweenScale.Begin (objectin, 0.5f, new Vector3 (-1, 1, 1));

						}
						foreach (GameObject objectin in chiGiua.GetComponent<TUPhom>().arrCards) {
								TweenScale.Begin (objectin, 0.5f, new Vector3 (-1, 1, 1));
						}
						foreach (GameObject objectin in chiCuoi.GetComponent<TUPhom>().arrCards) {
								TweenScale.Begin (objectin, 0.5f, new Vector3 (-1, 1, 1));
						}
						// Shrinks the rows like thuNho, but leaves the row labels and the card
						// lock state as they are.
						thunhokhihetgio ();
						foreach (GameObject g in arrPlayerView) {
								if (g.GetComponent<playView> ().player != null) {
										if (g.GetComponent<playView> ().player.uuid != User.uuid) {
												g.GetComponent<playView> ().lblDiem.GetComponent<UILabel> ().text = string.Empty;
										}
										if (g.GetComponent<playView> ().player.uuid != User.uuid) {
												g.GetComponent<playView> ().hideRankOfHand ();
										}
								}
						}
				} catch (Exception e) {
						Util.Log ("EXCEPTION " + e.Message);
				}

		}

		private void onEndGameSpecial (PluginMessageEvent ev)
		{
				// "iS" selects the outcome flag. When it is true, "i3L" gives "Ăn ba chi" for 1
				// and "Sập ba chi" for -1; when it is false, "iDL" gives the whole-table texts. A
				// value of 0 clears the text.
				bool isEndGame = ev.Parameters.getBoolean ("iS", false);
				EsObject[] arrPlayers = ev.Parameters.getEsObjectArray ("ps", null);
				foreach (EsObject o in arrPlayers) {
						string userMoney = o.getString ("6", string.Empty);
						string textChat = o.getString ("mX", string.Empty);
						GameObject ghe = getGheFromName (o.getString ("5", string.Empty));
						if (ghe != null) {
								if (isEndGame) {
										int typeScore = o.getInteger ("i3L", 0);
										string textScore = string.Empty;
										if (typeScore == 1) {
												textScore = "Ăn ba chi";
										} else if (typeScore == -1) {
												textScore = "Sập ba chi";
										}
										ghe.GetComponent<playView> ().setTextMauBinh (textScore);
								} else {
										int typeScore = o.getInteger ("iDL", 0);
										string textScore = string.Empty;
										if (typeScore == 1) {
												textScore = "Ăn cả làng";
										} else if (typeScore == -1) {
												textScore = "Bị sập làng";
										}
										ghe.GetComponent<playView> ().setTextMauBinh (textScore);
								}
								Player pl = getPlayer (o.getString ("5", string.Empty));
								if (pl != null) {
										pl.uuid = o.getString ("5", string.Empty);
										// The money string "6" is stored on the known player
										// object, which is then put back on the seat view.
										pl.money = userMoney;
										ghe.GetComponent<playView> ().player = pl;
								}
						
								if (!textChat.Equals ("0")) {
										GameObject chat = ghe.GetComponent<playView> ().textChat;
										// Signed amounts are formatted by sign. "-20000" is shown
										// as convertMoney of itself with a black-to-grey gradient,
										// while "20000" gets a leading "+" and a red gradient.
										ghe.GetComponent<playView> ().setTextChat (textChat.Contains("-")?Save.convertMoney(textChat):"+"+Save.convertMoney(textChat));
										if (textChat.Contains ("-")) {
												chat.GetComponent<UILabel> ().gradientTop = new Color32 (0, 0, 0, 255);
												chat.GetComponent<UILabel> ().gradientBottom = new Color32 (184, 184, 184, 255);
										} else {
												chat.GetComponent<UILabel> ().gradientTop = new Color32 (137, 12, 11, 255);
												chat.GetComponent<UILabel> ().gradientBottom = new Color32 (255, 62, 86, 255);
										}
										chat.transform.localPosition = new Vector3 (chat.transform.localPosition.x, -90f, 0);
										chat.GetComponent<UILabel> ().alpha = 1f;
										TweenAlpha.Begin (chat, 2f, 1f);
										if (o.getString ("5").Equals (User.uuid)) {
												TweenPosition.Begin (chat, 2f, new Vector3 (chat.transform.localPosition.x, 35f, 0));
										} else if (ghe.name.Equals ("Ghe3")) {
												TweenPosition.Begin (chat, 2f, new Vector3 (chat.transform.localPosition.x, 25f, 0));
										} else {
												TweenPosition.Begin (chat, 2f, new Vector3 (chat.transform.localPosition.x, 90f, 0));
										}
								}
						}
				}
		}

		/// <summary>
		/// Handles one row comparison: it announces each player's rank for the row chosen by "hT"
		/// and reveals that row's cards.
		/// </summary>
		private void onEndGame (PluginMessageEvent ev)
		{
				try {
						if (Save.isSound) {
								chiDau.GetComponent<AudioSource> ().Play ();
						}
						// The cover is shown and empty seats are hidden only while isPlaying is
						// set. Because isPlaying is cleared below, only the first 202 message of a
						// game does this.
						if (isPlaying) {
								goCover.SetActive (true);
								foreach (GameObject ob in arrPlayerView) {
										ob.GetComponent<playView> ().goTuRound.GetComponent<TuProcessRound> ().timeRun = 0;
										if (ob.GetComponent<playView> ().player == null) {
												ob.SetActive (false);
										}

								}
						}
						_btnAgain.SetActive (false);
						_btnBaoLang.SetActive (false);
						_btnSapXep.SetActive (false);
						goTextCC.GetComponent<UILabel> ().text = string.Empty;
						goTextCD.GetComponent<UILabel> ().text = string.Empty;
						goTextCG.GetComponent<UILabel> ().text = string.Empty;
						isPlaying = false;
						// "hT" is the row index: 0 for the first, 1 for the middle and 2 for the
						// last. For example, hT 1 with FOUR_OF_A_KIND appends " chi giữa". Any
						// index other than 0 or 1 appends " chi cuối" only for THREE_OF_A_KIND.
						int index = ev.Parameters.getInteger ("hT", 0);
						EsObject[] arrPlayers = ev.Parameters.getEsObjectArray ("ps", null);

						foreach (EsObject o in arrPlayers) {
								int[] arrCard = o.getIntegerArray ("45", null);
								int rankValue = o.getInteger ("rH", 0);
								string userMoney = o.getString ("6", string.Empty);
								string textChat = o.getString ("mX", string.Empty);
								GameObject ghe = getGheFromName (o.getString ("5", string.Empty));
								Ranking rk = Ranking.FromValue (rankValue);
								string ranking = rk.Name;
								switch (index) {
								case 0:
										if (rk == Ranking.FOUR_OF_A_KIND || rk == Ranking.STRAIGHT_FLUSH || rk == Ranking.ROYAL_FLUSH) {
												ranking += " chi đầu";
										}
										break;
								case 1:
										if (rk == Ranking.FOUR_OF_A_KIND || rk == Ranking.STRAIGHT_FLUSH || rk == Ranking.ROYAL_FLUSH) {
												ranking += " chi giữa";
										}
										break;
								default:
										if (rk == Ranking.THREE_OF_A_KIND) {
												ranking += " chi cuối";
										}
										break;
								} 
								if (ghe != null) {
										ghe.GetComponent<playView> ().setTextMauBinh (ranking);
										Player pl = getPlayer (o.getString ("5", string.Empty));
										if (pl != null) {
												pl.money = userMoney;
												ghe.GetComponent<playView> ().player = pl;
										}
										if (!textChat.Equals ("0")) {
												GameObject chat = ghe.GetComponent<playView> ().textChat;
												ghe.GetComponent<playView> ().setTextChat (textChat.Contains("-")?Save.convertMoney(textChat):"+"+Save.convertMoney(textChat));
												if (textChat.Contains ("-")) {
														chat.GetComponent<UILabel> ().gradientTop = new Color32 (0, 0, 0, 255);
														chat.GetComponent<UILabel> ().gradientBottom = new Color32 (184, 184, 184, 255);
												} else {
														chat.GetComponent<UILabel> ().gradientTop = new Color32 (137, 12, 11, 255);
														chat.GetComponent<UILabel> ().gradientBottom = new Color32 (255, 62, 86, 255);
												}
												chat.transform.localPosition = new Vector3 (chat.transform.localPosition.x, -90f, 0);
												chat.GetComponent<UILabel> ().alpha = 1f;
												TweenAlpha.Begin (chat, 2f, 1f);
												if (o.getString ("5", string.Empty).Equals (User.uuid)) {
														TweenPosition.Begin (chat, 2f, new Vector3 (chat.transform.localPosition.x, 35f, 0));
												} else if (ghe.name.Equals ("Ghe3")) {
														TweenPosition.Begin (chat, 2f, new Vector3 (chat.transform.localPosition.x, 25f, 0));
												} else {
														TweenPosition.Begin (chat, 2f, new Vector3 (chat.transform.localPosition.x, 90f, 0));
												}
										}
										// For other players, the row at this index is shown in the
										// matching view, with earlier rows dimmed. For the local
										// player, that row's cards from "45" are flipped and the
										// earlier local rows drop to half alpha. An index outside
										// 0 to 2 reveals nothing.
										if (!o.getString ("5").Equals (User.uuid)) {
												if (index == 0) {
														mochiDau (ghe, arrCard);
												} else if (index == 1) {
														mochiGiua (ghe, arrCard);
												} else if (index == 2) {
														mochiCuoi (ghe, arrCard);
												}
										} else {
												if (index == 0) {
														chiDau.GetComponent<TUPhom> ().arrCardNuberBaCay = arrCard;
														chiDau.GetComponent<TUPhom> ().latbaiAllMauBinh ();
												} else if (index == 1) {
														foreach (GameObject objectin in chiDau.GetComponent<TUPhom>().arrCards) {
																objectin.GetComponent<UIButton> ().defaultColor = new Color (1, 1, 1, 0.5f);
																objectin.GetComponent<UISprite> ().color = new Color (1, 1, 1, 0.5f);
																objectin.GetComponent<UIButton> ().hover = new Color (1, 1, 1, 0.5f);
														}
														chiGiua.GetComponent<TUPhom> ().arrCardNuberBaCay = arrCard;
														chiGiua.GetComponent<TUPhom> ().latbaiAllMauBinh ();
												} else if (index == 2) {
														foreach (GameObject objectin in chiDau.GetComponent<TUPhom>().arrCards) {
																objectin.GetComponent<UIButton> ().defaultColor = new Color (1, 1, 1, 0.5f);
																objectin.GetComponent<UISprite> ().color = new Color (1, 1, 1, 0.5f);
																objectin.GetComponent<UIButton> ().hover = new Color (1, 1, 1, 0.5f);
														}
														foreach (GameObject objectin in chiGiua.GetComponent<TUPhom>().arrCards) {
																objectin.GetComponent<UIButton> ().defaultColor = new Color (1, 1, 1, 0.5f);
																objectin.GetComponent<UISprite> ().color = new Color (1, 1, 1, 0.5f);
																objectin.GetComponent<UIButton> ().hover = new Color (1, 1, 1, 0.5f);
														}
														chiCuoi.GetComponent<TUPhom> ().arrCardNuberBaCay = arrCard;
														chiCuoi.GetComponent<TUPhom> ().latbaiAllMauBinh ();
												}
										}
								}
						}
				} catch (Exception e) {
						Util.Log ("EXCEPTION END GAME " + e.Message);
				}
		}

		public void clickVQGD ()
		{
				// The collider stays off until a 706 reply carrying packs turns it back on.
				btVqgd.GetComponent<BoxCollider> ().enabled = false;
				goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.getItemLuckyCycle ());
		}
   
		public void unClick ()
		{
        
		}
    
		private void phongTo ()
		{
				// Enlarges every row to height 120; card width is height times 243 over 309 in
				// integer arithmetic, so 120 gives 29160 / 309 = 94.
				chiDau.gameObject.GetComponent<UIWidget> ().height = higthPhom2;
				chiDau.GetComponent<TUPhom> ()._wightCard = chiDau.gameObject.GetComponent<UIWidget> ().height * 243 / 309;
				chiGiua.gameObject.GetComponent<UIWidget> ().height = higthPhom2;
				chiGiua.GetComponent<TUPhom> ()._wightCard = chiGiua.gameObject.GetComponent<UIWidget> ().height * 243 / 309;
				chiCuoi.gameObject.GetComponent<UIWidget> ().height = higthPhom2;
				chiCuoi.GetComponent<TUPhom> ()._wightCard = chiCuoi.gameObject.GetComponent<UIWidget> ().height * 243 / 309;
				chiCuoi.transform.localPosition = new Vector3 (0f, orgYCuoi2, 0f);
				chiGiua.transform.localPosition = new Vector3 (0f, orgYGiua2, 0f);
				chiDau.transform.localPosition = new Vector3 (0f, orgYDau2, 0f);
				// Puts back the anchors saved in Start, lays out each row again and unlocks the
				// cards for dragging.
				chiCuoi.GetComponent<UIWidget> ().bottomAnchor.absolute = default_chicuoiBottom;
				chiCuoi.GetComponent<UIWidget> ().topAnchor.absolute = default_chicuoiTop;
				chiGiua.GetComponent<UIWidget> ().bottomAnchor.absolute = default_chigiuaBottom;
				chiGiua.GetComponent<UIWidget> ().topAnchor.absolute = default_chigiuaTop;
				chiDau.GetComponent<TUPhom> ().sapXep ();
				chiGiua.GetComponent<TUPhom> ().sapXep ();
				chiCuoi.GetComponent<TUPhom> ().sapXep ();
				disEnableAllCard (false);
		}

		private void thunhokhihetgio ()
		{
				// Same shrink as thuNho, to height 80 with card width 80 * 243 / 309 = 62, but the
				// row labels and the card lock state are left untouched.
				chiDau.gameObject.GetComponent<UIWidget> ().height = higthPhom;
				chiDau.GetComponent<TUPhom> ()._wightCard = chiDau.gameObject.GetComponent<UIWidget> ().height * 243 / 309;
				chiGiua.gameObject.GetComponent<UIWidget> ().height = higthPhom;
				chiGiua.GetComponent<TUPhom> ()._wightCard = chiGiua.gameObject.GetComponent<UIWidget> ().height * 243 / 309;
				chiCuoi.gameObject.GetComponent<UIWidget> ().height = higthPhom;
				chiCuoi.GetComponent<TUPhom> ()._wightCard = chiCuoi.gameObject.GetComponent<UIWidget> ().height * 243 / 309;
				chiCuoi.transform.localPosition = new Vector3 (0f, orgYCuoi, 0f);
				chiGiua.transform.localPosition = new Vector3 (0f, orgYGiua, 0f);
				chiDau.transform.localPosition = new Vector3 (0f, orgYDau, 0f);
				// The last and middle rows get a fixed anchor span of 0 to 80, matching the small
				// row height.
				chiCuoi.GetComponent<UIWidget> ().bottomAnchor.absolute = 0;
				chiCuoi.GetComponent<UIWidget> ().topAnchor.absolute = higthPhom;
				chiGiua.GetComponent<UIWidget> ().bottomAnchor.absolute = 0;
				chiGiua.GetComponent<UIWidget> ().topAnchor.absolute = higthPhom;
				chiDau.GetComponent<TUPhom> ().sapXep ();
				chiGiua.GetComponent<TUPhom> ().sapXep ();
				chiCuoi.GetComponent<TUPhom> ().sapXep ();
		}

		private void thuNho ()
		{
				// Shrinks the rows to the small layout, clears the three rank labels and locks the
				// cards, so no drag is possible while the rows are small.
				chiDau.gameObject.GetComponent<UIWidget> ().height = higthPhom;
				chiDau.GetComponent<TUPhom> ()._wightCard = chiDau.gameObject.GetComponent<UIWidget> ().height * 243 / 309;
				chiGiua.gameObject.GetComponent<UIWidget> ().height = higthPhom;
				chiGiua.GetComponent<TUPhom> ()._wightCard = chiGiua.gameObject.GetComponent<UIWidget> ().height * 243 / 309;
				chiCuoi.gameObject.GetComponent<UIWidget> ().height = higthPhom;
				chiCuoi.GetComponent<TUPhom> ()._wightCard = chiCuoi.gameObject.GetComponent<UIWidget> ().height * 243 / 309;
				chiCuoi.transform.localPosition = new Vector3 (0f, orgYCuoi, 0f);
				chiGiua.transform.localPosition = new Vector3 (0f, orgYGiua, 0f);
				chiDau.transform.localPosition = new Vector3 (0f, orgYDau, 0f);
				chiCuoi.GetComponent<UIWidget> ().bottomAnchor.absolute = 0;
				chiCuoi.GetComponent<UIWidget> ().topAnchor.absolute = higthPhom;
				chiGiua.GetComponent<UIWidget> ().bottomAnchor.absolute = 0;
				chiGiua.GetComponent<UIWidget> ().topAnchor.absolute = higthPhom;
				chiDau.GetComponent<TUPhom> ().sapXep ();
				chiGiua.GetComponent<TUPhom> ().sapXep ();
				chiCuoi.GetComponent<TUPhom> ().sapXep ();
				goTextCC.GetComponent<UILabel> ().text = string.Empty;
				goTextCD.GetComponent<UILabel> ().text = string.Empty;
				goTextCG.GetComponent<UILabel> ().text = string.Empty;
				disEnableAllCard (true);
		}

		/// <summary>
		/// Countdown state: timeClock holds whole seconds left, and isActiveClock stops the count
		/// at zero.
		/// </summary>
		private bool isActiveClock = false;
		float timeClock = 0;
    
		void Update ()
		{
				// intevalTime collects frame time and ticks once per second. From 30, the label
				// shows 29 after one second, and so on down to 0, where counting stops.
				if (isActiveClock) {
						intevalTime -= Time.deltaTime;
						if (intevalTime <= 0f) {
								intevalTime = 1f;
								timeClock -= 1;
								lblClock.text = timeClock.ToString ();
								if (timeClock <= 0f) {
										isActiveClock = false;
								}
						}
				}
		}

		/// <summary>
		/// Time left until the next one-second tick; reset to 1 whenever the clock is started.
		/// </summary>
		float intevalTime = 1;

		private void onGetPoker (PluginMessageEvent ev)
		{
				goCover.SetActive (false);
				goClock.SetActive (true);
				isActiveClock = true;
				intevalTime = 1f;
				// "tA" is in milliseconds and is divided as an integer before conversion, so 30500
				// becomes 30.
				timeClock = (int)ev.Parameters.getInteger ("tA", 0) / 1000;
				lblClock.text = timeClock.ToString ();
				phongTo ();
				Util.Log ("RUN onGetPoker 1");
				isPlaying = true;
				_btnBaoLang.SetActive (false);
				_btnAgain.SetActive (false);
				_btnBatDau.SetActive (false);
				// Local rows and other players' views are cleared first so that the new deal does
				// not stack on old cards.
				chiDau.GetComponent<TUPhom> ().clearTuPhom ();
				chiGiua.GetComponent<TUPhom> ().clearTuPhom ();
				chiCuoi.GetComponent<TUPhom> ().clearTuPhom ();
				foreach (GameObject ge in arrPlayerView) {
						ge.GetComponent<playView> ().lblMoneyCuoc.GetComponent<UILabel> ().text = string.Empty;
						if (ge.GetComponent<playView> ().player != null && ge.GetComponent<playView> ().player.uuid != User.uuid) {
								ge.GetComponent<playView> ().goOnHandCardView.GetComponent<TUPhom> ().clearTuPhom ();
								ge.GetComponent<playView> ().goPhomCatch.GetComponent<TUPhom> ().clearTuPhom ();
								ge.GetComponent<playView> ().goPhomDrop.GetComponent<TUPhom> ().clearTuPhom ();
								ge.GetComponent<playView> ().lblDiem.GetComponent<UILabel> ().text = string.Empty;  
						}
				}
		
				// Every other seated player gets the fixed arrays below, dealt with effect, which
				// sets isMauBinh to false on their views. Their depths place the last view under
				// the middle one and the middle one under the first.
				foreach (Player pl in _arrPlayers) {
						if (!pl.uuid.Equals (User.uuid)) {
								GameObject ghe = getGheFromName (pl.uuid);
								int[] chiDauTemp = new int[]{ 1, 32, 14, 5, 6 };
								int[] chiGiuaTemp = new int[]{ 10, 11, 16, 15, 34 };
								int[] chiCuoiTemp = new int[]{ 22, 33, 41 };
								if (ghe != null) {
										ghe.GetComponent<playView> ().goPhomCatch.GetComponent<UIWidget> ().depth = 20;
										ghe.GetComponent<playView> ().goPhomDrop.GetComponent<UIWidget> ().depth = 80;
										ghe.GetComponent<playView> ().goOnHandCardView.GetComponent<UIWidget> ().depth = 140;
										chiaBaiOther (ghe, chiDauTemp, chiGiuaTemp, chiCuoiTemp, true);
								}
						}
                
				}
				// The local thirteen cards are split into rows and dealt with a stagger, and the
				// deal sound plays ten times when sound is on.
				numberCardMe = ev.Parameters.getIntegerArray ("20", null);
				if (numberCardMe != null) {
						chiabainao (numberCardMe);
						if (Save.isSound) {
								playSound (10);
						}
				} else {
						
						PelviRexMess.instance.setText ("Lỗi lấy card");
				}
				// After 1.5 seconds, onFinishTuTime shows the sort button and ranks the hand. By
				// then the last row has started dealing, which happens at 1.0 seconds in
				// ChiaBaiWithDelay.
				TuTimer.instance (this.gameObject).Begin (1.5f);
				this.gameObject.GetComponent<TuTimer> ().onFinish += onFinishTuTime;
		}
    
		private void onFinishTuTime (float timeDiff, GameObject goParent)
		{
				// The handler removes itself, so each deal ranks the hand once and subscriptions
				// do not pile up across deals.
				this.gameObject.GetComponent<TuTimer> ().onFinish -= onFinishTuTime;
				_btnSapXep.SetActive (true);
				caculateMauBinh (getListNumberCardMe ());
		}

		private void onQuitGame (PluginMessageEvent ev)
		{
				Save.isBack = true;
				// A destination room of "World" goes straight to the zone screen. Otherwise the
				// table list is rebuilt from "7", and the scene changes only if that array is
				// present.
				if (ev.Parameters.getString ("r", string.Empty).Equals ("World")) {
						Application.LoadLevel ("SelectZone");
				} else {
						GameInfo.arrPhong = (EsObject[])ev.Parameters.getEsObjectArray ("7", null);
						if (GameInfo.arrPhong != null) {
								if (GameInfo.listBanTrongPhong.Count != 0) {
										GameInfo.listBanTrongPhong.Clear ();
								}
								foreach (EsObject o in GameInfo.arrPhong) {
										GameInfo.listBanTrongPhong.Add (o);
								}
								Application.LoadLevel ("SelectZone");
						}
				}
		}

		private void onUpdateGame (PluginMessageEvent ev)
		{
				EsObject p = ev.Parameters;
				// Builds a new list from the playing entries "pP" followed by the waiting entries
				// "wP". Missing positions default to 0 here, and GameInfo.arrPlayer is replaced by
				// this list.
				arrPlayer = new List<Player> ();
				EsObject[] players = ev.Parameters.getEsObjectArray ("pP", null);
				arrPlayer.Clear ();
				if (players != null) {
						for (int i = 0; i < players.Length; i++) {
								EsObject local = players [i];
								Player player = new Player ();
								player.uuid = local.getString ("5", string.Empty);
								player.userName = local.getString ("u", string.Empty);
								player.money = local.getString ("6", string.Empty);
								player.position = local.getInteger ("9", 0);
								player.currentBet = local.getString ("cB", string.Empty);
								player.isOwner = local.getBoolean ("11", false);
								arrPlayer.Add (player);
						}
				}
				EsObject[] watingPlayers = ev.Parameters.getEsObjectArray ("wP", null);
				if (watingPlayers != null) {
						for (int i = 0; i < watingPlayers.Length; i++) {
								EsObject local = watingPlayers [i];
								Player player = new Player ();
								player.uuid = local.getString ("5", string.Empty);
								player.userName = local.getString ("u", string.Empty);
								player.money = local.getString ("6", string.Empty);
								player.position = local.getInteger ("9", 0);
								player.currentBet = local.getString ("cB", string.Empty);
								player.isOwner = local.getBoolean ("11", false);
								arrPlayer.Add (player);
                            
						}
				}
				GameInfo.arrPlayer = arrPlayer;
		}
		
		private void onError (PluginMessageEvent ev)
		{
				// Maps the server error code "ec" to a message; codes not listed show nothing.
				int errorCode = ev.Parameters.getInteger ("ec", 0);
				switch (errorCode) {
				case 200:
						PelviRexMess.instance.setText ("Hành động không hợp lệ");
						break;
				case 11:
						PelviRexMess.instance.setText ("Phải đánh cây/bộ bài chứa cây nhỏ nhất.");
						break;
				case 12:
						PelviRexMess.instance.setText ("Người thắng không được bỏ lượt.");
						break;
				case 201:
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
				case 90:
						PelviRexMess.instance.setText ("Không được đổi mức cược khi đang chơi");
						break;
				case 91:
						PelviRexMess.instance.setText ("Chỉ chủ phòng mới được đổi mức cược");
						break;
				case 92:
						PelviRexMess.instance.setText ("Không đủ tiền để đổi mức cược");
						break;
				case 100:
						PelviRexMess.instance.setText ("Hành động không hợp lệ..");
						break;
				case 101:
						PelviRexMess.instance.setText ("Cược không hợp lệ..");
						break;
				case 102:
						PelviRexMess.instance.setText ("noSlotAvailable..");
						break;
				}
		}
		
		private void onPlayerJoinRoom (PluginMessageEvent ev)
		{
				Util.Log ("=== >> CO NGUOI JOIN PHONG");
				// The "p" object is required, since its fields are read without a null check. The
				// player is appended without a duplicate check, so a repeated join adds a second
				// entry, and fillPosition then seats the later one in the shared seat.
				EsObject p = ev.Parameters.getEsObject ("p", null);
				Player player = new Player ();
				player.uuid = p.getString ("5", string.Empty);
				player.userName = p.getString ("u", string.Empty);
				player.money = p.getString ("6", string.Empty);
				player.position = p.getInteger ("9", 4);
				player.currentBet = p.getString ("cB", string.Empty);
				player.isOwner = p.getBoolean ("11", false);
				player.avatar = "sg_avata";
				_arrPlayers.Add (player);
				Util.Log ("Danh sach MOI " + _arrPlayers.Count); 
				fillPosition ();
		}

		private void onPlayerLeaveRoom (PluginMessageEvent ev)
		{
				Util.Log ("CO NGUOI ROI PHONG");
				EsObject p = ev.Parameters.getEsObject ("p", null);
				string uuid = p.getString ("5", string.Empty);
				Util.Log ("NGUOI OUT " + uuid);
				GameObject ghe = getGheFromName (uuid);
				// A leave event for the local uuid changes nothing here; leaving the table is
				// handled through commands 5 and 121.
				if (uuid.Equals (User.uuid)) {
						Util.Log ("RUN onPlayerLeaveRoom 4 ");
				} else {
						Util.Log ("RUN onPlayerLeaveRoom 5 ");
						if (ghe != null) {
								Util.Log ("GHEOUT ! NULL MANG _ÀARR LÀ " + _arrPlayers.Count);
								// The seat is emptied and cleared immediately, and the player is
								// removed from the list. Other seats are not refilled, so everyone
								// else stays where they sit.
								ghe.GetComponent<playView> ().player = null;
								ghe.GetComponent<playView> ().goOnHandCardView.GetComponent<TUPhom> ().clearTuPhom ();
								ghe.GetComponent<playView> ().goPhomCatch.GetComponent<TUPhom> ().clearTuPhom ();
								ghe.GetComponent<playView> ().goPhomDrop.GetComponent<TUPhom> ().clearTuPhom ();
								ghe.GetComponent<playView> ().lblDiem.GetComponent<UILabel> ().text = string.Empty;
								ghe.GetComponent<playView> ().goTuRound.GetComponent<TuProcessRound> ().timeRun = 0;
								foreach (Player pl in _arrPlayers) {
										if (pl.uuid.Equals (uuid)) {
												Util.Log ("UTIL REMOVE");
												_arrPlayers.Remove (pl);
												break;
										}
								}
								Util.Log ("RUN onPlayerLeaveRoom 6 ");
								// A 1.5-second timer on the seat clears its views again through
								// onFinishRemoveCard, after any card animation still running
								// there.
								TuTimer.instance (ghe).Begin (1.5f);
								ghe.GetComponent<TuTimer> ().onFinish += onFinishRemoveCard;
						} else {
								Util.Log ("GHEOUT = NULL");
						}
						Util.Log ("Danh sach con lai " + _arrPlayers.Count);
				}
		}

		private void onFinishRemoveCard (float timeDiff, GameObject goParent)
		{
				Util.Log ("FINISH REMOVE ");
				Util.Log ("FINISH REMOVE 1");
				// Repeats the clearing done when the player left, then removes this handler so the
				// timer fires it only once.
				goParent.GetComponent<playView> ().goOnHandCardView.GetComponent<TUPhom> ().clearTuPhom ();
				goParent.GetComponent<playView> ().goPhomCatch.GetComponent<TUPhom> ().clearTuPhom ();
				goParent.GetComponent<playView> ().goPhomDrop.GetComponent<TUPhom> ().clearTuPhom ();
				goParent.GetComponent<playView> ().lblDiem.GetComponent<UILabel> ().text = string.Empty;
				goParent.GetComponent<playView> ().goTuRound.GetComponent<TuProcessRound> ().timeRun = 0;
				goParent.GetComponent<TuTimer> ().onFinish -= onFinishRemoveCard;
		}

		/// <summary>
		/// Returns the first seat whose player's uuid equals the argument, or null when no seat
		/// matches; empty seats are skipped.
		/// </summary>
		private GameObject getGheFromName (string uuid)
		{
				foreach (GameObject ga in arrPlayerView) {
						if (ga.GetComponent<playView> ().player != null) {
								if (ga.GetComponent<playView> ().player.uuid.Equals (uuid)) {
										return ga;
								}
						}
				}
				return null;
		}
    
		/*
    * Sap xep cac nguoi choi dang ngoi
    */
		private void fillPosition ()
		{
				int positionMe = 0;
				foreach (GameObject go in arrPlayerView) {
						go.GetComponent<playView> ().player = null;
				}
				foreach (Player p in _arrPlayers) {
						p.positionNew = p.position;
				}
				foreach (Player p in _arrPlayers) {
						if (p.uuid.Equals (User.uuid)) {
								positionMe = p.positionNew;
								break;
						}
				}
				int specAdd = 0;
				// When the local position is 0, or the local player is not in the list, no
				// rotation is applied.
				if (positionMe != 0) {
						specAdd = arrPlayerView.Length - (positionMe);
						foreach (Player p in _arrPlayers) {
								
								int fixPosition = p.positionNew + specAdd;
								// The wrap subtracts the view count once, so positions must lie
								// between 0 and the view count minus 1; larger values would index
								// past arrPlayerView.
								if (fixPosition >= arrPlayerView.Length) 
										fixPosition = fixPosition - arrPlayerView.Length;
								p.positionNew = fixPosition;
						}
				}
				// Seats are cleared at the top of this method, so any seat not assigned here stays
				// empty; a later player with the same new position replaces an earlier one.
				foreach (Player p in _arrPlayers) {
						GameObject ghe = arrPlayerView [p.positionNew];
						ghe.GetComponent<playView> ().player = p;
				}
		}

		public void batDau ()
		{
				// The loading view stays up until a server reply handler hides it.
				PelviRexLoadView.instance.showLoading ();
				goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.sanSangBinh (GameInfo.zoneID, GameInfo.roomID));
		}

		public void xapXepAgain ()
		{
				// Enlarges the rows and unlocks the cards for further editing, shows the current
				// ranking and tells the server the hand is being rearranged.
				phongTo ();
				caculateMauBinh (getListNumberCardMe ());
				PelviRexLoadView.instance.showLoading ();
				goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.guiXepLai (GameInfo.zoneID, GameInfo.roomID));
		}
    
		public void baoLang ()
		{
				// Locks and shrinks the rows before sending the current card order as a
				// special-hand claim; command 206 or an error reply hides the loading view.
				thuNho ();
				PelviRexLoadView.instance.showLoading ();
				goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.guiBaoLang (GameInfo.zoneID, GameInfo.roomID, getListNumberCardMe ()));
		}

		/// <summary>
		/// Reads card numbers row by row: first row, then middle, then last. This is the same order
		/// that chiabainao splits, so a thirteen-card result rebuilds the same rows. The length
		/// depends on what the rows currently hold.
		/// </summary>
		private int[] getListNumberCardMe ()
		{
				List<int> lstCard = new List<int> ();
				foreach (GameObject ga in chiDau.GetComponent<TUPhom>().arrCards) {
						lstCard.Add (ga.GetComponent<TUCard> ().indexCard);
				}
				foreach (GameObject ga in chiGiua.GetComponent<TUPhom>().arrCards) {
						lstCard.Add (ga.GetComponent<TUCard> ().indexCard);
				}
				foreach (GameObject ga in chiCuoi.GetComponent<TUPhom>().arrCards) {
						lstCard.Add (ga.GetComponent<TUCard> ().indexCard);
				}
				return lstCard.ToArray ();
		}

		public void xapXep ()
		{
				// Shrinks and locks the rows, then sends the final card order. A later "arranged"
				// status for the local uuid swaps the sort button for the again button.
				m_sapxep = true;
				thuNho ();
				goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.guiBaiXep (GameInfo.zoneID, GameInfo.roomID, getListNumberCardMe ()));
		}
    
		public void XoaNhungConBaiTrenBai ()
		{
				foreach (GameObject go in arrPlayerView) {
				}
		}
		 
		/// <summary>
		/// Splits a thirteen-card array like chiabainao, but reveals another player's cards:
		/// entries 0 to 4 go to the first view, 5 to 9 to the middle and 10 to 12 to the last.
		/// </summary>
		public void moBaiOther (int[] arrCard, GameObject ghe)
		{
				int[] arrCard_CD = new int[5];
				int[] arrCard_CG = new int[5];
				int[] arrCard_CC = new int[3];
				Array.Copy (arrCard, 0, arrCard_CD, 0, 5);
				Array.Copy (arrCard, 5, arrCard_CG, 0, 5);
				Array.Copy (arrCard, 10, arrCard_CC, 0, 3);
				chiaBaiOtherTuyen (arrCard_CD, arrCard_CG, arrCard_CC, ghe);
		}

		/// <summary>
		/// Splits the local thirteen cards at offsets 0, 5 and 10 and deals them with the staggered
		/// animation. The array needs at least 13 entries.
		/// </summary>
		public void chiabainao (int[] arrCard)
		{
				int[] arrCard_CD = new int[5];
				int[] arrCard_CG = new int[5];
				int[] arrCard_CC = new int[3];
				Array.Copy (arrCard, 0, arrCard_CD, 0, 5);
				Array.Copy (arrCard, 5, arrCard_CG, 0, 5);
				Array.Copy (arrCard, 10, arrCard_CC, 0, 3);
				chiaBai (arrCard_CD, arrCard_CG, arrCard_CC);
		}

		/// <summary>
		/// Brings one row forward: its cards get depth 80 and the others get 20. In the forward
		/// row, the card whose number equals indexCard gets depth 61 and the isCham mark; all other
		/// cards lose that mark.
		/// </summary>
		private void setIndex (GameObject goChi, bool isTop, int indexCard)
		{
				foreach (GameObject ga in goChi.GetComponent<TUPhom>().arrCards) {
						ga.GetComponent<TUCard> ().depthCard = isTop ? 80 : 20;
						ga.GetComponent<UISprite> ().depth = isTop ? 80 : 20;
						ga.GetComponent<TUCard> ().goSubContain.GetComponent<TUCardSubContain> ().isCham = false;
						if (isTop) {
								if (indexCard == ga.GetComponent<TUCard> ().indexCard) {
										ga.GetComponent<TUCard> ().depthCard = 61;
										ga.GetComponent<UISprite> ().depth = 61;
										ga.GetComponent<TUCard> ().goSubContain.GetComponent<TUCardSubContain> ().isCham = true;
								}
						}
				}
		}

		/// <summary>
		/// Turns a typeChi back into its row object; any value other than 0, 1 or 2 falls back to
		/// the first row.
		/// </summary>
		private GameObject getChi (int typeChi)
		{
				if (typeChi == 0) {
						return chiDau;
				} else if (typeChi == 1) {
						return chiGiua;
				} else if (typeChi == 2) {
						return chiCuoi;
				}
				return chiDau;
		}

		public void DoiChoCard2Chi (GameObject cardFrom)
		{ 
				// When the drop missed every card, the dragged card goes back to its stored local
				// position and nothing is swapped.
				if (goCardDoi == null) {
						cardFrom.transform.localPosition = cardFrom.GetComponent<TUCard> ().currentPosLocal;
						return;
				}
				// Each card's row comes from the TUPhom on its parent, so both cards must sit
				// directly under a row container.
				int typeChiPly1 = cardFrom.transform.parent.transform.gameObject.GetComponent<TUPhom> ().typeChi;
				int typeChiPly2 = goCardDoi.transform.parent.transform.gameObject.GetComponent<TUPhom> ().typeChi;
				// Within one row, the two cards swap places in arrCards and the row is laid out
				// again. Across rows, the cards swap between the two lists, which keeps five, five
				// and three cards per row, and both rows are laid out again.
				if (typeChiPly1 == typeChiPly2) {
						GameObject chiEdited = getChi (typeChiPly1);
						// Cards are found by nameCard; an index of -1 would make the swap below
						// throw.
						int indexCard1 = chiEdited.GetComponent<TUPhom> ().arrCards.FindIndex (x => x.GetComponent<TUCard> ().nameCard == cardFrom.GetComponent<TUCard> ().nameCard);
						int indexCard2 = chiEdited.GetComponent<TUPhom> ().arrCards.FindIndex (x => x.GetComponent<TUCard> ().nameCard == goCardDoi.GetComponent<TUCard> ().nameCard);
						GameObject tempxG = chiEdited.GetComponent<TUPhom> ().arrCards [indexCard1];
						chiEdited.GetComponent<TUPhom> ().arrCards [indexCard1] = chiEdited.GetComponent<TUPhom> ().arrCards [indexCard2];
						chiEdited.GetComponent<TUPhom> ().arrCards [indexCard2] = tempxG;
						chiEdited.GetComponent<TUPhom> ().sapXep ();
            
				} else {
						GameObject chiEdited1 = getChi (typeChiPly1);
						GameObject chiEdited2 = getChi (typeChiPly2);
						int indexCard1 = chiEdited1.GetComponent<TUPhom> ().arrCards.FindIndex (x => x.GetComponent<TUCard> ().nameCard == cardFrom.GetComponent<TUCard> ().nameCard);
						int indexCard2 = chiEdited2.GetComponent<TUPhom> ().arrCards.FindIndex (x => x.GetComponent<TUCard> ().nameCard == goCardDoi.GetComponent<TUCard> ().nameCard);
						GameObject tempxG = chiEdited1.GetComponent<TUPhom> ().arrCards [indexCard1];
						chiEdited1.GetComponent<TUPhom> ().arrCards [indexCard1] = chiEdited2.GetComponent<TUPhom> ().arrCards [indexCard2];
						chiEdited2.GetComponent<TUPhom> ().arrCards [indexCard2] = tempxG;
						chiEdited1.GetComponent<TUPhom> ().sapXep ();
						chiEdited2.GetComponent<TUPhom> ().sapXep ();
				}
				// Every swap is followed by a fresh ranking of the whole hand, so the labels and
				// the special-hand button reflect the new order.
				caculateMauBinh (getListNumberCardMe ());
		}

		public void xapxepLaiIndex3Chi (int indexChi, int indexCard)
		{
				// Brings the chosen row to the front and highlights the given card in it; an
				// indexChi outside 0 to 2 changes nothing.
				if (indexChi == 0) {
						setIndex (chiDau, true, indexCard);
						setIndex (chiGiua, false, indexCard);
						setIndex (chiCuoi, false, indexCard);
				} else if (indexChi == 1) {
						setIndex (chiDau, false, indexCard);
						setIndex (chiGiua, true, indexCard);
						setIndex (chiCuoi, false, indexCard);
				} else if (indexChi == 2) {
						setIndex (chiDau, false, indexCard);
						setIndex (chiGiua, false, indexCard);
						setIndex (chiCuoi, true, indexCard);
				}
		}

		private void chiaBaiOtherTuyen (int[] arrCard_CD, int[] arrCard_CG, int[] arrCard_CC, GameObject ghe)
		{

				// Flips another player's three views to the given cards, with the first five going
				// to the on-hand view, the middle five to the drop view and the last three to the
				// catch view.
				ghe.GetComponent<playView> ().goOnHandCardView.GetComponent<TUPhom> ().arrCardNuberBaCay = arrCard_CD;
				ghe.GetComponent<playView> ().goOnHandCardView.GetComponent<TUPhom> ().latbaiAll ();
    
				ghe.GetComponent<playView> ().goPhomDrop.GetComponent<TUPhom> ().arrCardNuberBaCay = arrCard_CG;
				ghe.GetComponent<playView> ().goPhomDrop.GetComponent<TUPhom> ().latbaiAll ();
				ghe.GetComponent<playView> ().goPhomCatch.GetComponent<TUPhom> ().arrCardNuberBaCay = arrCard_CC;
				ghe.GetComponent<playView> ().goPhomCatch.GetComponent<TUPhom> ().latbaiAll ();

		}
		//dealing
		private void chiaBai (int[] arrCard_CD, int[] arrCard_CG, int[] arrCard_CC)
		{
				{
						// Each row gets its numbers, typeChi and flag before ChiaBaiWithDelay
						// deals them, because dealCard uses the arrays set here.
						chiDau.GetComponent<TUPhom> ().arrNumberCards = arrCard_CD;
						chiDau.GetComponent<TUPhom> ().typeChi = 0;
						chiDau.GetComponent<TUPhom> ().isMauBinh = true;
				}
				{
						chiGiua.GetComponent<TUPhom> ().arrNumberCards = arrCard_CG;
						chiGiua.GetComponent<TUPhom> ().typeChi = 1;
						chiGiua.GetComponent<TUPhom> ().isMauBinh = true;
				}
				{
						chiCuoi.GetComponent<TUPhom> ().arrNumberCards = arrCard_CC;
						chiCuoi.GetComponent<TUPhom> ().typeChi = 2;
						chiCuoi.GetComponent<TUPhom> ().isMauBinh = true;
				}
				StartCoroutine (ChiaBaiWithDelay ());
		}

		private IEnumerator ChiaBaiWithDelay ()
		{
				// Rows are dealt at 0, 0.5 and 1.0 seconds, first, middle and last.
				chiDau.GetComponent<TUPhom> ().dealCard ();
				yield return new WaitForSeconds (0.5f);
				chiGiua.GetComponent<TUPhom> ().dealCard ();
				yield return new WaitForSeconds (0.5f);
				chiCuoi.GetComponent<TUPhom> ().dealCard ();
		}
    
		/// <summary>
		/// Shows another player's first row in the on-hand view and puts it in front at depth 60;
		/// the other two views go back to depth 20 without dimming.
		/// </summary>
		public void mochiDau (GameObject ghe, int[] arrCardNum)
		{
				ghe.GetComponent<playView> ().goOnHandCardView.GetComponent<TUPhom> ().arrCardNuberBaCay = arrCardNum;
				ghe.GetComponent<playView> ().goOnHandCardView.GetComponent<TUPhom> ().latbaiAll ();
				setIndexWhenOpen (ghe.GetComponent<playView> ().goPhomCatch, false, false);
				setIndexWhenOpen (ghe.GetComponent<playView> ().goPhomDrop, false, false);
				setIndexWhenOpen (ghe.GetComponent<playView> ().goOnHandCardView, true, false);
		}

		/// <summary>
		/// Shows the middle row in the drop view and brings it forward, while the first row is
		/// dimmed to half alpha, matching the local dimming in onEndGame.
		/// </summary>
		public void mochiGiua (GameObject ghe, int[] arrCardNum)
		{
				ghe.GetComponent<playView> ().goPhomDrop.GetComponent<TUPhom> ().arrCardNuberBaCay = arrCardNum;
				ghe.GetComponent<playView> ().goPhomDrop.GetComponent<TUPhom> ().latbaiAll ();
				setIndexWhenOpen (ghe.GetComponent<playView> ().goOnHandCardView, false, true);
				setIndexWhenOpen (ghe.GetComponent<playView> ().goPhomDrop, true, false);
				setIndexWhenOpen (ghe.GetComponent<playView> ().goPhomCatch, false, false);
		}

		/// <summary>
		/// Shows the last row in the catch view and brings it forward, while the first two rows are
		/// dimmed to half alpha.
		/// </summary>
		public void mochiCuoi (GameObject ghe, int[] arrCardNum)
		{
				ghe.GetComponent<playView> ().goPhomCatch.GetComponent<TUPhom> ().arrCardNuberBaCay = arrCardNum;
				ghe.GetComponent<playView> ().goPhomCatch.GetComponent<TUPhom> ().latbaiAll ();
				setIndexWhenOpen (ghe.GetComponent<playView> ().goOnHandCardView, false, true);
				setIndexWhenOpen (ghe.GetComponent<playView> ().goPhomDrop, false, true);
				setIndexWhenOpen (ghe.GetComponent<playView> ().goPhomCatch, true, false);
		}
    
		private void chiaBaiOther (GameObject ghe, int[] arrCard_CD, int[] arrCard_CG, int[] arrCard_CC, bool isEffect)
		{
				// The effect flag sets isMauBinh the opposite way: without effect (reconnect and
				// scene start) it is true, with effect (fresh deal) it is false. All three views
				// are then dealt in order: on-hand, drop and catch.
				if (!isEffect) {
						ghe.GetComponent<playView> ().goPhomCatch.GetComponent<TUPhom> ().isMauBinh = true;
						ghe.GetComponent<playView> ().goPhomDrop.GetComponent<TUPhom> ().isMauBinh = true;
						ghe.GetComponent<playView> ().goOnHandCardView.GetComponent<TUPhom> ().isMauBinh = true;
				} else {
						ghe.GetComponent<playView> ().goPhomCatch.GetComponent<TUPhom> ().isMauBinh = false;
						ghe.GetComponent<playView> ().goPhomDrop.GetComponent<TUPhom> ().isMauBinh = false;
						ghe.GetComponent<playView> ().goOnHandCardView.GetComponent<TUPhom> ().isMauBinh = false;
				}
				ghe.GetComponent<playView> ().goOnHandCardView.GetComponent<TUPhom> ().arrNumberCards = arrCard_CD;
				ghe.GetComponent<playView> ().goOnHandCardView.GetComponent<TUPhom> ().arrCardNuberBaCay = arrCard_CD;
				ghe.GetComponent<playView> ().goOnHandCardView.GetComponent<TUPhom> ().dealCard ();
				ghe.GetComponent<playView> ().goPhomDrop.GetComponent<TUPhom> ().arrNumberCards = arrCard_CG;
				ghe.GetComponent<playView> ().goPhomDrop.GetComponent<TUPhom> ().arrCardNuberBaCay = arrCard_CD;
				ghe.GetComponent<playView> ().goPhomDrop.GetComponent<TUPhom> ().dealCard ();
				ghe.GetComponent<playView> ().goPhomCatch.GetComponent<TUPhom> ().arrNumberCards = arrCard_CC;
				ghe.GetComponent<playView> ().goPhomCatch.GetComponent<TUPhom> ().arrCardNuberBaCay = arrCard_CD;
				ghe.GetComponent<playView> ().goPhomCatch.GetComponent<TUPhom> ().dealCard ();
				
		}
    
		private void setIndexWhenOpen (GameObject goChi, bool isTop, bool isToden)
		{
				foreach (GameObject ga in goChi.GetComponent<TUPhom>().arrCards) {
						// The open row goes to depth 60 and the others to 20; isToden also dims
						// the button colours to half alpha. The sprite colour itself is not
						// changed here.
						ga.GetComponent<UISprite> ().depth = isTop ? 60 : 20;
						if (isToden) {
								ga.GetComponent<UIButton> ().defaultColor = new Color (1, 1, 1, 0.5f);
								ga.GetComponent<UIButton> ().hover = new Color (1, 1, 1, 0.5f);
						}
				}
		}
    
		public void setOnBtBatDau ()
		{
				// Puts the owner into the pre-game state: start and change-bet buttons visible,
				// sort and again buttons hidden.
				_btnBatDau.SetActive (true);
				_btnAgain.SetActive (false);
				_btnSapXep.SetActive (false);
				go_btnChangeBet.SetActive (true);
		}

		public void clickChat ()
		{
				Util.Log ("clickChat ");
				goChat.SetActive (true);
		}

		public void quytGame ()
		{
				// The request goes out with isQuitGame set, so the following join-room event moves
				// to the zone screen.
				goQuitGame.SetActive (false);
				PelviRexLoadView.instance.showLoading ();
				isQuitGame = true;
				goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.quitGame (GameInfo.zoneID, GameInfo.roomID));
		}

		public void clickQuitGame ()
		{
				Util.Log ("click Quit Game ");
				goQuitGame.SetActive (true);
		}

		public void OnAcceptNewBet ()
		{
				go_askuser.SetActive (false);
				// Closes the bet-change notice; the title already shows the new bet set by command
				// 129.
				title.GetComponent<UILabel> ().text = "Binh - bàn " + GameInfo.convertMoney (GameInfo.betMoney.ToString ());
		}

		public void OnShowChangeBet ()
		{
				go_panelChangeBet.SetActive (true);
		}


		private void OnDestroy ()
		{
				// Removes the same four handlers added in Start, so the socket no longer calls
				// into this destroyed component; the check covers the case where Start never found
				// the socket.
				if (goSocket != null) {
						goSocket.GetComponent<PelviRexSocket> ().MyEventPluginMessage -= onPluginMessageEvent;
						goSocket.GetComponent<PelviRexSocket> ().MyJoinRoomEvent -= onJoinRoomEvent;
						goSocket.GetComponent<PelviRexSocket> ().MyPrivateMessageEvent -= onPrivateMessageEvent;
						goSocket.GetComponent<PelviRexSocket> ().MyPublicMessageEvent -= onPublicMessageEvent;
				}
		}
}
