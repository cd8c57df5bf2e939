// Stand-in for Unity's TrailRenderer: its trail time; draws nothing.
namespace UnityEngine
{
	public sealed class TrailRenderer : Renderer
	{
		[SerializeField] float m_Time = 5f;

		public float time
		{
			get { return m_Time; }
			set { m_Time = value; }
		}
	}
}
