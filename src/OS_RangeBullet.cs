/*
 * Area-damage projectile: on Kill it finds colliders on the target layer or PROP_BREAKABLE within
 * damageRadius, plays explosion effects, passes each ILife hit to doDamage one per frame, then
 * returns itself to the object pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OS_RangeBullet : OS_Bullet {
	public string collideTargetLayer;
	public float damageRadius;
	private bool setup = false;
	new protected void Start() {
		base.Start();
		if(!setup) {
			// The damage manager supplies the radius from the damage ID and the firing unit's
			// attack power level. It is computed only on this component's first Start.
			damageRadius = OS_DamageManager.instance.getSplashRadius(damageID, hostUnitAttackPowerLevel);
			setup = true;
		}
	}
	
	override public void Kill()
	{
		// This guard means repeated Kill calls start only one explosion.
		if(!isDestroyed) {
			isDestroyed = true;
			StartCoroutine(coDoExplode());
		}
	}

	private IEnumerator coDoExplode() {
		int layermask = (1 << LayerMask.NameToLayer(collideTargetLayer));
		//list of killables
		layermask = layermask | (1 << LayerMask.NameToLayer("PROP_BREAKABLE"));
		//check colliders
		Collider2D[] hitColliders = Physics2D.OverlapCircleAll(new Vector2(transform.position.x, transform.position.y), damageRadius, layermask);
		int i = 0;
		//force damage in range

		genExplosionFX();

		// One collider is handled per frame, so five hits take five frames; the null check skips
		// colliders gone since the query.
		while (i < hitColliders.Length) {
			if(hitColliders[i]!=null) {
				ILife killable = hitColliders[i].gameObject.GetComponent(typeof(ILife)) as ILife;
				if(killable!=null) {
					doDamage(killable);
				}				
			}
			i++;
			yield return null;
		}
		
		yield return null;
        ObjectPoolController.Destroy(this.gameObject);
	}

	/// <summary>
	/// The base version does nothing; damage is applied only in an override.
	/// </summary>
	public virtual void doDamage(ILife l) {
		
	}
	public virtual void genExplosionFX() {
		OS_EffectManager.instance.genFxGrenadeExplosion(transform.position);
		OS_EffectManager.instance.genFxSpriteBigExplosion(transform.position);
	}
}
