/*
 * Parses the level data into areas with their stages, the survival and versus stage pools, and the
 * score bonuses, replacing each list on every sync. Every parsed stage records the id of its
 * group: its area's id, or SURVIVAL or VS for the two pools. getClearBonusScore then reads the
 * bonus for a clear rank from the parsed array.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stage list and result bonuses, from the level data's "level_config":
/// {areas:[{area_id, unlock_level, levels:[{level_id, level_path, unlock_level}]}],
/// survival_levels:[{level_id, level_path}], vs_levels:[{level_id, level_path}],
/// clear_bonus_score:[by clear rank 0..3], survival_kill_bonus_score, run_distance_bonus_score}.
/// </summary>
public class OS_LevelConfigManager : MonoBehaviour
{
	public static OS_LevelConfigManager instance;

	public List<OS_LevelAreaInfo> areaInfos = new List<OS_LevelAreaInfo>();

	public List<OS_LevelInfo> survivalLevels = new List<OS_LevelInfo>();

	public List<OS_LevelInfo> vsLevels = new List<OS_LevelInfo>();

	public float[] clearBonusScore = new float[0];

	// Score per enemy killed in survival, and per metre run.
	public float survivalKillBonusScore;

	public float runDistanceBonusScore;

	private void Awake()
	{
		instance = this;
	}

	public void syncData(Hashtable raw)
	{
		// A null table keeps every list as it was.
		if (raw == null)
		{
			return;
		}
		this.areaInfos = new List<OS_LevelAreaInfo>();
		ArrayList areas = raw["areas"] as ArrayList;
		if (areas != null)
		{
			foreach (Hashtable a in areas)
			{
				OS_LevelAreaInfo area = new OS_LevelAreaInfo();
				area.Area_id = a["area_id"].ToString();
				// A missing unlock_level reads as 0.
				area.unlock_level = int.Parse(OS_GameUtil.text(a, "unlock_level", "0"));
				area.levelInfos = readLevels(a["levels"] as ArrayList, area.Area_id);
				this.areaInfos.Add(area);
			}
		}
		this.survivalLevels = readLevels(raw["survival_levels"] as ArrayList, "SURVIVAL");
		this.vsLevels = readLevels(raw["vs_levels"] as ArrayList, "VS");
		ArrayList bonus = raw["clear_bonus_score"] as ArrayList;
		// A missing bonus list leaves an empty array, which getClearBonusScore turns into 0 for
		// every rank.
		this.clearBonusScore = new float[bonus != null ? bonus.Count : 0];
		for (int i = 0; i < this.clearBonusScore.Length; i++)
		{
			this.clearBonusScore[i] = float.Parse(bonus[i].ToString());
		}
		this.survivalKillBonusScore = float.Parse(OS_GameUtil.text(raw, "survival_kill_bonus_score", "0"));
		this.runDistanceBonusScore = float.Parse(OS_GameUtil.text(raw, "run_distance_bonus_score", "0"));
	}

	public int getClearBonusScore(int clear_rank)
	{
		if (clear_rank < 0 || this.clearBonusScore.Length == 0)
		{
			return 0;
		}
		// Ranks past the end use the last entry: with bonuses {0, 100, 200}, rank 5 reads index 2
		// and gives 200; the float is truncated toward zero.
		return (int)this.clearBonusScore[Mathf.Min(clear_rank, this.clearBonusScore.Length - 1)];
	}

	private static List<OS_LevelInfo> readLevels(ArrayList raw, string area_id)
	{
		List<OS_LevelInfo> levels = new List<OS_LevelInfo>();
		if (raw == null)
		{
			return levels;
		}
		foreach (Hashtable l in raw)
		{
			OS_LevelInfo info = new OS_LevelInfo();
			info.Area_id = area_id;
			// level_id must be present; the other fields have fallbacks.
			info.Level_id = l["level_id"].ToString();
			info.Level_path = OS_GameUtil.text(l, "level_path", string.Empty);
			info.unlock_level = int.Parse(OS_GameUtil.text(l, "unlock_level", "0"));
			levels.Add(info);
		}
		return levels;
	}
}
