/*
 * Logs the player in to the game server, then finds a level configuration, checks it and passes
 * its values to many manager singletons. The login coroutine sends the nickname, the profile image
 * and any guest migration details, checks the migration result, and syncs progress, mailbox and
 * review data. It then starts the level coroutine with the server's world data version. That
 * coroutine tries the stored cache, the server, the last known good cached version and finally a
 * built-in resource, in that order, and validates each one before processLevel applies it through
 * setupLevel. Static events report success and failure, and the single live instance persists
 * across scene loads.
 */
using UnityEngine;
using System.Collections;

public class RemoteLevelLoadManager : MonoBehaviour {

    /// <summary>
    /// The chosen mode's name is sent as text in the login URL. Only normal, discard_guest and
    /// preserve_guest make the login check the server's migration result, so none skips that check
    /// even while a migration is pending.
    /// </summary>
    public enum MIGRATION_MODE { none, normal, discard_guest, preserve_guest }

    /// <summary>
    /// Static, so listeners can subscribe without a reference to the instance; raised after a level
    /// has been applied and its message template images handled.
    /// </summary>
    public static event System.Action OnLoadRemoteLevel;
    /// <summary>
    /// Raised when there is no local user, when the login request fails, or when no tried level
    /// source passes validation.
    /// </summary>
    public static event System.Action OnLoadRemoteLevelFailed;
    /// <summary>
    /// Receives the server's migration_info table when a migration-mode login reports migrated as
    /// anything other than "1"; the login then stops without loading a level.
    /// </summary>
    public static event System.Action<Hashtable> OnMigrationFailed;

    public bool levelLoaded;
    public static RemoteLevelLoadManager instance;

    /// <summary>
    /// Prefix of the per-version cache key: data version "42" is stored under
    /// K_DF_REMOTE_LEVEL_CACHE_42.
    /// </summary>
    static string kRemoteLevelCache = "K_DF_REMOTE_LEVEL_CACHE_";
    /// <summary>
    /// Single key holding the data version of the last level that was applied and cached; it is the
    /// fallback when both the cache and the server fail.
    /// </summary>
    static string kRemoteLevelCacheVer = "DF_REMOTE_LEVEL_CACHE_VER";

    /// <summary>
    /// When true, isValidLevel accepts any level whose JSON has a level table, without comparing
    /// validation keys.
    /// </summary>
    private bool skipRemoteLevelValidation = false;
    private Hashtable ixvovanLoginResult;

    private string ixvovan_api_server;
    private Hashtable money;
    private Hashtable tickets;
    private Hashtable items;
    private ArrayList mailbox;
    private string review_version;

