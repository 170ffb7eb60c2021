using UnityEngine;

public class MyButtonData : MonoBehaviour {
	
	public int ButtonIntValue;
	
	public bool ButtonState;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
}
