/*
 * Shows reputation progress as a bar and a "score/end" label, reading the score from
 * GameProgressManager. Start and onReputationLevelChanged redraw the bar.
 * onAcquireReputationLevelScore adds points, redraws, and calls doShowSign once the score reaches
 * the level's end value.
 */
using UnityEngine;

public class ReputationLevelControl : MonoBehaviour {

	public UILabel lblRepuatationLevel;
	public UISlider sprReputationLevelBar;
	public UILabel lblRepucationProgressVal;
		
	int repucationLevelStartVal;
	int repucationLevelEndVal;

	public GameObject levelupSignPrefab;

	GameProgressManager pm;

	// Use this for initialization
	void Start () {
		onReputationLevelChanged();
	}


	public void onReputationLevelChanged(){
		updateBar();
	}

	public void onAcquireReputationLevelScore(int levelScore){
		GameProgressManager.GetInstance().ReputationLevelScore += levelScore;
		updateBar();

		if(GameProgressManager.GetInstance().ReputationLevelScore >= repucationLevelEndVal){
			onReputationLevelChanged();
			doShowSign();
		}
	}

	void updateBar(){
		int ReputationLevelScore = GameProgressManager.GetInstance().ReputationLevelScore;
		// InverseLerp gives the fraction between start and end, clamped to 0..1; for example,
		// start 100, end 200 and score 150 give 0.5.
		sprReputationLevelBar.sliderValue = Mathf.InverseLerp(repucationLevelStartVal, repucationLevelEndVal, ReputationLevelScore);
		lblRepucationProgressVal.text = ReputationLevelScore.ToString(AppConfig.kScoreFormat)+ "/" + repucationLevelEndVal.ToString(AppConfig.kScoreFormat);	
	}

	public void doShowSign(){
	}
}
