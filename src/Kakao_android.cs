/*
 * Static bridge from C# to a Java plugin object on Android. The static constructor runs once, on
 * first use of the class: on Android it asks the Java class for its shared instance through a
 * static getInstance, and elsewhere it leaves _kakaoPlugin null. Every method repeats the platform
 * check before touching the plugin, so calls elsewhere do nothing and isAuthenticated returns
 * false. Arguments go in an object array by position, so their order and types must match the Java
 * method named in each Call.
 */
using UnityEngine;

//	카카오톡 로그아웃직전
//		####@토큰삭제
//		####리프레시 토큰이 [null]이 아니면, 토큰 삭제 api실행
//		https://kapi.kakao.com/v1/user/logout
//
// https://developers.kakao.com/docs/restapi#카카오스토리-내-앱-포스팅
//

//	android 바인딩

public class Kakao_Android
{
	/// <summary>
	/// Shared by every wrapper below; null when not running on Android.
	/// </summary>
	static	AndroidJavaObject	_kakaoPlugin;	
	static	Kakao_Android()
	{
		
		if(Application.platform != RuntimePlatform.Android )
		{
			return;
		}

			// The using disposes only the class handle; the instance it returns stays referenced
			// in _kakaoPlugin.
			using( AndroidJavaClass pluginClass = new AndroidJavaClass( "com.dorrorix.KakaoManager"))
			{
				Debug.Log ("pluginClass:"+pluginClass);
				_kakaoPlugin = pluginClass.CallStatic<AndroidJavaObject>("getInstance");
			}

	}

	//-------------------------------------------------------
	//		L o g i n                                             
	//-------------------------------------------------------

	public static void init(string client_id, string client_secret, string client_redirect_uri, string access_token, string refresh_token, bool is_sandbox )
	{
		if(Application.platform != RuntimePlatform.Android )
		{
			return;
		}
			// is_sandbox is boxed as a bool; the tokens are empty strings when none were stored.
			_kakaoPlugin.Call("init", new object[]{client_id, client_secret, client_redirect_uri, access_token, refresh_token, is_sandbox } );
	}




	public static bool isAuthenticated()
	{
		if(Application.platform != RuntimePlatform.Android )
		{
			return false;
		}

		return _kakaoPlugin.Call<bool>("isAuthenticated");
	}

	public static void login()
	{
		if(Application.platform != RuntimePlatform.Android )
		{
			return;
		}

		_kakaoPlugin.Call("login");
	}

	//-------------------------------------------------------
	//		L o c a l   Us e r                                             
	//-------------------------------------------------------

	public static void localUser()
	{
		if(Application.platform != RuntimePlatform.Android )
		{
			return;
		}

		_kakaoPlugin.Call("localUser");
	}

	public static void refreshLocalUser()
	{
		if(Application.platform != RuntimePlatform.Android )
		{
			return;
		}

		_kakaoPlugin.Call("refreshLocalUser");
	}


	public static void getFriends()
	{
		if(Application.platform != RuntimePlatform.Android )
		{
			return;
		}

		_kakaoPlugin.Call("getFriends");
	}


	//-------------------------------------------------------
	//		M e s s s a g e                                             
	//-------------------------------------------------------

	public static void sendMsg(string id, string msg, int type, string templateId, string excuteURL, string image, string senderNick, string score)
	{
		if(Application.platform != RuntimePlatform.Android )
		{
			return;
		}
		// type is boxed as an int, and the Java side is called by the name sendMessage, not
		// sendMsg.
		_kakaoPlugin.Call("sendMessage", new object[]{id, msg, type, templateId, excuteURL, image, senderNick, score} );
	}

	public static void logout()
	{
		if(Application.platform != RuntimePlatform.Android )
		{
			return;
		}

		_kakaoPlugin.Call("logout");
	}

	public static void unregister()
	{
    	if(Application.platform != RuntimePlatform.Android )
    	{
    		return;
    	}

		_kakaoPlugin.Call("unregister");
	}


    public static void clearRegistration()
    {
    	if(Application.platform != RuntimePlatform.Android )
    	{
    		return;
    	}

        _kakaoPlugin.Call("clearRegistration");
    }

    public static void sendPaymentInfo( string platform, string price, string currency )
    {
    	if(Application.platform != RuntimePlatform.Android )
    	{
    		return;
    	}

        _kakaoPlugin.Call("sendPaymentInfo", new object[]{platform, price, currency});
    }

    public static void postStory(string imagePath, string defaultBody)
    {
    	if(Application.platform != RuntimePlatform.Android )
    	{
    		return;
    	}

        _kakaoPlugin.Call("postStory", new object[]{imagePath, defaultBody});
    }




	#region Cauly


    public static void openCaulySquareOfferwall()
    {
    	if(Application.platform != RuntimePlatform.Android )
    	{
    		return;
    	}

		// CallStatic on the instance invokes a static method of the plugin's Java class, unlike
		// the instance calls above.
		_kakaoPlugin.CallStatic ("showCaulySquareOfferwall");
    }

	public static void openCaulySquareDisplayAd()
	{
    	if(Application.platform != RuntimePlatform.Android )
    	{
    		return;
    	}

		_kakaoPlugin.CallStatic ("showCaulySquareDisplayAd");
	}


	public static void openCaulySquareCloseAd()
	{
    	if(Application.platform != RuntimePlatform.Android )
    	{
    		return;
    	}

		_kakaoPlugin.CallStatic ("showCaulySquareCloseAd");
	}

	#endregion	//	Cauly

}
