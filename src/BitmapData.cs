/*
 * Wraps a flat, row-major pixel array with its size and reads pixels with coordinates clamped to
 * the edges.
 */
using UnityEngine;

public class BitmapData
{
	public int height;
	public int width;
	private Color[] pixels;

	public BitmapData(Color[] _pixels, int _width, int _height)
	{
		height = _height;
		width = _width;
		pixels = _pixels;
	}

	public BitmapData(Texture2D texture)
	{
		height = texture.height;
		width = texture.width;
		pixels = texture.GetPixels();
	}
        
	public Color getPixelColor(int x, int y)
	{
		if (x >= width)
		{
			x = width - 1;
		}
		if (y >= height)
		{
			y = height - 1;
		}
		if (x < 0)
		{
			x = 0;
		}
		if (y < 0)
		{
			y = 0;
		}
		// With width 4, (2,1) reads index 6, and (10,-3) clamps to (3,0), which reads index 3.
		return pixels[(y * width) + x];
	}
}
