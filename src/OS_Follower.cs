using UnityEngine;

/// <summary>
/// A unit that follows a leader, a waypoint path or the enemy commander, and fights what its
/// state machine hunts. The steering helpers point TargetPosition at where the unit should go,
/// so they work with and without a PolyNav agent; doDrive's seek does the moving.
/// </summary>
public class OS_Follower : OS_LifeMover
{
	// Set when the unit is spawned.
	[System.NonSerialized] public OS_Mover leader;

	[System.NonSerialized] public Transform waypoint;

	public int currentWayPointIndex;

	public float sightDistance;

	[System.NonSerialized] public OS_UA_Unit ua;

	// Units keep about this distance around their leader.
	public float followRadius = 1.5f;

	public float wanderRadius = 2f;

	public float separationRadius = 0.6f;

	private OS_StackFSM fsm;

	// True only for a plain follower; a subclass with its own doDrive calls base.doDrive() just for
	// the seek.
	private bool drivesByState;

	private Vector3 formationOffset;

	private Vector3 wanderOrigin;

	private float wanderTimer;

	public override void Awake()
	{
		base.Awake();
		this.fsm = base.GetComponent<OS_StackFSM>();
		this.drivesByState = (base.GetType().GetMethod("doDrive").DeclaringType == typeof(OS_Follower));
	}

	protected override void Start()
	{
		this.ua = OS_UnitAbilityManager.instance.getUnit(this.getUnitId());
		this.applyAbility();
		// Allies spawned without a leader follow the player's commander.
		if (this.leader == null && this.forceSide == OS_LifeMover.FORCE_SIDE.ally && OS_ForcesController.instance.commander != null)
		{
			this.leader = OS_ForcesController.instance.commander;
		}
		base.Start();
		this.formationOffset = new Vector3(Random.Range(-this.followRadius, this.followRadius), Random.Range(-this.followRadius, 0f), 0f);
		this.wanderOrigin = base.transform.position;
		this.wanderTimer = 0f;
		this.TargetPosition = base.transform.position;
		if (this.waypoint != null)
		{
			// Allies run the path forward, enemies from its end back.
			this.currentWayPointIndex = (this.forceSide == OS_LifeMover.FORCE_SIDE.enemy) ? this.waypoint.childCount - 1 : 0;
		}
	}

	// Enemy prefabs are listed by their enemy type, allies and the versus copies of allies by unit
	// type.
	private string getUnitId()
	{
		if (this.forceSide == OS_LifeMover.FORCE_SIDE.enemy && !this.vs_unit)
		{
			return this.enemyUnitType.ToString();
		}
		return this.unitType.ToString();
	}

	// Life, speed, range and fire rate come from the ability table at this unit's levels; a stat
	// the table leaves out keeps the prefab's value.
	private void applyAbility()
	{
		if (this.ua == null || this.unitLevel == null)
		{
			return;
		}
		float life = this.ua.getLife(this.unitLevel.aDeffenseLevel);
		if (life > 0f)
		{
			this.maxLife = life;
		}
		float speed = this.ua.getMovingSpeed(this.unitLevel.aMovingSpeedLevel);
		if (speed > 0f)
		{
			this.steeringInfo.max_speed = speed;
			if (this.navAgent != null)
			{
				this.navAgent.maxSpeed = speed;
			}
		}
		float range = this.ua.getAttackRange(this.unitLevel.aAttackRangeLevel);
		float fireSpeed = this.ua.getFireSpeed(this.unitLevel.aFireSpeedLevel);
		foreach (OS_Weapon w in this.weapons)
		{
			if (range > 0f)
			{
				w.fireRange = range;
			}
			if (fireSpeed > 0f)
			{
				w.interval_max = 1f / fireSpeed;
			}
		}
	}

	private bool hasLeader()
	{
		if (this.leader != null && !this.leader.gameObject.activeInHierarchy)
		{
			this.leader = null;
		}
		return this.leader != null;
	}

	/// <summary>
	/// A unit too far from its leader regroups before it fights again.
	/// </summary>
	public bool canBattle()
	{
		if (!this.hasLife())
		{
			return false;
		}
		if (this.hasLeader() && this.sightDistance > 0f)
		{
			float leash = this.sightDistance * 2f;
			return (this.leader.transform.position - base.transform.position).sqrMagnitude < leash * leash;
		}
		return true;
	}

