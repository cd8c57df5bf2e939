/*
 * Serializable data pairing a unit_id string with an array of ranksIcon strings.
 */
using UnityEngine;

[System.Serializable]
public class OS_Rank{
	public string unit_id;
	public string[] ranksIcon;
}
