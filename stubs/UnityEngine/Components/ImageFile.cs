// Part of the engine stand-in: writes pixels as a PNG file and reads the size from PNG and JPEG headers.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	internal static class ImageFile
	{
		static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
		static uint[] crcTable;

		internal static uint Crc32(byte[] data, int offset, int count, uint crc = 0xFFFFFFFFu)
		{
			if (crcTable == null)
			{
				uint[] table = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++)
						c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					table[n] = c;
				}
				crcTable = table;
			}
			for (int i = offset; i < offset + count; i++)
				crc = crcTable[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
			return crc;
		}

		// Pixels run bottom row first, as in a texture; PNG rows run top first.
		internal static byte[] EncodePng(Color[] pixels, int width, int height, bool alpha)
		{
			int channels = alpha ? 4 : 3;
			byte[] raw = new byte[height * (1 + width * channels)];
			int o = 0;
			for (int row = height - 1; row >= 0; row--)
			{
				raw[o++] = 0;
				for (int x = 0; x < width; x++)
				{
					Color c = pixels[row * width + x];
					raw[o++] = ToByte(c.r);
					raw[o++] = ToByte(c.g);
					raw[o++] = ToByte(c.b);
					if (alpha)
						raw[o++] = ToByte(c.a);
				}
			}
			byte[] packed;
			using (MemoryStream ms = new MemoryStream())
			{
				using (ZLibStream z = new ZLibStream(ms, CompressionLevel.Optimal, true))
					z.Write(raw, 0, raw.Length);
				packed = ms.ToArray();
			}
			byte[] header = new byte[13];
			WriteInt(header, 0, width);
			WriteInt(header, 4, height);
			header[8] = 8;
			header[9] = (byte)(alpha ? 6 : 2);
			using (MemoryStream png = new MemoryStream())
			{
				png.Write(Signature, 0, Signature.Length);
				WriteChunk(png, "IHDR", header);
				WriteChunk(png, "IDAT", packed);
				WriteChunk(png, "IEND", new byte[0]);
				return png.ToArray();
			}
		}

		static byte ToByte(float v)
		{
			return (byte)Math.Clamp((int)Math.Round(v * 255f), 0, 255);
		}

		static void WriteInt(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		static void WriteChunk(Stream s, string type, byte[] data)
		{
			byte[] chunk = new byte[data.Length + 12];
			WriteInt(chunk, 0, data.Length);
			for (int i = 0; i < 4; i++)
				chunk[4 + i] = (byte)type[i];
			Buffer.BlockCopy(data, 0, chunk, 8, data.Length);
			WriteInt(chunk, 8 + data.Length, (int)(Crc32(chunk, 4, data.Length + 4) ^ 0xFFFFFFFFu));
			s.Write(chunk, 0, chunk.Length);
		}

		internal static bool IsPng(byte[] data)
		{
			if (data == null || data.Length < 24)
				return false;
			for (int i = 0; i < Signature.Length; i++)
				if (data[i] != Signature[i])
					return false;
			return true;
		}

		// The image size from a PNG's IHDR or a JPEG's frame header; false when the bytes are neither.
		internal static bool ReadSize(byte[] data, out int width, out int height)
		{
			width = height = 0;
			if (IsPng(data))
			{
				width = ReadInt(data, 16);
				height = ReadInt(data, 20);
				return width > 0 && height > 0;
			}
			if (data == null || data.Length < 4 || data[0] != 0xFF || data[1] != 0xD8)
				return false;
			int p = 2;
			while (p + 9 < data.Length)
			{
				if (data[p] != 0xFF)
				{
					p++;
					continue;
				}
				byte marker = data[p + 1];
				if (marker == 0xFF)
				{
					p++;
					continue;
				}
				if (marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7))
				{
					p += 2;
					continue;
				}
				int length = (data[p + 2] << 8) | data[p + 3];
				bool frame = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
				if (frame)
				{
					height = (data[p + 5] << 8) | data[p + 6];
					width = (data[p + 7] << 8) | data[p + 8];
					return width > 0 && height > 0;
				}
				if (marker == 0xD9 || marker == 0xDA)
					return false;
				p += 2 + length;
			}
			return false;
		}

		static int ReadInt(byte[] b, int at)
		{
			return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
		}
	}
}
