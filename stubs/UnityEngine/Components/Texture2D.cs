// Stand-in for Unity's Texture2D: pixels held in a Color array (bottom row first), real PNG output, image size read from loaded files.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture2D : Texture
	{
		Color[] pixels;
		byte[] loadedImage;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			texWidth = Math.Max(width, 0);
			texHeight = Math.Max(height, 0);
			this.format = format;
		}

		public TextureFormat format { get; private set; }

		// The engine's small all-white texture.
		public static Texture2D whiteTexture
		{
			get { return new Texture2D(4, 4); }
		}

		// Pixels are made on first use, so large textures that are only loaded into cost nothing.
		Color[] Pixels
		{
			get
			{
				if (pixels == null)
				{
					pixels = new Color[texWidth * texHeight];
					Color blank = new Color(1f, 1f, 1f, 1f);
					for (int i = 0; i < pixels.Length; i++)
						pixels[i] = blank;
				}
				return pixels;
			}
		}

		void Changed()
		{
			loadedImage = null;
		}

		public Color[] GetPixels()
		{
			return GetPixels(0);
		}

		public Color[] GetPixels(int miplevel)
		{
			return (Color[])Pixels.Clone();
		}

		public void SetPixels(Color[] colors)
		{
			SetPixels(colors, 0);
		}

		public void SetPixels(Color[] colors, int miplevel)
		{
			if (colors == null || colors.Length != texWidth * texHeight)
				throw new ArgumentException("Array size must be at least width*height");
			pixels = (Color[])colors.Clone();
			Changed();
		}

		// Bilinear sample at normalised coordinates, wrapping or clamping by the wrap mode.
		public Color GetPixelBilinear(float u, float v)
		{
			if (texWidth == 0 || texHeight == 0)
				return new Color(0f, 0f, 0f, 0f);
			float x = u * texWidth - 0.5f;
			float y = v * texHeight - 0.5f;
			int x0 = (int)Math.Floor(x);
			int y0 = (int)Math.Floor(y);
			float fx = x - x0;
			float fy = y - y0;
			Color bottom = Color.Lerp(Texel(x0, y0), Texel(x0 + 1, y0), fx);
			Color top = Color.Lerp(Texel(x0, y0 + 1), Texel(x0 + 1, y0 + 1), fx);
			return Color.Lerp(bottom, top, fy);
		}

		Color Texel(int x, int y)
		{
			if (wrapMode == TextureWrapMode.Repeat)
			{
				x = ((x % texWidth) + texWidth) % texWidth;
				y = ((y % texHeight) + texHeight) % texHeight;
			}
			else
			{
				x = Math.Clamp(x, 0, texWidth - 1);
				y = Math.Clamp(y, 0, texHeight - 1);
			}
			return Pixels[y * texWidth + x];
		}

		public void Apply()
		{
		}

		// Nothing is drawn, so the screen reads as opaque black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			ReadPixels(source, destX, destY, true);
		}

		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			Color[] p = Pixels;
			Color black = new Color(0f, 0f, 0f, 1f);
			int w = (int)source.width, h = (int)source.height;
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					int tx = destX + x, ty = destY + y;
					if (tx >= 0 && ty >= 0 && tx < texWidth && ty < texHeight)
						p[ty * texWidth + tx] = black;
				}
			Changed();
		}

		// An image loaded from PNG and not changed since is handed back as it came; otherwise the pixels are encoded.
		public byte[] EncodeToPNG()
		{
			if (loadedImage != null && ImageFile.IsPng(loadedImage))
				return (byte[])loadedImage.Clone();
			return ImageFile.EncodePng(Pixels, texWidth, texHeight, format != TextureFormat.RGB24);
		}

		// Takes the size from the PNG or JPEG header and keeps the bytes; pixels are not decoded.
		// Bytes that are no image leave an 8x8 texture, as the engine's placeholder, and return false.
		public bool LoadImage(byte[] data)
		{
			int w, h;
			pixels = null;
			if (!ImageFile.ReadSize(data, out w, out h))
			{
				texWidth = texHeight = 8;
				loadedImage = null;
				return false;
			}
			texWidth = w;
			texHeight = h;
			loadedImage = (byte[])data.Clone();
			return true;
		}

		static int PowerOfTwo(int n)
		{
			int p = 1;
			while (p < n)
				p <<= 1;
			return p;
		}

		// Packs the textures in rows into this texture, sized to a power of two, and returns each one's rect in 0..1.
		public Rect[] PackTextures(Texture2D[] textures, int padding)
		{
			int count = textures == null ? 0 : textures.Length;
			Rect[] rects = new Rect[count];
			long area = 0;
			int widest = 1;
			for (int i = 0; i < count; i++)
			{
				if (textures[i] == null)
					continue;
				area += (long)(textures[i].width + padding) * (textures[i].height + padding);
				widest = Math.Max(widest, textures[i].width + padding);
			}
			int atlasWidth = PowerOfTwo(Math.Max(widest, (int)Math.Ceiling(Math.Sqrt(area))));
			int[] xs = new int[count], ys = new int[count];
			int px = 0, py = 0, rowHeight = 0;
			for (int i = 0; i < count; i++)
			{
				if (textures[i] == null)
					continue;
				int w = textures[i].width + padding, h = textures[i].height + padding;
				if (px + w > atlasWidth)
				{
					px = 0;
					py += rowHeight;
					rowHeight = 0;
				}
				xs[i] = px;
				ys[i] = py;
				px += w;
				rowHeight = Math.Max(rowHeight, h);
			}
			int atlasHeight = PowerOfTwo(Math.Max(1, py + rowHeight));
			texWidth = atlasWidth;
			texHeight = atlasHeight;
			pixels = new Color[atlasWidth * atlasHeight];
			Changed();
			for (int i = 0; i < count; i++)
			{
				Texture2D t = textures[i];
				if (t == null)
					continue;
				Color[] src = t.Pixels;
				for (int y = 0; y < t.height; y++)
					Array.Copy(src, y * t.width, pixels, (ys[i] + y) * atlasWidth + xs[i], t.width);
				rects[i] = new Rect((float)xs[i] / atlasWidth, (float)ys[i] / atlasHeight, (float)t.width / atlasWidth, (float)t.height / atlasHeight);
			}
			return rects;
		}
	}
}
