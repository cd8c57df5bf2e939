/*
 * Shows the name of the player property item currently selected for prop on a label on the same
 * GameObject.
 */
using UnityEngine;

public class UIMCS_MyInfo_PlayerProp_Title : MonoBehaviour {

	public GameProgressManager.PLAYER_PROP prop;
	UILabel lblTitle;
	// Use this for initialization
	void Start () {
		lblTitle = GetComponent<UILabel>();
		updateTitle();
	}


	void updateTitle(){
		// Looks up the selected index first and then turns it into that item's display name.
		lblTitle.text = GameProgressManager.GetInstance().getPlayerPropName(prop, GameProgressManager.GetInstance().getPlayerPropSelectedIndex(prop));
	}

	void onContentsUpdated(){
		print("onContentsUpdated");
		updateTitle();
	}
}
