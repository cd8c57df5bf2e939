/*
 * Holds the player's team of commanders and stacked units, plus an optional VS opponent, as a
 * scene-wide singleton reached through instance. Add and remove calls edit my_team, set needSave
 * and raise OnTeamChanged. Before adding anything, they check the team size against
 * OS_TeamSlotManager.instance.maxCount and may show a dialog instead. syncMyTeamToServerIfNeeded
 * later uploads the whole team as JSON in one request and passes the reply to GameProgressManager.
 * syncMyteam and syncOpponent rebuild my_team or the opponent's team from decoded server tables,
 * and the setStartMode methods choose the mode the next game starts in.
 */
using UnityEngine;
using System.Collections;
using Owl.Converter;

using System.Collections.Generic;
public class OS_TeamManager : MonoBehaviour {

    public enum GAME_MODE {story, vs, survival, run}
    /// <summary>
    /// Starts as story, the enum's first value, until a setStartMode method changes it.
    /// </summary>
    public GAME_MODE gameMode;
    public bool isRevenge;

    /// <summary>
    /// Opponent for VS mode: created on demand by syncOpponent and set to null by every
    /// setStartMode method except setStartModeVS.
    /// </summary>
    public OS_VSOther other;
    public OS_Team my_team;

    public enum MEMBER_TYPE{commander, unit};

    /// <summary>
    /// Assigned in Awake, so other scripts can use it only after this component has awoken; a later
    /// instance replaces an earlier one.
    /// </summary>
    public static OS_TeamManager instance;

    /// <summary>
    /// Raised after each add or remove, even when removeCommander finds nothing or coAddCommander
    /// finds the commander already present; not raised by syncMyteam or when an add is refused for
    /// lack of slots.
    /// </summary>
    public static event System.Action OnTeamChanged;
    
