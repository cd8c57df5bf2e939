using UnityEngine;

/// <summary>
/// The badge counting gifts (hearts) that arrived since the player last looked.
/// </summary>
public class HeartArrivedBoxControl : MonoBehaviour {
	public static HeartArrivedBoxControl instance;

	public GameObject badge;
	public UILabel lblCount;

	int badgeCount;

	void Awake() {
		instance = this;
		showBadge();
	}

	public void resetBadgeCount() {
		badgeCount = 0;
		showBadge();
	}

	void showBadge() {
		if(badge != null)
			badge.SetActive(badgeCount > 0);
		if(lblCount != null)
			lblCount.text = badgeCount.ToString();
	}
}
