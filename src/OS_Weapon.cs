/*
 * Fires projectiles on a randomized timer from the moment fire() is called until seizeFire() stops
 * it. Start finds the bullet container by tag, the state machine on the parent or grandparent, and
 * the life mover on that state machine's object. Update then spawns a pooled projectile of the
 * chosen kind, passes it the hunting target, the height levels and the attack power level, and
 * plays the muzzle, sound and particle effects. Effect timers keep counting down while firing is
 * stopped, so effects switch off on their own.
 */
using UnityEngine;

public class OS_Weapon : MonoBehaviour
{
	// Spawn
	public GameObject bulletPrefab;	
	

	
	/// <summary>
	/// Base time between shots; each shot draws a new interval between interval_max and
	/// interval_max + intervalRandom.
	/// </summary>
	public float interval_max;
	protected float elapsed;
	
	
	public float intervalRandom;
	protected float interval;
	
	// Search Range
	public float fireRange;
	
	// Parent to place bullet
	protected Transform bulletContainer;	
	
	
	public enum WEAPON_TYPE {
		forward,
		to_commander,
		missile,
		grenade,
		/// <summary>
		/// bullet and directional have the same value as forward, so they take the forward branch
		/// in Update.
		/// </summary>
		bullet = forward, directional = forward,
	}
	
	public WEAPON_TYPE weaponType;
	
	public string sfx_fire;
	
	public Animator muzzle_fire_animator;
	
	public ParticleSystem[] fx_ActiveParticleSystem;
	
	public GameObject triggerEffect;
	
	
	public float fx_lifeTime;

	// 깔쭉 깔쭉하게 발사되는 정도
	public float spread;

	// Time to delay first bullet
	public float delay;
	
	public OS_StackFSM			fsm;
	public OS_LifeMover.HEIGHT_LEVEL		heightLevel;
	
	
	protected OS_LifeMover lifeMover;
	
