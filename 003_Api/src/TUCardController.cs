using UnityEngine;

public class TUCardController : MonoBehaviour {
	public string nameCard;
	public string codeCard;
	// Use this for initialization
	void Start () {
		
	}

	void OnClick()
	{

	}

	// Update is called once per frame
	void Update () {
	
	}
}
