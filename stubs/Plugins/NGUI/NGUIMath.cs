// Stand-in for NGUI's NGUIMath: the bounds of the widgets under a transform (each widget a rectangle of its size around its position).
using UnityEngine;

public static class NGUIMath
{
	// World-space bounds of the active widgets under the transform (itself included); a zero box at its position if none.
	public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
	{
		Vector3 min, max;
		if (!WidgetCorners(trans, null, out min, out max))
			return new Bounds(trans.position, Vector3.zero);
		return new Bounds((min + max) * 0.5f, max - min);
	}

	// Bounds of the active widgets under content, in the local space of relativeTo.
	internal static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
	{
		Vector3 min, max;
		if (!WidgetCorners(content, relativeTo, out min, out max))
			return new Bounds(Vector3.zero, Vector3.zero);
		return new Bounds((min + max) * 0.5f, max - min);
	}

	static bool WidgetCorners(Transform content, Transform space, out Vector3 min, out Vector3 max)
	{
		min = Vector3.zero;
		max = Vector3.zero;
		bool any = false;
		foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>())
		{
			if (!w.enabled)
				continue;
			float hw = w.width * 0.5f;
			float hh = w.height * 0.5f;
			Vector3[] corners =
			{
				new Vector3(-hw, -hh, 0f),
				new Vector3(-hw, hh, 0f),
				new Vector3(hw, hh, 0f),
				new Vector3(hw, -hh, 0f)
			};
			foreach (Vector3 local in corners)
			{
				Vector3 p = w.transform.TransformPoint(local);
				if (space != null)
					p = space.InverseTransformPoint(p);
				if (!any)
				{
					min = max = p;
					any = true;
					continue;
				}
				min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
				max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
			}
		}
		return any;
	}

	internal static float Clamp01(float v)
	{
		return v < 0f ? 0f : (v > 1f ? 1f : v);
	}
}
