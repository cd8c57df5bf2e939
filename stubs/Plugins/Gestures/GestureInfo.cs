// Stand-in for the touch gesture plugin's event data: a drag's position, a pinch's and a rotation's magnitude.
using UnityEngine;

public class DragInfo
{
	public Vector2 pos;

	public DragInfo(Vector2 pos)
	{
		this.pos = pos;
	}
}

public class PinchInfo
{
	public float magnitude;

	public PinchInfo(float magnitude)
	{
		this.magnitude = magnitude;
	}
}

public class RotateInfo
{
	public float magnitude;

	public RotateInfo(float magnitude)
	{
		this.magnitude = magnitude;
	}
}
