/*
 * On Start, passes each non-null prefab in preloadPrefabs to ObjectPoolController.Preload and
 * skips empty slots.
 */
using UnityEngine;

public class BRANELOR_PoolObjectPreloader : MonoBehaviour{
	public GameObject[] preloadPrefabs;
	public string searchPath;

	// Use this for initialization
	void Start (){
		foreach( GameObject go in preloadPrefabs ){			
			if( go != null ){
				ObjectPoolController.Preload( go );
			}
		}
	}
}
