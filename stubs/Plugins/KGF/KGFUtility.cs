// Stand-in for KGF's KGFUtility: puts a GameObject and all its children on one layer.
using UnityEngine;

public static class KGFUtility
{
	public static void SetLayerRecursively(GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform)
			SetLayerRecursively(child.gameObject, layer);
	}
}
