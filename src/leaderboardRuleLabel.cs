/*
 * On start, fills a label with a per-language string from PlayerPrefs, then sizes its BoxCollider
 * to match the label.
 */
using UnityEngine;

public class leaderboardRuleLabel : MonoBehaviour {

	public UILabel label;

	// Use this for initialization
	void Start () {
		// If the key is missing, GetString returns an empty string.
		string rankMessage_text = PlayerPrefs.GetString("rankMessage_"+TextManager.Lang);
		label.text = rankMessage_text;
		float x = label.width;
		float y = label.height;
		
		Vector3 newBCColSize = label.GetComponent<BoxCollider>().size;
		newBCColSize.x = x;
		newBCColSize.y = y;
		
		label.GetComponent<BoxCollider>().size = newBCColSize;
		
		Vector3 newBCColCenter = label.GetComponent<BoxCollider>().center;
		// Height 40 gives center y -20, so the collider extends down from the label's origin.
		newBCColCenter.y = (float)y / 2 * -1;
		label.GetComponent<BoxCollider>().center = newBCColCenter;
	}
    
}
