using UnityEngine;

/// <summary>
/// Scene singleton holding the two commander spawn points; the last one to run Awake wins.
/// </summary>
public class OS_SpawnLocations : MonoBehaviour {
	public Transform commanderSpawnLocation;
	public Transform vs2PCommanderSpawnLocation;
	
	public static OS_SpawnLocations instance;
	
	private void Awake() {
		instance = this;
	}
}
