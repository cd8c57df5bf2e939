// Stand-in for Unity's Collision2D: the other object and collider of a 2D contact.
namespace UnityEngine
{
	public class Collision2D
	{
		internal Collision2D(Collider2D other)
		{
			collider = other;
		}

		public Collider2D collider { get; private set; }

		public GameObject gameObject
		{
			get { return collider != null ? collider.gameObject : null; }
		}
	}
}
