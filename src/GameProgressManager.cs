/*
 * Holds one persistent, lazily created game-state component that caches server tables and answers
 * lookups over them. These tables cover the user, tickets, shop lists, player props, skills, items
 * and notices. syncResult is the entry point for server responses: it checks each known section,
 * stores it here or hands it to another manager, and raises the static events so listeners can
 * refresh. Ticket counts regenerate locally from the server's interval and due time, and the
 * charging happens only when a ticket is checked or consumed. Many getters index parallel lists
 * inside the synced tables by product or prop index and parse string values, so they expect a sync
 * to have happened first. Small local flags live in PlayerPrefs or SecuredPlayerPrefs: tutorial,
 * notice reads, item equip, level version and total game time.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameProgressManager : MonoBehaviour
{

    /// <summary>
    /// Raised by syncResult right after the money section is handed to the home manager. The event
    /// is static, so handlers belong to the type and stay referenced until they unsubscribe.
    /// </summary>
    public static event Action OnMoneyUpdated;
    /// <summary>
    /// Raised at the end of the invitations branch of syncResult with the invitationInfo object,
    /// which is reused across syncs rather than replaced.
    /// </summary>
    public static event Action<InvitationInfo> OnInvitationInfoUpdated;
    /// <summary>
    /// Raised after the user table, scores and player data have all been synced, so handlers read
    /// fresh User values.
    /// </summary>
    public static event Action OnSyncUser;



    /// <summary>
    /// getPlayerPropUnlockConditionByIndex maps the unlock table's type strings onto these names,
    /// and GameStatManager judges each one together with its paired value.
    /// </summary>
    public enum UNLOCK_CONDITION
    {
        not_defined,
        none,
        total_playtime,
        has_char,
        has_char_level,
        has_pet,
        has_pet_level,
        exp,
        invite,
        highscore
    }


    /// <summary>
    /// Values come from Enum.Parse on the extra_skill_type strings in the prop, skill and item
    /// tables. Each server string must match one of these names exactly, including case, or the
    /// parse throws.
    /// </summary>
    public enum EXTRA_SKILL_TYPE
    {
        none, extra_exp_percent, extra_final_score_percent, extra_item_duration_percent, extra_final_coin_percent, extra_play_time_percent
    }

public int[] reputationLevels;
public int kReputationLevelFullStep;
    static GameProgressManager instance;


    /// <summary>
    /// Backing wrapper for ReputationLevelScore, created in Awake. The property reads it through
    /// Hidden() and writes through setValue.
    /// </summary>
    BRANELORIntNumber __reputationLevelScore;
    public int ReputationLevelScore
    {
        get { return __reputationLevelScore.Hidden(); }
        set { __reputationLevelScore.setValue(value); }
    }

    bool _needResetGame;
    public bool NeedResetGame
    {
        get { return _needResetGame; }
        set { _needResetGame = value;}
    }

    #region preference keys

    static string k_active_fighter_index = "DEF_ACTIVE_FIGHTER_INDEX";
    static string k_weapon_levels = "DEF_WEAPON_LEVELS";

    static string k_character_key = "DEF_ACTIVE_CHARACTER_INDEX";


    public string levelVer;
    static string k_local_level_ver = "DEF_LOCAL_LEVEL_VER";



    static string k_reputation_levelscore_key = "DEF_REPUTATION_LEVEL_SCORE";



    public float levelProgressStep;

    public float[] levelSpawnIntervalMap;

    public float[] levelSpawnIntervalMapLoop;

    public int[,] levelFormationMap;
    public int[,] levelFormationMapLoop;


    public int[] levelEnemyNumMax;
    public int[] levelEnemyNumMaxLoop;

    public int[] levelMissileMaxMap;
    public int[] levelMissileMaxMapLoop;

    public int[] waveNums;


    public float[] kBaseItemGenChance;
    public float[,] kAdaptiveItemChanceModifierPerRound;
    public float[,] kAdaptiveItemChanceModifierPerTotalPlayTime;

    public float kEasyFormationChance;
    public float kShuffleChance;
    public float kEnemyRankEasyMultiplier;
    public float kEnemyRankDifficultMultiplier;
    public int kEnemyFlightLowRankGenChance;

    public BRANELORFloatNumber _kItemEffectDurationDoubleStar;
    public BRANELORFloatNumber _kItemEffectDurationDoubleExp;
    public BRANELORFloatNumber _kItemEffectDurationWeaponFull;
    public BRANELORIntNumber _kItemEffectDistanceDragonRush;

    public int totalGameTime;
    static string k_total_gametime = "DEF_TOTAL_GAMETIME";

    /// <summary>
    /// Estimated leaderboard positions, snapshotted by onGameWillStart and onGameDidFinish.
    /// </summary>
    public int rankingPositionBeforeGame;
    public int rankingPositionAfterGame;

    /// <summary>
    /// High score taken at round start; isHighScoreUpdated compares new scores against it.
    /// </summary>
    int highScoreBeforeGame;



    public int lastRank;





    #endregion

    /// <summary>
    /// Starts as an empty table in Awake and is replaced wholesale by the user section of
    /// syncResult.
    /// </summary>
    Hashtable _user;
    public Hashtable User
    {
        get { return _user; }
        set { _user = value; }
    }

    public InvitationInfo invitationInfo;

    public BRANELORFloatNumber _vsBattleBaseCoinChallenger;
public BRANELORFloatNumber _vsBattleBaseCoinChallengee;

    public float VSBattleResultCoinBase_Challenger
    {
        get { return _vsBattleBaseCoinChallenger.Hidden(); }
        set { _vsBattleBaseCoinChallenger.setValue(value); }
    }

    public float VSBattleResultCoinBase_Challengee
    {
        get { return _vsBattleBaseCoinChallengee.Hidden(); }
        set { _vsBattleBaseCoinChallengee.setValue(value); }
    }



    public int newVsBattleLogCnt { get; set; }


    /// <summary>
    /// Read by the prop, skill and item-count getters as owned ids, levels and counts.
    /// ItemsEffective holds the counts read by getItemEffectiveCount.
    /// </summary>
    public Hashtable Items { get; set; }
    public Hashtable ItemsEffective { get; set; }

//
//kakao talk message templates
//
public Hashtable KakaoMsgTemplates { get; set; }

    /// <summary>
    /// Backing table for Tickets. Only the setter below also refreshes the cached count, interval
    /// and due time.
    /// </summary>
    Hashtable _tickets;
    public Hashtable Tickets
    {
        get { return _tickets; }
        // Assigning runs restoreTickets at once, so any table given here must carry count and
        // new_ticket_interval; new_ticket_after is optional.
        set
        {
            _tickets = value;
            restoreTickets();
        }
    }

    /// <summary>
    /// Local ticket count. It starts from the synced table, then changes through recharge in
    /// onNeedChargeNewTicket and through consumeTicket, without writing back to Tickets.
    /// </summary>
    int ticketCount;

    public int NewTicketInterval { get; set; }
    /// <summary>
    /// When the next ticket is due. It is DateTime.MinValue when the last synced table had no
    /// new_ticket_after.
    /// </summary>
    public DateTime NewTicketNextTime
    {
        get { return _new_ticket_next_time; }
    }

    public int TicketCount
    {
        get { return ticketCount; }
    }

 


    public Hashtable goldbar;
    public Hashtable goldbar_extra;
    public Hashtable fuel_shop;
    public Hashtable coin_shop;

    public Hashtable player_prop_upgrade_prices;
    public Hashtable player_prop_unlocks;
    public Hashtable player_prop_prices;
    public Hashtable player_prop_stats;

    public ArrayList Schools { get; set; }

    public ArrayList item_price;
    public ArrayList skills_upgrade_price;

    public Hashtable remoteNotice;

    public ArrayList sppz_chance;

    public bool isGM;

    string _gameId;
    string _round;

    public string GameId
    {
        get { return _gameId; }

        set
        {
            _gameId = value;
        }
    }

    public string Round
    {
        get { return _round; }
        set { _round = value; }
    }

    public bool allowTicket;


    public bool hasServerError;

    public int itemLowWeaponUpStep;

    public bool isGuestPlay;
    public int spinPrice;

    public bool spin_enabled;
    public bool review_reward_enabled;


    public int guestLoginMaxPlay;

    public string noticeBtnLinkUrl;
    public string noticeVer;
    public string noticeLinkBtnTitle;

    public string eula_html;

    public ArrayList invitePopUpInfo_popup = null;

    public ArrayList dailyRewardsPopup;
    public Hashtable CyronexApp;

    public Hashtable Messages;

    public Hashtable enable_ticket_present;

    public ArrayList Alarm { get; set; }
    public ArrayList PointAlarm { get; set; }



    public int FreeBombCount;


    public int spaceModePerEvery;
    public float spaceModeSpinWinningChance;
    public float spaceModeGoldStarMultiplier;
    public bool shouldEnterSpaceMode = false;

    public Hashtable cross_promotion;

    public bool windrunnerRewarded;

    public BRANELORIntNumber userScore;
    public BRANELORIntNumber userHighScore;

    /// <summary>
    /// Creates a GameObject carrying this component on first access. Unity runs Awake inside
    /// AddComponent, so the number wrappers already exist when the instance is returned.
    /// </summary>
    static GameProgressManager Instance
    {
        get
        {
            if (instance == null)
            {

                GameObject gameObject = new GameObject("GameProgressManager");
                instance = (GameProgressManager)gameObject.AddComponent(typeof(GameProgressManager));
            }
            return instance;
        }
    }

    public int getHiScore()
    {
        return userHighScore.Hidden();
    }

    public int getScore()
    {
        return userScore.Hidden();
    }

    Hashtable fighter_upgrades;

    /// <summary>
    /// True only when the info table is set and its close_ad section holds 1 for the OS string from
    /// getOS.
    /// </summary>
    public bool IsCaulySquareCloseAdEnabled
    {
        get
        {
            if (CaulySquareInfo == null)
            {
                return false;
            }
            return int.Parse((CaulySquareInfo["close_ad"] as Hashtable)[BRANELORSysUtil.getOS()] as string) == 1;
        }
    }

    public Hashtable CaulySquareInfo { get; set; }


    /// <summary>
    /// count and new_ticket_interval are read through ToString, so string or numeric values both
    /// parse, while a missing key throws. The due time is then rebuilt relative to now.
    /// </summary>
    public void restoreTickets()
    {
        ticketCount = int.Parse(Tickets["count"].ToString());
        NewTicketInterval = int.Parse(Tickets["new_ticket_interval"].ToString());

        initNextTicketChargeCount();
    }


    /// <summary>
    /// Sets the due time to now plus new_ticket_after seconds; for example, 240 puts it four
    /// minutes ahead. The ToBinary, string, ToInt64, FromBinary round trip yields the same DateTime
    /// it started from.
    /// </summary>
    void initNextTicketChargeCount()
    {
        if (Tickets != null && Tickets["new_ticket_after"] != null)
        {
            int nextSec = int.Parse(Tickets["new_ticket_after"].ToString());
            string binTicks = DateTime.Now.AddSeconds(nextSec).ToBinary().ToString();
            Int64 ticks = System.Convert.ToInt64(binTicks);
            _new_ticket_next_time = DateTime.FromBinary(ticks);
        }
        else
        {
            _new_ticket_next_time = DateTime.MinValue;
        }


    }


    /// <summary>
    /// AppConfig.kTicketMax caps recharge. At or above it no tickets accrue and the countdown is
    /// not advanced.
    /// </summary>
    public bool isTicketChargable()
    {
        return ticketCount < AppConfig.kTicketMax;
    }

    /// <summary>
    /// Runs recharge first, so a ticket that came due since the last check is counted before the
    /// decision.
    /// </summary>
    public bool isTicketConsumable()
    {
        UpdateTicket();
        return ticketCount > 0;
    }

    /// <summary>
    /// True while the count is under the cap and the due time is still ahead. False once the due
    /// time has passed, meaning a charge is owed, or when the count is at the cap.
    /// </summary>
    public bool needUpdateNewTicketChageRemaingTime()
    {
        if (isTicketChargable())
        {
            var secTotalUntilNextCharge = (_new_ticket_next_time - System.DateTime.Now).TotalSeconds;
            return secTotalUntilNextCharge >= 0;
        }
        return false;
    }


    /// <summary>
    /// Credits every full interval that has passed plus the one that just came due, and carries the
    /// leftover seconds into the next deadline. Example with interval 600 and the due time 1300 s
    /// ago: maxChargeTimes is 1300/600+1 = 3 and the leftover is 100. The count rises by 3, limited
    /// to kTicketMax, and the next ticket is due in 600-100 = 500 s.
    /// </summary>
    public void onNeedChargeNewTicket()
    {
        // The sign flip makes totalSec the seconds elapsed since the due time, positive when
        // overdue.
        double totalSec = (_new_ticket_next_time - System.DateTime.Now).TotalSeconds * -1;
        int maxChargeTimes = ((int)(totalSec / NewTicketInterval)) + 1;
        int elapsedAlreadyDelta = (int)(totalSec % NewTicketInterval);

        if (isTicketChargable())
        {
            ticketCount = Mathf.Min(AppConfig.kTicketMax, ticketCount + maxChargeTimes);

            setNewTicketChargeNextTime(elapsedAlreadyDelta);

        }
    }

    /// <summary>
    /// Subtracting the seconds already elapsed keeps recharge on the original schedule instead of
    /// restarting a full interval from this call.
    /// </summary>
    void setNewTicketChargeNextTime(int ElapsedAlreadyDelta)
    {
        _new_ticket_next_time = DateTime.Now.AddSeconds(NewTicketInterval - ElapsedAlreadyDelta);
    }

    DateTime _new_ticket_next_time;


    /// <summary>
    /// Only the middle branch does work: it credits the owed tickets when the due time has passed
    /// and the count is under the cap. While the countdown runs, or the count is full, nothing
    /// changes.
    /// </summary>
    void UpdateTicket()
    {
        if (needUpdateNewTicketChageRemaingTime())
        {
            //아직도 유효하구나
        }
        else if (!needUpdateNewTicketChageRemaingTime() && isTicketChargable())
        {
            onNeedChargeNewTicket();
        }
        else
        {
        }
    }

    /// <summary>
    /// The decrement happens only if at least one ticket remains after recharge. Every ticket label
    /// in the scene is refreshed either way, so labels also show recharged counts.
    /// </summary>
    public void consumeTicket()
    {
        if (isTicketConsumable())
        {
            ticketCount--;
        }

        foreach (UIMCS_TicketLabel lbl in FindObjectsOfType(typeof(UIMCS_TicketLabel)))
        {
            lbl.onContentsUpdated();
        }

    }

    bool _isPromoted;

    public Hashtable Event_ribbon { get; set; }

    /// <summary>
    /// Each block runs only when its key is present, so a partial response updates just those
    /// parts. The blocks are independent of each other. Within the user block, User is stored
    /// before the scores and managers that read from it.
    /// </summary>
    public void syncResult(Hashtable serverResponse)
    {
        if (serverResponse["world"] != null)
        {
            OS_World.instance.syncWorld(serverResponse["world"] as Hashtable);
            BRANELORSysUtil.p(" ** SYNC : world");
        }

        if (serverResponse["money"] != null)
        {
            KKHomeManager.instance.syncMoney(serverResponse["money"] as Hashtable);
            BRANELORSysUtil.p(" ** SYNC : money");

            if (OnMoneyUpdated != null)
            {
                OnMoneyUpdated();
            }
        }

        if (serverResponse["inventories"] != null)
        {
            OS_PlayerData.instance.syncInventories(serverResponse["inventories"] as Hashtable);
            BRANELORSysUtil.p(" ** SYNC : inventories");
        }


        // Order matters here: User is replaced first because the following lines read
        // instructor_cnt, vs_team_slot_max, allow_send_ticket, time_played, round_best_score and
        // best_score from it. A missing key among them throws before OnSyncUser fires.
        if (serverResponse["user"] != null)
        {
            GetInstance().User = serverResponse["user"] as Hashtable;

            OS_InstructorManager.instance.MaxCount = float.Parse(GetInstance().User["instructor_cnt"].ToString());
            OS_TeamSlotManager.instance.MaxCount = float.Parse(GetInstance().User["vs_team_slot_max"].ToString());

            GetInstance().allowTicket = (GetInstance().User["allow_send_ticket"].ToString().Equals("1"));
            // GM status depends only on whether the key is present, whatever its value.
            GetInstance().isGM = GetInstance().User.ContainsKey("is_gm");

            GetInstance().TotalRoundCnt = int.Parse(GetInstance().User["time_played"].ToString());

            userScore.setValue(int.Parse(User["round_best_score"].ToString()));
            userHighScore.setValue(int.Parse(User["best_score"].ToString()));


            OS_PlayerData.instance.syncPlayer(serverResponse["user"] as Hashtable);

            OS_PlayerData.instance.syncPlayerExtra(serverResponse["user"] as Hashtable);

            if (OnSyncUser != null)
            {
                OnSyncUser();
            }

            BRANELORSysUtil.p(" ** SYNC : user");
        }

        if (serverResponse["teams"] != null)
        {
            OS_TeamManager.instance.syncMyteam(serverResponse["teams"] as Hashtable);
            BRANELORSysUtil.p(" ** SYNC : teams");
        }

        if (serverResponse["tickets"] != null)
        {
            // Going through the Tickets setter re-parses count and interval and restarts the
            // charge countdown.
            Tickets = serverResponse["tickets"] as Hashtable;
            BRANELORSysUtil.p(" ** SYNC : tickets");

            if (KKHomeManager.instance)
            {
                KKHomeManager.instance.onSyncTicket();
            }
        }

        if (serverResponse["schools"] != null)
        {
            Schools = serverResponse["schools"] as ArrayList;
        }

        if (serverResponse["items"] != null)
        {
            RemoteLevelLoadManager.instance.syncItems(serverResponse["items"] as Hashtable);
        }

        if (serverResponse["stage_clear_log"] != null)
        {
            OS_PlayerStageClearLogManager.instance.syncData(serverResponse["stage_clear_log"] as ArrayList);
        }

        // Incoming alarms are appended to any already held rather than replacing them, so repeated
        // syncs grow Alarm until something else clears it.
        if (serverResponse["alarms"] != null)
        {
            if (GetInstance().Alarm == null)
            {
                GetInstance().Alarm = new ArrayList();
            }
            GetInstance().Alarm.AddRange(serverResponse["alarms"] as ArrayList);

			// The check and the call are both made on KKHomeManager.
			if( KKHomeManager.instance != null )
            KKHomeManager.instance.onGotNewAlarms();
        }

        // Handled the same append-only way as alarms.
        if (serverResponse["point_alarm"] != null)
        {
            if (GetInstance().PointAlarm == null)
            {
                GetInstance().PointAlarm = new ArrayList();
            }
            GetInstance().PointAlarm.AddRange(serverResponse["point_alarm"] as ArrayList);
        }
                
        if (serverResponse["mail_box"] != null)
        {
            if (KakaoLBManager.instance != null)
                KakaoLBManager.instance.syncMail(serverResponse["mail_box"] as ArrayList);
        }

        // Each of the four counts is read with an as-string cast, so the server must send them as
        // strings. A numeric or missing value reaches int.Parse as null and throws.
        if (serverResponse["invitations"] != null)
        {
            if (invitationInfo == null)
            {
                invitationInfo = new InvitationInfo();
            }

            invitationInfo.totalInvitationCount = int.Parse((serverResponse["invitations"] as Hashtable)["num_all_invited_users"] as string);
            invitationInfo.todayInvitationCount = int.Parse((serverResponse["invitations"] as Hashtable)["num_today_invited_users"] as string);
            invitationInfo.maxCntPerDay = int.Parse((serverResponse["invitations"] as Hashtable)["invitation_max_cnt_per_day"] as string);
            invitationInfo.retryPeriod = int.Parse((serverResponse["invitations"] as Hashtable)["invitation_retry_period"] as string);


            if (OnInvitationInfoUpdated != null)
            {
                OnInvitationInfoUpdated(invitationInfo);
            }

        }
    }



    /// <summary>
    /// 60 × 3 = 180.
    /// </summary>
    public float mailboxPollInterval = 60f * 3f;





    /// <summary>
    /// Returns 0 when total_playtime is absent; otherwise its string form is parsed as a float.
    /// </summary>
    public float getTotalPlayTime()
    {
        if (User["total_playtime"] != null)
        {
            return float.Parse(User["total_playtime"].ToString());
        }

        return 0;
    }

    /// <summary>
    /// The BRANELOR number wrappers must exist before any sync or property access, since their accessors
    /// dereference them.
    /// </summary>
    void Awake()
    {
        // Keeps this object across scene loads so the cached server tables survive scene changes.
        DontDestroyOnLoad(this);

        // An empty User table lets lookups such as getTotalPlayTime run before the first user
        // sync.
        _user = new Hashtable();

        userScore = new BRANELORIntNumber();
        print(" *********************************");
        print(userScore.ToString());
        userHighScore = new BRANELORIntNumber();


        __reputationLevelScore = new BRANELORIntNumber();

        _kItemEffectDurationDoubleStar = new BRANELORFloatNumber();
        _kItemEffectDurationDoubleExp = new BRANELORFloatNumber();
        _kItemEffectDurationWeaponFull = new BRANELORFloatNumber();
        _kItemEffectDistanceDragonRush = new BRANELORIntNumber();

        _vsBattleBaseCoinChallenger = new BRANELORFloatNumber();
        _vsBattleBaseCoinChallengee = new BRANELORFloatNumber();
    }


    string getWeaponLevelKey(int activeFighterIndex)
    {
        return s_getWeaponLevelKey(activeFighterIndex);
    }

    /// <summary>
    /// The key is the weapon-levels prefix plus a two-digit index. For example, fighter 3 gives
    /// DEF_WEAPON_LEVELS_03 and fighter 12 gives DEF_WEAPON_LEVELS_12.
    /// </summary>
    public static string s_getWeaponLevelKey(int activeFighterIndex)
    {

        return k_weapon_levels + "_" + activeFighterIndex.ToString("00");

    }



    static string k_active_pet_index = "DEF_ACTIVE_PET_INDEX";
    static string k_active_pet_level = "DEF_PET_LEVEL";

    string getPetLevelKey(int activePetIndex)
    {
        return s_getPetLevelKey(activePetIndex);
    }

    /// <summary>
    /// Same two-digit pattern as the weapon key: pet 7 gives DEF_PET_LEVEL_07.
    /// </summary>
    public static string s_getPetLevelKey(int activePetIndex)
    {

        return k_active_pet_level + "_" + activePetIndex.ToString("00");

    }

    public static GameProgressManager GetInstance()
    {
        return Instance;
    }

    void testProgress()
    {
    }


    static string kTotalRoundCnt = "DEF_TOTAL_ROUND_CNT";

    public int TotalRoundCnt { get; set; }


    public int TotalPlayedTime { get; set; }

    #region >>>> Tutorial


    /// <summary>
    /// Stores 1 or 0 under one PlayerPrefs key and saves immediately, so the flag is on disk
    /// without waiting for a later save.
    /// </summary>
    public void setTutorialCompleted(bool complete)
    {
        if (complete)
        {
            PlayerPrefs.SetInt("DF_TUTORIAL_COMPLETE", 1);
            PlayerPrefs.Save();

        }
        else
        {
            PlayerPrefs.SetInt("DF_TUTORIAL_COMPLETE", 0);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// A key never written reads as 0, so a fresh install counts as not completed.
    /// </summary>
    public bool isTutorialCompleted()
    {
        int val = PlayerPrefs.GetInt("DF_TUTORIAL_COMPLETE", 0);
        return val == 1;
    }
    #endregion




    public enum PLAYER_PROP
    {
        chars,
        units
    }

    /// <summary>
    /// none is an alias of not_defined, so the two compare equal.
    /// </summary>
    public enum PRICE_TYPE
    {
        not_defined,
        coins,
        bills, none = not_defined
    }





    /// <summary>
    /// Full means the owned level equals the number of price steps. An unowned prop reads as level
    /// 1, so a prop with one step counts as full even before purchase.
    /// </summary>
    public bool isPlayerPropLevelFullByIndex(PLAYER_PROP prop, int index)
    {
        return getPlayerPropLevelByIndex(prop, index) == getPlayerPropMaxLevel(prop, index);
    }

    /// <summary>
    /// Max level is the length of that entry's price list, found under the prop name plus
    /// _upgrade_price, such as chars_upgrade_price.
    /// </summary>
    public int getPlayerPropMaxLevel(PLAYER_PROP prop, int index)
    {
        int maxLevel = ((((player_prop_upgrade_prices[prop.ToString() + "_upgrade_price"] as ArrayList)[index] as Hashtable)["price"] as ArrayList).Count);
        return maxLevel;
    }

    public string getPlayerPropName(PLAYER_PROP prop, int index)
    {
        return TextManager.GetText(prop.ToString() + "_NAME_" + index.ToString("00"));
    }

    public string getPlayerPropDescription(PLAYER_PROP prop, int index)
    {
        return TextManager.GetText(prop.ToString() + "_DESCRIPTION_" + index.ToString("00"));
    }

    public EXTRA_SKILL_TYPE getPlayerPropExtraSkillType(PLAYER_PROP prop, int index)
    {
        ArrayList list = player_prop_upgrade_prices[prop.ToString() + "_upgrade_price"] as ArrayList;
        if (list != null)
        {
            string type = (list[index] as Hashtable)["extra_skill_type"] as string;
            return (EXTRA_SKILL_TYPE)System.Enum.Parse(typeof(EXTRA_SKILL_TYPE), type);
        }

        return EXTRA_SKILL_TYPE.none;
    }

    /// <summary>
    /// A positive value fills the ## placeholder in the type's localized text; for example, value
    /// 15 turns +##% into +15%. Zero or negative falls back to the none text.
    /// </summary>
    public string getPlayerPropExtraSkillTitle(PLAYER_PROP prop, int index, int level)
    {
        int value = getPlayerPropExtraSkillValue(prop, index, level);
        EXTRA_SKILL_TYPE type = getPlayerPropExtraSkillType(prop, index);

        if (value > 0)
        {
            return TextManager.GetText("EXTRA_SKILL_TYPE_" + type.ToString()).Replace("##", value.ToString());
        }

        return TextManager.GetText("EXTRA_SKILL_TYPE_none");
    }

    /// <summary>
    /// Level is clamped to 1..max and then used as a 1-based index. With five steps, level 7 reads
    /// entry 4 and level 0 reads entry 0.
    /// </summary>
    public int getPlayerPropExtraSkillValue(PLAYER_PROP prop, int index, int level)
    {
        level = Mathf.Clamp(level, 1, getPlayerPropMaxLevel(prop, index));

        ArrayList list = player_prop_upgrade_prices[prop.ToString() + "_upgrade_price"] as ArrayList;
        if (list != null)
        {
            int value = int.Parse((((list[index] as Hashtable)["extra_skill_value"] as ArrayList)[level - 1]).ToString());
            return value;
        }

        return 0;
    }

    /// <summary>
    /// Reads selected_chars or selected_units from Items; the entry must exist there.
    /// </summary>
    public int getPlayerPropSelectedIndex(PLAYER_PROP prop)
    {
        return int.Parse(Items["selected_" + prop.ToString()].ToString());
    }

    /// <summary>
    /// Items holds the owned ids under the prop name, with their levels at matching positions under
    /// the prop name plus _levels. Example: chars [0,3] with chars_levels [2,4] gives level 4 for
    /// index 3. An id that is not owned, or a missing level list, yields 1.
    /// </summary>
    public int getPlayerPropLevelByIndex(PLAYER_PROP prop, int index)
    {
        ArrayList idList = Items[prop.ToString()] as ArrayList;

        for (int i = 0; i < idList.Count; i++)
        {
            int id = int.Parse(idList[i].ToString());

            if (id == index)
            {
                ArrayList levelList = Items[prop.ToString() + "_levels"] as ArrayList;
                if (levelList != null)
                {
                    return int.Parse(levelList[i].ToString());
                }
                return 1;
            }
        }

        return 1;
    }

    /// <summary>
    /// Stat tables are keyed by prop name, then by stat key, each holding a list indexed by prop
    /// index.
    /// </summary>
    public int getPlayerPropStat(PLAYER_PROP prop, string key, int index)
    {
        ArrayList list = (player_prop_stats[prop.ToString()] as Hashtable)[key] as ArrayList;
        return int.Parse(list[index].ToString());
    }

    /// <summary>
    /// Checks ownership against the same id list getPlayerPropLevelByIndex uses, comparing ids as
    /// parsed ints.
    /// </summary>
    public bool isPlayerPropAvailbleByIndex(PLAYER_PROP prop, int index)
    {
        ArrayList idList = Items[prop.ToString()] as ArrayList;

        for (int i = 0; i < idList.Count; i++)
        {
            int id = int.Parse(idList[i].ToString());

            if (id == index)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The judgment itself belongs to GameStatManager, which receives the parsed condition and its
    /// threshold.
    /// </summary>
    public bool isPlayerPropUnlockedByIndex(PLAYER_PROP prop, int index)
    {
        UNLOCK_CONDITION condition = getPlayerPropUnlockConditionByIndex(prop, index);
        int value = getPlayerPropUnlockValueByIndex(prop, index);

        return GameStatManager.instance.isUnlocked(condition, value);
    }

    /// <summary>
    /// Defaults to 0 when nothing has been stored yet.
    /// </summary>
    public int localLevelVer()
    {
        return SecuredPlayerPrefs.GetInt(k_local_level_ver, 0);
    }

    public void setLocalLevelVer(int val)
    {
        SecuredPlayerPrefs.SetInt(k_local_level_ver, val);
        SecuredPlayerPrefs.Save();
    }


    public void onGameOver()
    {
        print("onGameOver");

    }


    /// <summary>
    /// A stored value of zero or less is replaced with 10 and the key is read again, so callers get
    /// a positive number. An absent key also yields 10.
    /// </summary>
    public int getStarNumConsistencyPerRank()
    {
        int val = SecuredPlayerPrefs.GetInt(k_star_consistency_per_rank, 10);
        if (val <= 0)
        {
            setStarNumConsistencyPerRank(10);
        }
        return SecuredPlayerPrefs.GetInt(k_star_consistency_per_rank, 10);
    }

    static string k_star_consistency_per_rank = "DEF_STAR_CONSISTENCY_PER_RANK";

    public void setStarNumConsistencyPerRank(int val)
    {
        SecuredPlayerPrefs.SetInt(k_star_consistency_per_rank, val);
        SecuredPlayerPrefs.Save();
    }

    /// <summary>
    /// Adds the delta to the persisted total and mirrors the sum into totalGameTime; for example, a
    /// stored 120 with delta 45 becomes 165 in both.
    /// </summary>
    public void setAddTotalGameTime(int gametimeDeltaInSeconds)
    {

        int cur = SecuredPlayerPrefs.GetInt(k_total_gametime, 0);
        cur += gametimeDeltaInSeconds;
        SecuredPlayerPrefs.SetInt(k_total_gametime, cur);
        SecuredPlayerPrefs.Save();

        totalGameTime = cur;
    }



    public int rankigChangedDelta;

    /// <summary>
    /// The coin shop holds parallel lists keyed by field, so product n has its price at
    /// price_in_bills[n] and its quantity at qty[n]. A missing shop table gives 0.
    /// </summary>
    public int getCoinShop_Price(int n)
    {
        if (coinShopArray("price_in_bills") != null)
        {
            return int.Parse(coinShopArray("price_in_bills")[n] as string);
        }
        else
        {
            return 0;
        }
    }

    public int getCoinShop_Qty(int n)
    {
        if (coinShopArray("qty") != null)
        {
            return int.Parse(coinShopArray("qty")[n] as string);
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// The fuel shop uses the same parallel-list layout as the coin shop.
    /// </summary>
    public int getFuelShop_Price(int n)
    {
        if (fuelShopArray("price_in_bills") != null)
        {
            return int.Parse(fuelShopArray("price_in_bills")[n] as string);
        }
        else
        {
            return 0;
        }
    }

    public int getFuelShop_Qty(int n)
    {
        if (fuelShopArray("qty") != null)
        {
            return int.Parse(fuelShopArray("qty")[n] as string);
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Gold bar lists sit under the section gbArray picks, and this returns null when no gold bar
    /// table is set.
    /// </summary>
    public string getGoldBar_ProductKey(int n)
    {
        if (gbArray("key") != null)
        {
            return gbArray("key")[n] as string;
        }
        else
        {
            return null;
        }
    }


    /// <summary>
    /// Needs goldbar to be set, since the key list's Count is read without a null check.
    /// </summary>
    public string[] getGoldBar_ProductKeys()
    {
        string[] strs = new string[gbArray("key").Count];
        for (int i = 0; i < gbArray("key").Count; i++)
        {
            strs[i] = getGoldBar_ProductKey(i);
        }

        return strs;
    }

    public int getGoldBar_Qty(int n)
    {
        if (gbArray("qty") != null)
        {
            return int.Parse(gbArray("qty")[n] as string);
        }
        else
        {
            return 0;
        }
    }

    public int getGoldBar_EventQty(int n)
    {
        if (gbArray("event_qty") != null)
        {
            return int.Parse(gbArray("event_qty")[n] as string);
        }
        else
        {
            return 0;
        }
    }

    public string getGoldBar_Price(int n)
    {
        if (gbArray("price") != null)
        {
            return gbArray("price")[n] as string;
        }
        else
        {
            return null;
        }
    }

    public string getGoldBar_Currency(int n)
    {
        if (gbArray("currency") != null)
        {
            return gbArray("currency")[n] as string;
        }
        else
        {
            return null;
        }
    }

    public string getGoldBar_ReportPrice(int n)
    {

        if (gbArray("report_price") != null)
        {
            return gbArray("report_price")[n] as string;
        }
        else
        {
            return null;
        }
    }



    /// <summary>
    /// Reads the field's list from the android section of the gold bar table, whatever OS is
    /// running. The field lists hold one entry per product at matching positions.
    /// </summary>
    ArrayList gbArray(string ikey)
    {
        string platform = "android";
        if (goldbar != null)
        {
            ArrayList array = (GetInstance().goldbar[platform] as Hashtable)[ikey] as ArrayList;
            return array;
        }
        else
        {
            return null;
        }
    }

    ArrayList fuelShopArray(string ikey)
    {

        if (fuel_shop != null)
        {
            ArrayList array = GetInstance().fuel_shop[ikey] as ArrayList;
            return array;
        }
        else
        {
            return null;
        }
    }

    ArrayList coinShopArray(string ikey)
    {

        if (coin_shop != null)
        {
            ArrayList array = GetInstance().coin_shop[ikey] as ArrayList;
            return array;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Presence is tested on qty but the count comes from key, so both lists are taken to have one
    /// entry per product.
    /// </summary>
    public int getGoldBarProductCnt()
    {
        if (gbArray("qty") != null)
        {
            return gbArray("key").Count;
        }
        else
        {
            return 0;
        }
    }

    public int getFuelShopProductCnt()
    {
        if (fuelShopArray("qty") != null)
        {
            return fuelShopArray("qty").Count;
        }
        else
        {
            return 0;
        }
    }

    public int getCoinShopProductCnt()
    {
        if (coinShopArray("qty") != null)
        {
            return coinShopArray("qty").Count;
        }
        else
        {
            return 0;
        }
    }


    /// <summary>
    /// A missing unlock table returns not_defined, as does any type string without a branch here,
    /// including has_pet and has_pet_level.
    /// </summary>
    public UNLOCK_CONDITION getPlayerPropUnlockConditionByIndex(PLAYER_PROP prop, int n)
    {
        ArrayList array = player_prop_unlocks[prop.ToString() + "_unlock"] as ArrayList;
        if (array != null)
        {
            string str = (array[n] as Hashtable)["type"] as string;

            if (str.Equals("total_playtime"))
            {
                return UNLOCK_CONDITION.total_playtime;
            }
            else if (str.Equals("has_char"))
            {
                return UNLOCK_CONDITION.has_char;
            }
            else if (str.Equals("has_char_level"))
            {
                return UNLOCK_CONDITION.has_char_level;
            }
            else if (str.Equals("exp"))
            {
                return UNLOCK_CONDITION.exp;
            }
            else if (str.Equals("invite"))
            {
                return UNLOCK_CONDITION.invite;
            }
            else if (str.Equals("highscore"))
            {
                return UNLOCK_CONDITION.highscore;
            }
            else if (str.Equals("none"))
            {
                return UNLOCK_CONDITION.none;
            }


        }

        return UNLOCK_CONDITION.not_defined;

    }

    /// <summary>
    /// Unlock values must be strings in the table; the number is the threshold paired with the
    /// condition.
    /// </summary>
    public int getPlayerPropUnlockValueByIndex(PLAYER_PROP prop, int n)
    {
        ArrayList array = player_prop_unlocks[prop.ToString() + "_unlock"] as ArrayList;
        if (array != null)
        {
            string value = (array[n] as Hashtable)["value"] as string;
            return int.Parse(value);
        }

        return 0;
    }


    public int getPlayerPropCount(PLAYER_PROP prop)
    {
        ArrayList array = player_prop_prices[prop.ToString() + "_price"] as ArrayList;
        if (array != null)
        {
            return array.Count;
        }

        return 0;
    }

    /// <summary>
    /// Returns -1 when the entry has no price in the requested currency. Returns 0 when the price
    /// table is missing or the type is neither coins nor bills.
    /// </summary>
    public int getPlayerPropPriceByIndex(PLAYER_PROP prop, int index, PRICE_TYPE prty)
    {
        ArrayList array = player_prop_prices[prop.ToString() + "_price"] as ArrayList;
        if (array != null)
        {
            if (prty == PRICE_TYPE.coins)
            {
                string value = (array[index] as Hashtable)["coins"] as string;
                if (value != null)
                {
                    return int.Parse(value);
                }
                else
                {
                    return -1;
                }

            }
            else if (prty == PRICE_TYPE.bills)
            {
                string value = (array[index] as Hashtable)["bills"] as string;
                if (value != null)
                {
                    return int.Parse(value);
                }
                else
                {
                    return -1;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Gives the localized currency name followed by the number; for example, 300 coins gives the
    /// coin name text with 300 appended. Any other type gets the unknown-price text.
    /// </summary>
    public string getPriceText(int price, PRICE_TYPE prty)
    {
        if (prty == PRICE_TYPE.bills)
        {
            return TextManager.GetText("_BILL_NAME_") + price;
        }
        else if (prty == PRICE_TYPE.coins)
        {
            return TextManager.GetText("_COIN_NAME_") + price;
        }
        return TextManager.GetText("_PRICE_UNKOWN_");
    }

    public PRICE_TYPE getPlayerPropUpgradePriceTypeByIndex(PLAYER_PROP prop, int index)
    {
        ArrayList array = player_prop_upgrade_prices[prop.ToString() + "_upgrade_price"] as ArrayList;

        if (array != null)
        {
            string value = (array[index] as Hashtable)["type"] as string;

            if (value.Equals("bills"))
            {
                return PRICE_TYPE.bills;
            }
            else if (value.Equals("coins"))
            {
                return PRICE_TYPE.coins;
            }
        }

        return PRICE_TYPE.not_defined;
    }

    /// <summary>
    /// nextLevel is 1-based: upgrading to level 2 reads price[1].
    /// </summary>
    public int getPlayerPropUpgradePriceByIndex(PLAYER_PROP prop, int index, int nextLevel)
    {
        ArrayList array = player_prop_upgrade_prices[prop.ToString() + "_upgrade_price"] as ArrayList;

        if (array != null)
        {
            string value = (((array[index] as Hashtable)["price"] as ArrayList)[nextLevel - 1]).ToString();
            return int.Parse(value);
        }

        return 0;
    }

    public void onPrepareGame()
    {
    }

    /// <summary>
    /// Snapshots the ranking estimate, player level and high score before a round. onGameDidFinish,
    /// isPromoted and isHighScoreUpdated compare against these snapshots.
    /// </summary>
    public void onGameWillStart()
    {
        print("onGameWillStart");

        isRankigPosChanged = false;
        rankigChangedDelta = 0;
        rankingPositionBeforeGame = BRANELORLeaderboard.instance.getEstimationRankingPosition(GetInstance().getScore());

        _isPromoted = false;
        lastRank = OS_Player.instance.level;
        highScoreBeforeGame = GetInstance().getHiScore();
    }

    /// <summary>
    /// A lower position number is a better rank. Before 12 and after 8 gives changed true and delta
    /// 4; a drop to 15 gives changed false and delta -3.
    /// </summary>
    public void onGameDidFinish()
    {

        print("onGameDidFinish");

        rankingPositionAfterGame = BRANELORLeaderboard.instance.getEstimationRankingPosition(GetInstance().getScore());

        isRankigPosChanged = rankingPositionAfterGame < rankingPositionBeforeGame;
        rankigChangedDelta = rankingPositionBeforeGame - rankingPositionAfterGame;
    }

    public bool isRankigPosChanged;


    public bool isRankingPositionChanged()
    {
        return isRankigPosChanged;
    }

    public bool isHighScoreUpdated(int newScore)
    {
        return newScore > highScoreBeforeGame;
    }

    public int getRankingChangedDelta()
    {
        return rankigChangedDelta;
    }

    /// <summary>
    /// Compares the level saved at game start with the player's current level.
    /// </summary>
    public bool isPromoted()
    {
        return lastRank < OS_Player.instance.level;
    }

    /// <summary>
    /// Items and skills each keep a type field per entry. Any other shop item type, a missing list
    /// or an entry that is not a table gives not_defined.
    /// </summary>
    public PRICE_TYPE getItemPriceType(UIMCS_CellShopItem.SHOP_ITEM_TYPE itemType, int index)
    {
        if (itemType == UIMCS_CellShopItem.SHOP_ITEM_TYPE.items)
        {
            if (item_price != null && item_price[index] is Hashtable)
            {
                string val = (item_price[index] as Hashtable)["type"] as string;
                if (val.Equals("bills"))
                {
                    return PRICE_TYPE.bills;
                }
                else if (val.Equals("coins"))
                {
                    return PRICE_TYPE.coins;
                }
            }
        }
        else if (itemType == UIMCS_CellShopItem.SHOP_ITEM_TYPE.skills)
        {
            if (skills_upgrade_price != null && skills_upgrade_price[index] is Hashtable)
            {
                string val = (skills_upgrade_price[index] as Hashtable)["type"] as string;
                if (val.Equals("bills"))
                {
                    return PRICE_TYPE.bills;
                }
                else if (val.Equals("coins"))
                {
                    return PRICE_TYPE.coins;
                }
            }
        }
        return PRICE_TYPE.not_defined;
    }

    public int getItemPrice(int index)
    {
        if (item_price != null && item_price[index] is Hashtable)
        {
            string val = (item_price[index] as Hashtable)["price"].ToString();
            return int.Parse(val);
        }

        return 0;
    }


    /// <summary>
    /// Item indexes 0 and 1 are the ones getGameSkillEffective checks for active effects.
    /// </summary>
    public List<int> getItemsEffective()
    {
        return  new List<int> { 0, 1 };
    }



    /// <summary>
    /// level is 1-based into the skill's price list.
    /// </summary>
    public int getSkillUpgradePrice(int index, int level)
    {
        if (skills_upgrade_price[index] is Hashtable)
        {
            return int.Parse(((skills_upgrade_price[index] as Hashtable)["price"] as ArrayList)[level - 1].ToString());
        }
        return 0;
    }

    public int getSkillLevel(int index)
    {
        return int.Parse((Items["skills_levels"] as ArrayList)[index].ToString());
    }


    /// <summary>
    /// Maps the index to an item code through BRANELORServerUtil and returns its count. Returns 0
    /// when Items or that entry is missing.
    /// </summary>
    public int getItemCount(int index)
    {
        string item_id = BRANELORServerUtil.instance.getItemCode(index);
        print("item_id getItemCount" + item_id);

        if (Items != null && Items[item_id] != null)
        {
            return int.Parse(Items[item_id].ToString());
        }

        return 0;
    }



    public int getItemEffectiveCount(int index)
    {
        string item_id = BRANELORServerUtil.instance.getItemCode(index);
        print("item_id getItemEffectiveCount" + item_id);

        if (ItemsEffective != null && ItemsEffective[item_id] != null)
        {
            return int.Parse(ItemsEffective[item_id].ToString());
        }

        return 0;
    }



    /// <summary>
    /// Number of steps in the price list, or 1 when the entry is not a table.
    /// </summary>
    public int getSkillMaxLevel(int index)
    {
        if (skills_upgrade_price[index] is Hashtable)
        {
            return (((skills_upgrade_price[index] as Hashtable)["price"] as ArrayList).Count);
        }

        return 1;
    }

    public bool isSkillFullyUpgraded(int index)
    {
        return getSkillLevel(index) >= getSkillMaxLevel(index);
    }


    /// <summary>
    /// Uses the same Enum.Parse rule as the prop skill type, and returns none when the entry is not
    /// a table.
    /// </summary>
    public EXTRA_SKILL_TYPE getSkillType(int index)
    {
        Hashtable hash = skills_upgrade_price[index] as Hashtable;
        if (hash != null)
        {
            string type = hash["extra_skill_type"] as string;
            return (EXTRA_SKILL_TYPE)System.Enum.Parse(typeof(EXTRA_SKILL_TYPE), type);
        }

        return EXTRA_SKILL_TYPE.none;
    }

    /// <summary>
    /// The current level is raised to at least 1 and used 1-based, so levels 0 and 1 both read the
    /// first value.
    /// </summary>
    public int getSkillValue(int index)
    {
        int level = getSkillLevel(index);
        if (level < 1) level = 1;

        Hashtable hash = skills_upgrade_price[index] as Hashtable;
        if (hash != null)
        {
            int value = int.Parse(((hash["extra_skill_value"] as ArrayList)[level - 1]).ToString());
            return value;
        }

        return 0;
    }

    /// <summary>
    /// Same lookup one level ahead: at level 2 it reads entry 2, the value for level 3.
    /// </summary>
    public int getNextSkillValue(int index)
    {
        int level = getSkillLevel(index) + 1;
        if (level < 1) level = 1;

        Hashtable hash = skills_upgrade_price[index] as Hashtable;
        if (hash != null)
        {
            int value = int.Parse(((hash["extra_skill_value"] as ArrayList)[level - 1]).ToString());
            return value;
        }

        return 0;
    }



    public EXTRA_SKILL_TYPE getItemSkillType(int index)
    {
        Hashtable hash = item_price[index] as Hashtable;
        if (hash != null)
        {
            string type = hash["extra_skill_type"] as string;
            return (EXTRA_SKILL_TYPE)System.Enum.Parse(typeof(EXTRA_SKILL_TYPE), type);
        }

        return EXTRA_SKILL_TYPE.none;
    }

    /// <summary>
    /// Items carry a single string value, not a per-level list as skills do.
    /// </summary>
    public int getItemSkillValue(int index)
    {
        Hashtable hash = item_price[index] as Hashtable;
        if (hash != null)
        {
            int value = int.Parse(hash["extra_skill_value"] as string);
            return value;
        }

        return 0;
    }

    /// <summary>
    /// Gathers active bonus effects in a fixed order. First comes one for the selected character at
    /// its owned level, then one per skill entry at its current level. Last comes one per effective
    /// item index whose effective count is above zero.
    /// </summary>
    public List<DorroRixSkill> getGameSkillEffective()
    {
        // chars
        List<DorroRixSkill> list = new List<DorroRixSkill>();

        int charIndex = GetInstance().getPlayerPropSelectedIndex(PLAYER_PROP.chars);
        int charLevel = GetInstance().getPlayerPropLevelByIndex(PLAYER_PROP.chars, charIndex);

        EXTRA_SKILL_TYPE charType = GetInstance().getPlayerPropExtraSkillType(PLAYER_PROP.chars, charIndex);
        int charValue = GetInstance().getPlayerPropExtraSkillValue(PLAYER_PROP.chars, charIndex, charLevel);

        list.Add(new DorroRixSkill(charType, charValue));


        // skills
        for (int i = 0; i < GetInstance().skills_upgrade_price.Count; i++)
        {
            {
                EXTRA_SKILL_TYPE type = GetInstance().getSkillType(i);
                int value = GetInstance().getSkillValue(i);

                list.Add(new DorroRixSkill(type, value));
            }
        }

        // items
        foreach (int i in GetInstance().getItemsEffective())
        {
            if (GetInstance().getItemEffectiveCount(i) > 0)
            {
                EXTRA_SKILL_TYPE type = GetInstance().getItemSkillType(i);
                int value = GetInstance().getItemSkillValue(i);

                list.Add(new DorroRixSkill(type, value));
            }
        }
        return list;
    }


    /// <summary>
    /// Equip flags are stored per item tag name under this prefix, with 1 for equipped and 0 for
    /// unequipped.
    /// </summary>
    static string k_item_pref = "DEF_ITEM_PREF_";
    int getItemPref(string itemId)
    {
        string key = k_item_pref + itemId;
        return SecuredPlayerPrefs.GetInt(key, 0);
    }
    void setItemPref(string itemId, int val)
    {
        string key = k_item_pref + itemId;
        SecuredPlayerPrefs.SetInt(key, val);
        SecuredPlayerPrefs.Save();
    }
    public bool isItemEquipped(EquipTag.ITEM_TAG itemTag)
    {
        return getItemPref(itemTag.ToString()) > 0;
    }


    public void setItemEquip(EquipTag.ITEM_TAG itemTag)
    {
        setItemPref(itemTag.ToString(), 1);
    }

    public void setItemUnequip(EquipTag.ITEM_TAG itemTag)
    {
        setItemPref(itemTag.ToString(), 0);
    }


    static string kNotice_def_key = "DF_NOTICE_";

    /// <summary>
    /// Returns the first notice, in server order, whose id has not been marked read. Nothing is
    /// offered before remoteNotice arrives or while isLivedVersion is false.
    /// </summary>
    public string getNextNoticeId()
    {
        if (remoteNotice == null)
        {
            return null;
        }
        if (GetInstance().isLivedVersion() == false)
        {
            if (AppConfig.isSandBox)
            {
                print(">>>>>>>>>>>>>>>>>>>>>     not lived: getNextNoticeId null");
            }
            return null;
        }

        ArrayList ar = remoteNotice["notice"] as ArrayList;
        for (int i = 0; i < ar.Count; i++)
        {
            Hashtable hash = ar[i] as Hashtable;
            string id = hash["id"].ToString();
            if (shouldShowNotice(id))
            {
                return id;
            }
        }

        return null;
    }




    /// <summary>
    /// Subject to the same remoteNotice and isLivedVersion gates as getNextNoticeId, then matches
    /// ids by their string form.
    /// </summary>
    public Hashtable getNoticeByNoticeId(string noticeId)
    {
        if (remoteNotice == null)
        {
            return null;
        }

        if (GetInstance().isLivedVersion() == false)
        {
            if (AppConfig.isSandBox)
            {
                print(">>>>>>>>>>>>>>>>>>>>>     not lived: getNextNoticeId null");
            }
            return null;
        }

        ArrayList ar = remoteNotice["notice"] as ArrayList;
        for (int i = 0; i < ar.Count; i++)
        {
            Hashtable hash = ar[i] as Hashtable;
            if (hash["id"].ToString().Equals(noticeId))
            {
                return hash;
            }
        }

        return null;
    }

    /// <summary>
    /// Storing 1 under the notice prefix plus the id makes shouldShowNotice false for that notice
    /// from then on.
    /// </summary>
    public void setReadNotice(string notice_id)
    {
        SecuredPlayerPrefs.SetInt(kNotice_def_key + notice_id, 1);
        SecuredPlayerPrefs.Save();
    }

    public bool shouldShowNotice(string notice_id)
    {
        return SecuredPlayerPrefs.GetInt(kNotice_def_key + notice_id, 0) == 0;
    }

    public bool hasNotice()
    {
        string noticeId = GetInstance().getNextNoticeId();
        return noticeId != null;
    }

    /*
     * 국가/버전 적중으로 노출여부 확인 : 초대보상 노출팝업 
     * */
    public bool shouldShowInviteRewardInfo()
    {
        return RemoteLevelLoadManager.instance.Invitation_reward_enabled && isLivedVersion();
    }

    //현재 앱 버전 <= 배포/라이브 버전
    public bool isLivedVersion()
    {
        // Versions are compared as strings, so the result follows character order; for example,
        // 1.2.0 against a live 1.3.0 gives true. The api tail is appended before comparing. A
        // missing platform entry leaves livedVersion null, which compares as smaller, giving
        // false.
        if (remoteNotice == null)
        {
            return false;
        }

        Hashtable hash = remoteNotice["current_client_version"] as Hashtable;
        string plat = BRANELORSysUtil.getOS();
        string livedVersion = hash[plat] as string;
        string thisAppVersion = OS_ClientVersion.instance.ClientVersion + BRANELORServerUtil.instance.get_api_tail();

        BRANELORSysUtil.p("thisAppVersion:" + thisAppVersion + " livedVersion:" + livedVersion);
        return thisAppVersion.CompareTo(livedVersion) <= 0;
    }


    /// <summary>
    /// cross promotion
    /// </summary>
    /// <returns></returns>
    public bool needOpenCrossPromotionOnGameExit()
    {
        // Any game_exit value other than "0" turns this on.
        if (cross_promotion == null)
        {
            return false;
        }
        return !cross_promotion["game_exit"].ToString().Equals("0");
    }

    public bool needOpenCrossPromotionWindrunner()
    {
        if (cross_promotion == null)
        {
            return false;
        }
        return !cross_promotion["wind_runner"].ToString().Equals("0");
    }



    /// <summary>
    /// Keeps one upgrade list per fighter under STAT_UPGRADE_ plus the index, replacing any earlier
    /// list.
    /// </summary>
    public void setStatUpgrades(int fighterIndex, ArrayList upgrades)
    {

        if (fighter_upgrades == null)
        {
            fighter_upgrades = new Hashtable();
        }

        string hkey = "STAT_UPGRADE_" + fighterIndex.ToString();
        if (!fighter_upgrades.ContainsKey(hkey))
        {
            fighter_upgrades.Add(hkey, upgrades);
        }
        else
        {
            fighter_upgrades[hkey] = upgrades;
        }
    }

    /// <summary>
    /// Returns null when no list was stored for that fighter.
    /// </summary>
    public ArrayList getStatUpgradesForFighter(int fighterIndex)
    {

        if (fighter_upgrades == null)
        {
            fighter_upgrades = new Hashtable();
        }

        string hkey = "STAT_UPGRADE_" + fighterIndex.ToString();
        return fighter_upgrades[hkey] as ArrayList;
    }

    public bool hasSchool()
    {
        bool b = Schools != null && Schools.Count > 0;
        return b;
    }

    public bool shouldOpenSchoolSelectWindow()
    {
        return false;
    }
}
