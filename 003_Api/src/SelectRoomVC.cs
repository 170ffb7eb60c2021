/*
 * Drives the table-selection screen of a card-game client. It lists the tables of the current game
 * room from GameInfo.listBanTrongPhong in a grid filtered by a bet-range tab, offers up to four
 * quick-join bets and pending invitations, and sends join, leave and profile requests through the
 * PelviRexSocket object found by name. Server replies arrive on three socket events subscribed in
 * Start and removed in OnDestroy, and onPluginMessageEvent routes them by plugin name and cmd.
 * Table updates rebuild the grid through reloadGird, which sets the bet thresholds and calls
 * drawTable. A join reply is turned into GameInfo.arrPlayer and a GameInfo.gameState text by one
 * of the onListPlayer methods, which for most cmds then load that game's scene, so later scenes
 * read their starting data from the static GameInfo, User and Save fields.
 */
using UnityEngine;
using System.Collections;
using Telsarex.Electroserver5.Api;
using System.Collections.Generic;

public class SelectRoomVC : MonoBehaviour {

			
	private bool isPush;
	/// <summary>
	/// Set only by outPhong, so onLeveRoom returns to the zone scene only for a leave that this
	/// screen asked for, and is cleared again there.
	/// </summary>
	private bool isThoat;
	
	private GameObject goSocket;
	public GameObject gridRoom;
	
	public UILabel lblUseName;
	public UILabel lbGameName;
	public UILabel lblMoney;
	public UILabel lbNotify;
	/// <summary>
	/// Working table list taken from GameInfo in Start; drawTable, updateRoom and onCoBanBiHuy read
	/// and change it, and a table's index in it becomes its button value, which onClickRoom looks
	/// up in GameInfo.listBanTrongPhong, so the two must stay in step.
	/// </summary>
	private List<EsObject> listBanTrongPhong;
	
	
	public GameObject gO_User;
	public GameObject gO_Help;
	public GameObject gO_ChangeInfo;
	public GameObject gO_ChangePass;
	
	public GameObject gO_NAPTIEN;		
	
	public GameObject gO_NhanThuong;
	public GameObject gO_DoiThuong;
	
	public GameObject gO_ItemClone;
	public GameObject gO_ItemCloneSOCLO;
	
	public GameObject go_moichoi;
	
	public GameObject goUserOnline;
	
	/// <summary>
	/// Child table id of the last join request; onListPlayerTLMN copies it into
	/// GameInfo.childIdRoom once the join reply arrives.
	/// </summary>
	private int childRoomID;
	public GameObject goAutoCreateRoom;
	/// <summary>
	/// Names of users whose invite has already been taken on this screen; each sender's first
	/// invite is handled and later ones are ignored. It is created at the end of Start, and invites
	/// that arrive while it is still null are dropped by the null check.
	/// </summary>
	private List<string> listInvite;
	/// <summary>
	/// A table found by drawTable with some but not all seats taken, used for the auto-invite
	/// popup; onPrivateMessageEvent clears it, which makes confirmInviteFromPlayer use the invited
	/// zone and room instead.
	/// </summary>
	private EsObject roomInvite;
	/// <summary>
	/// Up to four quick-create buttons, filled by loadAutoMoi from listBetting and listChild at the
	/// same index.
	/// </summary>
	public GameObject[] goCroomArr;
	public GameObject go_hetTien;	
	private int zoneIDInvited;
	private int roomIDInvited;
	public GameObject hotline;
	public GameObject go_Exp;
	private bool isClickNews;
	
