// Stand-in for Prime31's GoogleIAB (Google Play billing): there is no store, so a consume is only logged.
using UnityEngine;

public static class GoogleIAB
{
	public static void consumeProduct(string sku)
	{
		Debug.Log("GoogleIAB.consumeProduct: " + sku);
	}
}
