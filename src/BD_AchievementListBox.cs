/*
 * Rebuilds the achievement grid with one cell per quest in BD_AchievementManager, creating one
 * cell per frame.
 */
using UnityEngine;
using System.Collections;

public class BD_AchievementListBox : MonoBehaviour {

    public BD_AchievementCell cellPrefab;
	// Use this for initialization
	IEnumerator Start () {
        UIGrid grid = GetComponentInChildren<UIGrid>();
        // Removes old cells first, so reopening the box does not duplicate rows.
        BRANELORSysUtil.deleteChildren<BD_AchievementCell>(grid.transform);
        foreach (BD_AchievementInfo quest in BD_AchievementManager.instance.quests)
        {
            // achievementInfo is assigned right after creation and before the cell's Start runs,
            // which is where the cell reads it.
            var cell = BRANELORSysUtil.createCenteredChild<BD_AchievementCell>(grid.transform, cellPrefab.gameObject);
            cell.achievementInfo = quest;
            grid.Reposition();
            // Yielding spreads the creation over frames; the grid is repositioned after each
            // addition so rows lay out as they appear.
            yield return null;
        }
	}

}
