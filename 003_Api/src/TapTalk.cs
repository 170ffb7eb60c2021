using UnityEngine;

// the dealer's speech bubble (Xoc Dia): shows what is happening at the table for a few seconds
public class TapTalk : MonoBehaviour {
	public GameObject lblTalk;
	const float TIME_SHOW = 3f;

	float timeLeft;

	public void setText(string text)
	{
		lblTalk.GetComponent<UILabel>().text = text;
		timeLeft = TIME_SHOW;
		gameObject.SetActive(true);
	}

	void Update () {
		if (timeLeft > 0) {
			timeLeft -= Time.deltaTime;
			if (timeLeft <= 0) {
				gameObject.SetActive(false);
			}
		}
	}
}
