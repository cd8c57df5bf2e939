using UnityEngine;

/// <summary>
/// A pickup that refills the commander's life (hp) or command points (cp).
/// </summary>
public class OS_Item : OS_Pickup
{
	public enum ITEM_TYPE
	{
		hp,
		cp
	}

	public OS_Item.ITEM_TYPE item_type;

	private bool taken;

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
		OS_GameAchievementManager.instance.onItemAquired(host, this);
		ObjectPoolController.Destroy(base.gameObject);
	}
}
