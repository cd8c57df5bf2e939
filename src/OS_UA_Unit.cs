using System;
using UnityEngine;

/// <summary>
/// One unit type of the ability table: name, spawn price and sound, upgrade caps, unlock
/// condition, and its stats per upgrade level. currentCount is how many of it are alive in the
/// running battle.
/// </summary>
[Serializable]
public class OS_UA_Unit
{
	public string unit_id;

	public string unit_name;

	public string sfx_spawn = string.Empty;

	public float cpPrice;

	public int levelMax;

	public int unitCountMax;

	public GameProgressManager.UNLOCK_CONDITION unlock_condition;

	public int unlock_coindition_val;

	public string damage_id;

	// Per level: life by defense level, speed, range, and shots per second by fire speed level.
	public float[] life = new float[0];

	public float[] moving_speed = new float[0];

	public float[] attack_range = new float[0];

	public float[] fire_speed = new float[0];

	public int currentCount;

	public float getLife(int level)
	{
		return at(this.life, level);
	}

	public float getMovingSpeed(int level)
	{
		return at(this.moving_speed, level);
	}

	public float getAttackRange(int level)
	{
		return at(this.attack_range, level);
	}

	public float getFireSpeed(int level)
	{
		return at(this.fire_speed, level);
	}

	public string getShopPortraitSprite()
	{
		return "u_" + this.unit_id + "_shop";
	}

	// Levels past the end of a table use its last entry; an empty table gives 0.
	private static float at(float[] values, int level)
	{
		if (values == null || values.Length == 0)
		{
			return 0f;
		}
		return values[Mathf.Clamp(level, 0, values.Length - 1)];
	}
}
