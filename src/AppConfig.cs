/// <summary>
/// Build settings of the project. Hosts name the game server; the login and notice hosts are
/// host names only, because callers build "http://" + host + "/" + path. API paths are relative
/// file names on that host.
/// </summary>
public class AppConfig
{
	// server mode: the _DEV hosts are used when DEV_SERVER_MODE is on.
	public const bool DEV_SERVER_MODE = false;
	public const bool STAGE_SERVER_MODE = false;
	// on: the remote level comes from BRANELOR_URL_REMOTE_LEVEL; off: from the login host's IXVOVAN_URL_GET_DATAFILE.
	public const bool USE_BRANELOR_LEVEL = false;
	// sandbox only adds debug output and the push sandbox flag.
	public const bool isSandBox = false;
	// written by StartSceneController before it reads it.
	public static bool useExpansion = false;
	// printed only; no maintenance or level check is ever skipped.
	public const bool overrideMaintenance = false;
	// the remote level is always checked against its validation_key.
	public const bool skipRemoteValidation = false;
	public const bool forceUseBuiltinLevel = false;
	public const bool ignoreLevelCache = false;

	// hosts
	public const string IXVOVAN_SERVER_LOGIN = "localhost:18480";
	public const string IXVOVAN_SERVER_LOGIN_DEV = "localhost:18480";
	public const string IXVOVAN_SERVER_NOTICE = "localhost:18480";
	public const string IXVOVAN_SERVER_NOTICE_DEV = "localhost:18480";
	public const string BRANELOR_URL_REMOTE_LEVEL = "http://localhost:18480/get_datafile.php";
	public const string BRANELOR_URL_REMOTE_LEVEL_DEV = "http://localhost:18480/get_datafile.php";
	public const string IXVOVAN_URL_RESOURCES = "http://localhost:18480/";
	public const string IXVOVAN_URL_RESOURCES_DEV = "http://localhost:18480/";
	public const string IXVOVAN_URL_ONLINE = "http://localhost:18480/ping";
	public const string IXVOVAN_URL_ONLINE_DEV = "http://localhost:18480/ping";
	public const string remoteNoticeURL = "http://localhost:18480";
	public const string kVerPage = "version.txt";

	// notice host API
	public const string IXVOVAN_URL_PING = "ping";
	public const string IXVOVAN_URL_NOTICE_API = "notice.php";

	// login host API
	public const string IXVOVAN_URL_LOGIN_API = "login.php";
	public const string IXVOVAN_URL_GET_DATAFILE = "get_datafile.php";
	public const string IXVOVAN_URL_GET_FRIENDS_INFO = "get_friends_info.php";
	public const string IXVOVAN_URL_HOME = "home.php";
	public const string IXVOVAN_URL_START_GAME = "start_game.php";
	public const string IXVOVAN_URL_END_GAME = "end_game.php";
	public const string IXVOVAN_URL_END_GAME_SURVIVAL = "end_survival_game.php";
	public const string IXVOVAN_URL_END_GAME_RUN = "end_run_game.php";
	public const string IXVOVAN_URL_SELECT_ITEM = "item_select.php";
	public const string IXVOVAN_URL_BUY = "buy.php";
	public const string IXVOVAN_URL_TRY_TO_UPGRADE = "try_to_upgrade.php";
	public const string IXVOVAN_URL_CONFIRM_UPGRADE = "confirm_upgrade.php";
	public const string IXVOVAN_URL_EXCHANGE = "exchange.php";
	public const string IXVOVAN_URL_ALLOW_RECEIVING_TICEKT = "allow_receiving_ticket.php";
	public const string IXVOVAN_URL_SEND_TICKET = "send_ticket.php";
	public const string IXVOVAN_URL_INVITE = "invite.php";
	public const string IXVOVAN_URL_TRY_TO_PURCHASE = "try_to_purchase.php";
	public const string IXVOVAN_URL_VERIFY_PURCHASE = "verify_purchase.php";
	public const string IXVOVAN_URL_REFUND = "refund.php";
	public const string IXVOVAN_URL_DELETE_ACCOUNT = "delete_account.php";
	public const string IXVOVAN_URL_GET_SENT_INVITATIONS = "get_sent_invitations.php";
	public const string IXVOVAN_URL_ACCEPT_MAIL = "accept_mail.php";
	public const string IXVOVAN_URL_ACCEPT_ALL_MAIL = "accept_all_mails.php";
	public const string IXVOVAN_URL_GET_MAILBOX = "get_mailbox.php";
	public const string IXVOVAN_URL_SPIN_WHEEL = "spin_wheel.php";
	public const string IXVOVAN_URL_RECEIVE_REWARD = "receive_reward.php";
	public const string IXVOVAN_URL_SENDPUSH = "send_push.php";
	public const string IXVOVAN_URL_GetSchoolSidoInfo = "get_school_sido_info.php";
	public const string IXVOVAN_URL_GetSchoolSigunguInfo = "get_school_sigungu_info.php";
	public const string IXVOVAN_URL_GetSchoolInfo = "get_school_info.php";
	public const string IXVOVAN_URL_ADD_SCHOOL = "add_school.php";
	public const string IXVOVAN_URL_GS_LOG = "gs_log.php";

	// keys
	public const string IXVOVAN_APP_KEY = "dorrorix_os";
	public const string PLAYER_PREF_ENC_KEY = "dRx#pRf!2kEy9";
	public const string kMD5Key = "dRx#mD5!sEeD7";
	public const string FBLB_APPID = "dorrorix_os";
	public const string IXVOVAN_EULA_DEFAULT_VER = "1";

	// app
	public const string kThisPackage = "com.dorrorix.game";
	public const string kThisAppURL = "market://details?id=" + kThisPackage;
	public const string ContactCSEmail = "cs@game-server.example";
	// the locale the language query gives off Android.
	public const string EditorLocale = "en-US";
	public const string ERR_REMOTE_KAKAO_AUTH_FAIL = "-101";

	// formats and limits
	public const string kScoreFormat = "#,##0";
	public const int kTicketMax = 5;
	public const int kCoinsDefaultValue = 0;
	public const int kBillsDefaultValue = 0;
	// seconds before a friend can be invited again (30 days).
	public const int kInviteIntervalDefault = 30 * 24 * 60 * 60;
	// minutes
	public const int kCacheIntervalMaxFBFriendsList = 60;
	public const int kCacheIntervalMaxFBProfile = 24 * 60;
	public const int kReqCode_GENERAL_NOTI = 1000;
	public const int MAX_PET_INDEX = 2;
	public const int MAX_PET_WEAPON_LEVEL = 10;
}
