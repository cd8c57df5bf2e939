/*
 * Shows a player prop's level as a slider fraction and an optional level label, using either an
 * explicitly given level or the level stored in GameProgressManager.
 */
using UnityEngine;

public class UIMCS_PlayerPropLevelProgressBar : MonoBehaviour {
	
	GameProgressManager.PLAYER_PROP prop;
	int index;

	public UISlider slider;
	public UILabel lblLevel;

	/// <summary>
	/// -1 means no override. Once the three-argument setContents stores a level, later two-argument
	/// calls keep using it, because nothing resets it.
	/// </summary>
	int level = -1;
	public void setContents(GameProgressManager.PLAYER_PROP prop, int index) {
		
		this.prop = prop;
		this.index = index;

		setSlider();
	}

	void setSlider()	{
		int maxLevel = GameProgressManager.GetInstance().getPlayerPropMaxLevel(prop, index);
		
		int curLevel = 1;

		if( level != -1 ) {
			
			curLevel = level;
		}
		else {
			
			curLevel = GameProgressManager.GetInstance().getPlayerPropLevelByIndex(prop, index);
		}
		
		print("set slider " + prop.ToString() + ", " + index + "(" + curLevel + "/" + maxLevel + ")");
			
		// For example, level 3 of max 5 gives 0.6. Because the division is in float, a max of 0
		// gives infinity or NaN rather than an exception.
		slider.sliderValue = (curLevel*1.0f)/maxLevel;

		if (lblLevel) {
			
			lblLevel.text = string.Format("{0}{1}", TextManager.GetText("LEVEL"), curLevel);
			}
		}
	
	void onContentsUpdated() {

		setSlider();
	}

	public void setContents(GameProgressManager.PLAYER_PROP prop, int index, int level) {

		this.prop = prop;
		this.index = index;
		this.level = level;

		setSlider();
	}


	public void hide()	{
	
		lblLevel.gameObject.SetActive(false);
		slider.gameObject.SetActive(false);

	}
}
