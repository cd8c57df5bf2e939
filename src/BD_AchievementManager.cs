/*
 * Tracks achievements: per-quest progress kept in persistent counters, completion detection, and
 * reward delivery. Other code reports actions through commitAchievementAction. Completed daily
 * quests arrive automatically through a subscription to BD_DailyQuestManager. Each matching
 * quest's counter is incremented, and a quest crossing its target raises OnAchievementCompleted
 * and grants its reward through BD_PlayerData. The query methods count or look up quests by reward
 * type.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One achievement. val is the target count, achieved holds persistent progress, and quest_info_val
/// narrows which reported actions count toward it.
/// </summary>
[System.Serializable]
public class BD_AchievementInfo {

    public string quest_key;
    public BD_AchievementManager.QUEST_TYPE type;
    public int quest_info_val;
    public int val;
    public BD_AchievementManager.REWARD_TYPE reward_type;
    public int reward_cnt;
    public int reward_info_val;
    public string achievementName_en;
    public string achievementName_cn;
    public string achievementName_hk;

    //BRANELORPersistent
    public BRANELORPersistentInt achieved;
	
    /// <summary>
    /// Cleared once progress reaches the target. With val 5, achieved 4 is not cleared and achieved
    /// 5 is.
    /// </summary>
    public bool isCleared()
    {
        return val <= achieved.val;
    }
}

public class BD_AchievementManager : MonoBehaviour {

    public enum QUEST_TYPE {
        listen_to_song = 0,
        complete_daily_quest,
        share_allabex_picture,
        share_singing_a_song,
        unlock_stage,
        get_trophy,
    }

    public enum REWARD_TYPE {
        star,
        trophy,
        sticker,
        unlock_super_allabex
    }

    void OnEnable()
    {
        BD_DailyQuestManager.OnQuestCompleted += BD_DailyQuestManager_OnQuestCompleted;
    }

    void OnDisable()
    {
        BD_DailyQuestManager.OnQuestCompleted -= BD_DailyQuestManager_OnQuestCompleted;
    }

    void BD_DailyQuestManager_OnQuestCompleted (BD_DailyQuestInfo obj)
    {
        commitAchievementAction(QUEST_TYPE.complete_daily_quest);
    }

    public static event System.Action<BD_AchievementInfo> OnAchievementCompleted;

    /// <summary>
    /// Set in Awake; with several instances, the last one to awake is kept.
    /// </summary>
    public static BD_AchievementManager instance;
    public List<BD_AchievementInfo> quests;
	

    /// <summary>
    /// Every quest of the given type counts the action when quest_info_val is null or equal to its
    /// quest_info_val. Equals on a boxed value also compares types, so only a boxed int can match.
    /// Progress keeps increasing after a quest is cleared, but rewards fire only on the step that
    /// first clears it.
    /// </summary>
    public void commitAchievementAction(QUEST_TYPE quest_type, object quest_info_val = null)
    {
        print("commitAchievementAction:" + quest_type + ",  " + quest_info_val);
        foreach (BD_AchievementInfo quest in quests)
        {
            if (quest.type == quest_type)
            {

                if (quest_info_val == null || quest_info_val.Equals(quest.quest_info_val))
                {
                    // The cleared state is captured before incrementing, so the completion check
                    // below sees only the transition.
                    bool isCompleted = quest.isCleared();

                    quest.achieved.val++;

                    if (!isCompleted && quest.isCleared())
                    {
                        if (OnAchievementCompleted != null)
                        {
                            OnAchievementCompleted(quest);
                        }
                        if (quest.reward_type == BD_AchievementManager.REWARD_TYPE.star)
                        {
                            BD_PlayerData.instance.addStar(quest.reward_cnt, "Achievement Reward");
                        }
                        else if (quest.reward_type == BD_AchievementManager.REWARD_TYPE.trophy)
                        {
                            print("get trophy");
                            // A trophy reward counts as a get_trophy action. This re-enters this
                            // method and can complete and reward get_trophy achievements during
                            // the same outer loop.
                            commitAchievementAction(QUEST_TYPE.get_trophy);
                            BD_PlayerData.instance.checkFullLevelUnlocked();
                        }
                        else if (quest.reward_type == BD_AchievementManager.REWARD_TYPE.unlock_super_allabex)
                        {
                            BD_PlayerData.instance.checkFullLevelUnlocked();
                        }
                    }
                }

            }
        }
    }
	
	// Use this for initialization
	void Awake () {
        instance = this;
	}

    /// <summary>
    /// True when any super-allabex reward quest is cleared.
    /// </summary>
    public bool isRainbowAllabexUnlocked()
    {
        foreach (BD_AchievementInfo quest in quests) {
            if (quest.reward_type == BD_AchievementManager.REWARD_TYPE.unlock_super_allabex && quest.isCleared())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the trophy or super-allabex achievement whose reward_info_val equals trophy_seq, or
    /// null when none matches.
    /// </summary>
    public BD_AchievementInfo getAchievementByTrophySeq(int trophy_seq)
    {
        // The first quest in list order whose reward_info_val matches wins.
        foreach (BD_AchievementInfo quest in quests)
        {
            if (quest.reward_type == BD_AchievementManager.REWARD_TYPE.trophy && quest.reward_info_val.Equals(trophy_seq))
            {
                return quest;
            }

            if (quest.reward_type == BD_AchievementManager.REWARD_TYPE.unlock_super_allabex && quest.reward_info_val.Equals(trophy_seq))
            {
                return quest;
            }
        }
        print("fail match:" + trophy_seq);
        return null;
    }

    /// <summary>
    /// Counts all trophy-reward quests, cleared or not. Super-allabex quests are not counted.
    /// </summary>
    public int getTrophyQuestCnt()
    {
        int cnt = 0;
        foreach (BD_AchievementInfo quest in quests)
        {
            if (quest.reward_type == BD_AchievementManager.REWARD_TYPE.trophy)
            {
                cnt++;
            }
        }
        return cnt;
    }


    /// <summary>
    /// Counts only cleared trophy-reward quests, the numerator to getTrophyQuestCnt.
    /// </summary>
    public int getTrophyUnlockedCnt()
    {
        int cnt = 0;
        foreach (BD_AchievementInfo quest in quests)
        {
            if (quest.reward_type == BD_AchievementManager.REWARD_TYPE.trophy && quest.isCleared())
            {
                cnt++;
            }
        }
        return cnt;
    }
}
