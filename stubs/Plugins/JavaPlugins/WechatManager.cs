// Stand-in for the Android Java class com.dorrorix.WechatManager (WeChat sharing): the calls are logged; nothing is shared.
using UnityEngine;

namespace com.dorrorix
{
	[AndroidJavaStandIn("com.dorrorix.WechatManager")]
	public class WechatManager
	{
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
		}

		public void postImage(string imagePath, string title, string body)
		{
			Debug.Log("WechatManager(java).postImage: " + imagePath + " \"" + title + "\" " + body);
		}
	}
}
