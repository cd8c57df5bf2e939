// Stand-in for Unity's LightmapSettings: the scene's lightmaps, held.
namespace UnityEngine
{
	public sealed class LightmapSettings : Object
	{
		static LightmapData[] maps = new LightmapData[0];

		public static LightmapData[] lightmaps
		{
			get { return (LightmapData[])maps.Clone(); }
			set { maps = value == null ? new LightmapData[0] : (LightmapData[])value.Clone(); }
		}
	}
}
