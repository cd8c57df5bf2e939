using UnityEngine;

/// <summary>
/// One row of the rank-changed box: a player's position, name, score, level and photo.
/// </summary>
public class RankingPositionChangeCellControl : MonoBehaviour {
	public UILabel lblPosition;
	public UILabel lblName;
	public UILabel lblScore;
	public UILabel lblLevel;
	public UISprite sprite_medal;
	public KKProfileImgLoader photoLoader;

	public void setInfo(int position, string name, int score, int level, string uid, string photoUrl) {
		if(lblPosition != null)
			lblPosition.text = position.ToString();
		if(sprite_medal != null)
			GameUtil.setMedal(sprite_medal, position);
		if(lblName != null)
			lblName.text = name;
		if(lblScore != null)
			lblScore.text = score.ToString(AppConfig.kScoreFormat);
		if(lblLevel != null)
			lblLevel.text = level.ToString();
		if(photoLoader != null)
			photoLoader.load(uid, photoUrl);
	}
}
