using UnityEngine;

/// <summary>
/// Marks which side's commander spawns at this point.
/// </summary>
public class OS_SpawnLocation : MonoBehaviour {
	public enum SPAWN_TYPE {
		commander_1p,
		commander_2p 
	}

	public SPAWN_TYPE spawnType;
}
