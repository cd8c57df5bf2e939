// Stand-in for Prime31's GoogleIAB (Google Play billing): there is no store, so a purchase is answered unpaid through GoogleIABManager's failure event, unless a test has set a paid result; a consume is only logged.
using UnityEngine;

public static class GoogleIAB
{
	// Set by a test to have the next purchase succeed; otherwise a purchase fails.
	public static bool testPaid;

	public static void purchaseProduct(string sku)
	{
		Debug.Log("GoogleIAB.purchaseProduct: " + sku);
		bool paid = testPaid;
		testPaid = false;
		if (GameObject.Find("GoogleIABManager") == null)
			Object.DontDestroyOnLoad(new GameObject("GoogleIABManager", typeof(GoogleIABManager)));
		if (paid)
			UnitySendMessageQueue.Send("GoogleIABManager", "purchaseSucceeded", sku);
		else
			UnitySendMessageQueue.Send("GoogleIABManager", "purchaseFailed", "unpaid");
	}

	public static void consumeProduct(string sku)
	{
		Debug.Log("GoogleIAB.consumeProduct: " + sku);
	}
}
