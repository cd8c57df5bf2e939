// Stand-in for Unity's LightmapData: one lightmap's texture.
namespace UnityEngine
{
	public sealed class LightmapData
	{
		public Texture2D lightmapFar { get; set; }
	}
}
