using UnityEngine;

// what a lobby button stands for; the click handler reads it from UIButton.current
public class ButtonControllerVC : MonoBehaviour {
	public string btName = string.Empty;
	public int btValue;
}
