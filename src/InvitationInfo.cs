/*
 * Serializable record of invitation counts and limits; it holds no logic.
 */
using UnityEngine;

[System.Serializable]
public class InvitationInfo {
	public int totalInvitationCount;
	public int todayInvitationCount;
	public int maxCntPerDay;
	public int retryPeriod;
}
