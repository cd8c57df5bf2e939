using UnityEngine;

/// <summary>
/// Sits on a ranking tab toggle and names the board it shows; the name goes into the ranking URL as category.
/// </summary>
public class UI_RankingCategoryTab : MonoBehaviour {
	public enum RANKING_CATEGORY {
		all,
		friends,
		LEADERBOARD_WORLD
	}

	public RANKING_CATEGORY category;
}
