/*
 * Toggles tutorial coach-mark panels so that at most one shown by showCoachMark is visible at a
 * time.
 */
using UnityEngine;

public class TutorialCoachMarks : MonoBehaviour {
	public static TutorialCoachMarks instance;
	public UIPanel[] coachMarks;
	void Awake(){
		// Static handle set in Awake; with several instances, the last one to wake is kept.
		instance = this;
	}

	public void showCoachMark(int markIndex){
		// Hides every panel first; an index outside coachMarks throws after that hide.
		hideCoachMark();
		coachMarks[markIndex].gameObject.SetActive(true);
	}

	public void hideCoachMark(){
		foreach (UIPanel marks in coachMarks)
		{
			marks.gameObject.SetActive(false);
		}
	}
}
