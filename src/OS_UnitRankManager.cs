using UnityEngine;
using System.Collections;

/// <summary>
/// The rank badge of each unit type: ranksIcon[n] is the sprite shown once the unit's overall level
/// reaches n (levels past the last icon keep the last one).
/// </summary>
public class OS_UnitRankManager : MonoBehaviour, IMCSServerData {
	public static OS_UnitRankManager instance;

	public OS_Rank[] ranks = new OS_Rank[0];

	private Hashtable _ranks;

	void Awake() {
		instance = this;
		buildData();
	}

	public void buildData() {
		_ranks = new Hashtable();
		foreach(OS_Rank r in ranks) {
			_ranks[r.unit_id] = r;
		}
	}

	/// <summary>
	/// The sprite name for the unit at this overall level, or null when the unit has no icons.
	/// </summary>
	public string getRankIcon(string unit_id, int level) {
		OS_Rank r = _ranks[unit_id] as OS_Rank;
		if(r == null || r.ranksIcon == null || r.ranksIcon.Length == 0)
			return null;
		return r.ranksIcon[Mathf.Clamp(level, 0, r.ranksIcon.Length - 1)];
	}

	public void setRankIcon(UISprite sprite, string icon) {
		if(string.IsNullOrEmpty(icon)) {
			sprite.gameObject.SetActive(false);
			return;
		}
		sprite.gameObject.SetActive(true);
		sprite.spriteName = icon;
	}
}
