// Stand-in for Unity's Collider2D: a trigger flag and an offset; its shape is tested for overlap in world space by Physics2D, with no dynamics.
namespace UnityEngine
{
	public abstract class Collider2D : Behaviour
	{
		[SerializeField] bool m_IsTrigger;
		[SerializeField] Vector2 m_Offset;

		public bool isTrigger
		{
			get { return m_IsTrigger; }
			set { m_IsTrigger = value; }
		}

		public Vector2 offset
		{
			get { return m_Offset; }
			set { m_Offset = value; }
		}

		// The shape's centre in the world: the position plus the offset scaled by the lossy scale; rotation is not applied.
		internal Vector2 WorldCenter
		{
			get
			{
				Vector3 p = transform.position;
				Vector3 s = transform.lossyScale;
				Vector2 o = offset;
				return new Vector2(p.x + o.x * s.x, p.y + o.y * s.y);
			}
		}

		internal bool Live
		{
			get { return !destroyed && owner != null && isActiveAndEnabled; }
		}

		internal abstract bool OverlapsCircle(Vector2 center, float radius);

		internal abstract bool Overlaps(Collider2D other);

		// Distance along the unit direction d from o to where the ray meets the shape; 0 when o is inside.
		internal abstract bool Cast(Vector2 o, Vector2 d, out float distance);

		internal static float Abs(float v)
		{
			return v < 0f ? -v : v;
		}
	}
}
