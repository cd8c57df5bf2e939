// Stand-in for Prime31's FacebookCombo: there is no Facebook session on this device.
public static class FacebookCombo
{
	public static bool isSessionValid()
	{
		return false;
	}
}
