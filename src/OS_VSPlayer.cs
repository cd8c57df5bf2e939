using System;

/// <summary>
/// One side of a versus battle: units and total life at the start and at the end.
/// </summary>
[Serializable]
public class OS_VSPlayer
{
	public string uid;

	public int unit_total;

	public int unit_remaining;

	public float hp_total;

	public float hp_remaining;
}
