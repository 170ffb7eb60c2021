/*
 * Runs a lucky-wheel screen that buys spin turns and spins a wheel against a game server. Start
 * fills the UI, subscribes to the shared "PelviRexSocket" object's plugin, private-message and
 * leave-room events, and asks for the current turn count. Replies from "LuckyCyclePlugin" reach
 * handleVongQuay, which routes on "cmd". A spin result (704) sets up the wheel's rotation tween.
 * finishQuay then waits half a second and shows the prize through messageResult. Turn count, prize
 * name, prize type and user money pass between these handlers through the class fields and the
 * static User and GameInfo values.
 */
using UnityEngine;
using System.Collections;
using Telsarex.Electroserver5.Api;

public class VongQuayGiaiDenVC : MonoBehaviour
{
	public GameObject goNotify;
	public UILabel lbNotify;
	/// <summary>
	/// Found by name in Start and stays null if Start skipped its setup, which is why OnDestroy
	/// checks it before unsubscribing.
	/// </summary>
	private GameObject goSocket;
	
	public GameObject _btMua1;
	public GameObject _btMua2;
	public GameObject _btMua3;
	public GameObject _btLuotQuay;
	public GameObject _btQuay;
	
	public GameObject goQuitGame;
	private bool isThoat = false;
	
	public UILabel lblUseName;
    public UILabel contentVpdb;
	public UILabel lblMoney;
	
	/// <summary>
	/// Local copy of the server's turn count, refreshed by replies 703, 704 and 705.
	/// Convert.ToInt32 throws if the server sends a non-numeric string.
	/// </summary>
	private int countLuotQuay = 0;
	
	private bool isStart = false;
	
	private bool isPrepareStart = false;
    public GameObject go_banhxe;
    public GameObject go_lb_result;
    /// <summary>
    /// Prize category from key "27" of the last spin result, or -1 when the key is absent. A value
    /// of 2 opens the special-item panel in messageResult.
    /// </summary>
    private int type = -1;
    private string strName = "Bạn đã dùng hết lượt quay.";
    private string strType = string.Empty;

    public GameObject gO_VatPhamDacBiet;
    public UIInput tfSdt;

    public GameObject hotline;

