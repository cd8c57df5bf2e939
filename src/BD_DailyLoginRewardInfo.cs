/*
 * Serializable data for one login reward: day number and stars.
 */
using UnityEngine;

[System.Serializable]
public class BD_DailyLoginRewardInfo {

	public int daySeq;
	public int starRewardCnt;

}
