/*
 * Collects bytes written one at a time into a memory stream and returns them as an array.
 */
using System.IO;
using UnityEngine;

public class ByteArray
{
	private MemoryStream stream;
	
	private BinaryWriter writer;

	public ByteArray() {
		stream = new MemoryStream();
		writer = new BinaryWriter(stream);
	}
	
	public void writeByte(byte value) {
		writer.Write(value);
	}
	
	public byte[] GetAllBytes() {
		byte[] b = new byte[stream.Length];
		// Rewinds the stream and reads all of it, which leaves the position at the end so later
		// writes append.
		stream.Position = 0;
		stream.Read(b, 0, b.Length);
		return b;
	}
}
