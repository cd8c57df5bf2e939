using UnityEngine;

/// <summary>
/// Adds pages to a horizontal scroll view: the page shown is worked out from how far the content has
/// moved, and a change is sent to the target as onGridPageChanged(page).
/// </summary>
public class UIDraggablePageAddtion : MonoBehaviour {
	public GameObject target;
	public float pageWidth = 1f;

	int currentPage = -1;

	void LateUpdate() {
		if(pageWidth <= 0)
			return;
		int page = Mathf.Max(0, Mathf.RoundToInt(-transform.localPosition.x / pageWidth));
		if(page != currentPage) {
			currentPage = page;
			if(target != null)
				target.SendMessage("onGridPageChanged", page, SendMessageOptions.DontRequireReceiver);
		}
	}
}
