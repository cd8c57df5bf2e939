// Stand-in for Unity's RaycastHit: the collider hit, the point and distance, and the point's place on the face hit as 0..1.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider { get; internal set; }

		public Vector3 point { get; internal set; }

		public float distance { get; internal set; }

		public Vector2 textureCoord { get; internal set; }

		public Transform transform
		{
			get { return collider != null ? collider.transform : null; }
		}
	}
}
