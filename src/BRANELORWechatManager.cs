/*
 * Bridges the game to an Android share plugin through a singleton that survives scene loads. It
 * fetches the Java object once on Android, initializes it with app_id in Start, and posts either a
 * link with an image or a screenshot. Both share coroutines share the capturing flag, so only one
 * share runs at a time. The two callback methods relay the results as static events.
 */
using UnityEngine;
using System.Collections;

public class BRANELORWechatManager : MonoBehaviour {
	public static BRANELORWechatManager instance;
	public static event System.Action OnWechatShareSucceeded;
	public static event System.Action OnWechatShareFailed;
	
	public string app_id;
	static AndroidJavaObject _wechatPlugin;
	public bool useAppIconInStreamingAssetsWhenShare = true;
	bool capturing = false;
	
	void Awake() {
		instance = this;
		DontDestroyOnLoad(this);
		
		// Off Android the plugin object is never fetched and stays null.
		if (Application.platform != RuntimePlatform.Android) return;
		using(AndroidJavaClass pluginClass = new AndroidJavaClass("com.dorrorix.WechatManager"))
		{
			Debug.Log("pluginClass:"+pluginClass);
			_wechatPlugin = pluginClass.CallStatic<AndroidJavaObject>("getInstance");
		}
	}

	public void Start () {
		init();
	}
	
	void init() {
		if (Application.platform != RuntimePlatform.Android) return;
		_wechatPlugin.Call("init", app_id);
	}
	
	public void shareLink(string url, string title, string body) {
		StartCoroutine(coShareLink(url, title, body));
	}

	public IEnumerator coShareLink(string url, string title, string body) {
		print("coShareLink");
		string icon_share = "icon_share";
		icon_share = "icon_share_careok";

			
		// A second request made while one is running is dropped, not queued.
		if (capturing) 
			yield break;
		capturing = true;		
			
		string imagePath = string.Empty;
		// The image is either a fresh screenshot saved under persistentDataPath or the bundled
		// share icon copied out of StreamingAssets.
		if (!useAppIconInStreamingAssetsWhenShare) {
			yield return StartCoroutine(BRANELORSysUtil.saveScreenshotToDoccuments());			

			yield return null;
			
			imagePath = System.IO.Path.Combine(Application.persistentDataPath, "app_screenshot.png");
		} else {
			string filePath = string.Format("{0}/{1}.png", BRANELORSysUtil.GetStreamingAssetsPath(), icon_share);
			print("read from:" + filePath);
		    // The icon is read through WWW and its bytes are written to persistentDataPath, so the
		    // plugin receives a plain file path.
		    WWW www = new WWW(filePath);     
		    yield return www;                   
		    if (www.error == null) {                        
		        
		        print("save to app_icon.png");
		        string save_path = System.IO.Path.Combine(Application.persistentDataPath, icon_share+".png");
		        System.IO.File.WriteAllBytes(save_path, www.bytes);              

		    } else {     
		        print(www.error.ToString());
		    }
		    yield return null;                    


		    imagePath = System.IO.Path.Combine(Application.persistentDataPath, icon_share+".png");
		    print("imagePath: " + imagePath + " > " + url + "  > " + title + " > " + body);
		}
		
		yield return null;
		
		_wechatPlugin.Call("postLink", imagePath, url, title, body);			
		
		capturing = false;
		
		yield return null;
		
	}
	
	public void shareScreenShot(string title, string body) {
		StartCoroutine(coSharScreenShot(title, body));
	}
	
	IEnumerator coSharScreenShot(string title, string body) {
		
		if (capturing) 
			yield break;
		capturing = true;
		
		
		yield return StartCoroutine(BRANELORSysUtil.saveScreenshotToDoccuments());
		

		yield return null;
		string path = System.IO.Path.Combine(Application.persistentDataPath, "app_screenshot.png");				
		
		string imagePath = path; 
			
		yield return null;	
	 	_wechatPlugin.Call("postImage", imagePath, title, body);
		
		capturing = false;
	}
	
	/// <summary>
	/// Raises the success event only when a handler is attached, because an event with no
	/// subscribers is null.
	/// </summary>
	void onImageShareComplete() {
		print("onImageShareComplete");
		
		if (OnWechatShareSucceeded != null) {
			OnWechatShareSucceeded();
		}
	}
	
	void onImageShareFailed() {
		print("onImageShareFailed");
		
		if (OnWechatShareFailed != null) {
			OnWechatShareFailed();
		}
	}
}
