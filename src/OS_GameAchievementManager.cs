using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Score, coins, exp and kills won in the running battle. The rewards per enemy come from the
/// level data's "game_achievement_manager" rows: {unit_id, score[], exp[], coin[]}, indexed by
/// the enemy's overall level. Everything starts from zero when a level has loaded.
/// </summary>
public class OS_GameAchievementManager : MonoBehaviour
{
	public static OS_GameAchievementManager instance;

	public static event Action<float> OnExpAquired;

	public static event Action<OS_LifeMover, OS_Item> OnItemAquired;

	// Survival pays its coins divided by this.
	public float survivalCoinDivMod = 1f;

	private Hashtable units = new Hashtable();

	public int Score { get; private set; }

	public int Coin { get; private set; }

	public int Exp { get; private set; }

	public int RoundKillCount { get; private set; }

	private void Awake()
	{
		instance = this;
	}

	private void OnEnable()
	{
		OS_GameController.OnLoadLevelFinished += this.reset;
		OS_ForcesController.OnForceDestroyed += this.onForceDestroyed;
	}

	private void OnDisable()
	{
		OS_GameController.OnLoadLevelFinished -= this.reset;
		OS_ForcesController.OnForceDestroyed -= this.onForceDestroyed;
	}

	private void reset()
	{
		this.Score = 0;
		this.Coin = 0;
		this.Exp = 0;
		this.RoundKillCount = 0;
	}

	public void syncData(ArrayList raw)
	{
		this.units = new Hashtable();
		if (raw == null)
		{
			return;
		}
		foreach (Hashtable row in raw)
		{
			OS_SE_UNIT u = new OS_SE_UNIT();
			u.unit_id = row["unit_id"].ToString();
			u.scores = OS_GameUtil.toFloats(row["score"]);
			u.exps = OS_GameUtil.toFloats(row["exp"]);
			u.coins = OS_GameUtil.toFloats(row["coin"]);
			this.units[u.unit_id] = u;
		}
	}

	public OS_SE_UNIT getUnit(string unit_id)
	{
		return this.units[unit_id] as OS_SE_UNIT;
	}

	// A killed enemy adds its score and exp; the exp also goes to the player and the commander.
	private void onForceDestroyed(OS_LifeMover f)
	{
		if (f.forceSide != OS_LifeMover.FORCE_SIDE.enemy)
		{
			return;
		}
		this.RoundKillCount++;
		OS_SE_UNIT u = this.getUnit(f.vs_unit ? f.unitType.ToString() : f.enemyUnitType.ToString());
		if (u == null)
		{
			return;
		}
		this.Score += (int)at(u.scores, f.overallLevel);
		float exp = at(u.exps, f.overallLevel);
		if (exp > 0f)
		{
			this.Exp += (int)exp;
			if (OnExpAquired != null)
			{
				OnExpAquired(exp);
			}
		}
	}

	public void addCoin(int cnt)
	{
		this.Coin += cnt;
	}

	public void onItemAquired(OS_LifeMover host, OS_Item item)
	{
		if (OnItemAquired != null)
		{
			OnItemAquired(host, item);
		}
	}

	public int getScore()
	{
		return this.Score;
	}

	public int getCoin()
	{
		if (OS_GameUtil.isSurvival() && this.survivalCoinDivMod > 0f)
		{
			return (int)(this.Coin / this.survivalCoinDivMod);
		}
		return this.Coin;
	}

	public int getExp()
	{
		return this.Exp;
	}

	private static float at(float[] values, int level)
	{
		if (values.Length == 0)
		{
			return 0f;
		}
		return values[Mathf.Clamp(level, 0, values.Length - 1)];
	}
}
