// Stand-in for Unity's SpriteRenderer: its sprite and tint color; draws nothing.
namespace UnityEngine
{
	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }

		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
	}
}
