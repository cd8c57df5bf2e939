// Stand-in for Unity's SpriteRenderer: its sprite and tint color; draws nothing.
namespace UnityEngine
{
	public sealed class SpriteRenderer : Renderer
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] Color m_Color = new Color(1f, 1f, 1f, 1f);

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		public Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}
	}
}
