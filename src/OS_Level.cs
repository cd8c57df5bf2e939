using UnityEngine;

/// <summary>
/// The stage's own object in a level scene: its path and what the clear rank is measured
/// against (missed enemies and play time).
/// </summary>
public class OS_Level : MonoBehaviour
{
	public static OS_Level instance;

	public int info_enemy_count;

	// Misses allowed for 3, 2 and 1 rank points, strictest first.
	public int[] allowedMissCount;

	public float estimatedPlaytime;

	public OS_AICommanderWayPoint aiCommanderWayPoint;

	private void Awake()
	{
		instance = this;
		if (this.allowedMissCount == null || this.allowedMissCount.Length < 3)
		{
			this.allowedMissCount = new int[] { 0, 3, 6 };
		}
	}

	private void Start()
	{
		// Left at 0, the count is taken from the enemy placements of the level.
		if (this.info_enemy_count == 0)
		{
			OS_EditorEnemyGroup group = Object.FindObjectOfType<OS_EditorEnemyGroup>();
			if (group != null)
			{
				this.info_enemy_count = group.GetComponentsInChildren<OS_DummyEnemy>().Length;
			}
		}
	}
}
