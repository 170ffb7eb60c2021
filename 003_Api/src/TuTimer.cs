using UnityEngine;

public class TuTimer : MonoBehaviour {

	public delegate void Finish(float timeDiff, GameObject goParent);
	// fires once when the time given to Begin is up; timeDiff is how far the frame went past it
	public event Finish onFinish;

	float timeLeft;
	bool isRun;

	// the timer of goParent, added when it has none
	public static TuTimer instance(GameObject goParent)
	{
		TuTimer timer = goParent.GetComponent<TuTimer>();
		if (timer == null) {
			timer = goParent.AddComponent<TuTimer>();
		}
		return timer;
	}

	public void Begin(float seconds)
	{
		timeLeft = seconds;
		isRun = true;
	}

	void Update () {
		if (isRun) {
			timeLeft -= Time.deltaTime;
			if (timeLeft <= 0) {
				isRun = false;
				if (onFinish != null) {
					onFinish(-timeLeft, gameObject);
				}
			}
		}
	}
}
