using System.Collections;
using UnityEngine;

/// <summary>
/// Makes the battle's own prefabs by name (hp bars, level-up banners): from its table, else
/// from Resources. Pooled prefabs are reused.
/// </summary>
public class OS_PrefabManager : MonoBehaviour
{
	public static OS_PrefabManager instance;

	public SpawnInfo[] prefabs;

	private Hashtable table;

	private void Awake()
	{
		instance = this;
		this.table = new Hashtable();
		foreach (SpawnInfo info in this.prefabs)
		{
			this.table[info.key] = info.spawnPrefab;
		}
	}

	public GameObject genPrefab(string key, Vector3 position)
	{
		GameObject prefab = this.table[key] as GameObject;
		if (prefab == null)
		{
			prefab = Resources.Load(key) as GameObject;
		}
		if (prefab == null)
		{
			Debug.LogError("OS_PrefabManager: no prefab " + key);
			return null;
		}
		return ObjectPoolController.Instantiate(prefab, position, Quaternion.identity);
	}
}
