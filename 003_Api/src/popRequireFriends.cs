using UnityEngine;

// the "friend request" popup of the tables; the caller writes the question on its first label
public class popRequireFriends : MonoBehaviour {
	string nameFriend = string.Empty;// who asked, for the popup's own buttons

	public void showSelf(string name)
	{
		nameFriend = name;
		PopupEffects.ZoomOutPop(gameObject);
	}
}
