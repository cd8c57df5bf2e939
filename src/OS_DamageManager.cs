using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Damage per bullet kind (damage_id) and attack power level, scaled by what the target is
/// made of. Filled from the level data's "damage_manager" rows:
/// {damage_id, damage[], splash_damage[], splash_radius[], ground_bionic, ground_mechanic,
/// air_bionic, air_mechanic}; the arrays are indexed by attack power level, the four factors
/// (default 1) multiply the damage for that kind of target. A heal shot has negative
/// splash_damage.
/// </summary>
public class OS_DamageManager : MonoBehaviour
{
	public static OS_DamageManager instance;

	private Hashtable damages = new Hashtable();

	// Ids already warned about, so a missing row is logged once.
	private HashSet<string> missing = new HashSet<string>();

	private class DamageInfo
	{
		public float[] damage;
		public float[] splash_damage;
		public float[] splash_radius;
		public float[] factors;
	}

	private void Awake()
	{
		instance = this;
	}

	public void syncData(ArrayList raw)
	{
		this.damages = new Hashtable();
		if (raw == null)
		{
			return;
		}
		foreach (Hashtable row in raw)
		{
			DamageInfo info = new DamageInfo();
			info.damage = OS_GameUtil.toFloats(row["damage"]);
			info.splash_damage = OS_GameUtil.toFloats(row["splash_damage"]);
			info.splash_radius = OS_GameUtil.toFloats(row["splash_radius"]);
			string[] kinds = System.Enum.GetNames(typeof(OS_LifeMover.DAMAGABLE_TYPE));
			info.factors = new float[kinds.Length];
			for (int i = 0; i < kinds.Length; i++)
			{
				info.factors[i] = row[kinds[i]] != null ? float.Parse(row[kinds[i]].ToString()) : 1f;
			}
			this.damages[row["damage_id"].ToString()] = info;
		}
	}

	public float getDamage(string damageID, int level, OS_LifeMover.DAMAGABLE_TYPE type)
	{
		DamageInfo info = this.find(damageID);
		if (info == null)
		{
			return 0f;
		}
		return at(info.damage, level) * info.factors[(int)type];
	}

	public float getSplashDamage(string damageID, int level, OS_LifeMover.DAMAGABLE_TYPE type)
	{
		DamageInfo info = this.find(damageID);
		if (info == null)
		{
			return 0f;
		}
		return at(info.splash_damage, level) * info.factors[(int)type];
	}

	// Without a target kind: the plain amount, which heals use.
	public float getSplashDamage(string damageID, int level)
	{
		DamageInfo info = this.find(damageID);
		if (info == null)
		{
			return 0f;
		}
		return at(info.splash_damage, level);
	}

	public float getSplashRadius(string damageID, int level)
	{
		DamageInfo info = this.find(damageID);
		if (info == null)
		{
			return 0f;
		}
		return at(info.splash_radius, level);
	}

	private DamageInfo find(string damageID)
	{
		if (damageID == null || !this.damages.ContainsKey(damageID))
		{
			if (this.missing.Add(damageID ?? string.Empty))
			{
				Debug.LogWarning("OS_DamageManager: no damage for " + damageID);
			}
			return null;
		}
		return this.damages[damageID] as DamageInfo;
	}

	// Levels past the end of a table use its last entry.
	private static float at(float[] values, int level)
	{
		if (values.Length == 0)
		{
			return 0f;
		}
		return values[Mathf.Clamp(level, 0, values.Length - 1)];
	}
}
