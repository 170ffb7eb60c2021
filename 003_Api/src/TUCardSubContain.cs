/*
 * Relays 2D trigger contacts from a card's sub-collider while isCham is true. It marks the touched
 * card's parent TUCard as the swap target, tints it with its disabled colour and records it in
 * BinhVC.goCardDoi on the scene root. On exit it resets the tint to white and clears the record.
 * It expects each touching collider's parent to carry a TUCard and a UIButton.
 */
using UnityEngine;

public class TUCardSubContain : MonoBehaviour {
	//check xem card dang hoat dong hay unslot
	public bool isCham;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	
	void OnTriggerEnter2D(Collider2D col)
	{
		if(isCham)
		{
			col.transform.parent.transform.gameObject.GetComponent<TUCard>().isCardDoi = true;
			col.transform.parent.transform.gameObject.GetComponent<UIButton>().defaultColor = col.transform.parent.transform.gameObject.GetComponent<UIButton>().disabledColor;
			gameObject.transform.root.GetComponent<BinhVC>().goCardDoi = col.transform.parent.transform.gameObject;
		}
		

	}


	void OnTriggerExit2D(Collider2D col)
	{
		if(isCham)
		{
			col.transform.parent.transform.gameObject.GetComponent<TUCard>().isCardDoi = false;
			// Exit clears goCardDoi even while another card still overlaps. The next
			// OnTriggerStay2D sets it again.
			col.transform.parent.transform.gameObject.GetComponent<UIButton>().defaultColor = new Color (1, 1, 1, 1);
			gameObject.transform.root.GetComponent<BinhVC>().goCardDoi = null;
		}
		
	}
	
	void OnTriggerStay2D(Collider2D col)
	{
		if(isCham)
		{
			// Stay repeats Enter's work on each physics step, so with several overlapping cards
			// goCardDoi holds the last one processed.
			col.transform.parent.transform.gameObject.GetComponent<TUCard>().isCardDoi = true;
			col.transform.parent.transform.gameObject.GetComponent<UIButton>().defaultColor = col.transform.parent.transform.gameObject.GetComponent<UIButton>().disabledColor;
			gameObject.transform.root.GetComponent<BinhVC>().goCardDoi = col.transform.parent.transform.gameObject;
			Debug.Log("get card can doi"+col.transform.parent.transform.gameObject.GetComponent<TUCard>().nameCard);
		}
		
		
		
	}
}
