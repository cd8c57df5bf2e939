/*
 * Fills one achievement row from its BD_AchievementInfo: the localized title, a cleared marker,
 * and a reward icon and amount chosen by reward type.
 */
using UnityEngine;

public class BD_AchievementCell : MonoBehaviour {

    public UILabel lblQuestTitle;
    public UISprite spriteCleared;
    public UISprite rewardIcon;
    public UILabel rewardCnt;
    public BD_AchievementInfo achievementInfo;
    // Use this for initialization
    void Start () {

        // Reads the field named "achievementName_" plus the language code, so "en" selects
        // achievementName_en. A code with no matching field makes GetField return null, and the
        // GetValue call then throws.
        lblQuestTitle.text = (string)achievementInfo.GetType().GetField("achievementName_" + TextManager.Lang).GetValue(achievementInfo);
        spriteCleared.gameObject.SetActive(achievementInfo.isCleared());

        // Only star rewards show an amount, formatted with the score format. Trophy, sticker and
        // super-allabex rewards show just an icon with an empty count.
        switch (achievementInfo.reward_type)
        {
            case BD_AchievementManager.REWARD_TYPE.star:
                rewardIcon.spriteName = "score_star";
                rewardCnt.text = achievementInfo.reward_cnt.ToString(AppConfig.kScoreFormat);
                break;
            case BD_AchievementManager.REWARD_TYPE.trophy:
                rewardIcon.spriteName = "icon_trophy";
                rewardCnt.text = string.Empty;
                break;
            case BD_AchievementManager.REWARD_TYPE.sticker:
                rewardIcon.spriteName = "icon_sticker";
                rewardCnt.text = string.Empty;
                break;
            case BD_AchievementManager.REWARD_TYPE.unlock_super_allabex:
                rewardIcon.spriteName = "music_img_satr02";
                rewardCnt.text = string.Empty;
                break;
        }
	}
}
