// Stand-in for Unity's TextAsset: the bytes of a text or binary file, and their text as UTF-8.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] data;

		internal TextAsset(string assetName, byte[] data)
		{
			name = assetName;
			this.data = data ?? new byte[0];
		}

		public byte[] bytes
		{
			get { return data; }
		}

		public string text
		{
			get { return WWW.DecodeText(data); }
		}

		public override string ToString()
		{
			return text;
		}
	}
}
