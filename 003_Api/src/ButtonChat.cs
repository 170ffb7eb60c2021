using UnityEngine;

public class ButtonChat : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick(){
		//set chat content code
		GameObject goSocket = GameObject.Find("PelviRexSocket");
		string chat = gameObject.name;
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.chatInRoomWithRoomId(GameInfo.roomID,GameInfo.zoneID,chat));
		
		GameObject panel = GameObject.Find ("pf_panel_chat");
		if (panel != null) {
			
			panel.SetActive(false);
			
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
