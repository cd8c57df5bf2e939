/*
 * Taking the pile adds cnt to the battle's coin total and returns it to the pool.
 */
using UnityEngine;

/// <summary>
/// A dropped pile of cnt coins.
/// </summary>
public class OS_ItemCoin : OS_Pickup
{
	public int cnt;

	private bool taken;

	/// <summary>
	/// Pooled piles are reused, so the guard resets here.
	/// </summary>
	private void OnEnable()
	{
		this.taken = false;
	}

	public override void take(OS_LifeMover host)
	{
		if (this.taken)
		{
			return;
		}
		this.taken = true;
		if (!string.IsNullOrEmpty(this.sfx_pickup))
		{
			AudioController.Play(this.sfx_pickup);
		}
		OS_GameAchievementManager.instance.addCoin(this.cnt);
		ObjectPoolController.Destroy(base.gameObject);
	}
}
