// Stand-in for Unity's Rigidbody: its velocity, held; nothing moves.
namespace UnityEngine
{
	public sealed class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
	}
}
