/*
 * Schedules and cancels local notifications by calling static methods on an Android Java class in
 * the app's package, keyed by a request code. On other platforms, scheduling only logs and
 * cancelling does nothing.
 */
using UnityEngine;
using System;

public class LocalNotiUtil : MonoBehaviour
{
	public static void scheduleLocalNotification(int reqCode, string title, string body, DateTime when)
	{
		print("scheduleLocalNotification:" + when + "/" + reqCode + "/" + body + "/" + when);
		setAlarm(reqCode, when, title, body);
	}

	public static void cancelLocalNotification(int reqCode)
	{
		cancelAlarm(reqCode);
	}

	private static void cancelAlarm(int reqCode)
	{
		if (Application.platform == RuntimePlatform.Android) {
			using(AndroidJavaClass tplugin = new AndroidJavaClass(AppConfig.kThisPackage + ".BRANELORAlarmManager")) {
				tplugin.CallStatic("cancelAlarm", reqCode);
			}
		}
	}
	
	private static void setAlarm(int reqCode, DateTime when, string title, string message)
	{
		if(Application.platform == RuntimePlatform.Android)
		{	
			// Passes the delay in whole seconds from now: a time 90.7 s ahead gives 90, and a time
			// in the past gives a negative number.
			int lastTime = (int)((when - DateTime.Now).TotalSeconds);
			AndroidJavaClass cls_unity = new AndroidJavaClass(AppConfig.kThisPackage + ".BRANELORAlarmManager");
			try
			{
				cls_unity.CallStatic("doAlarm", reqCode, lastTime, title, message);
			}
			finally
			{	if (cls_unity != null) cls_unity.Dispose();	}
		} 
		else
		{	
			print("setAlarm");
		}
	}

	private void onAlarmDidAdd(string param)
	{
		Debug.Log("message from onAlarmDidAdd: " + param);
	}
}
