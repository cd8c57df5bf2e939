/*
 * Static helpers shared by game and UI screens. They format medals, scores and stat-upgrade labels
 * with NGUI color tags. They turn a fighter's stored upgrade levels into display numbers and
 * gameplay modifiers, instantiate prefabs from Resources, and keep daily-stamp and ticket times in
 * PlayerPrefs. The stat helpers fetch the fighter's upgrade list from GameProgressManager and
 * index it by the integer value of STAT_UPGRADE_KEY, so the list order must follow the enum. The
 * ticket pair shares one key scheme: setTicketTimeCounter writes a binary DateTime that
 * restoreTicketTimeCounter reads back.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

using UnityEngine;

public class GameUtil : MonoBehaviour
{
    /// <summary>
    /// Prefix for the PlayerPrefs key holding a ticket time; the uid is appended so each uid has
    /// its own entry.
    /// </summary>
    public static string kDF_TICKET_SENT = "DF_TICKET_SENT_";
    /// <summary>
    /// Per-fighter base stats, each entry an ArrayList whose first element is read as speed;
    /// onNeedResetLevel sets it to null, so it must be filled again before getStatBase_speed is
    /// called.
    /// </summary>
    public static ArrayList statData;
    private static ArrayList weaponStat;

    /// <summary>
    /// Shows the medal only for positions below 4, naming the sprite with a two-digit suffix, e.g.
    /// position 2 gives "BK_GUI_medal_02"; higher positions hide it.
    /// </summary>
    public static void setMedal(UISprite sprite_medal, int position)
    {
        if (position < 4)
        {
            sprite_medal.gameObject.SetActive(true);
            sprite_medal.spriteName = "BK_GUI_medal_" + position.ToString("00");
        }
        else
        {
            sprite_medal.gameObject.SetActive(false);
        }
    }

	public static bool isInvitationEvent(Hashtable notice){
		Hashtable link = notice["link"] as Hashtable;
		if(link == null){return false; }

		string url = link["url"] as string;
		if(url == null){return false; }

		return url.StartsWith("gs://invite");
	}

    /// <summary>
    /// Zero or negative scores show the localized NO_SCORE text instead of a number.
    /// </summary>
    public static string getRankingBoardScore(int score)
    {
        if (score <= 0)
        {
            return TextManager.GetText("NO_SCORE");
        }
        else
        {
            return score.ToString(AppConfig.kScoreFormat);
        }
    }

    /// <summary>
    /// Builds three label lines: the yellow skill name, the level, and the green bonus text, with
    /// the bonus line left blank at level 0. For an equipped skill, level 9 and above shows a green
    /// MAX instead of the number.
    /// </summary>
    public static string getStatUpgradeValTitle(int skill, int skillLevel, int planeIndex, bool equippedSkill)
    {
        if (!equippedSkill)
        {
            if (skillLevel > 0)

                return "[FFFF00]" + TextManager.GetText("SKILL_NAME_" + skill) + "[-]\nLV." + skillLevel + "\n[00FF00]" + getStatUpTitleBySkill(skill, skillLevel) + "[-]";

            else
                return "[FFFF00]" + TextManager.GetText("SKILL_NAME_" + skill) + "[-]\nLV." + skillLevel + "\n ";
        }
        else
        {
            string lvStr = skillLevel.ToString();
            var flag = false;

            flag = skillLevel >= 9;
            if (flag)
                lvStr = "[00FF00]MAX[-]";

            if (skillLevel > 0)

                return "[FFFF00]" + TextManager.GetText("SKILL_NAME_" + skill) + "[-]\nLV." + lvStr + "\n[00FF00]" + getStatUpTitleBySkill(skill, skillLevel) + "[-]";

            else
                return "[FFFF00]" + TextManager.GetText("SKILL_NAME_" + skill) + "[-]\nLV." + lvStr + "\n ";

        }
    }

    /// <summary>
    /// The bonus grows linearly with level. For level 3 it gives "+15" for skill 0, "+ 180" and the
    /// meters text for skill 1, "+ 6%" for skill 2, and "+ 1.5" and the seconds text for skill 3.
    /// Any other id gives an empty string.
    /// </summary>
    public static string getStatUpTitleBySkill(int skill, int skillLevel)
    {
        if (skill == 0)
            return "+" + (5 * skillLevel);

        else if (skill == 1)
            return "+ " + (skillLevel * 60).ToString("0") + TextManager.GetText("T__METERS");

        else if (skill == 2)
            return "+ " + skillLevel*2 + "%";
        
        else if (skill == 3)
            return "+ " + (skillLevel * 0.5f).ToString("0.0") + TextManager.GetText("T__SECONDS");

        return string.Empty;

    }

    /// <summary>
    /// Display value per upgrade key: five per level for hp and attack, one for missle_defence,
    /// three for speed (level 4 gives 12), and 0 for any other key.
    /// </summary>
    public static int getStatUpgradeDisplayParamValBySkill(UIMCSStatUpgradeMessageBox.STAT_UPGRADE_KEY skill, int skillLevel)
    {
        switch (skill)
        {
            case UIMCSStatUpgradeMessageBox.STAT_UPGRADE_KEY.hp:
            return skillLevel * 5;

            case UIMCSStatUpgradeMessageBox.STAT_UPGRADE_KEY.attack:
            return skillLevel * 5;

            case UIMCSStatUpgradeMessageBox.STAT_UPGRADE_KEY.missle_defence:
            return skillLevel;

            case UIMCSStatUpgradeMessageBox.STAT_UPGRADE_KEY.speed:
            return skillLevel * 3;
        }

        return 0;
    }

    /// <summary>
    /// Gameplay modifier per level: 0.15 for hp, 0.06 for attack, 2 for missle_defence and 0.5 for
    /// speed, so hp level 5 gives 0.75. With no stored upgrades the level is 0 and so is the
    /// result.
    /// </summary>
    public static float getGameParamValModifierBySkillLevel(int playerIndex, UIMCSStatUpgradeMessageBox.STAT_UPGRADE_KEY skill)
    {
        int skillLevel = GameUtil.getStatSkillLevel(playerIndex, skill);

        float d = 0f;

        switch (skill)
        {           
            case UIMCSStatUpgradeMessageBox.STAT_UPGRADE_KEY.hp:		
            d = (float)0.15f*skillLevel;
            break;
            
            case UIMCSStatUpgradeMessageBox.STAT_UPGRADE_KEY.attack:	
            d = (float)0.06f*skillLevel;
            break;
            
            case UIMCSStatUpgradeMessageBox.STAT_UPGRADE_KEY.missle_defence:
            d = 2f*skillLevel;            
            break;
            
            case UIMCSStatUpgradeMessageBox.STAT_UPGRADE_KEY.speed:		
            d = (float)0.5f*skillLevel;
            break;
        }

        return d;
        
    }

    /// <summary>
    /// Prefab names are one-based and two-digit, so pet index 0 loads "Pet/AuxPlane_01".
    /// </summary>
    public static GameObject loadPet(int petIndex)
    {
        Debug.Log("Load:Pet/AuxPlane_" + (petIndex + 1).ToString("00"));

        return Instantiate(Resources.Load("Pet/AuxPlane_" + (petIndex + 1).ToString("00"))) as GameObject;
    }

    public static UIMCSMessageBox createMessageBox(string title, string body, string btnPositiveTitle, string btnNegativeTitle, float z = 0)
    {
        GameObject prefabMessageBox = Resources.Load("UI/panel message box") as GameObject;
        UIMCSMessageBox messageBox = (Instantiate(prefabMessageBox) as GameObject).GetComponent<UIMCSMessageBox>();
        messageBox.setText(title, body, btnPositiveTitle, btnNegativeTitle);
        return messageBox;
    }

    public static void onNeedResetLevel()
    {
        statData = null;
    }

    /// <summary>
    /// Parses the list entry at the enum's integer value; a null list counts as level 0.
    /// </summary>
    public static int getStatSkillLevel(int fighterIndex, UIMCSStatUpgradeMessageBox.STAT_UPGRADE_KEY skill)
    {
        ArrayList statAll = GameProgressManager.GetInstance().getStatUpgradesForFighter(fighterIndex);

        if (statAll != null)
            return Int32.Parse(statAll[(int)skill].ToString());

        return 0;
    }

    public static int getStatBase_speed(int fighterIndex)
    {
        int speed = Int32.Parse((statData[fighterIndex] as ArrayList)[0].ToString());

        return speed;
    }

    /// <summary>
    /// Returns a hex color without '#': green when the upgrade's display value is positive, white
    /// at level 0 or without a list.
    /// </summary>
    public static string getStatValueTextColor(int fighterIndex, UIMCSStatUpgradeMessageBox.STAT_UPGRADE_KEY skill)
    {
        ArrayList statAll = GameProgressManager.GetInstance().getStatUpgradesForFighter(fighterIndex);

        if (statAll != null)
        {
            int par_val = getStatUpgradeDisplayParamValBySkill(skill, Int32.Parse(statAll[(int)skill].ToString()));
            if (par_val > 0)
                return "00FF00";

        }

        return "FFFFFF";
    }

    /// <summary>
    /// Parses element 0 of the upgrade list and scales it with the attack rule of five per level;
    /// no list gives 0.
    /// </summary>
    public static int getStat_skill_power(int fighterIndex)
    {
        ArrayList statAll = GameProgressManager.GetInstance().getStatUpgradesForFighter(fighterIndex);

        int par_val = 0;

        if (statAll != null)
            par_val = getStatUpgradeDisplayParamValBySkill(UIMCSStatUpgradeMessageBox.STAT_UPGRADE_KEY.attack, Int32.Parse(statAll[0].ToString()));


        return par_val;
    }

    public static string getStatWeapon(int fighterIndex, int weaponIndex)
    {
        return string.Empty;
    }


    /// <summary>
    /// Logs the whole mail, then treats it as GM mail only when "sender" exists and its text is
    /// "0".
    /// </summary>
    public static bool isMailFromGM(Hashtable mail) {
        ResultLogger.logObject(mail);
        return mail["sender"] != null && mail["sender"].ToString().Equals("0");
    }

    /// <summary>
    /// Range with int arguments excludes the upper bound, so every entry can be picked;
    /// "&lt;br&gt;" markers become newlines.
    /// </summary>
    public static void setRandomText(UILabel lbl, string[] txt)
    {
        lbl.text = txt[UnityEngine.Random.Range(0, txt.Length)].Replace("<br>", "\n");
    }

    /// <summary>
    /// Local date in the current culture's short format, so stored stamps match only while that
    /// culture stays the same.
    /// </summary>
    static string getTodayStamp()
    {
        return DateTime.Now.ToShortDateString();
    }

    /// <summary>
    /// True unless the stored stamp equals today's, so a first run with no stored value returns
    /// true.
    /// </summary>
    public static bool needOpenDailyStamp()
    {
        string lastOpenDateStamp = PlayerPrefs.GetString("DF_DAILY_STAMP_LAST_OPEN", string.Empty);
        print("lastOpenDateStamp:"+lastOpenDateStamp);

        if (lastOpenDateStamp.Equals(getTodayStamp()))
            return false;
        else
            return true;
    }

    /// <summary>
    /// The stamp advanced when the user's "login_contined_last" and "login_continued" counts
    /// differ; both must exist and parse as integers.
    /// </summary>
    public static bool isDailyStampUpdate()
    {
        int contined_last = int.Parse(GameProgressManager.GetInstance().User["login_contined_last"].ToString());
        int continued = int.Parse(GameProgressManager.GetInstance().User["login_continued"].ToString());

        if(contined_last!=continued)
            return true;

        return false;
    }

    /// <summary>
    /// Storing today makes needOpenDailyStamp return false until the date changes.
    /// </summary>
    public static void setDailyStampOpend()
    {
        PlayerPrefs.SetString("DF_DAILY_STAMP_LAST_OPEN", getTodayStamp());
    }

    public static GameObject loadUI(string ui_prefab)
    {
        return Instantiate((GameObject)Resources.Load("UI/" + ui_prefab)) as GameObject; //load dialog box
    }

    /// <summary>
    /// Coroutine that spawns the UI and then yields frame by frame until the instance is destroyed,
    /// since Unity's null check is true for destroyed objects; a caller can yield on it to wait for
    /// the dialog to close.
    /// </summary>
    public static IEnumerator loadUI(MonoBehaviour host,string ui_prefab)
    {
        GameObject ui = Instantiate((GameObject)Resources.Load("UI/" + ui_prefab)) as GameObject; //load dialog box

        while (ui != null)
        {
            yield return null;
        }

        yield break;
    }

    /// <summary>
    /// Stores now plus n seconds as a binary DateTime under the uid's key, saves at once, and
    /// returns that time.
    /// </summary>
    public static DateTime setTicketTimeCounter(string uid,int n)
    {
        DateTime startTime = DateTime.Now.AddSeconds(n);

        PlayerPrefs.SetString(kDF_TICKET_SENT + uid, startTime.ToBinary().ToString());
        PlayerPrefs.Save();

        return startTime;
    }

    /// <summary>
    /// Reads the uid's stored time back; with no entry it returns DateTime.MinValue.
    /// </summary>
    public static DateTime restoreTicketTimeCounter(string uid)
    {
        DateTime startTime;

        if (!PlayerPrefs.GetString(kDF_TICKET_SENT + uid, string.Empty).Equals(string.Empty))
        {
            Int64 barLong = Convert.ToInt64(PlayerPrefs.GetString(kDF_TICKET_SENT + uid, string.Empty));
            startTime = DateTime.FromBinary(barLong);
        }
        else
        {
            startTime = DateTime.MinValue;
        }

        return startTime;
    }

    /// <summary>
    /// Whole seconds since the Unix epoch in UTC, with fractions dropped by the cast.
    /// </summary>
    public static Int64 UnixTimeNow()
    {
        var timeSpan = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0));
        return (Int64)timeSpan.TotalSeconds;
    }
    
    /// <summary>
    /// Copies each file into the destination, creating it if needed, and recurses into
    /// subdirectories when copySubDirs is set. overwrite is passed to every CopyTo, so with false
    /// an existing file raises an exception.
    /// </summary>
    public static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs, bool overwrite = true)
    {
        DirectoryInfo dir = new DirectoryInfo(sourceDirName);
        DirectoryInfo[] dirs = dir.GetDirectories();

        // If the source directory does not exist, throw an exception.
        if (!dir.Exists)
        {
            throw new DirectoryNotFoundException(
                "Source directory does not exist or could not be found: "
                + sourceDirName);
        }

        // If the destination directory does not exist, create it.
        if (!Directory.Exists(destDirName))
        {
            Directory.CreateDirectory(destDirName);
        }


        // Get the file contents of the directory to copy.
        FileInfo[] files = dir.GetFiles();

        foreach (FileInfo file in files)
        {
            // Create the path to the new copy of the file.
            string temppath = Path.Combine(destDirName, file.Name);

            // Copy the file.
            file.CopyTo(temppath, overwrite);
        }

        // If copySubDirs is true, copy the subdirectories.
        if (copySubDirs)
        {

            foreach (DirectoryInfo subdir in dirs)
            {
                // Create the subdirectory.
                string temppath = Path.Combine(destDirName, subdir.Name);

                // Copy the subdirectories.
                DirectoryCopy(subdir.FullName, temppath, copySubDirs, overwrite);
            }
        }
    }


}
