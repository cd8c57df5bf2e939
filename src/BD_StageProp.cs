/*
 * Shows only the backgrounds whose activeLevel equals the player's room level and hides the rest,
 * at Start and on each level up. For room 2 with entries at levels 1, 2 and 3, only the second
 * stays active, and entries that share a level all show.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class StageBGInfo{
	public GameObject background;
	public int activeLevel;
}
public class BD_StageProp : MonoBehaviour {

	public List<StageBGInfo> bgInfo;
	void OnEnable() {
		BD_PlayerData.OnLevelUp += BD_PlayerData_OnLevelUp;
	}

	void BD_PlayerData_OnLevelUp ()
	{
		toggleBG();
	}

	void OnDisable() {
		BD_PlayerData.OnLevelUp -= BD_PlayerData_OnLevelUp;
	}

	// Use this for initialization
	void Start () {
		toggleBG();
	}

	void toggleBG(){
		foreach(StageBGInfo info in bgInfo){
			info.background.SetActive(BD_PlayerData.instance.allabex_level_room == info.activeLevel);
		}
	}
}
