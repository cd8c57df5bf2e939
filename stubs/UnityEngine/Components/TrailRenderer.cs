// Stand-in for Unity's TrailRenderer: its trail time; draws nothing.
namespace UnityEngine
{
	public sealed class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5f;
	}
}
