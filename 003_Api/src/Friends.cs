/*
 * Shows either the player's friends or their incoming friend requests as rows in a UITable, driven
 * by plugin messages from the shared socket object. Start subscribes to those messages and asks
 * for the friend list. The handler reads the message type from key "1": list replies rebuild
 * listfriend and the rows, and action replies show a notice and may drop a row. Tapping a row
 * button saves that row's index and cell name in savedNumberSent and namecell before sending a
 * request, and the matching reply uses those two fields to remove the row and fetch the list
 * again.
 */
using UnityEngine;
using System.Collections;
using Telsarex.Electroserver5.Api;
using System.Security.Cryptography;

using System.Collections.Generic;
using System;

public class Friends : MonoBehaviour
{
	/// <summary>
	/// These codes are compared with the integer at key "1" of each plugin message, and the two
	/// list codes are also passed to getListBubbyWithType to choose which list to request.
	/// </summary>
	private const int MSG_REMOVE_FRIEND = 35;
	private const int MSG_CANCEL_INVITE = 36;
	private const int MSG_FRIEND_REQUEST = 37;
	private const int MSG_GET_LIST_FRIENDS = 38;
	private const int MSG_GET_LIST_FRIEND_REQUEST = 39;
	private const int MSG_NOTIFICATION_FRIEND_INVITE_REQUEST = 210;
	
	private GameObject goSocket;
	public UILabel lb_username ;
	public UILabel lb_gold;

	private List<EsObject> listfriend;
	public GameObject tb_list;
	
	/// <summary>
	/// Both fields hold the last tapped row: its index into listfriend and its cell's GameObject
	/// name. A second tap before the reply arrives overwrites them.
	/// </summary>
	private int savedNumberSent;
	private string namecell = string.Empty;
		
