/*
 * Builds text for sharing: a fixed message chosen by device locale, and a title taken in turn from
 * a pipe-separated list stored per language in PlayerPrefs.
 */
using UnityEngine;

public class BD_ShareMessageManager : MonoBehaviour {

	static public string getShareMsgForTitle()
	{
		string locale = BRANELORSysUtil.getLocale ();
		string msg = "I'm playing \"Care-OK\" and have a good chance to win a Harbourlight Inn \"Allabex and Friends\" theme room package!";
		if (locale.Equals ("zh-CN")) {
			msg = "我在玩\"Care-OK\"，好有机会赢取海湾旅馆《宝狄与好友》主题套房！";
		}else if (locale.Equals ("zh-HK")) {
			msg = "我在玩\"Care-OK\"，好有機會贏取海灣旅館《寶狄與好友》主題套房！";
		}
		return msg;
	}


	static public string getShareTitle()
	{
		// With no stored list, the list is just the single localized title.
		string shareTextStr = PlayerPrefs.GetString ("wechatShareTextList_"+TextManager.Lang, TextManager.GetText("TITLE_CAREOK"));
		string[] shareTextList = shareTextStr.Split ('|');
		int shareTextIndex = PlayerPrefs.GetInt ("wechatShareTextIndex", 0);
		// An out-of-range stored index wraps to 0. With 3 titles, a stored index of 3 returns the
		// first title and stores 1.
		if (shareTextIndex >= shareTextList.Length || shareTextIndex < 0) {
			shareTextIndex = 0;
		}
		string shareTitle = shareTextList [shareTextIndex];		
	
		PlayerPrefs.SetInt ("wechatShareTextIndex", shareTextIndex + 1);
		PlayerPrefs.Save ();

		return shareTitle;
	}
}
