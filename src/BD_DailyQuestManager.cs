/*
 * Picks today's quests from the configured list, keeps their indices in persistent ints, and
 * rebuilds the active list from those indices. Gameplay code reports actions through
 * commitQuestAction, which adds progress to every matching active quest and pays stars exactly
 * when a quest becomes cleared. getTodayQuests must run before commits matter, since todayQuests
 * starts empty in Awake.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BD_DailyQuestManager : MonoBehaviour {

	public enum QUEST_TYPE
	{
		play_song,
		use_sticker,
		share,
		feed_allabex,
		change_head_accessory,
		change_clothe,
		change_hand,
		change_toys

	};
	public static BD_DailyQuestManager instance;
	public List<BD_DailyQuestInfo> quests;
	public BRANELORDailyPersistentInt todayPickedCnt;
	public List<BRANELORPersistentInt> pickedQuestIndex;

	public List<BD_DailyQuestInfo> todayQuests;

	public static event Action<BD_DailyQuestInfo> OnQuestCompleted;
	private static int TODAY_QUEST_CNT_MAX = 3;

	/// <summary>
	/// A quest matches when its type equals quest_type and either quest_info_val is null or it
	/// Equals the quest's int value, so a boxed int is needed to match. Example: target 3, achieved
	/// 2, commit 1 gives 3, so the reward is paid and OnQuestCompleted fires; further commits add
	/// progress but pay nothing, because the quest was already cleared beforehand.
	/// </summary>
	public void commitQuestAction(QUEST_TYPE quest_type, System.Object quest_info_val, int committed_val)
	{
		print("commitQuestAction:"+quest_type);
		if(quest_info_val != null) print("quest_info_val:"+quest_info_val);
		foreach(var quest in todayQuests)
		{
			if(quest.type == quest_type)
			{

				if(quest_info_val == null || quest_info_val.Equals(quest.quest_info_val))
				{
					//for incremental count quests.
					var isCleared = quest.isCleared();
					quest.achieved.val += committed_val;
					if(!isCleared && quest.isCleared())
					{
						BD_PlayerData.instance.addStar(quest.rewardStarCount, "Quest Reward");
						if(OnQuestCompleted != null)
							OnQuestCompleted(quest);

					}

				}

			}
		}
	}
	/// <summary>
	/// Convenience overload that commits a progress step of 1.
	/// </summary>
	public void commitQuestAction(QUEST_TYPE quest_type, System.Object quest_info_val = null)
	{

		commitQuestAction(quest_type,quest_info_val, 1);
	}
	void Awake()
	{
		instance = this;
		todayQuests = new List<BD_DailyQuestInfo>();
	}


	//generate once per day
	public List<BD_DailyQuestInfo> getTodayQuests()
	{
		// A stored index above the quest count is treated as never set, which forces a fresh pick.
		if(getResetTodayList()) todayPickedCnt.val = 0;

		//means there's no chosen quests
		if(todayPickedCnt.val == 0)
		{
			var pickedQuests = new List<BD_DailyQuestInfo>();
			var random = new System.Random();
			BD_DailyQuestInfo pickedQuest;
			var i = 0;
			// Redraws until three distinct quests are found, so quests needs at least three
			// entries and pickedQuestIndex at least three slots or this loop cannot finish.
			while(i < TODAY_QUEST_CNT_MAX)
			{
				var randomIndex = random.Next(quests.Count);
				pickedQuest = quests[randomIndex];
				
				if(!pickedQuests.Contains(pickedQuest))
				{
					pickedQuests.Add(pickedQuest);
					pickedQuestIndex[i].val = randomIndex;
					i++;
				}
			}
			// Emptying the list makes buildTodayQuestsIfNeeded rebuild it from the newly stored
			// indices.
			todayQuests.Clear();

			todayPickedCnt.val = TODAY_QUEST_CNT_MAX;

		}

		buildTodayQuestsIfNeeded();

		return todayQuests;


	}

	/// <summary>
	/// Rebuilds only when empty, using every entry of pickedQuestIndex, so the list matches the
	/// stored picks after a restart.
	/// </summary>
	void buildTodayQuestsIfNeeded()
	{
		if(todayQuests.Count == 0)
		{
			for(var i=0;i<pickedQuestIndex.Count;i++)
				todayQuests.Add(quests[pickedQuestIndex[i].val]);
		}
	}

	bool getResetTodayList()
	{
		for(var i=0;i<pickedQuestIndex.Count;i++)
		{
			if(pickedQuestIndex[i].val > quests.Count) //not yet initialized value stored in persisted storage
				return true;
		}

		return false;
	}

}
