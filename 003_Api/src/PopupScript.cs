using UnityEngine;

public class PopupScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void HiddenSelf()
	{
		if(gameObject.transform.localScale.x == 1){
			PopupEffects.ZoomInPop(gameObject);
		}
	}
}
