// Stand-in for the Android Java class com.dorrorix.WechatManager (WeChat sharing): the calls are logged; a post comes back
// as shared on a later frame, through the game's BRANELORWechatManager callback.
using UnityEngine;

namespace com.dorrorix
{
	[AndroidJavaStandIn("com.dorrorix.WechatManager")]
	public class WechatManager
	{
		// The object that receives the answers (the game's BRANELORWechatManager).
		public static string callbackObject = "BRANELORWechatManager";

		static WechatManager current;

		public static WechatManager getInstance()
		{
			if (current == null)
				current = new WechatManager();
			return current;
		}

		public void init(string appId)
		{
			Debug.Log("WechatManager(java).init: " + appId);
		}

		public void postLink(string imagePath, string url, string title, string body)
		{
			Debug.Log("WechatManager(java).postLink: " + url + " \"" + title + "\" " + body + " (image " + imagePath + ")");
			UnitySendMessageQueue.Send(callbackObject, "onImageShareComplete", string.Empty);
		}

		public void postImage(string imagePath, string title, string body)
		{
			Debug.Log("WechatManager(java).postImage: " + imagePath + " \"" + title + "\" " + body);
			UnitySendMessageQueue.Send(callbackObject, "onImageShareComplete", string.Empty);
		}
	}
}