    public string dataVer;
    public bool isLevelVerified = false;
    /// <summary>
    /// Parsed level table read by setupLevel; cleared at the start of each level fetch.
    /// </summary>
    private Hashtable _level;
    public Hashtable WebURL { get; private set; }
    public string InvitationRewardCategory { get; private set; }
    public bool Invitation_reward_enabled { get; private set; }
    public int Invitation_reward_cnt { get; private set; }
    public bool isRemoteLevelLoaded;
    public bool isLevelSetup = false;
    /// <summary>
    /// Registers the singleton and starts with an empty mailbox, so Mailbox is not null before
    /// login; the validation-skip setting is copied only here.
    /// </summary>
    void Awake() {
        instance = this;
        this.levelLoaded = false;
        mailbox = new ArrayList();

        skipRemoteLevelValidation = AppConfig.skipRemoteValidation;

        GameObject.DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Entry point for a normal login. Without a local user it raises the failure event and stops;
    /// otherwise it starts the login coroutine with that user's id.
    /// </summary>
    public void loadLevel() {

        print("RemoteLevel Load");
        if (KakaoManager.instance.localuser == null) {
            if (OnLoadRemoteLevelFailed != null) OnLoadRemoteLevelFailed();
            return;
        }

        string uid = KakaoManager.instance.localuser["user_id"].ToString();
        StartCoroutine(coIXVOVAN_login(uid, false, MIGRATION_MODE.normal));
    }

    public string IxvovanApiServer {
        get { return ixvovan_api_server; }
    }

    public Hashtable Tickets {
        get { return tickets; }
    }

    public Hashtable Items {
        get { return items; }
    }

    public ArrayList Mailbox {
        get { return mailbox; }
        set { mailbox = value; }
    }

    public string ReviewVersion {
        get { return review_version; }
        set{ review_version = value; }
    }

    /// <summary>
    /// Coroutine that sends the login request and, on success, applies its result and starts the
    /// level fetch. Callers can yield on it, but the level load itself runs separately.
    /// </summary>
    public IEnumerator coIXVOVAN_login(string uid, bool isGuestLogin, MIGRATION_MODE migration_mode) {

        print("coIXVOVAN_login");

        BRANELORServerUtil.instance.uid = uid;
        MCSWWW www;

        if (isGuestLogin) {
            print("try Guest login/" + uid + "/" + OS_GuestUserManager.instance.name + "/" + OS_GuestUserManager.instance.profile_url);
            BRANELORServerUtil.instance.nickname = OS_GuestUserManager.instance.name;
            BRANELORServerUtil.instance.profile_img_url = OS_GuestUserManager.instance.profile_url;
            // Guest logins send no migration uid.
            www = new MCSWWW(BRANELORServerUtil.instance.getURL_login(true, null, migration_mode.ToString()));
        } else {
            //remove last downloaded profile image 
            KakaoManager.instance.deleteProfileImag(uid);

            BRANELORServerUtil.instance.nickname = KakaoManager.instance.localuser != null ? KakaoManager.instance.localuser["nickname"].ToString() : string.Empty;
            BRANELORServerUtil.instance.profile_img_url = KakaoManager.instance.localuser != null ? KakaoManager.instance.localuser["profile_image_url"].ToString() : string.Empty;

            // During a pending guest migration, the guest uid is sent with the account login.
            if (OS_GuestUserManager.instance.isInMigration) {
                www = new MCSWWW(BRANELORServerUtil.instance.getURL_login(false, OS_GuestUserManager.instance.uid, migration_mode.ToString()));
            } else {
                www = new MCSWWW(BRANELORServerUtil.instance.getURL_login(false,null, migration_mode.ToString()));
            }
        }

        // Waits for the request to finish; wwwStatus then tells whether the response body can be
        // parsed.
        yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));

