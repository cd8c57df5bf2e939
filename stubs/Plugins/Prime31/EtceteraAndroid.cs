// Stand-in for Prime31's EtceteraAndroid: the native alert is kept for the host's screen and answered when the player taps one of its buttons; mail, movie and gallery calls are logged; the inline web view's frame is kept while it is open.
using UnityEngine;

public static class EtceteraAndroid
{
	public enum ScalingMode
	{
		AspectFit
	}

	public class Alert
	{
		public string title;
		public string message;
		public string positiveButton;
		public string negativeButton;

		public override string ToString()
		{
			string buttons = string.IsNullOrEmpty(negativeButton) ? "[" + positiveButton + "]" : "[" + positiveButton + "] [" + negativeButton + "]";
			return title + ": " + message + " " + buttons;
		}
	}

	// The alert on screen, or null.
	public static Alert openAlert;
	public static Rect inlineWebViewFrame;

	public static void showAlert(string title, string message, string positiveButton)
	{
		showAlert(title, message, positiveButton, string.Empty);
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		openAlert = new Alert { title = title, message = message, positiveButton = positiveButton, negativeButton = negativeButton };
		Debug.Log("EtceteraAndroid.showAlert: " + openAlert);
	}

	// The host calls this when the player taps a button of the open alert: the alert closes and the manager reports the button.
	public static bool tapAlertButton(string buttonText)
	{
		Alert alert = openAlert;
		if (alert == null || string.IsNullOrEmpty(buttonText) || (buttonText != alert.positiveButton && buttonText != alert.negativeButton))
			return false;
		openAlert = null;
		EtceteraAndroidManager.fireAlertButtonClicked(buttonText);
		return true;
	}

	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
	{
		Debug.Log("EtceteraAndroid.showEmailComposer: to " + toAddress + ", subject " + subject + ", html " + isHTML + "\n" + text);
	}

	public static void playMovie(string pathOrUrl, uint bgColor, bool showControls, ScalingMode scalingMode, bool closeOnTouch)
	{
		Debug.Log("EtceteraAndroid.playMovie: " + pathOrUrl + " (" + scalingMode + ")");
	}

	public static bool saveImageToGallery(string pathToPhoto, string title)
	{
		Debug.Log("EtceteraAndroid.saveImageToGallery: " + pathToPhoto + " as " + title);
		return System.IO.File.Exists(pathToPhoto);
	}

	public static void inlineWebViewShow(string url, int x, int y, int width, int height)
	{
		Debug.Log("EtceteraAndroid.inlineWebViewShow: " + url + " at " + x + "," + y + " " + width + "x" + height);
		inlineWebViewFrame = new Rect(x, y, width, height);
	}

	public static void inlineWebViewSetFrame(int x, int y, int width, int height)
	{
		Debug.Log("EtceteraAndroid.inlineWebViewSetFrame: " + x + "," + y + " " + width + "x" + height);
		inlineWebViewFrame = new Rect(x, y, width, height);
	}

	public static void inlineWebViewClose()
	{
		Debug.Log("EtceteraAndroid.inlineWebViewClose");
		inlineWebViewFrame = new Rect();
	}
}
