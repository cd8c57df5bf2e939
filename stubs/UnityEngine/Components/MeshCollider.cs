// Stand-in for Unity's MeshCollider: taken as a flat unit quad facing the camera, as the engine's quad mesh.
namespace UnityEngine
{
	public class MeshCollider : Collider
	{
		internal override Vector3 LocalSize
		{
			get { return new Vector3(1f, 1f, 0f); }
		}
	}
}
