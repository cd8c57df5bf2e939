// Stand-in for PolyNav 2D's map: the current map of the scene; without polygon data every point counts as walkable.
using UnityEngine;

public class PolyNav2D : MonoBehaviour
{
	public static PolyNav2D current;

	void Awake()
	{
		current = this;
	}

	void OnEnable()
	{
		current = this;
	}

	void OnDestroy()
	{
		if (current == this)
			current = null;
	}

	// The stand-in has no polygons to build a map from.
	public void GenerateMap()
	{
	}

	public bool PointIsValid(Vector2 point)
	{
		return true;
	}
}
