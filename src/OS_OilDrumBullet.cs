/*
 * A range bullet whose collider stays off until doDamage turns it on. Damage is dealt as splash
 * through ILife.applySplashDamage. Its explosion spawns both a grenade and a big sprite effect.
 */
using UnityEngine;

public class OS_OilDrumBullet : OS_RangeBullet
{
	public CircleCollider2D col;

	public Transform bodyTransform;

	private float originalScale;

	private float extra_scale;

	public float extraScale = 1f;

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
		this.col.enabled = false;
		// lifeTime is forced to 0 after the base Start runs.
		this.lifeTime = 0f;
		this.originalScale = this.bodyTransform.localScale.x;
	}

	protected new void Update()
	{
		base.Update();
	}

	public override void doDamage(ILife m)
	{
		this.col.enabled = true;
		m.applySplashDamage(this);
	}

	public override void genExplosionFX()
	{
		OS_EffectManager.instance.genFxGrenadeExplosion(base.transform.position);
		OS_EffectManager.instance.genFxSpriteBigExplosion(base.transform.position);
	}
}
