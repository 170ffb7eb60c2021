using UnityEngine;

// the chat bubble over a seat: shows what the player said for a few seconds
public class TapChat : MonoBehaviour {
	public GameObject lblChat;
	const float TIME_SHOW = 3f;

	float timeLeft;

	public void setText(string text)
	{
		lblChat.GetComponent<UILabel>().text = text;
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