    /// <summary>
    /// Set by every add or remove and cleared by coSyncMyTeam when it sends a request, so edits are batched
    /// into one upload.
    /// </summary>
    public bool needSave;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
    }

	/// <summary>
	/// Does nothing while needSave is false, so repeated calls without edits send no request.
	/// </summary>
	public void syncMyTeamToServerIfNeeded()
    {
        print("syncMyTeamToServerIfNeeded");
        if (needSave)
        {
            print("save...");
            StartCoroutine(coSyncMyTeam());
        }
    }

    private IEnumerator coSyncMyTeam()
    {
        // The team is serialized before needSave is cleared, so the request carries the team as it
        // stands now; any edit made while the request is in flight sets needSave again and is sent
        // by the next sync.
        string my_team_str = my_team.ToString();
        needSave = false;
        print(my_team_str);

        // The team JSON travels inside the URL built by getURL_sync_team, and wwwStatus is checked
        // only after coRequestWWW has finished.
        MCSWWW www = new MCSWWW(BRANELORServerUtil.instance.getURL_sync_team(my_team_str));
        yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
        if (www.wwwStatus == MCSWWW.WWW_STATUS.ok)
        {
            // The reply is decoded with MiniJSON and passed whole to
            // GameProgressManager.syncResult.
            Hashtable r = (Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text);
            GameProgressManager.GetInstance().syncResult(r);
            
        }
        else
        {
            // Set again when the request did not return ok, so the next sync retries the upload.
            needSave = true;
        }
    }

    /// <summary>
    /// Story, survival and run drop any loaded opponent; setStartModeVS keeps other, so an opponent
    /// loaded by syncOpponent stays in place.
    /// </summary>
    public void setStartModeStory()
    {
        print("game mode is story");
        other = null;
        gameMode = GAME_MODE.story;
    }

    public void setStartModeSurvival()
    {
        print("game mode is survival");
        other = null;
        gameMode = GAME_MODE.survival;
    }

    public void setStartModeRun()
    {
        print("game mode is run");
        other = null;
        gameMode = GAME_MODE.run;
    }

    public void setStartModeVS()
    {
        print("game mode is vs");
        gameMode = GAME_MODE.vs;
    }

    public bool shouldStartVsMode()
    {
        return gameMode == GAME_MODE.vs;
    }
    public bool shouldStartRunMode()
    {
        return gameMode == GAME_MODE.run;
    }

    public bool shouldStartSurvivalMode()
    {
        return gameMode == GAME_MODE.survival;
    }

    /// <summary>
    /// Counts occupied slots: each commander takes one slot and each unit entry takes its count, so
    /// 2 commanders plus units with counts 3 and 1 give 6. An entry whose count is 0 or less adds
    /// nothing.
    /// </summary>
    public int getTeamMemberCount()
    {
        int ret = 0;

        
        foreach(OS_TeamMemberCommander c in OS_TeamManager.instance.my_team.commanders)
        {
            ret++;
        }

        foreach (OS_TeamMemberUnit u in OS_TeamManager.instance.my_team.units)
        {
            for (int j = 0; j < u.count; j++)
            {
                ret++;
            }
        }

        return ret;
    }
	public int getUnitCntAssigned(string unit_id)
    {
        OS_TeamMemberUnit tm = getUnitMember(unit_id);
        return (tm!=null)?tm.count:0;
    }

    /// <summary>
    /// Linear search that returns the first entry whose unit_id matches, or null; unit_id must not
    /// be null because Equals is called on it.
    /// </summary>
    OS_TeamMemberUnit getUnitMember(string unit_id)
    {
        foreach (OS_TeamMemberUnit tb in my_team.units)
        {
            if (unit_id.Equals(tb.unit_id))
            {
                return tb;
            }
        }
        return null;
    }

    public OS_TeamMemberCommander getUnitCommander(string unit_id)
    {
        foreach (OS_TeamMemberCommander tb in my_team.commanders)
        {
            if (unit_id.Equals(tb.commander_id))
            {
                return tb;
            }
        }
        return null;
    }

    /// <summary>
    /// needSave is set and OnTeamChanged raised whether or not a commander was removed.
    /// </summary>
    public void removeCommander(string commander_id)
    {
        OS_TeamMemberCommander m = getUnitCommander(commander_id);
        if (m != null)
        {
            my_team.commanders.Remove(m);
        }

        needSave = true;
        if (OnTeamChanged != null) OnTeamChanged();
    }

	/// <summary>
	/// Takes one copy off the stack and drops the entry once the count reaches 0: a count of 2
	/// becomes 1 and the entry stays, while a count of 1 becomes 0 and the entry is removed. The
	/// unit must already be on the team, since m is used directly.
	/// </summary>
	public void removeUnit(string unit_id)
    {
        print("removeUnit:" + unit_id);

        OS_TeamMemberUnit m = getUnitMember(unit_id);

        m.count--;
        if (m.count <= 0)
        {
            my_team.units.Remove(m);
        }

        needSave = true;
        if (OnTeamChanged != null) OnTeamChanged();
    }

    /// <summary>
    /// Returns at once, and the add happens in coAddCommander, possibly after a dialog, so my_team
    /// may not include the commander yet; OnTeamChanged is raised once it does.
    /// </summary>
    public void addCommander(string commander_id)
    {
        StartCoroutine(coAddCommander(commander_id));
    }
    
    IEnumerator coAddCommander(string unit_id)
    {
        // A team at or above maxCount never gets the new member. If maxCount is below the number
        // of slot price entries, a yes/no slot offer is shown; otherwise a notice says the slots
        // are full. For example, maxCount 5 with 8 price entries gives the offer, and maxCount 8
        // gives the notice. Either way the coroutine ends after the box closes, without adding.
        if (instance.getTeamMemberCount() >= OS_TeamSlotManager.instance.maxCount)
        {
            if (OS_TeamSlotManager.instance.maxCount < OS_Products.instance.teamSlotPrices.prices.Length)
            {
                UIMCSMessageBox box =
                    KKHomeTools.createMsgBox(TextManager.GetText("CONFIRM_ADD_TEAM_SLOT_TITLE"),
                                             TextManager.GetText("CONFIRM_ADD_TEAM_SLOT_BODY"),
                                             TextManager.GetText("YES"),
                                             TextManager.GetText("NO"));

                yield return StartCoroutine(box.show());
                UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT r = box.dialogResult;
                box.close();

                if (r == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.yes)
                {
                }
            }
            else
            {
                UIMCSMessageBox box =
                    KKHomeTools.createMsgBox(TextManager.GetText("INFORM_SLOT_FULL_TITLE"), 
                                             TextManager.GetText("INFORM_SLOT_FULL_BODY"),
                                             TextManager.GetText("OK"),
                                             string.Empty);
                
                yield return StartCoroutine(box.show());
                box.close();
            }

            yield break;
        }

        // A commander already on the team is not added twice, and its stored exp and special_level
        // stay as they were.
        OS_TeamMemberCommander m = getUnitCommander(unit_id);

        if (m != null)
        {
        }
        else
        {
            OS_TeamMemberCommander tm = new OS_TeamMemberCommander();
            tm.commander_id = unit_id;

            // A new entry copies exp and the effective special level (cast to int) from the
            // player's data at the time of adding; later player progress reaches the entry only
            // when it is rebuilt, for example by syncMyteam.
            OS_PD_CommanderInfo pdc = OS_PlayerData.instance.getCommander(unit_id);

            tm.exp = pdc.exp;
            tm.special_level = (int)pdc.SpecialLevelEffective;
            
            my_team.commanders.Add(tm);
        }

        needSave = true;

        if (OnTeamChanged != null) OnTeamChanged();
    }

	/// <summary>
	/// Same flow as addCommander, except that units stack: adding one already on the team raises
	/// its count.
	/// </summary>
	public void addUnit(string unit_id)
    {
        StartCoroutine(coAddUnit(unit_id));
    }
    
    IEnumerator coAddUnit(string unit_id)
    {
        // Same capacity rule and dialogs as coAddCommander: at or above maxCount the unit is not
        // added.
        if (instance.getTeamMemberCount() >= OS_TeamSlotManager.instance.maxCount)
        {
            if (OS_TeamSlotManager.instance.maxCount < OS_Products.instance.teamSlotPrices.prices.Length)
            {
                UIMCSMessageBox box =
                    KKHomeTools.createMsgBox(TextManager.GetText("CONFIRM_ADD_TEAM_SLOT_TITLE"),
                                             TextManager.GetText("CONFIRM_ADD_TEAM_SLOT_BODY"),
                                             TextManager.GetText("YES"),
                                             TextManager.GetText("NO"));

                yield return StartCoroutine(box.show());
                UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT r = box.dialogResult;
                box.close();

                if (r == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.yes)
                {
                }
            }
            else
            {
                UIMCSMessageBox box =
                    KKHomeTools.createMsgBox(TextManager.GetText("INFORM_SLOT_FULL_TITLE"), 
                                             TextManager.GetText("INFORM_SLOT_FULL_BODY"),
                                             TextManager.GetText("OK"),
                                             string.Empty);
                
                yield return StartCoroutine(box.show());
                box.close();
            }

            yield break;
        }

        OS_TeamMemberUnit m = getUnitMember(unit_id);

        // An existing stack gains one copy and keeps the levels captured when it was created.
        if (m != null)
        {
            m.count++;
        }
        else
        {
            // A new stack starts at count 1, with all five stat levels copied from the player's
            // current effective values, each cast to int.
            OS_TeamMemberUnit tm = new OS_TeamMemberUnit();
            tm.count = 1;
            tm.unit_id = unit_id;
            tm.level = new OS_UnitLevel();
            OS_PD_UnitLevel pd = OS_PlayerData.instance.getUnit(unit_id);
            tm.level.aAttackPowerLevel = (int)pd.aAttackPowerEffective;
            tm.level.aMovingSpeedLevel = (int)pd.aMovingSpeedEffective;
            tm.level.aDeffenseLevel = (int)pd.aDefenseEffective;
            tm.level.aAttackRangeLevel = (int)pd.aAttackRangeEffective;
            tm.level.aFireSpeedLevel = (int)pd.aFireSpeedEffective;

            my_team.units.Add(tm);
        }

        needSave = true;

        if (OnTeamChanged != null) OnTeamChanged();
    }

    /// <summary>
    /// Builds the VS opponent from a server table with user, commanders and units entries. Each
    /// number is parsed from its value's ToString, and name and profile_url are decrypted. Both
    /// opponent lists are replaced, so earlier members are dropped. A missing key or non-numeric
    /// text makes the lookup or Parse throw.
    /// </summary>
    public void syncOpponent(Hashtable serverData)
    {
        Hashtable user = serverData["user"] as Hashtable;
        ArrayList commanders = serverData["commanders"] as ArrayList;
        ArrayList units = serverData["units"] as ArrayList;

        if (other == null)
        {
            other = new OS_VSOther();
        }

        other.uid = user["uid"].ToString();
        other.exp = float.Parse(user["reputation_score"].ToString());
        other.name = BRANELORCryptography.Decrypt(user["name"].ToString());
        other.profile_url = BRANELORCryptography.Decrypt(user["profile_url"].ToString());
        other.win = int.Parse(user["win_cnt"].ToString());
        other.vs_cnt = int.Parse(user["total_battle_cnt"].ToString());

        other.other_team.commanders = new List<OS_TeamMemberCommander>();
        for (int i = 0; i < commanders.Count; i++)
        {
            Hashtable c = commanders[i] as Hashtable;
            OS_TeamMemberCommander commander = new OS_TeamMemberCommander();
            commander.commander_id = c["unit_id"].ToString();
            commander.exp = float.Parse(c["exp"].ToString());
            commander.special_level = int.Parse(c["special_level"].ToString());
            // Any main_unit value above 0 marks the leader: 1 gives true and 0 gives false. The
            // commander's id itself comes from the unit_id key.
            commander.leader = int.Parse(c["main_unit"].ToString()) > 0;
            other.other_team.commanders.Add(commander);
        }

        other.other_team.units = new List<OS_TeamMemberUnit>();
        for (int i = 0; i < units.Count; i++)
        {
            Hashtable u = units[i] as Hashtable;
            OS_TeamMemberUnit unit = new OS_TeamMemberUnit();
            unit.unit_id = u["unit_id"].ToString();
            unit.count = int.Parse(u["unit_count"].ToString());
            unit.level = new OS_UnitLevel();
            unit.level.aAttackPowerLevel = int.Parse(u["level_attack_power"].ToString());
            unit.level.aMovingSpeedLevel = int.Parse(u["level_moving_speed"].ToString());
            unit.level.aDeffenseLevel = int.Parse(u["level_defense"].ToString());
            unit.level.aAttackRangeLevel = int.Parse(u["level_attack_range"].ToString());
            unit.level.aFireSpeedLevel = int.Parse(u["level_fire_speed"].ToString());
            other.other_team.units.Add(unit);
        }
    }

    /// <summary>
    /// Rebuilds my_team with the same field mapping as syncOpponent but leaves needSave and
    /// OnTeamChanged alone, so loading from the server does not queue an upload.
    /// </summary>
    public void syncMyteam(Hashtable serverData)
    {
        ArrayList commanders = serverData["commanders"] as ArrayList;
        ArrayList units = serverData["units"] as ArrayList;

        my_team.commanders = new List<OS_TeamMemberCommander>();
        for (int i = 0; i < commanders.Count; i++)
        {
            Hashtable c = commanders[i] as Hashtable;
            OS_TeamMemberCommander commander = new OS_TeamMemberCommander();
            commander.commander_id = c["unit_id"].ToString();
            commander.exp = float.Parse(c["exp"].ToString());
            commander.special_level = int.Parse(c["special_level"].ToString());
            commander.leader = int.Parse(c["main_unit"].ToString()) > 0;
            my_team.commanders.Add(commander);
        }

        my_team.units = new List<OS_TeamMemberUnit>();
        for (int i = 0; i < units.Count; i++)
        {
            Hashtable u = units[i] as Hashtable;
            OS_TeamMemberUnit unit = new OS_TeamMemberUnit();
            unit.unit_id = u["unit_id"].ToString();
            unit.count = int.Parse(u["unit_count"].ToString());
            unit.level = new OS_UnitLevel();
            unit.level.aAttackPowerLevel = int.Parse(u["level_attack_power"].ToString());
            unit.level.aMovingSpeedLevel = int.Parse(u["level_moving_speed"].ToString());
            unit.level.aDeffenseLevel = int.Parse(u["level_defense"].ToString());
            unit.level.aAttackRangeLevel = int.Parse(u["level_attack_range"].ToString());
            unit.level.aFireSpeedLevel = int.Parse(u["level_fire_speed"].ToString());
            my_team.units.Add(unit);
        }
    }
}

