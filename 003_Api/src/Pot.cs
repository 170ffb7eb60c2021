using UnityEngine;

public class Pot : MonoBehaviour {
	public GameObject goPot;
	public GameObject goMoney;

	public string money = string.Empty;
	// Use this for initialization
	void Start () {
	
	}

}