        if (www.wwwStatus == MCSWWW.WWW_STATUS.ok) {
            ixvovanLoginResult = (Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text);
            ixvovan_api_server = ixvovanLoginResult["server"].ToString();

            // The three migration branches behave alike. If migrated equals "1", the local
            // migration state ends and login continues; anything else raises OnMigrationFailed and
            // ends the coroutine before the progress sync and the level load.
            if (OS_GuestUserManager.instance.isInMigration && migration_mode == MIGRATION_MODE.normal) {
                Hashtable migration_info = ixvovanLoginResult["migration_info"] as Hashtable;
                if (migration_info["migrated"].Equals("1")) {
                    print("clear guest info setMigrationEnd");
                    OS_GuestUserManager.instance.setMigrationEnd();
                } else {
                    if (OnMigrationFailed != null)
                        OnMigrationFailed(migration_info);
                    yield break;
                    //guest playing points remains                                        
                }
            }
            else if (OS_GuestUserManager.instance.isInMigration && migration_mode == MIGRATION_MODE.discard_guest){
                Hashtable migration_info = ixvovanLoginResult["migration_info"] as Hashtable;
                if (migration_info["migrated"].Equals("1")) {
                    print("clear guest info setMigrationEnd");
                    OS_GuestUserManager.instance.setMigrationEnd();
                } else {
                    if (OnMigrationFailed != null)
                        OnMigrationFailed(migration_info);
                    yield break;
                    //guest playing points remains                                        
                }
            }
            else if (OS_GuestUserManager.instance.isInMigration && migration_mode == MIGRATION_MODE.preserve_guest){
                Hashtable migration_info = ixvovanLoginResult["migration_info"] as Hashtable;
                if (migration_info["migrated"].Equals("1")) {
                    print("clear guest info setMigrationEnd");
                    OS_GuestUserManager.instance.setMigrationEnd();
                } else {
                    if (OnMigrationFailed != null)
                        OnMigrationFailed(migration_info);
                    yield break;
                    //guest playing points remains                                        
                }
            }


            // Progress, spin timing, battle log count, alarms, mailbox and review version all come
            // from the same login response. Keys read through int.Parse or ToString must be
            // present, or the coroutine ends with an exception.
            GameProgressManager.GetInstance().syncResult(ixvovanLoginResult);

            GameStatManager.syncSpinChargeNextTime(ixvovanLoginResult["money"] as Hashtable);

            GameProgressManager.GetInstance().newVsBattleLogCnt = int.Parse(ixvovanLoginResult["new_vs_battle_log_cnt"] as string);

            GameProgressManager.GetInstance().Alarm = ixvovanLoginResult["alarms"] as ArrayList;
            mailbox = ixvovanLoginResult["mailbox"] as ArrayList;

            //review info
            review_version = ixvovanLoginResult["reviewed_version"] as string;

            //level load
            string load_data_ver = ((ixvovanLoginResult["world"] as Hashtable)["data_ver"].ToString());
            // Started without yield, so the analytics event below is sent and this coroutine
            // finishes before the level is loaded; the level events report the outcome.
            StartCoroutine(coIXVOVAN_getRemoteLevel(load_data_ver));



            GA.API.Design.NewEvent("LOGIN_CONTINUED", float.Parse(GameProgressManager.GetInstance().User["login_continued"].ToString()));

        } else {
            // A failed login request goes straight to the failure event, and no level source is
            // tried.
            if (OnLoadRemoteLevelFailed != null)
                OnLoadRemoteLevelFailed();
        }
    }

    /// <summary>
    /// Always returns false.
    /// </summary>
    public bool shouldShowIXVOVAN2CyronexEula() {
        return false;
    }

    /// <summary>
    /// A null table is ignored, so the existing item data is kept.
    /// </summary>
    public void syncItems(Hashtable gitems) {
        if(gitems == null) return;
        GameProgressManager.GetInstance().Items = gitems;
    }

    /// <summary>
    /// An empty stored string counts as no cache for that version.
    /// </summary>
    bool hasRemoteLevelCache(string data_ver) {
        return !(getRemoteLevelCache(data_ver).Equals(string.Empty));
    }

    /// <summary>
    /// Decodes the raw text and requires a level table inside it. It then recomputes a validation
    /// key from that table and compares it with the stored validation_key; the skip setting
    /// bypasses only this comparison.
    /// </summary>
    bool isValidLevel(string rawLevel) {
        Hashtable jo = (Hashtable)DorroRix.MiniJSON.jsonDecode(rawLevel);
        if ((jo == null) || !(jo is Hashtable)) return false;

        Hashtable level = jo["level"] as Hashtable;
        if ((level == null) || !(level is Hashtable)) return false;

        string lvVali = HashtableToHashString.genValidationKey(level);
        string jsonVali = jo["validation_key"] as string;

        if (AppConfig.isSandBox) {
            print("validation:\tlocal\t:" + lvVali);
            print("remote \t\t\t\t:" + jsonVali);
        }

        if (skipRemoteLevelValidation || lvVali.Equals(jsonVali)) return true;

        return false;
    }

    /// <summary>
    /// Applies text that has already been validated. It parses the text again, fills the managers
    /// through setupLevel, and only afterwards caches the text, so a level whose setup throws is
    /// neither stored nor recorded as last known good.
    /// </summary>
    void processLevel(string rawLevel, string data_ver) {
        // parsing level

        _level = ((Hashtable)DorroRix.MiniJSON.jsonDecode(rawLevel))["level"] as Hashtable;
        isLevelVerified = true;

        // do process to setup world
        setupLevel();

        isRemoteLevelLoaded = true;

        // Built-in levels pass null and are neither cached nor recorded, so dataVer and the last
        // known good version keep pointing at a previously cached level.
        if (data_ver != null) {
            dataVer = data_ver;
            saveRemoteLevelCache(data_ver, rawLevel);
            saveLastKnownGoodLevelVer(data_ver);
        }
    }

    /// <summary>
    /// For each source that validates, the level is applied, its template images are fetched,
    /// OnLoadRemoteLevel is raised and the coroutine ends; needNextAction tells whether to try the
    /// next source.
    /// </summary>
    public IEnumerator coIXVOVAN_getRemoteLevel(string data_ver) {
        BRANELORSysUtil.p("coIXVOVAN_getRemoteLevel requesting:" + data_ver);
        _level = null;
        bool needNextAction = true;

        if (!AppConfig.forceUseBuiltinLevel) {
            // The cache is skipped when the setting says to ignore it; a cached entry is still
            // revalidated before use.
            if (!AppConfig.ignoreLevelCache && hasRemoteLevelCache(data_ver) && isValidLevel(getRemoteLevelCache(data_ver))) {
                if (AppConfig.isSandBox) print("LEVEL taken from cache");
                processLevel(getRemoteLevelCache(data_ver), data_ver);

                yield return StartCoroutine(coHandleKakaoMessageTemplateImages());

                if (OnLoadRemoteLevel != null)
                    OnLoadRemoteLevel();
                needNextAction = false;
            }

            if (!needNextAction) yield break;

            // The cache missed or was invalid, so this version is downloaded and the body is
            // validated before it is applied.
            MCSWWW www = new MCSWWW(BRANELORServerUtil.instance.getURL_remote_level(data_ver));
            yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
            if ((www.wwwStatus == MCSWWW.WWW_STATUS.ok) && isValidLevel(www.www.text)) {
                print("LEVEL taken from server");
                processLevel(www.www.text, data_ver);

                yield return StartCoroutine(coHandleKakaoMessageTemplateImages());

                if (OnLoadRemoteLevel != null)
                    OnLoadRemoteLevel();
                needNextAction = false;
            }

            if (!needNextAction) yield break;

            // The server failed too, so the version last applied from cache or server is used if
            // its stored text still validates.
            string lastKnownGoodLevelVer = getLastKnownGoodLevelVer();
            string lastKnownGoodLevel = getRemoteLevelCache(lastKnownGoodLevelVer);
            if (isValidLevel(lastKnownGoodLevel)) {
                print("LEVEL taken from LKG level:" + lastKnownGoodLevelVer);
                // The last good text is applied and cached under its own version, so the requested
                // version is still fetched from the server on a later launch.
                processLevel(lastKnownGoodLevel, lastKnownGoodLevelVer);
                yield return StartCoroutine(coHandleKakaoMessageTemplateImages());

                if (OnLoadRemoteLevel != null)
                    OnLoadRemoteLevel();
                needNextAction = false;
            }

            if (!needNextAction) yield break;
        }

        // Reached after all remote sources fail, or directly when the built-in level is forced.
        string defaultBuiltInLevel = getDefaultBuiltInLevel();
        if (isValidLevel(defaultBuiltInLevel)) {
            print("LEVEL taken from Built-In level");
            processLevel(defaultBuiltInLevel, null);

            yield return StartCoroutine(coHandleKakaoMessageTemplateImages());

            if (OnLoadRemoteLevel != null)
                OnLoadRemoteLevel();
            needNextAction = false;
        }

        if (!needNextAction) yield break;

        // Reached only when every tried source failed validation.
        if (OnLoadRemoteLevelFailed != null)
            OnLoadRemoteLevelFailed();
    }

    /// <summary>
    /// For each of the two template image URLs that is not empty, downloads the image to persistent
    /// storage under the URL's file name and records that path under the same key with _cache
    /// appended. For example, a URL ending in banner.png is saved as persistentDataPath/banner.png.
    /// This relies on setupLevel having filled the template table with both URL keys.
    /// </summary>
    IEnumerator coHandleKakaoMessageTemplateImages() {
        if (!GameProgressManager.GetInstance().KakaoMsgTemplates["kTicketSendMsgImgUrl"].ToString().Equals(string.Empty)) {
            print("coHandleKakaoMessageTemplateImages");
            string url = GameProgressManager.GetInstance().KakaoMsgTemplates["kTicketSendMsgImgUrl"].ToString();
            string fileNm = System.IO.Path.GetFileName(url);
            string path = System.IO.Path.Combine(Application.persistentDataPath, fileNm);

            yield return StartCoroutine(BRANELORSysUtil.coLoadImgFromWWWAndSaveToCache(url, path, true));
            GameProgressManager.GetInstance().KakaoMsgTemplates.Add("kTicketSendMsgImgUrl_cache", path);

        }

        if (!GameProgressManager.GetInstance().KakaoMsgTemplates["kAnounceScoreMsgImgUrl"].ToString().Equals(string.Empty)) {
            print("coHandleKakaoMessageTemplateImages");
            string url = GameProgressManager.GetInstance().KakaoMsgTemplates["kAnounceScoreMsgImgUrl"].ToString();
            string fileNm = System.IO.Path.GetFileName(url);
            string path = System.IO.Path.Combine(Application.persistentDataPath, fileNm);

            yield return StartCoroutine(BRANELORSysUtil.coLoadImgFromWWWAndSaveToCache(url, path, true));
            GameProgressManager.GetInstance().KakaoMsgTemplates.Add("kAnounceScoreMsgImgUrl_cache", path);

        }

    }

    /// <summary>
    /// Reads the bundled text asset DefaultLevel/level from Resources; returns an empty string when
    /// it is absent.
    /// </summary>
    string getDefaultBuiltInLevel() {
        string path = "DefaultLevel/level";
        TextAsset tt = (TextAsset)Resources.Load(path, typeof(TextAsset));

        if (tt == null) {
            Debug.Log(path + "builin level file not found.");
            return string.Empty;
        }

        System.IO.StringReader str = new System.IO.StringReader(tt.text);

        return str.ReadToEnd();

    }

    /// <summary>
    /// Applies the built-in level directly, without validation or events, and always returns true.
    /// </summary>
    public bool loadGuestLevel() {
        string defaultBuiltInLevel = getDefaultBuiltInLevel();

            print("LEVEL taken from Built-In level");
            processLevel(defaultBuiltInLevel, null);

            return true;
    }

    /// <summary>
    /// Raw level text is stored per version, so several versions can stay cached side by side.
    /// </summary>
    void saveRemoteLevelCache(string data_ver, string rawLevel) {
        SecuredPlayerPrefs.SetString(kRemoteLevelCache + data_ver, rawLevel);
        SecuredPlayerPrefs.Save();
    }

    string getRemoteLevelCache(string data_ver) {
        return SecuredPlayerPrefs.GetString(kRemoteLevelCache + data_ver, string.Empty);
    }

    void saveLastKnownGoodLevelVer(string data_ver) {
        SecuredPlayerPrefs.SetString(kRemoteLevelCacheVer, data_ver);
        SecuredPlayerPrefs.Save();
    }

    string getLastKnownGoodLevelVer() {
        return SecuredPlayerPrefs.GetString(kRemoteLevelCacheVer, string.Empty);
    }

    /// <summary>
    /// Copies level values into game state and managers. Values read through ToString, int.Parse or
    /// float.Parse must be present and numeric, or setup stops with an exception and isLevelSetup
    /// stays false.
    /// </summary>
    void setupLevel() {

        //refresh server update manager data
        GameProgressManager.GetInstance().levelVer = _level["ver"].ToString();

        // set noticeVer:         
        Hashtable notice = _level["kNotice"] as Hashtable;

        // Without a kNotice table, fixed fallback notice values are used.
        if (notice != null) {
            GameProgressManager.GetInstance().noticeVer = notice["kVer"].ToString();
            GameProgressManager.GetInstance().noticeBtnLinkUrl = notice["kNoticeBtnLinkUrl"].ToString();
            GameProgressManager.GetInstance().noticeLinkBtnTitle = notice["kNoticeBtnLinkTitle"].ToString();
        } else {
            GameProgressManager.GetInstance().noticeVer = "20100320";
            GameProgressManager.GetInstance().noticeBtnLinkUrl = "goo.gl/hUizs";
            GameProgressManager.GetInstance().noticeLinkBtnTitle = "공지사항";
        }

        WebURL = _level["kWebUrl"] as Hashtable;

        // Platform-specific entries are looked up with the current OS name as key, while cnt is a
        // single shared entry; the reward is enabled only when the OS entry is "1".
        InvitationRewardCategory = ((_level["invitation_reward_category"] as Hashtable)[BRANELORSysUtil.getOS()] as string);

        Invitation_reward_cnt = int.Parse(((_level["invitation_reward_category"] as Hashtable)["cnt"] as string));

        Invitation_reward_enabled = ((_level["invitation_reward_enabled"] as Hashtable)[BRANELORSysUtil.getOS()] as string).Equals("1");

        // Spin is forced off here only for versions that are not live; otherwise the existing spin
        // setting is left alone.
        if (!GameProgressManager.GetInstance().isLivedVersion()) {
            if (AppConfig.isSandBox) print(">>>>>>>>>>>>>>>>>>>>>>>>>>>  not lived: spin false");
            GameProgressManager.GetInstance().spin_enabled = false;
        }
        GameProgressManager.GetInstance().Messages = _level["kMessages"] as Hashtable;

        BRANELOR_ConfirmReviewManager.instance.setReviewInfo((_level["kReviewInfo"] as Hashtable)[BRANELORSysUtil.getOS()] as Hashtable);

        GameProgressManager.GetInstance().CaulySquareInfo = _level["kCaulySquareInfo"] as Hashtable;
        EULAstatManager.eula = _level["eula"] as Hashtable;


        CrossShockManager.instance.syncData(_level["cross_shock"] as Hashtable);

        OS_SpotEventManager.instance.syncData(_level["kSpotEventBonus"] as ArrayList);
        BRANELOR_LoadingNotice.instance.syncData(_level["loading_notice"] as ArrayList);

        GameProgressManager.GetInstance().KakaoMsgTemplates = _level["kKakaoMsgTemplates"] as Hashtable;
        GameProgressManager.GetInstance().invitePopUpInfo_popup = _level["invitePopUpInfo_popup"] as ArrayList;
        GameProgressManager.GetInstance().dailyRewardsPopup = _level["daily_rewards_popup"] as ArrayList;
        GameProgressManager.GetInstance().enable_ticket_present = _level["enable_ticket_present"] as Hashtable;

        // Typed settings are parsed from strings; for example, a spin_price of "300" becomes 300.
        GameProgressManager.GetInstance().guestLoginMaxPlay = int.Parse(_level["kGuestLoginMaxPlay"].ToString());

        GameProgressManager.GetInstance().spinPrice = int.Parse(_level["spin_price"].ToString());
        GameProgressManager.GetInstance().item_price = _level["item_price"] as ArrayList;
        GameProgressManager.GetInstance().skills_upgrade_price = _level["skills_upgrade_price"] as ArrayList;
        GameProgressManager.GetInstance().VSBattleResultCoinBase_Challenger = float.Parse((_level["VS_Battle_Result_Coin_Base"] as Hashtable)["challenger"].ToString());
        GameProgressManager.GetInstance().VSBattleResultCoinBase_Challengee = float.Parse((_level["VS_Battle_Result_Coin_Base"] as Hashtable)["challengee"].ToString());

        // Optional: the survival coin divisor is changed only when the key exists.
        if(_level["Survival_Coin_Div_Mod"] != null)
            OS_GameAchievementManager.instance.survivalCoinDivMod = float.Parse(_level["Survival_Coin_Div_Mod"] as string);
        



        OS_LevelConfigManager.instance.syncData(_level["level_config"] as Hashtable);
        OS_PickupDropChanceManager.instance.syncData(_level["pickup_drop"] as Hashtable);

        GameProgressManager.GetInstance().goldbar = _level["shop_bill"] as Hashtable;
        GameProgressManager.GetInstance().fuel_shop = _level["shop_ticket"] as Hashtable;
        GameProgressManager.GetInstance().coin_shop = _level["shop_coin"] as Hashtable;
        // Optional per-OS extra shop table; when it is absent, the previous value is kept.
        if (_level["shop_bill_extra"] != null) {
            GameProgressManager.GetInstance().goldbar_extra = (_level["shop_bill_extra"] as Hashtable)[BRANELORSysUtil.getOS()] as Hashtable;
        }
        GameProgressManager.GetInstance().Event_ribbon = _level["event_ribbon"] as Hashtable;

        GameProgressManager.GetInstance().mailboxPollInterval = float.Parse(_level["kMailboxPollInterval"].ToString());


        // Each player level entry is parsed as a float into a freshly sized array, so exps has
        // exactly as many entries as player_level_db. For example, entries "0", "100", "250" give
        // [0, 100, 250].
        ArrayList playerLevelHtbl = _level["player_level_db"] as ArrayList;
        OS_PlayerLevelDB.instance.exps = new float[playerLevelHtbl.Count];
        for (int i = 0; i < playerLevelHtbl.Count; i++) {
            OS_PlayerLevelDB.instance.exps[i] = float.Parse(playerLevelHtbl[i] as string);
        }

        OS_DamageManager.instance.syncData(_level["damage_manager"] as ArrayList);

        OS_UnitAbilityManager.instance.syncData(_level["unit_ability_manager"] as ArrayList);

        OS_GameAchievementManager.instance.syncData(_level["game_achievement_manager"] as ArrayList);

        OS_CommanderDB.instance.syncData(_level["commander_db"] as ArrayList);

        OS_Products.instance.syncData(_level["products"] as Hashtable);


        // The rewards manager supplies its own key into the level table.
        OS_RewardsManager.instance.syncData(_level[OS_RewardsManager.instance.server_key] as ArrayList);


        // Set last, so it becomes true only after every step above has run.
        isLevelSetup = true;        
    }

}
