/*
 * Fills the seven-style row of daily login cells, then runs attendance handling after a short
 * delay; when attendance updates, it refreshes the cells, stamps the newly reached day and pays
 * that day's star reward.
 */
using UnityEngine;
using System.Collections;

public class BD_DailyLoginRewardBox : MonoBehaviour {

	BD_DialyRewardCell[] cells;

	void Awake()
	{
		cells =  GetComponentsInChildren<BD_DialyRewardCell>();

	}
	// Use this for initialization
	IEnumerator Start () {
		loadCells();
		yield return new WaitForSeconds(0.8f);
		// The 0.8 second pause lets the cells show before handleAttendance may raise
		// OnAttendanceUpdated.
		yield return StartCoroutine(BD_PlayerData.instance.handleAttendance());
	}

	void OnEnable()
	{
		BD_PlayerData.OnAttendanceUpdated += BD_PlayerData_OnAttendanceUpdated;
	}

	void BD_PlayerData_OnAttendanceUpdated(int obj)
	{
		// attendanceSequel is one-based while cells and rewards are zero-based: sequel 3 stamps
		// cell 2 and pays reward entry 2.
		var seq = BD_PlayerData.instance.attendanceSequel.val;
		loadCells();
		cells[seq-1].doStampAnimation();
		BD_PlayerData.instance.addStar(BD_DailyLoginRewardManager.instance.getReward(seq-1).starRewardCnt, "Daily Login Reward");
		AudioController.Play("sfx_hit_good");
	}

	void OnDisable()
	{
		BD_PlayerData.OnAttendanceUpdated -= BD_PlayerData_OnAttendanceUpdated;
	}
	/// <summary>
	/// Indexes cells in child order, so child 0 shows reward 0; there must be no more cells than
	/// reward entries.
	/// </summary>
	void loadCells()
	{
		var index = 0;
		foreach(var cell in cells)
		{
			cell.setIndex(index++);
		}
	}


}
