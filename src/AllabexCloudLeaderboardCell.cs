/*
 * Fills one leaderboard row from a server entry Hashtable: the player name, the score formatted
 * with AppConfig.kScoreFormat, a medal sprite for the top three places or a rank number otherwise,
 * and a highlight background when the entry's name equals AllabexCloudUser.Me.name. setNullCell
 * instead turns the row into an empty placeholder whose background widgets are transparent and
 * which no longer responds to taps.
 */
using UnityEngine;
using DorroRix;
using System.Collections;

public class AllabexCloudLeaderboardCell : UIMCSCell {
    public UILabel lblName;
    public UILabel lblScore;
    public UIDragScrollView panelBG;
    public UIDragScrollView panelContents;

    public UILabel lblRanking;
    public UISprite rankingBadge;
    public UISprite bgMine;

    public string medalSpriteName;

    private bool isNullCell = false;

    private Hashtable leaderboardLog;

    public void Awake() {

    }
    public void setNullCell() {
        isNullCell = true;
        panelContents.gameObject.SetActive(false);
        panelBG.gameObject.SetActive(true);

        // Each direct child of the background must carry a UIWidget; its alpha is set to 0 rather
        // than deactivating it, so the background object itself stays active.
        foreach (Transform t in panelBG.transform) {
            t.GetComponent<UIWidget>().alpha = 0;
        }
        GetComponent<UIButtonMessage>().enabled = false;
        GetComponent<BoxCollider>().enabled = false;
    }

    public override void loadPhoto() {

    }


    public void load(int index, Hashtable leaderboardLog) {
        this.leaderboardLog = leaderboardLog;

        lblName.text = leaderboardLog.ContainsKey("name") ? leaderboardLog["name"].ToString() : "noname";
        // The "value" entry must be a string holding an integer, or int.Parse throws before the
        // rank is shown.
        lblScore.text = int.Parse(leaderboardLog["value"] as string).ToString(AppConfig.kScoreFormat);
        // The index is zero-based: indexes 0 to 2 put 1 to 3 into medalSpriteName's {0} and hide
        // the rank label, while index 3 shows the text "4" and hides the badge.
        if (index >= 3) {
            lblRanking.text = (index + 1).ToString();
            rankingBadge.gameObject.SetActive(false);
        } else {
            rankingBadge.spriteName = string.Format(medalSpriteName, index + 1);
            lblRanking.gameObject.SetActive(false);
        }

        if (leaderboardLog.ContainsKey("name")) {
            if (leaderboardLog["name"].Equals(AllabexCloudUser.Me.name)) {
                bgMine.gameObject.SetActive(true);
            } else {
                bgMine.gameObject.SetActive(false);
            }
        } else {
            bgMine.gameObject.SetActive(false);
        }

    }
}
