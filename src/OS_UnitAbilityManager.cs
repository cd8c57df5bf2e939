using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The unit ability table, ally and enemy types alike, filled from the level data's
/// "unit_ability_manager" rows: {unit_id, unit_name, side ("ally" or "enemy"), sfx_spawn,
/// cp_price, level_max, unit_count_max, unlock_condition, unlock_condition_val, damage_id,
/// life[], moving_speed[], attack_range[], fire_speed[]}.
/// </summary>
public class OS_UnitAbilityManager : MonoBehaviour
{
	public static OS_UnitAbilityManager instance;

	// Ally unit ids in table order, for the unit lists of the lobby.
	public List<string> ally_units = new List<string>();

	private Hashtable units = new Hashtable();

	private void Awake()
	{
		instance = this;
	}

	private void OnEnable()
	{
		OS_GameController.OnLoadLevelFinished += this.onLoadLevelFinished;
	}

	private void OnDisable()
	{
		OS_GameController.OnLoadLevelFinished -= this.onLoadLevelFinished;
	}

	// A new battle starts with no unit on the field.
	private void onLoadLevelFinished()
	{
		foreach (OS_UA_Unit u in this.units.Values)
		{
			u.currentCount = 0;
		}
	}

	public void syncData(ArrayList raw)
	{
		this.units = new Hashtable();
		this.ally_units = new List<string>();
		if (raw == null)
		{
			return;
		}
		foreach (Hashtable row in raw)
		{
			OS_UA_Unit u = new OS_UA_Unit();
			u.unit_id = row["unit_id"].ToString();
			u.unit_name = OS_GameUtil.text(row, "unit_name", u.unit_id);
			u.sfx_spawn = OS_GameUtil.text(row, "sfx_spawn", string.Empty);
			u.cpPrice = float.Parse(OS_GameUtil.text(row, "cp_price", "0"));
			u.levelMax = int.Parse(OS_GameUtil.text(row, "level_max", "0"));
			u.unitCountMax = int.Parse(OS_GameUtil.text(row, "unit_count_max", "0"));
			u.unlock_condition = (GameProgressManager.UNLOCK_CONDITION)Enum.Parse(typeof(GameProgressManager.UNLOCK_CONDITION), OS_GameUtil.text(row, "unlock_condition", "none"));
			u.unlock_coindition_val = int.Parse(OS_GameUtil.text(row, "unlock_condition_val", "0"));
			u.damage_id = OS_GameUtil.text(row, "damage_id", string.Empty);
			u.life = OS_GameUtil.toFloats(row["life"]);
			u.moving_speed = OS_GameUtil.toFloats(row["moving_speed"]);
			u.attack_range = OS_GameUtil.toFloats(row["attack_range"]);
			u.fire_speed = OS_GameUtil.toFloats(row["fire_speed"]);
			this.units[u.unit_id] = u;
			if (OS_GameUtil.text(row, "side", "ally").Equals("ally"))
			{
				this.ally_units.Add(u.unit_id);
			}
		}
	}

	public OS_UA_Unit getUnit(string unit_id)
	{
		if (unit_id == null)
		{
			return null;
		}
		return this.units[unit_id] as OS_UA_Unit;
	}

	/// <summary>
	/// A unit the player owns is never locked; one not owned yet is locked until its unlock
	/// condition is met.
	/// </summary>
	public bool isLocked(string unit_id, OS_PD_UnitLevel pd)
	{
		if (pd != null)
		{
			return false;
		}
		OS_UA_Unit u = this.getUnit(unit_id);
		if (u == null)
		{
			return true;
		}
		return !GameStatManager.instance.isUnlocked(u.unlock_condition, u.unlock_coindition_val);
	}

	public float getUnitCountVal(string unit_id, int count)
	{
		return count;
	}

	public float getUnitCountMaxVal(string unit_id)
	{
		OS_UA_Unit u = this.getUnit(unit_id);
		return u != null ? u.unitCountMax : 0f;
	}

	/// <summary>
	/// Damage per second: the damage of one shot at the attack power level times the shots per
	/// second at the fire speed level.
	/// </summary>
	public float getUnitAttackPower(string unit_id, int attackPowerLevel, int fireSpeedLevel)
	{
		OS_UA_Unit u = this.getUnit(unit_id);
		if (u == null || OS_DamageManager.instance == null)
		{
			return 0f;
		}
		float damage = OS_DamageManager.instance.getDamage(u.damage_id, attackPowerLevel, OS_LifeMover.DAMAGABLE_TYPE.ground_bionic);
		return damage * u.getFireSpeed(fireSpeedLevel);
	}

	public float getUnitMovingSpeed(string unit_id, int level)
	{
		OS_UA_Unit u = this.getUnit(unit_id);
		return u != null ? u.getMovingSpeed(level) : 0f;
	}

	public float getUnitDefense(string unit_id, int level)
	{
		OS_UA_Unit u = this.getUnit(unit_id);
		return u != null ? u.getLife(level) : 0f;
	}

	public float getUnitAttackRange(string unit_id, int level)
	{
		OS_UA_Unit u = this.getUnit(unit_id);
		return u != null ? u.getAttackRange(level) : 0f;
	}

	public float getUnitFireSpeed(string unit_id, int level)
	{
		OS_UA_Unit u = this.getUnit(unit_id);
		return u != null ? u.getFireSpeed(level) : 0f;
	}
}
