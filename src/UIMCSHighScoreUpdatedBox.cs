/*
 * Message box that also shows a score, formatted with AppConfig.kScoreFormat.
 */
using UnityEngine;

public class UIMCSHighScoreUpdatedBox : UIMCSMessageBox {
	public UILabel lblScore;

	void Start() {
		base.Start();
	}
	
	public void setScore( int n ) {
		lblScore.text = n.ToString( AppConfig.kScoreFormat );
	}

	
}
