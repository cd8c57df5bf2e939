/*
 * Collects the special skills of the commanders taking part, each as a skill type plus its numeric
 * value looked up in the commander database; the list starts empty in Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class OS_SkillEffectiveManager : MonoBehaviour {
	public List<OS_SkillEffective> skills;
	public static OS_SkillEffectiveManager instance;
	
	void Awake() {
		instance = this;
		skills = new List<OS_SkillEffective>();
	}
	
	/// <summary>
	/// Looks up the value by commander id and an explicit special level.
	/// </summary>
	public void add(string commander_id, int special_level) {
		OS_DB_Commander dbCom = OS_CommanderDB.instance.getDB(commander_id);
		OS_CommanderDB.SPECIAL_SKILL type = dbCom.special_skill;
		float sVal = OS_CommanderDB.instance.getCommanderSpecialSkillVal(commander_id,special_level);
		skills.Add(new OS_SkillEffective(type,sVal));
	}
	
	/// <summary>
	/// Same lookup, but the value comes from the player's commander record.
	/// </summary>
	public void add(OS_PD_CommanderInfo pdCom) {
		OS_DB_Commander dbCom = OS_CommanderDB.instance.getDB(pdCom.commander_id);
        OS_CommanderDB.SPECIAL_SKILL type = dbCom.special_skill;
		float sVal = OS_CommanderDB.instance.getCommanderSpecialSkillVal(pdCom);
		skills.Add(new OS_SkillEffective(type,sVal));
	}
	

	
	public static string getSkillName(OS_CommanderDB.SPECIAL_SKILL specialSkill) {
		// The text key is COMMANDER_SKILL_NAME_ followed by the enum name.
		return TextManager.GetText("COMMANDER_SKILL_NAME_"+specialSkill.ToString());
	}
}
[System.Serializable]
public class OS_SkillEffective {
    public OS_CommanderDB.SPECIAL_SKILL specialSkill;
    public float skillVal;
	public OS_SkillEffective(OS_CommanderDB.SPECIAL_SKILL specialSkill,float skillVal) {
		this.skillVal = skillVal;
		this.specialSkill = specialSkill;
	}
}
