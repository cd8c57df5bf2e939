using UnityEngine;

/// <summary>
/// Native alarm bridge. Plain here: a cancelled alarm is only logged.
/// </summary>
public class GameGovernor
{
	public static void cancelAlarm(int reqCode)
	{
		Debug.Log("cancelAlarm: " + reqCode);
	}
}
