// Stand-in for NGUI's UIGrid: lays its active children out in cells of a fixed size, in name order, in rows (or columns) of maxPerLine.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	void Start()
	{
		Reposition();
	}

	public void Reposition()
	{
		int x = 0;
		int y = 0;
		foreach (Transform t in SortedActiveChildren(transform))
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, z)
				: new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				y++;
			}
		}
	}

	// The active children, ordered by name (children of equal name keep their order).
	internal static List<Transform> SortedActiveChildren(Transform parent)
	{
		List<Transform> list = new List<Transform>();
		foreach (Transform t in parent)
			if (t.gameObject.activeSelf)
				list.Add(t);
		List<Transform> original = new List<Transform>(list);
		list.Sort((a, b) =>
		{
			int c = string.CompareOrdinal(a.name, b.name);
			return c != 0 ? c : original.IndexOf(a).CompareTo(original.IndexOf(b));
		});
		return list;
	}
}
