/*
 * Shows a countdown on this object's UISprite: assigning a positive timeRun fills it and lets
 * Update drain it, while onFinishTuTime, subscribed to a TuTimer on the same object, shifts the
 * remaining time once.
 */
using UnityEngine;

public class TuProcessRound : MonoBehaviour {

	float _timeRun;
	float timeInterval;
	bool isRun ;

	public float timeRun {
		set {
			_timeRun = value;
			if(timeRun > 0)
			{
				isRun = true;
				timeInterval = timeRun;
				gameObject.GetComponent<UISprite>().fillAmount = 1;
			}else{
				gameObject.GetComponent<UISprite>().fillAmount = 0;
			}
		}
		get {
			return _timeRun;
		}
	}
	void setTimeNext()
	{
		gameObject.GetComponent<UISprite>().fillAmount = 1;
	}
	void onFinishTuTime(float timeDiff,GameObject goParent)
	{
		// Unsubscribing first means this handler runs once per subscription.
		gameObject.GetComponent<TuTimer>().onFinish -= onFinishTuTime;
		timeInterval = timeInterval - 0.1f + timeDiff;
		if(timeInterval>=0)
		{
			gameObject.GetComponent<UISprite>().fillAmount = timeInterval/timeRun;
			gameObject.GetComponent<UISprite>().color = Color.red;
			setTimeNext();
		}else{
			gameObject.GetComponent<UISprite>().fillAmount = 0;
		}
	}
	// Use this for initialization
	void Start () {
		timeRun = 0;
		gameObject.GetComponent<UISprite>().fillAmount = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(isRun)
		{
			timeInterval -= Time.deltaTime;
				if(timeRun>0)
				{
					// Example: timeRun 5 with 2 s elapsed leaves 3, so the fill is 3 / 5 = 0.6.
					gameObject.GetComponent<UISprite>().fillAmount = timeInterval/timeRun;
				}else{
					isRun = false;
				}
		}
	}
}
