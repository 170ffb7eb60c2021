/*
 * Handles touch input on one card sprite inside a TUPhom hand. A click toggles the card's raised
 * state, or in the LobbyLiengPlugin lobby asks the parent TUPhom to flip it. Dragging past a
 * width-based distance asks the parent to swap the card left or right. In Mau Binh mode, drag
 * start and end go to the BinhVC on the scene root instead. The caller must set currentPosLocal as
 * the card's rest position. isDisTouch blocks all input.
 */
using UnityEngine;
using System;

public class TUCard : MonoBehaviour {
	public bool isPush;
	public string nameCard;
	public int indexCard;
	public float distanceCard;//bien nay su dung khi de ha mau binh
	public int modNameCard;
	public int depthCard;
	public float withParent;
	public GameObject goSubContain;//chua collider nhan bat su kien khi card va cham nhau
	public bool isMauBinh;
	public bool isCardDoi;
	public bool isCardEat;
	public bool isDisTouch;
	public Vector3 currentPosLocal;

	// Use this for initialization
	void Start () {
		// The parent width is read once here. If the parent is resized, updateSizeParent must be
		// called, and that method throws when the parent has no UIWidget.
		if(gameObject.transform.parent.GetComponent<UIWidget>()!=null){
			withParent =  gameObject.transform.parent.GetComponent<UIWidget>().width;
		}
	}

	public void updateSizeParent(){
		withParent = gameObject.transform.parent.GetComponent<UIWidget>().width;
	}

	public void OnClick()
	{
		if(!isDisTouch)
		{
			// In this lobby every click toggles isPush, but only the change to pushed calls
			// latbaiOne. The next click only logs.
			if(GameInfo.name_plugin_select.Equals("LobbyLiengPlugin")){
				isPush = !isPush;
				if(isPush)
				{
					gameObject.transform.parent.GetComponent<TUPhom>().latbaiOne(gameObject);
				}else{
					Debug.Log("da lat");
				}
			}else{
				if(!isMauBinh)
				{
					isPush = !isPush;
					if(isPush)
					{
						//push
						Vector3 pos = new Vector3(gameObject.transform.localPosition.x,gameObject.GetComponent<UISprite>().height/3,0);
						gameObject.transform.localPosition = pos;
					}else
					{
						//down
						Vector3 pos = new Vector3(gameObject.transform.localPosition.x,0,0);
						gameObject.transform.localPosition = pos;
						Debug.Log("Down");
					}
				}
			}
		}
	}

	public void pushCard()
	{
		isPush = true;
		Vector3 pos = new Vector3(gameObject.transform.localPosition.x,gameObject.GetComponent<UISprite>().height/3,0);
		// Unlike OnClick, which snaps the card into place, this tweens it over 0.1 seconds.
		TweenPosition.Begin(gameObject,0.1f,pos);
	}

	public void downCard()
	{
		// Mau Binh cards are never lowered here and keep their isPush value.
		if(!isMauBinh){
			isPush = false;
			Vector3 pos = new Vector3(gameObject.transform.localPosition.x,0,0);
			TweenPosition.Begin(gameObject,0.1f,pos);
		}

	}

	void OnDrag()
	{
		if(!isDisTouch)
		{
			Util.Log("ONDRAG True");
			// Sprite width minus distanceCard sets the swap threshold. For example, with width 80
			// and distanceCard 30, the card must move 50 units from currentPosLocal.
			float distanceX = gameObject.GetComponent<UISprite>().width-distanceCard;
			float distanceMove = Mathf.Abs(gameObject.transform.localPosition.x - currentPosLocal.x);
			if(distanceMove >= distanceX) 
			{
				if(!isMauBinh)
				{//ko phai mb
					Debug.Log("1:"+withParent.ToString());
					// A card dragged more than half the parent width from centre on either side
					// snaps back to its rest position.
					if(gameObject.transform.localPosition.x < -withParent/2 || gameObject.transform.localPosition.x > withParent/2)
					{//cac vi tri ngoai can bia
						gameObject.transform.localPosition = currentPosLocal;
					}else if(currentPosLocal.x < gameObject.transform.localPosition.x)
					{
						// A card dragged right of its rest x passes false to doiViTri, and a card
						// dragged left passes true.
						gameObject.transform.parent.GetComponent<TUPhom>().doiViTri(gameObject,false);
					}else{
						gameObject.transform.parent.GetComponent<TUPhom>().doiViTri(gameObject,true);
					}
				}else{

				}
			}
		}
	}

	void OnDragStart(){
		Util.Log ("OnDragStart");
		if (!isDisTouch) {
			Util.Log ("OnDragStart true");
			if (isMauBinh) {
				// The parent's typeChi and this card's indexCard are passed on, so the parent must
				// carry a TUPhom.
				gameObject.transform.root.GetComponent<BinhVC> ().xapxepLaiIndex3Chi (gameObject.transform.parent.gameObject.GetComponent<TUPhom> ().typeChi, indexCard);
			}
		}
	}


	public void HandeleVachamSubContain (GameObject cardFrom, GameObject cardTo)
	{
		// Only the flag is set; both card arguments are left unread.
		isCardDoi = true;
	}

	void OnDragEnd()
	{
		if(!isDisTouch)
		{
			if(isCardEat){
				// A card marked as eaten keeps its disabled colour as the default after a drag.
				gameObject.GetComponent<UIButton>().defaultColor = gameObject.GetComponent<UIButton>().disabledColor;
			}
			if(isMauBinh)
			{
				gameObject.transform.root.GetComponent<BinhVC>().DoiChoCard2Chi(gameObject);
			}else{
				// Outside Mau Binh, a drag always ends back at currentPosLocal with the card
				// lowered. Any reordering has to come from doiViTri calls during the drag.
				gameObject.transform.localPosition = currentPosLocal;
				isPush = false;
			}

		}

	}

	void OnMouseDrag()
	{
		
	}


	// Update is called once per frame
	void Update () {
	
	}
}
