/*
 * Serializable set of per-unit upgrade levels, one integer per stat.
 */
using System;

[Serializable]
public class OS_UnitLevel
{
	public int aAttackPowerLevel;

	public int aMovingSpeedLevel;

	public int aDeffenseLevel;

	public int aAttackRangeLevel;

	public int aFireSpeedLevel;
}
