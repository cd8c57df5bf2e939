// Stand-in for Unity's Collider: an enabled box in world space for Physics.Raycast; no dynamics.
namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		// The collider's local box, before the transform.
		internal virtual Vector3 LocalCenter
		{
			get { return Vector3.zero; }
		}

		internal virtual Vector3 LocalSize
		{
			get { return new Vector3(1f, 1f, 1f); }
		}

		// The world box: centre through the transform, size by the lossy scale; rotation is not applied to the size.
		internal void WorldBox(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.TransformPoint(LocalCenter);
			Vector3 s = transform.lossyScale;
			Vector3 size = LocalSize;
			Vector3 half = new Vector3(System.Math.Abs(size.x * s.x) * 0.5f, System.Math.Abs(size.y * s.y) * 0.5f, System.Math.Abs(size.z * s.z) * 0.5f);
			min = c - half;
			max = c + half;
		}
	}
}
