// Stand-in for Unity's Physics: rays tested against the world boxes of the enabled colliders of active objects.
namespace UnityEngine
{
	public sealed class Physics
	{
		public static bool Raycast(Ray ray, float distance, int layerMask)
		{
			RaycastHit hit;
			return Raycast(ray, out hit, distance, layerMask);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			bool found = false;
			Vector3 o = ray.origin;
			Vector3 d = ray.direction.normalized;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				Vector3 min, max;
				c.WorldBox(out min, out max);
				float t;
				int axis;
				if (!Enter(o, d, min, max, out t, out axis) || t > distance || (found && t >= hitInfo.distance))
					continue;
				Vector3 p = o + d * t;
				hitInfo = new RaycastHit
				{
					collider = c,
					point = p,
					distance = t,
					textureCoord = FaceCoord(p, min, max, axis),
				};
				found = true;
			}
			return found;
		}

		// Where the ray enters the box (slab test) and across which axis; a ray starting inside misses, as in the engine.
		static bool Enter(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float tEnter, out int axis)
		{
			tEnter = float.NegativeInfinity;
			axis = 2;
			float tExit = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float oi = At(o, i), di = At(d, i), lo = At(min, i), hi = At(max, i);
				if (System.Math.Abs(di) < 1e-8f)
				{
					if (oi < lo || oi > hi)
						return false;
					continue;
				}
				float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
				if (t1 > t2)
				{
					float s = t1;
					t1 = t2;
					t2 = s;
				}
				if (t1 > tEnter)
				{
					tEnter = t1;
					axis = i;
				}
				if (t2 < tExit)
					tExit = t2;
				if (tEnter > tExit)
					return false;
			}
			return tEnter >= 0f;
		}

		/// <summary>
		/// This gives a 0..1 place on the face hit for every collider type, unlike Unity, which
		/// fills textureCoord only for a MeshCollider hit and gives zero otherwise.
		/// </summary>
		static Vector2 FaceCoord(Vector3 p, Vector3 min, Vector3 max, int axis)
		{
			int u = axis == 0 ? 2 : 0;
			int v = axis == 1 ? 2 : 1;
			return new Vector2(Fraction(At(p, u), At(min, u), At(max, u)), Fraction(At(p, v), At(min, v), At(max, v)));
		}

		static float At(Vector3 v, int axis)
		{
			return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
		}

		static float Fraction(float x, float lo, float hi)
		{
			return hi - lo > 0f ? System.Math.Clamp((x - lo) / (hi - lo), 0f, 1f) : 0f;
		}
	}
}
