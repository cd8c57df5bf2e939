// Stand-in for ClockStone's PoolableObject: marks a prefab whose copies ObjectPoolController reuses.
using UnityEngine;

public class PoolableObject : MonoBehaviour
{
	// The prefab this copy was made from; null on the prefab itself.
	internal GameObject prefab;
	internal bool isPooled;
}
