using UnityEngine;
using System.Collections;

/// <summary>
/// The detail box of the stage select panel: the picked stage's name and description, the player
/// level that opens it, and the stars of the player's best clear.
/// </summary>
public class OS_UIStageSelectDetailInfo : MonoBehaviour {
	public UILabel lblStageName;
	public UILabel lblDescription;
	public UILabel lblUnlockLevel;
	// One star per clear rank point, lit from the left.
	public GameObject[] stars = new GameObject[0];

	public void SetStageInfo(OS_LevelInfo levelInfo) {
		if(lblStageName != null)
			lblStageName.text = TextManager.GetText("STAGE_NAME_" + levelInfo.Level_id);
		if(lblDescription != null)
			lblDescription.text = TextManager.GetText("STAGE_DESC_" + levelInfo.Level_id);
		if(lblUnlockLevel != null) {
			lblUnlockLevel.gameObject.SetActive(!levelInfo.unlocked);
			lblUnlockLevel.text = string.Format(TextManager.GetText("STAGE_UNLOCK_LEVEL"), levelInfo.unlock_level);
		}

		int clearRank = 0;
		if(OS_PlayerStageClearLogManager.instance != null) {
			Hashtable log = OS_PlayerStageClearLogManager.instance.logs[levelInfo.Level_id] as Hashtable;
			if(log != null && log["clear_rank"] != null)
				clearRank = BRANELORSysUtil.toInt(log["clear_rank"]);
		}
		for(int i = 0; i < stars.Length; i++) {
			stars[i].SetActive(i < clearRank);
		}
	}
}
