// Stand-in for NGUI's NGUITools: adding children from prefabs, finding a parent's component, and panel and widget depths.
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public static class NGUITools
{
	// A copy of the prefab under the parent, at its origin with no rotation and unit scale, on the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	// The component on the object or the nearest of its parents.
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null)
			return null;
		return FindInParents<T>(go.transform);
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		for (Transform t = trans; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null)
				return comp;
		}
		return null;
	}

	// Raises the depth of the object's panels (all under it) if it has a panel, else of the widgets under it.
	public static void AdjustDepth(GameObject go, int adjustment)
	{
		if (go == null)
			return;
		if (go.GetComponent<UIPanel>() != null)
		{
			foreach (UIPanel p in go.GetComponentsInChildren<UIPanel>(true))
				p.depth += adjustment;
			return;
		}
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
			w.depth += adjustment;
	}

	// Renumbers the depths of the active panels under root (all panels if root is null) as 0, 1, 2... in their order, keeping ties.
	public static void NormalizePanelDepths(GameObject root)
	{
		List<UIPanel> panels = new List<UIPanel>(root != null ? root.GetComponentsInChildren<UIPanel>() : Object.FindObjectsOfType<UIPanel>());
		if (panels.Count == 0)
			return;
		List<int> order = new List<int>();
		for (int i = 0; i < panels.Count; i++)
			order.Add(i);
		order.Sort((a, b) => panels[a].depth != panels[b].depth ? panels[a].depth.CompareTo(panels[b].depth) : a.CompareTo(b));
		int next = 0;
		int last = panels[order[0]].depth;
		foreach (int i in order)
		{
			if (panels[i].depth != last)
			{
				last = panels[i].depth;
				next++;
			}
			panels[i].depth = next;
		}
	}

	// Fits the object's box collider to the widgets on and under it.
	public static void UpdateWidgetCollider(GameObject go)
	{
		if (go == null)
			return;
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null)
			return;
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(go.transform, go.transform);
		box.center = b.center;
		box.size = new Vector3(b.size.x, b.size.y, 0f);
	}
}
