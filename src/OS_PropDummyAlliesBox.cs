/*
 * Holds a list of ally unit types and a generation chance override; setUnits copies the given
 * list.
 */
using UnityEngine;
using System.Collections.Generic;

public class OS_PropDummyAlliesBox : MonoBehaviour {
	public List<OS_LifeMover.UNIT_TYPE> units;
    public bool overrideGenChance;
    public float genChance;
	public void setUnits(List<OS_LifeMover.UNIT_TYPE> m) {
		units = new List<OS_LifeMover.UNIT_TYPE>();
		foreach(OS_LifeMover.UNIT_TYPE um in m) {
			units.Add(um);
		}
	}
}
