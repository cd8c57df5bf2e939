/*
 * Builds the query-string URLs that the client sends to its game servers, and runs the coroutine
 * that sends each request, retries it, parses the JSON reply and reacts to server error codes. One
 * MonoBehaviour, kept alive across scene loads, holds the server hosts (live or dev, chosen in
 * Awake), the player's uid and the pending purchase ids. The getURL methods combine these with the
 * client version, data version, API server hash and language read from other singletons. Callers
 * wrap a URL in an MCSWWW and run coRequestWWW, which may show alerts, send the player back to the
 * splash scene or reload remote data before marking the request ok. The class also drives the exit
 * confirmation shown on quit.
 */
using UnityEngine;
using System.Collections;
using DorroRix;

using System.Runtime.InteropServices;

/// <summary>
/// Singleton reached through the static instance field. Awake must run before any getURL call,
/// because it fills in the server hosts that every URL begins with.
/// </summary>
public class BRANELORServerUtil : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake to the most recently woken component. Other code reaches the server helpers
	/// through this field rather than through a scene lookup.
	/// </summary>
	public static BRANELORServerUtil instance = null;
	
	/// <summary>
	/// When true, coRequestWWW sends every reply down the error branch, even a well-formed reply
	/// that has no err_code. A server alert is then shown for requests that in fact succeeded.
	/// </summary>
	public bool		debugTestForError = false;
	
	public string _notice_server;
	public string _login_server;
	public string _remotelevel_server;
	public string _playstat_server;
	public string _resources_server;
	public string _health_check_server;
	/// <summary>
	/// Public value set outside the code shown here. No method in this class reads it.
	/// </summary>
	public string ServerOfflineInfoUrl;
	
	/// <summary>
	/// Player id placed in nearly every query string and at the start of every checksum seed.
	/// clear() resets it to empty, and requests built after that carry "uid=" with no value.
	/// </summary>
	public string uid { get; set; }
	public string profile_img_url { get; set; }
	public string nickname { get; set; }
	/// <summary>
	/// Set by purchase code before either getURL_verify_purchase overload is called. Both overloads
	/// read these values through instance, both hash them and both send them as purchase_id and
	/// pr_id.
	/// </summary>
	public string try_to_purchase_id = string.Empty;
	public string try_to_purchase_product_name = string.Empty;
	/// <summary>
	/// Message box that showExitConfirm toggles. Its active state tells whether a confirmation is
	/// already on screen.
	/// </summary>
	public UIMCSMessageBox exitConfirmMessagebox;
	
	private int retryCnt;
	/// <summary>
	/// Set once the player confirms the exit. It stops later showExitConfirm calls from doing
	/// anything while the quit is pending.
	/// </summary>
	private bool isExiting;
	
	[DllImport("__Internal", EntryPoint = "getDeviceUserID")]
	private static extern string getDeviceUserID();
	
	/// <summary>
	/// Resets the session identity and the pending purchase, so a later purchase verification
	/// hashes empty ids unless new ones are set first.
	/// </summary>
	public void clear()
	{
		uid = string.Empty;
		try_to_purchase_id = string.Empty;
		try_to_purchase_product_name = string.Empty;
	}
	
	
	
	/// <summary>
	/// Order matters here. Each host first takes the live value and is then overwritten with the
	/// dev value when isLiveMode() is false. _playstat_server copies _login_server only after that
	/// choice is made, so it always uses the same mode as the login host.
	/// </summary>
	void Awake ()
	{
		instance = this;
		// Keeps this component alive across LoadSceneManager.LoadLevel("splash"), which the error
		// handlers below call, so the hosts and uid survive the reset.
		DontDestroyOnLoad(this);
		_login_server = AppConfig.IXVOVAN_SERVER_LOGIN;
		if (!isLiveMode()) _login_server = AppConfig.IXVOVAN_SERVER_LOGIN_DEV;
		_notice_server = AppConfig.IXVOVAN_SERVER_NOTICE;
		if (!isLiveMode()) _notice_server = AppConfig.IXVOVAN_SERVER_NOTICE_DEV;
		_remotelevel_server = AppConfig.BRANELOR_URL_REMOTE_LEVEL;
		if (!isLiveMode()) _remotelevel_server = AppConfig.BRANELOR_URL_REMOTE_LEVEL_DEV;
		_playstat_server = _login_server;
		_resources_server = AppConfig.IXVOVAN_URL_RESOURCES;
		if (!isLiveMode()) _resources_server = AppConfig.IXVOVAN_URL_RESOURCES_DEV;
		_health_check_server = AppConfig.IXVOVAN_URL_ONLINE;
		if (!isLiveMode()) _health_check_server = AppConfig.IXVOVAN_URL_ONLINE_DEV;
	}
	
	void Start ()
	{
	}
	
	/// <summary>
	/// Live mode is simply the negation of AppConfig.DEV_SERVER_MODE. Every host choice in Awake
	/// depends on this flag.
	/// </summary>
	public static bool isLiveMode()
	{
		return !AppConfig.DEV_SERVER_MODE;
	}
	
	/// <summary>
	/// The community, event and cs links come from the WebURL table in RemoteLevelLoadManager, so
	/// they are available only after remote data has loaded. A missing key returns null through the
	/// as cast.
	/// </summary>
	public string get_community_web_url()
	{
		return RemoteLevelLoadManager.instance.WebURL["community"] as string;
	}
	
	public string get_event_bbs_web_url()
	{
		return RemoteLevelLoadManager.instance.WebURL["event"] as string;
	}
	
	public string get_cs_web_url()
	{
		// The CS link carries a "__UID__" token, which is replaced here by the local user's
		// user_id. If the local user record is null this line throws.
		return (RemoteLevelLoadManager.instance.WebURL["cs"] as string).Replace("__UID__", KakaoManager.instance.localuser["user_id"].ToString());
	}

	public string get_url_playstat_server()
	{
		return _playstat_server;
	}
	
	/// <summary>
	/// Returns a fixed suffix. Every "ver" parameter, and the reward checksum, is the client
	/// version with this suffix appended. For example, client version "1.0" is sent as "1.0a".
	/// </summary>
	public string get_api_tail()
	{
		string os = "a";
		return os;
		
	}
		
	
	public string getURL_health_check()
	{
		return _health_check_server;
	}
	
	/// <summary>
	/// The only URL here built on the notice host; it has no query string.
	/// </summary>
	public string getURL_ping()
	{
		string url = "http://" + _notice_server + "/" + AppConfig.IXVOVAN_URL_PING;
		return url;
	}
	
	public string getURL_check_notice()
	{
		// The trailing r parameter adds a new Random.value on each call, so two calls never build
		// the same URL even when all other fields match.
		string url = "http://" + _notice_server + "/" + AppConfig.IXVOVAN_URL_NOTICE_API +
			"?uid=" + uid +
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() + 
			"&r=" + Random.value.ToString();
		
		return url;
	}
	
	
	/// <summary>
	/// Logs in or registers the device. When migration_guest_id is null it is treated as empty. The
	/// chk hash covers uid, guest flag, guest id, migration mode and device id, in that order and
	/// joined by "|". For uid "100", guest true, no guest id, mode "0" and device id D, the seed is
	/// "100|1||0|D". Nickname and profile image URL are encrypted first and then URL-escaped.
	/// migration_mode goes into the URL unescaped.
	/// </summary>
	public string getURL_login(bool isGuest, string migration_guest_id, string migration_mode)
	{
		// The device's unique identifier is used both in the checksum seed and, escaped, as the
		// rejoin_check parameter.
		string rejoin_check = SystemInfo.deviceUniqueIdentifier;
		string str_isguest = isGuest ? "1" : "0";
		string str_guest_id = migration_guest_id != null ? migration_guest_id : string.Empty;
		
		string chk = BRANELORSysUtil.genHash(uid + "|" + str_isguest + "|" + str_guest_id + "|" + migration_mode + "|" + rejoin_check);
		
		
		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_LOGIN_API +
			"?uid=" + uid + 
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() + 
			"&model=" + WWW.EscapeURL(SystemInfo.deviceModel) + 
			"&token=" + PushUtil.getPushToken() + 
			"&os_ver=" + WWW.EscapeURL(BRANELORSysUtil.getOSVer()) +
			"&nick_name=" + WWW.EscapeURL( BRANELORCryptography.Encrypt(nickname)) +
			"&thumb_url=" + WWW.EscapeURL ( BRANELORCryptography.Encrypt(profile_img_url) ) +
			"&is_guest=" + str_isguest +
			"&guest_id=" + str_guest_id +
			"&migration_mode=" + migration_mode +
			"&rejoin_check=" + WWW.EscapeURL(rejoin_check) +
			"&chk=" + chk;
		
		return url;
	}
	
	/// <summary>
	/// When AppConfig.USE_BRANELOR_LEVEL is set, the stored remote-level address is returned
	/// unchanged with no query string. Otherwise a datafile request is built on the login host,
	/// with an empty target parameter and a random r value.
	/// </summary>
	public string getURL_remote_level(string p_ver)
	{
		if (AppConfig.USE_BRANELOR_LEVEL)
		{
			return _remotelevel_server;
		}
		else
		{
			string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_GET_DATAFILE +
				"?uid=" + uid +
				"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
				"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
				"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
				"&lang=" + BRANELORSysUtil.getISOSysLang() + 
				"&target=" +
				"&r=" + Random.value.ToString();
			
			return url;
		}
	}

	public string getURL_resources()
	{
		return _resources_server;
	}
	
	/// <summary>
	/// Reports a click code. The checksum seed is uid, the word "click" and the code, for example
	/// "7|click|banner", and it is sent as cks. server_hash carries the API server id held by
	/// RemoteLevelLoadManager.
	/// </summary>
	public string getURL_click(string click_code)
	{
		string chk = BRANELORSysUtil.genHash(uid + "|click|" + click_code);
		
		string url = "http://" + _login_server + "/click.php?server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer +
			"&uid=" + uid + "&app_id=" + AppConfig.IXVOVAN_APP_KEY + 
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer + 
			"&click_code=" + click_code + 
			"&lang=" + BRANELORSysUtil.getISOSysLang() +
			"&cks=" + chk;
		return url;
	}

	
	/// <summary>
	/// Unlike most builders, this URL carries no uid, app_id or ver. qry is appended unchanged, so
	/// it must already start with "&amp;" and be escaped.
	/// </summary>
	public string getURL_get_friends_info(string qry)
	{
		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_GET_FRIENDS_INFO +
			"?server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer +
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() +
			qry
			;
		return url;
	}
	
	/// <summary>
	/// now is taken once and used both in the seed and in the URL, so the checksum always matches
	/// the sent timestamp. For uid "7" at Unix time 1700000000 the seed is "7|home|1700000000". The
	/// computed key is also written to the log through BRANELORSysUtil.p.
	/// </summary>
	public string getURL_home()
	{
		string now = GameUtil.UnixTimeNow().ToString();
		
		string key_seed = uid + "|home|" + now;
		string key = BRANELORSysUtil.genHash(key_seed);
		
		BRANELORSysUtil.p ("key: " + key);
		
		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_HOME +
			"?uid=" + uid + 
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer +
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() +
			"&now=" + now +
			"&checksum=" + key
			;
		return url;
	}
		
	/// <summary>
	/// A helper uid is sent only when the request commander is set to create one on game start;
	/// otherwise it is empty. The seed then ends with a bare "|", for example "7|start_game|".
	/// </summary>
	public string getURL_start_game()
	{
		string helper_uid = string.Empty;
		if (OS_RequestCommander.instance.createOnGameStart == true) helper_uid = OS_RequestCommander.instance.helperUser.uid;
			
		string key_seed = uid + "|start_game|" + helper_uid;
		string key = BRANELORSysUtil.genHash(key_seed);
			
		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_START_GAME +
			"?uid=" + uid +
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +  
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer +
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() + 
			"&help_uid=" + helper_uid +
			"&cks=" + key
			;
		return url;
	}
	
	/// <summary>
	/// The four end-of-game builders differ only in their script path. Each appends qry unchanged
	/// after the shared fields, so callers must supply a string that begins with "&amp;" and is
	/// already escaped.
	/// </summary>
	public string getURL_end_game(string qry)
	{
		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_END_GAME +
			"?uid=" + uid +
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer + 
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() + 
			qry
			;
		return url;
	}
	
	public string getURL_end_survival_game(string qry)
	{
		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_END_GAME_SURVIVAL +
			"?uid=" + uid +
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer + 
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() + 
			qry
			;
		return url;
	}
	
	public string getURL_end_run_game(string qry)
	{
		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_END_GAME_RUN +
			"?uid=" + uid +
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer + 
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() + 
			qry
			;
		return url;
	}
	
	public string getURL_end_vs_game(string qry)
	{
		string url = "http://" + _login_server + "/end_vs_game.php" +
			"?uid=" + uid +
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer + 
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() + 
			qry
			;
		return url;
	}
	
	/// <summary>
	/// item_qry is appended unchanged, in the same way as the end-of-game builders; no checksum is
	/// added.
	/// </summary>
	public string getURL_item_select(string item_qry)
	{
		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_SELECT_ITEM +
			"?uid=" + uid +
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer + 
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() + 
			item_qry
			;
		return url;
	}
	
	/// <summary>
	/// The seed is uid|buy|item|count. For uid "7", item "a1" and qty 3 it is "7|buy|a1|3". qty
	/// goes in through ToString in both the seed and the count parameter, so the two always match.
	/// </summary>
	public string getURL_buy_upgrade(string item_id, int qty)
	{
		string sig_seed = uid + "|buy|" + item_id + "|"+ qty.ToString();
		string sig_key = BRANELORSysUtil.genHash(sig_seed);
		
		string url = "http://" + _login_server + "/buy_upgrade.php" + 
			"?uid=" + uid +
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer + 
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() + 
			"&item_id=" + item_id + 
			"&count=" + qty.ToString() +
			"&cks=" + sig_key
			;
		return url;
	}
	
	/// <summary>
	/// Uses the same seed layout as getURL_buy_upgrade. Only the script path differs.
	/// </summary>
	public string getURL_buy_instructor(string item_id, int qty)
	{
		string sig_seed = uid + "|buy|" + item_id + "|"+ qty.ToString();
		string sig_key = BRANELORSysUtil.genHash(sig_seed);
		
		string url = "http://" + _login_server + "/buy_instructor.php" + 
			"?uid=" + uid +
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer + 
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() + 
			"&item_id=" + item_id + 
			"&count=" + qty.ToString() +
			"&cks=" + sig_key
			;
		return url;
	}
	
	/// <summary>
	/// Uses the same seed layout as getURL_buy_upgrade. Only the script path differs.
	/// </summary>
	public string getURL_buy_commander_coupon(string item_id, int qty)
	{
		string sig_seed = uid + "|buy|" + item_id + "|"+ qty.ToString();
		string sig_key = BRANELORSysUtil.genHash(sig_seed);
		
		string url = "http://" + _login_server + "/buy_commander_coupon.php" + 
			"?uid=" + uid +
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer + 
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() + 
			"&item_id=" + item_id + 
			"&count=" + qty.ToString() +
			"&cks=" + sig_key
			;
		return url;
	}
	
	/// <summary>
	/// comm1, comm2 and item_id are all empty here, so the seed is uid followed by
	/// "|buy_commander|||", and the three parameters are sent with no value.
	/// </summary>
	public string getURL_buy_commander()
	{
		string comm1 = string.Empty;
		string comm2 = string.Empty;
		string item_id = string.Empty;
		
		string sig_seed = uid + "|buy_commander|" + comm1 + "|"+ comm2 + "|"+ item_id;
		string sig_key = BRANELORSysUtil.genHash(sig_seed);
		
		string url = "http://" + _login_server + "/buy_commander.php" + 
			"?uid=" + uid +
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer + 
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() + 
			"&comm1=" + comm1 + 
			"&comm2=" + comm2 + 
			"&item_id=" + item_id + 
			"&cks=" + sig_key
			;
		return url;
	}

	/// <summary>
	/// The checksum seed is uid|reward_vs_battle_log|log_id, and log_id is sent unescaped.
	/// </summary>
	public string getURL_get_reward_vs_battle_log(string log_id)
	{
		string sig_seed = uid + "|reward_vs_battle_log|" + log_id;
		string sig_key = BRANELORSysUtil.genHash(sig_seed);
		
		string url = "http://" + _login_server + "/get_reward_vs_battle_log.php" + 
			"?uid=" + uid +
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer + 
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() + 
			"&log_id=" + log_id + 
			"&cks=" + sig_key
			;
		return url;
	}
	
	/// <summary>
	/// The checksum seed is uid|stage_clear_reward|game_id, and game_id is sent unescaped.
	/// </summary>
	public string getURL_get_stage_clear_reward(string game_id)
	{
		string sig_seed = uid + "|stage_clear_reward|" + game_id;
		string sig_key = BRANELORSysUtil.genHash(sig_seed);
		
		string url = "http://" + _login_server + "/get_stage_clear_reward.php" + 
			"?uid=" + uid +
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer + 
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() + 
			"&game_id=" + game_id + 
			"&cks=" + sig_key
			;
		return url;
	}
	
	/// <summary>
	/// Reads elements 1 and 2 of gacha_commander and skips element 0. The list must hold at least
	/// three entries, or indexing throws before any URL is built. The seed joins uid,
	/// "buy_commander", both commanders and item_id with "|".
	/// </summary>
	public string getURL_buy_commander(ArrayList gacha_commander, string item_id)
	{
		string comm1 = gacha_commander[1].ToString();
		string comm2 = gacha_commander[2].ToString();
		
		string sig_seed = uid + "|buy_commander|" + comm1 + "|"+ comm2 + "|"+ item_id;
		string sig_key = BRANELORSysUtil.genHash(sig_seed);
		
		string url = "http://" + _login_server + "/buy_commander.php" + 
			"?uid=" + uid +
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer + 
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() + 
			"&comm1=" + comm1 + 
			"&comm2=" + comm2 + 
			"&item_id=" + item_id + 
			"&cks=" + sig_key
			;
		return url;
	}
	
	/// <summary>
	/// Uses the same uid|buy|item|count seed as the other purchase builders, posted to the team
	/// slot script.
	/// </summary>
	public string getURL_buy_team_slot(string item_id, int qty)
	{
		string sig_seed = uid + "|buy|" + item_id + "|"+ qty.ToString();
		string sig_key = BRANELORSysUtil.genHash(sig_seed);
		
		string url = "http://" + _login_server + "/buy_team_slot.php" + 
			"?uid=" + uid +
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer + 
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() + 
			"&item_id=" + item_id + 
			"&count=" + qty.ToString() +
			"&cks=" + sig_key
			;
		return url;
	}

	/// <summary>
	/// The checksum is taken over the raw JSON text, while the team parameter carries its
	/// URL-escaped form. The receiver has to unescape the parameter before it recomputes the hash.
	/// </summary>
	public string getURL_sync_team(string team_json_str)
	{
		string sig_seed = uid + "|sync_team|" + team_json_str;
		string sig_key = BRANELORSysUtil.genHash(sig_seed);

		string url = "http://" + _login_server + "/sync_team.php" + 
			"?uid=" + uid +
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer + 
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() +
			"&team=" + WWW.EscapeURL( team_json_str ) + 
			"&cks=" + sig_key;
		return url;
	}

	/// <summary>
	/// Same layout as the buy builders, but the seed uses the word "unlock", for example
	/// "7|unlock|a1|1".
	/// </summary>
	public string getURL_buy_unlock(string item_id, int qty)
	{
		string sig_seed = uid + "|unlock|" + item_id + "|"+ qty.ToString();
		string sig_key = BRANELORSysUtil.genHash(sig_seed);
		
		string url = "http://" + _login_server + "/buy_unlock.php" + 
			"?uid=" + uid +
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer + 
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() + 
			"&item_id=" + item_id + 
			"&count=" + qty.ToString() +
			"&cks=" + sig_key
			;
		return url;
	}
	
	/// <summary>
	/// Same layout as the buy builders, but the seed uses the word "complete".
	/// </summary>
	public string getURL_complete_upgrade(string item_id, int qty)
	{
		string sig_seed = uid + "|complete|" + item_id + "|"+ qty.ToString();
		string sig_key = BRANELORSysUtil.genHash(sig_seed);
		
		string url = "http://" + _login_server + "/complete_upgrade.php" + 
			"?uid=" + uid +
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer + 
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() + 
			"&item_id=" + item_id + 
			"&count=" + qty.ToString() +
			"&cks=" + sig_key
			;
		return url;
	}
	
	/// <summary>
	/// Here the seed order is uid, item, price type and count, with no keyword. PRICE_TYPE goes in
	/// by its enum member name through ToString, in the seed and in money_type alike. Reordering
	/// the seed would break the checksum even if the URL stayed the same.
	/// </summary>
	public string getURL_buy(string item_id, int qty, GameProgressManager.PRICE_TYPE prty)
	{
		string sig_seed = uid + "|" + item_id + "|"+ prty.ToString() + "|" + qty.ToString();
		string sig_key = BRANELORSysUtil.genHash(sig_seed);
		
		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_BUY + 
			"?uid=" + uid +
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer + 
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() + 
			"&item_id=" + item_id + 
			"&money_type=" + prty.ToString() +
			"&count=" + qty.ToString() +
			"&cks=" + sig_key
			;
		return url;
	}
	
	/// <summary>
	/// fid goes out as the item being upgraded and item_id as the item consumed. No checksum is
	/// attached.
	/// </summary>
	public string getURL_try_to_upgrade(string fid, string item_id)
	{
		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_TRY_TO_UPGRADE + 
			"?uid=" + uid + 
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer +		
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() +
			"&upgrade_item_id=" + fid + 
			"&consume_item_id=" + item_id;
		return url;
	}
	
	/// <summary>
	/// skill_level and replace are ints, concatenated in decimal form; confirm therefore carries
	/// whatever integer the caller passes.
	/// </summary>
	public string getURL_confirm_upgrade(string fid, string skill, int skill_level, int replace)
	{
		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_CONFIRM_UPGRADE + 
			"?uid=" + uid + 
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer +		
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() +
			"&upgrade_item_id=" + fid + 
			"&skill_type=" + skill + 
			"&skill_level=" + skill_level +
			"&confirm=" + replace;
		return url;
	}
	
	/// <summary>
	/// Each side is encoded as quantity, underscore, enum member name. For 100 units of a
	/// PRICE_TYPE member named X, from is "100_X".
	/// </summary>
	public string getURL_exchange(GameProgressManager.PRICE_TYPE exfrom, GameProgressManager.PRICE_TYPE exto, int fromQty, int toQty)
	{
		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_EXCHANGE + 
			"?uid=" + uid + 
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer +		
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() +
			"&from=" + fromQty.ToString() + "_" + exfrom.ToString() +
			"&to=" + toQty.ToString() + "_" + exto.ToString();
		return url;
	}
	
	/// <summary>
	/// Same as getURL_exchange, except the target side uses the literal "tickets" in place of an
	/// enum name, for example "5_tickets".
	/// </summary>
	public string getURL_exchange_to_tickets(GameProgressManager.PRICE_TYPE exfrom, int fromQty, int toQty)
	{
		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_EXCHANGE + 
			"?uid=" + uid + 
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer +		
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() +
			"&from=" + fromQty.ToString() + "_" + exfrom.ToString() +
			"&to=" + toQty.ToString() + "_" + "tickets";
		return url;
	}
	

	/// <summary>
	/// The bool is sent as "1" or "0".
	/// </summary>
	public string getURL_allow_receiving_tickets(bool allow)
	{
		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_ALLOW_RECEIVING_TICEKT + 
			"?uid=" + uid + 
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer +		
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() +
			"&allow=" + (allow ? "1" : "0");
		return url;
	}

	
	/// <summary>
	/// to_id is appended unescaped and has no checksum.
	/// </summary>
	public string getURL_send_ticket(string to_id)
	{
		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_SEND_TICKET + 
			"?uid=" + uid + 
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer +		
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() +
			"&to_user_id=" + to_id
			;
		return url;
	}
	
	/// <summary>
	/// The reward category is read from RemoteLevelLoadManager at call time. It goes into the seed
	/// uid|invite|to_id|category and into the reward parameter, so both always use the same value.
	/// </summary>
	public string getURL_invite(string to_id)
	{
		string invitation_rewards_category = RemoteLevelLoadManager.instance.InvitationRewardCategory;
		
		string seed = uid + "|invite|" + to_id + "|" + invitation_rewards_category;
		string chk = BRANELORSysUtil.genHash(seed);
			
		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_INVITE + 
			"?uid=" + uid + 
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer +
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() +
			"&invited_user_id=" + to_id + 
			"&reward=" + invitation_rewards_category
			+ "&chk=" + chk
			;
		return url;
	}
	
	/// <summary>
	/// The os parameter is fixed to "android" whatever platform the build runs on.
	/// </summary>
	public string getURL_try_to_purchase(string pr_id)
	{
		string os = "android";
		
		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_TRY_TO_PURCHASE + 
			"?uid=" + uid + 
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer +
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() +
			"&pr_id=" + pr_id +
			"&os=" + os
			;
		return url;
	}
	
	/// <summary>
	/// The device identifier is hashed raw in the seed uid|delete_user|device and is URL-escaped
	/// only in the device parameter.
	/// </summary>
	public string getURL_delete_account()
	{
		string device_id = SystemInfo.deviceUniqueIdentifier;
		
		string seed = uid + "|delete_user|" + device_id;
		string chk = BRANELORSysUtil.genHash(seed);
		
		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_DELETE_ACCOUNT + 
			"?uid=" + uid + 
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer +
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() +
			"&device=" + WWW.EscapeURL(device_id) +
			"&chk=" + chk
			;
		return url;
	}

	/// <summary>
	/// Overload for a receipt given as one base64 string, sent with os "ios". The seed joins uid,
	/// the stored purchase id, product name, receipt and sandbox flag. is_lived_ver is sent but is
	/// not part of the hash. The seed is printed to the log before it is hashed.
	/// </summary>
	public string getURL_verify_purchase(string base64receipt, bool isSandbox)
	{
		string os = "ios";
		
		string seed = uid + "|" + instance.try_to_purchase_id + "|" + instance.try_to_purchase_product_name + "|" + base64receipt + "|" + (isSandbox ? "1" : "0");
		print("seed:" + seed);
		string chk = BRANELORSysUtil.genHash(seed);

		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_VERIFY_PURCHASE +
			"?uid=" + uid + 
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer +
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() +
			"&os=" + os + 
			"&purchase_id=" + instance.try_to_purchase_id + 
			"&pr_id=" + instance.try_to_purchase_product_name + 
			"&receipt=" + base64receipt +
			"&sandbox=" + (isSandbox ? "1" : "0") +
			"&is_lived_ver=" + (GameProgressManager.GetInstance().isLivedVersion() ? "1" : "0") +
			"&chk=" + chk
			;
		return url;
	}
	
	/// <summary>
	/// Overload for a signed-data and signature pair, sent with os "android". Product name,
	/// purchase data and signature are hashed raw but URL-escaped in the query, and the purchase id
	/// is sent without escaping.
	/// </summary>
	public string getURL_verify_purchase(string signedData, string signature)
	{
		string os = "android";
		
		string seed = uid + "|" + instance.try_to_purchase_id + "|" + instance.try_to_purchase_product_name + "|" + signedData + "|" + signature;
		string chk = BRANELORSysUtil.genHash(seed);

		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_VERIFY_PURCHASE +
			"?uid=" + uid + 
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer +
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() +
			"&os=" + os + 
			"&purchase_id=" + instance.try_to_purchase_id + 
			"&pr_id=" + WWW.EscapeURL(instance.try_to_purchase_product_name) + 
			"&inapp_purchase_data=" + WWW.EscapeURL(signedData) + 
			"&inapp_data_signature=" + WWW.EscapeURL(signature) + 
			"&chk=" + chk
			;
		return url;

	}
	
	/// <summary>
	/// Plain read request with the shared fields only and no checksum; the other mailbox,
	/// battle-log, school-ranking and help-log readers follow the same layout.
	/// </summary>
	public string getURL_get_sent_invitations()
	{
		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_GET_SENT_INVITATIONS + 
			"?uid=" + uid + 
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer + 
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang()
			;
		
		return url;
	}
	
	/// <summary>
	/// mail_cd is appended unescaped, with no checksum.
	/// </summary>
	public string getURL_accept_mail(string mail_cd)
	{
		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_ACCEPT_MAIL +
			"?uid=" + uid +
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer +
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() +
			"&mail_cd=" + mail_cd
			;
		return url;
	}
	
	public string getURL_accept_all_mails()
	{
		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_ACCEPT_ALL_MAIL +
		"?uid=" + uid +
		"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
		"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
		"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer +
		"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
		"&lang=" + BRANELORSysUtil.getISOSysLang()
		;
		return url;
	}
	
	
	
	public string getURL_vs_battle_log_clear()
	{
		string url = "http://" + _login_server + "/vs_battle_log_clear.php" +
			"?uid=" + uid +
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer +
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang();
		return url;
	}
	
	
	public string getURL_get_mailbox()
	{
		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_GET_MAILBOX + 
			"?uid=" + uid + 
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer +
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang()
			;
		return url;
	}
	
	/// <summary>
	/// method is appended unescaped, with no checksum.
	/// </summary>
	public string getURL_spin_wheel(string method)
	{
		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_SPIN_WHEEL + 
			"?uid=" + uid + 
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer +
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() +
			"&method=" + method
			;
		return url;
	}
	
	/// <summary>
	/// The seed includes the full version string with its tail. For uid "5", type "daily" and
	/// client version "1.2" it is "5|reward|daily|1.2a", so a change in client version changes the
	/// checksum.
	/// </summary>
	public string getURL_receive_reward(string type)
	{
		string chk_seed = uid + "|reward|" + type + "|" + OS_ClientVersion.instance.ClientVersion + get_api_tail();
		string chk = BRANELORSysUtil.genHash(chk_seed);
		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_RECEIVE_REWARD + 
			"?uid=" + uid + 
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY + 
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer + 
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang() + 
			"&type=" + type +
			"&chk=" + chk
			;
		return url;
	}


	/// <summary>
	/// prid is sent as product_name, and os is fixed to android inside the literal.
	/// </summary>
	public string getURL_cancel_purchase(string prid)
	{
		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_REFUND +
		"?uid=" + uid +
		"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
		"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
		"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer +
		"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
		"&lang=" + BRANELORSysUtil.getISOSysLang() +
		"&product_name=" + prid +
		"&os=android"
		;
		return url;
	}

	/// <summary>
	/// The seed covers title and body in raw form plus both flags, including AppConfig.isSandBox
	/// read at call time. Title and body are escaped only in the query.
	/// </summary>
	public string getURL_send_push(string to_userid, string title, string body, bool show_only_offline)
	{
		string seed = uid + "|" + to_userid + "|" + title + "|" + body + "|" + (show_only_offline ? "1" : "0") + "|" + (AppConfig.isSandBox ? "1" : "0");
		string chk = BRANELORSysUtil.genHash(seed);

		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_SENDPUSH +
		"?uid=" + uid +
		"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
		"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
		"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer +
		"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
		"&lang=" + BRANELORSysUtil.getISOSysLang() +
		"&to_user_id=" + to_userid +
		"&push_title=" + WWW.EscapeURL(title) + 
		"&push_msg=" + WWW.EscapeURL(body) + 
		"&show_only_offline=" + (show_only_offline ? "1" : "0") + 
		"&sandbox=" + (AppConfig.isSandBox ? "1" : "0") +
		"&chk=" + chk
		;
		return url;
	}
	
	/// <summary>
	/// The three school lookups narrow step by step: grade, then grade plus sido, then grade plus
	/// sido plus sigungu. Only the sido and sigungu ids are escaped.
	/// </summary>
	public string getURL_school_sido(string grade)
	{
		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_GetSchoolSidoInfo +
		"?uid=" + uid +
		"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
		"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
		"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer +
		"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
		"&lang=" + BRANELORSysUtil.getISOSysLang() + 
		"&grade=" + grade
		;
		return url;
	}
	
	public string getURL_school_sigungu(string grade, string sido_id)
	{
		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_GetSchoolSigunguInfo +
		"?uid=" + uid +
		"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
		"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
		"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer +
		"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
		"&lang=" + BRANELORSysUtil.getISOSysLang() + 
		"&grade=" + grade + 
		"&sido=" + WWW.EscapeURL(sido_id)
		;
		return url;
	}
	
	public string getURL_school_info(string grade, string sido_id, string sigungu_id)
	{
		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_GetSchoolInfo +
		"?uid=" + uid +
		"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
		"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
		"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer +
		"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
		"&lang=" + BRANELORSysUtil.getISOSysLang() +
		"&grade=" + grade +
		"&sido=" + WWW.EscapeURL(sido_id) +
		"&sigungu=" + WWW.EscapeURL(sigungu_id)
		;
		return url;
	}
	
	/// <summary>
	/// grade and school id are appended unescaped, with no checksum.
	/// </summary>
	public string getURL_add_school(string grade, string schoold_id)
	{
		string url = "http://" + _login_server + "/" + AppConfig.IXVOVAN_URL_ADD_SCHOOL +
		"?uid=" + uid +
		"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
		"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
		"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer +
		"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
		"&lang=" + BRANELORSysUtil.getISOSysLang() + 
		"&grade=" + grade +
		"&school_id=" + schoold_id
		;
		return url;
	}
	
	public string getURL_school_local_ranking()
	{
		string url = "http://" + _login_server + "/" + "get_school_local_ranking.php" +
			"?uid=" + uid +
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer +
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang(); 
		return url;
	}
	
	public string getURL_school_global_ranking()
	{
		string url = "http://" + _login_server + "/" + "get_school_local_top_ranking.php"  +
			"?uid=" + uid +
			"&app_id=" + AppConfig.IXVOVAN_APP_KEY +
			"&ver=" + OS_ClientVersion.instance.ClientVersion + get_api_tail() +
			"&server_hash=" + RemoteLevelLoadManager.instance.IxvovanApiServer +
			"&d_ver=" + RemoteLevelLoadManager.instance.dataVer +
			"&lang=" + BRANELORSysUtil.getISOSysLang(); 
		return url;
	}
	
	/// <summary>
	/// The string.Format builders fill {0} to {6} with the same shared fields as the concatenated
	/// builders, in the same order as their query.
	/// </summary>
	public string getURL_vs_battle_log()
	{
		return string.Format("http://{0}/get_vs_battle_log.php?uid={1}&app_id={2}&ver={3}&server_hash={4}&d_ver={5}&lang={6}", 
				_login_server,
				uid,
				AppConfig.IXVOVAN_APP_KEY,
				OS_ClientVersion.instance.ClientVersion + get_api_tail(),
				RemoteLevelLoadManager.instance.IxvovanApiServer,
				RemoteLevelLoadManager.instance.dataVer,
				BRANELORSysUtil.getISOSysLang()
				);
	}

	/// <summary>
	/// agree goes into the seed and into the URL as "1" or "0", giving for example "7|eula|1".
	/// </summary>
	public string getURL_set_eula_agree(bool agree)
	{
		string seed = uid + "|eula|" + (agree ? "1" : "0");
		string chk = BRANELORSysUtil.genHash(seed);
		
		return string.Format("http://{0}/set_user_eula_agree.php?uid={1}&app_id={2}&ver={3}&server_hash={4}&d_ver={5}&lang={6}&agree={7}&chk={8}", 
				_login_server,
				uid,
				AppConfig.IXVOVAN_APP_KEY,
				OS_ClientVersion.instance.ClientVersion + get_api_tail(),
				RemoteLevelLoadManager.instance.IxvovanApiServer,
				RemoteLevelLoadManager.instance.dataVer,
				BRANELORSysUtil.getISOSysLang(),
				agree ? "1" : "0",
				chk
				);
	}
	
	/// <summary>
	/// {9} is filled only for the friends category. It then carries the query built from the app
	/// friend list, which must start with "&amp;"; for any other category it is empty.
	/// </summary>
	public string getURL_level_ranking(string level_id, UI_RankingCategoryTab.RANKING_CATEGORY category)
	{
		return string.Format("http://{0}/get_level_ranking.php?uid={1}&app_id={2}&ver={3}&server_hash={4}&d_ver={5}&lang={6}&level_id={7}&category={8}{9}",
				_login_server,
				uid,
				AppConfig.IXVOVAN_APP_KEY,
				OS_ClientVersion.instance.ClientVersion + get_api_tail(),
				RemoteLevelLoadManager.instance.IxvovanApiServer,
				RemoteLevelLoadManager.instance.dataVer,
				BRANELORSysUtil.getISOSysLang(),
				level_id,
				category.ToString(), 
				category == UI_RankingCategoryTab.RANKING_CATEGORY.friends ? KKHomeTools.friends_qry(KakaoManager.instance.app_friends) : string.Empty
			);
	}
	
	/// <summary>
	/// Same friends-only tail as getURL_level_ranking, without the level_id parameter.
	/// </summary>
	public string getURL_survival_ranking(UI_RankingCategoryTab.RANKING_CATEGORY category)
	{
		return string.Format("http://{0}/get_survival_ranking.php?uid={1}&app_id={2}&ver={3}&server_hash={4}&d_ver={5}&lang={6}&category={7}{8}",
				_login_server,
				uid,
				AppConfig.IXVOVAN_APP_KEY,
				OS_ClientVersion.instance.ClientVersion + get_api_tail(),
				RemoteLevelLoadManager.instance.IxvovanApiServer,
				RemoteLevelLoadManager.instance.dataVer,
				BRANELORSysUtil.getISOSysLang(),
				category.ToString(), 
				category == UI_RankingCategoryTab.RANKING_CATEGORY.friends ? KKHomeTools.friends_qry(KakaoManager.instance.app_friends) : string.Empty
			);
	}
	
	public string getURL_pvp_ranking(UI_RankingCategoryTab.RANKING_CATEGORY category)
	{
		return string.Format("http://{0}/get_pvp_ranking.php?uid={1}&app_id={2}&ver={3}&server_hash={4}&d_ver={5}&lang={6}&category={7}{8}",
				_login_server,
				uid,
				AppConfig.IXVOVAN_APP_KEY,
				OS_ClientVersion.instance.ClientVersion + get_api_tail(),
				RemoteLevelLoadManager.instance.IxvovanApiServer,
				RemoteLevelLoadManager.instance.dataVer,
				BRANELORSysUtil.getISOSysLang(),
				category.ToString(), 
				category == UI_RankingCategoryTab.RANKING_CATEGORY.friends ? KKHomeTools.friends_qry(KakaoManager.instance.app_friends) : string.Empty
			);
	}
	
	
	
	public string getURL_run_ranking(UI_RankingCategoryTab.RANKING_CATEGORY category)
	{
		return string.Format("http://{0}/get_run_ranking.php?uid={1}&app_id={2}&ver={3}&server_hash={4}&d_ver={5}&lang={6}&category={7}{8}",
				_login_server,
				uid,
				AppConfig.IXVOVAN_APP_KEY,
				OS_ClientVersion.instance.ClientVersion + get_api_tail(),
				RemoteLevelLoadManager.instance.IxvovanApiServer,
				RemoteLevelLoadManager.instance.dataVer,
				BRANELORSysUtil.getISOSysLang(),
				category.ToString(), 
				category == UI_RankingCategoryTab.RANKING_CATEGORY.friends ? KKHomeTools.friends_qry(KakaoManager.instance.app_friends) : string.Empty
			);
	}
	
	
	public string getURL_help_log()
	{
		return string.Format("http://{0}/get_help_log.php?uid={1}&app_id={2}&ver={3}&server_hash={4}&d_ver={5}&lang={6}", 
				_login_server,
				uid,
				AppConfig.IXVOVAN_APP_KEY,
				OS_ClientVersion.instance.ClientVersion + get_api_tail(),
				RemoteLevelLoadManager.instance.IxvovanApiServer,
				RemoteLevelLoadManager.instance.dataVer,
				BRANELORSysUtil.getISOSysLang()
				);
	}
	
	/// <summary>
	/// Always appends the friend list query. The second argument passed here is false, unlike the
	/// ranking builders.
	/// </summary>
	public string getURL_app_friends()
	{
		return string.Format("http://{0}/get_app_friends.php?uid={1}&app_id={2}&ver={3}&server_hash={4}&d_ver={5}&lang={6}{7}",
			_login_server,
			uid,
			AppConfig.IXVOVAN_APP_KEY,
			OS_ClientVersion.instance.ClientVersion + get_api_tail(),
			RemoteLevelLoadManager.instance.IxvovanApiServer,
			RemoteLevelLoadManager.instance.dataVer,
			BRANELORSysUtil.getISOSysLang(),
			KKHomeTools.friends_qry(KakaoManager.instance.app_friends, false)
			);
	}
	
	public string getURL_select_commander(string commander_id)
	{
		return string.Format("http://{0}/select_commander.php?uid={1}&app_id={2}&ver={3}&server_hash={4}&d_ver={5}&lang={6}&commander_id={7}", 
				_login_server,
				uid,
				AppConfig.IXVOVAN_APP_KEY,
				OS_ClientVersion.instance.ClientVersion + get_api_tail(),
				RemoteLevelLoadManager.instance.IxvovanApiServer,
				RemoteLevelLoadManager.instance.dataVer,
				BRANELORSysUtil.getISOSysLang(),
				commander_id
				);
	}
	
	public string getURL_retrieve_vs_opponent(string target_uid)
	{
		return string.Format("http://{0}/retrieve_vs_opponent.php?uid={1}&app_id={2}&ver={3}&server_hash={4}&d_ver={5}&lang={6}&target_uid={7}", 
				_login_server,
				uid,
				AppConfig.IXVOVAN_APP_KEY,
				OS_ClientVersion.instance.ClientVersion + get_api_tail(),
				RemoteLevelLoadManager.instance.IxvovanApiServer,
				RemoteLevelLoadManager.instance.dataVer,
				BRANELORSysUtil.getISOSysLang(),
				target_uid
				);
	}

	/// <summary>
	/// Both external keys enter the seed uid|crossshock|userkey|appkey and are sent unescaped.
	/// </summary>
	public string getURL_checkReward_crossshock(string cross_shock_userkey, string cross_shock_app_key)
	{
		string seed = uid + "|crossshock|" + cross_shock_userkey + "|" + cross_shock_app_key;
		string chk = BRANELORSysUtil.genHash(seed);
		
		return string.Format("http://{0}/check_crossshock_reward.php?uid={1}&app_id={2}&ver={3}&server_hash={4}&d_ver={5}&lang={6}&user_key={7}&app_key={8}&chk={9}", 
				_login_server,
				uid,
				AppConfig.IXVOVAN_APP_KEY,
				OS_ClientVersion.instance.ClientVersion + get_api_tail(),
				RemoteLevelLoadManager.instance.IxvovanApiServer,
				RemoteLevelLoadManager.instance.dataVer,
				BRANELORSysUtil.getISOSysLang(),
				cross_shock_userkey,
				cross_shock_app_key,
				chk
				);
	}
	
	/// <summary>
	/// pr_id is sent but is left out of the seed, which holds only uid, "pick" and the charge flag,
	/// for example "7|pick|1".
	/// </summary>
	public string getURL_peek_vs_opponent(string pr_id, bool charge)
	{
		string str_charge = charge ? "1" : "0";
		
		string seed = uid + "|pick|" + str_charge;
		string chk = BRANELORSysUtil.genHash(seed);
		
		return string.Format("http://{0}/pick_vs_opponent.php?uid={1}&app_id={2}&ver={3}&server_hash={4}&d_ver={5}&lang={6}&pr_id={7}&charge={8}&chk={9}", 
				_login_server,
				uid,
				AppConfig.IXVOVAN_APP_KEY,
				OS_ClientVersion.instance.ClientVersion + get_api_tail(),
				RemoteLevelLoadManager.instance.IxvovanApiServer,
				RemoteLevelLoadManager.instance.dataVer,
				BRANELORSysUtil.getISOSysLang(),
				pr_id,
				str_charge,
				chk
				);
	}
	
	/// <summary>
	/// The uid slot is filled with an empty string, so this request does not depend on the uid
	/// field being set.
	/// </summary>
	public string getURL_get_guest_id()
	{
		return string.Format("http://{0}/get_guest_id.php?uid={1}&app_id={2}&ver={3}&server_hash={4}&d_ver={5}&lang={6}", 
				_login_server,
				string.Empty,
				AppConfig.IXVOVAN_APP_KEY,
				OS_ClientVersion.instance.ClientVersion + get_api_tail(),
				RemoteLevelLoadManager.instance.IxvovanApiServer,
				RemoteLevelLoadManager.instance.dataVer,
				BRANELORSysUtil.getISOSysLang()
				);
	}
	
	/// <summary>
	/// Caps the stock count at 9. A stock of 12 gives 9 and a stock of 4 gives 4; values below 9
	/// pass through unchanged.
	/// </summary>
	public int getThunderStrikeEquipCount()
	{
		int cnt = GameStatManager.get_item_inStockCount(EquipTag.ITEM_TAG.thunder_strike.ToString());
		int result = Mathf.Min(cnt, 9);
		
		return result;
	}
	
	/// <summary>
	/// Looks up the price list stored under the property name plus "_price" and takes the entry at
	/// index. It then joins that entry's pr_id and the level with "_", so pr_id P at level 3 gives
	/// "P_3". A missing list or an index out of range throws.
	/// </summary>
	public string getPlayerPropCode(GameProgressManager.PLAYER_PROP prop, int index, int level)
	{
		ArrayList prices = GameProgressManager.GetInstance().player_prop_prices[prop.ToString() +"_price"] as ArrayList;
		string item_id = (string) (prices[index] as Hashtable)["pr_id"] ;
		return string.Format("{0}_{1}", item_id, level.ToString());
	}

	/// <summary>
	/// Returns the pr_id of the item price entry at index, or null when that entry has no string
	/// pr_id.
	/// </summary>
	public string getItemCode(int index)
	{
		Hashtable item = GameProgressManager.GetInstance().item_price[index] as Hashtable;
		string item_id = item["pr_id"] as string;
		return item_id;
	}
	
	public string getSkillCode(int index)
	{
		Hashtable item = GameProgressManager.GetInstance().skills_upgrade_price[index] as Hashtable;
		string item_id = item["pr_id"] as string;
		return item_id;
	}
	
	/// <summary>
	/// Shortcut that starts the request with no initial delay.
	/// </summary>
	public IEnumerator coRequestWWW(MCSWWW www)
	{
		yield return StartCoroutine(coRequestWWW(www, 0));
	}
	
	/// <summary>
	/// Loads the message box prefab from Resources, shows title and body with a single OK button,
	/// and waits for the dialog to finish before closing it. Callers that yield on this coroutine
	/// therefore block until the player dismisses the box.
	/// </summary>
	public IEnumerator coAlertServerError(string title, string body)
	{
		UIMCSMessageBox box = ((UnityEngine.GameObject) Instantiate(Resources.Load("UI/panel message box"))).GetComponent<UIMCSMessageBox>();
		box.setText(title, body, TextManager.GetText("OK"), string.Empty);
		yield return StartCoroutine(box.show());
		box.close();
	}
	
	/// <summary>
	/// Status moves from requesting to error or ok, and callers poll wwwStatus after this coroutine
	/// ends. On a retry the nested call sets the final status, and this frame then exits at once
	/// through yield break.
	/// </summary>
	public IEnumerator coRequestWWW(MCSWWW www, float delay)
	{
		www.wwwStatus = MCSWWW.WWW_STATUS.requesting;

		print("-------------------------------------------");
		print("requesting :" + www.www.url);

		yield return new WaitForSeconds(delay);

		yield return www.www;

		if (www.www.error != null)
		{
			print(www.www.error);
			
			www.wwwStatus = MCSWWW.WWW_STATUS.error;
			
			// Transport failures are retried while RetryCnt is below 5. Each error text is added
			// to err, a new WWW is made for the same URL, and the retry runs after a 2 second
			// delay. The new WWW keeps only the URL.
			if (www.RetryCnt < 5) // retry
			{
				www.err += "(" + www.www.error.ToString() + ")";
				www.setRetryCntIncrease();
				www.www = new WWW(www.www.url);
				yield return StartCoroutine(coRequestWWW(www, 2));
			}
			else
			{
				// Once retries run out, the no-internet handling runs. The status stays error, and
				// no scene change happens here.
				yield return StartCoroutine(onInternetError(www));
			}
			
			yield break;
		}
		

		
		print("www text: " + www.www.text);
		print("-------------------------------------------");
		
		// A reply that is not a JSON object leaves ret null and counts as an error. err_code is
		// read through an as string cast, so a numeric err_code counts as absent.
		Hashtable ret = (Hashtable) DorroRix.MiniJSON.jsonDecode(www.www.text);
		
		string err_code = null;
		
		if (ret != null)
		{
			err_code = ret["err_code"] as string;
		}
		
		www.err_code = err_code;
		
		string err_msg = null;
		if (ret != null && ret.ContainsKey("err_msg"))
		{
			err_msg = ret["err_msg"] as string;
		}
		
		// In every branch below, any "###" in the title becomes the error code, or "-99" when
		// there is none, for example when the reply could not be parsed. A non-empty err_msg from
		// the server takes the place of the localized body.
		if ( debugTestForError || ret == null || err_code != null)
		{
			www.wwwStatus = MCSWWW.WWW_STATUS.error;
			
			// Codes 402, 102, 203 and 204 wait for the alert to close and then flag a game reset
			// and load the splash scene. 102 first unregisters the login and 203 first opens the
			// app's store address.
			if (err_code != null && err_code.Equals("402"))
			{
				yield return StartCoroutine(coAlertServerError(
					TextManager.GetText("SERVER_ERROR_TITLE_402").Replace("###", err_code != null ? err_code : "-99"), 
					err_msg != null && !err_msg.Equals(string.Empty) ? err_msg : TextManager.GetText("SERVER_ERROR_BODY_402")
				));
				GameProgressManager.GetInstance().NeedResetGame = true;
				LoadSceneManager.LoadLevel("splash");
				
			}
			else if (err_code != null && err_code.Equals("102"))
			{
				yield return StartCoroutine(coAlertServerError(
					TextManager.GetText("SERVER_ERROR_TITLE_" + err_code).Replace("###", err_code != null ? err_code : "-99"), 
					err_msg != null && !err_msg.Equals(string.Empty) ? err_msg : TextManager.GetText("SERVER_ERROR_BODY_" + err_code)
				));
				
				//unregister for re-login
				KakaoManager.instance.unregister();
				GameProgressManager.GetInstance().NeedResetGame = true;
				LoadSceneManager.LoadLevel("splash");
			}
			else if (err_code != null && err_code.Equals("203"))
			{
				yield return StartCoroutine(coAlertServerError(
					TextManager.GetText("SERVER_ERROR_TITLE_" + err_code).Replace("###", err_code != null ? err_code : "-99"), 
					err_msg != null && !err_msg.Equals(string.Empty) ? err_msg : TextManager.GetText("SERVER_ERROR_BODY_" + err_code)
				));
				
				Application.OpenURL(AppConfig.kThisAppURL); 
				GameProgressManager.GetInstance().NeedResetGame = true;
				LoadSceneManager.LoadLevel("splash");
			}
			else if (err_code != null && err_code.Equals("204"))
			{
				yield return StartCoroutine(coAlertServerError(
					TextManager.GetText("SERVER_ERROR_TITLE_" + err_code).Replace("###", err_code != null ? err_code : "-99"), 
					err_msg != null && !err_msg.Equals(string.Empty) ? err_msg : TextManager.GetText("SERVER_ERROR_BODY_" + err_code)
				));
				GameProgressManager.GetInstance().NeedResetGame = true;
				LoadSceneManager.LoadLevel("splash");
			}
			else
			{
				// Codes 311, 331 and 320 get their own localized texts but no reset, so the caller
				// stays in its scene with the status set to error.
				if (err_code != null && (err_code.Equals("311") || err_code.Equals("331") || err_code.Equals("320")))
				{
					yield return StartCoroutine(coAlertServerError(
						TextManager.GetText("SERVER_ERROR_TITLE_" + err_code).Replace("###", err_code != null ? err_code : "-99"), 
						err_msg != null && !err_msg.Equals(string.Empty) ? err_msg : TextManager.GetText("SERVER_ERROR_BODY_" + err_code)
					));
				}
				else
				{
					if (err_msg!= null && !err_msg.Equals(string.Empty)) yield return StartCoroutine(coAlertServerError(
						TextManager.GetText("SERVER_ERROR_TITLE").Replace("###", err_code != null ? err_code : "-99"), 
						err_msg));
					else yield return StartCoroutine(coAlertServerError(
						TextManager.GetText("SERVER_ERROR_TITLE").Replace("###", err_code != null ? err_code : "-99"), 
						TextManager.GetText("SERVER_ERROR_BODY")));
				}
			}
		}
		else
		{
			
			// Success path. When the reply has a world object and a data version is already
			// loaded, the two versions are compared as ordinal strings, not as numbers. "3"
			// against "4" triggers a reload, but "9" against "10" does not, because "9" sorts
			// after "10".
			if (ret["world"] != null && !RemoteLevelLoadManager.instance.dataVer.Equals(string.Empty))
			{
				string serverDataVer = (ret["world"] as Hashtable)["data_ver"].ToString();
				int compareVer = string.CompareOrdinal(RemoteLevelLoadManager.instance.dataVer, serverDataVer);
				if (compareVer < 0)
				{
					print("need load data again for :" + serverDataVer);
					yield return StartCoroutine(RemoteLevelLoadManager.instance.coIXVOVAN_getRemoteLevel(serverDataVer));
				}
			}

			// Status becomes ok only after any data reload has finished, so a caller waiting on ok
			// sees the refreshed data.
			www.wwwStatus = MCSWWW.WWW_STATUS.ok;
		}
	}
	
	/// <summary>
	/// Shows the no-internet alert and flags a reset but does not load the splash scene. When the
	/// request asks for critical reports, a second alert is shown and an email is composed,
	/// carrying the uid and the stripped URL together with the retry errors gathered in err.
	/// </summary>
	public IEnumerator onInternetError(MCSWWW www)
	{
		yield return StartCoroutine(coAlertServerError(
			TextManager.GetText("NO_INTERNET_TITLE"),  
			TextManager.GetText("NO_INTERNET_BODY")));

		GameProgressManager.GetInstance().NeedResetGame = true;

		if (www.reportCriticalByEmail)
		{
			yield return StartCoroutine(coAlertServerError(
				TextManager.GetText("VERIFY_PURCHASE_FAIL_CONFIRM_TITLE"),  
				TextManager.GetText("VERIFY_PURCHASE_FAIL_CONFIRM_BODY")));
			
			EtceteraAndroid.showEmailComposer(AppConfig.ContactCSEmail, "[C/S]CRITICAL SERVER ERROR REPORT: " +
				(KakaoManager.instance.localuser != null ? KakaoManager.instance.localuser["user_id"].ToString() : "00000000"), 
				TextManager.GetText("VERIFY_PURCHASE_FAIL_MAIL_FORM")
				.Replace("#UID#", KakaoManager.instance.localuser != null ? KakaoManager.instance.localuser["user_id"].ToString() : "00000000")
				.Replace("#URL#", www.www.url.Replace(AppConfig.IXVOVAN_SERVER_LOGIN, string.Empty)
						.Replace(".php", string.Empty)
						.Replace("http://", string.Empty)
						) 
				.Replace("#ERROR#", www.err),
				false);
		}
		
		yield return null;
	}
	
	/// <summary>
	/// Generic server failure: alert with the code or "-99", then reset and return to the splash
	/// scene.
	/// </summary>
	public IEnumerator onServerError(string err_code)
	{
		yield return StartCoroutine(coAlertServerError(
			TextManager.GetText("SERVER_ERROR_TITLE").Replace("###", err_code != null ? err_code : "-99"), 
			TextManager.GetText("SERVER_ERROR_BODY")));
		
		GameProgressManager.GetInstance().NeedResetGame = true;
		LoadSceneManager.LoadLevel("splash");
	}
	
	public IEnumerator onNeedTerminate()
	{
		yield return StartCoroutine(coAlertServerError(
			TextManager.GetText("NEED_TERMINATE_TITLE"), 
			TextManager.GetText("NEED_TERMINATE_BODY")));
	}
	
	/// <summary>
	/// Thin wrapper so other code can show a one-button alert through the singleton.
	/// </summary>
	public IEnumerator alert(string title, string body)
	{
		yield return StartCoroutine(coAlertServerError(title, body));
	}
	
	/// <summary>
	/// Runs on a quit request. Without cross-promotion, it hands off straight away to the close ad
	/// or to the native exit confirmation. With cross-promotion, an open notice panel also defers
	/// to the native confirmation; otherwise the in-game box is shown, or dismissed when it is
	/// already up, so a second request closes it.
	/// </summary>
	public IEnumerator showExitConfirm()
	{
		if (isExiting)
		{
			yield break;
		}
		
		bool needOpenCaulySquareCloseAd = GameProgressManager.GetInstance().IsCaulySquareCloseAdEnabled;
		
		if (GameProgressManager.GetInstance().needOpenCrossPromotionOnGameExit() == false)
		{
			if (needOpenCaulySquareCloseAd)
			{
				Kakao_Android.openCaulySquareCloseAd();
			}
			else
			{
				BRANELOREventNotifierBinding.confirmExitNative();
			}
			
			yield break;
		}

		if (FindObjectsOfType(typeof(NoticePanelController)).Length > 0)
        {
			BRANELOREventNotifierBinding.confirmExitNative();
        }
		else
		{
			if(!exitConfirmMessagebox.gameObject.activeInHierarchy)
            {
                exitConfirmMessagebox.gameObject.SetActive(true);
                exitConfirmMessagebox.setText(TextManager.GetText("GAME_EXIT_TITLE"), 
                                              string.Empty,
                                              TextManager.GetText("GAME_EXIT_POSITIVE"),
                                              TextManager.GetText("CLOSE"));
                yield return StartCoroutine(exitConfirmMessagebox.show());
				
                // A positive answer sets isExiting, hides the inner panel and waits 0.6 seconds
                // before the native quit. Any other answer just deactivates the box, so the next
                // request shows it again.
                bool needExit = exitConfirmMessagebox.dialogResult == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.positive;
                if (needExit)
                {
                    isExiting = true;
                    exitConfirmMessagebox.GetComponent<UIMCSMessageBox>().pnlMessageBox.gameObject.SetActive(false);
                    yield return new WaitForSeconds(0.6f);
				
					BRANELOREventNotifierBinding.quitApplicationNative();
                }
                else
                {
                    exitConfirmMessagebox.gameObject.SetActive(false);
                }
            }
            else
            {
                exitConfirmMessagebox.cancelDialog();
            }
		}
    }

	/// <summary>
	/// This method and the two below build an app launch scheme and a market page address and pass
	/// both to the native openCustomScheme call.
	/// </summary>
	public void onClickOtherGame01()
	{
		string url = "kakaoYOUR_KAKAO_APP_KEY_01://exec";

		string marketInfoUrl = "market://details?id=com.royn.flyingpanda";
		
		BRANELOREventNotifierBinding.openCustomScheme(url, marketInfoUrl);
	}
	
	public void onClickOtherGame02()
	{
		string url = "kakaoYOUR_KAKAO_APP_KEY_02://exec";
		
		string marketInfoUrl = "market://details?id=com.wemade.airhunterforkakao";

		BRANELOREventNotifierBinding.openCustomScheme(url, marketInfoUrl);
	}

	public void openCrossPromoGame() 
	{
		Debug.Log("openCrossPromoGame");
		string url = "kakaoYOUR_KAKAO_APP_KEY_04://exec";
		string marketInfoUrl = "market://details?id=com.linktomorrow.windrunner";
		
		BRANELOREventNotifierBinding.openCustomScheme(url, marketInfoUrl);
	}

}