	void Start () {				
		// Level and VIP go to the third and fourth children of go_Exp, so the prefab's child order
		// must match.
		hotline.GetComponent<UILabel>().text ="HỖ TRỢ : "+User.numberSupport;
		((UILabel)go_Exp.transform.GetChild(2).GetComponent<UILabel>()).text =User.level+"";
		((UILabel)go_Exp.transform.GetChild(3).GetComponent<UILabel>()).text =User.vip+"";
		
		// Clears data left over from a previous game so the next game scene does not reuse an old
		// deal-card event or current-turn player.
		User.isReconnect=false;
		GameInfo.evInforDealCard=null;
		GameInfo.uuidCurrent=string.Empty;
		
		// All three reward panels start hidden; the User.charing check below may turn two of them
		// back on, and gO_NhanThuong stays hidden.
		gO_NAPTIEN.SetActive(false);		
		gO_DoiThuong.SetActive(false);	
		gO_NhanThuong.SetActive(false);	
		
		if(GameInfo.arrPlayer!=null){
			GameInfo.arrPlayer.Clear();
		}	
		// "-1" hides both top-up and reward exchange, "0" shows top-up only, and any other value
		// shows both.
		if(User.charing.Equals("-1")){
			gO_NAPTIEN.SetActive(false);	//neu khong cham
			gO_DoiThuong.SetActive(false);
		}else if(User.charing.Equals("0")){ //neu cham
			gO_NAPTIEN.SetActive(true);		//thi van up
			gO_DoiThuong.SetActive(false);	//nhung khong cho dung doi thuong
		}else{
			gO_NAPTIEN.SetActive(true);		//cho up
			gO_DoiThuong.SetActive(true);	//cho dung doi thuong
		}
		
		lblUseName.text = User.userName;
		lbGameName.text = GameInfo.gameName;			
		lblMoney.text = GameInfo.convertMoney(User.money);		
		
		// The socket object is looked up by name, so a scene object called "PelviRexSocket" with a
		// PelviRexSocket component must already exist when this screen starts.
		goSocket = GameObject.Find("PelviRexSocket");
		
		
		isPush = false;
		// These handlers stay attached to the socket until OnDestroy removes them.
		goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage += onPluginMessageEvent;
		goSocket.GetComponent<PelviRexSocket>().MyLeaveRoomEvent += onLeveRoom;
		goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent += onPrivateMessageEvent;
		
		listBanTrongPhong = GameInfo.listBanTrongPhong;
		
		// reloadGird fills listBetting, listChild and roomInvite, which loadAutoMoi then reads, so
		// it must run before that coroutine starts.
		reloadGird();
		StartCoroutine(loadAutoMoi());
		StartCoroutine(_didLoad());
		
		listInvite = new List<string>();
	}
	/// <summary>
	/// Parallel lists built by drawTable: entry i of listBetting is a bet amount and entry i of
	/// listChild is the child table id used to join at that bet.
	/// </summary>
	List<int>listBetting = new List<int>();
	List<int>listChild = new List<int>();
	/// <summary>
	/// Quick-join handlers for the four buttons in goCroomArr; each uses entry N of listChild and
	/// listBetting, and loadAutoMoi turns button N on only when that entry exists. enterGame is set
	/// first so that table-list updates arriving before the join reply do not rebuild the grid.
	/// </summary>
	public void joinchild0(){
		enterGame=true;
			PelviRexLoadView.instance.showLoading();
			childRoomID=listChild[0];
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinGameByChild(GameInfo.zoneID,GameInfo.roomID,listChild[0]));
			GameInfo.name_banchoi_select = listBetting[0]+"";								
	}
	public void joinchild1(){
		enterGame=true;
			PelviRexLoadView.instance.showLoading();
			childRoomID=listChild[1];
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinGameByChild(GameInfo.zoneID,GameInfo.roomID, listChild[1]));
			GameInfo.name_banchoi_select = listBetting[1]+"";
	}
	public void joinchild2(){
		enterGame=true;
			PelviRexLoadView.instance.showLoading();
			childRoomID=listChild[2];
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinGameByChild(GameInfo.zoneID, GameInfo.roomID, listChild[2]));			
			GameInfo.name_banchoi_select = listBetting[2]+"";
	}
	public void joinchild3(){
		enterGame=true;
			PelviRexLoadView.instance.showLoading();
			childRoomID=listChild[3];
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinGameByChild(GameInfo.zoneID,GameInfo.roomID,listChild[3]));
			GameInfo.name_banchoi_select = listBetting[3]+"";							
	}
	/// <summary>
	/// Declining an invite clears enterGame, so table-list updates are applied again, and sets
	/// GameInfo.notReceiInvite.
	/// </summary>
	public void notReciewInvite(){
		enterGame=false;
		GameInfo.notReceiInvite=true;
		go_moichoi.SetActive(false);
	}
	IEnumerator _reloadGrid(){
		yield return null;
	}
	/// <summary>
	/// Runs after reloadGird. If drawTable found a partly filled table, it offers that table as an
	/// invite when Save.isAutoInvite is on; otherwise it shows one quick-create button per entry in
	/// listBetting, up to four, and shows go_hetTien when there are none.
	/// </summary>
	IEnumerator loadAutoMoi(){		
		yield return new WaitForSeconds(0.0f);		
		if(roomInvite!=null){
			if(Save.isAutoInvite){
				Debug.Log("roomInvite null");
					((UILabel)go_moichoi.transform.GetChild(0).GetComponent<UILabel>()).text ="Bạn đã nhận được lời mời chơi phòng "+ roomInvite.getInteger("b",0)+"V";	
					// The invite label shows the bet with a "V" suffix, and the bet is also kept
					// as the selected table name for the game scene.
					GameInfo.name_banchoi_select = ""+roomInvite.getInteger("b",0);	
					go_moichoi.SetActive(true);
			}
		}else{		
			bool isCotheTao=false;
			for(int i=0; i < listBetting.Count; i++){				
				int temp = listBetting[i];
				// Only the first four bets get a button, because goCroomArr has four slots; later
				// entries are skipped.
				if(i<4 ){						
					goCroomArr[i].SetActive(true);
					isCotheTao=true;
					Debug.Log("co the tao");
					((UILabel)goCroomArr[i].transform.GetChild(0).GetComponent<UILabel>()).text = GameInfo.convertMoney(""+temp);				
					((Transform)goCroomArr[i].transform.GetChild(0).transform).name = ""+listChild[i];
				}
				
			
			}	
			// Example: with listBetting [500, 1000], buttons 0 and 1 are shown, the create panel
			// is active and go_hetTien stays hidden; with an empty list the panel is hidden and
			// go_hetTien is shown.
			goAutoCreateRoom.SetActive(isCotheTao);
			if(!isCotheTao){
				go_hetTien.SetActive(true);
			}
		}		
	}	
	
	/// <summary>
	/// Instantiates one grid item per table in listBanTrongPhong that falls in the bet range of
	/// GameInfo.roomGroup. Along the way it collects quick-join bets and a candidate invite table
	/// and sums the player counts of all tables, whether shown or not, into numberOnline.
	/// </summary>
	public void drawTable(){
		GameObject gameObject=null;	
		
		numberOnline=0;
			for(int i=0;i<listBanTrongPhong.Count;i++){	
				EsObject room = listBanTrongPhong[i];				
				
				// Key "4" is read as the table's player count; it is summed for every table before
				// the range filter, so the online label counts hidden tables too.
				numberOnline = numberOnline + room.getInteger("4",0);
				gameObject = null;
				
				

				
				// Group 0 shows every table. Groups 1 to 4 show bets of at most moneyStep1, above
				// moneyStep1 up to moneyStep2, above moneyStep2 up to moneyStep3, and above
				// moneyStep3. Example with thresholds 1000/10000/50000: a bet of 5000 is shown
				// only in group 2, and a bet of exactly 1000 only in group 1. Any other group
				// shows nothing.
				if(GameInfo.roomGroup==0){	
					gameObject = GameObject.Instantiate(gO_ItemClone) as GameObject;	
				}else if(GameInfo.roomGroup==1){										
					if(room.getInteger("b",0) <= moneyStep1){
						gameObject = GameObject.Instantiate(gO_ItemClone) as GameObject;
					}else{						
						gameObject = null;
					}
				}else if(GameInfo.roomGroup==2){					
					if(room.getInteger("b",0) > moneyStep1 && room.getInteger("b",0)<=moneyStep2){
						gameObject = GameObject.Instantiate(gO_ItemClone) as GameObject;
					}else{						
						gameObject = null;
					}
				}else if(GameInfo.roomGroup==3){					
					if(room.getInteger("b",0) > moneyStep2 && room.getInteger("b",0)<=moneyStep3){
						gameObject = GameObject.Instantiate(gO_ItemClone) as GameObject;
					}else{						
						gameObject = null;
					}
				}else if(GameInfo.roomGroup==4){
					
					if(room.getInteger("b",0) > moneyStep3){
						gameObject = GameObject.Instantiate(gO_ItemClone) as GameObject;
					}else{						
						gameObject = null;
					}
				}else{						
						gameObject = null;
				}
				
				
				
				// Tables outside the chosen range get no item and are also left out of the
				// quick-join lists and the invite candidate.
				if(gameObject != null){	
										
						int playerCount = room.getInteger("4",0);							
						string mLP = room.getString("83","0");
						int moneyBetting = room.getInteger("b",0);
						// A bet is added to the quick-join lists only once, only when the "83"
						// amount is not "0" and User.money is strictly greater than it, and only
						// when seats are free (player count below the key "13" capacity, default
						// 4). Example: money "5000", "83" "2000", bet 500 and 2 of 4 seats taken
						// adds 500 and the table's key "3" id.
						if(!listBetting.Contains(moneyBetting)){							
							if(System.Convert.ToInt64(User.money)>System.Convert.ToInt64(mLP)){
								if(!mLP.Equals("0")){
									if (playerCount < room.getInteger("13",4)){
									Debug.Log("moneyBetting"+moneyBetting+" numberPlayerInRoom"+playerCount);
									listBetting.Add(moneyBetting);
									listChild.Add(room.getInteger("3",0));
								}
							}
						}
					}
					
										// Poker shows the bet as half/full, e.g. 400 becomes
										// "200/" plus the formatted 400; any exception while
										// setting the Poker label is swallowed. Other games show
										// only the formatted bet.
										if(GameInfo.gameName.Equals("Poker")){
											try{
						((UILabel)gameObject.transform.GetChild(1).GetComponent<UILabel>()).text =  ""+(moneyBetting/2)+"/"+GameInfo.convertMoney(""+moneyBetting);
											}catch(System.Exception){	
											}
					}else{
						((UILabel)gameObject.transform.GetChild(1).GetComponent<UILabel>()).text =  GameInfo.convertMoney(""+moneyBetting);
					}
					((UILabel)gameObject.transform.GetChild(2).GetComponent<UILabel>()).text = playerCount+"/"+room.getInteger("13",4);
					((UILabel)gameObject.transform.GetChild(3).GetComponent<UILabel>()).text = GameInfo.convertMoney(""+mLP);
					((UISprite)gameObject.transform.GetChild(5).GetComponent<UISprite>()).fillAmount = (float)playerCount / (float)room.getInteger("13",4);
					((MyButtonData)gameObject.transform.GetChild(0).GetComponent<MyButtonData>()).ButtonIntValue = i;
					// The last shown table with at least one player and a free seat becomes
					// roomInvite, e.g. 3 of 4 seats qualifies but 0 of 4 and 4 of 4 do not.
					if(playerCount > 0 && playerCount < room.getInteger("13",4)){
						
						roomInvite = room;
						Debug.Log("dsdsdd "+moneyBetting);
					}
						gameObject.transform.parent = gridRoom.transform;					
						gameObject.transform.localScale = new Vector3(1,1,1);					
						// Each item's first child button calls onClickRoom, which reads the table
						// index set above as ButtonIntValue.
						EventDelegate.Add(gameObject.transform.GetChild(0).GetComponent<UIButton>().onClick,new EventDelegate.Callback(onClickRoom)); 
						((Object)gameObject).name = ((100000000+ room.getInteger("b",0)-room.getInteger("4",0)))+"";
				}						
			}
		
			// The line length is set to the count of all tables, shown or not, so every shown item
			// fits on one line of the grid.
			int widthgrid = listBanTrongPhong.Count;
			gridRoom.GetComponent<UIGrid>().maxPerLine = widthgrid;
			gridRoom.GetComponent<UIGrid>().repositionNow = true;
			
	}	
	
	/// <summary>
	/// Upper bounds of the bet groups used by drawTable; reloadGird sets them per game before each
	/// redraw.
	/// </summary>
	int moneyStep1=1000;
	int moneyStep2=10000;
	int moneyStep3=50000;
	int moneyStep4=100000;	 
	/// <summary>
	/// Clears the grid, sets the bet thresholds for GameInfo.gameName, redraws through drawTable
	/// and shows the online count. Object.Destroy takes effect only at the end of the frame, so the
	/// old items are still children while the new ones are added.
	/// </summary>
	void reloadGird(){
		if (gridRoom.transform.childCount > 0){			
			foreach (Transform go in gridRoom.transform){
				Object.Destroy (go.gameObject);				
			}
		}		
			
		if(GameInfo.gameName.Equals("TLMN_DemLa")|GameInfo.gameName.Equals("Đếm Lá SoLo")){	
			moneyStep1=1000;
			moneyStep2=10000;
			moneyStep3=50000;
			moneyStep4=100000;			
		}else if(GameInfo.gameName.Equals("Phom")|GameInfo.gameName.Equals("Phỏm SoLo")){		
			moneyStep1=1000;
			moneyStep2=10000;
			moneyStep3=50000;
			moneyStep4=100000;			
		}else if(GameInfo.gameName.Equals("Xóc Đĩa")){			
			moneyStep1=10;
			moneyStep2=5000;
			moneyStep3=50000;
			moneyStep4=100000;			
		}else if(GameInfo.gameName.Equals("Poker")){			
			moneyStep1=400;
			moneyStep2=1000;
			moneyStep3=10000;
			moneyStep4=100000;			
		}else if(GameInfo.gameName.Equals("ChinesePoker")){			
			moneyStep1=1000;
			moneyStep2=10000;
			moneyStep3=50000;
			moneyStep4=100000;			
		}else if(GameInfo.gameName.Equals("ThreeCards")){						
		}
		drawTable();
		((UILabel)goUserOnline.transform.GetChild(0).GetComponent<UILabel>()).text = (50+numberOnline)+"";

	}
	
	int numberOnline;
	public void hiddenAutoCrate(){
		goAutoCreateRoom.SetActive(false);
	}
	
	void Update () {
	
		
	}

	/// <summary>
	/// Waits one frame, then starts the news ticker, attaches the shared message, loading and
	/// top-up popups to this screen, wires the panels and shows any pending GameInfo.strReason once
	/// before clearing it so that it is not shown again.
	/// </summary>
	IEnumerator _didLoad () {
		yield return null;
		
		lbNotify.GetComponent<TweenPosition>().enabled= false;
		lbNotify.text = Save.strNotify;			
		lbNotify.GetComponent<TweenPosition>().PlayForward();
		
		
		PelviRexMess.instance.addTo(gameObject);
		PelviRexLoadView.instance.addTo(gameObject);
		PelviRexNapThe.instance.addTo(gameObject);
						
		inItUI();				
				
		if(!GameInfo.strReason.Equals(string.Empty)){
			PelviRexMess.instance.setText(GameInfo.strReason);
			GameInfo.strReason=string.Empty;	
		}
		PelviRexLoadView.instance.hiddenLoading();
		
		
	}
	/// <summary>
	/// Invite messages have the form "invite|bet|zoneId|roomId|sender", split on '|': part 1
	/// becomes the selected table name and parts 2 and 3 the zone and room for joinZoneNew, e.g.
	/// "invite|500|2|7|x" gives "500", 2 and 7. roomInvite is cleared first so that accepting joins
	/// the invited room and not the table drawTable found.
	/// </summary>
	void onPrivateMessageEvent(PrivateMessageEvent ev){
		roomInvite=null;
		if(ev.Message.Length >= 6 && ev.Message.Substring(0, 6).Equals("invite")){			
			if(listInvite!=null && !listInvite.Contains(ev.UserName)){
				listInvite.Add(ev.UserName);
				string[] msg = ev.Message.Split('|');
				GameInfo.name_banchoi_select = msg[1];
				zoneIDInvited = int.Parse(msg[2]);
				roomIDInvited = int.Parse(msg[3]);
				if(Save.isAutoInvite){
					((UILabel)go_moichoi.transform.GetChild(0).GetComponent<UILabel>()).text ="Bạn đã nhận được lời mời chơi từ "+msg[4];	
					go_moichoi.SetActive(true);
				}
			}
		}else{	//system message to all
			go_moichoi.SetActive(false);
			lbNotify.GetComponent<TweenPosition>().enabled= false;
			lbNotify.text = Save.strNotify;			
			lbNotify.GetComponent<TweenPosition>().PlayForward();
			// The string-name form of StopCoroutine only stops coroutines started by name, which
			// is why both calls use the name "onFinishNotify".
			StopCoroutine("onFinishNotify");
			StartCoroutine("onFinishNotify");
		}
		
	}
	/// <summary>
	/// Uses roomInvite when it is set, joining that child table inside the current zone and room;
	/// otherwise it joins the zone and room taken from the last private invite.
	/// </summary>
	public void confirmInviteFromPlayer(){
		enterGame=true;
		go_moichoi.SetActive(false);
		PelviRexLoadView.instance.showLoading();
		if(roomInvite!=null)childRoomID=roomInvite.getInteger("3",0);
		if(roomInvite!=null)goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinGameByChild(GameInfo.zoneID,GameInfo.roomID,roomInvite.getInteger("3",0)));
		else goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZoneNew(zoneIDInvited,roomIDInvited));
	}
	
	/// <summary>
	/// Replays the ticker once, 10 seconds after a system message.
	/// </summary>
	IEnumerator onFinishNotify () {
		yield return new WaitForSeconds(10);	
		lbNotify.GetComponent<TweenPosition>().enabled= false;
		lbNotify.text = Save.strNotify;	
		lbNotify.GetComponent<TweenPosition>().PlayForward();				
	}
	
	public void onClickSettings(){
		PelviRexSetting.instance.setShow(gameObject);
	}
	
		
	
	/// <summary>
	/// Hides the user and help panels and routes the buttons of the user, change-info and
	/// change-password panels to clickUIPanel, which tells them apart by their ButtonControllerVC
	/// value, then highlights the current group tab.
	/// </summary>
	public void inItUI(){
		gO_User.SetActive(false);		
		gO_Help.SetActive(false);
		EventDelegate.Add(gO_User.transform.GetChild(1).transform.GetChild(0).gameObject.GetComponent<UIButton>().onClick,new EventDelegate.Callback(clickUIPanel)); 		
		EventDelegate.Add(gO_User.transform.GetChild(1).transform.GetChild(1).gameObject.GetComponent<UIButton>().onClick,new EventDelegate.Callback(clickUIPanel)); 		
		EventDelegate.Add(gO_User.transform.GetChild(1).transform.GetChild(2).gameObject.GetComponent<UIButton>().onClick,new EventDelegate.Callback(clickUIPanel));		
		
		gO_ChangeInfo.SetActive(false);
		EventDelegate.Add(gO_ChangeInfo.transform.GetChild(3).GetComponent<UIButton>().onClick,new EventDelegate.Callback(clickUIPanel));
		
		gO_ChangePass.SetActive(false);
		EventDelegate.Add(gO_ChangePass.transform.GetChild(4).GetComponent<UIButton>().onClick,new EventDelegate.Callback(clickUIPanel));		
		
		selectedChannel(GameInfo.roomGroup);
	}
	public GameObject goSanh;
	public GameObject goBinhdan;
	public GameObject goThieugia;
	public GameObject goDaigia;
	public GameObject goVip;
	
	public GameObject scrollView;	
	public void SendExp () {
		Save.lastScene="SelectRoom";
		Application.LoadLevel("ExpLevel");
	}
	
			
	/// <summary>
	/// Value 0 requests the user info from the server and opens the change-info panel, 1 keeps the
	/// user panel open with a notice, and 2 opens the change-password panel; 3, 4 and other values
	/// do nothing.
	/// </summary>
	private void clickUIPanel(){
		int uiPanel = ((ButtonControllerVC)UIButton.current.gameObject.GetComponent<ButtonControllerVC>()).btValue;
		switch(uiPanel){
		case 0:
			PelviRexLoadView.instance.showLoading();
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getUserInfo());
			gO_User.SetActive(false);			
			gO_ChangeInfo.SetActive(true);
			gO_ChangePass.SetActive(false);
			break;
		case 1:
			gO_User.SetActive(true);			
			gO_ChangeInfo.SetActive(false);	
			gO_ChangePass.SetActive(false);
			PelviRexMess.instance.setText("Tính năng đang được hoàn thiện.");
			break;
		case 2:
			gO_User.SetActive(false);			
			gO_ChangeInfo.SetActive(false);	
			gO_ChangePass.SetActive(true);
			break;
		case 3://bang xep hang
			break;
		case 4://giai trinh
			break;
		default:
			break;
		}
	}
	public void SendBxh () {
		PelviRexMess.instance.setText("Tính năng này đang được hoàn thiện");
	}
	
	public void SendNhanThuong () {
	}
	
	public void SendDoiThuong () {
		Save.lastScene="SelectRoom";
		Application.LoadLevel("DoiThuong");
	}
	
	public void SendTinTuc () {
		isClickNews=true;
		Save.lastScene="SelectRoom";
		Application.LoadLevel("TinTuc");
	}
	
	/// <summary>
	/// Each tab handler stores its group in GameInfo.roomGroup, so the choice carries over to the
	/// next visit to this screen, and then highlights the tab and redraws the grid.
	/// </summary>
	public void clickSanh(){
		GameInfo.roomGroup=0;
		selectedChannel(GameInfo.roomGroup);
		reloadGird();
	} 
	public void clickBinhdan(){
		GameInfo.roomGroup=1;
		selectedChannel(GameInfo.roomGroup);
		reloadGird();
	} 
	public void clickThieugia(){
		GameInfo.roomGroup=2;
		selectedChannel(GameInfo.roomGroup);
		reloadGird();
	} 
	public void clickDaigia(){
		GameInfo.roomGroup=3;
		selectedChannel(GameInfo.roomGroup);
		reloadGird();
	} 
	public void clickVip(){
		GameInfo.roomGroup=4;
		selectedChannel(GameInfo.roomGroup);
		reloadGird();
	} 
	/// <summary>
	/// Gives the tab for the group the "on" sprite and the other four the "off" sprite; a value
	/// outside 0 to 4 changes nothing.
	/// </summary>
	private void selectedChannel(int type){
		switch(type){
		case 0:
			goSanh.GetComponent<UIButton>().normalSprite = "sg_bt_tab_on";
			goBinhdan.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
			goThieugia.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
			goDaigia.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
			goVip.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";		
			break;
		case 1:
			goSanh.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
			goBinhdan.GetComponent<UIButton>().normalSprite = "sg_bt_tab_on";
			goThieugia.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
			goDaigia.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
			goVip.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";		
			break;
		case 2:
			goSanh.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
			goBinhdan.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
			goThieugia.GetComponent<UIButton>().normalSprite = "sg_bt_tab_on";
			goDaigia.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
			goVip.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
			break;
		case 3:			
			goSanh.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
			goBinhdan.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
			goThieugia.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
			goDaigia.GetComponent<UIButton>().normalSprite = "sg_bt_tab_on";
			goVip.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
			break;
		case 4:
			goSanh.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
			goBinhdan.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
			goThieugia.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
			goDaigia.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
			goVip.GetComponent<UIButton>().normalSprite = "sg_bt_tab_on";
			break;
		
		
			
		default:
			break;
		}
	}
	
	public void clickUserInfo(){
		Util.Log("CLICK clickUserInfo ");
		Application.LoadLevelAsync("TTCN");
	}
	
	public void sendGetUserInfo () {
		PelviRexLoadView.instance.showLoading();
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getUserInfo());
	}
	
	public void clickHelp(){
		Util.Log("clickHelp ");
		gO_Help.SetActive(true);
	}
	
	public void clickNapthe(){
		Util.Log("CLICK VAO NAP THE");		
		go_hetTien.SetActive(false);
		PelviRexNapThe.instance.setShow();
	}
	
	
	bool enterGame;
	private List<Player> arrPlayer;
	/// <summary>
	/// The clicked button's ButtonIntValue is the table's index from drawTable, and the join uses
	/// that table's key "3" child id within the current zone and room.
	/// </summary>
	public void onClickRoom(){
		enterGame=true;
		int index = ((MyButtonData)UIButton.current.gameObject.GetComponent<MyButtonData>()).ButtonIntValue;
		EsObject room = GameInfo.listBanTrongPhong[index];
		PelviRexLoadView.instance.showLoading();
		childRoomID=room.getInteger("3",0);
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinGameByChild(GameInfo.zoneID,GameInfo.roomID,childRoomID));
			GameInfo.name_banchoi_select = room.getInteger("b",0)+"";			
	}
	
	private void onLeveRoom(LeaveRoomEvent ev){
		Util.Log("RUN ON LEAVE ROOM ");
		if(isThoat){
			Util.Log("RUN ON LEAVE ROOM 1 ");
			isThoat=false;
			Application.LoadLevel("SelectZone");
		}						
	}
	public void outPhong(){
		Util.Log("SEND OUT ROOM ");
		isThoat=true;
		PelviRexLoadView.instance.showLoading();
		
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.quitRoom(GameInfo.zoneID, GameInfo.roomID));
	}
	
	/// <summary>
	/// Looks the clicked button's index up in GameInfo.arrPhong and shows the loading view only
	/// when that entry's "406" value is 1; it sends no request.
	/// </summary>
	public void chonPhong1(){
		int index = ((MyButtonData)UIButton.current.gameObject.GetComponent<MyButtonData>()).ButtonIntValue;
		EsObject room = GameInfo.arrPhong[index];
		Util.Log("wtf "+room.ToString()+GameInfo.roomID.ToString()+GameInfo.zoneID.ToString()+GameInfo.name_plugin_select.ToString());
		if(room.getInteger("406") == 1){
			PelviRexLoadView.instance.showLoading();
		}
	}
	
	IEnumerator _loadScene(string name){
		Application.LoadLevel(name);
		yield return new WaitForFixedUpdate();
	}
	
	/// <summary>
	/// cmd 4 is handled as an error for every plugin. Otherwise the plugin name selects the branch:
	/// NodePlugin handles joins, player and table updates and money; CashoutPlugin,
	/// GetCashoutItemsPlugin and NewsPlugin pass on to their handlers; UpdateUserInfoPlugin fills
	/// or closes the profile panels. Only the NodePlugin and CashoutPlugin checks need an exact
	/// name; the other three match on a part of the name.
	/// </summary>
	void onPluginMessageEvent(PluginMessageEvent ev){
		
		Debug.Log("onPluginMessageEvent======== ROOM "+ev.Parameters.ToString());
		EsObject esob = ev.Parameters;
		int cmd = esob.getInteger("cmd",0);
		
		string pluginName = ev.PluginName;
		
		if(cmd==4){
			// Clearing enterGame after an error lets table updates rebuild the grid again.
			enterGame=false;
			onError(ev);
		}else if(pluginName.Equals("NodePlugin")){					
					switch (cmd)
            		{ 
						case 0: break;
						case 5: break;
					// Join reply: records the bet, the bet range and the banker flag, maps state
					// "16" to a text, then hands the event to the loader for the current game
					// name. Poker, ChinesePoker, ThreeCards and Lieng have no branch here and are
					// loaded by their own cmds below.
					case 13:
						
						GameInfo.minbet = ev.Parameters.getInteger("b");
						GameInfo.betMoney = ev.Parameters.getInteger("b");
						
						GameInfo.rangeBetting = ev.Parameters.getIntegerArray("88",null);
						GameInfo.hasBanker=ev.Parameters.getBoolean("58",false);		
						
				int gameState = ev.Parameters.getInteger("16",0);	
				switch(gameState)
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
							GameInfo.gameState = "Chuẩn bị chia bài.";							
							break;
						case 7:
							GameInfo.gameState = "Chia bài";
							break;
						case 8:										
							GameInfo.gameState = "Xóc đĩa";							
							break;
						case 9:
							GameInfo.gameState = "Thời gian nhận đặt cược";
							break;
						case 10:
							GameInfo.gameState = "Không nhận đặt cược nữa";
							break;
						case 11:
							GameInfo.gameState = "Mở đĩa";
							break;
						case 12:										
							GameInfo.gameState = "Úp đĩa";							
							break;
						default:		
							GameInfo.gameState = string.Empty;
							break;
					}		
								
								
						
						if(GameInfo.gameName.Equals("TLMN_DemLa")){
							onListPlayerTLMN(ev);
						}else if(GameInfo.gameName.Equals("Phom")){
							Util.Log("RUN ROOM PHOM");
							onListPlayerPhom(ev);
						}else if(GameInfo.gameName.Equals("Xóc Đĩa")){
							Util.Log("RUN ROOM Xoc Dia");
							onListPlayerXocDia(ev);
						}else if(GameInfo.gameName.Equals("Đếm Lá SoLo")){
							onListPlayerTLMN(ev);
						}else if(GameInfo.gameName.Equals("Phỏm SoLo")){
							Util.Log("RUN ROOM PHOM");
							onListPlayerPhom(ev);
						}
						
					break;

					// Removes the first player with the given uuid; breaking right after Remove
					// keeps the foreach from continuing over a changed list, which would throw.
					// With a null GameInfo.arrPlayer an empty list is walked and nothing happens.
					case 14:
						Util.Log("XOA NGUOI TU NGOAI ROOM");
						EsObject ob = ev.Parameters;						
						string uuid = ob.getString("5",string.Empty);						
						
						foreach(Player temp in GameInfo.arrPlayer ?? new List<Player>()){	
							if(temp.uuid.Equals(uuid)){
								GameInfo.arrPlayer.Remove(temp);
								break;
							}
						}						
						break;
					
					// Adds a player with the default avatar and, when key "9" is missing, position
					// 4; a null player list is replaced by a new one before adding.
					case 15:
						Util.Log("ADD THEM NGUOI TU NGOAI ROOM");
						EsObject ob2 = ev.Parameters;
						Player p2 = new Player();
						p2.uuid=ob2.getString("5",string.Empty);
						p2.userName= ob2.getString("u",string.Empty);
						p2.money = ob2.getString("6",string.Empty);
						p2.position = ob2.getInteger("9",4);
						p2.isOwner = ob2.getBoolean("11",false);
						p2.avatar = "sg_avata";
						arrPlayer = GameInfo.arrPlayer ?? new List<Player>();
						arrPlayer.Add(p2);
						GameInfo.arrPlayer = arrPlayer;						
					break;
					
					// The deal-card event is stored for the game scene to read after it loads.
					case 20:
							Util.Log("CHIA BAI");	
							PelviRexLoadView.instance.hiddenLoading();
						GameInfo.evInforDealCard = ev;
						break;	
						
					// While a join is pending (enterGame), changes to the table list are ignored
					// and the grid is not rebuilt.
					case 29: 
						if(!enterGame)updateRoom(ev,29);
						 break; 
					case 31:
						 if(!enterGame)updateRoom(ev,31);
						  break;	
					case 32:
						Util.Log("XOA BAN");
						if(!enterGame)updateRoom(ev,32);
						break;
						
					case 111:
						Util.Log("RUN 111 ROOM 111 ");
						if(GameInfo.gameName.Equals("Poker")){
							Util.Log("RUN ROOM POKER 111 ");
							onListPlayerPocker(ev,111);
						}else if(GameInfo.gameName.Equals("ChinesePoker")){
							Util.Log("RUN ROOM Maubinh 111 ");
							onListPlayerMauBinh(ev,111);
						}
						break;
					case 114:
						if(GameInfo.gameName.Equals("Poker")){
							Util.Log("RUN ROOM POCKER 114");
							onListPlayerPocker(ev,114);
						}
						break;
					
					case 203:
						if(GameInfo.gameName.Equals("ChinesePoker")){
							Util.Log("RUN ROOM BINH 203");
							onListPlayerMauBinh(ev,203);
						}
						break;
					case 902:
						if(GameInfo.gameName.Equals("ThreeCards")){
							Util.Log("RUN ROOM BA CAY 902");
							onListPlayerBaCay(ev,902);
						}
						break;
					
					case 901:
						if(GameInfo.gameName.Equals("ThreeCards")){
							Util.Log("RUN ROOM BA CAY 901");
							onListPlayerBaCay(ev,901);
						}
						break;
					
					
					//LIENG
						case 951:
						if(GameInfo.gameName.Equals("Lieng")){
							Util.Log("RUN ROOM GAME_LIENG 951");
							onListPlayerLieng(ev,951);
						}
						break;
					case 954:
						if(GameInfo.gameName.Equals("Lieng")){
							Util.Log("RUN ROOM GAME_LIENG 954");
							onListPlayerLieng(ev,954);
						}
						break;	
						
					// Only User.money changes here; LateUpdate redraws the money label every
					// frame, so the new amount shows on the next frame.
					case 47:
						User.money = ev.Parameters.getString("6",string.Empty);
						break;
					case 48:						
						PelviRexLoadView.instance.hiddenLoading();
						PelviRexMess.instance.setText("Bạn không đủ tiền để tham gia phòng.");		
						break;
					
					default:
						break;
				
						
					}
					
									
		}else if(pluginName.Equals("CashoutPlugin")){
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
		}else if(pluginName.Contains("GetCashoutItemsPlugin")){
			OnDoiThuong(ev);											
		}else if(pluginName.Contains("NewsPlugin")){
			OnTinTuc(ev);						
		}else if(pluginName.Contains("UpdateUserInfoPlugin")){
			PelviRexLoadView.instance.hiddenLoading();
			// cmd 507 fills three inputs of the change-info panel from keys "35", "32" and "36";
			// cmds 508 and 509 count as success only when "62" is above 0, and on success close
			// their panel and show the user panel again.
			if(cmd==507){
				((UIInput)gO_ChangeInfo.transform.GetChild(5).GetComponent<UIInput>()).value = esob.getString("35",string.Empty);
				((UIInput)gO_ChangeInfo.transform.GetChild(6).GetComponent<UIInput>()).value = esob.getString("32",string.Empty);
				((UIInput)gO_ChangeInfo.transform.GetChild(7).GetComponent<UIInput>()).value = esob.getString("36",string.Empty);
				
			}else if(cmd==508){
				if(esob.getInteger("62",0) > 0){
				PelviRexMess.instance.setText("Cập nhật thông tin thành công.");
				gO_ChangeInfo.SetActive(false);			
				gO_User.SetActive(true);					
				}
			}else if(cmd==509){
				if(esob.getInteger("62",0) > 0){
				PelviRexMess.instance.setText("Cập nhật mật khẩu thành công.");
				((UIInput)gO_ChangePass.transform.GetChild(3).GetComponent<UIInput>()).value = string.Empty;
				((UIInput)gO_ChangePass.transform.GetChild(6).GetComponent<UIInput>()).value = string.Empty;
				((UIInput)gO_ChangePass.transform.GetChild(7).GetComponent<UIInput>()).value = string.Empty;
				gO_ChangePass.SetActive(false);			
				gO_User.SetActive(true);					
				}
			}		
							
		}
				
	}
	
	/// <summary>
	/// Hides the loading view and shows the text for error code "ec"; codes without a case,
	/// including a missing code read as 0, only hide the loading view.
	/// </summary>
	void onError(PluginMessageEvent ev){
		PelviRexLoadView.instance.hiddenLoading();
		int err = ev.Parameters.getInteger("ec",0);
		switch (err){
		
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
						
		
				
				case 80:
            	PelviRexMess.instance.setText("Nạp thẻ không thành công");
				break;
				case 81:
					PelviRexMess.instance.setText("Không đủ tiền để vào bàn.");
				break;
				case 82:
				PelviRexMess.instance.setText("Bàn chơi đã đầy.");
				break;
		
						default:
							break;
		}
	}
	public void OnNhanThuong(PluginMessageEvent ev){
		Util.Log("RUN ON OnNhanThuong 1");
		Util.Log("RUN ON CHANEL 2");
	}
	
	public void OnDoiThuong(PluginMessageEvent ev){
		Util.Log("RUN ON OnDoiThuong 1");
		Util.Log("RUN ON CHANEL 2");
	}
	
	/// <summary>
	/// Only cmd 505 with type "27" equal to 4 is used: the first item's key "75" becomes
	/// Save.strNotify and starts the ticker, so later replays in onPrivateMessageEvent and
	/// onFinishNotify show this text. An empty or missing list leaves the ticker unchanged.
	/// </summary>
	public void OnTinTuc(PluginMessageEvent ev){
		Util.Log("RUN ON OnTinTuc 1");
		int messType = ev.Parameters.getInteger("27",0);
		if(ev.Parameters.getInteger("cmd",0) == 505){
			PelviRexLoadView.instance.hiddenLoading();
		if(messType==4){
			Util.Log("NHAN BAN THONG BAO");
			EsObject[] listNew = ev.Parameters.getEsObjectArray("72",null);
			if(listNew!=null){
				if(listNew.Length >0){
					Util.Log("NHAN BAN THONG BAO 1 ");
					Save.strNotify = listNew[0].getString("75",string.Empty);
					lbNotify.GetComponent<TweenPosition>().enabled= false;
					lbNotify.text = Save.strNotify;
					lbNotify.GetComponent<TweenPosition>().PlayForward();
					Util.Log("NHAN BAN THONG BAO 2 "+Save.strNotify);
				}
			}
			
		}		
		}
	}
	/// <summary>
	/// 777 serves as the "key missing" default for "300"; only 305 has an effect, calling
	/// onCoBanBiHuy.
	/// </summary>
	void handleOnChannel(PluginMessageEvent ev){
		
		
				if(ev.Parameters.getInteger("300",777)!=777){
				int cmd = ev.Parameters.getInteger("300");			
				
				switch(cmd){
				
				case 304:
					break;
					
				case 305:
					onCoBanBiHuy(ev);
					break;
					default: break;
				
				
				}
					
				}
		
		
		
	}
	/// <summary>
	/// When the event carries a "data" object, removes the table whose key "3" matches the event's
	/// key "3" and rebuilds the grid.
	/// </summary>
	void onCoBanBiHuy(PluginMessageEvent ev){
		
				EsObject ob = ev.Parameters.getEsObject("data",null);
		if(ob!=null){
			for(int i=0;i < listBanTrongPhong.Count;i++){
				EsObject phong = listBanTrongPhong[i];
				int cmd = ev.Parameters.getInteger("3");
				if(phong.getInteger ("3")== cmd)
				{
					listBanTrongPhong.Remove(phong);			
					break;
				}
			}
			
			// The loop ends only because NGUITools.Destroy takes each child out of the grid at
			// once; with plain Object.Destroy the child count would not fall until the end of the
			// frame.
			while(gridRoom.transform.childCount>0) {
				NGUITools.Destroy(gridRoom.transform.GetChild(0).gameObject);
			}
				reloadGird();	
		}
		
	}
	
	
	/// <summary>
	/// Type 29 copies a new player count "4" onto the table with the same key "3", type 32 removes
	/// that table, and type 31 appends the "data" table; the grid is then rebuilt in every case.
	/// </summary>
	void updateRoom(PluginMessageEvent ev, int type){

		
		if(type==29){
			int cmd = ev.Parameters.getInteger("3",0);
				for(int i=0;i < listBanTrongPhong.Count;i++){
					EsObject room = listBanTrongPhong[i];
					if(room.getInteger ("3") == cmd){
						room.setInteger("4",ev.Parameters.getInteger("4",0));
						listBanTrongPhong[i] = room;
						break;
					}
				}	
		}else if(type==32){
			Util.Log("XOA BAN NHE");
			int cmd = ev.Parameters.getInteger("3");
				
			
				for(int i=0;i < listBanTrongPhong.Count;i++){
					EsObject room = listBanTrongPhong[i];
					if(room.getInteger ("3") == cmd){
						listBanTrongPhong.Remove(room);			
						break;
					}
				}
		}else if(type==31){
			EsObject room = ev.Parameters.getEsObject("data",null);
			listBanTrongPhong.Add(room);
		}
		while(gridRoom.transform.childCount>0) {
			NGUITools.Destroy(gridRoom.transform.GetChild(0).gameObject);
		}
		reloadGird();
	}
			
	/// <summary>
	/// Builds the player list from array "18" (an empty list when the array is missing), stores it
	/// in GameInfo.arrPlayer, sends a ping for the current zone and room, and loads the Phom scene
	/// through _loadScene.
	/// </summary>
	public void onListPlayerPhom(PluginMessageEvent ev){
		isPush = true;
		Util.Log("load vao game PHOM nao");
		EsObject[] arrObPlayers = ev.Parameters.getEsObjectArray("18",null);
		arrPlayer = new List<Player>();
		if(arrObPlayers!=null){
			for(int i=0;i<arrObPlayers.Length;i++){
				EsObject obPlayer = arrObPlayers[i];
				Player p = new Player();
				p.uuid=obPlayer.getString("5",string.Empty);
				p.userName= obPlayer.getString("u",string.Empty);
				p.money = obPlayer.getString("6",string.Empty);
				p.position = obPlayer.getInteger("9",0);
				p.isOwner = obPlayer.getBoolean("11",false);
				arrPlayer.Add(p);
			}
		}
		GameInfo.arrPlayer = arrPlayer;
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.pingPong(GameInfo.zoneID,GameInfo.roomID));
		
		StartCoroutine(_loadScene("Phom"));
	}
	
	/// <summary>
	/// Type 902 adds the single player "p" to the existing GameInfo.arrPlayer and loads BaCay,
	/// leaving the state text empty because state stays 0. Type 901 replaces the list with the
	/// playing players "pP" followed by the waiting players "wP", sets the bet and state and stays
	/// on this screen. Example: two in "pP" and one in "wP" give a list of three with the waiting
	/// player last.
	/// </summary>
	public void onListPlayerBaCay(PluginMessageEvent ev,int type){
		isPush = true;
		
		int state = 0;
		Util.Log("load vao game BaCay");
		EsObject esob = ev.Parameters;
		arrPlayer = new List<Player>();
		if(type == 902){
			EsObject obPlayer = esob.getEsObject("p",null);	
			Player p = new Player();
				p.uuid=obPlayer.getString("5",string.Empty);
				p.userName= obPlayer.getString("u",string.Empty);
				p.money = obPlayer.getString("6",string.Empty);
				p.position = obPlayer.getInteger("9",0);
				arrPlayer.Add(p);
				
				if(GameInfo.arrPlayer==null)GameInfo.arrPlayer = new List<Player>();
				GameInfo.arrPlayer.Add(p);
				goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.pingPong(GameInfo.zoneID,GameInfo.roomID));
				
				Application.LoadLevel("BaCay");		
		}else if(type == 901){	
					Util.Log("load vao game BaCay 901");
					GameInfo.betMoney = esob.getInteger("b",0);
					state = esob.getInteger("16",0);
		
					EsObject[] arrOnPlay = ev.Parameters.getEsObjectArray("pP",null);							
					arrPlayer.Clear();					
						if(arrOnPlay!=null){
							for(int i=0;i<arrOnPlay.Length;i++){
								EsObject obPlayer = arrOnPlay[i];
								Player p = new Player();
								p.uuid=obPlayer.getString("5",string.Empty);
								p.userName= obPlayer.getString("u",string.Empty);
								p.money = obPlayer.getString("6",string.Empty);
								p.position = obPlayer.getInteger("9",0);
								arrPlayer.Add(p);
							}
						}
						
						EsObject[] arrWait = ev.Parameters.getEsObjectArray("wP",null);
						
						if(arrWait!=null){
							for(int i=0;i<arrWait.Length;i++){
								EsObject obPlayer = arrWait[i];
								Player p = new Player();
								p.uuid=obPlayer.getString("5",string.Empty);								
								p.userName= obPlayer.getString("u",string.Empty);
								p.money = obPlayer.getString("6",string.Empty);
								p.position = obPlayer.getInteger("9",0);
								arrPlayer.Add(p);
							}
						}
						
						GameInfo.arrPlayer = arrPlayer;
						
					Util.Log("MANG NGOAI ROOM GAME "+GameInfo.arrPlayer.Count);
		}
						// Same state texts as the join reply, plus 13; a state without a case
						// gives an empty text.
						switch(state)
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
							GameInfo.gameState = "Chuẩn bị chia bài.";							
							break;
						case 7:
							GameInfo.gameState = "Chia bài";
							break;
						case 8:										
							GameInfo.gameState = "Xóc đĩa";							
							break;
						case 9:
							GameInfo.gameState = "Thời gian nhận đặt cược";
							break;
						case 10:
							GameInfo.gameState = "Không nhận đặt cược nữa";
							break;
						case 11:
							GameInfo.gameState = "Mở đĩa";
							break;
						case 12:										
							GameInfo.gameState = "Úp đĩa";							
							break;
							case 13:
							GameInfo.gameState = "Đang xếp";							
							break;
						default:		
							GameInfo.gameState = string.Empty;
							break;
		
					}							
	}
	
	/// <summary>
	/// Type 111 changes no players and, with state 0, leaves an empty state text. Type 114 reads
	/// the full table snapshot: community cards, turn timers, the current player from "cP", bets
	/// and limits from the "gD" object, then players from "ps" followed by waiting players from
	/// "wP", before pinging and loading the Pocker scene.
	/// </summary>
	public void onListPlayerPocker(PluginMessageEvent ev,int type){
		isPush = true;		
		int state = 0;
		Util.Log("load vao game POCKER");
		EsObject esob = ev.Parameters;
		
		arrPlayer = new List<Player>();
		if(type == 111) {					
			
		}else if(type == 114) {			
				state = esob.getInteger("16",0);				

				GameInfo.communityCards = esob.getIntegerArray("cCs",null);
				GameInfo.remainingTime = esob.getInteger("rmT",0);
				GameInfo.totalTime = esob.getInteger("tT",0);
				if(esob.getEsObject("cP",null)!=null){
				GameInfo.uuidCurrent = esob.getEsObject("cP").getString("5",string.Empty);
					Debug.Log("coooooooooooooooooooooo "+GameInfo.uuidCurrent +"va"+GameInfo.remainingTime);
				}
				
				EsObject ob = esob.getEsObject("gD",null);					
				GameInfo.minbet = ob.getInteger("b",0);	
				GameInfo.betMoney = ob.getInteger("b",0);
				GameInfo.minMoney = ob.getString("mM",string.Empty);
				GameInfo.maxMoney = ob.getString("MM",string.Empty);
				
				arrPlayer.Clear();
				EsObject[] arrOnPlay = ev.Parameters.getEsObjectArray("ps",null);	
				if(arrOnPlay!=null){														
						for(int i=0;i<arrOnPlay.Length;i++){
							EsObject obPlayer = arrOnPlay[i];
							Player p = new Player();
							p.uuid=obPlayer.getString("5",string.Empty);
							p.userName= obPlayer.getString("u",string.Empty);
							p.money = obPlayer.getString("6",string.Empty);
							p.moneyUseInGame = obPlayer.getString("mU",string.Empty);
							p.position = obPlayer.getInteger("9",0);
							p.currentBet = obPlayer.getString("cB",string.Empty);
							p.isOwner = obPlayer.getBoolean("11",false);
							// Only players from "ps" get a converted action text and the card
							// flag; waiting players keep their defaults.
							p.stringState = convertGameState(obPlayer.getString("16",string.Empty));
							p.isHaveCardPoker = true;
							arrPlayer.Add(p);
						}
				}
				EsObject[] arrWaitPlayer = ev.Parameters.getEsObjectArray("wP",null);
				if(arrWaitPlayer!=null){
						for(int i=0;i<arrWaitPlayer.Length;i++){
							EsObject obPlayer = arrWaitPlayer[i];
							Player p = new Player();
							p.uuid=obPlayer.getString("5",string.Empty);
							p.userName= obPlayer.getString("u",string.Empty);
							p.money = obPlayer.getString("6",string.Empty);
							p.moneyUseInGame = obPlayer.getString("mU",string.Empty);
							p.position = obPlayer.getInteger("9",0);
							p.currentBet = obPlayer.getString("cB",string.Empty);
							p.isOwner = obPlayer.getBoolean("11",false);
							arrPlayer.Add(p);
						}
				}
				GameInfo.arrPlayer = arrPlayer;			
				
				goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.pingPong(GameInfo.zoneID,GameInfo.roomID));	
				Application.LoadLevel("Pocker");
		}	
			
					
					// This map stops at 11, so states 12 and 13 give an empty text here, while the
					// other loaders name them.
					switch(state)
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
							GameInfo.gameState = "Chuẩn bị chia bài.";							
							break;
						case 7:
							GameInfo.gameState = "Chia bài";
							break;
						case 8:										
							GameInfo.gameState = "Xóc đĩa";							
							break;
						case 9:
							GameInfo.gameState = "Thời gian nhận đặt cược";
							break;
						case 10:
							GameInfo.gameState = "Không nhận đặt cược nữa";
							break;
						case 11:
							GameInfo.gameState = "Mở đĩa";
							break;
						default:		
							GameInfo.gameState = string.Empty;
							break;
		
					}
		
	}
	
	
	/// <summary>
	/// Maps a player action code "1" to "8" to its text, e.g. "6" gives "Bỏ Bài"; any other string,
	/// including an empty one, is returned unchanged.
	/// </summary>
	public string  convertGameState(string me){
		string  tempState= string.Empty;
		if(me.Equals("7")){		
				tempState = "Xem Bài";
		}else if(me.Equals("8")){
				tempState = "quitGame";	
		}else if(me.Equals("6")){
				tempState = "Bỏ Bài";
		}else if(me.Equals("5")){
				tempState = "allIn";
		}else if(me.Equals("4")){
				tempState = "Thêm cược";
		}else if(me.Equals("3")){
				tempState = "Theo";
		}else if(me.Equals("2")){
				tempState = "bigBlind";
		}else if(me.Equals("1")){
				tempState = "smallBlind";
		}else{
				tempState = me;
			}			
		return tempState;
					
		
	}
	
	/// <summary>
	/// Type 111 adds the single player "p" to GameInfo.arrPlayer, pings and loads the Binh scene.
	/// Type 203 replaces the list with "pP" players marked as playing followed by "wP" players
	/// marked as waiting, sets the state and stays on this screen.
	/// </summary>
	public void onListPlayerMauBinh(PluginMessageEvent ev,int type){
		isPush = true;		
		int state = 0;
		Util.Log("load vao game MauBinh");
		EsObject esob = ev.Parameters;
		
		arrPlayer = new List<Player>();
		
		if(type == 111) {					
			Util.Log("load vao game MauBinh111");
			EsObject ob = esob.getEsObject("p");
			Player p = new Player();
			p.uuid=ob.getString("5",string.Empty);
			p.userName= ob.getString("u",string.Empty);
			p.money = ob.getString("6",string.Empty);
			p.position = ob.getInteger("9",0);
			p.currentBet = ob.getString("cB",string.Empty);
			p.isOwner = ob.getBoolean("11",false);
			arrPlayer.Add(p);
			if(GameInfo.arrPlayer==null)GameInfo.arrPlayer = new List<Player>();
			GameInfo.arrPlayer.Add(p);
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.pingPong(GameInfo.zoneID, GameInfo.roomID));
			Application.LoadLevel("Binh");
		}else if(type == 203) {			
				Util.Log("load vao game MauBinh203");
				state = esob.getInteger("16",0);								
				EsObject[] arrOnPlay = ev.Parameters.getEsObjectArray("pP",null);							
				arrPlayer.Clear();
				if(arrOnPlay!=null){
					for(int i=0;i<arrOnPlay.Length;i++){
						EsObject ob = arrOnPlay[i];
						Player p = new Player();
						p.uuid=ob.getString("5",string.Empty);
						p.userName= ob.getString("u",string.Empty);
						p.money = ob.getString("6",string.Empty);
						p.position = ob.getInteger("9",0);
						p.currentBet = ob.getString("cB",string.Empty);
						p.isOwner = ob.getBoolean("11",false);
						p.isPlayingPlayer = true;
						arrPlayer.Add(p);
					}
				}
				EsObject[] arrWaitPlayer = ev.Parameters.getEsObjectArray("wP",null);
				if(arrWaitPlayer!=null){
					for(int i=0;i<arrWaitPlayer.Length;i++){
						EsObject ob = arrWaitPlayer[i];
						Player p = new Player();
						p.uuid=ob.getString("5",string.Empty);
						p.userName= ob.getString("u",string.Empty);
						p.money = ob.getString("6",string.Empty);
						p.position = ob.getInteger("9",0);
						p.currentBet = ob.getString("cB",string.Empty);
						p.isOwner = ob.getBoolean("11",false);
						p.isPlayingPlayer = false;
						arrPlayer.Add(p);
					}
				}
				GameInfo.arrPlayer = arrPlayer;
				Util.Log("MANG NGOAI ROOM GAME "+GameInfo.arrPlayer.Count);						
		}				
								switch(state)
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
							GameInfo.gameState = "Chuẩn bị chia bài.";							
							break;
						case 7:
							GameInfo.gameState = "Chia bài";
							break;
						case 8:										
							GameInfo.gameState = "Xóc đĩa";							
							break;
						case 9:
							GameInfo.gameState = "Thời gian nhận đặt cược";
							break;
						case 10:
							GameInfo.gameState = "Không nhận đặt cược nữa";
							break;
						case 11:
							GameInfo.gameState = "Mở đĩa";
							break;
						case 12:										
							GameInfo.gameState = "Úp đĩa";							
							break;
							case 13:
							GameInfo.gameState = "Đang xếp";							
							break;
						default:		
							GameInfo.gameState = string.Empty;
							break;
		
					}		
	}
	
	/// <summary>
	/// Loads the XocDia scene at once without building a player list.
	/// </summary>
	public void onListPlayerXocDia(PluginMessageEvent ev){
		isPush = true;
		Util.Log("load vao game XocDia");
		Application.LoadLevel("XocDia");
	}
	/// <summary>
	/// Redrawing the money label every frame keeps it current after cmd 47 or any other change to
	/// User.money.
	/// </summary>
	void LateUpdate () {
		lblMoney.text = GameInfo.convertMoney(User.money);
		
	}
	
	
	
	/// <summary>
	/// Same player parsing as onListPlayerPhom, and additionally passes the child table id from the
	/// join request to GameInfo.childIdRoom before pinging and loading TlmnDemLa.
	/// </summary>
	public void onListPlayerTLMN(PluginMessageEvent ev){
		isPush = true;
		Util.Log("load vao game tien len nao");
		EsObject[] arrObPlayers = ev.Parameters.getEsObjectArray("18",null);
		
		arrPlayer = new List<Player>();
		if(arrObPlayers!=null){
			for(int i=0;i<arrObPlayers.Length;i++){
				EsObject obPlayer = arrObPlayers[i];
				Player p = new Player();
				p.uuid=obPlayer.getString("5",string.Empty);
				p.userName= obPlayer.getString("u",string.Empty);
				p.money = obPlayer.getString("6",string.Empty);
				p.position = obPlayer.getInteger("9",0);
				p.isOwner = obPlayer.getBoolean("11",false);
				arrPlayer.Add(p);
			}
		}
		GameInfo.arrPlayer = arrPlayer;
		GameInfo.childIdRoom = childRoomID;
		
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.pingPong(GameInfo.zoneID,GameInfo.roomID));
			Application.LoadLevel("TlmnDemLa");
		
	}
	
	/// <summary>
	/// Type 954 adds the single player "p" and loads Lieng. Type 951 reads the bet, state, turn
	/// timers and current player, then rebuilds the list from "ps" followed by "wP" without
	/// changing scene.
	/// </summary>
	public void onListPlayerLieng(PluginMessageEvent ev,int type){
		isPush = true;
		
		int state = 0;
		Util.Log("load vao game LIENG");
		EsObject esob = ev.Parameters;
		arrPlayer = new List<Player>();
		if(type == 954){
			EsObject obPlayer = esob.getEsObject("p",null);	
			Player p = new Player();
				p.uuid=obPlayer.getString("5",string.Empty);
				p.userName= obPlayer.getString("u",string.Empty);
				p.money = obPlayer.getString("6",string.Empty);
				p.position = obPlayer.getInteger("9",0);
				arrPlayer.Add(p);
				
				if(GameInfo.arrPlayer==null)GameInfo.arrPlayer = new List<Player>();
				GameInfo.arrPlayer.Add(p);
				goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.pingPong(GameInfo.zoneID,GameInfo.roomID));
				
				Application.LoadLevel("Lieng");				
		}else if(type == 951){	
					Util.Log("load vao game LIENG 951");
					GameInfo.betMoney = esob.getInteger("b",0);
					state = esob.getInteger("16",0);
					GameInfo.remainingTime = esob.getInteger("rmT",0);
					GameInfo.totalTime = esob.getInteger("tT",0);
					if(esob.getEsObject("cP",null)!=null){
					GameInfo.uuidCurrent = esob.getEsObject("cP").getString("5",string.Empty);
						Debug.Log("coooooooooooooooooooooo "+GameInfo.uuidCurrent +"va"+GameInfo.remainingTime);
					}
				EsObject[] arrOnPlay = ev.Parameters.getEsObjectArray("ps",null);							
					arrPlayer.Clear();					
						if(arrOnPlay!=null){
							for(int i=0;i<arrOnPlay.Length;i++){
								EsObject obPlayer = arrOnPlay[i];
								Player p = new Player();
								p.uuid=obPlayer.getString("5",string.Empty);
								p.userName= obPlayer.getString("u",string.Empty);
								p.money = obPlayer.getString("6",string.Empty);
								p.position = obPlayer.getInteger("9",0);
								arrPlayer.Add(p);
							}
						}
						
						EsObject[] arrWait = ev.Parameters.getEsObjectArray("wP",null);
						
						if(arrWait!=null){
							for(int i=0;i<arrWait.Length;i++){
								EsObject obPlayer = arrWait[i];
								Player p = new Player();
								p.uuid=obPlayer.getString("5",string.Empty);								
								p.userName= obPlayer.getString("u",string.Empty);
								p.money = obPlayer.getString("6",string.Empty);
								p.position = obPlayer.getInteger("9",0);
								arrPlayer.Add(p);
							}
						}
						
						GameInfo.arrPlayer = arrPlayer;
						
					Util.Log("MANG NGOAI ROOM GAME "+GameInfo.arrPlayer.Count);					
		}
						switch(state)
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
							GameInfo.gameState = "Chuẩn bị chia bài.";							
							break;
						case 7:
							GameInfo.gameState = "Chia bài";
							break;
						case 8:										
							GameInfo.gameState = "Xóc đĩa";							
							break;
						case 9:
							GameInfo.gameState = "Thời gian nhận đặt cược";
							break;
						case 10:
							GameInfo.gameState = "Không nhận đặt cược nữa";
							break;
						case 11:
							GameInfo.gameState = "Mở đĩa";
							break;
						case 12:										
							GameInfo.gameState = "Úp đĩa";							
							break;
							case 13:
							GameInfo.gameState = "Đang xếp";							
							break;
						default:		
							GameInfo.gameState = string.Empty;
							break;
		
					}		
	}
		
	/// <summary>
	/// Stores the "401" room array for chonPhong1 only when "300" is 400.
	/// </summary>
	public void OnjoinChaneelNew(PluginMessageEvent ev){
		if(ev.Parameters.getInteger("300",0) == 400){
			GameInfo.arrPhong = ev.Parameters.getEsObjectArray("401");
		}
	}
	public void donothing(){
	}
	
	
	/// <summary>
	/// Removes the three socket handlers, because the socket would otherwise keep calling methods
	/// of this destroyed screen on later messages.
	/// </summary>
	private void OnDestroy()
    {
		Util.Log("ON DESTROY ROOOM\t");
		Util.Log("HUY BEN CUA CHU "+Application.loadedLevelName);
		if(goSocket!=null){
		goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage -= onPluginMessageEvent;
		goSocket.GetComponent<PelviRexSocket>().MyLeaveRoomEvent -= onLeveRoom;
		goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent -= onPrivateMessageEvent;
		}
		
	}
}
