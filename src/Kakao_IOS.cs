/*
 * Static wrappers over native functions linked into the iOS player through DllImport of
 * __Internal. Each public method first checks that it is running as IPhonePlayer and otherwise
 * returns at once, with isAuthenticated returning false, so editor and other platform builds never
 * reach the native side. Arguments are forwarded unchanged. localUser and refreshLocalUser share
 * one native entry point that differs only by its bool flag.
 */
using UnityEngine;
using System.Runtime.InteropServices;

//	iOS binding .cs

//
//	IOS 네이티브 key정보와 URL이 설정 되어 있으니, config.plist는 지우면 안됨. - IOS:info-url_schemes - Kakao
//


public class	Kakao_IOS	: MonoBehaviour
{
	//-------------------------------------------------------
	//		L o g i n                                             
	//-------------------------------------------------------
	#region login
	[DllImport ("__Internal")]
	static extern private void	_kakaoInit( string client_id, string client_secret, string client_redirect_uri, string access_token, string refresh_token, bool is_sandbox );

	/// <summary>
	/// Each declaration must match a native export by name and parameter types.
	/// </summary>
	[DllImport ("__Internal")]
	static extern private bool	_kakaoIsAuthenticated();

	[DllImport ("__Internal")]
	static extern private void	_kakaoLogin();

	[DllImport ("__Internal")]
	static extern private void	_kakaoLoginGuest();

	[DllImport ("__Internal")]
	static extern private void	_kakaoLogout();

	[DllImport ("__Internal")]
	static extern private void  _kakaoUnregister();


	public static void init(string client_id, string client_secret, string client_redirect_uri, string access_token, string refresh_token, bool is_sandbox )
	{
		// The check keeps editor and Android runs from calling native code that only exists in the
		// iOS player.
		if(Application.platform != RuntimePlatform.IPhonePlayer )
		{
			return;
		}
		
		print ("_kakaoInit");
		
		_kakaoInit (client_id, client_secret, client_redirect_uri, access_token, refresh_token, is_sandbox);
	}

	public	static	bool	isAuthenticated()
	{
		if(Application.platform != RuntimePlatform.IPhonePlayer )
		{
			// Off iOS this reports not authenticated instead of asking the native side.
			return false ;
		}
		
		return _kakaoIsAuthenticated(); 
	}


	public	static	void	login()
	{
		if(Application.platform != RuntimePlatform.IPhonePlayer )
		{
			return ;
		}
		
		_kakaoLogin(); 
	}

	public	static	void	loginGuest()
	{
		if(Application.platform != RuntimePlatform.IPhonePlayer )
		{
			return ;
		}
		
		_kakaoLoginGuest(); 
	}

	
	public	static	void	logout()
	{
		if(Application.platform != RuntimePlatform.IPhonePlayer )
		{
			return ;
		}
		
		_kakaoLogout(); 
	}

	
	public	static	void	unregister()
	{
		if(Application.platform != RuntimePlatform.IPhonePlayer )
		{
			return ;
		}
		
		_kakaoUnregister();
	}

	#endregion	//	Login

	//-------------------------------------------------------
	//		L o c a l   Us e r                                             
	//-------------------------------------------------------
	#region local user

	[DllImport ("__Internal")]
	static extern private void		_kakaoLocaluUser( bool refresh );

	[DllImport ("__Internal")]
	static extern private void	_kakaoGetFriends();

	public	static	void	localUser()
	{
		if(Application.platform != RuntimePlatform.IPhonePlayer )
		{
			return ;
		}
		
		// The flag is the only difference from refreshLocalUser, which passes true to the same
		// native function.
		_kakaoLocaluUser( false );

	}
	
	
	public	static	void	refreshLocalUser()
	{
		if(Application.platform != RuntimePlatform.IPhonePlayer )
		{
			return ;
		}

		_kakaoLocaluUser( true );
	}

	
	public	static	void	getFriends()
	{
		if(Application.platform != RuntimePlatform.IPhonePlayer )
		{
			return ;
		}
		
		_kakaoGetFriends();
	}


	#endregion	//	local user

	//-------------------------------------------------------
	//		M e s s a g e                                             
	//-------------------------------------------------------
	#region Messages
	[DllImport ("__Internal")]
	static extern private void _kakaoSendMessage(string id, string msg, int type, string templateId, string excuteURL, string image, string senderNick, string score);

	/// <summary>
	/// type is a plain int, so callers convert their message type enum before calling.
	/// </summary>
	public	static void sendMsg(string id, string msg, int type, string templateId, string excuteURL, string image, string senderNick, string score)
	{
		if(Application.platform != RuntimePlatform.IPhonePlayer )
		{
			return;
		}

		_kakaoSendMessage(id, msg, type, templateId, excuteURL, image, senderNick, score);
	}

	#endregion	//	messages

	//-------------------------------------------------------
	//		UnRegister                                             
	//-------------------------------------------------------

    [DllImport ("__Internal")]
    static extern private void _kakaoClearRegistration();

    public static void clearRegistration()
    {
    	if(Application.platform != RuntimePlatform.IPhonePlayer )
    	{
    		return;
    	}

        _kakaoClearRegistration();
    }


    [DllImport ("__Internal")]
    static extern private void _kakaoSendPaymentInfo(string platform, string price, string currency);

    /// <summary>
    /// platform, price and currency pass through as strings without any checks.
    /// </summary>
    public static void sendPaymentInfo( string platform, string price, string currency)
    {
    	if(Application.platform != RuntimePlatform.IPhonePlayer )
    	{
    		return;
    	}

        _kakaoSendPaymentInfo(platform, price, currency);
    }


  	[DllImport ("__Internal")]
    static extern private void _kakaoPostStory(string imagePath, string defaultBody);

    public static void postStory(string imagePath, string defaultBody)
    {
    	// Logs before the platform check, so the path shows up in the log even where nothing is
    	// posted.
    	print ("postStory:"+imagePath);
    	if( Application.platform != RuntimePlatform.IPhonePlayer )
    	{
    		return;
    	}
        _kakaoPostStory(imagePath, defaultBody);
    }



}