	void Start ()
	{
		Util.Log ("ON START TIEN LEN");
		
		// While a level is loading, none of the setup runs, so no events are subscribed and
		// goSocket stays null.
		if (!Application.isLoadingLevel) {
			PelviRexLoadView.instance.hiddenLoading ();
			// The loading view is hidden now and again one frame later by loadElementDelay.
			StartCoroutine (loadElementDelay ());
			
			inItUI ();
			
			lblUseName.text = User.userName;
			lblMoney.text = GameInfo.convertMoneyNum (User.money);
			
			goSocket = GameObject.Find ("PelviRexSocket");
			
			// These three subscriptions must stay in step with the three removals in OnDestroy.
			goSocket.GetComponent<PelviRexSocket> ().MyEventPluginMessage += onPluginMessageEvent;
			goSocket.GetComponent<PelviRexSocket> ().MyLeaveRoomEvent += onLeveRoom;
			goSocket.GetComponent<PelviRexSocket> ().MyPrivateMessageEvent += onPrivateMessageEvent;

			// The server answers with cmd 703, which fills the turn label and countLuotQuay.
			goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.getCountTurnLuckyCycle ());
		}
	}

    IEnumerator loadElementDelay()
    {
        yield return null;
        PelviRexLoadView.instance.hiddenLoading();
    }
	
	public void onClickSettings ()
	{
		PelviRexSetting.instance.setShow (gameObject);
	}
	
	void onPrivateMessageEvent (PrivateMessageEvent ev)
	{
		Util.Log ("sadasda asda sdas" + ev.Message);
		
		if (GameInfo.gameName.Equals ("Vòng Quay Giải Đen")) {
			
			// Messages of six characters or fewer are ignored, as are longer ones starting with
			// "invite". The banner only appears in the standalone wheel game.
			if (ev.Message.Length > 6) {
				if (!ev.Message.Substring (0, 6).Equals ("invite")) {
					//hien thong bao
					goNotify.SetActive (true);
					lbNotify.text = ev.Message;
					// Stopping by name before starting restarts the 10-second hide timer, so a new
					// message gets its full display time.
					StopCoroutine ("onFinishNotify");
					StartCoroutine ("onFinishNotify");
				}
			}
		}
	}
	
	private IEnumerator onFinishNotify ()
	{
		yield return new WaitForSeconds (10);
		goNotify.SetActive (false);
	}
	
	public void inItUI ()
	{
		go_banhxe.GetComponent<TweenRotation>().enabled = false;
		goNotify.SetActive (false);
        gO_VatPhamDacBiet.SetActive(false);
		goQuitGame.SetActive (false);
        go_lb_result.GetComponent<UILabel>().text = string.Empty;

        if (GameInfo.gameName.Equals("Vòng Quay Giải Đen"))
        {
            hotline.GetComponent<UILabel>().text = "HỖ TRỢ : " + User.numberSupport;
        }
        
		PelviRexMess.instance.addTo (gameObject);
		PelviRexLoadView.instance.addTo (gameObject);
		PelviRexNapThe.instance.addTo (gameObject);
		
		// Pack labels are filled only when at least three packs exist. Child 0 of each buy button
		// holds the turn quantity and child 2 holds the price.
		if (GameInfo.arrPacks.Length >= 3) {
			
			_btMua1.transform.GetChild (0).GetComponent<UILabel> ().text = GameInfo.arrPacks [0].getInteger ("quantity", 1) + " LƯỢT";
			_btMua2.transform.GetChild (0).GetComponent<UILabel> ().text = GameInfo.arrPacks [1].getInteger ("quantity", 1) + " LƯỢT";
			_btMua3.transform.GetChild (0).GetComponent<UILabel> ().text = GameInfo.arrPacks [2].getInteger ("quantity", 1) + " LƯỢT";
			
			_btMua1.transform.GetChild (2).GetComponent<UILabel> ().text = GameInfo.arrPacks [0].getString ("gold", string.Empty) + " V";
			_btMua2.transform.GetChild (2).GetComponent<UILabel> ().text = GameInfo.arrPacks [1].getString ("gold", string.Empty) + " V";
			_btMua3.transform.GetChild (2).GetComponent<UILabel> ().text = GameInfo.arrPacks [2].getString ("gold", string.Empty) + " V";
		}
		
		if (User.charing.Equals ("-1")) {
			goQuitGame.transform.GetChild (0).gameObject.SetActive (false);
		}
	}
	
	public void clickNapthe ()
	{
		goQuitGame.SetActive (false);
		PelviRexNapThe.instance.setShow ();
	}

    public void quytGame()
    {
        
		Application.LoadLevel ("SelectZone");
    }
	
	void onPluginMessageEvent (PluginMessageEvent ev)
	{
		Util.Log ("PLUGIN NAME " + ev.PluginName);
		Util.Log ("onPluginMessageEvent " + ev.Parameters);

		EsObject res = ev.Parameters;
		string plugName = ev.PluginName;
		if (plugName.Equals ("LuckyCyclePlugin")) {
			Util.Log ("RUN DAY 1");
			handleVongQuay (ev);
		} 
	}
	
	private void onFinishTuTime (float timeDiff, GameObject goParent)
	{
		// Removes itself from TuTimer.onFinish, so the handler runs at most once per subscription.
		gameObject.GetComponent<TuTimer> ().onFinish -= onFinishTuTime;
	}
	
	void handleVongQuay (PluginMessageEvent ev)
	{
		// When "cmd" is missing, the default 7777 falls through to the default case and the
		// message is ignored.
		int cmd = ev.Parameters.getInteger ("cmd", 7777);
		switch (cmd) {
		case 4:
			PelviRexLoadView.instance.hiddenLoading ();
			onError (ev);
			break;
		case 5:
			break;
		
		case 6:
			PelviRexLoadView.instance.hiddenLoading ();
			break;
		
		case 14:
			{
				PelviRexLoadView.instance.hiddenLoading ();
				break;
			}
		case 15:
			{
				PelviRexLoadView.instance.hiddenLoading ();
				break;
			}
			
		case 91:
			// Broadcasts are shown only when they come from another user, so the sender does not
			// see their own announcement.
			if (!User.userName.Equals (ev.Parameters.getString ("u", string.Empty))) {
				//hien thong bao
				goNotify.SetActive (true);
				lbNotify.text = ev.Parameters.getString ("m", string.Empty);
				StopCoroutine ("onFinishNotify");
				StartCoroutine ("onFinishNotify");
			}
			break;
		case 703:
			Util.Log ("LAY SO LUOT QUAY");
			PelviRexLoadView.instance.hiddenLoading ();

			_btLuotQuay.transform.GetChild (0).GetComponent<UILabel> ().text = string.Empty + ev.Parameters.getString ("81", string.Empty);
			// The label and the counter come from the same key "81", with "0" as the fallback only
			// for the number.
			countLuotQuay = System.Convert.ToInt32 (ev.Parameters.getString ("81", "0"));
			break;
		
		case 704:
			//quay ket qua roi
			Util.Log ("QUAY CODE ");
			PelviRexLoadView.instance.hiddenLoading ();

			// The tween is turned off first and turned back on only if turns remain. countLuotQuay
			// is checked here before onReSultQuay overwrites it with the new count.
			_btQuay.GetComponent<UIPlayTween> ().enabled = false;

			Util.Log ("clickQuay ");
			if (countLuotQuay > 0) {
				_btQuay.GetComponent<UIPlayTween> ().enabled = true;
				// The spin button's collider stays off until showTextWhenFinishRow or onError
				// re-enables it, which blocks a second spin mid-turn.
				_btQuay.GetComponent<BoxCollider> ().enabled = false;
				speedRote = 200;
				timegiam = 0.2f;
                go_lb_result.GetComponent<UILabel>().text = string.Empty;
                if (Save.isSound)
                    _btQuay.GetComponent<AudioSource>().Play();
			}
			
			onReSultQuay (ev);

			break;

		case 705:
			Util.Log ("MUA LUOT");
			PelviRexLoadView.instance.hiddenLoading ();
			
			PelviRexMess.instance.setText ("Chúc mừng bạn có " + ev.Parameters.getString ("turns", "0") + " lượt. Chúc may mắn!");

            _btLuotQuay.transform.GetChild(0).GetComponent<UILabel>().text = string.Empty + ev.Parameters.getString("turns", "0");
			countLuotQuay = System.Convert.ToInt32 (ev.Parameters.getString ("turns", "0"));
			
			// "999999999999999" marks a reply without key "6", so money only changes when the
			// server sends a balance.
			if (!ev.Parameters.getString ("6", "999999999999999").Equals ("999999999999999")) {
				User.money = ev.Parameters.getString ("6", "0");
				lblMoney.text = GameInfo.convertMoneyNum (User.money);
			}
			
			// Inside another game, the "Ghe1" seat label is refreshed when it belongs to this
			// user, except in Poker.
			if (!GameInfo.gameName.Equals ("Vòng Quay Giải Đen")) {
				GameObject ghep = GameObject.Find ("Ghe1");
				if (ghep != null) {
					if (!GameInfo.gameName.Equals ("Poker")) {
						if (ghep.GetComponent<playView> ().username.text.Equals (User.userName)) {
							ghep.GetComponent<playView> ().money.text = GameInfo.convertMoney (User.money);
						}
					}
				}
			}
			
			break;
			
		case 706:
			Util.Log ("LAY TEN PACK");
			PelviRexLoadView.instance.hiddenLoading ();
			break;
		
		default:
			break;
		}
	}
	
	
	public void sendXacNhanVpdb ()
	{
		// An empty phone field only shows a prompt. Otherwise the loading view stays up until a
		// server reply hides it.
		if (tfSdt.GetComponent<UIInput>().value.Equals(string.Empty)) {
			PelviRexMess.instance.setText("Mời bạn nhập số điện thoại!");
		} else {
			PelviRexLoadView.instance.showLoading();
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getGiftCode(tfSdt.GetComponent<UIInput>().value));
		}
    }
	
	void onReSultQuay (PluginMessageEvent ev)
	{	
		_btLuotQuay.transform.GetChild (0).GetComponent<UILabel> ().text = string.Empty + ev.Parameters.getString ("turns", "0");
		// User.money is updated here, but lblMoney is not refreshed until messageResult, so the
		// new balance appears when the wheel stops.
		countLuotQuay = System.Convert.ToInt32 (ev.Parameters.getString ("turns", "0"));

        type = ev.Parameters.getInteger("27", -1);
        strName = ev.Parameters.getString("n", "20V");
        
        // Stored in a field so it outlives this reply. A negative or missing code leaves the wheel
        // tween untouched.
        code = ev.Parameters.getInteger ("code", -1);
		if (code >= 0) {
			
			// The integer Random.Range excludes its maximum, so the jitter is -5 to 4 degrees.
			int add = UnityEngine.Random.Range (-5, 5);
			
			go_banhxe.GetComponent<TweenRotation> ().enabled = true;
			// Each of the 10 slots spans 36 degrees. For example, code 2 maps to slot 2; with add
			// 3 the tween runs from z=-75 to z=-2075.
			go_banhxe.GetComponent<TweenRotation> ().from = new Vector3 (0, 0, - (convertCode2Server (code) * 36 + add));
			go_banhxe.GetComponent<TweenRotation> ().to = new Vector3 (0, 0, - 2000 - (convertCode2Server (code) * 36 + add));
		};
		
		Util.Log ("CODE LA " + code);
		if (!ev.Parameters.getString ("6", "999999999999999").Equals ("999999999999999")) {
			User.money = ev.Parameters.getString ("6", "0");
		}
	}
	
	public void finishQuay ()
	{
        if (Save.isSound)
            _btQuay.GetComponent<AudioSource>().Stop();
        
		Util.Log ("ON FINISH QUAY");

        // The result is shown half a second later through showTextWhenFinishRow rather than
        // immediately.
        StartCoroutine(showTextWhenFinishRow());
		
	}

    IEnumerator showTextWhenFinishRow()
    {
        yield return new WaitForSeconds(0.5f);
        messageResult();
		// Re-enabling the collider only after the message is shown keeps the button locked until
		// the prize is announced.
		_btQuay.GetComponent<BoxCollider> ().enabled = true;
    }

	
	public void messageResult ()
	{
		
		Util.Log ("HIEN MESSAGE=============>> ");
		
		lblMoney.text = GameInfo.convertMoneyNum (User.money);
		
        go_lb_result.GetComponent<UILabel>().text = strName;
        PelviRexMess.instance.setText("Bạn nhận được " + strName);
        
        // Only prize type 2 opens the special-item panel, whose text includes the support number.
        if (type == 2)
        {
            gO_VatPhamDacBiet.SetActive(true);
            contentVpdb.text = "Xin chúc mừng bạn đã quay thưởng trúng \n" + strName + "\nĐể nhận thưởng xin vui lòng cập nhật đầy đủ thông tin cá nhân hoặc gọi đến số điện thoại " + User.numberSupport + " và làm theo hướng dẫn.";
        } 
		if (!GameInfo.gameName.Equals ("Vòng Quay Giải Đen")) {
			GameObject ghep = GameObject.Find ("Ghe1");
			if (ghep != null) {
				if (!GameInfo.gameName.Equals ("Poker")) {
					if (ghep.GetComponent<playView> ().username.text.Equals (User.userName)) {
						ghep.GetComponent<playView> ().money.text = GameInfo.convertMoney (User.money);
					}
				}
			}
		}

        if (Save.isSound)
            _btLuotQuay.GetComponent<AudioSource>().Play();
	}

	void onError (PluginMessageEvent ev)
	{
		Util.Log ("RUN ON ERERROR");
		// A failed request re-enables the spin button so the user can try again. Unknown "ec"
		// values show no message.
		_btQuay.GetComponent<BoxCollider> ().enabled = true;
		
		int res = ev.Parameters.getInteger ("ec", 0);
		
		switch (res) {
		case 77:
			PelviRexMess.instance.setText ("Bạn đã dùng hết lượt quay.");
			break;
			
		case 79:
			PelviRexMess.instance.setText ("Không đủ tiền để mua gói này.");
			break;

		case 83:
			PelviRexMess.instance.setText ("Yêu cầu update version mới được quay.");
			break;
			
		case 84:
			PelviRexMess.instance.setText ("Số tiền còn lại phải lớn hơn 10 lần mức cược.");
			break;
			
		default:
			break;
		} 
	}

	/// <summary>
	/// Server result index from the last spin, set in onReSultQuay.
	/// </summary>
	int code;
	public AsyncOperation async;
	
	public void clickQuay ()
	{
		// The server replies with cmd 704 on success, or cmd 4 with an "ec" code on failure.
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.QuayLuckyCycle());
	}
	
	/// <summary>
	/// vantoc is the per-step speed and giatoc is how much it drops each step.
	/// </summary>
	private float vantoc = 3f;
	private float giatoc = 0.1f;
	
	void updateCircle ()
	{
		// Speed falls by a shrinking step: 3 becomes 2.9 (step 0.1), then 2.81 (step 0.09), and so
		// on. Once the step is floored at 0.005, it keeps falling until it reaches zero.
		vantoc = vantoc - giatoc;
		giatoc = giatoc - 0.01f;
		if (giatoc <= 0.005f) {
			giatoc = 0.005f;
		}
		if (vantoc <= 0f) {
			
			vantoc = 0;
			
			messageResult();
			
			_btQuay.GetComponent<BoxCollider> ().enabled = true;
			
		} else {
			// Each step turns the wheel by three times the current speed, so the first step turns
			// it 8.7 degrees clockwise.
			go_banhxe.transform.Rotate (-Vector3.forward * vantoc * 3);
			StartCoroutine (giamDan ());
		}
	}
	
	private System.Collections.IEnumerator giamDan ()
	{
		// Each step schedules the next through this coroutine, so the slowdown loop ends only when
		// vantoc reaches zero.
		yield return new WaitForSeconds (0.001f);
		updateCircle ();
	}
	
	void Update ()
	{
	}
	
	void onLeveRoom (LeaveRoomEvent ev)
	{
		Util.Log ("RUN ON LEAVE ROOM ");
		// The scene change happens only when the isThoat flag is set. Clearing the flag first
		// makes a repeated leave-room event do nothing.
		if (isThoat) {
			Util.Log ("RUN ON LEAVE ROOM 1 ");
			isThoat = false;
			UnityEngine.Application.LoadLevel ("SelectZone");
		}
	}
	
	public void clickClose ()
	{
		Util.Log ("DESTROY GAME OBJECT");
		// Closing re-enables the spin button, so a reopened panel is not left locked.
		_btQuay.GetComponent<BoxCollider> ().enabled = true;
		gameObject.SetActive (false);
		
		//set lai tien
		
		GameObject ghep = GameObject.Find ("Ghe1");
		
		if (ghep != null) {
			if (!GameInfo.gameName.Equals ("Poker")) {
				if (ghep.GetComponent<playView> ().username.text.Equals (User.userName)) {
					ghep.GetComponent<playView> ().money.text = GameInfo.convertMoney (User.money);
				}
			}
		}

        // The message popup is registered with the parent, as inItUI registered it with this
        // object, which is now inactive.
        PelviRexMess.instance.addTo(gameObject.transform.parent.gameObject);
	}
	
	public void UnClick ()
	{
	}
	
	void onJoinRoomEvent (JoinRoomEvent ev)
	{
		Util.Log ("onJoinRoomEvent  zoneId " + ev.ZoneId.ToString () + "roomd:" + ev.RoomId.ToString ());
		GameInfo.roomID = ev.RoomId;
		GameInfo.zoneID = ev.ZoneId;
	}
	
	
	public string level;
	
	private IEnumerator loadCoroutine ()
	{
		level = "SelectRoom";
		Util.Log ("Loading starts");
		// Starts loading the "SelectRoom" scene asynchronously. Activation is allowed after one
		// frame.
		async = UnityEngine.Application.LoadLevelAsync (level);
		
		yield return 0;
		
		async.allowSceneActivation = true;
	}
	
	public void clickMua1 ()
	{
		Util.Log ("User.money " + User.money);
		Util.Log ("GameInfo.arrPacks " + GameInfo.arrPacks[0].getString("gold","0"));
		Util.Log ("GameInfo.name_plugin_select " + GameInfo.name_banchoi_select);
		
		if (!GameInfo.gameName.Equals ("Vòng Quay Giải Đen")) {
			// Inside another game, the balance left after buying must exceed ten times the bet.
			// With money 100000, price 20000 and bet 5000, 80000 > 50000 and the request is sent;
			// with bet 10000 it is refused.
			if (System.Convert.ToInt64 (User.money) - System.Convert.ToInt32 (GameInfo.arrPacks [0].getString ("gold", "0")) > 10 * GameInfo.betMoney) {
				goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.buyTurnLuckyCycle (GameInfo.arrPacks [0].getString ("n", string.Empty)));
			} else {
				PelviRexMess.instance.setText ("Tiền còn lại sau mua phải lớn hơn 10 lần mức cược");
			}
		} else {
			goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.buyTurnLuckyCycle (GameInfo.arrPacks [0].getString ("n", string.Empty)));
		}
	}
	
	public void clickMua2 ()
	{
		if (!GameInfo.gameName.Equals ("Vòng Quay Giải Đen")) {
			if (System.Convert.ToInt64 (User.money) - System.Convert.ToInt32 (GameInfo.arrPacks [1].getString ("gold", "0")) > 10 * GameInfo.betMoney) {
				// Same rule as clickMua1, applied to the second pack.
				goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.buyTurnLuckyCycle (GameInfo.arrPacks [1].getString ("n", string.Empty)));
			} else {
				PelviRexMess.instance.setText ("Tiền còn lại sau mua phải lớn hơn 10 lần mức cược");
			}
		} else {
			goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.buyTurnLuckyCycle (GameInfo.arrPacks [1].getString ("n", string.Empty)));
		}
		
		Util.Log ("clickMua2 ");
	}
	
	public void clickMua3 ()
	{
		if (!GameInfo.gameName.Equals ("Vòng Quay Giải Đen")) {
			if (System.Convert.ToInt64 (User.money) - System.Convert.ToInt32 (GameInfo.arrPacks [2].getString ("gold", "0")) > 10 * GameInfo.betMoney) {
				// Same rule as clickMua1, applied to the third pack.
				goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.buyTurnLuckyCycle (GameInfo.arrPacks [2].getString ("n", string.Empty)));
			} else {
				PelviRexMess.instance.setText ("Tiền còn lại sau mua phải lớn hơn 10 lần mức cược");
			}
		} else {
			goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.buyTurnLuckyCycle (GameInfo.arrPacks [2].getString ("n", string.Empty)));
		}
		
		Util.Log ("clickMua3 ");
	}
	
	public void clickQuitGame ()
	{
		Util.Log ("click Quit Game ");
		goQuitGame.SetActive (true);
	}

    /// <summary>
    /// Maps server codes onto wheel slots: 0–4 become 4–0 and 5–9 become 9–5. Any other code yields
    /// slot 0.
    /// </summary>
    int convertCode2Server(int code)
    {
        int rs = 0;

        switch(code)
        {
            case 0:
                rs = 4;
                break;
            case 1:
                rs = 3;
                break;
            case 2:
                rs = 2;
                break;
            case 3:
                rs = 1;
                break;
            case 4:
                rs = 0;
                break;
            case 5:
                rs = 9;
                break;
            case 6:
                rs = 8;
                break;
            case 7:
                rs = 7;
                break;
            case 8:
                rs = 6;
                break;
            case 9:
                rs = 5;
                break;
        } 
        
        return rs;
    }
	
	void OnDestroy ()
	{
		Util.Log ("ON DESTROY TIEN LEN");
		
		// The null check covers the case where Start never found the socket, so nothing was
		// subscribed.
		if (goSocket != null) {
			goSocket.GetComponent<PelviRexSocket> ().MyEventPluginMessage -= onPluginMessageEvent;
			goSocket.GetComponent<PelviRexSocket> ().MyLeaveRoomEvent -= onLeveRoom;
			goSocket.GetComponent<PelviRexSocket> ().MyPrivateMessageEvent -= onPrivateMessageEvent;
		}
	}

	private float timegiam;
	private float speedRote;
}
