/*
 * Drives a prize-wheel popup: it labels the three pack buttons, reacts to plugin replies passed
 * into handleVongQuay, animates the wheel and reports the prize. A spin starts with clickQuay,
 * which disables the spin button and resets speed and rotation. The animation begins only when a
 * command 704 reply carries a non-negative code, which sets isPrepareStart for Update to consume.
 * Update turns the wheel to an offset chosen by code, slows it frame by frame and, once the speed
 * goes negative, calls messageResult and re-enables the button.
 */
using UnityEngine;
using Telsarex.Electroserver5.Api;
public class PopupVQGD : MonoBehaviour {
	public GameObject _btMua1;
	public GameObject _btMua2;
	public GameObject _btMua3;
	public GameObject _btLuotQuay;
	public GameObject _btQuay;
	public GameObject gO_VatPhamDacBiet;
	public UIInput tfSdt;
	/// <summary>
	/// Result type from key "27"; the value 2 makes messageResult show gO_VatPhamDacBiet.
	/// </summary>
	private int type = -1;
	private bool isStart;
	private bool isPrepareStart;
	public GameObject go_banhxe;
	public GameObject go_lb_result;
	/// <summary>
	/// timegiam drops by 0.01 each spinning frame, and speedRote drops by 10 each time timegiam
	/// goes below zero; clickQuay sets both.
	/// </summary>
	private float timegiam;
	private float speedRote;
	private int code;
	void Start () {
		gO_VatPhamDacBiet.SetActive (false);
		// With fewer than three packs, the buttons keep their prefab text.
		if(GameInfo.arrPacks .Length >= 3)
		{
			_btMua1.transform.GetChild (0).GetComponent<UILabel> ().text = "Mua " + GameInfo.arrPacks [0].getInteger ("quantity", 1) + " LƯỢT \n" + GameInfo.arrPacks [0].getString ("gold", string.Empty) + " V";
			_btMua2.transform.GetChild (0).GetComponent<UILabel> ().text = "Mua " + GameInfo.arrPacks [1].getInteger ("quantity", 1) + " LƯỢT \n" + GameInfo.arrPacks [1].getString ("gold", string.Empty) + " V";
			_btMua3.transform.GetChild (0).GetComponent<UILabel> ().text = "Mua " + GameInfo.arrPacks [2].getInteger ("quantity", 1) + " LƯỢT \n" + GameInfo.arrPacks [2].getString ("gold", string.Empty) + " V";
		}
	}
	public void handleVongQuay(PluginMessageEvent ev)
	{
		
		int cmd = ev.Parameters.getInteger ("cmd", -1);
		switch (cmd) {
			case 4:
				PelviRexLoadView.instance.hiddenLoading();
				onError(ev);
				break;
			case 5:
			
				break;
			case 6:
				PelviRexLoadView.instance.hiddenLoading();
				break;
			case 14:
				PelviRexLoadView.instance.hiddenLoading();
				break;
			case 15:
				PelviRexLoadView.instance.hiddenLoading();
				break;
			case 703:
				
				Util.Log("LAY SO LUOT QUAY");
				PelviRexLoadView.instance.hiddenLoading();
			
				_btLuotQuay.transform.GetChild (0).GetComponent<UILabel> ().text = "" + ev.Parameters.getString ("81", string.Empty);
				break;
			case 704:
			
				Util.Log("QUAY CODE ");
				PelviRexLoadView.instance.hiddenLoading();
				onReSultQuay(ev);
				break;
			case 705:
				Util.Log("MUA LUOT");
				PelviRexLoadView.instance.hiddenLoading();
				PelviRexMess.instance.setText("Chúc mừng bạn có " + ev.Parameters.getString ("turns", "0") + " lượt. Chúc may mắn!");
				_btLuotQuay.transform.GetChild (0).GetComponent<UILabel> ().text = "" + ev.Parameters.getString ("turns", "0");
				// The default string acts as a marker: when key "6" is absent the comparison
				// matches, and User.money is left unchanged.
				if (!ev.Parameters.getString ("6", "999999999999999").Equals ("999999999999999"))
					User.money = ev.Parameters.getString ("6", "0");
				break;
			case 706:
				Util.Log("LAY TEN PACK");
				PelviRexLoadView.instance.hiddenLoading();
				break;
			default:
				break;
		}
		
	}

	public void sendXacNhanVpdb(){
		// An empty tfSdt value shows a prompt and returns before the loading overlay appears.
		if(tfSdt.GetComponent<UIInput>().value.Equals(string.Empty)){
			PelviRexMess.instance.setText("Mời bạn nhập số điện thoại!");
			return;
		}
		PelviRexLoadView.instance.showLoading ();
	}
	void onReSultQuay(PluginMessageEvent ev)
	{
		_btLuotQuay.transform.GetChild (0).GetComponent<UILabel> ().text = "" + ev.Parameters.getString ("turns", "0");
		type = ev.Parameters.getInteger("27",-1);
		code = ev.Parameters.getInteger ("code", -1);
		// A negative or missing code never sets isPrepareStart, so no spin is animated for that
		// reply.
		if(code >= 0)
		{
			isPrepareStart = true;
		}
		Util.Log("CODE LA " + code);
		if (!ev.Parameters.getString ("6", "999999999999999").Equals ("999999999999999"))
			User.money = ev.Parameters.getString ("6", "0");
	}

