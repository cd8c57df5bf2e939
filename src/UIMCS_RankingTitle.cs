/*
 * Sets the ranking title label to the name of the first school when one exists, or else to
 * localized default text.
 */
using System.Collections;
using UnityEngine;

public class UIMCS_RankingTitle : MonoBehaviour {

	UILabel title;
	// Use this for initialization
	void Start () {

		title = GetComponent<UILabel>();
		UpdateTitle();
	}

	private void UpdateTitle() {

		// Start caches the label, so title is null if this runs before Start.
		title.text = GameProgressManager.GetInstance().hasSchool ()
			? (GameProgressManager.GetInstance().Schools[0] as System.Collections.Hashtable)["name"].ToString()
				: TextManager.GetText ("P__RA_WE__TITLE");      
	}


	void onContentsUpdated() {

		UpdateTitle();
	}
}
