using System;
using UnityEngine;

/// <summary>
/// One commander of the commander table: its prefabs and face, its special skill with the value
/// per special level, and per commander level the exp needed, life, cp and unit cap.
/// </summary>
[Serializable]
public class OS_DB_Commander
{
	public string commander_id;

	public string commander_name;

	public string faceSprite;

	public string prefab_path;

	public string prefab_path_vs2p;

	public OS_CommanderDB.SPECIAL_SKILL special_skill;

	public float[] special_skill_vals = new float[0];

	// exps[i] is the exp at which level i + 1 starts.
	public float[] exps = new float[0];

	public float exp_final;

	public float[] life = new float[0];

	public float[] cp_max = new float[0];

	public float[] cp_charge = new float[0];

	public float[] unit_count_max = new float[0];

	/// <summary>
	/// The value of a per-level table; levels past its end use the last entry. False when the
	/// table is empty.
	/// </summary>
	public bool getLevelValue(float[] values, int index, out float value)
	{
		value = 0f;
		if (values == null || values.Length == 0)
		{
			return false;
		}
		value = values[Mathf.Clamp(index, 0, values.Length - 1)];
		return true;
	}
}
