using UnityEngine;

/// <summary>
/// Spawn points of a run chunk. When the camera comes near, the run controller sends its current
/// wave from them.
/// </summary>
public class OS_DummyEnemyGroupRun : MonoBehaviour
{
	public OS_DummyEnemy[] dummies;

	private bool spawned;

	private void Start()
	{
		if (this.dummies == null || this.dummies.Length == 0)
		{
			this.dummies = base.GetComponentsInChildren<OS_DummyEnemy>();
		}
	}

	private void Update()
	{
		if (!this.spawned && this.dummies.Length > 0 && OS_RunController.instance != null && OS_GameCameraController.instance != null && OS_GameCameraController.instance.shoudGen(base.transform.position))
		{
			this.spawned = true;
			OS_RunController.instance.spawn(this);
		}
	}
}
