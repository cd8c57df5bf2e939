/*
 * Exposes native WeChat functions that are linked into the iOS player as static C# methods. Each
 * private extern is bound through DllImport("__Internal"), so it is resolved from code statically
 * linked into the app rather than from a separate library. Each public wrapper passes its
 * arguments through unchanged. The share methods and Init log a message on every platform but call
 * native code only when running as an iPhone player. The install, API-support and open methods
 * call native code directly, with no platform check.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class WeChatBinding {

	// Import Dll Method.
	[DllImport("__Internal")]
	private static extern void __shareTextContent (string text, bool timeline);

	/// <summary>
	/// Every share entry point takes the timeline flag as its last argument, and each wrapper below
	/// passes it through as given.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void __shareImageContent (string thumbnailPath, string contentPath, bool timeline);

	[DllImport("__Internal")]
	private static extern void __shareMusicContent (
		string title,
		string description,
		string thumbnailPath,
		string musicUrl,
		string musicDataUrl,
		bool timeline);

	[DllImport("__Internal")]
	private static extern void __shareVideoContent (
		string title,
		string description,
		string thumbnailPath,
		string videoUrl,
		bool timeline);

	[DllImport("__Internal")]
	private static extern void __shareNewsContent (
		string title,
		string description,
		string thumbnailPath,
		string webpageUrl,
		bool timeline);
	
	[DllImport("__Internal")]
	private static extern void __shareNonGifContent (string thumbnailPath, string contentPath, bool timeline);
	
	[DllImport("__Internal")]
	private static extern void __shareGifContent (string thumbnailPath, string contentPath, bool timeline);

	/// <summary>
	/// The listener GameObject is passed to native code as a plain string, and the C# side keeps no
	/// reference to the object.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void _init (string wechatAppId,
	                                  string listenerGameObject);

	[DllImport("__Internal")]
	private static extern bool _isWXAppInstalled ();

	[DllImport("__Internal")]
	private static extern bool _isWXAppSupportApi ();

	[DllImport("__Internal")]
	private static extern void _openWXAppOnAppStore ();

	[DllImport("__Internal")]
	private static extern bool _openWXApp ();

	// Expose C# Method.

	// Share Text.
	public static void ShareTextContent (string text, bool timeline)
	{
		Debug.Log("WeChat Share Text Content");
		// Application.platform is read on each call. In the editor or on any other platform, the
		// log line above is the only effect, and no native symbol is called.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			__shareTextContent (text, timeline);
		}
	}
	
	// Share Image.
	public static void ShareImageContent (string thumbnailPath, string contentPath, bool timeline)
	{
		Debug.Log("WeChat Share Image Content");
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			__shareImageContent (thumbnailPath, contentPath, timeline);
		}
	}

	// Share Music.
	public static void ShareMusicContent (
		string title, 
		string description, 
		string thumbnailPath, 
		string musicUrl, 
		string musicDataUrl, 
		bool timeline)
	{
		Debug.Log("WeChat Share Music Content");
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			__shareMusicContent (title, description, thumbnailPath, musicUrl, musicDataUrl, timeline);
		}
	}

	// Share Video.
	public static void ShareVideoContent (
		string title,
		string description,
		string thumbnailPath,
		string videoUrl,
		bool timeline)
	{
		Debug.Log("WeChat Share Video Content");
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			__shareVideoContent (title, description, thumbnailPath, videoUrl, timeline);
		}
	}

	// Share News.
	public static void ShareNewsContent(
		string title,
		string description,
		string thumbnailPath,
		string webpageUrl,
		bool timeline)
	{
		Debug.Log("WeChat Share New Content");
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			__shareNewsContent(title, description, thumbnailPath, webpageUrl, timeline);
		}
	}
	
	// Share Non-gif Image.
	public static void ShareNonGifContent(
		string thumbnailPath,
		string contentPath,
		bool timeline)
	{
		Debug.Log("WeChat Share Non Gif Content");
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			__shareNonGifContent(thumbnailPath, contentPath, timeline);
		}
	}
	
	// Share Gif Image.
	public static void ShareGifContent(
		string thumbnailPath,
		string contentPath,
		bool timeline)
	{
		Debug.Log("WeChat Share Gif Content");
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			__shareGifContent(thumbnailPath, contentPath, timeline);
		}
	}
	
	public static void Init (string wechatAppId, string listenerGameObject)
	{
		Debug.Log("WeChat Init");
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			_init (wechatAppId, listenerGameObject);
		}
	}

	// Whether WeChat app installed or not.
	public static bool IsWXAppInstalled ()
	{
		// Unlike the share methods and Init, this method and the three below reach native code on
		// every platform, with no IPhonePlayer check.
		return _isWXAppInstalled ();
	}

	// Whether WeChat support open api or not.
	public static bool IsWXAppSupportApi ()
	{
		return _isWXAppSupportApi ();
	}
	
	// Enter WeChat app page on App Store.
	public static void OpenWXAppOnAppStore ()
	{
		_openWXAppOnAppStore ();
	}
	
	// Open WeChat app.
	public static bool OpenWXApp ()
	{
		// The wrapper returns the native result as is and does not interpret it.
		return _openWXApp ();
	}
}
