using System;
using UnityEngine;

/// <summary>
/// One look of the run map: the chunk prefabs it draws from.
/// </summary>
[Serializable]
public class ChunkThemeInfo
{
	public GameObject[] chunkPrefab;
}
