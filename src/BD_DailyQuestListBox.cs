/*
 * Hands today's quests to child quest cells in child order, cell i getting quest i, so cells must
 * not outnumber quests.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BD_DailyQuestListBox : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {

		var quests = BD_DailyQuestManager.instance.getTodayQuests();
		var i = 0;

		foreach(var cell in GetComponentsInChildren<BD_DailyQuestCell>())
		{
			cell.questInfo = quests[i++];
		}

		yield return null;
	}
	

}
