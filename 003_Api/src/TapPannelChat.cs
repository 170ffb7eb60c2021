using UnityEngine;

public class TapPannelChat : MonoBehaviour {
	public GameObject goText;
	// Use this for initialization
	void Start () {
	
	}

	public void sendChat(){
		GameObject goSocket = GameObject.Find("PelviRexSocket");
		string mess = goText.GetComponent<UIInput>().value;
		goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.chatInRoomWithRoomId(GameInfo.roomID,GameInfo.zoneID,mess));
		gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
