// Stand-in for Unity's BoxCollider2D: an axis-aligned box of size around the offset, scaled by the object's scale.
using System;

namespace UnityEngine
{
	public sealed class BoxCollider2D : Collider2D
	{
		[SerializeField] Vector2 m_Size = new Vector2(1f, 1f);

		public Vector2 size
		{
			get { return m_Size; }
			set { m_Size = value; }
		}

		/// <summary>
		/// The box stays axis-aligned and ignores the object's rotation, unlike Unity, where a
		/// BoxCollider2D turns with its transform.
		/// </summary>
		void Box(out float minX, out float minY, out float maxX, out float maxY)
		{
			Vector2 c = WorldCenter;
			Vector3 s = transform.lossyScale;
			Vector2 sz = size;
			float hx = Abs(sz.x * s.x) * 0.5f, hy = Abs(sz.y * s.y) * 0.5f;
			minX = c.x - hx;
			maxX = c.x + hx;
			minY = c.y - hy;
			maxY = c.y + hy;
		}

		internal override bool OverlapsCircle(Vector2 center, float radius)
		{
			float minX, minY, maxX, maxY;
			Box(out minX, out minY, out maxX, out maxY);
			float dx = center.x - Math.Clamp(center.x, minX, maxX);
			float dy = center.y - Math.Clamp(center.y, minY, maxY);
			return dx * dx + dy * dy < radius * radius || (dx == 0f && dy == 0f);
		}

		internal override bool Overlaps(Collider2D other)
		{
			BoxCollider2D box = other as BoxCollider2D;
			if (box == null)
				return other.Overlaps(this);
			float aMinX, aMinY, aMaxX, aMaxY, bMinX, bMinY, bMaxX, bMaxY;
			Box(out aMinX, out aMinY, out aMaxX, out aMaxY);
			box.Box(out bMinX, out bMinY, out bMaxX, out bMaxY);
			return aMinX < bMaxX && bMinX < aMaxX && aMinY < bMaxY && bMinY < aMaxY;
		}

		internal override bool Cast(Vector2 o, Vector2 d, out float distance)
		{
			float minX, minY, maxX, maxY;
			Box(out minX, out minY, out maxX, out maxY);
			float enter = 0f, exit = float.PositiveInfinity;
			distance = 0f;
			if (!Slab(o.x, d.x, minX, maxX, ref enter, ref exit) || !Slab(o.y, d.y, minY, maxY, ref enter, ref exit))
				return false;
			distance = enter;
			return true;
		}

		static bool Slab(float o, float d, float lo, float hi, ref float enter, ref float exit)
		{
			if (Abs(d) < 1e-8f)
				return o >= lo && o <= hi;
			float t1 = (lo - o) / d, t2 = (hi - o) / d;
			if (t1 > t2)
			{
				float s = t1;
				t1 = t2;
				t2 = s;
			}
			enter = Math.Max(enter, t1);
			exit = Math.Min(exit, t2);
			return enter <= exit;
		}
	}
}
