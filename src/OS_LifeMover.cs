/*
 * A unit with life, weapons, a side, a hit flash, aggro tracking and a pooled death sequence,
 * built on OS_Mover steering. Start does one-time caching of sprite renderers, their colors and
 * sound/effect flags, guarded by startedOnce. Each time it runs, it also resets the collider,
 * weapons, colors, life, bullet container and registration. Bullet contacts flow OnTriggerEnter2D
 * → applyDamage → doDamage (life and flash) plus updateAggros → checkKill → postKill and the Kill
 * coroutine. doDamage starts the hit flash, and LateUpdate ends it by restoring the cached colors.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class OS_LifeMover : OS_Mover, ILife
{
	public enum DAMAGABLE_TYPE
	{
		ground_bionic,
		ground_mechanic,
		air_bionic,
		air_mechanic
	}

	public enum ENEMY_UNIT_TYPE
	{
		enemy_air_stealth,
		enemy_minigun,
		enemy_small_tank,
		enemy_cobra,
		enemy_marine,
		enemy_sniper,
		enemy_dragon,
		enemy_shark,
		enemy_punisher,
		enemy_hawk,
		enemy_grenadier,
		enemy_medic,
		enemy_scorpion,
		enemy_queen,
		enemy_boss_01_01,
		enemy_boss_01_02,
		enemy_boss_01_03,
		enemy_boss_01_04,
		enemy_boss_01_05,
		enemy_boss_01_06,
		enemy_boss_01_07,
		enemy_boss_01_08,
		enemy_boss_01_09,
		enemy_boss_01_10,
		enemy_boss_01_11,
		enemy_boss_01_12,
		enemy_rat,
		enemy_frankenstein,
		enemy_bruto
	}

	public enum HEIGHT_LEVEL
	{
		ground,
		air
	}

	public enum UNIT_SIZE
	{
		small,
		medium,
		big
	}

	public enum UNIT_TYPE
	{
		marine,
		bulldog,
		mistral,
		sniper,
		motar,
		minigun,
		medic,
		raven,
		paladin,
		cobra
	}

	public OS_LifeMover.DAMAGABLE_TYPE damagable_type;

	public OS_AggroList aggros;

	public bool debugDisplayAggro;

	public OS_LifeMover.UNIT_SIZE unit_size;

	public bool canAttackAir;

	public OS_LifeMover.HEIGHT_LEVEL height_level;

	public bool vs_unit;

	public string[] rankIcons;

	public OS_LifeMover.UNIT_TYPE unitType;

	public OS_LifeMover.ENEMY_UNIT_TYPE enemyUnitType;

	public OS_UnitLevel unitLevel;

	public int overallLevel;

	public float maxLife;

	/// <summary>
	/// Set inside Kill and cleared by getAlive. checkKill tests it so the death path runs once per
	/// life.
	/// </summary>
	private bool isDead;

	public OS_LifeMover.FORCE_SIDE forceSide;

	public float life;

	public bool canTakePickups;

	public List<SpriteRenderer> spriteRenderes;

	private Transform bulletsContainer;

	public OS_Weapon[] weapons;

	protected OS_Weapon weapon;

	protected int weaponIndex;

	public bool canFireWhileMoving;

	public string sfx_dead;

	public string sfx_hit;

	public string sfx_unitSoundLP;

	public string fx_Kill_Effect;

	public bool shakeCameraWhenKilled;

	public string fx_heal;

	public string fx_mecha_explosion;

	public bool showHPBar;

	/// <summary>
	/// Filled in Start in the same order as spriteRenderes; restoreSpriteColor depends on that
	/// order matching.
	/// </summary>
	public Color[] originalColor;

	public Color hitColor;

	public bool extraUnit;

	private bool hasLoopSound;

	private bool startedOnce;

	/// <summary>
	/// Seconds left in the hit-color flash; 0 or less means no flash is running.
	/// </summary>
	private float hitElapsedTimer;

	private bool hasMechaExplosionEffect;

	private bool hasHitSound;

	private GameObject healEffect;

	/// <summary>
	/// Multiplier applied to the whole result of getHealChance.
	/// </summary>
	public float healChanceweight;

	protected virtual void Start()
	{
		base.Start();
		if (!this.startedOnce)
		{
			// Only collects children automatically when the inspector list is empty. Children
			// whose GameObject is named "shadow" are skipped.
			if (this.spriteRenderes.Count == 0)
			{
				SpriteRenderer[] componentsInChildren = base.transform.GetComponentsInChildren<SpriteRenderer>();
				for (int i = 0; i < componentsInChildren.Length; i++)
				{
					SpriteRenderer item = componentsInChildren[i];
					if (!item.gameObject.name.Equals("shadow"))
					{
						this.spriteRenderes.Add(item);
					}
				}
			}
			this.originalColor = new Color[this.spriteRenderes.Count];
			int index = 0;
			using (List<SpriteRenderer>.Enumerator enumerator = this.spriteRenderes.GetEnumerator())
			{
                while (enumerator.MoveNext())
				{
					SpriteRenderer current = enumerator.Current;
					this.originalColor[index] = current.color;
					index++;
				}
			}
			// These flags are computed once, so later hits, frames and deaths test a bool instead
			// of comparing strings.
			this.hasMechaExplosionEffect = !this.fx_mecha_explosion.Equals(string.Empty);
			this.hasLoopSound = !this.sfx_unitSoundLP.Equals(string.Empty);
			this.hasHitSound = !this.sfx_hit.Equals(string.Empty);
			this.startedOnce = true;
		}
        // The collider is re-enabled here because Kill may have disabled it during a previous life
        // of this pooled object.
        this.collider2D.enabled = true;
		this.seizeFire();
		this.restoreSpriteColor();
		this.getAlive();
		this.setupSide();
		// Extra units are not reported to OS_ForcesController, so they are not counted there.
		if (!this.extraUnit)
		{
			OS_ForcesController.instance.onForceCreated(this);
		}
		if (this.forceSide == OS_LifeMover.FORCE_SIDE.alley)
		{
			GameObject bubbleObject = OS_EffectManager.instance.genFx("fx_exclamation_bubble", base.transform.position);
			bubbleObject.GetComponent<OS_BubbleObject>().host = base.transform;
		}
		if (this.showHPBar)
		{
			GameObject hpBarObject = OS_PrefabManager.instance.genPrefab("hp_bar", Vector3.zero);
			OS_GUI_HPBar hpBar = hpBarObject.GetComponent<OS_GUI_HPBar>();
			hpBar.host = this;
			hpBar.setScale(this.unit_size);
			// rankIcons must have more entries than overallLevel, or this index throws.
			hpBar.setRank(this.rankIcons[this.overallLevel]);
			if (OS_GameController.instance.isVSMode)
			{
				if (this == OS_GameController.instance.commander_leader_1p)
				{
					hpBar.setProfile(OS_Player.instance.uid, OS_Player.instance.name, OS_Player.instance.profile_url);
				}
				else if (this == OS_GameController.instance.commander_leader_2p)
				{
					hpBar.setProfile(OS_TeamManager.instance.other.uid, OS_TeamManager.instance.other.name, OS_TeamManager.instance.other.profile_url);
				}
				else
				{
					hpBar.disableProfile();
				}
			}
			else
			{
				hpBar.disableProfile();
			}
		}
		// weapons needs at least one entry. Every Start returns to the first weapon.
		this.weapon = this.weapons[0];
		this.weaponIndex = 0;
	}

	protected void updateWeaponIndex()
	{
		if (this.weapons.Length > 1)
		{
			OS_Weapon[] weapons = this.weapons;
			// weaponIndex keeps rising and the modulo wraps the choice. For example, with 3
			// weapons and index 2, it becomes 3 and selects weapons[0].
			int nextIndex = this.weaponIndex + 1;
			this.weaponIndex = nextIndex;
			this.weapon = weapons[nextIndex % this.weapons.Length];
		}
	}

	protected void seizeFire()
	{
		for (int i = 0; i < this.weapons.Length; i++)
		{
			this.weapons[i].seizeFire();
		}
	}

	/// <summary>
	/// Fires every weapon in the array, not only the current one.
	/// </summary>
	protected void Fire()
	{
		for (int i = 0; i < this.weapons.Length; i++)
		{
			this.weapons[i].fire();
		}
	}

	protected virtual void getAlive()
	{
		this.life = this.maxLife;
		this.isDead = false;
	}

	private void setupSide()
	{
		if (this.forceSide == OS_LifeMover.FORCE_SIDE.alley)
		{
			// The side maps to a bullet-container tag exactly as written: alley finds the
			// enemy-bullet container and enemy finds the player-bullet container.
			this.bulletsContainer = GameObject.FindGameObjectWithTag("TAG_ENEMY_BULLETS_CONTAINER").transform;
		}
		else if (this.forceSide == OS_LifeMover.FORCE_SIDE.enemy)
		{
			this.bulletsContainer = GameObject.FindGameObjectWithTag("TAG_PLAYER_BULLETS_CONTAINER").transform;
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		// Heal-tagged triggers are ignored here.
		if (other.gameObject.CompareTag("TAG_HEAL"))
		{
			return;
		}
		if (this.forceSide == OS_LifeMover.FORCE_SIDE.enemy)
		{
			if (other.gameObject.CompareTag("TAG_BULLET"))
			{
				// Reported on every bullet contact, before the height-level check filters it.
				OS_GameController.instance.onEnemyHit(this);
				OS_Bullet bullet = other.gameObject.GetComponent<OS_Bullet>();
				// A bullet aimed at the other height level passes through without being consumed.
				if (bullet.targetHeightLevel != this.height_level)
				{
					return;
				}
				if (bullet != null && !this.isDead)
				{
					this.applyDamage(bullet);
					bullet.Kill();
				}
				else
				{
					// A bullet that touches an already dead unit is destroyed directly instead of
					// through its Kill.
					UnityEngine.Object.Destroy(other.gameObject);
				}
				this.checkKill();
			}
		}
		else if (this.forceSide == OS_LifeMover.FORCE_SIDE.alley)
		{
			if (other.gameObject.CompareTag("TAG_BULLET"))
			{
				OS_Bullet bullet = other.gameObject.GetComponent<OS_Bullet>();
				if (bullet.targetHeightLevel != this.height_level)
				{
					return;
				}
				if (bullet != null && !this.isDead)
				{
					this.applyDamage(bullet);
					bullet.Kill();
				}
				else
				{
					UnityEngine.Object.Destroy(other.gameObject);
				}
				this.checkKill();
			}
			else if (this.canTakePickups && other.gameObject.CompareTag("TAG_PICKUPS_COIN"))
			{
				other.gameObject.GetComponent<OS_Pickup>().take(this);
			}
		}
	}

	protected void updateAggros(OS_Bullet bullet, float damage)
	{
		// Hits from a missing or inactive attacker still deal damage but add no threat.
		if (bullet.hostMover != null && bullet.hostMover.gameObject.activeInHierarchy)
		{
			this.aggros.add(bullet.hostMover, damage);
			this.OnAggroUpdated(bullet.hostMover);
		}
	}

	/// <summary>
	/// Hook for subclasses, called right after the attacker's threat has been increased.
	/// </summary>
	protected virtual void OnAggroUpdated(OS_LifeMover newAttacker)
	{
	}

	public virtual void postKill()
	{
	}

	private void checkKill()
	{
		// StartCoroutine runs Kill up to its first yield at once, so isDead is already true when
		// this returns. That blocks a second death from another hit in the same frame.
		if (!this.hasLife() && !this.isDead)
		{
			this.postKill();
			base.StartCoroutine(this.Kill());
		}
	}

	private void setSpriteColor(Color c)
	{
		using (List<SpriteRenderer>.Enumerator enumerator = this.spriteRenderes.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				SpriteRenderer current = enumerator.Current;
				current.color = c;
			}
		}
	}

	private void restoreSpriteColor()
	{
		int index = 0;
		using (List<SpriteRenderer>.Enumerator enumerator = this.spriteRenderes.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				SpriteRenderer current = enumerator.Current;
				current.color = this.originalColor[index];
				index++;
			}
		}
	}

	protected void FixedUpdate()
	{
	}

	protected void Update()
	{
		base.Update();
	}

	private void LateUpdate()
	{
		// The loop sound is requested every frame while speed is above about 0.71 (squared 0.5).
		if (this.hasLoopSound && this.Velocity.sqrMagnitude > 0.5f)
		{
			AudioController.Play(this.sfx_unitSoundLP);
		}
		if (this.hitElapsedTimer > 0f)
		{
			this.hitElapsedTimer -= Time.deltaTime;
			// The flash ends on the frame the timer crosses zero, restoring the cached colors.
			if (this.hitElapsedTimer <= 0f)
			{
				this.restoreSpriteColor();
			}
		}
	}

	/// <summary>
	/// Death sequence: stop flash, heal effect and loop sound, unregister, mark dead, slow and
	/// freeze movement, drop a pickup for enemies, and optionally play staggered explosions. Then
	/// the final effect and camera shake run, and the object returns to the pool.
	/// </summary>
	public IEnumerator Kill()
	{
		this.hitElapsedTimer = 0f;
		this.restoreSpriteColor();
		if (this.healEffect != null)
		{
			ObjectPoolController.Destroy(this.healEffect);
		}
		if (this.hasLoopSound)
		{
			AudioController.Stop(this.sfx_unitSoundLP);
		}
		OS_ForcesController.instance.onForceDestroyed(this);
		this.isDead = true;
		if (this.anim)
		{
			this.anim.SetTrigger("dead");
		}
		this.Velocity *= 0.1f;
		this.LockSteering = true;
		this.StandStill = true;
		AudioController.Play(this.sfx_dead);
		if (this.forceSide == OS_LifeMover.FORCE_SIDE.enemy)
		{
			OS_PickupManager.instance.genPickup(base.transform.position, this);
		}
		// Units without the mecha effect lose their collider at once. Mecha units keep it through
		// the explosion bursts.
		if (!this.hasMechaExplosionEffect)
		{
			this.collider2D.enabled = false;
		}
		if (this.hasMechaExplosionEffect)
		{
			// Scatter half-width grows with size: small 0.4, medium 0.8, big 1.2. Random.Range
			// with swapped bounds still yields values between them. Each burst is scaled by size
			// plus 1.2, so medium gives 2.2. Ten bursts 0.1 s apart take about one second.
			float bound = (float)((int)unit_size + 1) * 0.4f;
			for (int i = 0; i < 10; i++)
			{
				if (hasMechaExplosionEffect)
			    {
				    OS_EffectManager.instance.genFx(this.fx_mecha_explosion, base.transform.position + new Vector3(UnityEngine.Random.Range(bound, -bound), UnityEngine.Random.Range(bound, -bound), 0f)).transform.localScale = Vector3.one * ((int)this.unit_size + 1.2f);
				}
				yield return new WaitForSeconds(0.1f);
			}
		}
		if (!this.fx_Kill_Effect.Equals(string.Empty))
		{
			OS_EffectManager.instance.genFx(this.fx_Kill_Effect, base.transform.position);
		}
		if (this.shakeCameraWhenKilled)
		{
			OS_GameCameraController.instance.shake();
		}
		ObjectPoolController.Destroy(base.gameObject);
	}

	public bool hasLife()
	{
		return this.life > 0f;
	}

	public bool needGetHealed()
	{
		// True whenever life is below maxLife.
		return 1f - this.life / this.maxLife > 0f;
	}

	public void doDamage(float n)
	{
		// Life is clamped at zero, and the sprites flash hitColor for 0.05 s.
		this.life = Mathf.Max(this.life - n, 0f);
		this.hitElapsedTimer = 0.05f;
		this.setSpriteColor(this.hitColor);
		if (this.hasHitSound)
		{
			AudioController.Play(this.sfx_hit);
		}
	}

	public void applyDamage(OS_Bullet b)
	{
		// Damage comes from OS_DamageManager using the bullet's damage id, its attacker power
		// level and this unit's damagable type. The same value is added as threat.
		float damage = OS_DamageManager.instance.getDamage(b.damageID, b.hostUnitAttackPowerLevel, this.damagable_type);
		this.doDamage(damage);
		this.updateAggros(b, damage);
	}

	/// <summary>
	/// Unlike applyDamage, this checks the height level and the kill itself, because it is called
	/// directly by bullets rather than from OnTriggerEnter2D.
	/// </summary>
	public void applySplashDamage(OS_Bullet b)
	{
		if (b.targetHeightLevel != this.height_level)
		{
			return;
		}
		float damage = OS_DamageManager.instance.getSplashDamage(b.damageID, b.hostUnitAttackPowerLevel, this.damagable_type);
		this.doDamage(damage);
		this.updateAggros(b, damage);
		this.checkKill();
	}

	/// <summary>
	/// Zeroes life and takes the normal death path. It does nothing if the unit is already dead.
	/// </summary>
	public void forceKill()
	{
		this.life = 0f;
		this.checkKill();
	}

	public virtual void getHealed(OS_Bullet b)
	{
		// Any previous heal effect is replaced. The new one is parented so it follows the unit.
		if (this.healEffect != null)
		{
			ObjectPoolController.Destroy(this.healEffect);
		}
		this.healEffect = OS_EffectManager.instance.genFx(this.fx_heal, base.transform.position);
		this.healEffect.transform.parent = base.transform;
		// Life changes by minus the value getSplashDamage returns, so life rises only when that
		// value is negative. The result is capped at maxLife.
		this.life -= OS_DamageManager.instance.getSplashDamage(b.damageID, b.hostUnitAttackPowerLevel);
		if (this.life > this.maxLife)
		{
			this.life = this.maxLife;
		}
	}

	public float getHealChance()
	{
		// With maxLife 100 and life 40, this gives (0.6 + 10 − 10) × weight = 0.6 × weight. With
		// life 5 it gives (0.95 + 10 − 5) × weight = 5.95 × weight, so life under 10 sharply
		// raises the chance.
		return (1f - this.life / this.maxLife + 10f - Mathf.Min(10f, this.life)) * this.healChanceweight;
	}
}
