using UnityEngine;

/// <summary>
/// A group of enemy placements under OS_EditorEnemyGroup. When the camera comes near, its enemies
/// appear and the group goes, so an empty OS_EditorEnemyGroup means every enemy has come.
/// </summary>
public class OS_DummyEnemyGroup : MonoBehaviour
{
	public bool isInBossGroup;

	private bool generated;

	private void Update()
	{
		if (!this.generated && OS_GameCameraController.instance != null && OS_GameCameraController.instance.shoudGen(base.transform.position))
		{
			this.genEnemyGroup();
		}
	}

	public void genEnemyGroup()
	{
		if (this.generated)
		{
			return;
		}
		this.generated = true;
		foreach (OS_DummyEnemy dummy in base.GetComponentsInChildren<OS_DummyEnemy>())
		{
			GameObject enemy = OS_SpawnManager.instance.doEnemySpawn(dummy.enemyUnitType, dummy);
			OS_StackFSM fsm = enemy.GetComponent<OS_StackFSM>();
			if (fsm != null)
			{
				fsm.isInBossGroup = this.isInBossGroup;
			}
		}
		Object.Destroy(base.gameObject);
	}
}
