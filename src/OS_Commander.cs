using System;
using UnityEngine;

/// <summary>
/// A commander: the unit the player steers (or an AI leader or team member). It charges command
/// points (cp) that pay for spawned units, gains exp from kills and levels up from its DB row.
/// </summary>
public class OS_Commander : OS_LifeMover
{
	public enum CONTROL_MODE
	{
		player_realistic,
		player_arcade,
		ready_to_command,
		ai_leader,
		ai_team_member
	}

	public static event Action<OS_Commander> OnCommanderCreated;

	public static event Action<OS_Commander> OnCommanderLevelUp;

	public string commander_id;

	public int commander_level;

	public float exp;

	public int special_level;

	// Set when the commander is created.
	[NonSerialized] public OS_DB_Commander db;

	[NonSerialized] public OS_Mover leader;

	public bool playerControlled;

	public OS_Commander.CONTROL_MODE control_mode = OS_Commander.CONTROL_MODE.ready_to_command;

	public float sightDistance;

	[NonSerialized] public OS_FSM_Commander fsm;

	public float cp;

	public float cpMax;

	public int unitCountMax;

	// Command points gained per second.
	public float cpChargeSpeed;

	// AI team members close up on their leader beyond this distance.
	public float followDistance = 2.5f;

	private Vector3 initialPoint;

	private Vector3 formationOffset;

	public override void Awake()
	{
		base.Awake();
		this.fsm = base.GetComponent<OS_FSM_Commander>();
	}

	protected override void Start()
	{
		if (this.db != null)
		{
			this.commander_id = this.db.commander_id;
		}
		this.commander_level = OS_CommanderDB.instance.getCommanderLevel(this.commander_id, this.exp);
		this.applyLevel();
		// A commander not under the player's hand and left in a player mode is run by the AI.
		if (!this.playerControlled && !this.isAIMode())
		{
			this.control_mode = (this.leader == null) ? OS_Commander.CONTROL_MODE.ai_leader : OS_Commander.CONTROL_MODE.ai_team_member;
		}
		base.Start();
		this.initialPoint = base.transform.position;
		this.formationOffset = new Vector3(UnityEngine.Random.Range(-1.5f, 1.5f), -1f, 0f);
		this.TargetPosition = base.transform.position;
		this.cp = 0f;
		if (this.playerControlled && OnCommanderCreated != null)
		{
			OnCommanderCreated(this);
		}
	}

	private void OnEnable()
	{
		OS_GameController.OnControlTargetPositionUpdated += this.onControlTargetPositionUpdated;
		OS_GameAchievementManager.OnExpAquired += this.onExpAquired;
		OS_SpawnButton.OnSpawn += this.onSpawn;
		OS_AutoBattleBtn.OnAutoControlModeUpdated += this.onAutoControlModeUpdated;
	}

	private void OnDisable()
	{
		OS_GameController.OnControlTargetPositionUpdated -= this.onControlTargetPositionUpdated;
		OS_GameAchievementManager.OnExpAquired -= this.onExpAquired;
		OS_SpawnButton.OnSpawn -= this.onSpawn;
		OS_AutoBattleBtn.OnAutoControlModeUpdated -= this.onAutoControlModeUpdated;
	}

	private bool isPlayersCommander()
	{
		return OS_ForcesController.instance != null && OS_ForcesController.instance.commander == this;
	}

	private bool isAIMode()
	{
		return this.control_mode == OS_Commander.CONTROL_MODE.ai_leader || this.control_mode == OS_Commander.CONTROL_MODE.ai_team_member;
	}

	// Life, cp and the unit cap come from the DB row at the current commander level.
	private void applyLevel()
	{
		if (this.db == null)
		{
			return;
		}
		int i = this.commander_level - 1;
		float v;
		if (this.db.getLevelValue(this.db.life, i, out v))
		{
			this.maxLife = v;
		}
		if (this.db.getLevelValue(this.db.cp_max, i, out v))
		{
			this.cpMax = v;
		}
		if (this.db.getLevelValue(this.db.cp_charge, i, out v))
		{
			this.cpChargeSpeed = v;
		}
		if (this.db.getLevelValue(this.db.unit_count_max, i, out v))
		{
			this.unitCountMax = (int)v;
		}
	}

	private void onControlTargetPositionUpdated(Vector3 pos)
	{
		if (this.isPlayersCommander() && !this.isAIMode())
		{
			this.TargetPosition = pos;
		}
	}

	private void onSpawn(OS_SpawnButton btn)
	{
		if (this.isPlayersCommander())
		{
			OS_UA_Unit unit = OS_UnitAbilityManager.instance.getUnit(btn.alliesType.ToString());
			if (unit != null)
			{
				this.cp = Mathf.Max(0f, this.cp - unit.cpPrice);
			}
		}
	}

