// Stand-in for the Android Java class com.unity3d.player.UnityPlayer: its currentActivity, whose pay answers unpaid through the game's purchase callbacks unless a test has set a paid result.
using UnityEngine;

namespace com.unity3d.player
{
	[AndroidJavaStandIn("com.unity3d.player.UnityPlayer")]
	public class UnityPlayer
	{
		public static readonly Activity currentActivity = new Activity();

		public class Activity
		{
			// The object that receives the purchase answers (the game's BRANELORWpayManager).
			public static string payCallbackObject = "BRANELORWpayManager";

			// Set by a test to have the next pay succeed with this pay code; otherwise a purchase fails.
			public static string testPayCode;

			public void pay(string appId, string productId, string productName)
			{
				Debug.Log("UnityPlayer.currentActivity.pay: " + productId + " (" + productName + ") for app " + appId);
				string code = testPayCode;
				testPayCode = null;
				if (string.IsNullOrEmpty(code))
					UnitySendMessageQueue.Send(payCallbackObject, "onPurchaseFailed", "unpaid");
				else
					UnitySendMessageQueue.Send(payCallbackObject, "onPurchaseSucceeded", code);
			}
		}
	}
}
