// Stand-in for Unity's Physics2D: rays and circles tested against the 2D colliders of active objects, and a per-frame overlap test sending OnTriggerEnter2D / OnCollisionEnter2D; no dynamics.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Physics2D
	{
		static HashSet<(int, int)> touching = new HashSet<(int, int)>();

		// The project's layer collision matrix: the pairs of layers that never meet (a side's shots pass its own units
		// and each other).
		static readonly string[,] ignored = {
			{ "ALLIED_BULLETS", "ALLIED_FORCES" }, { "ENEMY_BULLETS", "ENEMY_FORCES" },
			{ "ALLIED_BULLETS", "ENEMY_BULLETS" }, { "ALLIED_BULLETS", "ALLIED_BULLETS" }, { "ENEMY_BULLETS", "ENEMY_BULLETS" },
		};

		static bool Ignored(int a, int b)
		{
			for (int i = 0; i < ignored.GetLength(0); i++)
			{
				int x = LayerMask.NameToLayer(ignored[i, 0]), y = LayerMask.NameToLayer(ignored[i, 1]);
				if ((a == x && b == y) || (a == y && b == x))
					return true;
			}
			return false;
		}

		internal static void Reset()
		{
			touching.Clear();
		}

		static List<Collider2D> Live(int layerMask)
		{
			List<Collider2D> found = new List<Collider2D>();
			foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
				if (c.Live && (layerMask & (1 << c.gameObject.layer)) != 0)
					found.Add(c);
			return found;
		}

		// The nearest collider on the ray within distance; a collider the ray starts in is hit at the origin.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D hit = default(RaycastHit2D);
			float length = (float)System.Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
			if (length <= 0f)
				return hit;
			Vector2 d = new Vector2(direction.x / length, direction.y / length);
			float best = float.PositiveInfinity;
			foreach (Collider2D c in Live(layerMask))
			{
				float t;
				if (!c.Cast(origin, d, out t) || t > distance || t >= best)
					continue;
				best = t;
				hit.collider = c;
				hit.point = new Vector2(origin.x + d.x * t, origin.y + d.y * t);
			}
			return hit;
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
		{
			List<Collider2D> found = new List<Collider2D>();
			foreach (Collider2D c in Live(layerMask))
				if (c.OverlapsCircle(point, radius))
					found.Add(c);
			return found.ToArray();
		}

		// Called by the frame loop once per frame. Pairs of colliders on different objects that overlap now and did not
		// last frame get OnTriggerEnter2D(other) on both objects when either is a trigger, else OnCollisionEnter2D.
		internal static void StepContacts()
		{
			List<Collider2D> all = Live(~0);
			HashSet<(int, int)> now = new HashSet<(int, int)>();
			List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || Ignored(a.gameObject.layer, b.gameObject.layer) || !a.Overlaps(b))
						continue;
					var key = Key(a, b);
					now.Add(key);
					if (!touching.Contains(key))
						entered.Add((a, b));
				}
			touching = now;
			foreach (var (a, b) in entered)
			{
				if (a.isTrigger || b.isTrigger)
				{
					Send(a, b, "OnTriggerEnter2D", b);
					Send(b, a, "OnTriggerEnter2D", a);
				}
				else
				{
					Send(a, b, "OnCollisionEnter2D", new Collision2D(b));
					Send(b, a, "OnCollisionEnter2D", new Collision2D(a));
				}
			}
		}

		// A handler may have put away either side already; then the pair is dropped, to enter again if it touches later.
		static void Send(Collider2D to, Collider2D other, string message, object arg)
		{
			if (!to.Live || !other.Live)
			{
				touching.Remove(Key(to, other));
				return;
			}
			to.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		static (int, int) Key(Collider2D a, Collider2D b)
		{
			int x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? (x, y) : (y, x);
		}
	}
}