/// <summary>
/// Opponent profile as filled by syncOpponent: exp holds reputation_score, win holds win_cnt and
/// vs_cnt holds total_battle_cnt.
/// </summary>
[System.Serializable]
public class OS_VSOther
{
    public string uid;
    public string name;
    public string profile_url;
    public float exp;
    public int win;
    public int vs_cnt;

    public OS_Team other_team;

    /// <summary>
    /// other_team is created here so that syncOpponent can assign its lists directly.
    /// </summary>
    public OS_VSOther()
    {
        other_team = new OS_Team();
    }
}

/// <summary>
/// Team contents used for both the player and the opponent; ToString yields the JSON that
/// coSyncMyTeam uploads.
/// </summary>
[System.Serializable]
public class OS_Team
{
    public List<OS_TeamMemberCommander> commanders;
    public List<OS_TeamMemberUnit> units;

    public OS_Team()
    {
    }

    public override string ToString()
    {
        // The converter utility is set on every call, before ToJson, because Converter is used
        // through static members.
        Converter.SetUtils(JsonMiniConverter.instance);
        return Converter.ToJson(this);
    }
}

/// <summary>
/// One commander entry; leader is filled only from the server's main_unit and stays false for
/// commanders added by coAddCommander.
/// </summary>
[System.Serializable]
public class OS_TeamMemberCommander
{
    public string commander_id;
    public float exp;
    public int special_level;
    public bool leader;

    public OS_TeamMemberCommander()
    {

    }

    public override string ToString()
    {
        Converter.SetUtils(JsonMiniConverter.instance);
        return Converter.ToJson(this);
    }
}

/// <summary>
/// One stack of identical units: count copies that share a single set of stat levels.
/// </summary>
[System.Serializable]
public class OS_TeamMemberUnit
{
    public string unit_id;
	public int count;
    public OS_UnitLevel level;

    public OS_TeamMemberUnit()
    {

    }

    public override string ToString()
    {
        Converter.SetUtils(JsonMiniConverter.instance);
        return Converter.ToJson(this);
    }
}
