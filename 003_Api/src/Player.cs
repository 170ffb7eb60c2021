using UnityEngine;

public class Player {
	public string uuid;
	public string userName;
	public string money;
	public string avatar;
	public string textChat;
	public int numberRemainCardTL;
	public string currentBet;
	public string moneyBetPoker = string.Empty;
	public int position;//IN vi tri
	public int positionNew;
	public bool isOwner;
	public bool isBanker;
	public bool isPlayingPlayer = true;
	public string stringState = string.Empty;
	public string moneyUseInGame;
	//----------- thu thuat danh bai
	//--Sam
	public bool isHaveCardPoker;//CO BAI POKER KHÔNG
	public int[] arrCardDanh;//MẢNG BÀI MÌNH ĐÁNH ĐI
	//

	//--PHOM
	public int[] arrCardHa;
	public int[] arrCardAn;
	public int[] arrRemain;
	public int[] arrCardPhomMe;
	public bool isLaying;

	void Start () {
	
	}
	
	void Update () {
	
	}
}
