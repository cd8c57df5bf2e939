// Stand-in for NGUI's UIAnchor: places its object at a side of a widget (or of the UI camera's view), plus an offset relative to that size; once, on its first frame.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public enum Side
	{
		Bottom,
		Center
	}

	public Side side = Side.Center;
	public Vector2 relativeOffset = Vector2.zero;
	public UIWidget widgetContainer;

	bool started;

	void Start()
	{
		started = true;
	}

	void Update()
	{
		Place();
		enabled = false;
	}

	public void ScreenSizeChanged()
	{
		if (started)
			Place();
	}

	void Place()
	{
		Vector3 here = transform.position;
		if (widgetContainer != null)
		{
			Bounds b = NGUIMath.CalculateAbsoluteWidgetBounds(widgetContainer.transform);
			Vector3 size = b.size;
			float y = side == Side.Bottom ? b.min.y : b.center.y;
			transform.position = new Vector3(b.center.x + relativeOffset.x * size.x, y + relativeOffset.y * size.y, here.z);
			return;
		}
		Camera cam = UICamera.mainCamera;
		if (cam == null)
			return;
		float vy = side == Side.Bottom ? 0f : 0.5f;
		Vector3 p = cam.ViewportToWorldPoint(new Vector3(0.5f + relativeOffset.x, vy + relativeOffset.y, 0f));
		transform.position = new Vector3(p.x, p.y, here.z);
	}
}
