// Stand-in for ClockStone's ObjectPoolController: copies of prefabs carrying PoolableObject are deactivated on Destroy and reused by Instantiate.
// A reused copy gets Awake and Start again, as if new; a pooled copy leaves its parent (the game counts a container's children as live units).
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPoolController
{
	// Deactivated copies waiting for reuse, per prefab.
	static readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

	public static GameObject Instantiate(GameObject prefab)
	{
		return Spawn(prefab, false, Vector3.zero, Quaternion.identity);
	}

	public static GameObject Instantiate(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		return Spawn(prefab, true, position, rotation);
	}

	static GameObject Spawn(GameObject prefab, bool placed, Vector3 position, Quaternion rotation)
	{
		if (prefab.GetComponent<PoolableObject>() == null)
			return Copy(prefab, placed, position, rotation);
		GameObject go = TakeFromPool(prefab);
		if (go == null)
		{
			go = Copy(prefab, placed, position, rotation);
			go.GetComponent<PoolableObject>().prefab = prefab;
		}
		else
		{
			if (placed)
			{
				go.transform.position = position;
				go.transform.rotation = rotation;
			}
			go.SetActive(true);
			go.BroadcastMessage("Awake", SendMessageOptions.DontRequireReceiver);
			go.BroadcastMessage("Start", SendMessageOptions.DontRequireReceiver);
		}
		go.GetComponent<PoolableObject>().isPooled = false;
		go.BroadcastMessage("OnPoolableObjectActivated", SendMessageOptions.DontRequireReceiver);
		return go;
	}

	static GameObject Copy(GameObject prefab, bool placed, Vector3 position, Quaternion rotation)
	{
		return (GameObject)(placed ? Object.Instantiate(prefab, position, rotation) : Object.Instantiate(prefab));
	}

	// A pooled copy goes back to its pool, deactivated; any other object is destroyed.
	public static void Destroy(GameObject go)
	{
		if (go == null)
			return;
		PoolableObject poolable = go.GetComponent<PoolableObject>();
		if (poolable == null || poolable.prefab == null)
		{
			Object.Destroy(go);
			return;
		}
		if (poolable.isPooled)
			return;
		go.BroadcastMessage("OnPoolableObjectDeactivated", SendMessageOptions.DontRequireReceiver);
		go.SetActive(false);
		go.transform.parent = null;
		poolable.isPooled = true;
		Pool(poolable.prefab).Add(go);
	}

	// Makes one deactivated copy of the prefab ready in its pool.
	public static void Preload(GameObject prefab)
	{
		if (prefab.GetComponent<PoolableObject>() == null)
			return;
		GameObject go = Object.Instantiate(prefab);
		PoolableObject poolable = go.GetComponent<PoolableObject>();
		poolable.prefab = prefab;
		poolable.isPooled = true;
		go.SetActive(false);
		Pool(prefab).Add(go);
	}

	static List<GameObject> Pool(GameObject prefab)
	{
		List<GameObject> pool;
		if (!pools.TryGetValue(prefab, out pool))
		{
			pool = new List<GameObject>();
			pools[prefab] = pool;
		}
		return pool;
	}

	static GameObject TakeFromPool(GameObject prefab)
	{
		List<GameObject> pool = Pool(prefab);
		// Copies destroyed meanwhile (with their scene) are dropped.
		pool.RemoveAll(go => go == null);
		if (pool.Count == 0)
			return null;
		GameObject taken = pool[pool.Count - 1];
		pool.RemoveAt(pool.Count - 1);
		return taken;
	}
}
