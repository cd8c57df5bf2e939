/*
 * Loses life to bullets that hit it and to splashes through ILife, and breaks when life reaches
 * zero. OnEnable refills life, so a prop taken again from the pool starts whole. On breaking,
 * takeDamage plays the sound and effect, asks the pickup manager for a drop and returns the object
 * to the pool.
 */
using UnityEngine;

/// <summary>
/// A crate or barrel that bullets and blasts break; a broken prop may drop a pickup.
/// </summary>
public class OS_BreakableProp : MonoBehaviour, ILife
{
	public float maxLife = 10f;

	public float life;

	public OS_LifeMover.DAMAGABLE_TYPE damagable_type = OS_LifeMover.DAMAGABLE_TYPE.ground_mechanic;

	public string fx_break = string.Empty;

	public string sfx_break = string.Empty;

	private void OnEnable()
	{
		this.life = this.maxLife;
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (!other.gameObject.CompareTag("TAG_BULLET"))
		{
			return;
		}
		OS_Bullet bullet = other.gameObject.GetComponent<OS_Bullet>();
		// Only bullets aimed at ground height hurt it. A bullet that meets a broken prop is not
		// killed and flies on.
		if (bullet == null || bullet.targetHeightLevel != OS_LifeMover.HEIGHT_LEVEL.ground || this.life <= 0f)
		{
			return;
		}
		this.takeDamage(OS_DamageManager.instance.getDamage(bullet.damageID, bullet.hostUnitAttackPowerLevel, this.damagable_type));
		bullet.Kill();
	}

	public void applySplashDamage(OS_Bullet b)
	{
		this.takeDamage(OS_DamageManager.instance.getSplashDamage(b.damageID, b.hostUnitAttackPowerLevel, this.damagable_type));
	}

	private void takeDamage(float damage)
	{
		// This guard stops a second bullet or blast from breaking the prop twice and dropping a
		// second pickup.
		if (this.life <= 0f)
		{
			return;
		}
		this.life -= damage;
		if (this.life <= 0f)
		{
			this.life = 0f;
			if (!string.IsNullOrEmpty(this.sfx_break))
			{
				AudioController.Play(this.sfx_break);
			}
			if (!string.IsNullOrEmpty(this.fx_break))
			{
				OS_EffectManager.instance.genFx(this.fx_break, base.transform.position);
			}
			OS_PickupManager.instance.genPickup(base.transform.position, this);
			ObjectPoolController.Destroy(base.gameObject);
		}
	}
}