	public void messageResult()
	{
		switch(code)
		{
			case 0:
				go_lb_result.GetComponent<UILabel> ().text = "Mất lượt";
				PelviRexMess.instance.setText("Bạn đã bị mất lượt.");
				break;
			case 1:
				go_lb_result.GetComponent<UILabel> ().text = "500 V";
				PelviRexMess.instance.setText("Bạn nhận được 500 V.");
				break;
			case 2:
				go_lb_result.GetComponent<UILabel> ().text = "200.000 V";
				PelviRexMess.instance.setText("Bạn nhận được 200.000 V.");
				break;
			case 3:
				go_lb_result.GetComponent<UILabel> ().text = "10.000 V";
				PelviRexMess.instance.setText("Bạn nhận được 10.000 V.");
				break;
			case 4:
			go_lb_result.GetComponent<UILabel> ().text = "OPPO NEO3";
			
				PelviRexMess.instance.setText("Bạn nhận được OPPO NEO3.");
				break;
			case 5:
				go_lb_result.GetComponent<UILabel> ().text = "50.000 V";
			
				PelviRexMess.instance.setText("Bạn nhận được 50.000 V.");
				break;
			case 6:
				go_lb_result.GetComponent<UILabel> ().text = "XIAOMI MI3";
				PelviRexMess.instance.setText("Bạn nhận được XIAOMI MI3");
				break;
			case 7:
			go_lb_result.GetComponent<UILabel> ().text = "1.000 V";
				PelviRexMess.instance.setText("Bạn nhận được 1.000 V.");
				break;
			case 8:
			go_lb_result.GetComponent<UILabel> ().text = "GALAXY S6";
				PelviRexMess.instance.setText("Bạn nhận được GALAXY S6.");
				break;
			default:
				break;
		}
		// For type 2 the special-item panel is shown after the prize message, whatever the code.
		if(type == 2)
		{
			gO_VatPhamDacBiet.SetActive(true);
		}

	}
	void onError(PluginMessageEvent ev)
	{
		// Re-enabling the spin button lets the player try again after any error reply; codes other
		// than 77 and 79 show no message.
		_btQuay.GetComponent<BoxCollider>().enabled = true;
		int ec = ev.Parameters.getInteger ("ec", 0);
		switch (ec) {
			case 77:
				PelviRexMess.instance.setText("Không có turn để quay.");
				break;
			case 79:
				PelviRexMess.instance.setText("Không đủ tiền để mua gói này.");
				break;
			default:
				break;
		}
	}
	// Update is called once per frame
	void Update () {
		if(isPrepareStart)
		{
			isPrepareStart = false;
			isStart = true;
			// Int Random.Range excludes its upper bound, so x is -15 to 14. The wheel is
			// pre-turned by (code-2)*40+20+x degrees; for example, code 3 gives 60+x, between 45
			// and 74. When clickQuay came first, the spin that follows is the same frame sequence
			// every time, so this offset decides where the wheel stops.
			int x = Random.Range(-15,15);
			go_banhxe.transform.Rotate(0,0,(code-2)*40+20+x);
		}
		if(isStart)
		{

			// Deceleration is counted in frames, not elapsed time. Starting from 0.2, the first
			// drop comes after about 21 frames and later ones about every 11, and speed 300 turns
			// negative after 31 drops, so the spin's length in seconds depends on frame rate.
			timegiam =timegiam - 0.01f;

			if(timegiam < 0)
			{
				timegiam = 0.1f;
				speedRote = speedRote -10f;
			}
			if(speedRote >= 0)
			{
				// Turns the wheel clockwise about z by speedRote*0.05 degrees, which is 15 degrees
				// per frame at the starting speed of 300.
				go_banhxe.transform.Rotate(-Vector3.forward*speedRote*0.05f);
			}
			else
			{
				isStart = false;
				Util.Log("goc quay" + go_banhxe.transform.localRotation.ToString());
				messageResult();
				_btQuay.GetComponent<BoxCollider>().enabled = true;
			}
		}
	}

	public void clickQuay()
	{
		_btQuay.GetComponent<BoxCollider>().enabled = false;
		Util.Log("clickQuay ");
		speedRote = 300;
		timegiam = 0.2f;
		go_lb_result.GetComponent<UILabel>().text = string.Empty;
		// Resetting rotation here makes the offset applied in Update absolute, rather than added
		// to where the previous spin stopped.
		go_banhxe.transform.localRotation = Quaternion.identity;
	}

	public void clickMua1()
	{
		Util.Log("clickMua1 ");
	}
	public void clickMua2()
	{
		Util.Log("clickMua2 ");
	}
	public void clickMua3()
	{
		Util.Log("clickMua3 ");
	}
}
