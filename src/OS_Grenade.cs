using UnityEngine;

/// <summary>
/// Lobbed shot: flies in an arc from StartPosition to FallPosition over its life time, then
/// explodes and splashes everything around the fall point.
/// </summary>
public class OS_Grenade : OS_RangeBullet
{
	// Peak height of the arc, in world units.
	public float arcHeight = 1.5f;

	public Vector3 FallPosition
	{
		get;
		set;
	}

	public Vector3 StartPosition
	{
		get;
		set;
	}

	protected new void Start()
	{
		base.Start();
		base.transform.position = this.StartPosition;
	}

	public override void doMove()
	{
		if (this.isDestroyed || this.lifeTime <= 0f)
		{
			return;
		}
		float t = Mathf.Clamp01(this.elapsed / this.lifeTime);
		Vector3 pos = Vector3.Lerp(this.StartPosition, this.FallPosition, t);
		// A parabola that is 0 at both ends and arcHeight halfway.
		pos.y += this.arcHeight * 4f * t * (1f - t);
		base.transform.position = pos;
	}

	public override void Kill()
	{
		if (!this.isDestroyed)
		{
			base.transform.position = this.FallPosition;
		}
		base.Kill();
	}

	public override void doDamage(ILife l)
	{
		l.applySplashDamage(this);
	}
}
