/*
 * Counts down whole seconds on a label and hides its own object when the time runs out.
 */
using UnityEngine;

public class TimerProgress : MonoBehaviour {
	public GameObject lblTime;

	float timeLeft;

	// counts the seconds down on its label; 0 hides it
	public void setTimer(int seconds)
	{
		timeLeft = seconds;
		gameObject.SetActive(seconds > 0);
		showTime();
	}

	void showTime()
	{
		// Ceiling shows 2.3 seconds left as 3, so the label reads 1 until the time is fully gone.
		lblTime.GetComponent<UILabel>().text = timeLeft > 0 ? ((int)System.Math.Ceiling(timeLeft)).ToString() : string.Empty;
	}

	void Update () {
		if (timeLeft > 0) {
			timeLeft -= Time.deltaTime;
			showTime();
			if (timeLeft <= 0) {
				gameObject.SetActive(false);
			}
		}
	}
}
