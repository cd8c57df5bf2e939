// Stand-in for Prime31's Utils: logObject prints an object (tables and lists item by item) to the log.
namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			ResultLogger.logObject(obj);
		}
	}
}
