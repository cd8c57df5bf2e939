// Stand-in for Unity's Texture: a size and a wrap mode; nothing is uploaded or drawn.
namespace UnityEngine
{
	public class Texture : Object
	{
		internal int texWidth;
		internal int texHeight;

		public virtual int width
		{
			get { return texWidth; }
		}

		public virtual int height
		{
			get { return texHeight; }
		}

		public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
	}
}