	private void onExpAquired(float exp_delta)
	{
		if (!this.isPlayersCommander())
		{
			return;
		}
		this.exp += exp_delta;
		int level = OS_CommanderDB.instance.getCommanderLevel(this.commander_id, this.exp);
		if (level > this.commander_level)
		{
			this.commander_level = level;
			float lifeShare = this.lifeInPercent();
			this.applyLevel();
			this.life = this.maxLife * lifeShare;
			if (OnCommanderLevelUp != null)
			{
				OnCommanderLevelUp(this);
			}
		}
	}

	private void onAutoControlModeUpdated(bool auto)
	{
		if (this.isPlayersCommander())
		{
			this.setAIControlMode(auto);
		}
	}

	protected new void Update()
	{
		if (this.hasLife())
		{
			this.cp = Mathf.Min(this.cpMax, this.cp + this.cpChargeSpeed * Time.deltaTime);
		}
		if (this.fsm != null && this.fsm.HuntingTarget == null)
		{
			if (this.control_mode == OS_Commander.CONTROL_MODE.ai_team_member)
			{
				this.keepUpWithLeader();
			}
			else if (this.control_mode == OS_Commander.CONTROL_MODE.ai_leader && this.fsm.collectingTarget == null)
			{
				this.advanceAlongPath();
			}
		}
		base.Update();
	}

	private void keepUpWithLeader()
	{
		if (this.leader == null || !this.leader.gameObject.activeInHierarchy)
		{
			return;
		}
		if ((this.leader.transform.position - base.transform.position).sqrMagnitude > this.followDistance * this.followDistance)
		{
			this.TargetPosition = this.leader.transform.position + this.formationOffset;
		}
	}

	// An AI leader walks the level's path: allies toward its end, enemies toward its start.
	private void advanceAlongPath()
	{
		if (OS_Level.instance == null || OS_Level.instance.aiCommanderWayPoint == null)
		{
			return;
		}
		Transform path = OS_Level.instance.aiCommanderWayPoint.transform;
		bool forward = this.forceSide != OS_LifeMover.FORCE_SIDE.enemy;
		Transform next = null;
		foreach (Transform point in path)
		{
			float dy = point.position.y - base.transform.position.y;
			if ((forward && dy > 1f) || (!forward && dy < -1f))
			{
				if (next == null || Mathf.Abs(dy) < Mathf.Abs(next.position.y - base.transform.position.y))
				{
					next = point;
				}
			}
		}
		if (next != null)
		{
			this.TargetPosition = next.position;
		}
	}

	/// <summary>
	/// Fires at the hunted target once it is in range. The AI closes in on it and stops to shoot;
	/// under the player's hand only the player moves the commander.
	/// </summary>
	public override void doDrive()
	{
		Transform target = (this.fsm != null) ? this.fsm.HuntingTarget : null;
		if (target != null && target.gameObject.activeInHierarchy && this.weapon != null)
		{
			OS_LifeMover targetMover = this.fsm.huntingTargetLifeMover;
			bool canHit = targetMover == null || targetMover.height_level == OS_LifeMover.HEIGHT_LEVEL.ground || this.canAttackAir;
			float range = this.weapon.fireRange;
			bool inRange = canHit && (target.position - base.transform.position).sqrMagnitude < range * range;
			if (inRange)
			{
				this.Fire();
			}
			else
			{
				this.seizeFire();
			}
			if (this.isAIMode())
			{
				this.TargetPosition = inRange ? base.transform.position : target.position;
			}
		}
		else
		{
			this.seizeFire();
		}
		base.doDrive();
	}

	public float lifeInPercent()
	{
		if (this.maxLife <= 0f)
		{
			return 0f;
		}
		return this.life / this.maxLife;
	}

	public float cpInPercent()
	{
		if (this.cpMax <= 0f)
		{
			return 0f;
		}
		return this.cp / this.cpMax;
	}

	public void chargeFullLife()
	{
		this.life = this.maxLife;
	}

	public void chargeFullCP()
	{
		this.cp = this.cpMax;
	}

	public void fullGauge()
	{
		this.chargeFullLife();
		this.chargeFullCP();
	}

	/// <summary>
	/// On: the AI leads (or follows the leader it has). Off: the player steers again.
	/// </summary>
	public void setAIControlMode(bool ai)
	{
		if (ai)
		{
			this.control_mode = (this.leader == null) ? OS_Commander.CONTROL_MODE.ai_leader : OS_Commander.CONTROL_MODE.ai_team_member;
		}
		else
		{
			this.control_mode = OS_Commander.CONTROL_MODE.player_realistic;
			this.playerControlled = true;
			this.TargetPosition = base.transform.position;
		}
	}

	/// <summary>
	/// Back to where the commander entered the field.
	/// </summary>
	public void goInnitialPoint()
	{
		this.TargetPosition = this.initialPoint;
	}
}
