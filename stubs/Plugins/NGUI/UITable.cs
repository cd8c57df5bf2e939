// Stand-in for NGUI's UITable: lays its active children out in name order in rows of `columns` (one row if 0), each cell as large as its widgets, going down.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	public int columns;
	public Vector2 padding = Vector2.zero;

	void Start()
	{
		Reposition();
	}

	public void Reposition()
	{
		List<Transform> children = UIGrid.SortedActiveChildren(transform);
		int count = children.Count;
		if (count == 0)
			return;
		int perRow = columns > 0 ? columns : count;
		int rows = (count + perRow - 1) / perRow;

		// Each child's widget bounds in its own space, scaled into the table's.
		Vector3[] mins = new Vector3[count];
		Vector3[] maxs = new Vector3[count];
		float[] colWidth = new float[perRow];
		float[] rowHeight = new float[rows];
		for (int i = 0; i < count; i++)
		{
			Transform t = children[i];
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t, t);
			Vector3 s = t.localScale;
			mins[i] = new Vector3(b.min.x * s.x, b.min.y * s.y, 0f);
			maxs[i] = new Vector3(b.max.x * s.x, b.max.y * s.y, 0f);
			colWidth[i % perRow] = Mathf.Max(colWidth[i % perRow], maxs[i].x - mins[i].x);
			rowHeight[i / perRow] = Mathf.Max(rowHeight[i / perRow], maxs[i].y - mins[i].y);
		}

		// Each child's top-left corner goes to its cell's top-left corner, inside the padding.
		float top = 0f;
		for (int r = 0; r < rows; r++)
		{
			float left = 0f;
			for (int c = 0; c < perRow; c++)
			{
				int i = r * perRow + c;
				if (i >= count)
					break;
				Transform t = children[i];
				float z = t.localPosition.z;
				t.localPosition = new Vector3(left + padding.x - mins[i].x, -(top + padding.y) - maxs[i].y, z);
				left += colWidth[c] + padding.x * 2f;
			}
			top += rowHeight[r] + padding.y * 2f;
		}
	}
}
