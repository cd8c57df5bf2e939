/*
 * Immutable pair of a skill type and its integer value, both set only by the constructor.
 */
using UnityEngine;

public class DorroRixSkill {
	public DorroRixSkill(GameProgressManager.EXTRA_SKILL_TYPE skillType, int skillValue) {
		this.skillType = skillType;
		this.skillValue = skillValue;
	}


	public GameProgressManager.EXTRA_SKILL_TYPE skillType{get; private set;}
	public int skillValue{get; private set;}
}
