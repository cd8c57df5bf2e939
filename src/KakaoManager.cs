/*
 * Keeps the signed-in Kakao account and its friend lists for the game, and turns Kakao login,
 * messaging, story posting and payment reporting into calls on Kakao_Android, whose methods do
 * nothing off Android. Requests go out through the public methods. Results come back through the
 * one-string on... handlers, which decode JSON into Hashtables, fill the shared collections and
 * raise the matching static events. Awake must run first: it sets the key for stored tokens,
 * creates the friend collections and initialises the plugin with the saved tokens. The lookup
 * helpers read localuser, so they need a completed onLoadLocalUser; onLogout and onUnregister
 * empty this state again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class KakaoManager : MonoBehaviour
{
	/// <summary>
	/// Set by Awake to the last instance that woke; sendMsg, sendInviteMsg and onUnregister read
	/// state through it rather than through this.
	/// </summary>
	public static KakaoManager instance;
	/// <summary>
	/// Passed unchanged to Kakao_Android.init from Awake, so set these before the object wakes;
	/// later changes are not sent again.
	/// </summary>
	public string client_id;
	public string client_secret;
	public string client_redirect_uri;

	//	카카오 연동 계정의 정보 : 닉네임, 이미지url, uid
	public	System.Collections.Hashtable  localuser;

	/// <summary>
	/// Friends keyed by the ToString of each decoded user_id, filled by onReceiveFriend and emptied
	/// by getFriends, onLogout and onUnregister.
	/// </summary>
	public	Dictionary<string, System.Collections.Hashtable>	all_friends=null;
	/// <summary>
	/// Same ids as all_friends in arrival order, so getAllFirendsUidByIndex can address them by
	/// position.
	/// </summary>
	public List<string>	all_firends_uids=null;
	/// <summary>
	/// Filled by onReceiveAppFriend, which ignores repeated ids; getFriends leaves it alone and
	/// only clearFriendsCache empties it.
	/// </summary>
	public	Dictionary<string, System.Collections.Hashtable>	app_friends=null;
	public	List<string>										random_invitation_candidates=null;		//	randomInvitation 후보.  (모바일이며  앱설치했거나 메시지를 받을수 있는 유저들)
	
	/// <summary>
	/// Built from the server's app_friends list by coRetrieveAppFriends and keyed by its uid field;
	/// null until that coroutine first runs, and pickRandomAppFriends needs it set.
	/// </summary>
	public	Dictionary<string, BRANELORSocialUser>	app_friends_users=null;
	public List<string>							app_friends_uids=null;
	

	/// <summary>
	/// PlayerPrefs keys for the tokens that the onReceive...Token handlers store and initKakao
	/// reads back on the next start.
	/// </summary>
	static	string	kRefTokenKey = "DEF_KAKAO_REFRESH_TOKEN";
	static	string	kAccTokenKey = "DEF_KAKAO_ACCESS_TOKEN";
	
	/// <summary>
	/// Static, so handlers outlive scenes along with this object and must be removed by their
	/// owners; each is raised only when it has a subscriber.
	/// </summary>
	public	static event System.Action	OnLogin;
	public	static event System.Action	OnLoginFailed;
	public	static event System.Action	OnLoadLocalUser;
	public	static event System.Action	OnLoadLocalUserFailed;
	public	static event System.Action	OnRefreshLocalUser;
	public	static event System.Action	OnRefreshLocalUserFailed;
	
	public	static event System.Action	OnLoadAppFrends;

	public	static event System.Action	OnLoadFriends;

	public	static event System.Action	OnLoadFriendsFailed;


	public	static event System.Action	OnLogout;
	public	static event System.Action	OnLogoutFailed;
	public static event System.Action	OnUnregister;
	public static event System.Action	OnUnregisterFailed;

	
	public static event System.Action		OnSentTicket;
	public static event System.Action<string>		OnSentTicketFailed;
	
	public static event System.Action<string>	OnSentInvitation;
	public static event System.Action<string>	OnSentInvitationFailed;


	public static event System.Action		OnSentMessage;
	public static event System.Action<string>		OnSentMessageFailed;

	public	static	event System.Action	OnPostStoryComplete;
	public	static	event System.Action<string>	OnPostStoryFailed;

	
	public	static	event	System.Action	OnCaulySquareClosed;

	
	public	static	event	System.Action	OnRetrieveAppFriendsInfo;

	

	string getAccessToken()
	{
		// Returns an empty string when nothing was stored, which is what initKakao passes on a
		// first start.
		return SecuredPlayerPrefs.GetString( kAccTokenKey, string.Empty );
	}
	
	string	getRefreshToken()
	{
		return SecuredPlayerPrefs.GetString( kRefTokenKey, string.Empty );
	}




	// Use this for initialization
	void Awake()
	{

        // Must come before initKakao, because the token getters read through SecuredPlayerPrefs
        // with this key.
        SecuredPlayerPrefs.SetSecretKey(AppConfig.PLAYER_PREF_ENC_KEY);

		instance = this;



		// Created here so every handler and lookup can assume these are non-null;
		// app_friends_users is not among them.
		app_friends = new Dictionary<string, System.Collections.Hashtable>();
		all_friends = new Dictionary<string, System.Collections.Hashtable>();
		all_firends_uids = new List<string>();
		random_invitation_candidates = new List<string>();

		initKakao();

		// Keeps the object, and with it the cached account and friend state, alive across scene
		// loads.
		DontDestroyOnLoad( this );
	}
	
		
	//-------------------------------------------------------
	//		S t a r t I n g   p o i n t                                             
	//-------------------------------------------------------
	//	카카오 초기화 시작 
	#region Kakao Initialization

	void	initKakao()
	{
		BRANELORSysUtil.p( "initKakao" );
		Kakao_Android.init(client_id, client_secret, client_redirect_uri, getAccessToken(), getRefreshToken(), AppConfig.isSandBox );
	}

	public	bool	isAuthenticated()
	{
		BRANELORSysUtil.p( "isAuthenticated" );
		// Off Android this returns false without asking the plugin.
		return Kakao_Android.isAuthenticated();
	}
	
	
	public	void	login()
	{
		BRANELORSysUtil.p( "login" );
		Kakao_Android.login();
	}
	
	
	
	
	public	void	loginGuest()
	{
		BRANELORSysUtil.p( "Guest login" );
	}
	
	
	
	
	public	void	localUser()
	{
		BRANELORSysUtil.p( "localUser" );
		Kakao_Android.localUser();
	}
	
	
	
	public	void	refreshLocalUser()
	{
		BRANELORSysUtil.p( "refreshLocalUser" );
		// Its result arrives in onRefreshLocalUser, which replaces localuser but leaves OS_Player
		// untouched.
		Kakao_Android.refreshLocalUser();
	}
	
	
	
	public	void	getFriends()
	{
		
		// The friend collections are cleared before reloading, because onReceiveFriend uses
		// Dictionary.Add, which throws on a user_id that is already present.
		all_friends.Clear();
		all_firends_uids.Clear();	//..200명까지만 가져올 수 있으므로, 계속 재로딩한다.
		random_invitation_candidates.Clear();
	

		BRANELORSysUtil.p( "getFriends" );
		Kakao_Android.getFriends();
	}

	#endregion	//	Kakao Initialization

	//	message 보냄
	public	void	sendMsg( string id, string titleForPush, string msg, KKHomeManager.KK_MESSAGE_TYPE  type, string templateId, string excuteURL, string image, string senderNick, string score   )
	{
		// Ids in either friend list get a Kakao message with the template, image and sender
		// fields; any other id gets a server push, only when both title and message are non-empty.
		// For example, sendInviteMsg passes an empty title, so inviting an id in neither list
		// sends nothing. The push path passes show_feedback false, so it never raises the ticket
		// or message events.
		BRANELORSysUtil.p( "sendMsg" );
		
		if( instance.canSendKakaoMessage(id)  )
		{
			print( "send using kk: template:" + templateId );
			Kakao_Android.sendMsg (id, msg, (int)type, templateId, excuteURL, image, senderNick, score);
		}
		else
		{
			print ("send push:"+id);	
			//send push:
			if( !titleForPush.Equals( string.Empty ) && !msg.Equals( string.Empty ) )
			{
				StartCoroutine( sendPush(type, id, titleForPush, msg, false, false)  );
			}
		}



	}
		
	public	void	sendPushMsg( string to, string title, string msg, bool show_only_offline )
	{
		// The request result is not reported to the caller.
		StartCoroutine( coSendPush( to, title, msg, show_only_offline )   );
	}
	
	
	IEnumerator coSendPush(string to, string title, string msg, bool show_only_offline)
	{
		MCSWWW	www = new MCSWWW( BRANELORServerUtil.instance.getURL_send_push( to, title, msg, show_only_offline )   );
		yield return	 StartCoroutine( BRANELORServerUtil.instance.coRequestWWW( www )  );
		if( www.wwwStatus == MCSWWW.WWW_STATUS.ok )
		{
		}
	}
	
	IEnumerator	sendPush(KKHomeManager.KK_MESSAGE_TYPE mType, string to, string title, string msg, bool show_only_offline, bool show_feedback  )
	{
		// The result reaches onSentTicket, onSentMessage or their failure handlers only when
		// show_feedback is true and the type is ticket or message; other types are never reported.
		MCSWWW	www = new MCSWWW( BRANELORServerUtil.instance.getURL_send_push( to, title, msg, show_only_offline )   );
		yield return	 StartCoroutine( BRANELORServerUtil.instance.coRequestWWW( www )  );
		if( www.wwwStatus == MCSWWW.WWW_STATUS.ok )
		{
			if( show_feedback )
			{
				if( mType  == KKHomeManager.KK_MESSAGE_TYPE.ticket )
				{
					//	okay  call back 호출하기 
					onSentTicket( string.Empty )  ;
				}
				else if(  mType == KKHomeManager.KK_MESSAGE_TYPE.message)
				{
					onSentMessage( string.Empty) ;
				}
			}
		}
		else
		{
			if( show_feedback )
			{
				if( mType  == KKHomeManager.KK_MESSAGE_TYPE.ticket )
				{
					onSentTicketFailed( string.Empty )  ;
				}
				else if(  mType == KKHomeManager.KK_MESSAGE_TYPE.message)
				{
					onSentMessageFailed(string.Empty) ;
				}
			}
		}
	}



	//	로그 아웃 
	public	void	logout()
	{
		BRANELORSysUtil.p( "logout" );
		// Cached state is cleared only when the result reaches onLogout, not here.
		Kakao_Android.logout();
	}
	
	//	앱연결 해지
	public	void	unregister()
	{
		print ("unregister");
		Kakao_Android.unregister(); 
	}
	
	
	public	void	clearRegistration()
	{
		BRANELORSysUtil.p( "clearRegistration" );
		Kakao_Android.clearRegistration();
	}
	
	
	public	void	sendPaymentInfo( string price )
	{
		BRANELORSysUtil.p( " ********      sendPaymentInfo" + price );

		// The platform string and the KRW currency code are fixed; price is forwarded as given,
		// without parsing.
		Kakao_Android.sendPaymentInfo( "google" , price , "KRW" );	
	}
	

	public	void postStory()
	{
		BRANELORSysUtil.p( " ********      postStory" );
		StartCoroutine( coPostStory() );
	}
	
	
	
	/// <summary>
	/// Set while coPostStory runs, so a second postStory during a capture returns at once instead
	/// of overlapping.
	/// </summary>
	bool	capturing = false;
	IEnumerator coPostStory()
	{
		if( capturing  )
		{
			yield break;
		}
		
		capturing = true;
		// The path below is read only after the screenshot coroutine finishes; the null yields add
		// one frame each.
		yield return	StartCoroutine( BRANELORSysUtil.saveScreenshotToDoccuments()  );
		
		yield return	null;
		
		// The path is built here, not returned by the screenshot step, so both must agree on this
		// file name.
		string	path = System.IO.Path.Combine( Application.persistentDataPath, "app_screenshot.png" );
		string	imagePath = path;
		yield return null;
		
		Kakao_Android.postStory(imagePath, TextManager.GetText("POST_KAKAOSTORY_DEFAULT_BODY"));
		
		capturing = false;
	}
	
	public void onPostStoryComplete(string dummy)
	{
		if( OnPostStoryComplete != null )
		{
			OnPostStoryComplete();
		}
	}
	
	public void	onPostStoryFailed(string err)
	{
		if( OnPostStoryFailed != null )
		{
			OnPostStoryFailed( err );
		}
	}
	
	
	
	
	/// <summary>
	/// Payment report results are only logged; no event is raised.
	/// </summary>
	public void	onSendPaymentInfoComplete(string dummy)
	{
		BRANELORSysUtil.p ("onSendPaymentInfoComplete:"+dummy);
	}
	
	public void	onSendPaymentInfoFailed(string err)
	{
		BRANELORSysUtil.p ("onSendPaymentInfoFailed:"+err);
	}
	
	
	
	public void onSentMessageFailed(string error)
	{
		BRANELORSysUtil.p ("onSentMessageFailed:"+error);
		if( OnSentMessageFailed != null )
		{
			OnSentMessageFailed(error);
		}
		
	}
	
	public	void	onSentMessage(string dummy)
	{
		BRANELORSysUtil.p ("onSentMessage");
		if( OnSentMessage != null )
		{
			OnSentMessage();
		}
	}
	
	public void onSentTicketFailed(string error)
	{
		BRANELORSysUtil.p ("onSentMessageFailed:"+error);
		if( OnSentTicketFailed != null )
		{
			OnSentTicketFailed(error);
		}
		
	}
	
	public	void	onSentTicket(string dummy)
	{
		BRANELORSysUtil.p ("onSentMessage");
		if( OnSentTicket != null )
		{
			OnSentTicket();
		}
	}
	
	public void	onSentInvitationFailed(string err)
	{
		// Subscribers are notified before the alert is shown.
		BRANELORSysUtil.p ("onSentMessageFailed:"+err);
		if( OnSentInvitationFailed != null )
		{
			OnSentInvitationFailed(err);
		}

		// A non-empty text from getKakaoErrorMessage goes on its own line after the fixed body,
		// and an empty one leaves the body as is; the raw err appears in parentheses in the title
		// either way.
		string	errorMsg = KKHomeManager.instance.getKakaoErrorMessage( err );
		string	additionalBody = errorMsg.Equals( string.Empty )? string.Empty : "\n" + errorMsg;

		
		KKHomeManager.instance.alert (  TextManager.GetText( "INVITATION_SENT_FAIL_TITLE")+"("+err+")" , TextManager.GetText( "INVITATION_SENT_FAIL_BODY") + additionalBody ); 	
	}
	
	public void onSentInvitation(string id)
	{
		BRANELORSysUtil.p ("onSentInvitation:"+id);
		if( OnSentInvitation != null )
		{
			OnSentInvitation(id);
		}
	}
	
	//--------------------------------------------------------
	//		O n   R e c e i v e   T o k e n s                                             
	//--------------------------------------------------------
	#region on receive tokens
	public void	onReceiveRefreshToken(string token)
	{
		BRANELORSysUtil.p ("onReceiveRefreshToken");
		// Saved at once so the token is kept even if the app ends before the next save.
		SecuredPlayerPrefs.SetString( kRefTokenKey, token );
		SecuredPlayerPrefs.Save();
	}

	public void	onReceiveAccessToken(string token)
	{
		BRANELORSysUtil.p ("onReceiveAccessToken");
		SecuredPlayerPrefs.SetString( kAccTokenKey, token );
		SecuredPlayerPrefs.Save();
	}

	#endregion	//	on receive tokens

	#region ..  L o c a l   U s e r

	public void	onLoadLocalUser(string data)
	{
		// The JSON must carry user_id, nickname and profile_image_url: a missing key yields null
		// from the Hashtable and the ToString calls below throw before the event is raised.
		BRANELORSysUtil.p (" **** " +
		              "" +
		              "onLoadLocalUser:"+data);
		
		localuser = (System.Collections.Hashtable)DorroRix.MiniJSON.jsonDecode(data);
		
		OS_Player.instance.uid = localuser["user_id"].ToString();
		OS_Player.instance.name = localuser["nickname"].ToString();
		OS_Player.instance.profile_url = localuser["profile_image_url"].ToString();

		ResultLogger.logObject( localuser );
		
		if( OnLoadLocalUser != null )
		{
			OnLoadLocalUser();
		}
	}
	
    public void onLocalUserFailed(string dummy)
	{
		BRANELORSysUtil.p ("onLocalUserFailed");
		
		if( OnLoadLocalUserFailed != null )
		{
			OnLoadLocalUserFailed();
		}
	}
	
	public void	onRefreshLocalUser(string data)
	{
		BRANELORSysUtil.p (" **** " +
		              "" +
		              "onLoadLocalUser:"+data);
		
		// Only localuser changes; OS_Player keeps the values set by onLoadLocalUser.
		localuser = (System.Collections.Hashtable)DorroRix.MiniJSON.jsonDecode(data);
		
		if( OnRefreshLocalUser != null )
		{
			OnRefreshLocalUser();
		}
	}
	
	public void onRefreshLocalUserFailed(string dummy)
	{
		if( OnRefreshLocalUserFailed != null )
		{
			OnRefreshLocalUserFailed();
		}
	}


	#endregion	//	local user



	
	#region ..  L o a d   F r i e n d s

	public void onGetFriendsFailed(string dummy)
	{
		// Failure also raises OnLoadFriends, so its listeners must not assume the friend
		// collections were filled.
		BRANELORSysUtil.p ("onGetFriendsFailed");
		
		if( OnLoadFriends != null )
		{
			OnLoadFriends();
		}
	}
	
		public void	onLoadFriends(string dummy)
	{
		BRANELORSysUtil.p ("onLoadFriends:");
		
		if( OnLoadFriends != null )
		{
			OnLoadFriends();
		}
	}
	
	#endregion	//	on load friends

	public void	onLoadAppFriends(string dummy)
	{
		
		BRANELORSysUtil.p ("onLoadAppFriends:");
		
		if( OnLoadAppFrends != null )
		{
			OnLoadAppFrends();
		}
	}
	
	void clearFriendsCache()
	{
		// Unlike getFriends this also empties app_friends; app_friends_users is left as it is.
		all_friends.Clear();
		all_firends_uids.Clear();
		app_friends.Clear();
		random_invitation_candidates.Clear();
	}
	
	public void deleteProfileImag(string uid)
	{
		// A missing file is skipped and a failed delete is swallowed, so callers get no error
		// either way.
		string path = KakaoLBManager.getFBCacheDir() + KakaoLBManager.fbImgFileNm( uid ) ;
		BRANELORSysUtil.p (" ****  deleteProfileImag:"+uid+" ;"+path);
		if(	System.IO.File.Exists( path ) )
		{
			try
			{
				BRANELORSysUtil.p (" Delete;"+path );
				System.IO.File.Delete( path );
			}
			catch( System.Exception )
			{
				
			}
		}
	}
	
	public	void onUnregister(string dummy)
	{
		BRANELORSysUtil.p ("onUnregister");
		
		// Runs before localuser is set to null below, since the uid comes from it; with no loaded
		// user this line throws before any cleanup.
		deleteProfileImag ( instance.localuser["user_id"].ToString() );
		
		clearFriendsCache();
		localuser = null;
		
		// Cleared with the friend caches so leaderboard rows do not outlive the account data.
		BRANELORLeaderboard.instance.clear();
		
		if( OnUnregister != null )
		{
			OnUnregister();
		}
		
	}
	
	public	void onUnregisterFailed(string dummy)
	{
		BRANELORSysUtil.p ("onUnregisterFailed");
		if( OnUnregisterFailed != null )
		{
			OnUnregisterFailed();
		}
		
	}	
	
	public	void onLogout(string dummy)
	{
		BRANELORSysUtil.p ("onLogout");
		// Same cleanup as onUnregister, except that the cached profile image file is kept.
		clearFriendsCache();
		localuser = null;
		
		BRANELORLeaderboard.instance.clear();
		
        if (OnLogout != null)
        {
            OnLogout();
        }
		
	}

	public void	onLogoutFailed(string dummy)
	{
		BRANELORSysUtil.p ("onLogoutFailed");
		if( OnLogoutFailed != null )
		{
			OnLogoutFailed();
		}
		
	}
	
	public void	onLogin(string dummy)
	{
		BRANELORSysUtil.p ("onLogin");

		if( OnLogin != null )
		{
			OnLogin();
		}
	}
	
	public void	onLoginFailed(string dummy)
	{
		BRANELORSysUtil.p ("onLoginFailed");
		if( OnLoginFailed != null )
		{
			OnLoginFailed();
		}
	}
    

	
	

	#region on receive friend

	public	void onReceiveAppFriend( string friend  )
	{
		BRANELORSysUtil.p (" **** onReceiveAppFriend:"+friend);
		
		System.Collections.Hashtable user = (System.Collections.Hashtable) DorroRix.MiniJSON.jsonDecode( friend );

		// Repeated user_ids are ignored, so the first record received for an id wins.
		if( !app_friends.ContainsKey( user["user_id"].ToString()) )
		{
			app_friends.Add( user["user_id"].ToString(), user );
		}
	}
	
	public	void onReceiveFriend( string friend  )
	{
		BRANELORSysUtil.p ("***onReceiveFriend: " +friend );
		System.Collections.Hashtable	data = (System.Collections.Hashtable) DorroRix.MiniJSON.jsonDecode( friend );
		
		// Dictionary.Add throws on a user_id already present, which getFriends prevents by
		// clearing first; such a record then reaches neither list below.
		all_friends.Add(	data["user_id"].ToString()	,	data);
		all_firends_uids.Add( data["user_id"].ToString() );
		
		// bool.Parse reads the decoded value's text, such as True or False; a record without
		// supported_device throws here after it was already added to both lists above.
		if( bool.Parse( data["supported_device"].ToString() ) )		//	모바일이어야 함.  모바일에서 초대한 유저에게는 초대장을 보낼 수 있음.
		{
			random_invitation_candidates.Add( data["user_id"].ToString() );
		}
	}

	public	string	getAllFirendsUidByIndex(int n)
	{
		// Returns null past the end: with 3 uids, n = 3 gives null. n must not be negative, since
		// -1 passes this check and the indexer throws.
		if( all_firends_uids.Count>n )
		{
			return all_firends_uids[n];
		}
		return null;
	}

	#endregion	//	on receive friend

	public void onClearRegistration(string dummy)
	{
		BRANELORSysUtil.p ("onClearRegistration");
	}

	public void onClearRegistrationFailed(string dummy)
	{
		BRANELORSysUtil.p ("onClearRegistrationFailed");
	}


	//	초대 후보에서 제거 
	public void	onWillSendInvitation(string id)
	{
		// Only the candidate list changes; the friend stays in all_friends and the lookups still
		// find them.
		random_invitation_candidates.Remove( id );
	}
	
	#region randomInvitation

	//	추천 가능한 카톡 유저 리턴  (초대 가능한 사람 중 수신 거부자 제외) 
	public	System.Collections.Hashtable	KKUserInvitationCanditate()
	{
		if( random_invitation_candidates.Count > 0 )
		{
			// The int overload excludes the upper bound, so with 4 candidates n is 0 to 3; an
			// empty list skips this and returns null.
			int	n = UnityEngine.Random.Range( 0, random_invitation_candidates.Count );
			//	추천 가능한 카톡 유저 리턴
			string	id = random_invitation_candidates[n];
			// Each candidate was added together with its all_friends entry, and both are cleared
			// together, so this lookup finds it.
			return	all_friends[ id ];
		}
		return null;
	}

	#endregion	//	randomInvitation
	#region  Pubic methods
	
	public	bool isLocalUser( string id )
	{
		// Throws when no user is loaded, since uid reads localuser.
		return uid().Equals(id);
	}
	
	public	string	uid()
	{
		return localuser["user_id"].ToString();
	}
	
	
	//	 profile image 
	public	string	getProfileThumbUrl( string id )
	{
		// Lookup order is the local user, then all_friends, then app_friends; getKKNameById and
		// getMessageBlocked use the same order.
		if( isLocalUser( id ) )
		{
			return localuser["profile_image_url"].ToString();
		}
		if( all_friends.ContainsKey( id ) )
		{
			return	all_friends[id]["profile_image_url"].ToString();
		}
		
		if( app_friends.ContainsKey( id ) )
		{
			return	app_friends[id]["profile_image_url"].ToString();
		}
		return	null;
	}
	
	public	string	getKKNameById(  string id  )
	{
		if( isLocalUser( id ) )
		{
			return localuser["nickname"].ToString();
		}
		
		if( all_friends.ContainsKey( id ) )
		{
			return	all_friends[id]["nickname"].ToString();
		}
		
		if( app_friends.ContainsKey( id ) )
		{
			return	app_friends[id]["nickname"].ToString();
		}
			
		
		// Unknown ids get the localised NO_NAME text instead of null.
		return TextManager.GetText( "NO_NAME");
	}
			
	//	카톡 메시지 수신 차단 여부 
	public	bool	getMessageBlocked( string id )
	{
		if( isLocalUser( id ) )
		{
			return bool.Parse(localuser["message_blocked"].ToString());
		}
		
		if( all_friends.ContainsKey( id ) )
		{
			return	bool.Parse(all_friends[id]["message_blocked"].ToString());
		}
		
		if( app_friends.ContainsKey( id ) )
		{
			return	bool.Parse (app_friends[id]["message_blocked"].ToString());
		}
		
		// Unknown ids count as not blocked.
		return false;
	}
	
	public	bool	getSupportedDevice( string id )
	{

		// Only all_friends is consulted; unknown ids and records without the key count as
		// supported.
		if( all_friends.ContainsKey( id ) )
		{
			if( all_friends[id].ContainsKey("supported_device") )
			{

				return	bool.Parse(all_friends[id]["supported_device"].ToString());
			}
		}
		return true;
	}
	
	public	string pickRandomAppFriends()
	{
		// Dictionary key order is not defined, so n only picks a position in it. With no entries
		// Range(0, 0) gives 0, the loop does not run and null is returned; a null dictionary
		// throws.
		int	n = UnityEngine.Random.Range( 0, app_friends_users.Count );
		int i = 0;
		foreach( string s in app_friends_users.Keys )
		{
			if( i==n )
			{
				
				return s;
			}
			i++;
		}
		return null;
	}

	#region 예약 프렌즈 
	public	void	retrieveAppFriends()
	{

		//	LB에 얹지 않고, 예약되는 앱 프랜드..
		StartCoroutine( coRetrieveAppFriends() );
	}
	
	IEnumerator coRetrieveAppFriends()
	{
		// Existing collections are reused, so code holding references to them sees the new
		// contents.
		if( app_friends_users != null )
		{
			app_friends_users.Clear();
			app_friends_uids.Clear();
		}
		else
		{
			app_friends_users = new Dictionary<string, BRANELORSocialUser>();
			
			app_friends_uids = new List<string>();
		}
		MCSWWW	www = new MCSWWW( BRANELORServerUtil.instance.getURL_app_friends()  );
		yield return	 StartCoroutine( BRANELORServerUtil.instance.coRequestWWW( www )  );
		// On a failed request the collections stay empty and OnRetrieveAppFriendsInfo is not
		// raised.
		if( www.wwwStatus == MCSWWW.WWW_STATUS.ok )
		{
			System.Collections.Hashtable  r = (System.Collections.Hashtable) DorroRix.MiniJSON.jsonDecode ( www.www.text );

			// Cleared before the loop, which hands getSocialUser each entry's rank as i+1,
			// starting at 1.
			BRANELORLeaderboard.instance.clear();
			
			System.Collections.ArrayList  users = r["app_friends"] as System.Collections.ArrayList;
			
			for( int i=0;i<users.Count;i++)
			{
				BRANELORSocialUser			ku = BRANELORLeaderboard.instance.getSocialUser( users[i] as System.Collections.Hashtable, i+1 );

				// Keyed by uid, which must be a JSON string: any other type makes the as cast null
				// and Add throws, as it also does on a repeated uid.
				app_friends_users.Add( (users[i] as System.Collections.Hashtable)["uid" ] as string  ,  ku );
				app_friends_uids.Add( (users[i] as System.Collections.Hashtable)["uid" ] as string );
				
			}
			
			print ("got friends:"+app_friends_users.Count);
			
			if( OnRetrieveAppFriendsInfo != null )
			{
				OnRetrieveAppFriendsInfo();
			}
		}
		
	}
	#endregion	//	예약 프렌즈 



	//	to는 uid, friend id입니다  즉 마스터유저라면 그 사람의 id 입니다
	public  bool	canSendKakaoMessage( string to )
	{
		// 카카오톡 사용자 인지 여부 
		return	app_friends.ContainsKey( to)    || all_friends.ContainsKey( to );
	}
	

	public	void	sendInviteMsg(string to)
	{
		// Range(0, 3) yields 0, 1 or 2, formatted with two digits, so the key is one of
		// __SEND_INVITE_00 to __SEND_INVITE_02.
		string	msg = TextManager.GetText( "__SEND_INVITE_"+UnityEngine.Random.Range(0, 3).ToString( "00" ) );
		
		System.Collections.Hashtable invite = GameProgressManager.GetInstance().Messages[ "invite" ] as System.Collections.Hashtable;
		
		
		if( invite != null )
		{
			// Text from the server for the current OS replaces the random text; if that entry is
			// missing, ToString on the null result throws.
			msg = invite[BRANELORSysUtil.getOS()].ToString();
		}
		
		
		// ##SENDER## becomes the local nickname and ##RECEIVER## the receiver's name, which falls
		// back to NO_NAME for unknown ids.
		sendMsg( to, string.Empty,
		         msg
		         .Replace( "##SENDER##", instance.localuser[ "nickname" ].ToString( ) )
		         .Replace( "##RECEIVER##", instance.getKKNameById( to ) )
		         ,KKHomeManager.KK_MESSAGE_TYPE.invitation
		         , GameProgressManager.GetInstance().KakaoMsgTemplates[ "invite" ].ToString()
		         , string.Empty
		         , GameProgressManager.GetInstance().KakaoMsgTemplates[ "kInviteMsgImgUrl" ].ToString()
		         , instance.localuser[ "nickname" ].ToString( ) , string.Empty
		    	 );
		
		//	초대장 보낼 명단에서 제거 
		onWillSendInvitation(to);
	}
	
	
	#endregion	//  Public methods



	#region editor test data
	//	---------------------------------------------------
	//		e d i t o r   T e s t  D a t a                                             
	//	---------------------------------------------------

	public	void	editorTestData()
	{
		// Feeds fixed JSON through the same handlers that receive plugin results, giving editor
		// runs a local user, two friends and one app friend; only the second friend becomes an
		// invitation candidate.
		print ("editorTestData");
		onLoadLocalUser("{\"status\":0,\"nickname\":\"TestUser\",\"profile_image_url\":\"https://profile.example/local_user.png\",\"user_id\":88196730515926222,\"hashed_talk_user_id\":\"HASHEDID0001\",\"message_blocked\":true}");
		
		int	kkNameN = 0;
		// Runs once; a higher bound would repeat the fixed user_ids and make Dictionary.Add throw,
		// as would calling this twice without getFriends in between.
		for(int i=0;i<1;i++)
		{
			onReceiveFriend(  "{\"user_id\":-88871967321787334,\"message_blocked\":false,\"profile_image_url\":\"https://profile.example/friend_one.jpg\",\"friend_nickname\":\"\",\"hashed_talk_user_id\":\"HASHEDID0002\",\"supported_device\":false,\"nickname\":\"TestFriend\"}"  );
			onReceiveFriend(  "{\"user_id\":88299552237628889,\"message_blocked\":false,\"profile_image_url\":\"https://profile.example/friend_two.jpg\",\"friend_nickname\":\"\",\"hashed_talk_user_id\":\"HASHEDID0003\",\"supported_device\":true,\"nickname\":\""+kkNameN.ToString()+"_name_"+i.ToString()+"\"}"  );
			kkNameN++;
		}
		
		
		onReceiveAppFriend(" {\"nickname\":\"KK123\",\"profile_image_url\":\"https://profile.example/friend_two.jpg\",\"user_id\":88871967468952224,\"message_blocked\":true,\"friend_nickname\":\"\",\"hashed_talk_user_id\":\"HASHEDID0004\"}" );
		

	}
	#endregion	//	editor test data

	#region Caully	
	public void onCloseCaulySquareOfferwall(string dummy)
	{
        // The string argument is not used; closing is only forwarded as an event.
        if (OnCaulySquareClosed != null)
        {
            OnCaulySquareClosed();
        }
	}

	#endregion	//	Caully

	
}
