using System;

/// <summary>
/// What killing one enemy type is worth, per its overall level: score, exp and dropped coins.
/// </summary>
[Serializable]
public class OS_SE_UNIT
{
	public string unit_id;

	public float[] scores = new float[0];

	public float[] exps = new float[0];

	public float[] coins = new float[0];
}
