using UnityEngine;

/// <summary>
/// Push registration bridge. Plain here: no device registers for push, so the token is empty.
/// </summary>
public class PushUtil
{
	public static string getPushToken()
	{
		Debug.Log("getPushToken");
		return string.Empty;
	}
}