	/// <summary>
	/// Seconds left before triggerEffect is hidden again; triggerFX sets it to 0.1.
	/// </summary>
	public float fx_triggerFxTimer;
	/// <summary>
	/// Seconds left before particle emission is switched off; setFxActive sets it to fx_lifeTime.
	/// </summary>
	public float fx_elpasedTimer;
	
	
	public bool	canFire;
	
	
	// Use this for initialization
	public virtual void Start()
	{
		if( bulletContainer == null )
		{
			bulletContainer = GameObject.FindGameObjectWithTag("TAG_PLAYER_BULLETS_CONTAINER").transform;
		}
		
		interval = interval_max + Random.Range(0, intervalRandom);
		
		if( fx_ActiveParticleSystem.Length > 0)
		{
			foreach( ParticleSystem ps in fx_ActiveParticleSystem )
			{
				ps.enableEmission = false;
			}
		}
		
		if( triggerEffect != null)
		{
			triggerEffect.SetActive(false);
		}

		// INF means wait for fire() to be called
		elapsed = float.PositiveInfinity;
		
		// Because elapsed starts at infinity, the first Update after fire() shoots at once. A
		// positive delay starts elapsed at delay instead, so the first shot comes after interval
		// minus delay. For example, interval 2 and delay 0.5 give a first shot after 1.5 seconds,
		// and a delay at or above the interval shoots at once.
		if( delay > 0 )
		{
			elapsed = delay;
		}
		
		
		// The state machine is looked up on the parent first and then on the grandparent.
		if( fsm == null )
		{
			fsm = transform.parent.GetComponent<OS_StackFSM>();
			if( fsm == null )
			{
				fsm =  (transform.parent.parent.GetComponent<OS_StackFSM>());
			}	
			if( fsm == null )
			{
				Debug.LogException( new UnityException("can't find OS_StackFSM in OS_Weapon") );
			}
		}
	
		if( lifeMover == null )
		{
			lifeMover = fsm.GetComponent<OS_LifeMover>();
		}
		
		// Nothing fires until fire() sets this.
		canFire = false;
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		if( canFire == true )
		{
			elapsed += Time.deltaTime ;
		
			if( elapsed > interval )
			{
				// next interval
				interval = interval_max + Random.Range( 0, intervalRandom);
				elapsed = 0;
				
				
				if( weaponType == WEAPON_TYPE.forward )
				{
					
					Transform newBullet = (ObjectPoolController.Instantiate(bulletPrefab, transform.position, transform.rotation) as GameObject).transform;
					
					OS_Bullet bullet = newBullet.GetComponent<OS_Bullet>();
					
					bullet.attackTarget = fsm.HuntingTarget;
					
					bullet.hostMover = lifeMover;
					
					
					// 날아오는 발사체들에게 내가 가진 Level 스텟이 무엇인지 알려준다
					// 발사체 쪽은 본인이 가진 Stat level 이 공격력 레벨인지, 파워인지 신경쓰지 않고
					// 그냥 셋팅 된 것을 참조하여 뭔가 데미지에서 곱하던 지... 그런 행위를한다.
					if( fsm.huntingTargetLifeMover != null )
						bullet.targetHeightLevel = fsm.huntingTargetLifeMover.height_level;
					bullet.fromHeightLevel = lifeMover.height_level;
					
					bullet.hostUnitAttackPowerLevel = lifeMover.unitLevel.aAttackPowerLevel;
					
					newBullet.parent = bulletContainer;	
					
					// Rotates the bullet around z by a random angle within plus or minus spread
					// degrees.
					if( spread != 0 )
					{
						newBullet.Rotate( 0, 0, Random.Range(-spread, spread));
					}
				}else if( weaponType == WEAPON_TYPE.grenade )
				{
					// A grenade's fall point is fixed at the target's position when it is thrown,
					// so with no target the shot is skipped, though the timer has already reset
					// and the effects still play.
					if( transform.parent != null)
					{
						Transform target = fsm.HuntingTarget;
						if( target != null)
						{
							OS_Grenade bullet = (ObjectPoolController.Instantiate(bulletPrefab, transform.position, transform.rotation) as GameObject).GetComponent<OS_Grenade>();
							bullet.attackTarget = fsm.HuntingTarget;
							
							bullet.transform.parent = bulletContainer;
							
							// to fire from weapon
							bullet.StartPosition = transform.position;
							
							if( fsm.huntingTargetLifeMover != null )
								bullet.targetHeightLevel = fsm.huntingTargetLifeMover.height_level;
							bullet.hostMover = lifeMover;
							bullet.fromHeightLevel = lifeMover.height_level;
							
							bullet.FallPosition = target.position;
							
							bullet.hostUnitAttackPowerLevel = lifeMover.unitLevel.aAttackPowerLevel;
						}
					}
				}else if( weaponType == WEAPON_TYPE.to_commander)
				{
					// 57.29578 converts radians to degrees, so the bullet faces the commander;
					// this kind sets no target or level data on the bullet.
					float angle = Mathf.Atan2( OS_GameController.instance.commander.transform.position.y - transform.position.y, OS_GameController.instance.commander.transform.position.x - transform.position.x ) * 57.29578f;
						
					Transform newBullet = (ObjectPoolController.Instantiate(bulletPrefab, 
					                                                        transform.position, 
					                                                        Quaternion.Euler(0,0,angle)) as GameObject).transform;
					
					newBullet.parent = bulletContainer;	
				}else if( weaponType == WEAPON_TYPE.missile )
				{
					// Missiles leave with a random offset of up to 8 degrees either side of the
					// weapon's rotation.
					OS_Missile bullet = (ObjectPoolController.Instantiate(bulletPrefab, 
					                                             transform.position, 
					                                             Quaternion.Euler(transform.rotation.eulerAngles + new Vector3(0,0,Random.Range(-8,8.0f))))as GameObject).GetComponent<OS_Missile>();
					
					bullet.attackTarget = fsm.HuntingTarget;
					
					bullet.hostMover = lifeMover;
					
					
					bullet.transform.parent = bulletContainer;
					
					bullet.setTarget(transform.GetComponentInParent<OS_StackFSM>().HuntingTarget);
					
					bullet.hostUnitAttackPowerLevel = lifeMover.unitLevel.aAttackPowerLevel;
					if( fsm.huntingTargetLifeMover != null )
						bullet.targetHeightLevel = fsm.huntingTargetLifeMover.height_level;
					bullet.fromHeightLevel = lifeMover.height_level;
				}
				
				if( muzzle_fire_animator)
				{
					muzzle_fire_animator.SetTrigger("fire");
				}
				
				
				if( sfx_fire != string.Empty )
				{
					AudioController.Play(sfx_fire);
				}
				
				
				if( fx_ActiveParticleSystem.Length > 0)
				{
					setFxActive();
				}
				
				if( triggerEffect != null)
				{
					triggerFX();
				}
			}
		}
		
		// These timers run outside the canFire check, so effects still switch off after seizeFire.
		if( fx_elpasedTimer > 0)
		{
			fx_elpasedTimer -= Time.deltaTime;
			
			if( fx_elpasedTimer <= 0 )
			{
				foreach( ParticleSystem ps in fx_ActiveParticleSystem )
				{
					ps.enableEmission = false;
				}
			}
		}
		
		if( fx_triggerFxTimer > 0 )
		{
			fx_triggerFxTimer -= Time.deltaTime;
			
			if( fx_triggerFxTimer <= 0 )
			{
				triggerEffect.SetActive(false);
			}
		}
		

	}
	
	protected void triggerFX()
	{
		fx_triggerFxTimer = 0.1f;
		triggerEffect.SetActive(true);
	}
	
	protected void setFxActive()
	{
		fx_elpasedTimer = fx_lifeTime;
		
		foreach( ParticleSystem ps in fx_ActiveParticleSystem )
		{
			ps.enableEmission = true;
		}		
	}
	
	public void fire()
	{
		canFire = true;
	}
	
	public void seizeFire()
	{
		canFire = false;
	}
}
