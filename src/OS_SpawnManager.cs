/*
 * Builds prefab tables keyed by name from the inspector arrays in Awake. It then creates allied,
 * enemy and versus units through ObjectPoolController. Each spawn copies ability levels into the
 * new follower's unitLevel, computes overallLevel from them and raises the matching static created
 * event. While enabled, it receives button-triggered ally spawns through OS_SpawnButton.OnSpawn.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpawnInfo {
	public string key;
	public GameObject spawnPrefab;
}

public class OS_SpawnManager : MonoBehaviour {
	public static event System.Action<GameObject> OnAlleyCreated;
	public static event System.Action<GameObject> OnEnemyCreated; 
	public static event System.Action<GameObject> OnVsUnitCreated;
	
	public static OS_SpawnManager instance;
	
	public SpawnInfo[] alliesSpawnInfo;
	public SpawnInfo[] vs2PSpawnInfo;
	public SpawnInfo[] enemiesSpawnInfo;
	/// <summary>
	/// Keys are unit type enum names, because every lookup calls ToString() on the enum.
	/// </summary>
	public Hashtable alliesSpawn;
	public Hashtable enemiesSpawn;
	public Hashtable vsSpawn;
	
	/// <summary>
	/// OS_SpawnButton.onClickSpawn reads this; while it is false, clicks only play a sound.
	/// </summary>
	public bool CanSpawn { get; set; }
	
	private void Awake() {
		instance = this;

		alliesSpawn = new Hashtable();
		enemiesSpawn = new Hashtable();
		vsSpawn    = new Hashtable();
		
		// Hashtable.Add throws on a repeated key, so each key must be unique within its array.
		foreach (SpawnInfo info in alliesSpawnInfo) {
			alliesSpawn.Add(info.key, info);
		}
		
		foreach (SpawnInfo info in enemiesSpawnInfo) {
			enemiesSpawn.Add(info.key, info);
		}
		
		foreach (SpawnInfo info in vs2PSpawnInfo) {
			vsSpawn.Add(info.key, info);
		}
	}
	
	private void OnEnable() {
		OS_SpawnButton.OnSpawn += onSpawn;
	}
	
	private void OnDisable() {
		OS_SpawnButton.OnSpawn -= onSpawn;
	}
	
	private void Start() {
	}
	
	private void Update() {
	}
	
	private void onSpawn(OS_SpawnButton btn) {
		doAllySpawn(btn.alliesType);
	}

	public GameObject doVSUnitSpawn(OS_LifeMover.UNIT_TYPE spawn_type, OS_LifeMover.FORCE_SIDE side, OS_UnitLevel level)
	{
		GameObject spawned = null;
		// Versus allies reuse the ally prefabs. The enemy side uses vs2PSpawnInfo and marks the
		// unit as a boss group member.
		if (side == OS_LifeMover.FORCE_SIDE.ally)
		{
			spawned = ObjectPoolController.Instantiate(((SpawnInfo)alliesSpawn[spawn_type.ToString()]).spawnPrefab);
		}
		else if (side == OS_LifeMover.FORCE_SIDE.enemy)
		{
			spawned = ObjectPoolController.Instantiate(((SpawnInfo)vsSpawn[spawn_type.ToString()]).spawnPrefab);
			spawned.GetComponent<OS_StackFSM>().isInBossGroup = true;
		}

		OS_Follower follower = spawned.GetComponent<OS_Follower>();
		copyUnitLevel(level, follower.unitLevel);
	
		follower.overallLevel = (int)OS_GameUtil.getOverallLevel(follower.unitLevel);
		if (OnVsUnitCreated != null)
		{
			OnVsUnitCreated(spawned);
		}
		return spawned;
	}
	public void doAllySpawn(OS_LifeMover.UNIT_TYPE spawn_type) {
		doAllySpawn(spawn_type, true);
	}

	public void doAllyExtraSpawn(OS_LifeMover.UNIT_TYPE spawn_type, bool playSpawnSound, Vector3 position)
	{
		GameObject spawned = ObjectPoolController.Instantiate(((SpawnInfo)alliesSpawn[spawn_type.ToString()]).spawnPrefab);
		OS_Follower follower = spawned.GetComponent<OS_Follower>();
		// Flags the spawned follower as an extra unit.
		follower.extraUnit = true;
		OS_PD_UnitLevel userLevel = OS_PlayerData.instance.getUnit(spawn_type.ToString());
		// Unlike doAllySpawn, this path allows missing player data and falls back to default
		// levels.
		if (userLevel != null)
		{
			copyUnitLevel(userLevel.unit_level, follower.unitLevel);
		}
		else
		{
			copyUnitLevel(new OS_UnitLevel(), follower.unitLevel);
			OS_UA_Unit ua = OS_UnitAbilityManager.instance.getUnit(spawn_type.ToString());
			if (playSpawnSound && !ua.sfx_spawn.Equals(string.Empty))
			{
				AudioController.Play(ua.sfx_spawn);
			}

		}
		follower.overallLevel = (int)OS_GameUtil.getOverallLevel(follower.unitLevel);
		if (OnAlleyCreated != null)
		{
			OnAlleyCreated(spawned);
		}
		spawned.transform.position = position;
	}

	public void doAllySpawn(OS_LifeMover.UNIT_TYPE spawn_type, bool playSpawnSound) {
		GameObject spawned = ObjectPoolController.Instantiate(((SpawnInfo)alliesSpawn[spawn_type.ToString()]).spawnPrefab);
		OS_Follower follower = spawned.GetComponent<OS_Follower>();
		OS_PD_UnitLevel userLevel = OS_PlayerData.instance.getUnit(spawn_type.ToString());
		// The player must have data for this unit type, because userLevel is used directly.
		copyUnitLevel(userLevel.unit_level, follower.unitLevel);
		follower.overallLevel = (int)OS_GameUtil.getOverallLevel(follower.unitLevel);
		if (OnAlleyCreated != null)
		{
			OnAlleyCreated(spawned);
		}
		// No sound plays when playSpawnSound is false or the unit's sfx_spawn is empty.
		if (playSpawnSound && !userLevel.db.sfx_spawn.Equals(string.Empty))
		{
			AudioController.Play(userLevel.db.sfx_spawn);
		}
	}
	
	public GameObject doEnemySpawn(OS_LifeMover.ENEMY_UNIT_TYPE spawn_type, OS_DummyEnemy dummy)
	{
		// The dummy supplies position, rotation and levels, while spawn_type picks the prefab.
		GameObject spawned = ObjectPoolController.Instantiate(((SpawnInfo)enemiesSpawn[spawn_type.ToString()]).spawnPrefab,dummy.transform.position, dummy.transform.rotation);
		OS_Follower follower = spawned.GetComponent<OS_Follower>();
		
		copyUnitLevel(dummy.unitLevel, follower.unitLevel);
		follower.overallLevel = (int)OS_GameUtil.getOverallLevel(follower.unitLevel);
		
		if (OnEnemyCreated != null)
		{
			OnEnemyCreated(spawned);
		}
		return spawned;
	}
	
	/// <summary>
	/// Copies the five ability levels from src into tar, one field at a time.
	/// </summary>
	public void copyUnitLevel(OS_UnitLevel src, OS_UnitLevel tar)
	{
		tar.aAttackPowerLevel = src.aAttackPowerLevel;
		tar.aAttackRangeLevel = src.aAttackRangeLevel;
		tar.aDeffenseLevel = src.aDeffenseLevel;
		tar.aFireSpeedLevel = src.aFireSpeedLevel;
		tar.aMovingSpeedLevel = src.aMovingSpeedLevel;
	}
	
	
}
