using UnityEngine;

/// <summary>
/// A player's name, photo, level and progress toward the next level.
/// </summary>
public class OS_PlayerProfilePanel : MonoBehaviour
{
	public UILabel lblName;

	public UILabel lblLevel;

	public UISlider levelBar;

	public KKProfileImgLoader photoLoader;

	public void setLevel(int level, float levelProgress)
	{
		this.lblLevel.text = level.ToString();
		this.levelBar.value = Mathf.Clamp01(levelProgress);
	}

	public void setProfile(string uid, string name, string profile_url)
	{
		this.lblName.text = name;
		this.photoLoader.load(uid, profile_url, false);
	}
}
