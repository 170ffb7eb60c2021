/*
 * Drives a user-profile screen over a shared socket object. On scene load, Start fills the name,
 * gold and level labels, subscribes to the socket's plugin-message event and, after a one-second
 * delay, requests the user's info. Button handlers switch between a view mode, an edit-info mode
 * and a change-password mode, and send edit or password requests. Replies come back through
 * onPluginMessageEvent, which fills the labels, shows result messages and resets the modes.
 * OnDestroy removes the event subscription.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Telsarex.Electroserver5.Api;

public class TTCN : MonoBehaviour
{
	/// <summary>
	/// Found by name in Start and reused by every send; it stays null if Start's setup branch does
	/// not run.
	/// </summary>
	GameObject goSocket;

	public UILabel lb_username;
	public UILabel lb_gold;
	public UILabel lb_lev;
	public UISprite sp_level;

	/// <summary>
	/// Its children are read by index: 0 to 4 in the same order by the reply handler and
	/// onConfirmChangeInfor, so reordering them in the scene changes which value goes where.
	/// </summary>
	public Transform traf_viewEditInfor;
	/// <summary>
	/// Children 0, 1 and 2 are read by index in onConfirmChangePass.
	/// </summary>
	public Transform traf_viewChangePass;

	public GameObject go_btn_changePass;
	public GameObject go_btn_changeInfor;
	public GameObject go_btns_viewChangePass;
	public GameObject go_btns_viewChangeInfo;

	void Start ()
	{
		// Setup runs only while a level is loading; otherwise none of the labels, overlays or the
		// subscription are set up here.
		if (Application.isLoadingLevel) {
			lb_username.text = User.userName;
			lb_gold.text = GameInfo.convertMoney (User.money);
			lb_lev.text = User.level + "";

			//init panel mess
			PelviRexMess.instance.addTo (this.gameObject);
			//Init panel loading
			PelviRexLoadView.instance.addTo (this.gameObject);
			//find connect
			goSocket = GameObject.Find ("PelviRexSocket");
			//register process event
			goSocket.GetComponent<PelviRexSocket> ().MyEventPluginMessage += onPluginMessageEvent;
			// The loading overlay stays up until a reply with cmd 507 or cmd 4 hides it.
			PelviRexLoadView.instance.showLoading ();
			StartCoroutine (sendToGetInfor ());
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Waits one second, then sends the user-info request whose reply is handled as cmd 507.
	/// </summary>
	IEnumerator sendToGetInfor ()
	{
		yield return new WaitForSeconds (1);
		goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.getUserInfo ());
	}

	void onPluginMessageEvent (PluginMessageEvent ev)
	{
		Util.Log ("PUNGIN MESSAGE EVENT ON TTCN " + ev.Parameters + "/" + ev.PluginName);
		EsObject es = ev.Parameters;
		String plugin = ev.PluginName;
		int mCmd = es.getInteger ("cmd", 0);
		// A cmd of 4 is handled before the plugin name is checked, so it applies to replies from
		// any plugin.
		if (mCmd == 4) {
			PelviRexLoadView.instance.hiddenLoading ();
			onError (ev);
			return;
		}

		// Only replies whose plugin name contains this text reach the 507, 508 and 509 branches;
		// other cmd values from it are ignored.
		if (plugin.Contains ("UpdateUserInfoPlugin")) {

			if (mCmd == 507) {
				//set view Information
				PelviRexLoadView.instance.hiddenLoading ();
				traf_viewEditInfor.GetChild (0).GetComponent<UILabel> ().text = es.getString ("31", string.Empty);
				traf_viewEditInfor.GetChild (1).GetComponent<UILabel> ().text = es.getInteger ("33", 0) + "";
				traf_viewEditInfor.GetChild (2).GetComponent<UILabel> ().text = es.getString ("34", string.Empty);
				traf_viewEditInfor.GetChild (3).GetComponent<UILabel> ().text = es.getString ("35", string.Empty);
				traf_viewEditInfor.GetChild (4).GetComponent<UILabel> ().text = es.getString ("32", string.Empty);
				return;
			}

			// On success the handler leaves edit mode and requests the info again, and the loading
			// overlay is hidden by that 507 reply; when the value is not above zero, nothing is
			// shown and the overlay is not hidden here.
			if (mCmd == 508) {
				if (es.getInteger ("62", 0) > 0) {
					PelviRexMess.instance.setText ("Cập nhật thông tin thành công.");
					onCancelEditInfo ();
					PelviRexLoadView.instance.showLoading ();
					goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.getUserInfo ());
				}
				return;
			}

			if (mCmd == 509) {
				//change pass
				PelviRexLoadView.instance.hiddenLoading ();
				// Loading is hidden before this check, so a failed reply only closes the overlay
				// without leaving password mode.
				if (es.getInteger ("69", 0) > 0) {
					onCancelChangePass ();
					PelviRexMess.instance.setText ("Cập nhật mật khẩu thành công.");
				}
				return;
			}
		}
	}

	/// <summary>
	/// Shows a message for three known ec values; any other value, including the default 0 when the
	/// key is absent, shows nothing.
	/// </summary>
	void onError (PluginMessageEvent ev)
	{
		int ec = ev.Parameters.getInteger ("ec", 0);
		switch (ec) {
		case 63:
			PelviRexMess.instance.setText ("Cập nhật thông tin người chơi không thành công.");
			break;
		case -1:
			PelviRexMess.instance.setText ("Đổi mật khẩu không thành công");
			break;
		case 65:
			PelviRexMess.instance.setText ("Mật khẩu không hợp lệ.");
			break;
		default: break;
		}
	}

	public void onBack ()
	{
		Application.LoadLevelAsync ("SelectZone");
	}

	public void onThongTin ()
	{
		PelviRexLoadView.instance.showLoading ();
		goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.getUserInfo ());
	}

	public void onTaiSan ()
	{
		PelviRexMess.instance.setText ("Chức năng này đang trong quá trình hoàn thiện !");
	}

	public void onThanhTich ()
	{
		PelviRexMess.instance.setText ("Chức năng này đang trong quá trình hoàn thiện !");
	}

	public void onTangGame ()
	{
		PelviRexMess.instance.setText ("Chức năng này đang trong quá trình hoàn thiện !");
	}

	public void onEditInformation ()
	{
		go_btn_changeInfor.SetActive (false);
		go_btn_changePass.SetActive (false);

		go_btns_viewChangeInfo.SetActive (true);
		traf_viewEditInfor.gameObject.SetActive (true);
		// Turns on the first child of each row that has children; onCancelEditInfo turns the same
		// children off.
		foreach (Transform child in traf_viewEditInfor) {
			if (child.childCount > 0) {
				child.GetChild (0).gameObject.SetActive (true);
			}
		}
		traf_viewChangePass.gameObject.SetActive (false);
	}

	public void onChangePass ()
	{
		go_btn_changeInfor.SetActive (false);
		go_btn_changePass.SetActive (false);
		go_btns_viewChangePass.SetActive (true);

		traf_viewEditInfor.gameObject.SetActive (false);
		traf_viewChangePass.gameObject.SetActive (true);
	}

	/// <summary>
	/// Also called from the cmd 508 success branch to leave edit mode after an update.
	/// </summary>
	public void onCancelEditInfo ()
	{
		go_btn_changeInfor.SetActive (true);
		go_btn_changePass.SetActive (true);
		
		go_btns_viewChangeInfo.SetActive (false);
		traf_viewEditInfor.gameObject.SetActive (true);
		foreach (Transform child in traf_viewEditInfor) {
			if (child.childCount > 0) {
				child.GetChild (0).gameObject.SetActive (false);
			}
		}
		traf_viewChangePass.gameObject.SetActive (false);
	}

	public void onCancelChangePass ()
	{
		go_btn_changeInfor.SetActive (true);
		go_btn_changePass.SetActive (true);
		
		go_btns_viewChangeInfo.SetActive (false);
		go_btns_viewChangePass.SetActive (false);
		traf_viewEditInfor.gameObject.SetActive (true);
		traf_viewChangePass.gameObject.SetActive (false);
	}

	public void onConfirmChangeInfor ()
	{
		PelviRexLoadView.instance.showLoading ();
		// Sends the current text of the five edit rows, child 0 through child 4, as the five
		// arguments in order.
		goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.changeUserInfo (traf_viewEditInfor.GetChild (0).GetComponent<UILabel> ().text,
		                                                                            traf_viewEditInfor.GetChild (1).GetComponent<UILabel> ().text,
		                                                                            traf_viewEditInfor.GetChild (2).GetComponent<UILabel> ().text,
		                                                                            traf_viewEditInfor.GetChild (3).GetComponent<UILabel> ().text,
		                                                                            traf_viewEditInfor.GetChild (4).GetComponent<UILabel> ().text));
	}

	public void onConfirmChangePass ()
	{
		// All three fields must be non-empty, and the second must equal the third; for example
		// "abc", "xyz", "xyz" passes and sends ("abc", "xyz"), while "abc", "xyz", "xya" shows the
		// mismatch message.
		if (traf_viewChangePass.GetChild (0).GetComponent<UILabel> ().text.Equals (string.Empty)
			|| traf_viewChangePass.GetChild (1).GetComponent<UILabel> ().text.Equals (string.Empty)
			|| traf_viewChangePass.GetChild (2).GetComponent<UILabel> ().text.Equals (string.Empty)) {

			PelviRexMess.instance.setText ("Nhập thiếu thông tin.");
			return;
		}
		if (!traf_viewChangePass.GetChild (1).GetComponent<UILabel> ().text.Equals (traf_viewChangePass.GetChild (2).GetComponent<UILabel> ().text)) {
			PelviRexMess.instance.setText ("Pass nhập lại không đúng.");
			return;
		}
		PelviRexLoadView.instance.showLoading ();
		goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.changePass (traf_viewChangePass.GetChild (0).GetComponent<UILabel> ().text,
		                                                                 traf_viewChangePass.GetChild (1).GetComponent<UILabel> ().text));
	}

	void OnDestroy ()
	{
		// Unsubscribes only when Start found the socket, so the socket stops calling into this
		// destroyed object.
		if (goSocket != null)
			goSocket.GetComponent<PelviRexSocket> ().MyEventPluginMessage -= onPluginMessageEvent;
	}
}
