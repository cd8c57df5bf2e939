using UnityEngine;

/// <summary>
/// Native alarm bridge: cancels the local notification scheduled under this request code.
/// </summary>
public class GameGovernor
{
	public static void cancelAlarm(int reqCode)
	{
		LocalNotiUtil.cancelLocalNotification(reqCode);
	}
}