	void Start ()
	{
		// Setup runs only while a level load is in progress. Otherwise there is no subscription,
		// listfriend stays null and no request is sent.
		if (Application.isLoadingLevel) {	
			lb_username.text = User.userName;
			lb_gold.text= GameInfo.convertMoney (User.money);	
			PelviRexMess.instance.addTo (this.gameObject);
			PelviRexLoadView.instance.addTo (this.gameObject);
			goSocket =  GameObject.Find ("PelviRexSocket");
			goSocket.GetComponent<PelviRexSocket> ().MyEventPluginMessage += onPluginMessageEvent;
			
			listfriend = new List<EsObject> ();
			PelviRexLoadView.instance.showLoading();
			goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.getListBubbyWithType (MSG_GET_LIST_FRIENDS));
		}
	
		
	}

	
	/// <summary>
	/// Destroy takes effect after the current frame's update, so the old rows remain until then.
	/// The yield only ends the coroutine after that frame.
	/// </summary>
	private IEnumerator destroyObject (GameObject go)
	{
		foreach (Transform traf in go.transform) {
			GameObject.Destroy (traf.gameObject);
		}
		
		
		yield return new WaitForEndOfFrame ();
		
	}
	

	void onPluginMessageEvent (Telsarex.Electroserver5.Api.PluginMessageEvent ev)
	{
		Util.Log ("PUNGIN MESSAGE EVENT ON TTCN " + ev.Parameters + "/" + ev.PluginName);
		EsObject param = ev.Parameters;
		string pluginName = ev.PluginName;
		
		// If key "1" is missing the type is 0, which falls to the default case. The loading view
		// is hidden for every message type.
		int msgType = param.getInteger ("1", 0);
		PelviRexLoadView.instance.hiddenLoading();
		switch (msgType) {
			
		 
		case MSG_GET_LIST_FRIENDS: 
			{
				if (param.variableExists ("2")) {
					EsObject[] o = param.getEsObjectArray ("2");
					// Clearing and then refilling keeps listfriend in the same order as the server
					// array, so row i always matches listfriend[i].
					if (listfriend.Count > 0) {
						listfriend.Clear ();
					}
					for (int i = 0; i < o.Length; i++) {
						listfriend.Add (o [i]);
					}
					
					if (listfriend.Count > 0) {
						for (int i = 0; i < listfriend.Count; i++) {
							EsObject objFriend = listfriend [i];
							GameObject go = Instantiate (Resources.Load ("cell_friend")) as GameObject;
							// The row index is stored in both the cell name and ButtonIntValue.
							// For example, the third entry gets name "2", value 2 and the
							// displayed number "3".
							go.name = i.ToString ();
							go.GetComponent<MyButtonData> ().ButtonIntValue = i;
							go.transform.GetChild (0).GetComponent<UILabel> ().text = (i + 1).ToString ();
							go.transform.GetChild (1).GetComponent<UILabel> ().text = objFriend.getString ("1", string.Empty);
							
							// Key "3" holds a nested object. Its "1" string is formatted as money,
							// and its "3" flag turns the sprite at child 5 on or off.
							EsObject vip = objFriend.getEsObject ("3");
							go.transform.GetChild (2).GetComponent<UILabel> ().text = GameInfo.convertMoney (vip.getString ("1", string.Empty));
							go.transform.GetChild (5).GetComponent<UISprite> ().enabled = vip.getBoolean ("3", false);
							// In the friend list, child 3 is hidden and child 4 removes the
							// friend. In the request list, child 3 confirms the request and child
							// 4 cancels it.
							go.transform.GetChild (3).gameObject.SetActive (false);
							EventDelegate.Add (go.transform.GetChild (4).GetComponent<UIButton> ().onClick, onHuyBan);
							go.transform.parent = tb_list.transform;
							go.transform.localScale = new Vector3 (1, 1, 1);						
						}
						tb_list.GetComponent<UITable> ().repositionNow = true;
					
						
					} else {
						PelviRexMess.instance.setText ("Danh sách bạn bè trống !");
						
					}
				} else {
					PelviRexMess.instance.setText ("Danh sách bạn bè trống !");
				}
			}
			break;
		case MSG_GET_LIST_FRIEND_REQUEST: 
			{
				if (param.variableExists ("2")) {
					EsObject[] o = param.getEsObjectArray ("2");
					if (listfriend.Count > 0) {
						listfriend.Clear ();
					}
					
					for (int i = 0; i < o.Length; i++) {
						listfriend.Add (o [i]);
					}
					if (listfriend.Count > 0) {
						for (int i = 0; i < listfriend.Count; i++) {
							EsObject objFriend = listfriend [i];
							GameObject go = Instantiate (Resources.Load ("cell_friend")) as GameObject;
							go.name = i.ToString ();
							go.GetComponent<MyButtonData> ().ButtonIntValue = i;
							go.transform.GetChild (0).GetComponent<UILabel> ().text = (i + 1).ToString ();
							go.transform.GetChild (1).GetComponent<UILabel> ().text = objFriend.getString ("1", string.Empty);
							
							EsObject vip = objFriend.getEsObject ("3");
							go.transform.GetChild (2).GetComponent<UILabel> ().text = GameInfo.convertMoney (vip.getString ("1", string.Empty));
							go.transform.GetChild (5).GetComponent<UISprite> ().enabled = vip.getBoolean ("3", false);
							EventDelegate.Add (go.transform.GetChild (3).GetComponent<UIButton> ().onClick, onConfirmInvite);
							EventDelegate.Add (go.transform.GetChild (4).GetComponent<UIButton> ().onClick, onCancelInvite);
							go.transform.parent = tb_list.transform;
							go.transform.localScale = new Vector3 (1, 1, 1);
						}
						
						tb_list.GetComponent<UITable> ().repositionNow = true;
					} else {
						
						PelviRexMess.instance.setText ("Không có yêu cầu kết bạn !");
						
					}
				} else {	
					PelviRexMess.instance.setText ("Không có yêu cầu kết bạn !");
				}
			}
			break;
			
		case MSG_FRIEND_REQUEST: 
			{
				// Key "3" is compared with the local user name to decide whether this reply is the
				// result of this client's own tap or a notice about someone else.
				if (param.variableExists ("3")) {
					if (!param.getString ("3", string.Empty).Equals (User.userName)) {
						
						PelviRexMess.instance.setText ("Bạn đã gửi lời mời kết bạn tới " + param.getString ("2", string.Empty));
						
						// The row index and cell name come from the last tap, and the request list
						// is then fetched again from the server.
						listfriend.RemoveAt (savedNumberSent);
						deleteCellInTable (namecell, tb_list);
						requestGetListInvitedfriends ();
						
						
					} else {
						PelviRexMess.instance.setText ("Bạn đã nhận được lời mời kết bạn từ " + param.getString ("3", string.Empty));
					}
		
				}	
			}
			break;
		case MSG_REMOVE_FRIEND: 
			{
				if (param.variableExists ("3")) {
					// This check is the reverse of the request and cancel cases: a name in key "3"
					// that equals the local user marks this client's own removal.
					if (param.getString ("3", string.Empty).Equals (User.userName)) {
						
						PelviRexMess.instance.setText ("Bạn đã hủy kết bạn với " + param.getString ("2", string.Empty));
						
						listfriend.RemoveAt (savedNumberSent);
						deleteCellInTable (namecell, tb_list);
						requestGetListfriends ();
						
						
					} else {
						PelviRexMess.instance.setText (param.getString ("3", string.Empty) + " đã hủy kết bạn với bạn");
					}
					
				}
			}
			break;
		case MSG_CANCEL_INVITE: 		
			{
				if (param.variableExists ("3")) {
					if (!param.getString ("3", string.Empty).Equals (User.userName)) {
						
						PelviRexMess.instance.setText ("Bạn đã hủy lời mời kết bạn với " + param.getString ("2", string.Empty));
						listfriend.RemoveAt (savedNumberSent);
						deleteCellInTable (namecell, tb_list);
						requestGetListInvitedfriends ();
						
					} else {
			
						PelviRexMess.instance.setText (param.getString ("3", string.Empty) + " đã hủy lời mời kết bạn của bạn");
					}
					
				}
			}
			break;	
		case MSG_NOTIFICATION_FRIEND_INVITE_REQUEST: 
			{
			
				// Only a notice is shown, and only when key "3" matches the user; the list does
				// not change.
				if (param.variableExists ("3")) {
					if (param.getString ("3", string.Empty).Equals (User.userName)) {
						PelviRexMess.instance.setText ("Bạn đã gửi lời mời kết bạn tới " + param.getString ("2", string.Empty));
					}
				}

		
			}
			break;
		
		default : break;
			
	
		
		}
	}

	/// <summary>
	/// Destroys the first child whose name matches exactly, then asks the table to lay out again.
	/// Any later child with the same name is kept.
	/// </summary>
	private void deleteCellInTable (string name, GameObject table)
	{
		foreach (Transform t in table.transform) {
			if (t.name.Equals(name)) {
				GameObject.Destroy(t.gameObject);
				break;
			}
		}
		
		table.GetComponent<UITable> ().repositionNow = true;
		
	}

	


	private void onHuyBan ()
	{
		// UIButton.current is the button being clicked. Its parent is the row cell that holds the
		// index, so each button must be a direct child of its cell.
		int position = UIButton.current.transform.parent.GetComponent<MyButtonData> ().ButtonIntValue;
		EsObject obj = listfriend [position];
		savedNumberSent = position;
		namecell = UIButton.current.transform.parent.name;
		PelviRexLoadView.instance.showLoading();
		goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.removeFriend (obj.getString ("1", string.Empty)));
	}
	
	private void onCancelInvite ()
	{
		int position = UIButton.current.transform.parent.GetComponent<MyButtonData> ().ButtonIntValue;
		EsObject obj = listfriend [position];
		savedNumberSent = position;
		namecell = UIButton.current.transform.parent.name;
		PelviRexLoadView.instance.showLoading();
		goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.cancelInvite (obj.getString ("1", string.Empty)));
	}
	
	private void onConfirmInvite ()
	{
		int position = UIButton.current.transform.parent.GetComponent<MyButtonData> ().ButtonIntValue;
		EsObject obj = listfriend [position];
		savedNumberSent = position;
		namecell = UIButton.current.transform.parent.name;
		PelviRexLoadView.instance.showLoading();
		goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.confirmInvite (obj.getString ("1", string.Empty)));
	}
	
	/// <summary>
	/// Shows go1, hides go2, then clears the table and requests the friend list.
	/// </summary>
	public void onClickListFriends (GameObject go1, GameObject go2)
	{
		go1.SetActive (true);
		go2.SetActive (false);
		requestGetListfriends (); 
	}

	public void onClickListInvitedFriends (GameObject go1, GameObject go2)
	{
		go1.SetActive (true);
		go2.SetActive (false);
		requestGetListInvitedfriends ();
			
	}

	private void requestGetListfriends ()
	{
		// The old rows are cleared when the request is sent, and the reply handler builds the new
		// ones.
		if (tb_list.transform.childCount > 0) {
			StartCoroutine (destroyObject (tb_list));
		}
		PelviRexLoadView.instance.showLoading();
		goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.getListBubbyWithType (MSG_GET_LIST_FRIENDS));
	}
	
	private void requestGetListInvitedfriends ()
	{
		if (tb_list.transform.childCount > 0) {
			StartCoroutine (destroyObject (tb_list));
		}
		PelviRexLoadView.instance.showLoading();
		goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.getListBubbyWithType (MSG_GET_LIST_FRIEND_REQUEST));
	}
	
	
	public void onBack ()
	{
		Application.LoadLevel (Save.lastScene);
	}
	
	void OnDestroy ()
	{
		// goSocket is null if Start's setup was skipped, so this check avoids unsubscribing in
		// that case.
		if (goSocket != null) {
			goSocket.GetComponent<PelviRexSocket> ().MyEventPluginMessage -= onPluginMessageEvent;
		}
	}
	
	

		
	
	
	
}
