// Stand-in for Unity's SystemInfo: one fixed phone with a stable device id.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceModel { get { return "StandIn Phone"; } }
		public static string deviceUniqueIdentifier { get { return "5d41402abc4b2a76b9719d911017c592"; } }
		public static string operatingSystem { get { return "Android OS 5.0.2 / API-21"; } }
	}
}
