// Stand-in for NGUI's UIWidget: the base of labels, sprites and textures; keeps colour, alpha, size and depth, and draws nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public int depth;

	public float alpha
	{
		get { return color.a; }
		set
		{
			Color c = color;
			c.a = value;
			color = c;
		}
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}
}
