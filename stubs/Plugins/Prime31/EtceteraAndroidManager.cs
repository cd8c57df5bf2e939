// Stand-in for Prime31's EtceteraAndroidManager: the events through which EtceteraAndroid's native answers reach the game.
using System;

public static class EtceteraAndroidManager
{
	public static event Action<string> alertButtonClickedEvent;

	internal static void fireAlertButtonClicked(string buttonText)
	{
		if (alertButtonClickedEvent != null)
			alertButtonClickedEvent(buttonText);
	}
}
