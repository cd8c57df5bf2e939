/*
 * Holds the stage character data and exposes itself through a static instance set in Awake.
 */
using UnityEngine;
public class BD_StageCharacterManager : MonoBehaviour {

	public DB_StageCharInfo[] stageCharInfo;
	public static BD_StageCharacterManager instance;
	void Awake(){
		instance = this;
	}
}
