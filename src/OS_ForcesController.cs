using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the living allies and enemies of a battle and the player's commander, and tells the
/// game when a force is destroyed or removed off screen.
/// </summary>
public class OS_ForcesController : MonoBehaviour
{
	public static OS_ForcesController instance;

	public static event Action<OS_LifeMover> OnForceDestroyed;

	public static event Action<OS_LifeMover> OnForceRemoved;

	public static event Action onAlliesDestroyed;

	[NonSerialized] public OS_Commander commander;

	[NonSerialized] public List<OS_LifeMover> Allies;

	[NonSerialized] public List<OS_LifeMover> Enemies;

	private void Awake()
	{
		instance = this;
		this.Allies = new List<OS_LifeMover>();
		this.Enemies = new List<OS_LifeMover>();
	}

	private void OnEnable()
	{
		OS_GameController.OnNewCommanderElected += this.onNewCommanderElected;
	}

	private void OnDisable()
	{
		OS_GameController.OnNewCommanderElected -= this.onNewCommanderElected;
	}

	private void onNewCommanderElected(OS_Commander new_commander)
	{
		if (new_commander != null)
		{
			new_commander.setAIControlMode(false);
			this.commander = new_commander;
		}
	}

	public void onForceCreated(OS_LifeMover m)
	{
		if (m.forceSide == OS_LifeMover.FORCE_SIDE.ally)
		{
			if (!this.Allies.Contains(m))
			{
				this.Allies.Add(m);
				this.countUnit(m, 1);
			}
			OS_Commander c = m as OS_Commander;
			if (c != null && c.playerControlled)
			{
				this.commander = c;
			}
		}
		else if (!this.Enemies.Contains(m))
		{
			this.Enemies.Add(m);
		}
	}

	/// <summary>
	/// A killed force. It leaves the lists before the event, but a dying commander stays the
	/// commander while the event runs, so listeners can tell it was the commander.
	/// </summary>
	public void onForceDestroyed(OS_LifeMover m)
	{
		bool wasAlly = this.Allies.Remove(m);
		if (wasAlly)
		{
			this.countUnit(m, -1);
		}
		this.Enemies.Remove(m);
		if (OnForceDestroyed != null)
		{
			OnForceDestroyed(m);
		}
		if (this.commander == m)
		{
			this.commander = null;
		}
		if (m.forceSide == OS_LifeMover.FORCE_SIDE.ally && onAlliesDestroyed != null)
		{
			onAlliesDestroyed();
		}
	}

	/// <summary>
	/// An enemy taken off the field without a kill (it fell behind the camera).
	/// </summary>
	public void onEnemyRemoved(OS_LifeMover m)
	{
		if (m == null)
		{
			return;
		}
		this.Enemies.Remove(m);
		if (OnForceRemoved != null)
		{
			OnForceRemoved(m);
		}
	}

	// The spawn buttons compare the living units of a type with the player's stock.
	private void countUnit(OS_LifeMover m, int delta)
	{
		if (m is OS_Commander || OS_UnitAbilityManager.instance == null)
		{
			return;
		}
		OS_UA_Unit unit = OS_UnitAbilityManager.instance.getUnit(m.unitType.ToString());
		if (unit != null)
		{
			unit.currentCount = Mathf.Max(0, unit.currentCount + delta);
		}
	}

	// Forces destroyed or pooled without a word are dropped here.
	private void prune(List<OS_LifeMover> list)
	{
		for (int i = list.Count - 1; i >= 0; i--)
		{
			OS_LifeMover m = list[i];
			if (m == null || !m.gameObject.activeInHierarchy)
			{
				list.RemoveAt(i);
				if (list == this.Allies && !ReferenceEquals(m, null))
				{
					this.countUnit(m, -1);
				}
			}
		}
	}

	public int alliesCount()
	{
		prune(this.Allies);
		return this.Allies.Count;
	}

	public int enemiesCount()
	{
		prune(this.Enemies);
		return this.Enemies.Count;
	}

	public float getAlliesTotalHP()
	{
		prune(this.Allies);
		float hp = 0f;
		foreach (OS_LifeMover m in this.Allies)
		{
			hp += m.life;
		}
		return hp;
	}

	public float getEnemisTotalHP()
	{
		prune(this.Enemies);
		float hp = 0f;
		foreach (OS_LifeMover m in this.Enemies)
		{
			hp += m.life;
		}
		return hp;
	}
}
