using System;
using UnityEngine;

/// <summary>
/// A unit type the player owns: how many (unit_count), its five stat levels and the timers of
/// upgrades under way. While an upgrade runs, the stored value is already the target and the
/// value in effect is one below it.
/// </summary>
[Serializable]
public class OS_PD_UnitLevel
{
	public string unit_id;

	public float unit_count;

	public OS_UnitLevel unit_level = new OS_UnitLevel();

	public bool forceUnlocked;

	public OS_UnitLevelCounter counter_unit_count = new OS_UnitLevelCounter();

	public OS_UnitLevelCounter counter_attack_power = new OS_UnitLevelCounter();

	public OS_UnitLevelCounter counter_moving_speed = new OS_UnitLevelCounter();

	public OS_UnitLevelCounter counter_defense = new OS_UnitLevelCounter();

	public OS_UnitLevelCounter counter_attack_range = new OS_UnitLevelCounter();

	public OS_UnitLevelCounter counter_fire_speed = new OS_UnitLevelCounter();

	public OS_UA_Unit db
	{
		get
		{
			return OS_UnitAbilityManager.instance.getUnit(this.unit_id);
		}
	}

	private static float effective(float stored, OS_UnitLevelCounter counter)
	{
		if (counter != null && counter.isUpgradeInProgress())
		{
			return Mathf.Max(0f, stored - 1f);
		}
		return stored;
	}

	public float UnitCountEffective
	{
		get { return effective(this.unit_count, this.counter_unit_count); }
	}

	public float aAttackPowerEffective
	{
		get { return effective(this.unit_level.aAttackPowerLevel, this.counter_attack_power); }
	}

	public float aMovingSpeedEffective
	{
		get { return effective(this.unit_level.aMovingSpeedLevel, this.counter_moving_speed); }
	}

	public float aDefenseEffective
	{
		get { return effective(this.unit_level.aDeffenseLevel, this.counter_defense); }
	}

	public float aAttackRangeEffective
	{
		get { return effective(this.unit_level.aAttackRangeLevel, this.counter_attack_range); }
	}

	public float aFireSpeedEffective
	{
		get { return effective(this.unit_level.aFireSpeedLevel, this.counter_fire_speed); }
	}

	public bool isFullUpgraded_unit_count()
	{
		return this.UnitCountEffective >= this.db.unitCountMax;
	}

	public bool isFullUpgraded_attack_power()
	{
		return this.aAttackPowerEffective >= this.db.levelMax;
	}

	public bool isFullUpgraded_moving_speed()
	{
		return this.aMovingSpeedEffective >= this.db.levelMax;
	}

	public bool isFullUpgraded_defense()
	{
		return this.aDefenseEffective >= this.db.levelMax;
	}

	public bool isFullUpgraded_attack_range()
	{
		return this.aAttackRangeEffective >= this.db.levelMax;
	}

	public bool isFullUpgraded_fire_speed()
	{
		return this.aFireSpeedEffective >= this.db.levelMax;
	}

	/// <summary>
	/// A stat level as shown in the unit lists: "+2", or "MAX" at the cap.
	/// </summary>
	public string getUnitLevelReadable(float level)
	{
		if (this.db != null && level >= this.db.levelMax)
		{
			return "MAX";
		}
		return string.Format("+{0:0}", level);
	}

	public void Update()
	{
		this.counter_unit_count.Update();
		this.counter_attack_power.Update();
		this.counter_moving_speed.Update();
		this.counter_defense.Update();
		this.counter_attack_range.Update();
		this.counter_fire_speed.Update();
	}
}
