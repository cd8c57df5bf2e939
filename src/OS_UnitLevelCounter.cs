using System;

/// <summary>
/// The timer of one running unit upgrade (a stat level or one more unit of stock). valid_after is
/// the binary local time the upgrade completes at.
/// </summary>
[Serializable]
public class OS_UnitLevelCounter
{
	public static event Action<string> OnUnitUpgradeFinished;

	public string unit_id;

	public long duration;

	private long _valid_after;

	private DateTime valid_after_time;

	private bool isRunning;

	public long valid_after
	{
		get
		{
			return this._valid_after;
		}
		set
		{
			this._valid_after = value;
			this.valid_after_time = DateTime.FromBinary(this._valid_after);
			this.isRunning = this.valid_after_time.Subtract(DateTime.Now).TotalSeconds > 0;
		}
	}

	public bool isUpgradeInProgress()
	{
		return this.isRunning && this.valid_after_time.Subtract(DateTime.Now).TotalSeconds > 0;
	}

	// Raises the finish event once, when the timer passes zero.
	public void Update()
	{
		if (this.isRunning && this.valid_after_time.Subtract(DateTime.Now).TotalSeconds <= 0)
		{
			this.isRunning = false;
			if (OnUnitUpgradeFinished != null)
			{
				OnUnitUpgradeFinished(this.unit_id);
			}
		}
	}
}
