// Stand-in for the Android immersive mode helper: the call is logged (there are no system bars to hide).
using UnityEngine;

public static class ImmersiveMode
{
	public static void AddCurrentActivity()
	{
		Debug.Log("ImmersiveMode.AddCurrentActivity");
	}
}
