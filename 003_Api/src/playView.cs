using UnityEngine;

// one seat of a table (Ghe1..GheN): shows the player sitting there and what happens to him
public class playView : MonoBehaviour {
	public UILabel username;
	public UILabel money;
	public GameObject imgOwner;
	public GameObject bg_ghe;
	public GameObject goMoiChoi;
	public GameObject goPosition;
	public GameObject textChat;
	public GameObject goTapChat;
	public GameObject goTuRound;
	public GameObject goMoneyBet;
	public GameObject lblMoneyCuoc;
	public GameObject lblDiem;
	public GameObject rankOfHand;
	public GameObject goUserInfo;
	public GameObject goOnHandCardView;
	public GameObject goCardPoker;
	public GameObject goCardConLai;
	public GameObject goPhomCatch;
	public GameObject goPhomDrop;
	public int slotIndex;

	Player _player;

	// null empties the seat
	public Player player {
		set {
			_player = value;
			if (_player != null) {
				username.text = _player.userName;
				money.text = GameInfo.convertMoney(_player.money);
				imgOwner.SetActive(_player.isOwner);
			} else {
				username.text = string.Empty;
				money.text = string.Empty;
				imgOwner.SetActive(false);
			}
		}
		get {
			return _player;
		}
	}

	public void setTextMoney(string value)
	{
		if (_player != null) {
			_player.money = value;
		}
		money.text = GameInfo.convertMoney(value);
	}

	// the text that rises over the seat (money won or lost, "Bỏ lượt"...)
	public void setTextChat(string text)
	{
		textChat.GetComponent<UILabel>().text = text;
		textChat.SetActive(true);
	}

	// the player's bet beside the seat
	public void setMoneybet(string value)
	{
		Pot pot = goMoneyBet.GetComponent<Pot>();
		pot.money = value;
		pot.goMoney.GetComponent<UILabel>().text = GameInfo.convertMoney(value);
		if (!value.Equals(string.Empty)) {
			goMoneyBet.SetActive(true);
		}
	}

	public void hideMoneybet()
	{
		goMoneyBet.SetActive(false);
	}

	public void setRankOfHand(string text)
	{
		rankOfHand.GetComponent<UILabel>().text = text;
		rankOfHand.SetActive(true);
	}

	public void hideRankOfHand()
	{
		rankOfHand.SetActive(false);
	}

	// Mau Binh: the hand or the score of the seat on its points label
	public void setTextMauBinh(string text)
	{
		lblDiem.GetComponent<UILabel>().text = text;
		lblDiem.SetActive(true);
	}

	// what the player just did, written in place of his name; his name puts it back
	public void setGameState(string text)
	{
		username.text = text;
	}

	public void setPlayerGameState(string state)
	{
		if (_player != null) {
			_player.stringState = state;
			username.text = state.Equals(string.Empty) ? _player.userName : state;
		} else {
			username.text = state;
		}
	}

	public void setHideUserInfo()
	{
		goUserInfo.SetActive(false);
	}

	// the empty seat's invite button: the invitation list over this table
	public void clickMoiChoi()
	{
		DanhSachMoiChoi.instance.setShow(transform.root.gameObject);
	}
}
