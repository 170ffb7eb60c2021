/*
 * Lets the player pick a new bet level for the current room on a slider of twelve fixed amounts,
 * then asks the server to apply it. On enable it subscribes to the socket's plugin messages,
 * copies GameInfo.betMoney into newBetting and positions the slider. OnChangeMucCuoc maps slider
 * moves back to an amount, and OnSendToChangeBet sends the request. Command 129 from the server
 * stores the new bet, hides the panel and rewrites the room label. The handler added in OnEnable
 * is removed in OnDisable, so each show keeps one subscription.
 */
using UnityEngine;

public class ChangeMucCuoc : MonoBehaviour {

	GameObject goSocket;
	public GameObject go_slider , lblMucCuoc;
	public GameObject lblBetRoomInfo;
	/// <summary>
	/// Amount chosen on the slider but not yet confirmed. It is reset to the current bet on every
	/// enable, so it differs from GameInfo.betMoney only after the slider moves.
	/// </summary>
	int newBetting;

	public void OnHidden()
	{
		gameObject.SetActive (false);
	}

	public void OnEnable()
	{
		goSocket = GameObject.Find ("PelviRexSocket");
		goSocket.GetComponent<PelviRexSocket> ().MyEventPluginMessage += new PelviRexSocket.DelegatePluginMessageOnProcess (OnPluginMessageEvent);
		newBetting = GameInfo.betMoney;
		SetBetWhenShow ();
		
	}

	void OnPluginMessageEvent (Telsarex.Electroserver5.Api.PluginMessageEvent ev)
	{
		// Any plugin message clears the loading overlay, including commands this panel does not
		// handle.
		PelviRexLoadView.instance.hiddenLoading ();
		Telsarex.Electroserver5.Api.EsObject param1 =	ev.Parameters;
		int cmd = param1.getInteger("cmd",0);
		switch(cmd)
		{

			
		case 129:
		{
			// Deactivating the panel runs OnDisable, which unsubscribes this handler; the rest of
			// this case still runs because the call is already in progress.
			OnHidden();
			// Stores the confirmed amount from key "b", falling back to 0 when the key is absent.
			GameInfo.betMoney = param1.getInteger("b",0);
			if(GameInfo.gameName == "TLMN_DemLa")
			{
				lblBetRoomInfo.GetComponent<UILabel>().text = "TLMN Đếm Lá - bàn "+GameInfo.convertMoney(GameInfo.betMoney.ToString());
			}
			if(GameInfo.gameName == "TLMN_MHB")
			{
				lblBetRoomInfo.GetComponent<UILabel>().text = "TLMN 123 - bàn "+GameInfo.convertMoney(GameInfo.betMoney.ToString());
			}
			else if(GameInfo.gameName == "Phom")
			{
				lblBetRoomInfo.GetComponent<UILabel>().text = "Phỏm - bàn "+GameInfo.convertMoney(GameInfo.betMoney.ToString());
			}
			else if(GameInfo.gameName == "Xam")
			{
				lblBetRoomInfo.GetComponent<UILabel>().text = "Sâm - bàn "+GameInfo.convertMoney(GameInfo.betMoney.ToString());
			}
			else if(GameInfo.gameName == "ChinesePoker")
			{
				lblBetRoomInfo.GetComponent<UILabel>().text = "Binh - bàn "+GameInfo.convertMoney(GameInfo.betMoney.ToString());
			}
			break;
		}

			default:
				break;
		}
	}

	

	public void OnDothing()
	{
		
	}

