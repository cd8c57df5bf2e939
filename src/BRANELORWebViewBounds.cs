using UnityEngine;

/// <summary>
/// Where a web view goes on screen. Marker objects in the panel sit at the view's top-left and
/// bottom-right corners and at the leftmost and rightmost edges the page may use; their places
/// are read through the UI camera in screen pixels from the bottom left, as the web view calls
/// take them. A missing marker or camera falls back to the edge of the screen.
/// </summary>
public class BRANELORWebViewBounds : MonoBehaviour {

	public Transform leftTop;
	public Transform rightBottom;
	public Transform mostLeft;
	public Transform mostRight;

	public Vector2 getLTPosition() {
		return toScreen(leftTop, new Vector2(0, Screen.height));
	}

	public Vector2 getRBPosition() {
		return toScreen(rightBottom, new Vector2(Screen.width, 0));
	}

	public Vector2 getMostLeftPosition() {
		return toScreen(mostLeft, new Vector2(0, 0));
	}

	public Vector2 getMostRightPosition() {
		return toScreen(mostRight, new Vector2(Screen.width, 0));
	}

	Vector2 toScreen(Transform marker, Vector2 fallback) {
		Camera cam = UICamera.mainCamera;
		if(cam == null) {
			cam = Camera.main;
		}
		if(marker == null || cam == null) {
			return fallback;
		}
		Vector3 p = cam.WorldToScreenPoint(marker.position);
		return new Vector2(p.x, p.y);
	}
}
