// Stand-in for the Android Java class com.dorrorix.CyronexManager: the app id, the cross-promotion user key and the device's locale, as the host sets them.
namespace com.dorrorix
{
	[UnityEngine.AndroidJavaStandIn("com.dorrorix.CyronexManager")]
	public class CyronexManager
	{
		public static string appId = string.Empty;
		public static string crossShockUserKey = string.Empty;
		// The device's language and country, as Android reports them.
		public static string languageLocale = "en-US";

		static CyronexManager current;

		public static CyronexManager getInstance()
		{
			if (current == null)
				current = new CyronexManager();
			return current;
		}

		public string getAppId()
		{
			return appId;
		}

		public string getCrossShockUserKey()
		{
			return crossShockUserKey;
		}

		public string getLanguageLocale()
		{
			return languageLocale;
		}
	}
}