	/// <summary>
	/// Inverse of OnChangeMucCuoc: each known amount is placed on the upper edge of its slider
	/// band, e.g. 50000 at 0.775, which OnChangeMucCuoc maps back to 50000. An amount outside the
	/// twelve leaves the slider where it was, but the label below still shows that amount.
	/// </summary>
	void SetBetWhenShow()
	{
		if(GameInfo.betMoney == 100)
		{
			go_slider.GetComponent<UISlider>().value = 0;
		}
		else if(GameInfo.betMoney == 200)
		{
			go_slider.GetComponent<UISlider>().value = 0.1f;
		}
		else if(GameInfo.betMoney == 500)
		{
			go_slider.GetComponent<UISlider>().value = 0.2f;
		}
		else if(GameInfo.betMoney == 1000)
		{
			go_slider.GetComponent<UISlider>().value = 0.3f;
		}
		else if(GameInfo.betMoney == 2000)
		{
			go_slider.GetComponent<UISlider>().value = 0.4f;
		}
		else if(GameInfo.betMoney == 5000)
		{
			go_slider.GetComponent<UISlider>().value = 0.5f;
		}
		else if(GameInfo.betMoney == 10000)
		{
			go_slider.GetComponent<UISlider>().value = 0.6f;
		}
		else if(GameInfo.betMoney == 20000)
		{
			go_slider.GetComponent<UISlider>().value = 0.7f;
		}
		else if(GameInfo.betMoney == 50000)
		{
			go_slider.GetComponent<UISlider>().value = 0.775f;
		}
		else if(GameInfo.betMoney == 100000)
		{
			go_slider.GetComponent<UISlider>().value = 0.85f;
		}
		else if(GameInfo.betMoney == 200000)
		{
			go_slider.GetComponent<UISlider>().value = 0.925f;
		}
		else if(GameInfo.betMoney == 500000)
		{
			go_slider.GetComponent<UISlider>().value = 1f;
		}
		lblMucCuoc.GetComponent<UILabel>().text = GameInfo.convertMoney(GameInfo.betMoney.ToString());
	}

	public void OnChangeMucCuoc()
	{
		// Bands are half-open intervals (lower, upper]; e.g. 0.75 is above 0.7 and at most 0.775,
		// so it selects 50000. The bands above 0.7 are 0.075 wide, the lower ones 0.1.
		float betVal = go_slider.GetComponent<UISlider>().value;
		if(betVal == 0)
		{
			newBetting = 100;
		}
		else if(betVal >0 && betVal <= 0.1f)
		{
			newBetting = 200;
		}
		else if(betVal > 0.1f && betVal <= 0.2f)
		{
			newBetting = 500;
		}
		else if(betVal > 0.2f && betVal <= 0.3f)
		{
			newBetting = 1000;
		}
		else if(betVal > 0.3f && betVal <= 0.4f)
		{
			newBetting = 2000;
		}
		else if(betVal > 0.4f && betVal <= 0.5f)
		{
			newBetting = 5000;
		}
		else if(betVal > 0.5f && betVal <= 0.6f)
		{
			newBetting = 10000;
		}
		else if(betVal > 0.6f && betVal <= 0.7f)
		{
			newBetting = 20000;
		}
		else if(betVal > 0.7f && betVal <= 0.775f)
		{
			newBetting = 50000;
		}
		else if(betVal > 0.775f && betVal <= 0.85f)
		{
			newBetting = 100000;
		}
		else if(betVal > 0.85f && betVal <= 0.925f)
		{
			newBetting = 200000;
		}
		else if(betVal > 0.925f && betVal <= 1f)
		{
			newBetting = 500000;
		}
		// Only the label changes here; nothing is sent until OnSendToChangeBet.
		lblMucCuoc.GetComponent<UILabel> ().text = GameInfo.convertMoney (newBetting.ToString ());
	}

	public void OnSendToChangeBet()
	{
		// If the slider has not moved, newBetting still equals the current bet, so the else branch
		// shows a notice instead of sending.
		if(newBetting > 0 && newBetting != GameInfo.betMoney)
		{
			// The overlay stays up until the next plugin message reaches OnPluginMessageEvent,
			// which hides it.
			PelviRexLoadView.instance.showLoading();
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.changeBetInRoom(newBetting,GameInfo.roomID,GameInfo.zoneID));
		}
		else
		{
			PelviRexMess.instance.setText("Bạn đang ở trong phòng có mức cược này rồi !");
		}
	}
	void OnDisable()
	{
		if (goSocket != null) {
			goSocket.GetComponent<PelviRexSocket> ().MyEventPluginMessage -= new PelviRexSocket.DelegatePluginMessageOnProcess (OnPluginMessageEvent);
		}
	}
}
