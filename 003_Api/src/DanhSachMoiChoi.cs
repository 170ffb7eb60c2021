/*
 * Shows a list of players returned by the server, lets the user tick several of them and sends
 * them an invitation to the current room. The static instance getter creates the panel from a
 * prefab and keeps it inactive. setShow attaches the panel, subscribes to plugin messages and
 * requests the list. The command 511 reply fills the table through DrawList, onSelect toggles rows
 * into listInvited, and SendInvite sends the collected names. panelDanhSachMoiChoi and _instance
 * are static, so every caller shares one panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class DanhSachMoiChoi : MonoBehaviour {

	private static DanhSachMoiChoi _instance;
	private static GameObject panelDanhSachMoiChoi;

	GameObject goSocket;

	/// <summary>
	/// Names of ticked rows, taken from each row's GameObject name. onSelect adds a name on tick
	/// and removes it on untick, so a ticked row appears once.
	/// </summary>
	private List<string> listInvited;

	private Telsarex.Electroserver5.Api.EsObject[] arrInvite;
	public GameObject go_table;

	void Start () 
	{
		PelviRexLoadView.instance.hiddenLoading ();
		listInvited = new List<string> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void setShow(GameObject goPa)
	{
		// Reparenting and then resetting local position and scale centres the panel at unit scale
		// inside goPa, whatever its earlier transform was.
		panelDanhSachMoiChoi.transform.parent = goPa.transform;
		panelDanhSachMoiChoi.transform.localPosition = new Vector3 (0, 0, 0);
		panelDanhSachMoiChoi.transform.localScale = new Vector3 (1, 1, 1);
		goSocket = GameObject.Find ("PelviRexSocket");
		// Removing before adding keeps a single handler when setShow is called repeatedly;
		// removing an absent delegate does nothing.
		goSocket.GetComponent<PelviRexSocket> ().MyEventPluginMessage -= new PelviRexSocket.DelegatePluginMessageOnProcess (onPluginMessageEvent);
		goSocket.GetComponent<PelviRexSocket> ().MyEventPluginMessage += new PelviRexSocket.DelegatePluginMessageOnProcess (onPluginMessageEvent);
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.GetListInvite(GameInfo.zoneID,GameInfo.roomID));
	}

	public void hidden()
	{
		panelDanhSachMoiChoi.SetActive (false);
	}
	void onPluginMessageEvent (Telsarex.Electroserver5.Api.PluginMessageEvent ev)
	{
		Telsarex.Electroserver5.Api.EsObject param1 =	ev.Parameters;
		int cmd = param1.getInteger("cmd",0);
		switch(cmd)
		{
		case 511:
		{
			if(panelDanhSachMoiChoi != null)
			{
				// A missing array leaves the panel unchanged; an empty one hides it and shows a
				// notice.
				arrInvite =  param1.getEsObjectArray("93",null);
				if(arrInvite != null)
				{
					if(arrInvite.Length > 0)
					{
						panelDanhSachMoiChoi.SetActive(true);
						DrawList();
					}
					else
					{
						panelDanhSachMoiChoi.SetActive(false);
						PelviRexMess.instance.setText("Không tìm thấy người chơi !");
					}
				}

			}
			break;
		}
		default:
			break;
		}
		
	}

	void onPrivateMessageEvent (Telsarex.Electroserver5.Api.PrivateMessageEvent ev)
	{
		
	}

	void DrawList()
	{
		try
		{
			if(go_table == null)
			{
				// When no table was assigned in the inspector, the panel's first grandchild is
				// used.
				go_table = panelDanhSachMoiChoi.transform.GetChild(0).GetChild(0).gameObject;
			}

			if(go_table.transform.childCount > 0)
			{
				foreach(Transform go in go_table.transform)
				{
					Destroy(go.gameObject);
				}
			}
			// The selection is reset along with the rows, so names from an earlier list are not
			// sent.
			listInvited = new List<string> ();
			for(int i =0;i <arrInvite.Length ;i ++)
			{
				Telsarex.Electroserver5.Api.EsObject item = arrInvite[i];
				GameObject itemUser = Instantiate(Resources.Load("pf_itemInvite")) as GameObject;
				// The row's index in arrInvite is stored on its button so that onSelect can find
				// it through UIButton.current. This relies on row i being child i of the table.
				itemUser.GetComponent<MyButtonData>().ButtonIntValue = i;
				itemUser.GetComponent<MyButtonData>().ButtonState = false;
				// The value from key "5" becomes the row name, which is what is collected and
				// sent; the label shows key "u".
				itemUser.name = item.getString("5",string.Empty);
				itemUser.transform.GetChild(1).GetComponent<UILabel>().text = item.getString("u",string.Empty);
				EventDelegate.Add(itemUser.GetComponent<UIButton>().onClick,()=>onSelect());
				itemUser.transform.parent = go_table.transform;
				itemUser.transform.localScale = new Vector3(1,1,1);
			}
			go_table.GetComponent<UITable>().repositionNow = true;
		}
		catch(Exception e)
		{
			Util.Log("LOI DrawList " + e.Message);
		}
	}

	void onSelect()
	{
		// Toggles the clicked row: ButtonState flips, the checkbox sprite in child 0 follows it,
		// and the row name is added or removed.
		int indexClick = UIButton.current.gameObject.GetComponent<MyButtonData>().ButtonIntValue;
		go_table.transform.GetChild(indexClick).GetComponent<MyButtonData>().ButtonState = !go_table.transform.GetChild(indexClick).GetComponent<MyButtonData>().ButtonState;
		if(go_table.transform.GetChild(indexClick).GetComponent<MyButtonData>().ButtonState)
		{
			go_table.transform.GetChild(indexClick).GetChild(0).GetComponent<UISprite>().spriteName = "lg_check_on";
			listInvited.Add(go_table.transform.GetChild(indexClick).name);

		}
		else
		{
			go_table.transform.GetChild(indexClick).GetChild(0).GetComponent<UISprite>().spriteName = "lg_check_off";
			listInvited.Remove(go_table.transform.GetChild(indexClick).name);
		}
		go_table.GetComponent<UITable>().repositionNow = true;

	}

	public void SendInvite()
	{

		if(listInvited.Count > 0)
		{
			panelDanhSachMoiChoi.SetActive(false);
			Util.Log("SEN MOI CHOI invite|"+GameInfo.name_banchoi_select+"|" + GameInfo.zoneID.ToString () + "|" + GameInfo.roomID.ToString () + "|" + User.userName);
			// The second argument is one pipe-separated string of "invite", the selected table
			// name, zone ID, room ID, the sender's user name, game name, plugin name and zone
			// name, in that order.
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.InvitePlayers(listInvited.ToArray(),
			        "invite|"+GameInfo.name_banchoi_select+"|" + GameInfo.zoneID.ToString () + "|" +
			                                                                         GameInfo.roomID.ToString () + "|" + User.userName
			                 +"|"+ GameInfo.gameName +"|"+ GameInfo.name_plugin_select+"|"+GameInfo.name_zone_select));
			// Because the list is cleared after sending, a second press without new ticks shows
			// the prompt instead of resending.
			listInvited.Clear();
		}
		else
		{
			PelviRexMess.instance.setText("Chọn người cần mời chơi.");
		}
	}

	public void doNothing()
	{
		
	}

	

	public static DanhSachMoiChoi instance
	{
		get
		{
			// Unity's overloaded null check also treats a destroyed instance as null, so the panel
			// is rebuilt from the prefab after destruction. The new copy stays inactive until a
			// 511 reply activates it.
			if(_instance == null)
			{
				panelDanhSachMoiChoi = (GameObject)Instantiate(Resources.Load("pf_Panel_DanhSachMoiChoi"));
				panelDanhSachMoiChoi.SetActive(false);
				_instance = panelDanhSachMoiChoi.GetComponent<DanhSachMoiChoi>();
			}
			return _instance;
		}
	}

	void OnDestroy()
	{
		if (goSocket != null) {
			// hidden only deactivates the panel, so the handler stays subscribed until the panel
			// is destroyed here.
			goSocket.GetComponent<PelviRexSocket> ().MyEventPluginMessage -= new PelviRexSocket.DelegatePluginMessageOnProcess (onPluginMessageEvent);
		}
	}

}
