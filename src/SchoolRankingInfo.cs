using UnityEngine;
using System.Collections;

/// <summary>
/// One row of a school ranking: the school, where it is, and its score. Which board it belongs to
/// (local or global) is the board the school ranking box is showing.
/// </summary>
public class SchoolRankingInfo {
	public int Position;
	public string Name;
	public string Sido;
	public string Local;
	public int Score;
	public UIMCSMessageSchoolRanking.RankingType RankingType;

	/// <summary>
	/// Reads school_name, sido, sigungu and score from the server's row.
	/// </summary>
	public SchoolRankingInfo(int position, Hashtable row) {
		Position = position;
		Name = row["school_name"] as string;
		Sido = row["sido"] as string;
		Local = row["sigungu"] as string;
		Score = row["score"] != null ? BRANELORSysUtil.toInt(row["score"]) : 0;

		UIMCSMessageSchoolRanking box = Object.FindObjectOfType<UIMCSMessageSchoolRanking>();
		RankingType = box != null ? box.rankingType : UIMCSMessageSchoolRanking.RankingType.RANKING_LOCAL;
	}
}
