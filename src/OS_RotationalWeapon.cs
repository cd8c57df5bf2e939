/*
 * Weapon that fires on a randomised timer. By weaponType it spawns a pooled bullet, grenade,
 * commander-aimed bullet or missile, then plays muzzle, sound and particle effects. It also counts
 * down two effect timers each frame and switches those effects off when they run out.
 */
using UnityEngine;

public class OS_RotationalWeapon : OS_Weapon {


	#region Update

	public override void Update()
	{
		if (canFire)
		{
			// count timer and enable fire
			elapsed += Time.deltaTime;
			
			// fire			
			if (elapsed > interval)
			{	
				// The next delay is interval_max plus a random extra; with 1 and 0.5 it falls
				// between 1 and 1.5 seconds.
				interval = interval_max + Random.Range(0f,intervalRandom);
				elapsed = 0f;
				
				if(weaponType == WEAPON_TYPE.bullet) {
					Transform bullet = ObjectPoolController.Instantiate(bulletPrefab,transform.position,transform.rotation).transform;
					bullet.parent = bulletContainer;
                    OS_Bullet bScript = bullet.GetComponent<OS_Bullet>();
                    // Target height is copied only when the hunt target has a LifeMover; otherwise
                    // the bullet keeps its existing value.
                    if (fsm.huntingTargetLifeMover!=null) {
                        bScript.targetHeightLevel = fsm.huntingTargetLifeMover.height_level;
                    }                    
                    bScript.fromHeightLevel = lifeMover.height_level;
                    
					bScript.hostUnitAttackPowerLevel = lifeMover.unitLevel.aAttackPowerLevel;
					bScript.hostMover = lifeMover;
					if(spread!=0) {
						// Turns the bullet about z by a random angle in the range minus spread to
						// plus spread; zero spread skips the turn.
						bullet.Rotate(0,0,Random.Range(-spread,spread));
					}
				}else if(weaponType == WEAPON_TYPE.grenade) {
					OS_Grenade grenade = ObjectPoolController.Instantiate(bulletPrefab,transform.position,transform.rotation).GetComponent<OS_Grenade>();
					grenade.transform.parent = bulletContainer;
					grenade.StartPosition = transform.position;
					grenade.hostUnitAttackPowerLevel = lifeMover.unitLevel.aAttackPowerLevel;
					grenade.hostMover = lifeMover;

                    if (fsm.huntingTargetLifeMover != null)
                    {
                        grenade.targetHeightLevel = fsm.huntingTargetLifeMover.height_level;
                    }
                    grenade.fromHeightLevel = lifeMover.height_level;

					// The landing point is the hunting target of the OS_FSM_Marine two levels up,
					// so the weapon must sit under that hierarchy and a target must exist.
					grenade.FallPosition = transform.parent.parent.GetComponent<OS_FSM_Marine>().HuntingTarget.position;
				}else if(weaponType == WEAPON_TYPE.to_commander) {
					// Aims straight at the commander using the atan2 angle from this weapon to it.
					Transform bullet = ObjectPoolController.Instantiate(bulletPrefab, transform.position, Quaternion.Euler(0,0,Mathf.Atan2(OS_GameController.instance.commander.transform.position.y - transform.position.y, OS_GameController.instance.commander.transform.position.x - transform.position.x) * Mathf.Rad2Deg)).transform;
					bullet.parent = bulletContainer;
				}else if(weaponType == WEAPON_TYPE.missile) {
					// Launch direction is the weapon's rotation plus a random offset of up to 60
					// degrees either way.
					OS_Missile missile = ObjectPoolController.Instantiate(bulletPrefab,transform.position,Quaternion.Euler(transform.rotation.eulerAngles+new Vector3(0,0,Random.Range(-60f,60f)))).GetComponent<OS_Missile>();
					missile.transform.parent = bulletContainer;
					missile.setTarget(transform.parent.GetComponentInParent<OS_FSM_Marine>().HuntingTarget);
					missile.hostUnitAttackPowerLevel = lifeMover.unitLevel.aAttackPowerLevel;
					missile.hostMover = lifeMover;
                    if (fsm.huntingTargetLifeMover != null)
                    {
                        missile.targetHeightLevel = fsm.huntingTargetLifeMover.height_level;
                    }
                    missile.fromHeightLevel = lifeMover.height_level;
				}

				if(muzzle_fire_animator)
				{
					muzzle_fire_animator.SetTrigger("fire");
				}
				if(sfx_fire!=string.Empty) {
					AudioController.Play(sfx_fire);
				}
				if(fx_ActiveParticleSystem.Length>0) {
					setFxActive();
				}
				if(triggerEffect) {
					triggerFX();
				}
			}
		}
		
		// Once the particle timer crosses zero, emission is stopped on every active particle
		// system.
		if(fx_elpasedTimer>0) {
			fx_elpasedTimer -= Time.deltaTime;
			if(fx_elpasedTimer<=0) {
				foreach(ParticleSystem p in fx_ActiveParticleSystem) {
					p.enableEmission = false;
				}
			}
		}
		
		if(fx_triggerFxTimer>0) {
			fx_triggerFxTimer -= Time.deltaTime;
			if(fx_triggerFxTimer<=0) {
				triggerEffect.SetActive(false);
			}
		}
	}
	#endregion	


}
