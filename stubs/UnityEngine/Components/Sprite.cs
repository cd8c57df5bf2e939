// Stand-in for Unity's Sprite: an asset reference only.
namespace UnityEngine
{
	public sealed class Sprite : Object
	{
	}
}
