using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The commander table, filled from the level data's "commander_db" rows: {commander_id,
/// commander_name, face_sprite, prefab_path, prefab_path_vs2p, special_skill (a SPECIAL_SKILL
/// name), special_skill_val[] by special level, exp[] by commander level, life[], cp_max[],
/// cp_charge[], unit_count_max[]}.
/// </summary>
public class OS_CommanderDB : MonoBehaviour
{
	public enum SPECIAL_SKILL
	{
		extra_score,
		extra_coin,
		extra_exp
	}

	public static OS_CommanderDB instance;

	public OS_DB_Commander[] commander_db = new OS_DB_Commander[0];

	private Hashtable commanders = new Hashtable();

	private void Awake()
	{
		instance = this;
		this.buildIndex();
	}

	private void buildIndex()
	{
		this.commanders = new Hashtable();
		foreach (OS_DB_Commander c in this.commander_db)
		{
			this.commanders[c.commander_id] = c;
		}
	}

	public void syncData(ArrayList raw)
	{
		if (raw == null)
		{
			return;
		}
		this.commander_db = new OS_DB_Commander[raw.Count];
		for (int i = 0; i < raw.Count; i++)
		{
			Hashtable row = raw[i] as Hashtable;
			OS_DB_Commander c = new OS_DB_Commander();
			c.commander_id = row["commander_id"].ToString();
			c.commander_name = OS_GameUtil.text(row, "commander_name", c.commander_id);
			c.faceSprite = OS_GameUtil.text(row, "face_sprite", string.Empty);
			c.prefab_path = OS_GameUtil.text(row, "prefab_path", string.Empty);
			c.prefab_path_vs2p = OS_GameUtil.text(row, "prefab_path_vs2p", string.Empty);
			c.special_skill = (SPECIAL_SKILL)Enum.Parse(typeof(SPECIAL_SKILL), OS_GameUtil.text(row, "special_skill", "extra_score"));
			c.special_skill_vals = OS_GameUtil.toFloats(row["special_skill_val"]);
			c.exps = OS_GameUtil.toFloats(row["exp"]);
			c.exp_final = c.exps.Length > 0 ? c.exps[c.exps.Length - 1] : 0f;
			c.life = OS_GameUtil.toFloats(row["life"]);
			c.cp_max = OS_GameUtil.toFloats(row["cp_max"]);
			c.cp_charge = OS_GameUtil.toFloats(row["cp_charge"]);
			c.unit_count_max = OS_GameUtil.toFloats(row["unit_count_max"]);
			this.commander_db[i] = c;
		}
		this.buildIndex();
	}

	public OS_DB_Commander getDB(string commander_id)
	{
		if (commander_id == null)
		{
			return null;
		}
		return this.commanders[commander_id] as OS_DB_Commander;
	}

	/// <summary>
	/// Level 1 up to the number of exp steps; e.g. steps 0, 100, 300 and exp 150 give level 2.
	/// </summary>
	public int getCommanderLevel(string commander_id, float exp)
	{
		OS_DB_Commander c = this.getDB(commander_id);
		int level = 1;
		if (c != null)
		{
			for (int i = 1; i < c.exps.Length; i++)
			{
				if (exp >= c.exps[i])
				{
					level = i + 1;
				}
			}
		}
		return level;
	}

	public float getCommanderSpecialSkillVal(string commander_id, int special_level)
	{
		OS_DB_Commander c = this.getDB(commander_id);
		float value;
		if (c != null && c.getLevelValue(c.special_skill_vals, special_level, out value))
		{
			return value;
		}
		return 0f;
	}

	// Uses the special level in effect, so an upgrade still running does not count yet.
	public float getCommanderSpecialSkillVal(OS_PD_CommanderInfo info)
	{
		return this.getCommanderSpecialSkillVal(info.commander_id, (int)info.SpecialLevelEffective);
	}
}
