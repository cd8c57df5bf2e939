using UnityEngine;

/// <summary>
/// A placement for an enemy in a level: where it appears, of which type and at which levels.
/// </summary>
public class OS_DummyEnemy : MonoBehaviour
{
	public OS_LifeMover.ENEMY_UNIT_TYPE enemyUnitType;

	public OS_UnitLevel unitLevel = new OS_UnitLevel();
}
