/*
 * One daily login cell: shows its day number and star reward, a check for days already attended,
 * and on the next day's cell a live countdown to the next attendance time. The countdown uses the
 * player-data clock, corrected by an offset measured at Start.
 */
using UnityEngine;
using System;
using System.Text;
using Holoville.HOTween;

public class BD_DialyRewardCell : MonoBehaviour {

	TimeSpan diff;
	StringBuilder t;
	public UILabel lblDay;
	public UILabel lblReward;
	public UISprite spriteChecked;
	public UILabel lblRemaining;
	TimeSpan nowOffset;

	void Start()
	{
		t = new StringBuilder();
		// Offset between the device clock and the player-data clock, so Update can turn device
		// time into player-data time each frame without asking again.
		nowOffset = System.DateTime.Now - BD_PlayerData.instance.getNow();
	}

	public void setIndex(int n)
	{
		var info = BD_DailyLoginRewardManager.instance.getReward(n);
		lblDay.text = TextManager.GetText("DAILY_REWARD_DAY").Replace("##", info.daySeq.ToString());
		lblReward.text = string.Format ("+ {0:#,0}", info.starRewardCnt);
		spriteChecked.gameObject.SetActive(info.daySeq <= BD_PlayerData.instance.attendanceSequel.val);
		// Equivalent to n == attendanceSequel: with sequel 2, only cell index 2, the third day,
		// shows the countdown.
		lblRemaining.gameObject.SetActive(n + 1== BD_PlayerData.instance.attendanceSequel.val+1);

	}

	void Update()
	{
		if(lblRemaining.gameObject.activeInHierarchy)
		{
			diff = BD_PlayerData.instance.nextAttendanceTime.Subtract((System.DateTime.Now - nowOffset));
			if(diff.TotalSeconds > 0)
			{
				// Reuses the builder each frame. Example: 1h 5m 9s gives "01:05:09", 4m 2s gives
				// "04:02" because zero hours are omitted.
				t.Length = 0;
				if(diff.Hours > 0)
				{
					t.AppendFormat("{0:00}:", diff.Hours);
				}
				t.AppendFormat("{0:00}:{1:00}", diff.Minutes, diff.Seconds);
				lblRemaining.text = t.ToString();
			}
			else
			{
				// Once the target time passes, the label hides and Update stops formatting it.
				lblRemaining.gameObject.SetActive(false);
			}
		}
	}

	public void doStampAnimation()
	{
		// Tweens from three times the current scale back to it in 0.6 seconds with a bounce.
		HOTween.From(spriteChecked.transform, 0.6f, new TweenParms().
		             Prop("localScale", Vector3.one * 3).
		             Ease(EaseType.EaseOutBounce));
	}

}
