// Stand-in for the app's Android Java alarm class (<package>.BRANELORAlarmManager, local notifications): alarms are kept by request code and logged; none goes off.
using System.Collections.Generic;
using UnityEngine;

namespace com.dorrorix.game
{
	[AndroidJavaStandIn("com.dorrorix.game.BRANELORAlarmManager")]
	public static class BRANELORAlarmManager
	{
		// Scheduled alarms by request code: seconds from now, title and message.
		public static readonly Dictionary<int, string> alarms = new Dictionary<int, string>();

		public static void doAlarm(int reqCode, int seconds, string title, string message)
		{
			alarms[reqCode] = "+" + seconds + "s " + title + ": " + message;
			Debug.Log("BRANELORAlarmManager(java).doAlarm " + reqCode + " " + alarms[reqCode]);
		}

		public static void cancelAlarm(int reqCode)
		{
			alarms.Remove(reqCode);
			Debug.Log("BRANELORAlarmManager(java).cancelAlarm " + reqCode);
		}
	}
}
