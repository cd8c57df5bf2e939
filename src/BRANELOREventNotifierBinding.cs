using UnityEngine;

/// <summary>
/// Bridge to the native event notifier (in-game banners, the exit dialog, opening other apps).
/// Plain here: each call is logged; quitting quits and an app link opens its store page.
/// </summary>
public class BRANELOREventNotifierBinding
{
	public static void branelorNofityEvent(string title, string body, string iconFile, float secs)
	{
		Debug.Log("branelorNofityEvent: " + title + " / " + body + " / " + iconFile + " / " + secs);
	}

	public static void confirmExitNative()
	{
		Debug.Log("confirmExitNative");
	}

	public static void quitApplicationNative()
	{
		Debug.Log("quitApplicationNative");
		Application.Quit();
	}

	public static void openCustomScheme(string url, string marketUrl)
	{
		Debug.Log("openCustomScheme: " + url + " / " + marketUrl);
		Application.OpenURL(marketUrl);
	}
}