	protected Vector3 followLeader()
	{
		if (this.hasLeader())
		{
			Vector3 slot = this.leader.transform.position + this.formationOffset;
			// Inside the formation circle the unit keeps its place instead of jostling.
			if ((slot - base.transform.position).sqrMagnitude > this.followRadius * this.followRadius * 0.25f)
			{
				this.TargetPosition = slot;
			}
		}
		return Vector3.zero;
	}

	protected Vector3 followWaypoint()
	{
		if (this.waypoint == null || this.waypoint.childCount == 0)
		{
			return Vector3.zero;
		}
		this.currentWayPointIndex = Mathf.Clamp(this.currentWayPointIndex, 0, this.waypoint.childCount - 1);
		Vector3 point = this.waypoint.GetChild(this.currentWayPointIndex).position;
		if ((point - base.transform.position).sqrMagnitude < 1f)
		{
			int step = (this.forceSide == OS_LifeMover.FORCE_SIDE.enemy) ? -1 : 1;
			this.currentWayPointIndex = Mathf.Clamp(this.currentWayPointIndex + step, 0, this.waypoint.childCount - 1);
			point = this.waypoint.GetChild(this.currentWayPointIndex).position;
		}
		this.TargetPosition = point;
		return Vector3.zero;
	}

	protected Vector3 chaseCommander()
	{
		OS_Commander commander = OS_ForcesController.instance.commander;
		if (commander != null && commander.gameObject.activeInHierarchy)
		{
			this.TargetPosition = commander.transform.position;
		}
		return Vector3.zero;
	}

	protected Vector3 wander()
	{
		this.wanderTimer -= Time.deltaTime;
		if (this.wanderTimer <= 0f)
		{
			this.wanderTimer = Random.Range(2f, 4f);
			this.TargetPosition = this.wanderOrigin + new Vector3(Random.Range(-this.wanderRadius, this.wanderRadius), Random.Range(-this.wanderRadius, this.wanderRadius), 0f);
		}
		return Vector3.zero;
	}

	/// <summary>
	/// Push away from siblings closer than separationRadius, stronger the closer they are.
	/// </summary>
	protected Vector3 seperation()
	{
		Transform container = base.transform.parent;
		if (container == null)
		{
			return Vector3.zero;
		}
		Vector3 force = Vector3.zero;
		float r2 = this.separationRadius * this.separationRadius;
		foreach (Transform other in container)
		{
			if (other == base.transform || !other.gameObject.activeInHierarchy)
			{
				continue;
			}
			Vector3 away = base.transform.position - other.position;
			away.z = 0f;
			float d2 = away.sqrMagnitude;
			if (d2 > 0f && d2 < r2)
			{
				force += away.normalized * (1f - d2 / r2);
			}
		}
		return force * this.steeringInfo.maxSteeringForce;
	}

	/// <summary>
	/// Flee from where the target will be shortly.
	/// </summary>
	protected Vector3 evade(OS_LifeMover target)
	{
		if (target == null)
		{
			return Vector3.zero;
		}
		return this.flee(target.transform.position + target.Velocity * 0.5f);
	}

	public override void doDrive()
	{
		if (this.drivesByState)
		{
			this.driveByState();
		}
		base.doDrive();
	}

	// Without a target the unit follows; with one it fires once the target is in range.
	private void driveByState()
	{
		Transform target = (this.fsm != null) ? this.fsm.HuntingTarget : null;
		if (target == null || !target.gameObject.activeInHierarchy)
		{
			this.StandStill = false;
			if (this.hasLeader())
			{
				this.followLeader();
			}
			else if (this.waypoint != null)
			{
				this.followWaypoint();
			}
			else if (this.fsm != null && this.fsm.isInBossGroup)
			{
				this.chaseCommander();
			}
			else
			{
				this.wander();
			}
			this.seizeFire();
			return;
		}
		OS_LifeMover targetMover = this.fsm.huntingTargetLifeMover;
		bool canHit = targetMover == null || targetMover.forceSide == this.forceSide || targetMover.height_level == OS_LifeMover.HEIGHT_LEVEL.ground || this.canAttackAir;
		float range = this.weapon.fireRange;
		if (canHit && (target.position - base.transform.position).sqrMagnitude < range * range)
		{
			this.Fire();
			this.StandStill = !this.canFireWhileMoving;
		}
		else
		{
			this.StandStill = false;
			this.seizeFire();
		}
		this.steering += this.seperation();
	}

	protected override void OnAggroUpdated(OS_LifeMover newAttacker)
	{
		OS_FSM_Marine marine = this.fsm as OS_FSM_Marine;
		if (marine != null)
		{
			marine.OnAggroUpdated(newAttacker);
		}
	}
}
