/*
 * Singleton, set in Awake, holding login rewards in order; getReward(n) returns entry n,
 * zero-based, and an out-of-range n throws.
 */
using UnityEngine;
using System.Collections.Generic;

public class BD_DailyLoginRewardManager : MonoBehaviour {

	public static BD_DailyLoginRewardManager instance;
	public List<BD_DailyLoginRewardInfo> dailyLoginInfos;
	void Awake()
	{
		instance = this;
	}

	public BD_DailyLoginRewardInfo getReward(int n)
	{
		return dailyLoginInfos[n];
	}

}
