/*
 * A singleton exposing an isPositive flag that Awake clears to false.
 */
using UnityEngine;

public class OS_SpeedHackDetector : MonoBehaviour {
	public static OS_SpeedHackDetector instance;
	public bool isPositive;
	private void Awake()
	{
		isPositive = false;
		instance = this;
	}
	
	private void detectUpdate()
	{
	}
}
