/*
 * Animates a stack of chip sprites made from the "xeng" prefab as children of this object.
 * increteaAni arms a timed insert, and Update then adds one chip every 0.05 seconds until two or
 * three are added. increteaAniNotEffect adds them all at once. removeAni destroys chips one by one
 * from the top every 0.1 seconds until fewer than three remain, then clears the rest. removeAll
 * clears everything immediately.
 */
using UnityEngine;


public class PotMoney : MonoBehaviour
{

	public bool isInsert;
	private int numberXeng;
	private int nextIndex;
	private float timeInsert = 0.05f;
	private float timeRemove = 0.1f;
	private int currentChildCount;

	private int currentCountRemove;
	private bool isRemove;
	void Start()
	{

	}

	public void increteaAni()
	{
		// The integer Random.Range excludes its upper bound, so 2 or 3 chips are added.
		int num = Random.Range(2,4);
		isInsert = true;
		nextIndex = 0;
		numberXeng = num;
		timeInsert = 0.05f;
		// New chips stack above the existing children. For example, with 4 children the first new
		// chip gets y 12 and depth 44.
		currentChildCount = gameObject.transform.childCount;

	}

	public void increteaAniNotEffect()
	{
        Debug.Log("not call");
		int num = Random.Range (2, 4);

		numberXeng = num;
		// The count is zeroed here, so these chips start at y 0 and depth 40 even if chips already
		// exist.
		currentChildCount = 0;
		nextIndex = 0;
		for (int i = 0; i < numberXeng; i++) {
			// This gives values 1 to 4, picking one of the sprites gp_pot1 to gp_pot4.
			int rd = Random.Range (1, 5);
			string strSprite = "gp_pot" + rd.ToString ();
			GameObject xeng = (GameObject)Instantiate (Resources.Load ("xeng"));
			xeng.GetComponent<UISprite> ().spriteName = strSprite;
			xeng.transform.parent = gameObject.transform;
			xeng.GetComponent<UIWidget> ().width = 44;
			xeng.GetComponent<UIWidget> ().height = 42;
			xeng.GetComponent<UIWidget> ().depth = 40 + nextIndex + currentChildCount;
			xeng.transform.localPosition = new Vector3 (0, (currentChildCount + nextIndex) * 3, 0);
			nextIndex++;
		}
	}



	private void insertXeng()
	{
		int rd = Random.Range(1,5);
		string strSprite = "gp_pot" + rd.ToString();
		GameObject xeng = (GameObject)Instantiate(Resources.Load("xeng"));
		xeng.GetComponent<UISprite>().spriteName = strSprite;
		xeng.transform.parent = gameObject.transform;
		xeng.GetComponent<UIWidget>().width = 44;
		xeng.GetComponent<UIWidget>().height = 42;
		xeng.GetComponent<UIWidget>().depth = 40+nextIndex+ currentChildCount;
		xeng.transform.localPosition = new Vector3(0,(currentChildCount+nextIndex)*3,0);
		nextIndex++;
		if(nextIndex >= numberXeng)
		{
			isInsert = false;
		}
	}

	public void removeAni()
	{

		timeRemove = 0.1f;
		isRemove = true;
		// Removal starts from the current child count, so chips added later are not counted.
		currentCountRemove = gameObject.transform.childCount;
	}


	private void removeXeng()
	{
		try
		{
			// Decrementing first makes the index point at the top chip. With 5 children, the first
			// two ticks destroy indexes 4 and 3, and the third tick clears the remaining 3.
			currentCountRemove --;
			if(currentCountRemove>=3)
			{
				NGUITools.Destroy(gameObject.transform.GetChild(currentCountRemove).gameObject);

			}else{
				isRemove = false;
				// This loop only ends if each NGUITools.Destroy call drops childCount right away.
				while(gameObject.transform.transform.childCount > 0)
				{
					NGUITools.Destroy(gameObject.transform.transform.GetChild(0).gameObject);
				}
			}
		}
		catch(System.Exception e)
		{
			Util.Log("LỖI REMOVE XENG  "+e.Message);
		}
	}

	public void removeAll()
	{
		while(gameObject.transform.transform.childCount > 0)
		{
			NGUITools.Destroy(gameObject.transform.transform.GetChild(0).gameObject);
		}
	}

	// Update is called once per frame
	void Update()
	{
		if(isInsert)
		{
			timeInsert -= Time.deltaTime;
			if(timeInsert <= 0)
			{
				// The timer resets to a fixed value rather than carrying over the overshoot, so at
				// most one chip is added per frame.
				timeInsert = 0.05f;
				insertXeng();
			}
		}

		if(isRemove)
		{
			timeRemove -= Time.deltaTime;
			if(timeRemove <= 0)
			{
				timeRemove = 0.1f;
				removeXeng();
			}
		}

	}
}
