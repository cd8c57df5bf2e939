// Stand-in for Unity's CircleCollider2D: a circle of radius around the offset, scaled by the larger of the object's x and y scale.
using System;

namespace UnityEngine
{
	public sealed class CircleCollider2D : Collider2D
	{
		[SerializeField] float m_Radius = 0.5f;

		public float radius
		{
			get { return m_Radius; }
			set { m_Radius = value; }
		}

		internal float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Math.Max(Abs(s.x), Abs(s.y));
			}
		}

		internal override bool OverlapsCircle(Vector2 center, float r)
		{
			Vector2 c = WorldCenter;
			float dx = c.x - center.x, dy = c.y - center.y, sum = WorldRadius + r;
			return dx * dx + dy * dy < sum * sum;
		}

		internal override bool Overlaps(Collider2D other)
		{
			return other.OverlapsCircle(WorldCenter, WorldRadius);
		}

		internal override bool Cast(Vector2 o, Vector2 d, out float distance)
		{
			Vector2 c = WorldCenter;
			float r = WorldRadius;
			float mx = o.x - c.x, my = o.y - c.y;
			float along = mx * d.x + my * d.y;
			float rest = mx * mx + my * my - r * r;
			distance = 0f;
			if (rest <= 0f)
				return true;
			if (along > 0f)
				return false;
			float disc = along * along - rest;
			if (disc < 0f)
				return false;
			distance = -along - (float)Math.Sqrt(disc);
			return true;
		}
	}
}
